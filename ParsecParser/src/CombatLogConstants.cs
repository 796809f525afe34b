/*
 * Gives fixed numeric ids names as long constants, so other code can compare a number against a
 * readable name instead of a bare literal. Raid ids are grouped in nested static classes by raid,
 * then by StoryMode or HardMode, then by Eight or Sixteen. Other classes hold ids for abilities,
 * damage types, effect names and types, shields, guards and mitigation results, plus one string
 * array of raid labels indexed from 1. There is no state to set up and no order of calls: every
 * member is a compile-time const except RaidEncounterNames, which is built when its class is
 * initialised. Const values are copied into each calling assembly when it compiles, so an edited
 * number reaches callers only after they are rebuilt.
 */
namespace ParsecParser
{
    /// <summary>
    /// Every value is reached by its full nested path, for example
    /// CombatLogConstants.RaidEncounters.DreadFortress.HardMode.Eight.CorruptorZero. Moving or
    /// renaming an inner class therefore changes every path that passes through it.
    /// </summary>
    public static class CombatLogConstants
    {
        /// <summary>
        /// Holds the encounter label table and, for each raid, ids split by mode and by Eight or
        /// Sixteen. The table and the ids are independent: no constant here holds an index into
        /// RaidEncounterNames, and no entry of the array refers to an id.
        /// </summary>
        public static class RaidEncounters
        {
            /// <summary>
            /// These three ids sit directly under RaidEncounters rather than inside a raid class.
            /// They are reached as RaidEncounters.DreadTentacle and so on, with no mode or
            /// Eight/Sixteen split.
            /// </summary>
            public const long DreadTentacle = 3292083842449408;
            public const long DreadMonster = 3291675820556288;
            public const long DreadLarva = 3292079547482112;
            /// <summary>
            /// Read by index. Index 0 is padding, so labels run from 1 to 38 and the array length
            /// is 39; for example, RaidEncounterNames[14] gives the Explosive Conflict (4/4) label.
            /// An index below 0 or above 38 throws IndexOutOfRangeException. Appending a label
            /// keeps earlier indexes valid, but inserting one shifts every later index. The field
            /// is public, static and not readonly, so any code can replace the array or overwrite
            /// an element, and every later read sees that change. Indexes 24 and 25 hold identical
            /// text.
            /// </summary>
            public static string[] RaidEncounterNames = new string[]
            {
                "", // 0 index off-by-one padding
                "Eternity Vault (1/5): Annihilation Droid XRR-3", // 1
                "Eternity Vault (2/5): Gharj", // 2
                "Eternity Vault (3/5): Ancient Pylons", // 3
                "Eternity Vault (4/5): Infernal Council", // 4
                "Eternity Vault (5/5): Soa", // 5
                "Karagga's Palace (1/5): Bonethrasher", // 6
                "Karagga's Palace (2/5): Jarg & Sorno", // 7
                "Karagga's Palace (3/5): Foreman Crusher", // 8
                "Karagga's Palace (4/5): G4-B3 Heavy Fabricator", // 9
                "Karagga's Palace (5/5): Karagga The Unyeilding", // 10
                "Explosive Conflict (1/4): Zorn & Toth", // 11
                "Explosive Conflict (2/4): Firebrand & Stormcaller", // 12
                "Explosive Conflict (3/4): Colonel Vorgath", // 13
                "Explosive Conflict (4/4): Warlord Kephess", // 14
                "Terror From Beyond (1/5): The Writhing Horror", // 15
                "Terror From Beyond (2/5): The Dread Guard", // 16
                "Terror From Beyond (3/5): Operator IX", // 17
                "Terror From Beyond (4/5): Kephess The Undying", // 18
                "Terror From Beyond (5/5): The Terror From Beyond", // 19
                "Toborro's Courtyard: The Golden Fury", // 20
                "Scum & Villany (1/7): Dash'Roode", // 21
                "Scum & Villany (2/7): Titan 6", // 22
                "Scum & Villany (3/7): Thrasher", // 23
                "Scum & Villany (4/7): Operations Chief", // 24
                "Scum & Villany (4/7): Operations Chief", // 25
                "Scum & Villany (5/7): Olok The Shadow", // 26
                "Scum & Villany (6/7): Cartel Warlords", // 27
                "Scum & Villany (7/7): Dread Master Styrak", // 28
                "Dread Fortress (1/5): Nefra, Who Bars the Way", // 29
                "Dread Fortress (2/5): Gate Commander Draxus", // 30
                "Dread Fortress (3/5): Grob'thok, Who Feeds the Forge", // 31
                "Dread Fortress (4/5): Corruptor Zero", // 32
                "Dread Fortress (5/5): Dread Master Brontes", // 33
                "Dread Palace (1/5): Dread Master Bestia", // 34
                "Dread Palace (2/5): Dread Master Tyrans", // 35
                "Dread Palace (3/5): Dread Master Calphayus", // 36
                "Dread Palace (4/5): Dread Master Raptus", // 37
                "Dread Palace (5/5): Dread Council", // 38
            };

