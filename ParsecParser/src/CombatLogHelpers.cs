using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ParsecParser
{
    public static class CombatLogHelpers
    {
        public static string XmlRegexPattern = "<[^<>]+>";
        /// <summary>
        /// Only ASCII letters and digits match. The '*' means an empty string also matches.
        /// </summary>
        public static string DigitsOrLetters = "^[a-zA-Z0-9]*$";
        /// <summary>
        /// The pattern requires a letter or digit first and last. Spaces can appear inside but
        /// not at the start or end, so an empty string fails here but passes DigitsOrLetters.
        /// </summary>
        public static string DigitsOrLettersOrSpaces = "^[a-zA-Z0-9]([a-zA-Z0-9 ]*[a-zA-Z0-9])?$";

        public static bool ContainsString(this string s1, string s2, bool skipHtml)
        {
            s1 = s1.NullToEmpty();
            s2 = s2.NullToEmpty();

            // The ordinal, case-insensitive result is only used when markup is kept. An empty s2
            // always matches.
            var index = s1.IndexOf(s2, StringComparison.OrdinalIgnoreCase);
            var result = index >= 0;

            //When skipping HTML, strip the HTML out and match with it removed
            if (skipHtml)
            {
                // The pattern removes anything between angle brackets that contains no nested
                // bracket. A lone '<' or '>' is kept, so it can still take part in the match.
                var
                    regex = new Regex(XmlRegexPattern);
                var
                    s = regex.Replace(s1, "");

                // The search runs only against the stripped text, so text that appears only inside
                // a tag does not match.
                return (s.IndexOf(s2, StringComparison.OrdinalIgnoreCase) >= 0);
            }

            return result;
        }

        public static bool IsDigitsOrLetters(this string s)
        {
            var regex = new Regex(DigitsOrLetters);
            // A null argument throws from IsMatch; it is not treated as empty.
            return regex.IsMatch(s);
        }
        public static bool IsDigitsOrLettersOrSpaces(this string s)
        {
            var regex = new Regex(DigitsOrLettersOrSpaces);
            return regex.IsMatch(s);
        }
        public static string NullToEmpty(this string source)
        {
            return source ?? string.Empty;
        }
        public static string EmptyToNull(this string source)
        {
            // Only the exact empty string becomes null. Whitespace is left as it is.
            return (source == string.Empty ? null : source);
        }

        /// <summary>
        /// Produces a double-quoted JavaScript string literal. A null input becomes "".
        /// </summary>
        public static string EncodeJsString(this string s)
        {
            if (s == null)
            {
                s = string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("\"");
            foreach (char c in s)
            {
                switch (c)
                {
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
                    default:
                        int i = (int)c;
                        if (i < 32 || i > 127)
                        {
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
            if (
                ability.EntityId == 801251918872576
                || ability.EntityId == 812736661422080
                || ability.EntityId == 836045448945499
                || ability.EntityId == 1005593577914368
                || ability.EntityId == 2040994228862976
                || ability.EntityId == 2275984774529024
                || ability.EntityId == 3120895035965440
                )
            {
                // Guarded targets get three quarters of the base coefficient, 0.375, for this
                // listed set of ability ids.
                return (isGuarded == false ? 0.5 : 0.5 * 0.75);
            }

            // Every other ability uses 0.45, or 0.325 when the target is guarded.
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
            // Zero threat means no effective heal, and this also skips the coefficient lookup.
            if (threat == 0)
            {
                return 0;
            }
            // Healing needed to generate this threat, rounded up. For example, 45 threat at
            // coefficient 0.45 gives 100. The result is capped at the healing actually applied, so
            // overhealing is not counted as effective.
            var effectiveHeal = (int)Math.Ceiling(threat / CombatLogHelpers.GetThreatCoefficient(ability, isGuarded));
            return effectiveHeal < amount ? effectiveHeal :
                   amount;
        }

        public static bool EffectIsGuard(this CombatLogEntity effect)
        {
            // Effect ids that mark a guard on the target, used together with the guarded threat
            // coefficients.
            return (effect.EntityId == 1775934617157632
                  || effect.EntityId == 1776136480620544
                  || effect.EntityId == 1780006246154240
                  || effect.EntityId == 1780023426023424
                  || effect.EntityId == 1780032015958016
                  || effect.EntityId == 1780044900859904
                  );
        }

        /// <summary>
        /// Not all ability threats are dropped out of combat. This will be called before that stage
        /// happens since once a combat has ended, we desire to retain threat tied to the ability
        /// </summary>
        public static bool IsCombatDroppedAbility(this CombatLogEntity ability)
        {
            // Abilities in this list are the combat-reset entries. Their threat is dropped, while
            // the threat of other abilities is kept once combat ends.
            return (ability.EntityId == 2271329029980160
                    || ability.EntityId == 2271612497821696
                    || ability.EntityId == 2276212407795712
                    || ability.EntityId == 2278037768896512);
        }

        public static bool MitigationIsDefense(this CombatLogEntity mitigation)
        {

            var result = false;

            // Mitigation ids counted as a defense result. Any other id returns false.
            switch (mitigation.EntityId)
            {
                case 836045448945502:
                case 836045448945503:
                case 836045448945505:
                case 836045448945508:
                    result = true;
                    break;
                default:
                    break;
            }
            return result;
        }

        public static bool IsShieldAbility(this CombatLogEntity ability)
        {
            // The id 812736661422080 is also in the coefficient list above, so it is treated both
            // as a shield ability and as a 0.5-coefficient heal.
            return (ability.EntityId == 808201175957504
                || ability.EntityId == 812736661422080);
        }

        public static bool IsShieldEffect(this CombatLogEntity effect)
        {
            return (effect.EntityId == 2308467612188672
                    || effect.EntityId == 2308471907155968
                    );
        }

        public static String TruncateText(this string source, int characterCount, string truncateAtLastIndexOf)
        {
            if (String.IsNullOrEmpty(truncateAtLastIndexOf) ||
                source.Length + 3 <= characterCount)
            {
                // Falls back to plain truncation when no delimiter is given or the text, plus the
                // three-character suffix, already fits. A null source with a non-empty delimiter
                // throws here, because Length is read before the null check in the overload below.
                return TruncateText(source, characterCount, true);
            }

            // Truncate at the last instance of a string.
            var charactersTruncatedAt = source.LastIndexOf(truncateAtLastIndexOf);

            //If it exceeds the character count, move back to the previous instance
            while (charactersTruncatedAt > characterCount)
            {
                // Each step searches backward from just before the previous hit. LastIndexOf
                // returns -1 when nothing is left, which ends the loop.
                charactersTruncatedAt = source.LastIndexOf(truncateAtLastIndexOf, charactersTruncatedAt - 1);
            }

            //We can use current value if it's greater than 0
            if (charactersTruncatedAt > 0)
            {
                //we need to include the suffix as chracters in the full count
                return TruncateText(source, charactersTruncatedAt + 3, true);
            }

            return TruncateText(source, characterCount, true);
        }

        public static String TruncateText(this string source, int characterCount, bool truncateAtNewline)
        {
            var postFix = "...";
            return TruncateText(source, characterCount, truncateAtNewline, postFix);
        }

        public static String TruncateText(this string source, int characterCount, bool truncateAtNewline, string postFix)
        {
            if (String.IsNullOrEmpty(source))
            {
                return source;
            }

            // A limit no larger than the suffix leaves no room for any text, so only the suffix is
            // returned. This includes zero and negative counts.
            if (characterCount <= postFix.Length)
            {
                return postFix;
            }

            var charactersTruncatedAt = source.Length;
            var firstNewline = source.IndexOf(Environment.NewLine, 0);
            if (truncateAtNewline && firstNewline > 0)
            {
                // The cut point is the start of the newline sequence, so no part of it is kept
                // before the suffix. With a newline at index 0 the check above does nothing.
                charactersTruncatedAt = firstNewline;
            }

            if (charactersTruncatedAt > characterCount)
            {
                // When the cut point exceeds the limit, the suffix is counted inside the limit, so
                // the result is at most characterCount characters. For example, a 20-character
                // line with a limit of 10 gives 7 characters plus "...".
                charactersTruncatedAt = characterCount - postFix.Length;
            }

            // Text that needs no cutting is returned unchanged, without the suffix.
            if (charactersTruncatedAt == source.Length)
            {
                return source;
            }

            return source.Substring(0, charactersTruncatedAt) + postFix;
        }

        public static int GetEffectiveThreat(int currentThreat, int newThreat)
        {
            // A negative change is clamped so that it never removes more than currentThreat. For
            // example, current 30 with new -50 gives -30, so the total stops at zero. Positive and
            // smaller negative changes pass through unchanged.
            if (newThreat < 0 &&
                Math.Abs(newThreat) > currentThreat)
            {
                return -currentThreat;
            }

            return newThreat;
        }

        public static int GetRaidEncounterId(this CombatLogParticipant p)
        {
            // Maps boss or encounter entity ids to raid encounter numbers 1 to 38. Several ids can
            // share an encounter. The negative ids are matched exactly like the others. Unknown
            // ids give 0.
            switch (p.EntityId)
            {
                case 2034573252755456:
                case 2034611907461120:
                    return 1;
                case 2034526008115200:
                    return 2;
                case 2021018335969280:
                    return 3;
                case 2289840339025920:
                case 2289844633993216:
                case 2289848928960512:
                case 2289853223927808:
                case 2289861813862400:
                case 2289878993731584:
                case 2289887583666176:
                case 2289891878633472:
                    return 4;
                case 2289823159156736:
                case 2289827454124032:
                case 2289831749091328:
                case 2290085152161792:
                case 2290089447129088:
                case 2290093742096384:
                    return 5;
                case 2624474125959168:
                    return 6;
                case 2760482855321600:
                case 2760487150288896:
                case 2760491445256192:
                    return 7;
                case 2760637474144256:
                    return 8;
                case 2748401112317952:
                case 2766633248489472:
                case 2789594143653888:
                    return 9;
                case 2761191524925440:
                case 2761195819892736:
                    return 10;
                case 2855809654456320:
                case 2857544821243904:
                case 2857549116211200:
                    return 11;
                case 2876434087411712:
                case 2876438382379008:
                    return 12;
                case 2813182104043520:
                case 2854151797080064:
                case 2854211926622208:
                    return 13;
                case 2876507101855744:
                case 2876511396823040:
                case 2876515691790336:
                case 2876519986757632:
                case 2876528576692224:
                case 2876532871659520:
                    return 14;
                case 2938874321960960:
                case 2940287366201344:
                case 2940347495743488:
                case 2962174519541760:
                case 3010424182145024:
                case 3010428477112320:
                case 3010432772079616:
                case 3010441362014208:
                case 3010445656981504:
                case 3010449951948800:
                case 3010454246916096:
                case 3010458541883392:
                case 3010467131817984:
                case 3020465815683072:
                case 3020487290519552:
                    return 15;
                case 2938002443599872:
                case 2938006738567168:
                case 2938011033534464:
                case 3013327580037120:
                case 3013331875004416:
                case 3013336169971712:
                case 3013374824677376:
                case 3013379119644672:
                case 3013387709579264:
                case 3013409184415744:
                case 3013413479383040:
                case 3013417774350336:
                    return 16;
                case 2939690365747200:
                case 2942606648541184:
                case 2954606787166208:
                case 2994837745827840:
                case 2994850630729728:
                case 2994859220664320:
                case 2994880695500800:
                case 2994889285435392:
                case 2994897875369984:
                case 2994915055239168:
                case 2994919350206464:
                case 2994923645173760:
                    return 17;
                case 2937620191510528:
                case 3013121421606912:
                case 3013134306508800:
                case 3013138601476096:
                    return 18;
                case 2938887206862848:
                case 2938891501830144:
                case 2938895796797440:
                case 2978340776443904:
                case 2988545618739200:
                case 3025220344479744:
                case 3025224639447040:
                case 3025228934414336:
                case 3025233229381632:
                case 3025237524348928:
                case 3025241819316224:
                case 3025258999185408:
                case 3025263294152704:
                case 3025267589120000:
                case 3025271884087296:
                case 3025276179054592:
                case 3025280474021888:
                case 3025284768989184:
                case 3025289063956480:
                case 3025293358923776:
                case 3050809759629312:
                case 3051204896620544:
                case 3051209191587840:
                case 3051213486555136:
                    return 19;
                case 3210174521147392:
                case 3232735984353280:
                case 3232800408862720:
                case 3232817588731904:
                case 3258965349629952:
                case 3259004004335616:
                case 3259029774139392:
                    return 20;
                case 3058837053505536:
                case 3153558262251520:
                case 3153571147153408:
                case 3153575442120704:
                    return 21;
                case 3016450021261312:
                case 3060993127088128:
                case 3061014601924608:
                case 3152458750623744:
                case 3152463045591040:
                case 3152467340558336:
                    return 22;
                case 3045819007631360:
                case 3048576376635392:
                case 3062092638715904:
                case 3154563284598784:
                case 3154567579566080:
                case 3154571874533376:
                    return 23;
                case 3131211547410432:
                case 3131383346102272:
                case 3131387641069568:
                case 3131391936036864:
                case 3131396231004160:
                case 3131400525971456:
                case 3131404820938752:
                case 3131409115906048:
                    return 24;
                case 3141940375715840:
                case 3157548286869504:
                case 3157552581836800:
                case 3157556876804096:
                case 3158020733272064:
                    return 25;
                case 3016445726294016:
                case 3016810798514176:
                case 3016819388448768:
                case 3016870928056320:
                case 3022596119461888:
                case 3022600414429184:
                case 3050663730741248:
                case 3061057551597568:
                case 3067130635354112:
                case 3129794208202752:
                case 3129807093104640:
                case 3154662068846592:
                case 3154674953748480:
                case 3154679248715776:
                    return 26;
                case 3054400352288768:
                case 3054404647256064:
                case 3054408942223360:
                case 3054413237190656:
                case 3156895451840512:
                case 3156899746807808:
                case 3156904041775104:
                    return 27;
                case 3066945951760384:
                case 3067057620910080:
                case 3130322489180160:
                case 3130326784147456:
                case 3130331079114752:
                case 3130335374082048:
                case 3140531626442752:
                case 3141665497808896:
                case 3142326922772480:
                case 3147154466013184:
                case 3152407211016192:
                case 3152441570754560:
                case 3152445865721856:
                case 3200283211464704:
                case 3225679353085952:
                case 3226413792493568:
                case 3232353732263936:
                    return 28;
                case -11:
                case 3266533082005504:
                case 3303031714086912:
                case 3303036009054208:
                    return 29;
                case -12:
                case 3273924720721920:
                case 3303392491339776:
                case 3303401081274368:
                    return 30;
                case -13:
                case 3273929015689216:
                case 3302559267684352:
                case 3302563562651648:
                    return 31;
                case -14:
                case 3273933310656512:
                case 3303534225260544:
                case 3303542815195136:
                    return 32;
                case -15:
                case 3273937605623808:
                case 3275625527771136:
                case 3275642707640320:
                case 3277721471811584:
                case 3303276527222784:
                case 3303289412124672:
                case 3303529930293248:
                case 3303538520227840:
                case 3309040373334016:
                case 3314013945462784:
                case 3314958838267904:
                case 3315362565193728:
                case 3319279575367680:
                    return 33;
                case -51:
                case -41:
                case -21:
                case 3273941900591104:
                    return 34;
                case -52:
                case -42:
                case -22:
                case 3273954785492992:
                    return 35;
                case -53:
                case -43:
                case -23:
                case 3273946195558400:
                case 3284949901770752:
                case 3284954196738048:
                case 3285422348173312:
                case 3285426643140608:
                case 3290812532129792:
                case 3305033168846848:
                    return 36;
                case -54:
                case 3273950490525696:
                case 3302902865068032:
                case 3303555700097024:
                    return 37;
                case -510:
                case -410:
                case -310:
                case -59:
                case -58:
                case -57:
                case -56:
                case -55:
                case -49:
                case -48:
                case -47:
                case -46:
                case -45:
                case -39:
                case -38:
                case -37:
                case -36:
                case -35:
                case 3273984850264064:
                case 3273989145231360:
                case 3273993440198656:
                case 3273997735165952:
                case 3274019210002432:
                case 3303830578003968:
                    return 38;
            }
            // Zero means the participant belongs to no known raid encounter.
            return 0;
        }
    }
}
