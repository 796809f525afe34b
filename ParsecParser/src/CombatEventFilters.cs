using System.Collections.Generic;
using System.Linq;

namespace ParsecParser
{
    /// <summary>
    /// Filters a fight's events by the checked categories and its display lines by a keyword.
    /// </summary>
    public static class CombatEventFilters
    {
        /// <summary>
        /// Keeps, in their order, the events of the checked categories; ShowAll or every category
        /// checked keeps all of them.
        /// </summary>
        public static List<CombatLogEvent> ApplyFilter(List<CombatLogEvent> events, CombatLogFilterParameters p)
        {
            if (p.ShowAll || p.EffectiveShowAll)
            {
                return new List<CombatLogEvent>(events);
            }

            return events.Where(x => IsInCheckedCategory(x, p)).ToList();
        }

        /// <summary>
        /// Keeps the lines holding the keyword in their text, ignoring case and HTML markup; an
        /// empty keyword keeps all lines.
        /// </summary>
        public static List<string> ApplyFilter(IEnumerable<string> lines, CombatLogFilterParameters p)
        {
            if (string.IsNullOrEmpty(p.KeyWordFilter))
            {
                return lines.ToList();
            }

            return lines.Where(x => CombatLogHelpers.ContainsString(x, p.KeyWordFilter, true)).ToList();
        }

        static bool IsInCheckedCategory(CombatLogEvent ev, CombatLogFilterParameters p)
        {
            var effectName = ev.EffectName != null ? ev.EffectName.EntityId : 0;
            var effectType = ev.EffectType != null ? ev.EffectType.EntityId : 0;

            if (effectName == CombatLogConstants.EffectNames.Damage || effectName == CombatLogConstants.EffectNames.Heal)
            {
                var isDamage = effectName == CombatLogConstants.EffectNames.Damage;
                if (ev.Source.IsThisPlayer && (isDamage ? p.ShowOutgoingDamage : p.ShowOutgoingHeals))
                {
                    return true;
                }
                if (ev.Target.IsThisPlayer && (isDamage ? p.ShowIncomingDamage : p.ShowIncomingHeals))
                {
                    return true;
                }
                // Damage and heals this player neither dealt nor took count as others' effects.
                return !ev.Source.IsThisPlayer && !ev.Target.IsThisPlayer && p.ShowOthersEffects;
            }

            if (effectType == CombatLogConstants.EffectTypes.Event
                && (effectName == CombatLogConstants.EffectNames.AbilityActivate
                    || effectName == CombatLogConstants.EffectNames.AbilityDeactivate
                    || effectName == CombatLogConstants.EffectNames.AbilityCancel
                    || effectName == CombatLogConstants.EffectNames.AbilityInterrupt))
            {
                return p.ShowAbilities;
            }

            if (effectType == CombatLogConstants.EffectTypes.ApplyEffect || effectType == CombatLogConstants.EffectTypes.RemoveEffect)
            {
                return ev.Target.IsThisPlayer ? p.ShowCharacterEffects : p.ShowOthersEffects;
            }

            return p.ShowEvents;
        }
    }
}
