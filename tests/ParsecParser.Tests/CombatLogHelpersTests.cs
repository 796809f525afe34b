/*
 * Checks the static helpers against fixed inputs: heal worked back from threat, threat changes
 * clamped at zero, truncation at a delimiter, escaping for a script string, and the character
 * rules for raid group names and passwords.
 */
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class CombatLogHelpersTests
    {
        static readonly CombatLogEntity HealingTrance = new CombatLogEntity("Healing Trance", 812998554238976);
        /// <summary>
        /// This entity uses the library's own ability id constant; the other uses a literal id, so
        /// the two can get different results from the same call.
        /// </summary>
        static readonly CombatLogEntity AdrenalineRush = new CombatLogEntity("Adrenaline Rush", CombatLogConstants.Abilities.AdrenalineRush);

        [Fact]
        public void EffectiveHealIsThreatOverTheCoefficientCappedAtTheHeal()
        {
            // With 500 healed and 45 threat, the ordinary ability yields 100 and this one 139 when
            // the flag is set; the ability with the constant id yields 90 and 120, so it is
            // handled on its own.
            Assert.Equal(100, HealingTrance.CalculateEffectiveHeal(500, 45, false));
            Assert.Equal(139, HealingTrance.CalculateEffectiveHeal(500, 45, true));
            Assert.Equal(90, AdrenalineRush.CalculateEffectiveHeal(500, 45, false));
            Assert.Equal(120, AdrenalineRush.CalculateEffectiveHeal(500, 45, true));
            // A heal of only 80 caps the result at 80, though 45 threat would give 100 as on the
            // line above.
            Assert.Equal(80, HealingTrance.CalculateEffectiveHeal(80, 45, false));
            Assert.Equal(0, HealingTrance.CalculateEffectiveHeal(500, 0, false));
        }

        [Fact]
        public void EffectiveThreatNeverTakesTheTotalBelowZero()
        {
            // A negative change is limited to the current total, so -50 against 30 becomes -30; a
            // smaller cut or any gain passes as is.
            Assert.Equal(-30, CombatLogHelpers.GetEffectiveThreat(30, -50));
            Assert.Equal(-10, CombatLogHelpers.GetEffectiveThreat(30, -10));
            Assert.Equal(20, CombatLogHelpers.GetEffectiveThreat(30, 20));
        }

        [Fact]
        public void TruncateTextCutsAtTheDelimiterAndCountsTheSuffix()
        {
            // "Droid(3), Cult Acolyte..." would be 25 characters, over the limit of 20, so the cut
            // falls back to the earlier delimiter and the "..." is counted inside the limit.
            Assert.Equal("Droid(3)...", "Droid(3), Cult Acolyte, Strike Team Leader".TruncateText(20, ", "));
            // With no delimiter the text is cut hard: 7 characters plus the 3-character suffix
            // make the limit of 10.
            Assert.Equal("abcdefg...", "abcdefghijklmnopqrst".TruncateText(10, ", "));
            // Text already within the limit comes back unchanged, with no suffix.
            Assert.Equal("Droid, Acolyte", "Droid, Acolyte".TruncateText(20, ", "));
        }

        [Fact]
        public void EncodeJsStringEscapesWhatWouldEndTheScriptString()
        {
            Assert.Equal("\"say \\\"hi\\\" C:\\\\log\\r\\n\\u00E9\"", "say \"hi\" C:\\log\r\né".EncodeJsString());
            // Null encodes to an empty quoted string, not to null.
            Assert.Equal("\"\"", ((string)null).EncodeJsString());
        }

        [Fact]
        public void RaidGroupNamesAndPasswordsAreChecked()
        {
            // Spaces are allowed only between words: a leading or trailing space, a hyphen or an
            // empty string fails.
            Assert.True("Raid Group 7".IsDigitsOrLettersOrSpaces());
            Assert.False("Raid Group ".IsDigitsOrLettersOrSpaces());
            Assert.False(" Raid Group".IsDigitsOrLettersOrSpaces());
            Assert.False("Raid-Group".IsDigitsOrLettersOrSpaces());
            Assert.False("".IsDigitsOrLettersOrSpaces());

            Assert.True("pass123".IsDigitsOrLetters());
            Assert.False("pass 123".IsDigitsOrLetters());
            // Non-ASCII letters are rejected, as are spaces.
            Assert.False("päss".IsDigitsOrLetters());
        }
    }
}