            /// <summary>
            /// Ids placed directly in DreadFortress have one value each, rather than one per mode
            /// or per Eight/Sixteen class.
            /// </summary>
            public static class DreadFortress
            {
                /// <summary>
                /// Three distinct ids share the FingerOfBrontes name, so a check for that add has
                /// to compare against all three.
                /// </summary>
                public const long FingerOfBrontes1 = 3275642707640320;
                public const long FingerOfBrontes2 = 3303289412124672;
                public const long FingerOfBrontes3 = 3315362565193728;
                /// <summary>
                /// LeftHandOfBrontes, RightHandOfBrontes and HandOfBrontes are three separate
                /// values. The HandOfBrontes1 and HandOfBrontes2 members under HardMode.Eight
                /// differ from all three.
                /// </summary>
                public const long LeftHandOfBrontes = 3277721471811584;
                public const long RightHandOfBrontes = 3275625527771136;
                public const long HandOfBrontes = 3303276527222784;
                public const long CorruptedClone = 3309040373334016;

                /// <summary>
                /// StoryMode and HardMode each hold an Eight and a Sixteen class. Choosing a path
                /// chooses both the mode and the variant, and the same boss name gives a different
                /// value in each; for example, CorruptorZero is 3273933310656512 in StoryMode.Eight
                /// and 3303542815195136 in StoryMode.Sixteen.
                /// </summary>
                public static class StoryMode
                {
                    public static class Eight
                    {
                        public const long NefraWhoBlocksTheWay = 3266533082005504;
                        public const long GateCommanderDraxus = 3273924720721920;
                        public const long GrobThrokWhoFeedsTheForge = 3273929015689216;
                        public const long CorruptorZero = 3273933310656512;
                        public const long DreadMasterBrontes = 3273937605623808;
                    }

                    public static class Sixteen
                    {
                        public const long NefraWhoBlocksTheWay = 3303036009054208;
                        public const long GateCommanderDraxus = 3303401081274368;
                        public const long GrobThrokWhoFeedsTheForge = 3302563562651648;
                        public const long CorruptorZero = 3303542815195136;
                        public const long DreadMasterBrontes = 3303538520227840;
                    }
                }

                /// <summary>
                /// HardMode.Eight splits DreadMasterBrontes and HandOfBrontes into numbered
                /// members, while HardMode.Sixteen has a single DreadMasterBrontes. Code that names
                /// DreadMasterBrontes1 will not compile against the Sixteen class, and the reverse
                /// also holds.
                /// </summary>
                public static class HardMode
                {
                    public static class Eight
                    {
                        public const long NefraWhoBlocksTheWay = 3303031714086912;
                        public const long GateCommanderDraxus = 3303392491339776;
                        public const long GrobThrokWhoFeedsTheForge = 3302559267684352;
                        public const long CorruptorZero = 3303534225260544;
                        /// <summary>
                        /// Two ids carry one boss name. A match for that boss needs both compared,
                        /// as in id == DreadMasterBrontes1 || id == DreadMasterBrontes2.
                        /// </summary>
                        public const long DreadMasterBrontes1 = 3319279575367680;
                        public const long DreadMasterBrontes2 = 3303529930293248;
                        public const long HandOfBrontes1 = 3314958838267904;
                        public const long HandOfBrontes2 = 3314013945462784;
                    }

