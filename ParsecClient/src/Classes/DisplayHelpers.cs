using System.Windows.Media;
using ParsecParser;

namespace ParsecClient.Classes
{
    public static class DisplayHelpers
    {
        /// <summary>
        /// The colour of an ability whose hits carry more than one damage type.
        /// </summary>
        public static SolidColorBrush GrayTransparentBrush = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128));

        static readonly SolidColorBrush KineticBrush = new SolidColorBrush(Color.FromArgb(128, 255, 140, 0));
        static readonly SolidColorBrush EnergyBrush = new SolidColorBrush(Color.FromArgb(128, 30, 144, 255));
        static readonly SolidColorBrush ElementalBrush = new SolidColorBrush(Color.FromArgb(128, 50, 205, 50));
        static readonly SolidColorBrush InternalBrush = new SolidColorBrush(Color.FromArgb(128, 186, 85, 211));

        /// <summary>
        /// The log writes damage types in lower case ("energy"); this shows "Energy".
        /// </summary>
        public static string Capitalize(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// A brush per damage type id; any other id is transparent.
        /// </summary>
        public static Brush GetDamageColor(CombatLogEntity damageType)
        {
            switch (damageType.EntityId)
            {
                case CombatLogConstants.DamageTypes.Kinetic:
                    return KineticBrush;
                case CombatLogConstants.DamageTypes.Energy:
                    return EnergyBrush;
                case CombatLogConstants.DamageTypes.Elemental:
                    return ElementalBrush;
                case CombatLogConstants.DamageTypes.Internal:
                    return InternalBrush;
                default:
                    return Brushes.Transparent;
            }
        }
    }
}
