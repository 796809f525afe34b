using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ParsecParser
{
    /// <summary>
    /// Turns combat log lines into events. It keeps no state between calls, so one instance can
    /// read several files.
    /// </summary>
    public class Parser
    {
        // [time] [source] [target] [ability] [effect type: effect name] (value group) <threat>
        static readonly Regex LineRegex = new Regex(@"^\[(?<time>[^\]]*)\] \[(?<source>[^\]]*)\] \[(?<target>[^\]]*)\] \[(?<ability>[^\]]*)\] \[(?<effectType>[^\]{]*\{-?\d+\}):\s*(?<effectName>[^\]]*)\] \((?<value>.*)\)(?:\s*<(?<threat>-?\d+)>)?\s*$");

        // 1200* energy {id} -shield {id} (200 absorbed {id})
        static readonly Regex ValueRegex = new Regex(@"^\s*(?<value>-?\d+)?(?<crit>\*)?(?:\s+(?<damageType>[^-\s(][^{(]*\{-?\d+\}))?(?:\s+-(?<mitigation>[^{(]*\{-?\d+\}))?(?:\s*\((?<absorbed>\d+)\s+(?<absorbType>[^{)]*\{-?\d+\})\))?\s*$");

        // Name {id}, optionally followed by :instance
        static readonly Regex EntityRegex = new Regex(@"^(?<name>.*?)\s*\{(?<id>-?\d+)\}(?::(?<instance>-?\d+))?$");

        // combat_2013-05-21_22_14_03_123456.txt
        static readonly Regex FileDateRegex = new Regex(@"(?<date>\d{4}-\d{2}-\d{2}_\d{2}_\d{2}_\d{2})_\d+");

        /// <summary>
        /// Returns null for a blank or malformed line. A time of day more than an hour before
        /// logDate's means the log crossed midnight, so the event falls on the next day.
        /// </summary>
        public CombatLogEvent ParseLine(string line, DateTime logDate)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return null;
            }

            var match = LineRegex.Match(line.Trim());
            TimeSpan timeOfDay;
            if (!match.Success || !TimeSpan.TryParse(match.Groups["time"].Value, CultureInfo.InvariantCulture, out timeOfDay))
            {
                return null;
            }

            var value = ValueRegex.Match(match.Groups["value"].Value);
            if (!value.Success)
            {
                return null;
            }

            var timeStamp = logDate.Date.Add(timeOfDay);
            if (timeOfDay < logDate.TimeOfDay.Subtract(TimeSpan.FromHours(1)))
            {
                timeStamp = timeStamp.AddDays(1);
            }

            var ev = new CombatLogEvent
            {
                RawString = line,
                TimeStamp = timeStamp,
                Source = ParseParticipant(match.Groups["source"].Value),
                Target = ParseParticipant(match.Groups["target"].Value),
                Ability = ParseEntity(match.Groups["ability"].Value),
                EffectType = ParseEntity(match.Groups["effectType"].Value),
                EffectName = ParseEntity(match.Groups["effectName"].Value),
                Value = value.Groups["value"].Success ? int.Parse(value.Groups["value"].Value, CultureInfo.InvariantCulture) : 0,
                IsCrit = value.Groups["crit"].Success,
                DamageType = ParseEntity(value.Groups["damageType"].Value),
                Mitigation = ParseEntity(value.Groups["mitigation"].Value),
                AbsorbedValue = value.Groups["absorbed"].Success ? int.Parse(value.Groups["absorbed"].Value, CultureInfo.InvariantCulture) : 0,
                AbsorbType = ParseEntity(value.Groups["absorbType"].Value),
                Threat = match.Groups["threat"].Success ? int.Parse(match.Groups["threat"].Value, CultureInfo.InvariantCulture) : 0
            };

            // A line without the effect fields is malformed; CombatLog also reads the effect type
            // unguarded.
            if (ev.EffectType == null || ev.EffectName == null)
            {
                return null;
            }

            return ev;
        }

        /// <summary>
        /// "Name {id}" into an entity; an empty field gives null and a blank name the empty
        /// entity name.
        /// </summary>
        static CombatLogEntity ParseEntity(string text)
        {
            text = text.Trim();
            if (text.Length == 0)
            {
                return null;
            }

            var match = EntityRegex.Match(text);
            if (!match.Success)
            {
                return new CombatLogEntity(text, 0);
            }

            var name = match.Groups["name"].Value;
            return new CombatLogEntity(string.IsNullOrWhiteSpace(name) ? CombatLogEntity.EmptyEntityName : name, long.Parse(match.Groups["id"].Value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// "@Name" is a player, "@Owner:Name {id}" that player's companion, "Name {id}:instance"
        /// anything else; an empty field is the empty participant.
        /// </summary>
        static CombatLogParticipant ParseParticipant(string text)
        {
            text = text.Trim();
            var participant = new CombatLogParticipant { DisplayName = CombatLogParticipant.EmptyParticipantName };
            if (text.StartsWith("@"))
            {
                var ownerEnd = text.IndexOf(':');
                if (ownerEnd < 0)
                {
                    participant.IsPlayer = true;
                    participant.DisplayName = text.Substring(1);
                }
                else
                {
                    var companion = ParseEntity(text.Substring(ownerEnd + 1));
                    participant.IsPlayerCompanion = true;
                    participant.CompanionOwner = text.Substring(1, ownerEnd - 1);
                    participant.DisplayName = companion != null ? companion.DisplayName : participant.DisplayName;
                    participant.EntityId = companion != null ? companion.EntityId : 0;
                }
            }
            else if (text.Length > 0)
            {
                var match = EntityRegex.Match(text);
                if (match.Success)
                {
                    participant.EntityId = long.Parse(match.Groups["id"].Value, CultureInfo.InvariantCulture);
                    participant.UniqueId = match.Groups["instance"].Success ? long.Parse(match.Groups["instance"].Value, CultureInfo.InvariantCulture) : 0;
                    text = match.Groups["name"].Value;
                }
                participant.DisplayName = text;
            }

            if (string.IsNullOrWhiteSpace(participant.DisplayName))
            {
                participant.DisplayName = CombatLogParticipant.EmptyParticipantName;
            }

            return participant;
        }

        /// <summary>
        /// The date, and with includeTime the time of day, from a log file named like
        /// combat_2013-05-21_22_14_03_123456.txt; today for a name without them.
        /// </summary>
        public static DateTime ParseDateFromFileName(string fileName, bool includeTime)
        {
            DateTime date;
            var match = FileDateRegex.Match(fileName ?? "");
            if (!match.Success || !DateTime.TryParseExact(match.Groups["date"].Value, "yyyy-MM-dd_HH_mm_ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return DateTime.Today;
            }

            return includeTime ? date : date.Date;
        }
    }
}