                    /// <summary>
                    /// Values in this class are small negatives rather than the large positive ids
                    /// around them. Each differs from every other constant in the file, so a
                    /// comparison against one of them matches only that member.
                    /// </summary>
                    public static class Sixteen
                    {
                        public const long NefraWhoBlocksTheWay = -11;
                        public const long GateCommanderDraxus = -12;
                        public const long GrobThrokWhoFeedsTheForge = -13;
                        public const long CorruptorZero = -14;
                        public const long DreadMasterBrontes = -15;
                    }
                }
            }

            /// <summary>
            /// DarkGrowth sits outside the mode classes with one value. FocusCrystal has one value
            /// under StoryMode and another under HardMode, and each sits outside the Eight/Sixteen
            /// split.
            /// </summary>
            public static class DreadPalace
            {
                public const long DarkGrowth = 3290812532129792;

                public static class StoryMode
                {
                    public const long FocusCrystal = 3285426643140608;

                    public static class Eight
                    {
                        /// <summary>
                        /// StoryMode.Eight mixes negative values for the first three Dread Masters
                        /// with positive ids for Raptus and the DreadCouncil members. One class can
                        /// therefore hold both kinds side by side.
                        /// </summary>
                        public const long DreadMasterBestia = -21;
                        public const long DreadMasterTyrans = -22;
                        public const long DreadMasterCalphayus = -23;
                        public const long DreadMasterRaptus = 3273950490525696;
                        /// <summary>
                        /// The six DreadCouncil ids, including Brontes and Styrak, are separate
                        /// from the DreadMaster ids of the same boss. For example,
                        /// DreadCouncilRaptus is 3273993440198656, while DreadMasterRaptus is
                        /// 3273950490525696.
                        /// </summary>
                        public const long DreadCouncilBestia = 3273984850264064;
                        public const long DreadCouncilTyrans = 3273997735165952;
                        public const long DreadCouncilCalphayus = 3273989145231360;
                        public const long DreadCouncilRaptus = 3273993440198656;
                        public const long DreadCouncilBrontes = 3274019210002432;
                        public const long DreadCouncilStyrak = 3303830578003968;
                    }

                    public static class Sixteen
                    {
                        public const long DreadMasterBestia = 3273941900591104;
                        public const long DreadMasterTyrans = 3273954785492992;
                        /// <summary>
                        /// Calphayus has four numbered ids here, but each Eight class has a single
                        /// DreadMasterCalphayus. Code matching this boss in StoryMode.Sixteen must
                        /// list all four.
                        /// </summary>
                        public const long DreadMasterCalphayus1 = 3273946195558400;
                        public const long DreadMasterCalphayus2 = 3284949901770752;
                        public const long DreadMasterCalphayus3 = 3284954196738048;
                        public const long DreadMasterCalphayus4 = 3305033168846848;
                        public const long DreadMasterRaptus = 3303555700097024;
                        /// <summary>
                        /// As in DreadFortress.HardMode.Sixteen, these DreadCouncil values are
                        /// negative, and each is unique across the file.
                        /// </summary>
                        public const long DreadCouncilBestia = -35;
                        public const long DreadCouncilTyrans = -36;
                        public const long DreadCouncilCalphayus = -37;
                        public const long DreadCouncilRaptus = -38;
                        public const long DreadCouncilBrontes = -39;
                        public const long DreadCouncilStyrak = -310;
                    }
                }

                /// <summary>
                /// Within HardMode.Eight and HardMode.Sixteen, only DreadMasterRaptus in Eight has
                /// a positive id; every other member of those two classes is negative.
                /// </summary>
                public static class HardMode
                {
                    /// <summary>
                    /// This value differs from StoryMode.FocusCrystal: 3285422348173312 here versus
                    /// 3285426643140608. A check for the crystal in either mode must compare
                    /// against both.
                    /// </summary>
                    public const long FocusCrystal = 3285422348173312;

                    public static class Eight
                    {
                        public const long DreadMasterBestia = -41;
                        public const long DreadMasterTyrans = -42;
                        public const long DreadMasterCalphayus = -43;
                        public const long DreadMasterRaptus = 3302902865068032;
                        public const long DreadCouncilBestia = -45;
                        public const long DreadCouncilTyrans = -46;
                        public const long DreadCouncilCalphayus = -47;
                        public const long DreadCouncilRaptus = -48;
                        public const long DreadCouncilBrontes = -49;
                        public const long DreadCouncilStyrak = -410;
                    }

