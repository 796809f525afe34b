/*
 * Serializable flat record of one named combatant's totals and per-second rates for damage dealt
 * and taken, healing done and received, threat and effective healing, plus the fight length in
 * seconds; it holds no logic, so callers fill in every value.
 */
namespace ParsecClient.Classes
{
    [System.Serializable]
    public class RaidDisplayItem
    {
        public string Name { get; set; }

        public int DamageOut { get; set; }
        public double DpsOut { get; set; }
     
        public int DamageIn { get; set; }
        public double DpsIn { get; set; }

        public int HealOut { get; set; }
        public double HpsOut { get; set; }
        public double EhpsOut { get; set; }

        public int HealIn { get; set; }
        public double HpsIn { get; set; }

        public int Threat { get; set; }
        public double Tps { get; set; }

        public int EffectiveHealOut { get; set; }
        public double EffectivePct { get;set; }

        public double FightSeconds { get; set; }
    }
}
