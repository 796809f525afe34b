using System.Collections.Generic;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class CombatLogEventTests
    {
        /// <summary>
        /// Prefixes an EnterCombat so the lines fall inside a fight, then drops it so index 0 is
        /// the first line given.
        /// </summary>
        static List<CombatLogEvent> Parse(params string[] lines)
        {
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            var all = new List<string> { ParserTests.SampleLines[0] };
            all.AddRange(lines);
            var events = log.AddLines(all);
            events.RemoveAt(0);
            return events;
        }

        [Fact]
        public void DamageDealtReadsAsYouHitWithAbsorbAndThreat()
        {
            var hit = Parse("[22:14:06.250] [@Tarra] [Droid <Mk&2> {2035131183595520}:4421000112345] [Vicious Slash {1702059337662464}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (1200 energy {836045448940874} -shield {836045448945509} (200 absorbed {836045448945511})) <1200>")[0];

            // The 1200 hit with 200 absorbed reads "for 1000". Mitigation and absorb come in
            // parentheses. The source reads "You" because it matches the character name.
            Assert.Equal("22:14:06.250 You hit Droid <Mk&2> with Vicious Slash for 1000 energy (shield) (Absorbed 200) damage (1200 threat).", hit.ToString("Tarra", false));
            var html = hit.ToString("Tarra", true);
            // In the HTML form, <, > and & in names become entities.
            Assert.Contains("<span class=\"YouParty\">You</span> hit <span class=\"OtherParty\">Droid &lt;Mk&amp;2&gt;</span>", html);
            Assert.Contains("<span class=\"Threat\"> (1200 threat)</span>", html);
            // Seen by the target, the threat is not shown.
            Assert.DoesNotContain("threat", Parse(ParserTests.SampleLines[2])[0].ToString("Tarra", false));
        }

        [Fact]
        public void AHealShowsItsEffectivePartOnlyPastTheTwoPointGap()
        {
            var heals = Parse(
                "[22:14:08.300] [@Tarra] [@Tarra] [Healing Trance {812998554238976}] [ApplyEffect {836045448945477}: Heal {836045448945500}] (500) <224>",
                "[22:14:08.400] [@Tarra] [@Tarra] [Healing Trance {812998554238976}] [ApplyEffect {836045448945477}: Heal {836045448945500}] (500) <135>");

            // 224 threat works back to a heal within about two points of 500, so no effective part
            // is shown.
            Assert.Equal("22:14:08.300 You heal yourself with Healing Trance for 500 (224 threat).", heals[0].ToString("Tarra", false));
            // 135 threat at 0.45 per point of heal gives 300, well short of 500, so it is shown.
            Assert.Equal("22:14:08.400 You heal yourself with Healing Trance for 500 (300 effective) (135 threat).", heals[1].ToString("Tarra", false));
            Assert.Contains("<span class=\"EffectiveHealAmount\">(300 effective)</span>", heals[1].ToString("Tarra", true));
        }

        [Fact]
        public void AnUnknownEffectTypeFallsToTheGenericSentence()
        {
            var odd = Parse("[22:14:09.000] [Droid {2035131183595520}:4421000112345] [@Tarra] [] [Mystery {123}: Odd Thing {456}] (7)")[0];

            // An unknown effect type uses the generic sentence. The empty ability leaves a double
            // space.
            Assert.Equal("22:14:09.000 Droid causes  Mystery Odd Thing on you.", odd.ToString("Tarra", false));
        }
    }
}