                    public static class Sixteen
                    {
                        public const long DreadMasterBestia = -51;
                        public const long DreadMasterTyrans = -52;
                        public const long DreadMasterCalphayus = -53;
                        public const long DreadMasterRaptus = -54;
                        public const long DreadCouncilBestia = -55;
                        public const long DreadCouncilTyrans = -56;
                        public const long DreadCouncilCalphayus = -57;
                        public const long DreadCouncilRaptus = -58;
                        public const long DreadCouncilBrontes = -59;
                        public const long DreadCouncilStyrak = -510;
                    }
                }
            }

            /// <summary>
            /// Only HardMode is defined for this raid. Its Sixteen class lists four ids
            /// (AnnihilationDroidXRR3, Soa, MindTrap, BallLightning), against fourteen in Eight.
            /// </summary>
            public static class EternalVault
            {
                public static class HardMode
                {
                    public static class Eight
                    {
                        public const long AnnihilationDroidXRR3 = 2034573252755456;
                        public const long Gharj = 2034526008115200;
                        /// <summary>
                        /// The Puzzle_ and Council_ prefixes group members only by name; nothing
                        /// else in the code ties them together. Eight Council_ ids are listed, each
                        /// a separate value.
                        /// </summary>
                        public const long Puzzle_ProtoAcklay = 2021018335969280;
                        public const long Council_JaelTheSilencer = 2289844633993216;
                        public const long Council_KaheshTheReborn = 2289840339025920;
                        public const long Council_YshaarKaelBetrayerOfAdas = 2289853223927808;
                        public const long Council_LuthroTheKinslayer = 2289878993731584;
                        public const long Council_AlariiSisterOfSorrow = 2289887583666176;
                        public const long Council_ZaheenKaurTheBowedLord = 2289861813862400;
                        public const long Council_FahrenJajTheLaughingLord = 2289891878633472;
                        public const long Council_SerrodTheMessenger = 2289848928960512;
                        /// <summary>
                        /// BallLightning, MindTrap and Soa appear again in Sixteen with different
                        /// values. For example, Soa is 2289823159156736 here and 2290085152161792
                        /// there.
                        /// </summary>
                        public const long BallLightning = 2289827454124032;
                        public const long MindTrap = 2289831749091328;
                        public const long Soa = 2289823159156736;
                    }

                    public static class Sixteen
                    {
                        public const long AnnihilationDroidXRR3 = 2034611907461120;
                        public const long Soa = 2290085152161792;
                        public const long MindTrap = 2290093742096384;
                        public const long BallLightning = 2290089447129088;
                    }
                }
            }

            /// <summary>
            /// Only HardMode.Eight exists for this raid, so there is no StoryMode or Sixteen path
            /// to reach these names.
            /// </summary>
            public static class ExplosiveConflict
            {
                public static class HardMode
                {
                    public static class Eight
                    {
                        /// <summary>
                        /// Toth and Zorn are separate ids, although RaidEncounterNames gives them
                        /// one label at index 11. Matching that encounter needs both values.
                        /// </summary>
                        public const long Toth = 2857549116211200;
                        public const long Zorn = 2857544821243904;
                        public const long HandlerMurdok = 2855809654456320;
                        public const long StormcallerBlastTank = 2876438382379008;
                        public const long FirebrandBattleTank = 2876434087411712;
                        public const long ImperialDemolitionsProbe = 2854151797080064;
                        public const long AutomatedDefenseTurret = 2854211926622208;
                        public const long ColonelVorgath = 2813182104043520;
                        public const long ImperialSiegeDroid = 2876515691790336;
                        public const long TrandoshanWarrior = 2876511396823040;
                        public const long TrandoshanTrenchcutter = 2876507101855744;
                        public const long BaradiumBomber = 2876524281724928;
                        public const long WarstriderBattlewalker = 2876532871659520;
                        public const long PulsarPowerDroid = 2876519986757632;
                        public const long WarlordKephess = 2876528576692224;
                    }
                }
            }

