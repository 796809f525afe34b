/*
 * Holds one parsed combat log entry and renders it as an English sentence, either as plain text or
 * wrapped in HTML spans with CSS class names. ToString first decides whether the source and the
 * target are the viewing character. That choice switches the wording to "You"/"you" with bare
 * verbs. It then branches on the effect type and, for applied effects and events, on the effect
 * name, building a format string and its arguments for each case. Null entity fields are replaced
 * by a shared "Unknown" placeholder, and every name goes through StringHelper.Escape so HTML
 * output is encoded.
 */
namespace ParsecParser
{
	/// <summary>
	/// Marked serializable so events can go through .NET serialization; serializing an event also
	/// serializes the participant and entity objects its properties reference.
	/// </summary>
	[System.Serializable()]
	public class CombatLogEvent
	{
		public int EventId { get; set; }

		public string CharacterName { get; set; }
		public string RawString { get; set; }

		public System.DateTime TimeStamp { get; set; }

		public CombatLogParticipant Source { get; set; }

		public CombatLogParticipant Target { get; set; }

		public CombatLogEntity Ability { get; set; }

		/// <summary>
		/// Selects the outer branch of ToString; the spend and restore branch reads it again to
		/// choose its verb.
		/// </summary>
		public CombatLogEntity EffectType { get; set; }

		/// <summary>
		/// Selects the inner branch for applied effects and events, and doubles as the effect,
		/// event or resource label in the text.
		/// </summary>
		public CombatLogEntity EffectName { get; set; }

		public CombatLogEntity Mitigation { get; set; }

		public CombatLogEntity DamageType { get; set; }

		public CombatLogEntity DamageModifier { get; set; }

		public CombatLogEntity AbsorbType { get; set; }

		/// <summary>
		/// Adds a "*" after the damage figure; heal text ignores it.
		/// </summary>
		public bool IsCrit { get; set; }

		/// <summary>
		/// Amount used by the damage, heal, falling damage, resource and generic event text; damage
		/// text prints Value minus AbsorbedValue rather than Value itself.
		/// </summary>
		public int Value { get; set; }

		/// <summary>
		/// Subtracted from Value for the damage figure, and shown separately as "(Absorbed N)" only
		/// when it is positive and AbsorbType is set.
		/// </summary>
		public int AbsorbedValue { get; set; }

		/// <summary>
		/// Printed only when positive in damage and heal text, and left out of damage text when the
		/// viewer is the target; threat-modify text prints it whatever its sign.
		/// </summary>
		public int Threat { get; set; }

		/// <summary>
		/// Compared against Value in heal text; the effective amount is shown only when it falls
		/// more than 2 below Value.
		/// </summary>
		public int EffectiveHeal { get; set; }

		public int FightIndex { get; set; }

		/// <summary>
		/// Source and Target are created here so ToString can read their properties without null
		/// checks; every entity property starts null, and ToString handles that with the "Unknown"
		/// placeholder or an explicit null check.
		/// </summary>
		public CombatLogEvent()
		{
			this.Source = new CombatLogParticipant();
			this.Target = new CombatLogParticipant();
			this.Ability = null;
			this.EffectType = null;
			this.EffectName = null;
			this.Mitigation = null;
			this.DamageType = null;
			this.AbsorbType = null;
			this.DamageModifier = null;
		}

		/// <summary>
		/// Passes no character name and asks for plain text, so no participant is treated as the
		/// viewer and every subject gets a third-person verb.
		/// </summary>
		public override string ToString()
		{
			return this.ToString(null, false);
		}

