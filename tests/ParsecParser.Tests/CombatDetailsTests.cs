using System.Collections.Generic;
using ParsecParser;
using Xunit;

namespace ParsecParser.Tests
{
    public class CombatDetailsTests
    {
        static CombatLog Fights(params string[] targets)
        {
            // SampleLines[0] is the EnterCombat at 22:14:05.100, so every hit lands in fight 1 and
            // the labels start at that time.
            var lines = new List<string> { ParserTests.SampleLines[0] };
            var second = 6;
            foreach (var target in targets)
            {
                lines.Add($"[22:14:{second++:00}.000] [@Tarra] [{target}] [Vicious Slash {{1702059337662464}}] [ApplyEffect {{836045448945477}}: Damage {{836045448945501}}] (100 energy {{836045448940874}})");
            }
            var log = new CombatLog(new Parser(), ParserTests.FileName);
            log.AddLines(lines);
            return log;
        }

        [Fact]
        public void FightLabelsNameTheFight()
        {
            var fight = Fights("Droid {100}:1", "Droid {100}:2", "Droid {100}:3", "Cult Acolyte {200}:4").Fights[1];

            // While no later fight has started, the short label is "Current Fight". Once one has,
            // it shows the start time like the long label.
            Assert.Equal("Current Fight", fight.ToString(false));
            // Targets are listed by name, and repeats with different unique ids are counted, as in
            // three Droids giving "Droid(3)".
            Assert.Equal("22:14:05.100 - Cult Acolyte, Droid(3)", fight.ToString(true));
            fight.NextFightStarted = true;
            Assert.Equal("22:14:05.100 - Cult Acolyte, Droid(3)", fight.ToString(false));

            var boss = Fights("Annihilation Droid XRR-3 {2034573252755456}:5", "Droid {100}:1").Fights[1];
            // A known boss id replaces the target list with the encounter and boss name. The
            // ordinary Droid is left out.
            Assert.Equal("22:14:05.100 - Eternity Vault (1/5): Annihilation Droid XRR-3", boss.ToString(true));

            var pvp = Fights("@Rival").Fights[1];
            // A target starting with @ is a player, so the fight is labelled PvP and the name
            // drops the @.
            Assert.Equal("22:14:05.100 - PvP: Rival", pvp.ToString(true));
        }
    }
}