            /// <summary>
            /// As with ExplosiveConflict, only HardMode.Eight is defined. Jarg and Sorno are two
            /// ids under the single label at index 7.
            /// </summary>
            public static class KaraggasPalace
            {
                public static class HardMode
                {
                    public static class Eight
                    {
                        public const long Bonethrasher = 2624474125959168;
                        public const long Jarg = 2760482855321600;
                        public const long Sorno = 2760487150288896;
                        public const long CarbonizerProbe = 2760491445256192;
                        public const long ForemanCrusher = 2760637474144256;
                        public const long G4B3HeavyFabricator = 2748401112317952;
                        public const long ProximityPulseMine = 2766633248489472;
                        public const long SecurityStunDrone = 2789594143653888;
                        public const long KaraggaTheUnyielding = 2761191524925440;
                        public const long ExplodingMouseDroid = 2761195819892736;
                    }
                }
            }

            /// <summary>
            /// Members placed directly in ScumAndVillany have one value each, regardless of mode.
            /// Per-mode boss ids live under StoryMode and HardMode below.
            /// </summary>
            public static class ScumAndVillany
            {
                public const long TitanProbe = 3061014601924608;
                public const long RockShelter = 3060993127088128;
                public const long MercenarySniper = 3048576376635392;
                public const long MercenaryDemolitionist = 3062092638715904;
                public const long RedTeamFlametech = 3131391936036864;
                public const long RedTeamAssaultGunner = 3131387641069568;
                public const long GreenTeamDuelist = 3131396231004160;
                public const long GreenTeamPyroguard = 3131400525971456;
                public const long GoldTeamMedtech = 3131404820938752;
                public const long GoldTeamPyroguard = 3131409115906048;
                public const long BlueTeamPackHunterA = 3131211547410432;
                public const long BlueTeamPackHunterB = 3131383346102272;
                public const long RailTurret = 3158020733272064;
                public const long Bodyguard = 3061057551597568;
                public const long WealthyBuyer = 3067130635354112;
                /// <summary>
                /// The _1 and _2 suffixes mark two distinct ids for the same name.
                /// IA82ArtilleryDroid has only _1.
                /// </summary>
                public const long P2BAssaultDroid_1 = 3016819388448768;
                public const long P2BAssaultDroid_2 = 3022600414429184;
                public const long MA9FrontlineDroid_1 = 3022596119461888;
                public const long MA9FrontlineDroid_2 = 3016810798514176;
                public const long PX7ReconDroid_1 = 3129794208202752;
                public const long PX7ReconDroid_2 = 3129807093104640;
                public const long IA82ArtilleryDroid_1 = 3016870928056320;
                /// <summary>
                /// OlokTheShadow_Other and the two DreadMasterStyrak_Other ids differ from every
                /// OlokTheShadow and DreadMasterStyrak value in the mode classes below. A check
                /// written against the mode classes alone will not match these.
                /// </summary>
                public const long OlokTheShadow_Other = 3154674953748480;
                public const long CaptainHoric = 3054400352288768;
                public const long Sunder = 3054404647256064;
                public const long VilusGarr = 3054408942223360;
                public const long DreadGuard = 3200283211464704;
                public const long DreadGuardOfficer = 3226413792493568;
                public const long KellDragonA = 3067057620910080;
                public const long KellDragonB = 3225679353085952;
                public const long DreadMasterStyrak_Other1 = 3142326922772480;
                public const long DreadMasterStyrak_Other2 = 3147154466013184;

                public static class StoryMode
                {
                    public static class Eight
                    {
                        /// <summary>
                        /// StoryMode.Eight has a single DreadMasterStyrak. The other three classes
                        /// split that boss into lettered members.
                        /// </summary>
                        public const long DashRoode = 3058837053505536;
                        public const long Titan6 = 3016450021261312;
                        public const long Thrasher = 3045819007631360;
                        public const long OperationsChief = 3141940375715840;
                        public const long OlokTheShadow = 3016445726294016;
                        public const long Tuchuk = 3054413237190656;
                        public const long DreadMasterStyrak = 3066945951760384;
                    }