		/// <summary>
		/// characterName selects whose view the sentence is written from; isHtml chooses span
		/// markup with CSS classes and HTML-encoded names instead of bare text. Each case fills
		/// numbered slots in its format string, so changing a format means keeping the slot indices
		/// in step with the argument list of its string.Format call.
		/// </summary>
		public string ToString(string characterName, bool isHtml)
		{
			var isSelfSource = false;
			var isSelfTarget = false;

			// Fallback for null entities: its id 0 drives the switches, and its name "Unknown" is
			// later expanded by Replace into a more specific label such as "Unknown Ability".
			var unknown = new CombatLogEntity("Unknown", 0);

			// A participant counts as the viewer only when a name was given, the participant is a
			// player and not a companion, and its DisplayName matches exactly; == is
			// case-sensitive, so "Ann" and "ann" do not match.
			if (!string.IsNullOrEmpty(characterName)
			    && this.Source.IsPlayer
			    && (characterName == this.Source.DisplayName)
			    && !this.Source.IsPlayerCompanion)
			{
				isSelfSource = true;
			}

			if (!string.IsNullOrEmpty(characterName)
			    && this.Target.IsPlayer
			    && (characterName == this.Target.DisplayName)
			    && !this.Target.IsPlayerCompanion)
			{
				isSelfTarget = true;
			}

			// Each outer case ends in return statements or in an inner switch whose every branch,
			// including default, returns, which lets C# accept these case blocks without a break.
			switch ((this.EffectType ?? unknown).EntityId)
			{
				// Effect applied
				case CombatLogConstants.EffectTypes.ApplyEffect:
				{
					switch ((this.EffectName ?? unknown).EntityId)
					{
						// Damage Event
						case CombatLogConstants.EffectNames.Damage:
						{
							string source;
							string target;
							string format;
							string verb;
							string modifier;
							string ability;
							string absorb;
							string mitigation;
							string threat;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : (this.Source.IsPlayer ? "<span class=\"OtherPartyPlayer\">" : "<span class=\"OtherParty\">") + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = isSelfTarget ? "<span class=\"YouParty\">" + (isSelfSource ? "yourself" : "you") + "</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>";
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} {3} with <span class=\"AbilityName\">{4}</span> for <span class=\"DamageAmount\">{5}</span><span class=\"Mitigation\">{6}{7}</span> damage<span class=\"Threat\">{8}</span>.";
							}
							else
							{
								source = isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml);
								target = isSelfTarget ? (isSelfSource ? "yourself" : "you") : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml);
								format = "{0} {1} {2} {3} with {4} for {5}{6}{7} damage{8}.";
							}
							// The damage shown is Value less AbsorbedValue, followed by "*" on a
							// crit and the damage type name. For example, Value 1200 and
							// AbsorbedValue 200 on a crit of type "Energy" give "1000* Energy",
							// and the absorb suffix reads " (Absorbed 200)" when AbsorbType is
							// set.
							int damage;
							verb = (isSelfSource ? "hit" : "hits");
							damage = (Value - AbsorbedValue);
							modifier = damage.ToString() + (this.IsCrit ? "*" : "") + ((this.DamageType != null) ? " " + StringHelper.Escape(this.DamageType.DisplayName, isHtml) : "");
							// Replace acts on every occurrence of "Unknown" in the name, so the
							// placeholder becomes "Unknown Ability" and any real ability name
							// containing that word is expanded the same way.
							ability = StringHelper.Escape((this.Ability ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Ability");
							absorb = ((this.AbsorbType != null) && (AbsorbedValue > 0) ? string.Format(" (Absorbed {0})", AbsorbedValue) : "");
							mitigation = (Mitigation != null ? " (" + StringHelper.Escape(this.Mitigation.DisplayName, isHtml).Replace("Unknown", "Unknown Mitigation") + ")" : "");
							// Threat is left out when the viewer is the target or the value is
							// zero or negative, so hits taken by the viewer never carry a threat
							// note.
							threat = (isSelfTarget || !(Threat > 0) ? "" : " (" + Threat.ToString() + " threat)");

							// The timestamp is formatted as 24-hour time with milliseconds, for
							// example 14:05:09.250, and every branch uses the same pattern.
							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, target, ability, modifier, mitigation, absorb, threat));
						}

