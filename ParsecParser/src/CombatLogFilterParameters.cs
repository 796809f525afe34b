/*
 * Holds the switches and keyword used to choose which combat log lines are shown.
 */
namespace ParsecParser
{
    public class CombatLogFilterParameters
    {
        public bool ShowAll { set; get; }
        public bool ShowOutgoingDamage { set; get; }
        public bool ShowIncomingDamage { set; get; }
        public bool ShowOutgoingHeals { set; get; }
        public bool ShowIncomingHeals { set; get; }
        public bool ShowAbilities { set; get; }
        public bool ShowCharacterEffects { set; get; }
        public bool ShowOthersEffects { set; get; }
        public bool ShowEvents { set; get; }
        public string KeyWordFilter { set; get; }

        /// <summary>
        /// True only when all eight category switches are on, whatever ShowAll holds. KeyWordFilter
        /// plays no part in it.
        /// </summary>
        public bool EffectiveShowAll
        {
            get
            {
                return this.ShowOutgoingDamage && this.ShowIncomingDamage &&
                    this.ShowOutgoingHeals && this.ShowIncomingHeals &&
                    this.ShowAbilities && this.ShowCharacterEffects && this.ShowOthersEffects &&
                    this.ShowEvents;
            }
        }
    }
}
