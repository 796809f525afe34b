/*
 * Wraps one parsed fight as a serializable list entry: display text, position index and a type tag
 * taken from the combat details.
 */
using System;
using ParsecParser;

namespace ParsecClient.Classes
{
    [Serializable()]
    public class FightDisplayItem
    {
        public FightDisplayItem(int index, CombatDetails c, bool isArchive) 
        {
            this.Name = c.ToString( isArchive );
            this.FightIndex = index;
            // PVP is checked first, so a PVP fight with RaidEncounterId 7 gets "PVP"; a non-PVP
            // fight with an id of zero or below gets "NONE".
            this.FightType =
                c.IsPvpFight
                    ? "PVP"
                    : c.RaidEncounterId > 0
                        ? "RAID"
                        : "NONE"
                ;
        }

        public FightDisplayItem()
        {
        }

        public string Name { get; set; }
        public int FightIndex { get; set; }
        public string FightType { get; set; }
    }

}