						// Heal Event
						case CombatLogConstants.EffectNames.Heal:
						{
							string source;
							string target;
							string format;
							string verb;
							string ability;
							string effectiveHeal;
							string threat;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : (this.Source.IsPlayer ? "<span class=\"OtherPartyPlayer\">" : "<span class=\"OtherParty\">") + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = isSelfTarget ? "<span class=\"YouParty\">" + (isSelfSource ? "yourself" : "you") + "</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>";
								// In HTML the effective-heal note appears only for the viewer's
								// own heals, while plain text shows it for anyone. It is added
								// when Value exceeds EffectiveHeal by more than 2: Value 1000 with
								// EffectiveHeal 990 gives " (990 effective)", while EffectiveHeal
								// 998 adds nothing.
								effectiveHeal = (isSelfSource && (this.Value - this.EffectiveHeal > 2) ? " <span class=\"EffectiveHealAmount\">(" + EffectiveHeal + " effective)</span>" : "");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} {3} with <span class=\"AbilityName\">{4}</span> for <span class=\"HealAmount\">{5}</span>{6}<span class=\"Threat\">{7}</span>.";
							}
							else
							{
								source = isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml);
								target = isSelfTarget ? (isSelfSource ? "yourself" : "you") : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml);
								effectiveHeal = (this.Value - this.EffectiveHeal > 2 ? " (" + EffectiveHeal + " effective)" : "");
								format = "{0} {1} {2} {3} with {4} for {5}{6}{7}.";
							}

							verb = isSelfSource ? "heal" : "heals";
							ability = StringHelper.Escape((this.Ability ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Ability");
							// Unlike damage text, heal threat is shown for any positive Threat,
							// even when the viewer is the target.
							threat = (Threat <= 0 ? "" : " (" + Threat + " threat)");

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, target, ability, Value.ToString(), effectiveHeal, threat));
						}

						// Effect gained
						default:
						{
							// Any other applied effect is reported from the target's side: the
							// target is the subject, so the verb follows isSelfTarget. The source
							// is named only when it is neither the viewer nor the same participant
							// as the target by CompareTo.
							string target;
							string effect;
							string format;
							string verb;
							string on;

							if (isHtml)
							{
								target = (isSelfTarget ? "<span class=\"YouParty\">You</span>" : ("<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>"));
								on = (isSelfSource || (Source.CompareTo(Target) == 0) ? "" : " from <span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"EffectName\">{3}</span>{4}.";
							}
							else
							{
								target = (isSelfTarget ? "You" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
								on = ((isSelfSource || (Source.CompareTo(Target) == 0) ? "" : " from " + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml)));
								format = "{0} {1} {2} {3}{4}.";
							}

							verb = (isSelfTarget ? "gain" : "gains");
							effect = StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Effect");

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), target, verb, effect, on));
						}
					}
				}

				// Effect lost
				case CombatLogConstants.EffectTypes.RemoveEffect:
				{
					// Removal is written from the target's side with a possessive for the source.
					// The source part is empty when the viewer is both, "your " when only the
					// source is the viewer, and otherwise the source name plus "'s ". With the
					// viewer as source and Bob as target, the plain text reads "Bob loses your
					// Stun effect."
					string target;
					string source;
					string effect;
					string format;
					string verb;

					if (isHtml)
					{
						// In HTML the trailing space sits outside the span so it is not styled,
						// while the "'s" suffix is encoded together with the name.
						source = (isSelfSource ? (isSelfTarget ? "" : "<span class=\"YouParty\">your</span> ") : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner + "'s", isHtml) + "</span> ");
						target = (isSelfTarget ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>");
						effect = "<span class=\"EffectName\">" + StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml) + "</span> effect";
						format = "<span class=\"TimeStamp\">{0}</span> {1} {2} {3}{4}.";
					}
					else
					{
						source = (isSelfSource ? (isSelfTarget ? "" : "your ") : StringHelper.Escape(Source.DisplayNameWithOwner + "'s ", isHtml));
						target = (isSelfTarget ? "You" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
						effect = StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml) + " effect";
						format = "{0} {1} {2} {3}{4}.";
					}

					verb = (isSelfTarget ? "lose" : "loses");

					return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), target, verb, source, effect));
				}

				// Event
				case CombatLogConstants.EffectTypes.Event:
				{
					switch ((this.EffectName ?? unknown).EntityId)
					{
						// Activate, Deactivate, Cancel, Interrupt
						case CombatLogConstants.EffectNames.AbilityActivate:
						case CombatLogConstants.EffectNames.AbilityDeactivate:
						case CombatLogConstants.EffectNames.AbilityCancel:
						case CombatLogConstants.EffectNames.AbilityInterrupt:
						{
							// Companions are never written as "You" here. The target is omitted
							// only when it is the viewer and not a companion; any other target is
							// appended as " on name".
							string source;
							string target;
							string action;
							string ability;
							string format;

							if (isHtml)
							{
								source = (isSelfSource && !this.Source.IsPlayerCompanion ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = (!isSelfTarget || this.Target.IsPlayerCompanion ? " on <span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>" : "");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"AbilityName\">{3}</span>{4}.";
							}
							else
							{
								source = (isSelfSource && !this.Source.IsPlayerCompanion ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								target = (!isSelfTarget || this.Target.IsPlayerCompanion ? " on " + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) : "");
								format = "{0} {1} {2} {3}{4}.";
							}

							ability = StringHelper.Escape((this.Ability ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Ability");

							// The action word is picked again from the effect name; the final else
							// cannot be reached through these four case labels, but it keeps
							// action definitely assigned, as the compiler requires.
							if ((this.EffectName ?? unknown).EntityId == CombatLogConstants.EffectNames.AbilityActivate)
							{
								action = (isSelfSource ? "activate" : "activates");
							}
							else if ((this.EffectName ?? unknown).EntityId == CombatLogConstants.EffectNames.AbilityCancel)
							{
								action = (isSelfSource ? "cancel" : "cancels");
							}
							else if ((this.EffectName ?? unknown).EntityId == CombatLogConstants.EffectNames.AbilityDeactivate)
							{
								action = (isSelfSource ? "deactivate" : "deactivates");
							}
							else if ((this.EffectName ?? unknown).EntityId == CombatLogConstants.EffectNames.AbilityInterrupt)
							{
								action = (isSelfSource ? "interrupt" : "interrupts");
							}
							else
							{
								action = (isSelfSource ? "do something to" : "does something to");
							}

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, action, ability, target));
						}

						// Enter combat, exit combat
						case CombatLogConstants.EffectNames.EnterCombat:
						case CombatLogConstants.EffectNames.ExitCombat:
						{
							string source;
							string action;
							string format;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2}.";
							}
							else
							{
								source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								format = "{0} {1} {2}.";
							}

							// Anything in this block that is not EnterCombat is worded as exiting
							// combat.
							if ((this.EffectName ?? unknown).EntityId == CombatLogConstants.EffectNames.EnterCombat)
							{
								action = (isSelfSource ? "enter combat" : "enters combat");
							}
							else
							{
								action = (isSelfSource ? "exit combat" : "exits combat");
							}

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, action));
						}

						// Threat modified
						case CombatLogConstants.EffectNames.ModifyThreat:
						{
							// The threat change prints Threat as it is, so a negative change
							// appears as "by -500"; the ability phrase is added only when Ability
							// is set.
							string source;
							string target;
							string on;
							string format;
							string verb;
							string threat;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = (isSelfTarget ? "<span class=\"YouParty\">you</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>");
								on = (Ability != null ? " with <span class=\"AbilityName\">" + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") + "</span>" : "");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} threat by <span class=\"Threat\">{3}</span> on {4}{5}.";
							}
							else
							{
								source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								target = (isSelfTarget ? "you" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
								on = (Ability != null ? " with " + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") : "");
								format = "{0} {1} {2} threat by {3} on {4}{5}.";
							}

							verb = (isSelfSource ? "modify" : "modifies");
							threat = Threat.ToString();

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, threat, target, (Ability != null ? on : "")));
						}

						// Activation failed
						case CombatLogConstants.EffectNames.FailedEffect:
						{
							// Only the source and the ability are reported; a missing ability
							// reads "Unknown Ability".
							string source;
							string format;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} failed.";
							}
							else
							{
								source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								format = "{0} {1} {2} failed.";
							}

							string ability = StringHelper.Escape((this.Ability ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Ability");

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, ability));
						}

						// Falling damage
						case CombatLogConstants.EffectNames.FallingDamage:
						{
							// Falling damage names no target and prints Value directly, with no
							// absorb or crit handling.
							string source;
							string action;
							string format;
							string value;

							if (isHtml)
							{
								source = isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>";
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} {3}.";
							}
							else
							{
								source = isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml);
								format = "{0} {1} {2} {3}.";
							}

							action = (isSelfSource ? "take falling damage" : "takes falling damage");
							value = this.Value.ToString();

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, action, value));
						}

						// Taunt, kill
						case CombatLogConstants.EffectNames.Taunt:
						case CombatLogConstants.EffectNames.Death:
						{
							// Taunt and death share one sentence shape; in HTML the target fills
							// the slot wrapped in the AbilityName span.
							string source;
							string target;
							string action;
							string format;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = (isSelfTarget ? "<span class=\"YouParty\">you</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"AbilityName\">{3}</span>.";
							}
							else
							{
								source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								target = (isSelfTarget ? "you" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
								format = "{0} {1} {2} {3}.";
							}

							if (this.EffectName.EntityId == CombatLogConstants.EffectNames.Taunt)
							{
								action = (isSelfSource ? "taunt" : "taunts");
							}
							else
							{
								action = (isSelfSource ? "kill" : "kills");
							}

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, action, target));
						}

						// Any other event
						default:
						{
							// Unrecognised event names fall back to a generic sentence naming the
							// event and its target, adding the ability only if it is set and the
							// value only when it is positive.
							string source;
							string target;
							string ability;
							string value;
							string format;

							if (isHtml)
							{
								source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
								target = (isSelfTarget ? "<span class=\"YouParty\">you</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>");
								ability = (this.Ability != null ? " with <span class=\"AbilityName\">" + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") + "</span>" : "");
								value = (Value > 0 ? " with value <span class=\"AbilityValue\">" + Value + "</span>" : "");
								format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"EventName\">{3}</span> on {4}{5}{6}.";
							}
							else
							{
								source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
								target = (isSelfTarget ? "you" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
								ability = (this.Ability != null ? " with " + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") : "");
								value = (Value > 0 ? " with value " + Value : "");
								format = "{0} {1} {2} {3} on {4}{5}{6}.";
							}

							string verb = (isSelfSource ? "cause event" : "causes event");
							string effect = StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Effect");

							return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, effect, target, ability, value));
						}
					}
				}

				// Resource spent or restored
				case CombatLogConstants.EffectTypes.Spend:
				case CombatLogConstants.EffectTypes.Restore:
				{
					// Spend and restore share one block; EffectName serves as the resource name
					// and Value as the amount, so the plain text reads like "You spend 5 Energy."
					string source;
					string format;
					string verb;
					string resource;

					if (isHtml)
					{
						source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
						format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"Resource\">{3} {4}</span>.";
					}
					else
					{
						source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
						format = "{0} {1} {2} {3} {4}.";
					}

					if (this.EffectType.EntityId == CombatLogConstants.EffectTypes.Spend)
					{
						verb = (isSelfSource ? "spend" : "spends");
					}
					else
					{
						verb = (isSelfSource ? "restore" : "restores");
					}

					resource = StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Resource");

					return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, Value.ToString(), resource));
				}

				// Any other effect type prints both the effect type and the effect name, each
				// falling back to its own "Unknown ..." label.
				default:
				{
					string source;
					string target;
					string verb;
					string effectType;
					string effectName;
					string ability;
					string format;

					if (isHtml)
					{
						source = (isSelfSource ? "<span class=\"YouParty\">You</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Source.DisplayNameWithOwner, isHtml) + "</span>");
						target = (isSelfTarget ? "<span class=\"YouParty\">you</span>" : "<span class=\"OtherParty\">" + StringHelper.Escape(Target.DisplayNameWithOwner, isHtml) + "</span>");
						ability = (Ability != null ? " with <span class=\"AbilityName\">" + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") + "</span>" : "");
						format = "<span class=\"TimeStamp\">{0}</span> {1} {2} <span class=\"EffectName\">{3}</span> <span class=\"EffectName\">{4}</span> on {5}{6}.";
					}
					else
					{
						source = (isSelfSource ? "You" : StringHelper.Escape(Source.DisplayNameWithOwner, isHtml));
						target = (isSelfTarget ? "you" : StringHelper.Escape(Target.DisplayNameWithOwner, isHtml));
						ability = (Ability != null ? " with " + StringHelper.Escape(this.Ability.DisplayName, isHtml).Replace("Unknown", "Unknown Ability") : "");
						format = "{0} {1} {2} {3} {4} on {5}{6}.";
					}

					verb = (isSelfSource ? "cause " : "causes ");
					effectType = StringHelper.Escape((this.EffectType ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Effect Type");
					effectName = StringHelper.Escape((this.EffectName ?? unknown).DisplayName, isHtml).Replace("Unknown", "Unknown Event");

					return (string.Format(format, TimeStamp.ToString("HH:mm:ss.fff"), source, verb, effectType, effectName, target, ability));
				}
			}
		}
	}
}
