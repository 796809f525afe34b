/*
 * Keeps per-fight totals for the log's character and builds a short label for each fight.
 * CombatStatistics holds damage, healing, threat, timing and raid-encounter values. CombatDetails
 * adds companion totals, participant and event lists, a threat map and per-raid-member statistics.
 * The constructor creates all of these lists empty. ToString(bool) reads NextFightStarted,
 * StartCombat, Participants, RaidEncounterId and IsPvpFight, so these should be set before a label
 * is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ParsecParser
{
    [Serializable]
    public class CombatStatistics
    {
        public string CharacterName { set; get; }
        public int Activates { set; get; }

        public int DamageOut { set; get; }
        public int DamageIn { set; get; }
        public int AbsorbedIn { set; get; }
        public int HealOut { set; get; }
        public int EffectiveHealOut { set; get; }
        public int HealIn { set; get; }
        public int Threat { set; get; }

        public DateTime StartCombat { set; get; }
        /// <summary>
        /// Nullable, so it stays null until an end time is assigned.
        /// </summary>
        public DateTime? EndCombat { set; get; }

        public int RaidEncounterId { set; get; }

        public TimeSpan CombatTimeSpan { set; get; }
        public long CombatTicks { set; get; }

    }
    public class CombatDetails : CombatStatistics
    {
        #region Properties (13)

        public bool NextFightStarted { set; get; }
        public bool DataHasBeenSynced { set; get; }
        public bool CompanionInFight { set; get; }
        public bool IsPvpFight { set; get; }

        public CombatLogParticipant Companion { set; get; }
        public int CompanionDamageOut { set; get; }
        public int CompanionDamageIn { set; get; }
        public int CompanionAbsorbedIn { set; get; }
        public int CompanionHealOut { set; get; }
        public int CompanionEffectiveHealOut { set; get; }
        public int CompanionHealIn { set; get; }
        public int CompanionThreat { set; get; }

        public List<CombatLogParticipant> Participants { set; get; }

        public Dictionary<long, int> ThreatList { set; get; }

        public int HealThreat { set; get; }

        public List<CombatLogEvent> Events { set; get; }

        public List<CombatStatistics> RaidDetails { set; get; }

        #endregion Properties (13)
        #region Constructors (1)

        /// <summary>
        /// All four collections start empty rather than null, so callers and ToString can read or
        /// add to them at once. Totals start at zero and flags at false.
        /// </summary>
        public CombatDetails()
        {
            this.Participants = new List<CombatLogParticipant>();
            this.Events = new List<CombatLogEvent>();
            this.ThreatList = new Dictionary<long, int>();
            this.RaidDetails = new List<CombatStatistics>();
        }

        #endregion Constructors

        #region Methods (2)

        // Public Methods (2) 

        public override string ToString()
        {
            // Uses the live-view form, so a fight whose successor hasn't started reads "Current
            // Fight".
            return this.ToString(false);
        }

        public string ToString(bool isArchive)
        {

            // Outside archive mode the fight is still current until the next one starts, so it
            // gets a fixed label. Passing isArchive true always gives the timestamped label.
            if (NextFightStarted == false && !isArchive)
                return "Current Fight";

            // The label starts with the start time to the millisecond, for example 21:04:07.125.
            StringBuilder descriptionBuilder = new StringBuilder(
                this.StartCombat.ToString("HH:mm:ss.fff"));

            // With zero or one participant there is nothing to list, so the label is only the
            // time.
            if (Participants.Count <= 1)
                return descriptionBuilder.ToString();

            // Id 0 and any id at or past the array length fall through to the name list. A valid
            // id replaces the names with the encounter name, giving "21:04:07.125 - " plus that
            // name.
            if (this.RaidEncounterId > 0 && this.RaidEncounterId < CombatLogConstants.RaidEncounters.RaidEncounterNames.Length)
            {
                descriptionBuilder.Append(" - ");
                descriptionBuilder.Append(CombatLogConstants.RaidEncounters.RaidEncounterNames[this.RaidEncounterId]);
                return descriptionBuilder.ToString();
            }

            // Grab all the folks that I, the log owner, know about.
            var participants = Participants.Where(y => y.IsThisPlayer == false
                && y.DisplayName != CombatLogParticipant.EmptyParticipantName);

            // Sorts non-players before players, then by name, and groups on name plus companion
            // owner. GroupBy keeps groups in order of first appearance, and a name seen three
            // times becomes "Name(3)".
            var stringQuery = participants
                .OrderBy(y => y.IsPlayer)
                .ThenBy(y => y.DisplayName)
                .GroupBy(y => y.DisplayNameWithOwner)
                .Select(y => y.Key + (y.Count() > 1 ? "(" + y.Count() + ")" : ""));

            // At most ten groups are joined with ", ", and the result goes to TruncateText with a
            // limit of 120 and the same separator.
            string names = CombatLogHelpers.TruncateText(
                String.Join(", ", stringQuery.Take(10).ToArray()), 120, ", ");

            // PvP fights put " - PvP: " before the names, while other fights use a plain " - ".
            if (IsPvpFight == true)
            {
                descriptionBuilder.Append(" - PvP: ");
            }
            else
            {
                descriptionBuilder.Append(" - ");
            }
            descriptionBuilder.Append(names);

            return descriptionBuilder.ToString();
        }

        #endregion Methods
    }
}
