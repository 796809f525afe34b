/*
 * Pairs a damage type entity with its summed damage for display.
 */
using ParsecParser;

namespace ParsecClient.Classes
{
    public class DamageTypeDisplay
    {
        public CombatLogEntity DamageType { get; set; }
        public int DamageSum { get; set; }
    }
}