                    public static class Sixteen
                    {
                        public const long DashRoode = 3153571147153408;
                        public const long Titan6 = 3152463045591040;
                        public const long Thrasher = 3154567579566080;
                        public const long OperationsChief = 3157552581836800;
                        public const long OlokTheShadow = 3050663730741248;
                        public const long Tuchuk = 3156899746807808;
                        /// <summary>
                        /// Lettered members are separate ids for one boss. StoryMode.Sixteen and
                        /// HardMode.Sixteen have A to C, while HardMode.Eight has A to D, so the
                        /// number of values to compare depends on the class.
                        /// </summary>
                        public const long DreadMasterStyrakA = 3130326784147456;
                        public const long DreadMasterStyrakB = 3130335374082048;
                        public const long DreadMasterStyrakC = 3152441570754560;
                    }
                }

                public static class HardMode
                {
                    public static class Eight
                    {
                        public const long DashRoode = 3153558262251520;
                        public const long Titan6 = 3152458750623744;
                        public const long Thrasher = 3154563284598784;
                        public const long OperationsChief = 3157548286869504;
                        public const long OlokTheShadow = 3154662068846592;
                        public const long Tuchuk = 3156895451840512;
                        public const long DreadMasterStyrakA = 3140531626442752;
                        public const long DreadMasterStyrakB = 3141665497808896;
                        public const long DreadMasterStyrakC = 3152407211016192;
                        public const long DreadMasterStyrakD = 3232353732263936;
                    }

                    public static class Sixteen
                    {
                        public const long DashRoode = 3153575442120704;
                        public const long Titan6 = 3152467340558336;
                        public const long Thrasher = 3154571874533376;
                        public const long OperationsChief = 3157556876804096;
                        public const long OlokTheShadow = 3154679248715776;
                        public const long Tuchuk = 3156904041775104;
                        public const long DreadMasterStyrakA = 3152445865721856;
                        public const long DreadMasterStyrakB = 3130322489180160;
                        public const long DreadMasterStyrakC = 3130331079114752;
                    }
                }
            }

            /// <summary>
            /// All four mode classes here list the same sixteen member names, each with its own
            /// value. TheWrithingHorror_Other sits outside them with a single value that matches
            /// none of the four TheWrithingHorror members.
            /// </summary>
            public static class TerrorFromBeyond
            {
                public const long TheWrithingHorror_Other = 2962174519541760;

                public static class StoryMode
                {
                    /// <summary>
                    /// TwistedSpawn has one value per mode but none per Eight/Sixteen:
                    /// 3020487290519552 under StoryMode and 3020465815683072 under HardMode.
                    /// </summary>
                    public const long TwistedSpawn = 3020487290519552;

                    public static class Eight
                    {
                        public const long JealousMale = 2940287366201344;
                        public const long FoulOffspring = 2940347495743488;
                        public const long TheWrithingHorror = 2938874321960960;
                        public const long Heirad = 2938002443599872;
                        public const long Ciphas = 2938011033534464;
                        public const long Kelsara = 2938006738567168;
                        public const long MasterControl = 2939690365747200;
                        public const long Regulator = 2954606787166208;
                        public const long OperatorIX = 2942606648541184;
                        public const long KephessTheUndying = 2937620191510528;
                        /// <summary>
                        /// TunnelingTentacle and TheTerrorFromBeyond each come as an A and a B id.
                        /// Matching either one means comparing against both letters in whichever
                        /// class applies.
                        /// </summary>
                        public const long TunnelingTentacleA = 2938891501830144;
                        public const long TunnelingTentacleB = 2938895796797440;
                        public const long GraspingTentacle = 2988545618739200;
                        public const long HypergateIrregularity = 3050809759629312;
                        public const long TheTerrorFromBeyondA = 2938887206862848;
                        public const long TheTerrorFromBeyondB = 2978340776443904;
                    }

                    public static class Sixteen
                    {
                        public const long JealousMale = 3010458541883392;
                        public const long FoulOffspring = 3010445656981504;
                        public const long TheWrithingHorror = 3010428477112320;
                        public const long Heirad = 3013374824677376;
                        public const long Ciphas = 3013387709579264;
                        public const long Kelsara = 3013379119644672;
                        public const long MasterControl = 2994919350206464;
                        public const long Regulator = 2994889285435392;
                        public const long OperatorIX = 2994850630729728;
                        public const long KephessTheUndying = 3013134306508800;
                        public const long TunnelingTentacleA = 3025263294152704;
                        public const long TunnelingTentacleB = 3025276179054592;
                        public const long GraspingTentacle = 3025289063956480;
                        public const long HypergateIrregularity = 3051209191587840;
                        public const long TheTerrorFromBeyondA = 3025224639447040;
                        public const long TheTerrorFromBeyondB = 3025237524348928;
                    }                    
                }

