/*
 * Turns parsed log lines into events and groups them into numbered fights, adding up per-fight
 * totals and whole-log totals. AddLines parses each line with Parser against CurrentLogDate and
 * hands the event to AddEvent. AddEvent numbers the event, learns the character name, tracks
 * combat and guard state, and then files the event under the current fight in Fights or in
 * NonFightEvents. Combat end is deferred: an exit or death event sets FloatingEndCombatTime, and
 * an enter-combat event before that time continues the same fight instead of opening a new one.
 * Durations are differences between event timestamps, so events are fed in log order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ParsecParser
{
    [Serializable]
    public class CombatLog
    {
        public string CharacterName{get;set;}
        /// <summary>
        /// Key of the newest fight in Fights; 0 means no fight yet. Each new fight increments it
        /// before adding, so keys run 1, 2, 3 with no gaps.
        /// </summary>
        public int LastFightIndex;
        public int RaidUserId { get; set; }
        public Parser Parser { get; set; }
        public int EventCount { get; set; }
        public List<CombatLogEvent> NonFightEvents { get; set; }
        public string FileName { get; set; }
        public DateTime CurrentLogDate { get; set; }
        public bool IsInCombat { get; set; }
        public bool IsGuarded { get; set; }
        /// <summary>
        /// Deadline until which combat may resume into the same fight. An exit or death event sets
        /// it, and re-entry or any event at or past it clears it. While it is set, IsInCombat stays
        /// true.
        /// </summary>
        DateTime? FloatingEndCombatTime = null;
        /// <summary>
        /// Seconds after an exit or death event during which enter-combat continues the current
        /// fight; an exit at 10:00:00 with the value 1 gives a deadline of 10:00:01.
        /// </summary>
        public double CombatReEntryWindow = 1;
        /// <summary>
        /// Seconds the deadline is pushed to when, inside a pending window, this player activates
        /// an ability that CombatLogHelpers.IsCombatDroppedAbility matches.
        /// </summary>
        public double StealthReEntryWindow = 20;
        /// <summary>
        /// Together with the end field, bounds of the latest re-entry window; an exit event falling
        /// inside it keeps that window's deadline instead of opening a shorter one.
        /// </summary>
        DateTime? IgnoreCombatWindowStart = null;
        DateTime? IgnoreCombatWindowEnd = null;
        public Dictionary<int,CombatDetails> Fights{get;set;}
        public CombatStatistics LogStatistics{get;set;}

        public CombatLog(Parser parser)
        {
            Parser = parser;
            NonFightEvents = new List<CombatLogEvent>();
            CurrentLogDate = DateTime.Today;
            LastFightIndex = 0;
            Fights = new Dictionary<int, CombatDetails>();
            LogStatistics = new CombatStatistics();
        }

        public CombatLog(Parser parser,string fileName)
        {
            NonFightEvents = new List<CombatLogEvent>();
            FileName = fileName;
            Parser = parser;
            // Taking the date from the file name lets the first lines be parsed against the day of
            // the log rather than today.
            CurrentLogDate = ParsecParser.Parser.ParseDateFromFileName(fileName,false);
            LastFightIndex = 0;
            Fights = new Dictionary<int, CombatDetails>();
            LogStatistics = new CombatStatistics();
        }

        public CombatLog(){
            Parser = new Parser();
            NonFightEvents = new List<CombatLogEvent>();
            CurrentLogDate = DateTime.Today;
            LastFightIndex = 0;
            Fights = new Dictionary<int, CombatDetails>();
            LogStatistics = new CombatStatistics();
        }

        /// <summary>
        /// CurrentLogDate is updated by AddEvent after every event, so each line is parsed relative
        /// to the latest timestamp seen. Lines whose parse yields null are dropped by AddEvent and
        /// left out of the returned list.
        /// </summary>
        public List<CombatLogEvent> AddLines(List<string> lines){
            if (Parser == null){
                Parser = new Parser();
            }
            var outList = new List<CombatLogEvent>();
            CombatLogEvent ev;
            foreach (var line in lines) {
                ev = Parser.ParseLine(line,CurrentLogDate);
                ev = AddEvent(ev);
                if (ev != null) {
                    outList.Add(ev);
                }
            }
            return outList;
        }

        /// <summary>
        /// True only when both bounds are set and start &lt;= checkTime &lt;= end, inclusive at
        /// both ends.
        /// </summary>
        bool IsInCombatIgnoreWindow(DateTime checkTime)
        {
            if (!IgnoreCombatWindowStart.HasValue || !IgnoreCombatWindowEnd.HasValue) { return false; }
            var start = IgnoreCombatWindowStart.Value;
            if (start.CompareTo(checkTime) <= 0) { return IgnoreCombatWindowEnd.Value.CompareTo(checkTime) >=0; }
            return false; 
        }

        /// <summary>
        /// Acts only while a deferred end is pending; a fight with no exit or death yet stays open.
        /// EndCombat was already stamped by the exit event.
        /// </summary>
        public void EndCurrentFight()
        {
            if (IsInCombat && FloatingEndCombatTime.HasValue)
            {
                IsInCombat = false;
                FloatingEndCombatTime = null;
            }
        }

        /// <summary>
        /// Enriches and returns the same event, or returns null for null input.
        /// </summary>
        public CombatLogEvent AddEvent(CombatLogEvent ev){
            if (ev != null){
                // Ids run from 1 across the whole log, covering fight and non-fight events alike.
                EventCount++;
                ev.EventId = EventCount;
                ev.CharacterName = CharacterName;
                
                CurrentLogDate = ev.TimeStamp;
                
                // The name is learned from the first event in which a non-companion player acts on
                // itself under the same display name. Events before that carry no name and are not
                // marked as this player's.
                if (string.IsNullOrEmpty(CharacterName) && ev.Source.IsPlayer && ev.Target.IsPlayer && !ev.Source.IsPlayerCompanion && !ev.Target.IsPlayerCompanion && ev.Source.DisplayName == ev.Target.DisplayName){
                    CharacterName = ev.Source.DisplayName;
                }

                ev.Source.SetIsThisPlayer(CharacterName);
                ev.Target.SetIsThisPlayer(CharacterName);

                // Enter-combat by this player opens a new fight unless it arrives at or before the
                // pending deadline. Exit at 10:00:00.0 gives a deadline of 10:00:01.0, so an enter
                // at 10:00:00.8 keeps the same fight index.
                if (ev.Source.IsThisPlayer && ev.EffectName != null && ev.EffectName.EntityId == CombatLogConstants.EffectNames.EnterCombat){
                    var isInReEntryWindow = (FloatingEndCombatTime.HasValue && ev.TimeStamp <= FloatingEndCombatTime.Value);
                    if (!isInReEntryWindow) {
                        // The previous fight is flagged before the index moves on; no fight is
                        // flagged when this is the first one.
                        if (LastFightIndex > 0) {
                            Fights[LastFightIndex].NextFightStarted = true;
                        }
                        LastFightIndex++;
                        Fights.Add(LastFightIndex,new CombatDetails{ StartCombat = ev.TimeStamp ,CharacterName = CharacterName});
                    }
                    FloatingEndCombatTime = null;
                    IsInCombat = true;
                }
                else if (IsInCombat && FloatingEndCombatTime.HasValue)
                {
                    // An event at or past the deadline closes combat before it is routed, so that
                    // event itself goes to NonFightEvents.
                    if (ev.TimeStamp >= FloatingEndCombatTime.Value) {
                        IsInCombat = false;
                        FloatingEndCombatTime = null;
                    } else if (ev.EffectName != null && ev.Ability != null && ev.EffectName.EntityId == CombatLogConstants.EffectNames.AbilityActivate && CombatLogHelpers.IsCombatDroppedAbility(ev.Ability)) {
                        // A matched ability within the window extends the deadline to the
                        // timestamp plus 20 seconds and records that span as the ignore window. A
                        // later exit inside it then keeps this longer deadline.
                        FloatingEndCombatTime = ev.TimeStamp.AddSeconds(StealthReEntryWindow);
                        IgnoreCombatWindowStart = ev.TimeStamp;
                        IgnoreCombatWindowEnd = FloatingEndCombatTime;
                    }
                }

                // Guard state follows apply and remove events of a guard effect on this player,
                // and feeds the effective-heal calculation below.
                if (ev.Target.IsThisPlayer && ev.EffectType.EntityId == CombatLogConstants.EffectTypes.ApplyEffect)
                {
                    if (ev.EffectName != null && CombatLogHelpers.EffectIsGuard(ev.EffectName))
                    {
                        IsGuarded = true;
                    }
                }
                if (ev.Target.IsThisPlayer && ev.EffectType.EntityId == CombatLogConstants.EffectTypes.RemoveEffect)
                {
                    if (ev.EffectName != null && CombatLogHelpers.EffectIsGuard(ev.EffectName))
                    {
                        IsGuarded = false;
                    }
                }

                // Computed for every heal, in or out of combat and from any source.
                if (ev.EffectName != null && ev.EffectName.EntityId == CombatLogConstants.EffectNames.Heal)
                {
                    ev.EffectiveHeal = CombatLogHelpers.CalculateEffectiveHeal(ev.Ability,ev.Value,ev.Threat, IsGuarded);
                }

                if (IsInCombat){
                    
                    ev.FightIndex = LastFightIndex;

                    var addSource = true;
                    // A self-targeted event compares equal, so its entity is added as a
                    // participant only once.
                    var addTarget = ev.Source.CompareTo(ev.Target) != 0;
                    var fight = Fights[LastFightIndex];
                    var lastEvent = fight.Events.LastOrDefault();

                    // No pending deadline while in combat means combat resumed after an exit, so
                    // EndCombat is cleared and the fight counts time again.
                    if (!FloatingEndCombatTime.HasValue)
                    {
                        if (fight.EndCombat != null)
                        {
                            fight.EndCombat = null;
                        }
                    }

                    // Time accrues only while the fight has no EndCombat. The fight span is
                    // recomputed from its start, while the log total grows by the gap since the
                    // fight's previous event. Start 10:00:00 with events at 10:00:05 and 10:00:08
                    // gives a fight span of 8s and log additions of +5 and +3.
                    if (fight.EndCombat == null){
                        if (lastEvent != null){
                            LogStatistics.CombatTimeSpan = LogStatistics.CombatTimeSpan.Add(ev.TimeStamp.Subtract(lastEvent.TimeStamp));
                        }
                        fight.CombatTimeSpan = ev.TimeStamp.Subtract(fight.StartCombat);
                    }

                    // Linear scan by CompareTo that stops as soon as both entities are found.
                    foreach (var p in fight.Participants){
                        if (addSource && ev.Source.CompareTo(p) == 0){
                            addSource = false;
                        }
                        if (addTarget && ev.Target.CompareTo(p) == 0){
                            addTarget = false;
                        }
                        if (!addTarget && !addSource){
                            break;
                        }
                    }
                    if (addTarget){
                        fight.Participants.Add(ev.Target);
                        // The raid encounter comes from the first new participant giving a nonzero
                        // id; the target is checked before the source.
                        if (fight.RaidEncounterId == 0){
                            fight.RaidEncounterId = CombatLogHelpers.GetRaidEncounterId(ev.Target);
                        }
                    }
                    if (addSource){
                        fight.Participants.Add(ev.Source);
                        if (fight.RaidEncounterId == 0){
                            fight.RaidEncounterId = CombatLogHelpers.GetRaidEncounterId(ev.Source);
                        }
                    }


                    // Exit, death or safe-login immunity on this player stamps EndCombat but
                    // leaves combat open until the deadline.
                    if (ev.Target.IsThisPlayer && ev.EffectName != null){
                        if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.ExitCombat || ev.EffectName.EntityId == CombatLogConstants.EffectNames.Death || ev.EffectName.EntityId == CombatLogConstants.EffectNames.SafeLoginImmunity){
                            fight.EndCombat = ev.TimeStamp;
                            // Inside the current ignore window, the existing, possibly
                            // stealth-extended, deadline is kept. Otherwise a fresh one-second
                            // window starts at this event.
                            if (IsInCombatIgnoreWindow(ev.TimeStamp))
                            {
                                FloatingEndCombatTime = IgnoreCombatWindowEnd;
                            }
                            else
                            {
                                FloatingEndCombatTime = ev.TimeStamp.AddSeconds(CombatReEntryWindow);
                                IgnoreCombatWindowStart = ev.TimeStamp;
                                IgnoreCombatWindowEnd = FloatingEndCombatTime;
                            }
                        }
                    }

                    // An in-combat event without EffectName still gets FightIndex and adds
                    // participants, but it is stored in neither fight.Events nor NonFightEvents.
                    if (ev.EffectName != null)
                    {
                        if (ev.Source.IsThisPlayer)
                        {
                            if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Damage)
                            {
                                fight.DamageOut += ev.Value;
                                LogStatistics.DamageOut += ev.Value;
                                if (ev.Threat != 0) {
                                    // GetEffectiveThreat receives the running total and the raw
                                    // threat, and its result goes to both fight and log totals.
                                    // The per-target entry, keyed by target UniqueId, is built
                                    // with its own running total, starting from 0.
                                    var effectiveThreat = CombatLogHelpers.GetEffectiveThreat(fight.Threat, ev.Threat);
                                    fight.Threat += effectiveThreat;
                                    LogStatistics.Threat += effectiveThreat;
                                    if (!fight.ThreatList.ContainsKey(ev.Target.UniqueId)){
                                        fight.ThreatList.Add(ev.Target.UniqueId,CombatLogHelpers.GetEffectiveThreat(0, ev.Threat));
                                    }
                                    else {
                                        fight.ThreatList[ev.Target.UniqueId] = fight.ThreatList[ev.Target.UniqueId] + CombatLogHelpers.GetEffectiveThreat(fight.ThreatList[ev.Target.UniqueId], ev.Threat);
                                    }
                                }

                                // Set once, when this player damages a different non-companion
                                // player, and never reset within the fight.
                                if (fight.IsPvpFight == false)
                                {
                                    if (ev.Source.IsPlayer && !ev.Source.IsPlayerCompanion && ev.Target.IsPlayer && !ev.Target.IsPlayerCompanion && ev.Target.CompareTo(ev.Source) != 0)
                                    {
                                        fight.IsPvpFight = true;
                                    }
                                }

                            }
                            else if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Heal)
                            {
                                // Heal amounts count only when the target is a player or
                                // companion, while heal threat counts for any target.
                                if (ev.Target.IsPlayer || ev.Target.IsPlayerCompanion){
                                    fight.HealOut += ev.Value;
                                    fight.EffectiveHealOut += ev.EffectiveHeal;
                                    LogStatistics.HealOut += ev.Value;
                                    LogStatistics.EffectiveHealOut += ev.EffectiveHeal;
                                }
                                
                                if (ev.Threat != 0) {
                                    var effectiveThreat = CombatLogHelpers.GetEffectiveThreat(fight.Threat, ev.Threat);
                                    fight.Threat += effectiveThreat;
                                    LogStatistics.Threat += effectiveThreat;
                                    // Heal threat is added to every target already in ThreatList.
                                    // Copying the keys first lets the loop assign values without
                                    // writing to the dictionary it is enumerating.
                                    var keys = new List<long>(fight.ThreatList.Keys);
                                    foreach(var key in keys)
                                    {
                                        fight.ThreatList[key] = fight.ThreatList[key] + CombatLogHelpers.GetEffectiveThreat(fight.ThreatList[key], ev.Threat);
                                    }
                                    fight.HealThreat += CombatLogHelpers.GetEffectiveThreat(fight.HealThreat, ev.Threat);
                                }
                            }
                            else
                            {
                                // Ability activations are counted; other effects contribute only
                                // threat.
                                if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.AbilityActivate)
                                {
                                    fight.Activates++;
                                    LogStatistics.Activates++;
                                }
                                if (ev.Threat != 0) {
                                    var effectiveThreat = CombatLogHelpers.GetEffectiveThreat(fight.Threat, ev.Threat);
                                    fight.Threat += effectiveThreat;
                                    LogStatistics.Threat += effectiveThreat;
                                    if (!fight.ThreatList.ContainsKey(ev.Target.UniqueId)){
                                        fight.ThreatList.Add(ev.Target.UniqueId,CombatLogHelpers.GetEffectiveThreat(0, ev.Threat));
                                    }
                                    else {
                                        fight.ThreatList[ev.Target.UniqueId] = fight.ThreatList[ev.Target.UniqueId] + CombatLogHelpers.GetEffectiveThreat(fight.ThreatList[ev.Target.UniqueId], ev.Threat);
                                    }
                                }
                            }
                        }


                        // Incoming damage, absorbs and heals to this player are counted whatever
                        // the source.
                        if (ev.Target.IsThisPlayer){
                            if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Damage){
                                fight.DamageIn += ev.Value;
                                LogStatistics.DamageIn += ev.Value;
                                fight.AbsorbedIn += ev.AbsorbedValue;
                                LogStatistics.AbsorbedIn += ev.AbsorbedValue;
                            }
                            else if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Heal){
                                fight.HealIn += ev.Value;
                                LogStatistics.HealIn += ev.Value;
                            }
                        }
                        // A companion is matched by its CompanionOwner equal to CharacterName, and
                        // Companion holds the latest one seen.
                        if (ev.Source.IsPlayerCompanion && ev.Source.CompanionOwner == CharacterName){
                            fight.CompanionInFight = true;
                            fight.Companion = ev.Source;
                            if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Damage){
                                fight.CompanionDamageOut += ev.Value;
                            }
                            else if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Heal){
                                fight.CompanionHealOut += ev.Value;
                                fight.CompanionEffectiveHealOut += ev.EffectiveHeal;
                            }
                            if (ev.Threat != 0) {
                                // Companion threat is kept in its own total and is not added to
                                // fight.Threat or the log total.
                                var effectiveThreat = CombatLogHelpers.GetEffectiveThreat(fight.Threat, ev.Threat);
                                fight.CompanionThreat += effectiveThreat;
                            }
                        }
                        if (ev.Target.IsPlayerCompanion && ev.Target.CompanionOwner == CharacterName){
                            fight.CompanionInFight = true;
                            fight.Companion = ev.Target;
                            if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Damage){
                                fight.CompanionDamageIn += ev.Value;
                                fight.CompanionAbsorbedIn += ev.AbsorbedValue;
                            }
                            else if (ev.EffectName.EntityId == CombatLogConstants.EffectNames.Heal){
                                fight.CompanionHealIn += ev.Value;
                            }
                        }
                        
                        fight.Events.Add(ev);
                    }
                }else{
                    // Out-of-combat events keep whatever FightIndex they came with.
                    NonFightEvents.Add(ev);
                }
                return ev;
            }
            return null;
        }
    }
}
