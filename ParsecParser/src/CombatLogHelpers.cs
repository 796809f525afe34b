/*
 * Provides stateless string and combat-log helpers, mostly as extension methods. The string
 * helpers cover case-insensitive search with optional removal of angle-bracket tags, regex checks
 * for plain alphanumeric text, null and empty conversion, quoting a string as a JavaScript
 * literal, and truncation with a trailing suffix. The threat helpers turn an ability's id into a
 * coefficient and divide a threat value by it to recover the healing behind that threat, capped at
 * the heal's size. The predicates and GetRaidEncounterId compare an entity's EntityId with fixed
 * constant ids, the last folding many participant ids into one encounter number. The three
 * TruncateText overloads chain: the separator overload picks a cut length, and the other two apply
 * it and append the suffix.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ParsecParser
{
    /// <summary>
    /// Static so its methods can be extension methods, letting callers write value.Method(...).
    /// Nothing here keeps state between calls; the only shared values are the three pattern fields,
    /// which the regex helpers read on every call.
    /// </summary>
    public static class CombatLogHelpers
    {
        /// <summary>
        /// Matches one tag: a '&lt;', one or more characters that are neither '&lt;' nor '&gt;',
        /// then '&gt;'. "&lt;b&gt;Hi&lt;/b&gt;" loses both tags and leaves "Hi", while a lone
        /// "&lt;" with no closing '&gt;' is left in place. ContainsString reads this field on each
        /// call, so assigning a new pattern changes what later calls strip.
        /// </summary>
        public static string XmlRegexPattern = "<[^<>]+>";
        /// <summary>
        /// The '*' lets a zero-length string match, so "" passes IsDigitsOrLetters. Only ASCII
        /// letters and digits are accepted, so "café" or "a_b" fail.
        /// </summary>
        public static string DigitsOrLetters = "^[a-zA-Z0-9]*$";
        /// <summary>
        /// The pattern requires a letter or digit first and last. Spaces can appear inside but
        /// not at the start or end, so an empty string fails here but passes DigitsOrLetters.
        /// </summary>
        public static string DigitsOrLettersOrSpaces = "^[a-zA-Z0-9]([a-zA-Z0-9 ]*[a-zA-Z0-9])?$";

        /// <summary>
        /// Compares with ordinal case-insensitive rules, so "ABC".ContainsString("b", false) is
        /// true. Null on either side is treated as "", and an empty s2 is always found, because
        /// IndexOf of "" returns 0.
        /// </summary>
        public static bool ContainsString(this string s1, string s2, bool skipHtml)
        {
            // Normalising both strings first keeps IndexOf from throwing on a null argument or
            // receiver.
            s1 = s1.NullToEmpty();
            s2 = s2.NullToEmpty();

            // Without skipHtml this match on the raw text is the answer, so a search for "b" finds
            // the tag in "<b>x</b>".
            var index = s1.IndexOf(s2, StringComparison.OrdinalIgnoreCase);
            var result = index >= 0;

            //When skipping HTML, strip the HTML out and match with it removed
            if (skipHtml)
            {
                // With skipHtml, only the text left after removing every tag is searched.
                // Searching "<b>x</b>" for "b" therefore gives false, while searching for "x"
                // gives true.
                var regex = new Regex(XmlRegexPattern);
                var s = regex.Replace(s1, "");

                // Matching runs across the places where tags were removed, so "ab" is found in
                // "a<i>b</i>" once the tags are gone.
                return (s.IndexOf(s2, StringComparison.OrdinalIgnoreCase) >= 0);
            }

            return result;
        }

        /// <summary>
        /// The input must not be null: Regex.IsMatch throws ArgumentNullException for a null
        /// string. The pattern is built anew from the DigitsOrLetters field on each call.
        /// </summary>
        public static bool IsDigitsOrLetters(this string s)
        {
            // Anchors ^ and $ force the whole string to match, not just a part of it.
            var regex = new Regex(DigitsOrLetters);
            return regex.IsMatch(s);
        }
        /// <summary>
        /// Unlike IsDigitsOrLetters this rejects "", " a" and "a ", but accepts "a b" and a single
        /// "7". A null input throws from Regex.IsMatch.
        /// </summary>
        public static bool IsDigitsOrLettersOrSpaces(this string s)
        {
            var regex = new Regex(DigitsOrLettersOrSpaces);
            return regex.IsMatch(s);
        }
        /// <summary>
        /// Returns "" in place of null; any other string, including whitespace, comes back
        /// unchanged.
        /// </summary>
        public static string NullToEmpty(this string source)
        {
            return source ?? string.Empty;
        }
        /// <summary>
        /// Only the exact empty string becomes null. Null stays null, and " " stays " ", because
        /// the test is equality with "" and not a blank check.
        /// </summary>
        public static string EmptyToNull(this string source)
        {
            return (source == string.Empty ? null : source);
        }

        /// <summary>
        /// Produces a quoted literal: the result always starts and ends with a double quote, so a
        /// null or empty input gives a two-character string of two quotes.
        /// </summary>
        public static string EncodeJsString(this string s)
        {
            // Null is treated as empty so the loop below has something to enumerate.
            if (s == null)
            {
                s = string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // The opening quote is written before any character, and the closing one after the
            // loop.
            sb.Append("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    // Quote and backslash need a preceding backslash, otherwise they would end the
                    // literal or start a false escape.
                    case '\"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    // The char's UTF-16 code unit decides the default case, so characters outside
                    // the Basic Multilingual Plane arrive as two surrogate code units, each
                    // escaped separately.
                    default:
                        int i = (int)c;
                        if (i < 32 || i > 127)
                        {
                            // X04 writes uppercase hex padded to four digits, which covers every
                            // char value up to FFFF.
                            sb.AppendFormat("\\u{0:X04}", i);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append("\"");

            return sb.ToString();
        }

        /// <summary>
        /// Based on the ability, determine the coefficient to use for threat-per-heal
        /// </summary>
        /// <param name="ability">The ability used to cause threat. Generally speaking if the ability is an instance of "Heal"</param>
        /// <param name="isGuarded">When true, indicates the target of the heal was guarded.</param>
        /// <returns>The coefficient to use to convert threat to healing</returns>
        public static double GetThreatCoefficient(this CombatLogEntity ability, bool isGuarded)
        {
            // Ability must not be null, since EntityId is read at once. The seven listed ids get
            // the larger coefficient; every other ability, heals and non-heals alike, gets the
            // default pair below.
            if (
                ability.EntityId == CombatLogConstants.Abilities.AdrenalineRush
                || ability.EntityId == CombatLogConstants.Abilities.ForceArmor
                || ability.EntityId == CombatLogConstants.Abilities.ImpeccableMedpacc
                || ability.EntityId == CombatLogConstants.Abilities.PsychicSuffusion
                || ability.EntityId == CombatLogConstants.Abilities.PreventativeMedicine
                || ability.EntityId == CombatLogConstants.Abilities.PsychAid
                || ability.EntityId == CombatLogConstants.Abilities.ForceBarrier
                )
            {
                // Listed abilities give 0.5 unguarded and 0.5 × 0.75 = 0.375 guarded.
                return (isGuarded == false ? 0.5 : 0.5 * 0.75);
            }

            // Every other ability gives 0.45 unguarded and 0.325 guarded. No branch returns zero,
            // so CalculateEffectiveHeal's division is always by a positive number.
            return (isGuarded == false ? 0.45 : 0.325);
        }

        /// <summary>
        /// When adding threat, calculate the effective healing required to recover the full amount of threat
        /// </summary>
        /// <param name="ability">The ability used to cause threat. Generally speaking if the ability is an instance of "Heal"</param>
        /// <param name="amount">The total amount of healing the heal applied to the target</param>
        /// <param name="isGuarded">When true, indicates the target of the heal was guarded.</param>
        /// <returns>The amount of healing the target provides that was effective healing, not overhealing (recovering an equivalent amount of threat)</returns>
        public static int CalculateEffectiveHeal(this CombatLogEntity ability, int amount, int threat, bool isGuarded)
        {
            // Zero threat returns 0 at once, whatever the amount.
            if (threat == 0)
            {
                return 0;
            }
            // Divides threat by the coefficient and rounds up. Threat 10 from an ordinary
            // unguarded ability gives 10 / 0.45 ≈ 22.2, so 23. Threat 30 from a listed ability on
            // a guarded target gives 30 / 0.375 = 80. Threat -10 from a listed unguarded ability
            // gives -20.
            var effectiveHeal = (int)Math.Ceiling(threat / CombatLogHelpers.GetThreatCoefficient(ability, isGuarded));
            // Caps the result at the heal's amount. In the first example above, amount 20 gives 20
            // instead of 23, and amount 100 gives 23. A negative result is always below a
            // non-negative amount, so it is returned uncapped.
            return effectiveHeal < amount ? effectiveHeal :
                   amount;
        }

        public static bool EffectIsGuard(this CombatLogEntity effect)
        {
            // True only for the six listed guard ids; any other effect, or a guard id missing from
            // this list, gives false. The effect must not be null.
            return (effect.EntityId == CombatLogConstants.Guards.VanguardGuard
                  || effect.EntityId == CombatLogConstants.Guards.BountyHunterGuard
                  || effect.EntityId == CombatLogConstants.Guards.ShadowGuard
                  || effect.EntityId == CombatLogConstants.Guards.AssassinGuard
                  || effect.EntityId == CombatLogConstants.Guards.JuggernautGuard
                  || effect.EntityId == CombatLogConstants.Guards.GuardianGuard
                  );
        }

        /// <summary>
        /// Not all ability threats are dropped out of combat. This will be called before that stage
        /// happens since once a combat has ended, we desire to retain threat tied to the ability
        /// </summary>
        public static bool IsCombatDroppedAbility(this CombatLogEntity ability)
        {
            // True only for the four listed ids, and false for every other ability. The ability
            // must not be null.
            return (ability.EntityId == CombatLogConstants.CombatDropAbilities.AssassinForceCloak
                    || ability.EntityId == CombatLogConstants.CombatDropAbilities.ShadowForceCloak
                    || ability.EntityId == CombatLogConstants.CombatDropAbilities.DisappearingAct
                    || ability.EntityId == CombatLogConstants.CombatDropAbilities.CloakingScreen);
        }

        /// <summary>
        /// The switch needs the Mitigation members to be compile-time constants. Miss, Parry, Dodge
        /// and Deflect give true; any other id leaves result false.
        /// </summary>
        public static bool MitigationIsDefense(this CombatLogEntity mitigation)
        {

            var result = false;

            switch (mitigation.EntityId)
            {
                case CombatLogConstants.Mitigation.Miss:
                case CombatLogConstants.Mitigation.Parry:
                case CombatLogConstants.Mitigation.Dodge:
                case CombatLogConstants.Mitigation.Deflect:
                    result = true;
                    break;
                default:
                    break;
            }
            return result;
        }

        public static bool IsShieldAbility(this CombatLogEntity ability)
        {
            // ForceArmor is also in the coefficient list above, so it is treated both as a shield
            // ability and as a 0.5-coefficient heal.
            return (ability.EntityId == CombatLogConstants.ShieldAbilities.StaticBarrier
                || ability.EntityId == CombatLogConstants.ShieldAbilities.ForceArmor);
        }

        /// <summary>
        /// A separate id set from IsShieldAbility: only BladeBarrier and SonicBarrier count here,
        /// and ForceArmor and StaticBarrier do not.
        /// </summary>
        public static bool IsShieldEffect(this CombatLogEntity effect)
        {
            return (effect.EntityId == CombatLogConstants.ShieldAbilities.BladeBarrier
                    || effect.EntityId == CombatLogConstants.ShieldAbilities.SonicBarrier
                    );
        }

        /// <summary>
        /// Cuts at the last separator that starts at or before characterCount, then appends "..."
        /// through the bool overload. For "alpha beta gamma" (16 chars), characterCount 12 and
        /// separator " ", the last space is at 10, so the call below uses 13 and returns "alpha
        /// beta...". Source must not be null, since its Length is read before any check.
        /// </summary>
        public static String TruncateText(this string source, int characterCount, string truncateAtLastIndexOf)
        {
            // With no separator, or with text plus a three-character suffix fitting in the limit,
            // this falls back to plain truncation, which may cut at the first newline.
            if (String.IsNullOrEmpty(truncateAtLastIndexOf) ||
                source.Length + 3 <= characterCount)
            {
                return TruncateText(source, characterCount, true);
            }

            // Truncate at the last instance of a string.
            var charactersTruncatedAt = source.LastIndexOf(truncateAtLastIndexOf);

            //If it exceeds the character count, move back to the previous instance
            while (charactersTruncatedAt > characterCount)
            {
                // The startIndex overload searches backward from the position before the current
                // match, so each pass finds the next earlier separator. The loop ends once a match
                // is at or before characterCount, or when none is left and -1 comes back.
                charactersTruncatedAt = source.LastIndexOf(truncateAtLastIndexOf, charactersTruncatedAt - 1);
            }

            //We can use current value if it's greater than 0
            if (charactersTruncatedAt > 0)
            {
                //we need to include the suffix as chracters in the full count
                return TruncateText(source, charactersTruncatedAt + 3, true);
            }

            // Reached when no separator was found or the only usable one is at index 0, since
            // cutting there would leave nothing before the suffix.
            return TruncateText(source, characterCount, true);
        }

        /// <summary>
        /// Supplies the default "..." suffix to the four-argument overload.
        /// </summary>
        public static String TruncateText(this string source, int characterCount, bool truncateAtNewline)
        {
            var postFix = "...";
            return TruncateText(source, characterCount, truncateAtNewline, postFix);
        }

        /// <summary>
        /// Returns the source unchanged when it fits and has no early newline cut. Otherwise it
        /// returns a prefix plus postFix, at most characterCount long when the cut comes from the
        /// length limit.
        /// </summary>
        public static String TruncateText(this string source, int characterCount, bool truncateAtNewline, string postFix)
        {
            // Null and "" come back as they are, without a suffix.
            if (String.IsNullOrEmpty(source))
            {
                return source;
            }

            // A limit no longer than the suffix returns the suffix alone, even for short text:
            // "ab" with characterCount 3 gives "...".
            if (characterCount <= postFix.Length)
            {
                return postFix;
            }

            // Starting at the full length means "no cut" unless a later step moves it.
            var charactersTruncatedAt = source.Length;
            // Environment.NewLine depends on the platform, "\r\n" on Windows, so a lone "\n" in a
            // Windows string is not treated as a newline here.
            var firstNewline = source.IndexOf(Environment.NewLine, 0);
            if (truncateAtNewline && firstNewline > 0)
            {
                // The cut point is the start of the newline sequence, so no part of it is kept
                // before the suffix. With a newline at index 0 the check above does nothing.
                charactersTruncatedAt = firstNewline;
            }

            // Only a cut past the limit is pulled back; a newline cut within the limit stays.
            // "Line one" followed by NewLine and "Line two", with limit 50, gives "Line one...".
            if (charactersTruncatedAt > characterCount)
            {
                // Leaves room for the suffix so the result is exactly characterCount long:
                // "abcdefghij" with limit 8 and "..." gives "abcde...".
                charactersTruncatedAt = characterCount - postFix.Length;
            }

            // Still equal to the length means no newline and no overflow, so the text is returned
            // without a suffix: "short" with limit 10 stays "short".
            if (charactersTruncatedAt == source.Length)
            {
                return source;
            }

            return source.Substring(0, charactersTruncatedAt) + postFix;
        }

        /// <summary>
        /// Not an extension method. Returns the change to apply to a running threat total, clamped
        /// so a reduction removes at most what is there.
        /// </summary>
        public static int GetEffectiveThreat(int currentThreat, int newThreat)
        {
            // Only negative changes larger in size than the current value are clamped. With
            // current 100, a change of -150 gives -100, while -50 gives -50 and +30 gives +30.
            if (newThreat < 0 &&
                Math.Abs(newThreat) > currentThreat)
            {
                // Adding this to currentThreat gives exactly 0, so a non-negative total never
                // falls below zero.
                return -currentThreat;
            }

            return newThreat;
        }

        /// <summary>
        /// Maps a participant's EntityId to an encounter number from 1 to 38, or to 0 for any id
        /// not listed. Several ids share one number, so bosses, adds and the story, hard, eight and
        /// sixteen variants of a fight all report the same encounter. The participant must not be
        /// null.
        /// </summary>
        public static int GetRaidEncounterId(this CombatLogParticipant p)
        {
            // Case labels in one switch must be distinct constants, so the same id cannot sit in
            // two encounters; listing it twice fails to compile.
            switch (p.EntityId)
            {
                // EternalVault ids take numbers 1 to 5. Only groups 1 and 5 list Sixteen ids;
                // groups 2 to 4 list only HardMode.Eight ids, so any other variant of those fights
                // falls through to 0.
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.AnnihilationDroidXRR3:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Sixteen.AnnihilationDroidXRR3:
                    return 1;
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Gharj:
                    return 2;
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Puzzle_ProtoAcklay:
                    return 3;
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_KaheshTheReborn:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_JaelTheSilencer:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_SerrodTheMessenger:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_YshaarKaelBetrayerOfAdas:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_ZaheenKaurTheBowedLord:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_LuthroTheKinslayer:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_AlariiSisterOfSorrow:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Council_FahrenJajTheLaughingLord:
                    return 4;
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.Soa:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.BallLightning:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Eight.MindTrap:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Sixteen.Soa:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Sixteen.BallLightning:
                case CombatLogConstants.RaidEncounters.EternalVault.HardMode.Sixteen.MindTrap:
                    return 5;
                // KaraggasPalace takes 6 to 10, and every id listed here is a HardMode.Eight one.
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.Bonethrasher:
                    return 6;
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.Jarg:
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.Sorno:
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.CarbonizerProbe:
                    return 7;
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.ForemanCrusher:
                    return 8;
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.G4B3HeavyFabricator:
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.ProximityPulseMine:
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.SecurityStunDrone:
                    return 9;
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.KaraggaTheUnyielding:
                case CombatLogConstants.RaidEncounters.KaraggasPalace.HardMode.Eight.ExplodingMouseDroid:
                    return 10;
                // ExplosiveConflict takes 11 to 14, again listing only HardMode.Eight ids.
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.HandlerMurdok:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.Zorn:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.Toth:
                    return 11;
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.FirebrandBattleTank:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.StormcallerBlastTank:
                    return 12;
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.ColonelVorgath:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.ImperialDemolitionsProbe:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.AutomatedDefenseTurret:
                    return 13;
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.TrandoshanTrenchcutter:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.TrandoshanWarrior:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.ImperialSiegeDroid:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.PulsarPowerDroid:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.WarlordKephess:
                case CombatLogConstants.RaidEncounters.ExplosiveConflict.HardMode.Eight.WarstriderBattlewalker:
                    return 14;
                // TerrorFromBeyond takes 15 to 19, and every mode and size variant listed, plus
                // the _Other and mode-level TwistedSpawn ids, maps to the same number. The result
                // therefore does not tell mode or size apart.
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.TheWrithingHorror:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.JealousMale:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.FoulOffspring:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.TheWrithingHorror_Other:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.TheWrithingHorror:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.TheWrithingHorror:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.TheWrithingHorror:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.FoulOffspring:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.FoulOffspring:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.FoulOffspring:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.JealousMale:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.JealousMale:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.JealousMale:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.TwistedSpawn:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.TwistedSpawn:
                    return 15;
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.Heirad:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.Kelsara:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.Ciphas:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.Heirad:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.Kelsara:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.Ciphas:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.Heirad:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.Kelsara:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.Ciphas:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.Heirad:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.Kelsara:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.Ciphas:
                    return 16;
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.MasterControl:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.OperatorIX:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.Regulator:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.OperatorIX:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.OperatorIX:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.OperatorIX:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.Regulator:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.Regulator:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.Regulator:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.MasterControl:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.MasterControl:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.MasterControl:
                    return 17;
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.KephessTheUndying:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.KephessTheUndying:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.KephessTheUndying:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.KephessTheUndying:
                    return 18;
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.TheTerrorFromBeyondA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.TunnelingTentacleA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.TunnelingTentacleB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.TheTerrorFromBeyondB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.GraspingTentacle:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.TheTerrorFromBeyondB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.TheTerrorFromBeyondA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.TheTerrorFromBeyondA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.TheTerrorFromBeyondA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.TheTerrorFromBeyondB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.TheTerrorFromBeyondB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.TunnelingTentacleB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.TunnelingTentacleA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.TunnelingTentacleA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.TunnelingTentacleA:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.TunnelingTentacleB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.TunnelingTentacleB:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.GraspingTentacle:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.GraspingTentacle:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.GraspingTentacle:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Eight.HypergateIrregularity:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Eight.HypergateIrregularity:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.StoryMode.Sixteen.HypergateIrregularity:
                case CombatLogConstants.RaidEncounters.TerrorFromBeyond.HardMode.Sixteen.HypergateIrregularity:
                    return 19;
                // ToborrosCourtyard is the single encounter 20, and the isotopes and the security
                // droid count toward it.
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.StoryMode.Eight.GoldenFury:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.HardMode.Eight.GoldenFury:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.StoryMode.Sixteen.GoldenFury:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.HardMode.Sixteen.GoldenFury:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.Isotope5B:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.Isotope5A:
                case CombatLogConstants.RaidEncounters.ToborrosCourtyard.PalaceSecurityDroid:
                    return 20;
                // ScumAndVillany takes 21 to 28. Several groups, such as 24, hold only ids
                // declared outside any StoryMode or HardMode branch.
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.DashRoode:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.DashRoode:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.DashRoode:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.DashRoode:
                    return 21;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.Titan6:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.RockShelter:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.TitanProbe:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.Titan6:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.Titan6:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.Titan6:
                    return 22;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.Thrasher:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.MercenarySniper:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.MercenaryDemolitionist:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.Thrasher:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.Thrasher:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.Thrasher:
                    return 23;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.BlueTeamPackHunterA:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.BlueTeamPackHunterB:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.RedTeamAssaultGunner:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.RedTeamFlametech:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.GreenTeamDuelist:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.GreenTeamPyroguard:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.GoldTeamMedtech:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.GoldTeamPyroguard:
                    return 24;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.OperationsChief:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.OperationsChief:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.OperationsChief:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.OperationsChief:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.RailTurret:
                    return 25;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.OlokTheShadow:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.MA9FrontlineDroid_2:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.P2BAssaultDroid_1:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.IA82ArtilleryDroid_1:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.MA9FrontlineDroid_1:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.P2BAssaultDroid_2:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.OlokTheShadow:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.Bodyguard:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.WealthyBuyer:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.PX7ReconDroid_1:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.PX7ReconDroid_2:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.OlokTheShadow:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.OlokTheShadow_Other:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.OlokTheShadow:
                    return 26;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.CaptainHoric:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.Sunder:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.VilusGarr:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.Tuchuk:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.Tuchuk:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.Tuchuk:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.Tuchuk:
                    return 27;
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Eight.DreadMasterStyrak:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.KellDragonA:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.DreadMasterStyrakB:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.DreadMasterStyrakA:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.DreadMasterStyrakC:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.DreadMasterStyrakB:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.DreadMasterStyrakA:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.DreadMasterStyrakB:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.DreadMasterStyrak_Other1:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.DreadMasterStyrak_Other2:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.DreadMasterStyrakC:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.StoryMode.Sixteen.DreadMasterStyrakC:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Sixteen.DreadMasterStyrakA:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.DreadGuard:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.KellDragonB:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.DreadGuardOfficer:
                case CombatLogConstants.RaidEncounters.ScumAndVillany.HardMode.Eight.DreadMasterStyrakD:
                    return 28;
                // DreadFortress takes 29 to 33, with the Brontes hands, fingers and CorruptedClone
                // all grouped under 33.
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Sixteen.NefraWhoBlocksTheWay:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Eight.NefraWhoBlocksTheWay:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.NefraWhoBlocksTheWay:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Sixteen.NefraWhoBlocksTheWay:
                    return 29;
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Sixteen.GateCommanderDraxus:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Eight.GateCommanderDraxus:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.GateCommanderDraxus:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Sixteen.GateCommanderDraxus:
                    return 30;
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Sixteen.GrobThrokWhoFeedsTheForge:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Eight.GrobThrokWhoFeedsTheForge:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.GrobThrokWhoFeedsTheForge:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Sixteen.GrobThrokWhoFeedsTheForge:
                    return 31;
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Sixteen.CorruptorZero:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Eight.CorruptorZero:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.CorruptorZero:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Sixteen.CorruptorZero:
                    return 32;
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Sixteen.DreadMasterBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Eight.DreadMasterBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.RightHandOfBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.FingerOfBrontes1:
                case CombatLogConstants.RaidEncounters.DreadFortress.LeftHandOfBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.HandOfBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.FingerOfBrontes2:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.DreadMasterBrontes2:
                case CombatLogConstants.RaidEncounters.DreadFortress.StoryMode.Sixteen.DreadMasterBrontes:
                case CombatLogConstants.RaidEncounters.DreadFortress.CorruptedClone:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.HandOfBrontes2:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.HandOfBrontes1:
                case CombatLogConstants.RaidEncounters.DreadFortress.FingerOfBrontes3:
                case CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.DreadMasterBrontes1:
                    return 33;
                // DreadPalace takes 34 to 38. Group 38 gathers every DreadCouncil id, so a fight
                // with several council members yields one encounter number.
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadMasterBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadMasterBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadMasterBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterBestia:
                    return 34;
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadMasterTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadMasterTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadMasterTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterTyrans:
                    return 35;
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadMasterCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadMasterCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadMasterCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterCalphayus1:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterCalphayus2:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterCalphayus3:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.FocusCrystal:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.FocusCrystal:
                case CombatLogConstants.RaidEncounters.DreadPalace.DarkGrowth:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterCalphayus4:
                    return 36;
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadMasterRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadMasterRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadMasterRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadMasterRaptus:
                    return 37;
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilStyrak:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilStyrak:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilStyrak:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilBrontes:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Sixteen.DreadCouncilBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilBrontes:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.HardMode.Eight.DreadCouncilBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilBrontes:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Sixteen.DreadCouncilBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilBestia:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilCalphayus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilRaptus:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilTyrans:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilBrontes:
                case CombatLogConstants.RaidEncounters.DreadPalace.StoryMode.Eight.DreadCouncilStyrak:
                    return 38;
            }
            // Reached for any id not listed above, and for the defaults of every ungrouped
            // variant; callers receive 0 rather than an exception.
            return 0;
        }
    }
}
