/*
 * Runs a hand-built sequence of lines through CombatLog and checks how it groups them into
 * numbered fights and non-fight events, and which totals each fight and the whole log keep. The
 * lines reuse ParserTests.SampleLines as one fight, then add a second fight against a player. A
 * second test adds one event directly and checks that it is given the open fight's index without
 * joining the fight.
 */
using System.Collections.Generic;
using System.Linq;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class CombatLogTests
    {
        [Fact]
        public void ALogSplitsIntoFightsWithTheirTotals()
        {
            // A Spend line before any EnterCombat; it and the Spend after the first ExitCombat are
            // the two non-fight events, while the Spend inside the sample fight is not.
            var lines = new List<string> { "[22:14:04.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)" };
            lines.AddRange(ParserTests.SampleLines.Take(6));
            lines.AddRange(new[]
            {
                "[22:14:08.800] [@Tarra] [@Tarra] [Healing Trance {812998554238976}] [ApplyEffect {836045448945477}: Heal {836045448945500}] (500) <225>",
                ParserTests.SampleLines[6],
                "[22:14:20.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)",
                "[22:15:00.000] [@Tarra] [@Tarra] [] [Event {836045448945472}: EnterCombat {836045448945489}] ()",
                "[22:15:01.000] [@Tarra] [@Rival] [Vicious Slash {1702059337662464}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (500 energy {836045448940874}) <500>",
                "[22:15:05.000] [@Tarra] [@Tarra] [] [Event {836045448945472}: ExitCombat {836045448945490}] ()",
                "[22:15:05.500] [@Tarra] [@Tarra] [] [Event {836045448945472}: EnterCombat {836045448945489}] ()",
                "[22:15:06.000] [@Tarra] [@Rival] [Vicious Slash {1702059337662464}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (300 energy {836045448940874}) <300>",
                "[22:15:08.000] [@Tarra] [@Tarra] [] [Event {836045448945472}: ExitCombat {836045448945490}] ()",
            });

            // The file name supplies the date that timestamps are built on.
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            log.AddLines(lines);

            // The character name is taken from the player's own lines, without the leading @.
            Assert.Equal("Tarra", log.CharacterName);
            // The ExitCombat and EnterCombat half a second apart do not open a third fight: both
            // hits, 500 and 300, land in fight 2.
            Assert.Equal(2, log.Fights.Count);
            Assert.Equal(2, log.NonFightEvents.Count);

            // Fights are looked up by number, starting at 1.
            var first = log.Fights[1];
            // Only the player's own output counts here: the companion's 850 heal goes to
            // CompanionHealOut, not HealOut, and the parried hit adds 0 to DamageIn.
            Assert.Equal(1830, first.DamageOut);
            Assert.Equal(500, first.HealOut);
            Assert.Equal(1200, first.DamageIn);
            Assert.Equal(850 + 500, first.HealIn);
            Assert.Equal(200, first.AbsorbedIn);
            // Threat adds the hit's 1830 and the self-heal's 225; the companion heal's 383 is left
            // out.
            Assert.Equal(1830 + 225, first.Threat);
            Assert.True(first.CompanionInFight);
            Assert.Equal(850, first.CompanionHealOut);
            Assert.False(first.IsPvpFight);
            Assert.True(first.NextFightStarted);

            var second = log.Fights[2];
            Assert.Equal(800, second.DamageOut);
            // The target carries an @, so the fight counts as PvP.
            Assert.True(second.IsPvpFight);
            // Log statistics sum both fights: 1830 + 800.
            Assert.Equal(1830 + 800, log.LogStatistics.DamageOut);
        }

        [Fact]
        public void AnEventWithoutEffectNameGetsTheFightIndexButStaysOutOfTheFight()
        {
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            // EnterCombat plus one hit leaves fight 1 open.
            log.AddLines(ParserTests.SampleLines.Take(2).ToList());
            // The participant is built directly, not parsed from a line.
            var tarra = new CombatLogParticipant("Tarra", 0, 0, true);
            // The event has an effect type but no effect name.
            var ev = log.AddEvent(new CombatLogEvent
            {
                TimeStamp = log.CurrentLogDate.AddSeconds(1),
                Source = tarra,
                Target = tarra,
                EffectType = new CombatLogEntity("ApplyEffect", 836045448945477)
            });

            // It still gets the index of the open fight, though the fight's event list does not
            // take it.
            Assert.Equal(1, ev.FightIndex);
            Assert.DoesNotContain(ev, log.Fights[1].Events);
        }
    }
}
