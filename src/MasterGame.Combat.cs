/*
 * Runs a whole fight and each round of it: combat announces the monsters, resets per-fight state,
 * lets monsters open with a javelin volley or a surprise attack, then loops one round at a time
 * until the monsters list is empty. Each round rolls initiative, asks the player for an action
 * unless a spell is mid-cast or the player is incapacitated or fleeing, and hands it to
 * ResolveActionsForRound. That method applies the action, runs attacks, fleeing, delayed poison
 * and lingering spell damage, then ticks down the per-round counters. Spells with long casting
 * times advance ten segments per round and fire when done, even after the last monster is gone.
 * AssignNewAggroTarget picks which monster a friendly or hostile monster fights.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR {
	public partial class MasterGame {

		/// <summary>
		/// Returns false as soon as any step it calls returns false, skipping the rest of the
		/// round; otherwise it returns the result of ticking long-term spells. round is taken by
		/// reference but only read here. continueToAttack records whether the action counts as
		/// fighting and is used only at the end, by CheckBardicPoetry; Flee, CastSpell,
		/// EatAGoodberry and None leave it false.
		/// </summary>
		bool ResolveActionsForRound(ref int round, MasterGame.ActionForRound actionForRound, object actionObject, int segmentOfAction) {
					// Cleared only by a flee from a rust monster, which denies slowed monsters
					// their parting attack below.
					continueCurrentRound = true;
					bool continueToAttack = false;
					
					switch (actionForRound) {
					case MasterGame.ActionForRound.Parry:
						isParrying = true;
						continueToAttack = true;
						break;
					case MasterGame.ActionForRound.Flee:
						// actionObject carries the signed room offset for a flee; 1 is reported as
						// moving on to the next room, any other non-zero value as a retreat. A
						// non-zero forcedRoomChange is what triggers the escape block after the
						// attacks.
						forcedRoomChange = (int)actionObject;
						if (monsters[0].Name == "rust monster") {
							Console.WriteLine("As you run away, you throw an iron spike on the ground for the rust monster to eat.");
							continueCurrentRound = false;
						}
						continueToAttack = false;
						break;
					case MasterGame.ActionForRound.Attack:
						continueToAttack = true;
						break;
					case MasterGame.ActionForRound.AutoKill:
						continueToAttack = true;
						break;
					case MasterGame.ActionForRound.EatAGoodberry:
						continueToAttack = false;
						break;
					case MasterGame.ActionForRound.PutPoisonOnWeapon:
						continueToAttack = true;
						break;
					case MasterGame.ActionForRound.CastSpell:
						// The spell leaves the prepared list for the cast list and its components
						// are consumed before CastSpellInCombat runs.
						Spell spellToCast = actionObject as Spell;
						spellToCast.ConsumeMaterialComponents();
						spells.Remove(spellToCast);
						castSpells.Add(spellToCast);
						couldHaveBeenUsingBardicPoetryLastRound = false;
						if (!CastSpellInCombat(spellToCast, false))
							return false;
						break;
					case MasterGame.ActionForRound.UseClassAbility:
						continueToAttack = true;
						break;
					case MasterGame.ActionForRound.UseMagicItem:
						continueToAttack = true;
						break;
					}
					// Non-attack actions still pass through InterleaveAttackRoutines, with a null
					// target and one attack.
					int numAttacks = 1;
					Monster overallTarget = null;
					
					if (actionForRound == MasterGame.ActionForRound.Attack) {
						overallTarget = ChooseTarget(false, null, false);
						Weapon weaponToUse = actionObject as Weapon;
						// GetNumAttacks can return 0 when the player is slowed; that zero is
						// passed on, so the player makes no attacks this round.
						numAttacks = GetNumAttacks(round, weaponToUse, overallTarget);
						if (numAttacks == 0) {
							Console.WriteLine("Since you're slowed, you can't attack at all 'til next round.");
						}
					}
					
					// Called for every action, Flee included, before any room change is applied.
					if (!InterleaveAttackRoutines(overallTarget, numAttacks, round, actionForRound, actionObject, segmentOfAction)) {
						return false;
					}
					
					// Fleeing cancels a spell in progress, and if the player is slowed and this is
					// not a rust-monster escape, the monsters get one more attack through
					// MonstsAtk before the player leaves.
					if (forcedRoomChange != 0) {
						if (spellBeingCast != null) {
							Console.WriteLine("Since you're trying to run away, you abandon your spell casting.");
							spellBeingCast = null;
						}
						
						if (continueCurrentRound && roundsSlowed > 0) {
							if (!MonstsAtk(round, true))
								return false;
						}
				
						if (forcedRoomChange == 1) {
							Console.WriteLine("Whew!  You've escaped this monstrosity and proceeded on to the next room.");
						}
						else {
							Console.WriteLine("Huff!  Puff!  Pant!  Pant!  Retreat successful....");
						}
						// room moves by the flee offset; StatusLine is skipped once room is 0 or
						// below. Clearing monsters ends the combat loop after this round.
						room = room + forcedRoomChange;
						if (room > 0) {
							StatusLine();
						}
						monsters.Clear();
					}
					
					//Deal with monsters that have been attacked in previous rounds by contact poison.
					foreach (Monster monsterToCheckForPoison in monsters.ToArray()) {
						// The outer loop walks a snapshot because TakeDamage can remove a monster
						// from monsters. Expired poisons are collected and removed after the inner
						// loop, since delayedPoisons cannot change while it is being enumerated;
						// if the monster has died they are left in place.
						List<Monster.DelayedPoison> poisonsToDelete = new List<Monster.DelayedPoison>();
						foreach (Monster.DelayedPoison poison in monsterToCheckForPoison.delayedPoisons) {
							// Example: a poison with delayRemaining 2 only counts down this round
							// (2 to 1) and deals its damage next round (1 to 0).
							poison.delayRemaining--;
							if (poison.delayRemaining == 0) {
								poisonsToDelete.Add(poison);
								Console.WriteLine("The poison on " + MonsterFullNameWithOrdinal(monsterToCheckForPoison, false) + " takes effect!");
								if (!monsterToCheckForPoison.TakeDamage(poison.damage, DamageType.Normal, 1, null, 10, null, null))
									return false;
								// Once a poison kills the monster, its remaining poisons are not
								// processed.
								if (!monsters.Contains(monsterToCheckForPoison)) {
									break;
								}
							}
						}
						if (monsters.Contains(monsterToCheckForPoison)) {
							foreach (Monster.DelayedPoison poisonToDelete in poisonsToDelete) {
								monsterToCheckForPoison.delayedPoisons.Remove(poisonToDelete);
							}
						}
						
						// Lingering spell damage hits only hostile monsters, and none of it lands
						// while an anti-magic field is up.
						if (monsterToCheckForPoison.playerCharacterFriendlyRoundsRemaining <= 0) {
							if (!antiMagicFieldActive) {
								foreach (MasterGame.LastingEffect lastingEffect in lastingEffects) {
									// Rechecked per effect because an earlier effect in this loop
									// may have killed the monster.
									if (!monsters.Contains(monsterToCheckForPoison)) {
										break;
									}
									// Insect plague deals 1 point per round to every hostile
									// monster except gray ooze and rakshasa, which only get a
									// message.
									if (lastingEffect.name == "insect plague") {
										if (monsterToCheckForPoison.Name == "gray ooze") {
											Console.WriteLine(MonsterFullNameWithOrdinal(monsterToCheckForPoison, true) + " is immune to spells, including your insect plague.");
										}
										else if (monsterToCheckForPoison.Name == "rakshasa") {
											Console.WriteLine(MonsterFullNameWithOrdinal(monsterToCheckForPoison, true) + " is immune to spells below 8th level, like insect plague.");
										}
										else {
											Console.WriteLine(MonsterFullNameWithOrdinal(monsterToCheckForPoison, true) + " gets bitten by tiny insects...");
											if (!monsterToCheckForPoison.TakeDamage(1, DamageType.Normal, 1, null, 10, null, null))
												return false;
										}
									}
									else if (lastingEffect.name == "Melf's acid arrow" && lastingEffect.target == monsterToCheckForPoison) {
										// Acid arrow affects only the monster stored as its
										// target, dealing d4x2 acid damage each round.
										Console.WriteLine("Your acid arrow continues to eat away at " + MonsterFullNameWithOrdinal(monsterToCheckForPoison, false) + ".");
										if (!monsterToCheckForPoison.TakeDamage(DieRoll(DieType.d4x2), DamageType.Acid, 2, null, 10, lastingEffect.spell, null))
											return false;
									}
								}
							}
						}
					}
					
					if (monsters.Count > 0) {
						// The flag is set when a monster with no friendly rounds left, a hostile
						// one, is found. If none is found, every remaining monster is friendly
						// with nothing to fight, so all are dismissed and combat ends.
						bool monsterStillFriendly = false;
						foreach (Monster monsterToMaybeRemove in monsters) {
							if (monsterToMaybeRemove.playerCharacterFriendlyRoundsRemaining <= 0) {
								monsterStillFriendly = true;
								break;
							}
						}
						if (!monsterStillFriendly) {
							Console.WriteLine("All clear.  All the remaining friendly monsters bow graciously, and leave.");
							monsters.Clear();
						}
					}

					//-------------------
					//	End of a combat round: tick things 
					//	down that need to tick down.
					//-------------------
					
					isParrying = false;
					// Initiative rolls and tumbling evasion last a single round; combat rerolls
					// initiative at the start of the next one.
					tumblingEvadeChance = 0;
					playerSideInitiativeRoll = 0;
					monsterSideInitiativeRoll = 0;
					
					foreach (Monster monsterToTickDown in monsters.ToArray()) {
						// Friendly monsters count down and leave when they reach zero; hostile
						// monsters, already at 0 or below, are untouched. The snapshot allows
						// removal inside the loop.
						if (monsterToTickDown.playerCharacterFriendlyRoundsRemaining > 0) {
							monsterToTickDown.playerCharacterFriendlyRoundsRemaining--;
							if (monsterToTickDown.playerCharacterFriendlyRoundsRemaining == 0) {
								Console.WriteLine(MonsterFullNameWithOrdinal(monsterToTickDown, true) + " wanders away.  Or disintegrates.");
								Console.WriteLine("Or goes back to its home plane.  Or something.  Anyway, it's gone.");
								monsters.Remove(monsterToTickDown);
							}
						}
					}
					
					foreach (Monster actualMonster in monsters) {
						// Each temporary adjustment loses one round and is removed at zero or
						// below; the ToArray copy permits removal during the loop.
						foreach (Monster.TemporaryAdjustment tempAdjust in actualMonster.temporaryAdjustments.ToArray()) {
							tempAdjust.roundsRemaining--;
							if (tempAdjust.roundsRemaining <= 0) {
								Console.WriteLine("The " + tempAdjust.name + " on " + MonsterFullNameWithOrdinal(actualMonster, false) + " wears off.");
								actualMonster.temporaryAdjustments.Remove(tempAdjust);
							}
						}
						// dolorPenalty steps downward and then clears: -1 becomes -2 (unease to
						// nervous doubts), -2 becomes -3 (doubts to dolor), and -3 becomes -4,
						// which falls to default, prints the wear-off text and resets to 0. The
						// name written by Write is finished by the WriteLine in each case.
						if (actualMonster.dolorPenalty < 0) {
							Console.Write(MonsterFullNameWithOrdinal(actualMonster, true) + "'s ");
							
							
							actualMonster.dolorPenalty--;
							switch (actualMonster.dolorPenalty) {
								case -3:
									Console.WriteLine("nervous doubts give way to dolor.");
									break;
								case -2:
									Console.WriteLine("unease gives way to nervous doubts.");
									break;
								default:
									Console.WriteLine("dolor wears off.");

									actualMonster.dolorPenalty = 0;
									break;
							}
						}
					}
					
					// Player condition counters drop by one per round and announce only the step
					// to zero.
					if (roundsIncapacitated > 0) {
						roundsIncapacitated--;
						if (roundsIncapacitated == 0) {
							Console.WriteLine("You finally snap out of it.");
						}
					}
					
					// The pseudoweapon is discarded when its counter reaches zero.
					if (pseudoweaponRoundsRemaining > 0) {
						pseudoweaponRoundsRemaining--;
						if (pseudoweaponRoundsRemaining == 0) {
							if (pseudoweapon != null) {
								Console.WriteLine("Your " + pseudoweapon.Name + " evaporates.");
								pseudoweapon = null;
							}
						}
					}
					
					if (roundsFlashed > 0) {
						roundsFlashed--;
						if (roundsFlashed == 0) {
							Console.WriteLine("You feel your sight returning.");
						}
					}
					if (roundsSlowed > 0) {
						roundsSlowed--;
						if (roundsSlowed == 0) {
							Console.WriteLine("You feel yourself speeding back up.");
						}
					}
					if (roundsInspiredByBardicPoetry > 0) {
						roundsInspiredByBardicPoetry--;
						if (roundsInspiredByBardicPoetry == 0) {
							Console.WriteLine("Your poetic inspiration wanes.");
						}
					}
					// Called after the inspiration counter ticks down, with whether this round's
					// action counted as fighting.
					CheckBardicPoetry(continueToAttack);
					
					foreach (Monster actualMonster in monsters) {
						if (actualMonster.roundsSlowed > 0) {
							actualMonster.roundsSlowed--;
							if (actualMonster.roundsSlowed == 0) {
								Console.WriteLine(MonsterFullNameWithOrdinal(actualMonster, false) + " speeds back up.");
							}
						}
						if (actualMonster.roundsHasted > 0) {
							actualMonster.roundsHasted--;
							if (actualMonster.roundsHasted == 0) {
								Console.WriteLine(MonsterFullNameWithOrdinal(actualMonster, false) + " slows back down.");
							}
						}
						// roundsHelpless expires silently, unlike the other monster counters.
						if (actualMonster.roundsHelpless > 0) {
							actualMonster.roundsHelpless--;
						}
						if (actualMonster.roundsUnableToAct > 0) {
							actualMonster.roundsUnableToAct--;
							if (actualMonster.roundsUnableToAct == 0) {
								Console.WriteLine(MonsterFullNameWithOrdinal(actualMonster, false) + " snaps out of it.");
							}
						}
					}
			
			// Long-term spells tick once per combat round, and their result becomes this method's
			// result.
			return TickDownLongTermSpellsByOneRound();
		}

		/// <summary>
		/// Returns true when the fight ends with monsters empty, false as soon as any called step
		/// returns false. Needs at least one monster on entry, since monsters[0] is read throughout
		/// as representative of the whole group.
		/// </summary>
		bool combat() {
			int round = 1;
			// Keeps a separate record of every monster present at the start, unaffected by later
			// removals from monsters.
			allMonstersThisCombat.Clear();
			foreach (Monster monster in monsters) {
				allMonstersThisCombat.Add(monster);
			}
			// Mimics get no announcement.
			bool thisIsAMimic = false;
			foreach (Monster monster in monsters) {
				if (monster.Category == MonsterCategory.Mimic) {
					thisIsAMimic = true;
					break;
				}
			}
			if (!thisIsAMimic) {
				// One monster prints "A " (or "Mister" for a roper) plus its FullName; three print
				// "3 " plus Plural of the first monster's FullName; both end with "!".
				if (monsters.Count == 1) {
					if (monsters[0].Name == "roper") {
						Console.Write("Mister");
					}
					else {
						Console.Write("A");
					}
				}
				else {
					Console.Write(monsters.Count);
				}
				Console.Write(" ");
				if (monsters.Count == 1) {
					Console.Write(monsters[0].FullName);
				}
				else {
					Console.Write(Plural(monsters[0].FullName));
				}
				Console.WriteLine("!");
			}

			Program.PlayAudioFile("Dragnet.mid", true);
			
			// Per-fight player state is reset here at the start, so conditions carried out of the
			// previous fight stay set until now.
			belladonna = false;
			roundsFlashed = 0;
			roundsIncapacitated = 0;
			roundsSlowed = 0;
			strengthDrained = 0;
			forcedRoomChange = 0;
			antiMagicFieldActive = false;
			isParrying = false;
			roundsInspiredByBardicPoetry = 0;
			couldHaveBeenUsingBardicPoetryLastRound = false;
			// Each class ability's per-combat use count starts over.
			foreach (MasterGame.NonSpellClassAbility classAbility in classAbilityCatalog) {
				classAbility.timesUsedThisCombat = 0;
			}
			
			// Turning applies only when the group is turnable and the character has a turning
			// level; if turning removes every monster, the fight is over with no rounds fought.
			if (monsters[0].TurningType != UndeadTurningType.None && 
					ClericLevelForUndeadTurning() > 0) {
				Console.WriteLine("Realizing that " + monsters[0].Name + "s are undead/lower-planes dwellers,");
				Console.WriteLine("and that you are a cleric or paladin, and having at least an ounce of wit,");
				Console.Write("you try to turn the beast");
				if (monsters.Count > 1) {
					Console.Write("s");
				}
				Console.WriteLine(".");
				TurnUndead();
				
				if (monsters.Count < 1)
					return true;
			}
			
			// Kobolds and troglodytes open with one javelin per monster, unless a turn wood effect
			// is active.
			if (monsters[0].Name == "kobold" || monsters[0].Name == "troglodyte") {
				if (monsters.Count == 1) {
					if (monsters[0].Size == MonsterSize.Small) {
						Console.WriteLine("The little brat hurls a javelin at you!");
					}
					else {
						Console.WriteLine("The stinky scaleface hurls a javelin at you!");
					}
				}
				else {
					Console.WriteLine(monsters.Count + " javelins come shooting toward you!");
				}
				
				bool turnedToWood = false;
				foreach (MasterGame.LastingEffect lastingEffect in lastingEffects) {
					if (lastingEffect.name == "turn wood") {
						turnedToWood = true;
						break;
					}
				}
				if (turnedToWood) {
					Console.WriteLine("But javelins are made of wood, and get pushed back!");
				}
				else {
					// Troglodyte javelins roll d4x2 instead of d6 and pass 3 rather than 0 to
					// MonsterAttackWithMissile; each monster's index goes along too.
					DieType weaponDie = DieType.d6;
					if (monsters[0].Name == "troglodyte") {
						weaponDie = DieType.d4x2;
					}
					for (int i = 0; i < monsters.Count; i++) {
						if (!MonsterAttackWithMissile(monsters[i] as Monster, monsters[i].Name == "troglodyte" ? 3 : 0, false, weaponDie, i, "javelin")) {
							return false;
						}
					}
				}
			}
			else if (ActiveClassesInclude(CharClass.Paladin) && monsters[0].HedgedByProtectionFromEvil) {
				// A paladin facing monsters held off by protection from evil skips the opening
				// attack entirely.
				Console.Write("Hmmm...for some reason, the ");
				if (monsters.Count == 1) {
					Console.Write(monsters[0].Name);
				}
				else {
					Console.Write(Plural(monsters[0].Name));
				}
				Console.WriteLine(" can't touch you....");
			}
			else {
				// AlwaysSurprise monsters always attack first, Zombie-type monsters never do, and
				// all others roll against a percentage.
				if (monsters[0].InitiativeType == MonsterInitiativeType.AlwaysSurprise) {
					if (!MonstsAtk(round, false))
						return false;
				}
				else if (monsters[0].InitiativeType != MonsterInitiativeType.Zombie) {
					// The chance is a percentage, with "on 1 through n" written as n sixths of
					// 100; the default is 2 in 6, about 33.33.
					double chancesInHundred;
					switch (monsters[0].InitiativeType) {
					case MonsterInitiativeType.Surprise95Percent:
						chancesInHundred = 95;
						break;
					case MonsterInitiativeType.SurpriseOn1Through5:
						chancesInHundred = (double)500 / 6;
						break;
					case MonsterInitiativeType.SurpriseOn1Through4:
						chancesInHundred = (double)400 / 6;
						break;
					case MonsterInitiativeType.SurpriseOn1Through3:
						chancesInHundred = (double)300 / 6;
						break;
					default:
						chancesInHundred = (double)200 / 6;
						break;
					}
					// Each point of dexterity reaction adjustment removes one sixth, about 16.67
					// points.
					chancesInHundred -= ReactionAdjustmentForDexterity * (double)100 / 6;
					
					// A ranger or barbarian removes one sixth. A monk of level 3 or more removes
					// (level - 2) * 2 + 8/6 instead if that is larger; level 5 gives 6 + 1.33 =
					// 7.33, so a ranger's 16.67 still wins. A level 2 monk gets 1.33. The two
					// never add.
					double invisibilityAdjustment = 0;
					if (ActiveClassesInclude(CharClass.Ranger) || ActiveClassesInclude(CharClass.Barbarian)) {
						invisibilityAdjustment += (double)100 / 6;
					}
					
					int monkLevel = GetHighestActiveLevelAs(CharClass.Monk);
					if (monkLevel > 2) {
						double monkAdjustment = (monkLevel - 2) * 2.0 + ((double)8 / 6);
						if (invisibilityAdjustment < monkAdjustment) {
							invisibilityAdjustment = monkAdjustment;
						}
					}
					else {
						if (monkLevel == 2 && invisibilityAdjustment < ((double)8 / 6)) {
							invisibilityAdjustment = ((double)8 / 6);
						}
					}
					chancesInHundred -= invisibilityAdjustment;
					// A rod of alertness removes one more sixth, only outside an anti-magic field
					// and only once however many rods are carried.
					if (!antiMagicFieldActive) {
						foreach (GeneralMagicItem magicItem in magicItems) {
							if (magicItem.Name == "rod of alertness") {
								chancesInHundred -= (double)100 / 6;
								break;
							}
						}
					}
					// Example: SurpriseOn1Through3 gives 50; a +1 reaction adjustment leaves 33.33
					// and a ranger leaves 16.67, so a roll of 1 to 16 lets the monsters attack
					// first. A chance at or below zero means no surprise.
					if (rnd.Next(1, 101) <= chancesInHundred) {
						if (!MonstsAtk(round, false))
							return false;
					}
				}
			}
			round = 1;
			// Each iteration is one round; the loop ends only when monsters is empty.
			while (monsters.Count > 0) {
				MasterGame.ActionForRound actionForRound = MasterGame.ActionForRound.None;
				// When no action is chosen, the action stays None with no object and segment 0.
				object actionObject = null;
				int segmentOfAction = 0;
			
				// Both sides roll d6 initiative every round into shared fields, which
				// ResolveActionsForRound zeroes at its end.
				playerSideInitiativeRoll = DieRoll(DieType.d6);
				monsterSideInitiativeRoll = DieRoll(DieType.d6);
				
				// While a spell is being cast the player chooses no action. If ten or fewer
				// segments remain it goes off this round, marked as acting at segment 10; an
				// anti-magic field cancels it.
				if (spellBeingCast != null) {
					if (antiMagicFieldActive) {
						spellBeingCast = null;
					}
					else if (spellBeingCast.castingSegmentsRemaining <= 10) {
						segmentOfAction = 10;
					}
					// else, don't print out "Roll for initiative: ..." if monster attacks again before spell goes off.  Be more informative.
				}
				else if (roundsIncapacitated <= 0 && forcedRoomChange == 0) {
					// The player is prompted only when not casting, not incapacitated and not
					// already fleeing.
					Console.WriteLine("Roll for initiative: you rolled " + playerSideInitiativeRoll + ", they rolled " + monsterSideInitiativeRoll + ".  Round " + round + ", fight!");
					if (!GetActionForRound(out actionForRound, out actionObject, out segmentOfAction))
						return false;
				}

				if (!ResolveActionsForRound(ref round, actionForRound, actionObject, segmentOfAction)) {
					return false;
				}
				
				//If a spell is being cast and it goes off this round...
				//except that the spell goes off at the end of this round.
				if (spellBeingCast != null) {
					// Casting advances ten segments after each round resolves. Example: 25
					// segments left becomes 15, then 5, and on the third round the spell fires,
					// but only if monsters remain or it is castable out of combat.
					if (antiMagicFieldActive) {
						spellBeingCast = null;
					}
					else if (spellBeingCast.castingSegmentsRemaining > 10) {
						spellBeingCast.castingSegmentsRemaining = spellBeingCast.castingSegmentsRemaining - 10;
					}
					else {
						spellBeingCast.castingSegmentsRemaining = 0;
						Console.WriteLine("You finally finish casting " + spellBeingCast.Name + ".");
						if (monsters.Count > 0 || spellBeingCast.CastableOutOfCombat) {
							if (!spellBeingCast.CastDelegate(spellBeingCast))
								return false;
						}
						else {
							Console.WriteLine("... but there aren't any monsters around for it to affect any more.");
						}
						spellBeingCast = null;
					}
				}
				
				round++;
			}
			
			// After the fight a spell still in progress keeps casting ten segments per round, each
			// extra round ticking long-term spells, until ten or fewer remain; an anti-magic field
			// cancels it first.
			if (antiMagicFieldActive) {
				spellBeingCast = null;
			}
			while (spellBeingCast != null && spellBeingCast.castingSegmentsRemaining > 10) {
				// one more round of casting needs to happen.
				spellBeingCast.castingSegmentsRemaining = spellBeingCast.castingSegmentsRemaining - 10;
				
				if (spellBeingCast.castingSegmentsRemaining < 0) {
					spellBeingCast.castingSegmentsRemaining = 0;
				}

				if (!TickDownLongTermSpellsByOneRound())
					return false;
			}
					
			// The finished spell fires only if it is castable out of combat; otherwise it is spent
			// with no effect.
			if (spellBeingCast != null) {
				if (spellBeingCast.CastableOutOfCombat) {
					Console.WriteLine("You finally finish casting " + spellBeingCast.Name + ".");
					if (!spellBeingCast.CastDelegate(spellBeingCast))
						return false;
				}
				else {
					Console.WriteLine("Your " + spellBeingCast.Name + " finally goes off, but there aren't any");
					Console.WriteLine("monsters around for it to affect any more.");
				}
				spellBeingCast = null;
			}
			
			// These conditions are only reported here; their counters stay as they are until the
			// next combat resets them. Drained strength is the only one restored now.
			if (roundsIncapacitated > 0) {
				Console.WriteLine("After a bit, you come out of your stupor.");
			}
			if (roundsSlowed > 0) {
				Console.WriteLine("After a bit, you speed back up again.");
			}
			if (roundsFlashed > 0) {
				Console.WriteLine("You wait a bit, and your vision creeps back up to normal.");
			}
			if (strengthDrained > 0) {
				Console.WriteLine("You wait a bit, and your strength creeps back up to normal.");
				strengthDrained = 0;
			}
			// Area effects that last only for a fight are removed; other lasting effects carry on.
			// The ToArray copy permits removal.
			foreach (MasterGame.LastingEffect lastingEffect in lastingEffects.ToArray()) {
				switch (lastingEffect.name) {
				case "insect plague":
					Console.WriteLine("Your insects flutter away.");
					lastingEffects.Remove(lastingEffect);
					break;
				case "death fog":
					Console.WriteLine("Your fog clears up, revealing a bright and sunny ... er, dank dungeon.");
					lastingEffects.Remove(lastingEffect);
					break;
				case "incendiary cloud":
					Console.WriteLine("Your incendiary cloud blows away.");
					lastingEffects.Remove(lastingEffect);
					break;
				}
			}

			// The anti-magic field and any pseudoweapon end with the fight.
			antiMagicFieldActive = false;
			
			if (pseudoweapon != null) {
				Console.WriteLine("Your " + pseudoweapon.Name + " fades off into the sunset.");
				pseudoweapon = null;
			}
			
			pseudoweaponRoundsRemaining = 0;
			
			return true;
		}
		
		/// <summary>
		/// Chooses what a monster fights among the other monsters: a friendly monster needs a
		/// hostile one and vice versa. Returns true if the monster stays in combat, with a new
		/// aggroTarget or with aggroTarget null meaning it attacks the player; returns false after
		/// a friendly monster has left.
		/// </summary>
		public bool AssignNewAggroTarget(Monster aggroToBeAssigned) {
			// Any previous latch is released before a new target is chosen.
			aggroToBeAssigned.latchedOntoTarget = false;
			
			Monster weakestMatchingOpponent = null;
			foreach (Monster foeCandidate in monsters) {
				// Comparing the two friendly flags with != selects only monsters on the opposite
				// side.
				if (foeCandidate != aggroToBeAssigned && 
				foeCandidate.playerCharacterFriendlyRoundsRemaining > 0 != aggroToBeAssigned.playerCharacterFriendlyRoundsRemaining > 0) {
					//Some monsters are either immune to spells, or immune to certain spells.  If a spell is "holding onto" an entity,
					//and it doesn't matter whether the monster is hostile or not, we need to make sure the spell doesn't get locked onto
					//a subject that the spell isn't going to help.  Though, something like Bigby's hand can "hold onto" its target, and
					//the spell can affect both a gray ooze or human and have its full effect.
					bool okToLatchOnToThisFoeCandidate = true;
					// A monster that is just a spell cannot latch onto gray ooze, nor onto a
					// rakshasa unless it is Bigby's clenched fist or crushing hand.
					if (aggroToBeAssigned.isJustASpell) {
						if (foeCandidate.Name == "gray ooze") {
							Console.WriteLine("Spells don't harm gray ooze, so " + MonsterFullNameWithOrdinal(aggroToBeAssigned, false) + " can't attack it.");
							okToLatchOnToThisFoeCandidate = false;
						}
						else if (foeCandidate.Name == "rakshasa" && aggroToBeAssigned.Name != "Bigby's clenched fist" && aggroToBeAssigned.Name != "Bigby's crushing hand") {
							Console.WriteLine("Spells below 8th level don't affect rakshasas, so " + MonsterFullNameWithOrdinal(aggroToBeAssigned, false) + " can't attack it.");
							okToLatchOnToThisFoeCandidate = false;
						}
					}
					// A candidate replaces the current pick only when it needs a lower weapon plus
					// to hit.
					if (okToLatchOnToThisFoeCandidate &&
						(weakestMatchingOpponent == null || weakestMatchingOpponent.WeaponPlusRequiredToHit > foeCandidate.WeaponPlusRequiredToHit))
						weakestMatchingOpponent = foeCandidate;
					break;
				}
			}
			// With no usable opponent, a friendly monster disappears and a hostile one turns on
			// the player.
			if (weakestMatchingOpponent == null) {
				if (aggroToBeAssigned.playerCharacterFriendlyRoundsRemaining > 0) {
					Console.WriteLine("With no one else around to fight, " + MonsterFullNameWithOrdinal(aggroToBeAssigned, false) + " wanders off.");
					aggroToBeAssigned.Disappear();
					return false;
				}
				else {
					Console.WriteLine("Having vanquished all the petty vermin, the " + aggroToBeAssigned.FullName);
					Console.WriteLine("sets its sights on you!");
					aggroToBeAssigned.aggroTarget = null;
					return true;
				}
			}
			else if (weakestMatchingOpponent.WeaponPlusRequiredToHit > aggroToBeAssigned.PlusForDeterminingWhatKindsOfCreaturesItCanHit) {
				Console.WriteLine("The " + aggroToBeAssigned.FullName + " would like to attack the " + weakestMatchingOpponent.FullName + ", but");
				if (aggroToBeAssigned.PlusForDeterminingWhatKindsOfCreaturesItCanHit == 0) {
					Console.WriteLine("the " + aggroToBeAssigned.FullName + " can't hit creatures that require a magic weapon to hit.");
				}
				else {
					Console.WriteLine("the " + aggroToBeAssigned.FullName + " can only hit creatures struck by +" + aggroToBeAssigned.PlusForDeterminingWhatKindsOfCreaturesItCanHit + " weapons.");
				}
				Console.WriteLine("A " + weakestMatchingOpponent.Name + " requires a +" + weakestMatchingOpponent.WeaponPlusRequiredToHit + " or better weapon to hit.");
				if (aggroToBeAssigned.playerCharacterFriendlyRoundsRemaining > 0) {
					Console.WriteLine("So, the " + aggroToBeAssigned.FullName + " shrugs and leaves.");
					monsters.Remove(aggroToBeAssigned);
					return false;
				}
				else {
					Console.WriteLine("So, the " + aggroToBeAssigned.FullName + " sets its sights on you instead!");
					aggroToBeAssigned.aggroTarget = null;
					return true;
				}
			}
			
			// The actual target is drawn at random among opposite-side monsters this one can hit,
			// retrying until one fits; the candidate found above meets all three conditions, so
			// the loop ends.
			Monster aggroIWillBeAssigned;
			do {
				int aggroIndex = rnd.Next(0, monsters.Count);
				aggroIWillBeAssigned = monsters[aggroIndex] as Monster;
			} while (aggroIWillBeAssigned == aggroToBeAssigned || 
				aggroIWillBeAssigned.playerCharacterFriendlyRoundsRemaining > 0 == aggroToBeAssigned.playerCharacterFriendlyRoundsRemaining > 0 ||
				aggroIWillBeAssigned.WeaponPlusRequiredToHit > aggroToBeAssigned.PlusForDeterminingWhatKindsOfCreaturesItCanHit);
			aggroToBeAssigned.aggroTarget = aggroIWillBeAssigned;
			// The target fights back if it has no target yet, can hit this monster, has attacks
			// with a damage die and is not latched onto something, so the two end up fighting each
			// other.
			if (aggroIWillBeAssigned.aggroTarget == null && 
				aggroIWillBeAssigned.PlusForDeterminingWhatKindsOfCreaturesItCanHit >= aggroToBeAssigned.WeaponPlusRequiredToHit && 
				aggroIWillBeAssigned.AttacksPerRound > 0 && aggroIWillBeAssigned.GetDamageDieType(1) != DieType.None 
				&& !aggroIWillBeAssigned.latchedOntoTarget) {
				aggroIWillBeAssigned.aggroTarget = aggroToBeAssigned;
			}
			return true;
		}
	}
}
