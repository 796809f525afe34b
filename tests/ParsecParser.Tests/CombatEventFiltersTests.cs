using System;
using System.Collections.Generic;
using System.Linq;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class CombatEventFiltersTests
    {
        // Each line with the category that should keep it.
        static readonly (string Line, string Category)[] Fight =
        {
            (ParserTests.SampleLines[0], "Events"),
            ("[22:14:05.500] [@Tarra] [@Tarra] [Vicious Slash {1702059337662464}] [Event {836045448945472}: AbilityActivate {836045448945479}] ()", "Abilities"),
            (ParserTests.SampleLines[1], "OutgoingDamage"),
            (ParserTests.SampleLines[2], "IncomingDamage"),
            ("[22:14:07.100] [@Tarra] [@Tarra] [Force Valor {812101}] [ApplyEffect {836045448945477}: Force Valor {812102}] ()", "CharacterEffects"),
            ("[22:14:07.200] [@Tarra] [Cult Acolyte {2035131183595520}:4421000112345] [Vicious Slash {1702059337662464}] [RemoveEffect {836045448945478}: Bleeding {812103}] ()", "OthersEffects"),
            ("[22:14:07.300] [@Tarra:Vessa Dar {493311819464704}] [Cult Acolyte {2035131183595520}:4421000112345] [Strike {812105201041408}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (400 kinetic {836045448940873})", "OthersEffects"),
            (ParserTests.SampleLines[4], "IncomingHeals"),
            ("[22:14:08.400] [@Tarra] [@Tarra:Vessa Dar {493311819464704}] [Healing Trance {812998554238976}] [ApplyEffect {836045448945477}: Heal {836045448945500}] (300) <100>", "OutgoingHeals"),
            (ParserTests.SampleLines[5], "Events"),
            (ParserTests.SampleLines[6], "Events"),
        };

        /// <summary>
        /// Turns the category name into a Show property name by reflection, so every category in
        /// Fight must match one. An unknown name makes GetProperty return null and SetValue throw.
        /// </summary>
        static CombatLogFilterParameters Only(string category)
        {
            var p = new CombatLogFilterParameters();
            typeof(CombatLogFilterParameters).GetProperty("Show" + category).SetValue(p, true);
            return p;
        }

        [Fact]
        public void EachCategoryKeepsItsOwnEvents()
        {
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            log.AddLines(Fight.Select(x => x.Line).ToList());
            var events = log.Fights[1].Events;
            // All eleven lines, EnterCombat and ExitCombat included, fall in fight 1.
            Assert.Equal(Fight.Length, events.Count);

            foreach (var category in Fight.Select(x => x.Category).Distinct())
            {
                var kept = CombatEventFilters.ApplyFilter(events, Only(category)).Select(x => x.RawString);
                // Each category keeps exactly its tagged lines, in log order. The companion's hit
                // on the Acolyte counts as OthersEffects, not OutgoingDamage. The companion's heal
                // on Tarra is IncomingHeals, while Tarra's heal on the companion is OutgoingHeals.
                Assert.Equal(Fight.Where(x => x.Category == category).Select(x => x.Line), kept);
            }

            Assert.Equal(events, CombatEventFilters.ApplyFilter(events, new CombatLogFilterParameters { ShowAll = true }));
            // Default parameters have every Show flag off and keep nothing.
            Assert.Empty(CombatEventFilters.ApplyFilter(events, new CombatLogFilterParameters()));
            var allEight = new CombatLogFilterParameters
            {
                ShowOutgoingDamage = true, ShowIncomingDamage = true, ShowOutgoingHeals = true, ShowIncomingHeals = true,
                ShowAbilities = true, ShowCharacterEffects = true, ShowOthersEffects = true, ShowEvents = true
            };
            // The eight flags together keep every event, so no line falls outside all categories.
            Assert.Equal(events, CombatEventFilters.ApplyFilter(events, allEight));
        }

        [Fact]
        public void TheKeywordMatchesTheTextOfHtmlLinesOnly()
        {
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            // These strings are the HTML form, with span markup around names.
            var lines = log.AddLines(ParserTests.SampleLines).Select(x => x.ToString(log.CharacterName, true)).ToList();

            // Class names and tag names in the markup never match, so the keyword is tested
            // against visible text only.
            Assert.Empty(CombatEventFilters.ApplyFilter(lines, new CombatLogFilterParameters { KeyWordFilter = "YouParty" }));
            Assert.Empty(CombatEventFilters.ApplyFilter(lines, new CombatLogFilterParameters { KeyWordFilter = "span" }));
            // Matching ignores case. Only the Vicious Slash hit contains the phrase.
            var slash = CombatEventFilters.ApplyFilter(lines, new CombatLogFilterParameters { KeyWordFilter = "VICIOUS slash" });
            Assert.Equal(new[] { lines[1] }, slash);
            // An empty or unset keyword keeps every line.
            Assert.Equal(lines, CombatEventFilters.ApplyFilter(lines, new CombatLogFilterParameters { KeyWordFilter = "" }));
            Assert.Equal(lines, CombatEventFilters.ApplyFilter(lines, new CombatLogFilterParameters()));
        }
    }
}
