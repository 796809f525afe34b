/*
 * Models the entities and participants named in combat log lines, and how they are shown and
 * matched. CombatLogEntity holds a display name and a numeric id. CombatLogParticipant adds a
 * unique id, player and companion flags and an owner name, and formats players, companions and
 * others differently. IsThisPlayer stays false until SetIsThisPlayer is called with the log
 * owner's character name. CombatDetails uses IsThisPlayer and DisplayNameWithOwner when it builds
 * fight labels.
 */
using System;

namespace ParsecParser
{
    [Serializable]
    public class CombatLogEntity
    {
        public const string EmptyEntityName = "Unknown";

        #region Constructors (2)

        public CombatLogEntity() { }

        public CombatLogEntity(string name, long id)
        {
            this.DisplayName = name;
            this.EntityId = id;
        }

        #endregion Constructors

        #region Properties (2)

        public string DisplayName { set; get; }
        public long EntityId { set; get; }

        #endregion Properties

        public override string ToString()
        {
            // Formats the name with the id in parentheses, for example "Name (42)".
            if (!String.IsNullOrEmpty(DisplayName + EntityId.ToString()))
                return this.DisplayName + " (" + this.EntityId.ToString() + ")";

            return "";
        }
    }

    public class CombatLogParticipant : CombatLogEntity
    {
        public const string EmptyParticipantName = "Someone";

        #region Constructors (2)

        public CombatLogParticipant() : base() { }

        public CombatLogParticipant(string name, long entityId, long uniqueId, bool isPlayer)
            : base(name, entityId)
        {
            this.UniqueId = uniqueId;
            this.IsPlayer = isPlayer;
        }

        public void SetIsThisPlayer(string charName)
        {
            // True only for a player whose name equals charName exactly, using case-sensitive
            // string equality. A non-player with that name stays false.
            this.IsThisPlayer = (this.IsPlayer && this.DisplayName == charName);
        }

        #endregion Constructors

        #region Properties (5)

        public long UniqueId { set; get; }
        public bool IsThisPlayer { set; get; }
        public bool IsPlayer { set; get; }
        public bool IsPlayerCompanion { set; get; }
        public string CompanionOwner { set; get; }

        public override string ToString()
        {
            // Players are shown by name alone, without ids.
            if (IsPlayer)
                return DisplayName;

            // Others show the name, then the owner in parentheses for companions, then entity id
            // and unique id, for example "Name (Owner) (12:345)".
            if (!String.IsNullOrEmpty(DisplayName + EntityId.ToString() + UniqueId.ToString()))
                return this.DisplayName + (IsPlayerCompanion ? " (" + this.CompanionOwner + ")" : "") + " (" + this.EntityId.ToString() + ":" + this.UniqueId.ToString() + ")";

            return "";
        }

        public string DisplayNameWithOwner
        {
            get
            {
                // Appending the owner keeps same-named companions of different owners apart when
                // CombatDetails groups names.
                return this.DisplayName + (this.IsPlayerCompanion ? " (" + this.CompanionOwner + ")" : "");
            }
        }

        #endregion Properties

        #region Methods (1)

        // Public Methods (1) 

        public int CompareTo(CombatLogParticipant c)
        {
            // Returns 0 for a match and 1 otherwise, never a negative value, so it acts as an
            // equality test rather than an ordering. Players match on name, companions on entity
            // id plus owner, and all others on unique id.
            if (this.IsPlayer && !IsPlayerCompanion)
            {
                if (!c.IsPlayer)
                    return 1;
                return ((c.DisplayName == this.DisplayName) ? 0 : 1);
            }
            else if (this.IsPlayerCompanion)
            {
                // A companion only matches another companion.
                if (!c.IsPlayerCompanion)
                    return 1;
                return ((c.EntityId == this.EntityId && c.CompanionOwner == this.CompanionOwner) ? 0 : 1);
            }
            else
                return ((c.UniqueId == this.UniqueId) ? 0 : 1);
        }

        #endregion Methods
    }
}