                public static class HardMode
                {
                    public const long TwistedSpawn = 3020465815683072;
                    public static class Eight
                    {
                        public const long JealousMale = 3010454246916096;
                        public const long FoulOffspring = 3010441362014208;
                        public const long TheWrithingHorror = 3010424182145024;
                        public const long Heirad = 3013327580037120;
                        public const long Ciphas = 3013336169971712;
                        public const long Kelsara = 3013331875004416;
                        public const long MasterControl = 2994915055239168;
                        public const long Regulator = 2994880695500800;
                        public const long OperatorIX = 2994837745827840;
                        public const long KephessTheUndying = 3013121421606912;
                        public const long TunnelingTentacleA = 3025271884087296;
                        public const long TunnelingTentacleB = 3025258999185408;
                        public const long GraspingTentacle = 3025284768989184;
                        public const long HypergateIrregularity = 3051204896620544;
                        public const long TheTerrorFromBeyondA = 3025233229381632;
                        public const long TheTerrorFromBeyondB = 3025220344479744;
                    }

                    public static class Sixteen
                    {
                        public const long JealousMale = 3010467131817984;
                        public const long FoulOffspring = 3010449951948800;
                        public const long TheWrithingHorror = 3010432772079616;
                        public const long Heirad = 3013409184415744;
                        public const long Ciphas = 3013417774350336;
                        public const long Kelsara = 3013413479383040;
                        public const long MasterControl = 2994923645173760;
                        public const long Regulator = 2994897875369984;
                        public const long OperatorIX = 2994859220664320;
                        public const long KephessTheUndying = 3013138601476096;
                        public const long TunnelingTentacleA = 3025267589120000;
                        public const long TunnelingTentacleB = 3025280474021888;
                        public const long GraspingTentacle = 3025293358923776;
                        public const long HypergateIrregularity = 3051213486555136;
                        public const long TheTerrorFromBeyondA = 3025228934414336;
                        public const long TheTerrorFromBeyondB = 3025241819316224;
                    }
                }
            }

            /// <summary>
            /// Isotope5A, Isotope5B and PalaceSecurityDroid have one value each. GoldenFury is the
            /// only member split by both mode and Eight/Sixteen, which gives four values for that
            /// one boss.
            /// </summary>
            public static class ToborrosCourtyard
            {
                public const long Isotope5A = 3259004004335616;
                public const long Isotope5B = 3258965349629952;
                public const long PalaceSecurityDroid = 3259029774139392;

                public static class StoryMode
                {
                    public static class Eight
                    {
                        public const long GoldenFury = 3210174521147392;
                    }

                    public static class Sixteen
                    {
                        public const long GoldenFury = 3232800408862720;
                    }
                }

                public static class HardMode
                {
                    public static class Eight
                    {
                        public const long GoldenFury = 3232735984353280;
                    }

                    public static class Sixteen
                    {
                        public const long GoldenFury = 3232817588731904;
                    }
                }
            }
        }

        /// <summary>
        /// Ability ids kept apart from the raid tables. Two of them share values with constants in
        /// other classes, noted on those lines.
        /// </summary>
        public static class Abilities
        {
            /// <summary>
            /// Same value as EffectNames.FailedEffect (836045448945499). A comparison against
            /// either one matches the same id, and a switch listing both as case labels fails to
            /// compile because the cases are duplicates.
            /// </summary>
            public const long ImpeccableMedpacc = 836045448945499;
            public const long PsychicSuffusion = 1005593577914368;
            public const long PreventativeMedicine = 2040994228862976;
            public const long PsychAid = 2275984774529024;
            /// <summary>
            /// Same value as ShieldAbilities.ForceArmor (812736661422080), so the same
            /// duplicate-case rule applies to a switch that names both.
            /// </summary>
            public const long ForceArmor = 812736661422080;
            public const long ForceBarrier = 3120895035965440;
            public const long AdrenalineRush = 801251918872576;
        }

