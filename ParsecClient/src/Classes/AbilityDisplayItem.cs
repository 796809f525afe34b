using System.Collections.Generic;
using System.Windows.Media;

namespace ParsecClient.Classes
{
    /// <summary>
    /// One row of the damage, healing and threat tabs.
    /// </summary>
    public class AbilityDisplayItem
    {
        public string Name { get; set; }
        public int UseCount { get; set; }
        public int CritCount { get; set; }
        public int Total { get; set; }
        public int CritTotal { get; set; }
        public int EffectiveTotal { get; set; }
        public int AbsorbedTotal { get; set; }
        public int ShieldCount { get; set; }
        public int DefenseCount { get; set; }
        public int Threat { get; set; }
        public double Pct { get; set; }
        public double CritPct { get; set; }
        public double Avg { get; set; }
        public double CritAvg { get; set; }
        public double AvgNonCrit { get; set; }
        public double EffectivePct { get; set; }
        public double ShieldPct { get; set; }
        public double DefensePct { get; set; }
        public double Tps { get; set; }
        public List<DamageTypeDisplay> DamageTypes { get; set; }
        public Brush DamageColor { get; set; }
        public string DamageTypeName { get; set; }
    }

    /// <summary>
    /// A source of incoming damage or healing with its abilities nested beneath it.
    /// </summary>
    public class NestedAbilityDisplayItem : AbilityDisplayItem
    {
        public NestedAbilityDisplayItem()
        {
            DamageByType = new Dictionary<string, int>();
        }

        public List<AbilityDisplayItem> Abilities { get; set; }
        public Dictionary<string, int> DamageByType { get; set; }
        public double DpsIn { get; set; }
        public double HpsIn { get; set; }
    }
}
