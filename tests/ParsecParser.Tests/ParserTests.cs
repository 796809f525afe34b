/*
 * Shows how Parser reads one log line together with a date into an event, or into null when the
 * line cannot be read. Each line holds a bracketed time, source, target, ability and "effect type:
 * effect name", then a value in parentheses and an optional threat in angle brackets. SampleLines
 * is one complete fight and is also reused by CombatLogTests. Further tests cover malformed
 * fields, times that cross midnight and the date read from the file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// The date and time in this name set the log date used by every test here.
        /// </summary>
        public const string FileName = "combat_2013-05-21_22_14_03_123456.txt";

        /// <summary>
        /// In order: combat start, a critical hit by the player, an incoming hit partly absorbed by
        /// a shield, a parried hit, a companion heal, a resource spend with an empty target, and
        /// combat end.
        /// </summary>
        public static readonly List<string> SampleLines = new List<string>
        {
            "[22:14:05.100] [@Tarra] [@Tarra] [] [Event {836045448945472}: EnterCombat {836045448945489}] ()",
            "[22:14:06.250] [@Tarra] [Cult Acolyte {2035131183595520}:4421000112345] [Vicious Slash {1702059337662464}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (1830* energy {836045448940874}) <1830>",
            "[22:14:07.010] [Cult Acolyte {2035131183595520}:4421000112345] [@Tarra] [Force Lightning {808226945761280}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (1200 energy {836045448940874} -shield {836045448945509} (200 absorbed {836045448945511})) <1200>",
            "[22:14:07.500] [Cult Acolyte {2035131183595520}:4421000112345] [@Tarra] [Strike {812105201041408}] [ApplyEffect {836045448945477}: Damage {836045448945501}] (0 -parry {836045448945503}) <1>",
            "[22:14:08.300] [@Tarra:Vessa Dar {493311819464704}] [@Tarra] [Healing Trance {812998554238976}] [ApplyEffect {836045448945477}: Heal {836045448945500}] (850) <383>",
            "[22:14:09.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)",
            "[22:14:12.000] [@Tarra] [@Tarra] [] [Event {836045448945472}: ExitCombat {836045448945490}] ()",
        };

        [Fact]
        public void EachKindOfLineParsesToItsFields()
        {
            // A blank line and a line with no id in its effect field are added: 9 lines give 7
            // events, so lines that parse to null are dropped.
            var lines = new List<string>(SampleLines) { "", "[22:14:13.000] [@Tarra] [@Tarra] [] [no effect here] ()" };
            var events = new CombatLog(new Parser(), FileName).AddLines(lines);

            Assert.Equal(7, events.Count);
            var enter = events[0];
            Assert.Equal(SampleLines[0], enter.RawString);
            // The time in brackets is combined with the date from the file name.
            Assert.Equal(new DateTime(2013, 5, 21, 22, 14, 5, 100), enter.TimeStamp);
            Assert.True(enter.Source.IsPlayer);
            Assert.Equal("Tarra", enter.Source.DisplayName);
            // An empty ability field gives null, and an empty "()" gives a value of 0.
            Assert.Null(enter.Ability);
            Assert.Equal(836045448945472, enter.EffectType.EntityId);
            Assert.Equal("EnterCombat", enter.EffectName.DisplayName);
            Assert.Equal(0, enter.Value);

            var hit = events[1];
            Assert.Equal("Cult Acolyte", hit.Target.DisplayName);
            // An NPC written as "Name {id}:number" is split into EntityId and UniqueId, and
            // without an @ it is not a player.
            Assert.Equal(2035131183595520, hit.Target.EntityId);
            Assert.Equal(4421000112345, hit.Target.UniqueId);
            Assert.False(hit.Target.IsPlayer);
            Assert.Equal("Vicious Slash", hit.Ability.DisplayName);
            Assert.Equal(1702059337662464, hit.Ability.EntityId);
            // A trailing * on the value marks a crit and is stripped from the number.
            Assert.Equal(1830, hit.Value);
            Assert.True(hit.IsCrit);
            Assert.Equal(836045448940874, hit.DamageType.EntityId);
            Assert.Equal(1830, hit.Threat);

            // "-shield {id}" becomes the mitigation, and the nested "(200 absorbed {id})" gives
            // the absorbed amount and its type.
            var shielded = events[2];
            Assert.False(shielded.IsCrit);
            Assert.Equal(1200, shielded.Value);
            Assert.Equal("energy", shielded.DamageType.DisplayName);
            Assert.Equal("shield", shielded.Mitigation.DisplayName);
            Assert.Equal(836045448945509, shielded.Mitigation.EntityId);
            Assert.Equal(200, shielded.AbsorbedValue);
            Assert.Equal(836045448945511, shielded.AbsorbType.EntityId);

            var parried = events[3];
            Assert.Equal(0, parried.Value);
            // With no damage type after the 0, DamageType is null, while the mitigation is still
            // read.
            Assert.Null(parried.DamageType);
            Assert.Equal("parry", parried.Mitigation.DisplayName);
            Assert.Equal(1, parried.Threat);

            var heal = events[4];
            // "@Owner:Name {id}" is a companion: the owner goes to CompanionOwner, and the
            // companion is not counted as a player.
            Assert.True(heal.Source.IsPlayerCompanion);
            Assert.False(heal.Source.IsPlayer);
            Assert.Equal("Tarra", heal.Source.CompanionOwner);
            Assert.Equal("Vessa Dar", heal.Source.DisplayName);
            Assert.Equal(493311819464704, heal.Source.EntityId);
            Assert.Equal(850, heal.Value);
            Assert.Equal(383, heal.Threat);

            var spend = events[5];
            // An empty target becomes a participant with the empty-name marker, not null; with no
            // angle-bracket part, threat is 0.
            Assert.Equal(CombatLogParticipant.EmptyParticipantName, spend.Target.DisplayName);
            Assert.Equal(3, spend.Value);
            Assert.Equal(0, spend.Threat);
        }

        [Fact]
        public void BlankMalformedAndOddFieldsAreHandled()
        {
            var parser = new Parser();
            var date = new DateTime(2013, 5, 21, 22, 0, 0);
            // Whitespace, a line of the wrong shape and a value that is not a number all return
            // null instead of throwing.
            Assert.Null(parser.ParseLine("   ", date));
            Assert.Null(parser.ParseLine("not a combat log line", date));
            Assert.Null(parser.ParseLine("[22:14:09.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (three)", date));

            // An ability with a blank name but an id keeps the id under the empty-entity name, and
            // a negative threat is kept.
            var ev = parser.ParseLine("[22:14:09.000] [@Tarra] [@Tarra] [ {42}] [Event {836045448945472}: Taunt {836045448945488}] () <-250>", date);
            Assert.Equal(CombatLogEntity.EmptyEntityName, ev.Ability.DisplayName);
            Assert.Equal(42, ev.Ability.EntityId);
            Assert.Equal(-250, ev.Threat);
        }

        [Fact]
        public void ALogThatCrossesMidnightMovesToTheNextDay()
        {
            // The log starts at 23:50, so the first lines fall on the file's own day.
            var log = new CombatLog(new Parser(), "combat_2013-05-21_23_50_00_000000.txt");
            var events = log.AddLines(new List<string>
            {
                "[23:59:59.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)",
                "[23:59:58.500] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)",
                "[00:00:01.000] [@Tarra] [] [] [Spend {836045448945473}: energy {836045448938503}] (3)",
            });

            // A step back of half a second stays on the same day; it is not read as crossing
            // midnight.
            Assert.Equal(new DateTime(2013, 5, 21, 23, 59, 58, 500), events[1].TimeStamp);
            // Dropping from 23:59 to 00:00 moves the event to the next day.
            Assert.Equal(new DateTime(2013, 5, 22, 0, 0, 1), events[2].TimeStamp);
        }

        [Fact]
        public void TheLogDateComesFromTheFileName()
        {
            // Passing true keeps the time of day from the name; false keeps only the date.
            Assert.Equal(new DateTime(2013, 5, 21, 22, 14, 3), Parser.ParseDateFromFileName(FileName, true));
            Assert.Equal(new DateTime(2013, 5, 21), Parser.ParseDateFromFileName(FileName, false));
            Assert.Equal(new DateTime(2013, 5, 21), new CombatLog(new Parser(), FileName).CurrentLogDate);
            // A name without the date pattern falls back to today's date, even when the time is
            // requested.
            Assert.Equal(DateTime.Today, Parser.ParseDateFromFileName("mylog.txt", true));
        }
    }
}