        /// <summary>
        /// Four distinct ability ids grouped only by class. No collection of them is provided, so a
        /// membership test must compare against each constant in turn.
        /// </summary>
        public static class CombatDropAbilities
        {
            public const long DisappearingAct = 2276212407795712;
            public const long ShadowForceCloak = 2271612497821696;
            public const long AssassinForceCloak = 2271329029980160;
            public const long CloakingScreen = 2278037768896512;
        }

        /// <summary>
        /// Four consecutive values, from Kinetic at 836045448940873 through Internal at
        /// 836045448940876. None of them equals any EffectNames, EffectTypes or Mitigation value,
        /// so a damage-type id cannot match one of those by accident.
        /// </summary>
        public static class DamageTypes
        {
            public const long Energy = 836045448940874;
            public const long Kinetic = 836045448940873;
            public const long Elemental = 836045448940875;
            public const long Internal = 836045448940876;
        }

        /// <summary>
        /// Values are distinct within this class and from every EffectTypes and Mitigation value,
        /// so one id maps to at most one name across the three classes. FailedEffect also equals
        /// Abilities.ImpeccableMedpacc.
        /// </summary>
        public static class EffectNames
        {
            public const long Heal = 836045448945500;
            public const long Damage = 836045448945501;
            public const long AbilityActivate = 836045448945479;
            public const long AbilityCancel = 836045448945481;
            public const long AbilityDeactivate = 836045448945480;
            public const long AbilityInterrupt = 836045448945482;
            public const long Death = 836045448945493;
            public const long EnterCombat = 836045448945489;
            public const long ExitCombat = 836045448945490;
            public const long FallingDamage = 836045448945484;
            public const long ModifyThreat = 836045448945483;
            public const long Revived = 836045448945494;
            public const long Taunt = 836045448945488;
            public const long FailedEffect = 836045448945499;
            /// <summary>
            /// Unlike the rest of the class, this value does not fall between 836045448945479
            /// (AbilityActivate) and 836045448945501 (Damage). A range test over the other members
            /// would not include it.
            /// </summary>
            public const long SafeLoginImmunity = 973870949466372;
        }

        /// <summary>
        /// Five values: Event 836045448945472, Spend ...473, Restore ...476, ApplyEffect ...477 and
        /// RemoveEffect ...478. The numbers ...474 and ...475 have no name here, so a range test
        /// from Event to RemoveEffect would also accept those two.
        /// </summary>
        public static class EffectTypes
        {
            public const long ApplyEffect = 836045448945477;
            public const long RemoveEffect = 836045448945478;
            public const long Event = 836045448945472;
            public const long Restore = 836045448945476;
            public const long Spend = 836045448945473;
        }

        /// <summary>
        /// ForceArmor here equals Abilities.ForceArmor. StaticBarrier, BladeBarrier and
        /// SonicBarrier appear only in this class.
        /// </summary>
        public static class ShieldAbilities
        {
            public const long ForceArmor = 812736661422080;
            public const long StaticBarrier = 808201175957504;
            public const long BladeBarrier = 2308467612188672;
            public const long SonicBarrier = 2308471907155968;
        }

        /// <summary>
        /// Six distinct ids, one per class of guard name. A test for any guard has to compare
        /// against all six.
        /// </summary>
        public static class Guards
        {
            public const long GuardianGuard = 1780044900859904;
            public const long ShadowGuard = 1780006246154240;
            public const long VanguardGuard = 1775934617157632;
            public const long BountyHunterGuard = 1776136480620544;
            public const long JuggernautGuard = 1780032015958016;
            public const long AssassinGuard = 1780023426023424;
        }

        /// <summary>
        /// Seven distinct values from Miss (836045448945502) to Shield (836045448945509). The value
        /// ...504 has no name here, so a test such as value &gt;= Miss &amp;&amp; value &lt;=
        /// Shield would also accept that unnamed value.
        /// </summary>
        public static class Mitigation
        {
            public const long Shield = 836045448945509;
            public const long Parry = 836045448945503;
            public const long Resist = 836045448945507;
            public const long Miss = 836045448945502;
            public const long Deflect = 836045448945508;
            public const long Dodge = 836045448945505;
            public const long Immune = 836045448945506;
        }
    }
}
