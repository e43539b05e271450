/*
 * Runs the monsters' half of a combat round and computes the player's armor class, damage bonus
 * and dice-table lookups. MonstsAtk walks a snapshot of the monster list, counts down each
 * monster's timers, and lets it act against its monster target or against the player. It then
 * applies delayed poisons and lasting-spell damage, dismisses friendly monsters whose time is up,
 * and counts down adjustments and the player's own timers. Whenever an attack, damage or delegate
 * call returns false, MonstsAtk stops and returns false. AC and DmgBonus each pick the best of
 * several sources and then add flat bonuses, and the four DieRoll methods map each DieType to its
 * dice count, minimum, maximum and display text.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{	public partial class MasterGame
	{
		/// <summary>
		/// Processes one round for every monster. The hedged-hit-dice counters and
		/// attacksMadeVsShieldThisRound start at zero and are passed by ref through all monsters'
		/// calls, so limits such as how many hit dice a protection keeps at bay are shared across
		/// the whole round, not reset per monster. Returns false as soon as any attack routine,
		/// pre-attack delegate, prismatic-sphere check, poison or spell damage, or the final
		/// long-term spell tick returns false.
		/// </summary>
		private bool MonstsAtk(int round, bool runningAway)
		{	int attacksMadeVsShieldThisRound = 0,
				undeadHitDiceHedgedSoFarThisRound = 0, 
				earthElementalHitDiceHedgedSoFarThisRound = 0,
				waterElementalHitDiceHedgedSoFarThisRound = 0,
				airElementalHitDiceHedgedSoFarThisRound = 0, 
				fireElementalHitDiceHedgedSoFarThisRound = 0, 
				generalElementalHitDiceHedgedSoFarThisRound = 0;
			List<Monster> livingMonsters = new List<Monster>(monsters); // To avoid problems with monsters dying in the middle of this loop.
			for (int index = 0; index < livingMonsters.Count; index++)
			{	Monster monst = livingMonsters[index];

				// A monster killed earlier in this loop is still in the snapshot but no longer in
				// monsters, so it is skipped here.
				if (monsters.Contains(monst))
				{	if (monst.roundsSlowed > 0) 
					{	monst.roundsSlowed--;
						// The message prints only on the round the counter reaches zero, not while
						// it is still running.
						if (monst.roundsSlowed == 0)
							Console.WriteLine(MonsterFullNameWithOrdinal(monst, false) + " speeds back up.");
					}
					if (monst.roundsHasted > 0) 
					{	monst.roundsHasted--;
						if (monst.roundsHasted == 0)
							Console.WriteLine(MonsterFullNameWithOrdinal(monst, false) + " slows back down.");
					}

					// Helplessness only counts down here; it does not stop the monster from acting
					// below.
					if (monst.roundsHelpless > 0)
					{	monst.roundsHelpless--;
					}

					// A monster still unable to act loses its whole turn. Otherwise it acts if it
					// has no monster target, if its target is still alive, or if
					// AssignNewAggroTarget returns true; if the target is dead and no new one can
					// be assigned, it does nothing this round.
					if (monst.roundsUnableToAct > 0)
					{	monst.roundsUnableToAct--;
						if (monst.roundsUnableToAct == 0)
							Console.WriteLine(MonsterFullNameWithOrdinal(monst, false) + " spends this round snapping out of it.");
					}
					else if (monst.aggroTarget == null || monsters.Contains(monst.aggroTarget) || AssignNewAggroTarget(monst))
					{	if (monst.aggroTarget != null)
						{	if (monst.PreAttacksSpecialActionVsMonsterDelegate != null)
							{	bool actAllowed;
								// The delegate may kill or remove the target and may forbid the
								// attack through actAllowed.
								monst.PreAttacksSpecialActionVsMonsterDelegate(monst, monst.aggroTarget, out actAllowed);

								// Because && binds tighter than ||, this skips the monster when
								// its target is gone and cannot be replaced with a non-null one,
								// or whenever actAllowed is false. AssignNewAggroTarget is called
								// only when the target has left monsters.
								if (!monsters.Contains(monst.aggroTarget) && (!AssignNewAggroTarget(monst) || monst.aggroTarget == null) || !actAllowed)
									continue;
							}

							// A target that is friendly to the player can shield itself through
							// the shared hedged counters; only if that fails does the attack
							// routine run.
							if (monst.aggroTarget.playerCharacterFriendlyRoundsRemaining > 0 
									&& monst.HedgedWhenAttackingPlayerFriendlyMonster(ref undeadHitDiceHedgedSoFarThisRound, ref airElementalHitDiceHedgedSoFarThisRound, 
									ref earthElementalHitDiceHedgedSoFarThisRound, ref fireElementalHitDiceHedgedSoFarThisRound, ref waterElementalHitDiceHedgedSoFarThisRound, ref generalElementalHitDiceHedgedSoFarThisRound))
								Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " tries to hit " + 
										MonsterFullNameWithOrdinal(monst.aggroTarget, false) + ", but is kept at bay.");
							else
							{	if (!monst.PerformAttackRoutine(round, ref attacksMadeVsShieldThisRound, runningAway)) return false;
								// A hasted monster runs its full attack routine a second time in
								// the same round.
								if (monst.roundsHasted > 0) if (!monst.PerformAttackRoutine(round, ref attacksMadeVsShieldThisRound, runningAway)) return false;
							}
						}
						else if (!monst.cantAttackUnlessAttacked && monst.playerCharacterFriendlyRoundsRemaining <= 0)
						{	if (monst.PreAttacksSpecialActionDelegate != null)
							{	bool actAllowed;
								// Reached when the monster has no monster target, is not limited
								// to attacking only when attacked, and is not friendly to the
								// player. A false return aborts the whole round, while a false
								// actAllowed just skips this monster.
								if (!monst.PreAttacksSpecialActionDelegate(monst, out actAllowed)) return false;
								if (actAllowed == false) continue;
							}

							// When the player has magic running, the monster first tries to dispel
							// it, and a successful dispel uses up its turn instead of attacking.
							if (pseudoweaponRoundsRemaining > 0 || magicallyEnhancedStrength > 0 || lastingEffects.Count > 0)
							{	if (!antiMagicFieldActive) 
								{	List<LastingEffect> dispelled = new List<LastingEffect>();
									// Each lasting effect that came from a spell is tested
									// separately against that spell's caster level, so several can
									// be dispelled at once.
									foreach (LastingEffect l in lastingEffects)
									{	if (l.spell != null && monst.DispelMagic(l.spell.CasterLevel)) 
											dispelled.Add(l);
									}
									// If anything was dispelled, the removed effects are listed
									// and the monster's turn ends; the weapon and strength check
									// below is then not tried this round.
									if (dispelled.Count > 0)
									{	Console.Write(MonsterFullNameWithOrdinal(monst, true) + " dispelled your");
										foreach (LastingEffect l in dispelled)
										{	Console.Write(" " + l.name);
											if (l.magicallyAddedHitPoints > 0)
												Console.Write(" (and remaining " + l.magicallyAddedHitPoints + " extra hit points)");
											// Removal is from lastingEffects while iterating the
											// separate dispelled list.
											lastingEffects.Remove(l);
										}
										Console.WriteLine("!");
										continue;
									}
								}

								// Conjured weapon and enhanced strength are tested with a single
								// roll against HighestActiveLevel, and both are lost together on a
								// success.
								if (!antiMagicFieldActive && (pseudoweaponRoundsRemaining > 0 || magicallyEnhancedStrength > 0) && monst.DispelMagic(HighestActiveLevel))
								{	Console.Write(MonsterFullNameWithOrdinal(monst, true) + " dispelled your");
									if (pseudoweaponRoundsRemaining > 0)
									{	pseudoweaponRoundsRemaining = 0;
										if (pseudoweapon != null)
										{	Console.Write(" " + pseudoweapon.Name);
											pseudoweapon = null;
										}
										else
											Console.Write(" conjured weapon (which I can't find)");
									}
									if (magicallyEnhancedStrength > 0)
									{	magicallyEnhancedStrength = 0;
										// Exceptional strength is cleared along with enhanced
										// strength.
										magicallyEnhancedExceptionalStrength = 0;
										Console.Write(" strength");
									}
									Console.WriteLine("!");
									// As with the lasting-effect dispel, succeeding here replaces
									// the attack.
									continue;
								}
							}
							// Protection from evil or good is checked first; the shared round
							// counters are only consulted when neither applies.
							bool weAreBeingHedged = false;
							if (IsProtectedFromEvil && monst.HedgedByProtectionFromEvil
									|| IsProtectedFromGood && monst.HedgedByProtectionFromGood)
								weAreBeingHedged = true;
							else if (monst.HedgedWhenAttackingPlayerFriendlyMonster(ref undeadHitDiceHedgedSoFarThisRound, ref airElementalHitDiceHedgedSoFarThisRound, 
									ref earthElementalHitDiceHedgedSoFarThisRound, ref fireElementalHitDiceHedgedSoFarThisRound, ref waterElementalHitDiceHedgedSoFarThisRound, ref generalElementalHitDiceHedgedSoFarThisRound))
								weAreBeingHedged = true;
							// The checks run in order: hedged, then invulnerability potion, then
							// prismatic sphere. The attack happens only if all three let it
							// through and the monster is still present, since striking the sphere
							// can remove it.
							if (weAreBeingHedged)
								Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " tries to hit you, but is kept at bay.");
							else if (PotionOfInvulnerabilityBonus > 0 && monst.PlusForDeterminingWhatKindsOfCreaturesItCanHit < 1)
							{	Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " tries to hit you, but your potion of");
								Console.WriteLine("invulnerability makes that impossible.");
							}
							else if (!MonsterStrikesThroughPrismaticSphere(monst)) return false;
							else if (monsters.Contains(monst))
							{	if (!monst.PerformAttackRoutine(round, ref attacksMadeVsShieldThisRound, runningAway)) return false;
								// The second hasted attack follows the same rule as the one
								// against monster targets.
								if (monst.roundsHasted > 0) if (!monst.PerformAttackRoutine(round, ref attacksMadeVsShieldThisRound, runningAway)) return false;
							}
						}
					}
				}
			}
			// A new snapshot is taken because monsters may have died during the attack loop.
			livingMonsters = new List<Monster>(monsters);
			foreach (Monster monst in livingMonsters)
			{	List<Monster.DelayedPoison> appliedPoisons = new List<Monster.DelayedPoison>();
				// Each delayed poison counts down once per round and deals its damage on the round
				// it reaches exactly zero.
				foreach (Monster.DelayedPoison d in monst.delayedPoisons)
				{	d.delayRemaining--;
					if (d.delayRemaining == 0)
					{	appliedPoisons.Add(d);
						Console.WriteLine("The poison on " + MonsterFullNameWithOrdinal(monst, false) + " takes effect!");
						if (!monst.TakeDamage(d.damage, DamageType.Normal, 1, null, 10, null, null))
							return false;
						// If the poison killed the monster, its remaining poisons are abandoned
						// and the list is left unchanged.
						if (!monsters.Contains(monst)) break;
					}
				}
				// Applied poisons are removed after the loop because delayedPoisons cannot be
				// changed while it is being enumerated.
				if (monsters.Contains(monst))
				{	foreach (Monster.DelayedPoison d in appliedPoisons)
						monst.delayedPoisons.Remove(d);

					// Ongoing spell damage hits only monsters not friendly to the player, and none
					// of it applies inside an anti-magic field.
					if (monst.playerCharacterFriendlyRoundsRemaining <= 0 && !antiMagicFieldActive)
					{	foreach (LastingEffect l in lastingEffects)
						{	if (!monsters.Contains(monst)) break;

							// Insect plague deals 1 point to each hostile monster every round,
							// except the two names matched below, which only get a message.
							if (l.name == "insect plague") 
							{	if (monst.Name == "gray ooze")
									Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " is immune to spells, including your insect plague.");
								else if (monst.Name == "rakshasa")
									Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " is immune to spells below 8th level, like insect plague.");
								else
								{	Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " gets bitten by tiny insects...");
									if (!monst.TakeDamage(1, DamageType.Normal, 1, null, 10, null, null)) return false;
								}
							}
							else if (l.name == "Melf's acid arrow")
							{	// The l.target == monst check is so we don't damage other monsters.
								if (l.target == monst)
								{	Console.WriteLine("Your acid arrow continues to eat away at " + MonsterFullNameWithOrdinal(monst, false) + ".");
									// d4x2 rolls 2d4, so the acid does 2 to 8 damage per round
									// according to the tables below, and it is credited to the
									// spell.
									if (!monst.TakeDamage(DieRoll(DieType.d4x2), DamageType.Acid, 2, null, 10, l.spell, null)) return false;
								}
							}
						}
					}
				}
			}

			// If every monster left is friendly to the player, the encounter ends by clearing the
			// list.
			if (monsters.Count > 0)
			{	bool anyNotSpare = false;
				foreach (Monster m in monsters)
				{	if (m.playerCharacterFriendlyRoundsRemaining <= 0)
					{	anyNotSpare = true;
						break;
					}
				}
				if (!anyNotSpare)
				{	Console.WriteLine("All clear.  All the remaining friendly monsters bow graciously, and leave.");
					monsters.Clear();
				}
			}

			// We've waited until after applying attacks to now count down the time left in which monsters are Pc-friendly.  We're pretty lenient about whether they're
			//   friendly at the time an attack gets made.
			livingMonsters = new List<Monster>(monsters);
			// Removing from monsters is possible here because the loop runs over a copy.
			foreach (Monster monst in livingMonsters)
			{	if (monst.playerCharacterFriendlyRoundsRemaining > 0)
				{	monst.playerCharacterFriendlyRoundsRemaining--;
					if (monst.playerCharacterFriendlyRoundsRemaining == 0) 
					{	Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " wanders away.  Or disintegrates.");
						Console.WriteLine("Or goes back to its home plane.  Or something.  Anyway, it's gone.");
						monsters.Remove(monst);
					}
				}
			}

			// No monster is removed in this loop, so it runs over monsters itself; the adjustments
			// list is copied because expired entries are removed while looping.
			foreach (Monster monst in monsters)
			{	foreach (Monster.TemporaryAdjustment tempAdj in new List<Monster.TemporaryAdjustment>(monst.temporaryAdjustments))
				{	tempAdj.roundsRemaining--;
					// Uses <= 0, so an adjustment that starts at 0 or less expires on the first
					// tick.
					if (tempAdj.roundsRemaining <= 0)
					{	Console.WriteLine("The " + tempAdj.name + " on " + MonsterFullNameWithOrdinal(monst, false) + " wears off.");
						monst.temporaryAdjustments.Remove(tempAdj);
					}
				}

				// Dolor grows worse each round and then ends. -1 becomes -2 (nervous doubts), -2
				// becomes -3 (dolor), and -3 becomes -4, which falls to default and resets to 0. A
				// monster that starts at -1 therefore carries the penalty for three ticks.
				if (monst.dolorPenalty < 0) 
				{	Console.Write(MonsterFullNameWithOrdinal(monst, true) + "'s ");
					monst.dolorPenalty--;
					switch (monst.dolorPenalty)
					{	case (-3):
							Console.WriteLine("nervous doubts give way to dolor.");
							break;
						case (-2):
							Console.WriteLine("unease gives way to nervous doubts.");
							break;
						default:
							Console.WriteLine("dolor wears off.");
							monst.dolorPenalty = 0;
							break;
					}
				}
			}

			// The player's own timers count down after all monsters have acted.
			if (roundsIncapacitated > 0)
			{	roundsIncapacitated--;
				if (roundsIncapacitated == 0)
					Console.WriteLine("You finally snap out of it.");
			}
			
			if (pseudoweaponRoundsRemaining > 0)
			{	pseudoweaponRoundsRemaining--;
				// The weapon disappears only when the counter reaches zero and a weapon object
				// exists.
				if (pseudoweaponRoundsRemaining == 0 && pseudoweapon != null) 
				{	Console.WriteLine("Your " + pseudoweapon.Name + " evaporates.");
					pseudoweapon = null;
				}
			}

			// The round's result is whatever the long-term spell tick returns.
			return TickDownLongTermSpellsByOneRound();
		}

		// A missile isn't necessarily even that--a manual catapult qualifies.
		public int AC(bool missile = false, bool mechanicallyPropelled = false)
		{	int monkAC = 10;
			// Lower AC is better. Three candidates are built — the monk table, a base of 10
			// improved by the shield spell, and armor/bracers/shield — and the lowest one wins
			// before the flat bonuses are subtracted. Dexterity applies only if some usable class
			// is not a monk.
			bool canBeDexed = false;

			// Could be monk cum paladin.
			foreach (CharClassInfo c in classes)
			{	if (c.abilitiesUsableThisGame)
				{	switch (c.char_class)
					{	// Does not support any ultra-high numbers of levels.
						case (CharClass.Monk):
							// Keeps the lowest value found, so with more than one monk entry the
							// best one counts. Any level not listed, including every level above
							// 16, gets -3; for example, level 7 gives 5.
							switch (c.level)
							{	case (1):
									if (monkAC > 10)
										monkAC = 10;
									break;
								case (2):
									if (monkAC > 9)
										monkAC = 9;
									break;
								case (3):
									if (monkAC > 8)
										monkAC = 8;
									break;
								case (4): case (5):
									if (monkAC > 7)
										monkAC = 7;
									break;
								case (6):
									if (monkAC > 6)
										monkAC = 6;
									break;
								case (7):
									if (monkAC > 5)
										monkAC = 5;
									break;
								case (8):
									if (monkAC > 4)
										monkAC = 4;
									break;
								case (9): case (10):
									if (monkAC > 3)
										monkAC = 3;
									break;
								case (11):
									if (monkAC > 2)
										monkAC = 2;
									break;
								case (12):
									if (monkAC > 1)
										monkAC = 1;
									break;
								case (13):
									if (monkAC > 0)
										monkAC = 0;
									break;
								case (14): case (15):
									if (monkAC > -1)
										monkAC = -1;
									break;
								case (16):
									if (monkAC > -2)
										monkAC = -2;
									break;
								default:
									if (monkAC > -3)
										monkAC = -3;
									break;
							}
							break;
						default:
							// Any usable non-monk class allows the dexterity adjustment to be
							// added to the non-monk candidates.
							canBeDexed = true;
							break;
					}
				}
			}

			// The shield spell sets this to 4 against melee, 2 against hand-thrown missiles and 3
			// against mechanically propelled ones. The first shield effect found decides it, and
			// none of it applies under anti-magic.
			int zeroEffectShield = 10;
			if (!antiMagicFieldActive)
			{	foreach (LastingEffect l in lastingEffects)
				{	if (l.name == "shield")
					{	if (missile)
						{	if (mechanicallyPropelled) zeroEffectShield = 3;
							else zeroEffectShield = 2;
						}
						else zeroEffectShield = 4;
						break;
					}
				}
			}
			if (canBeDexed) zeroEffectShield += AC_adjustmentForDexterity;
			// Now we figure how much worse it is using armor, shield, and bracers of defense.
			int armorAndShieldAC = 10;

			if (!antiMagicFieldActive)
			{	armorAndShieldAC = BracersOfDefenseAC;
				if (armorAndShieldAC > 3)
				{	foreach (LastingEffect l in lastingEffects)
					{	if (l.name == "phantom armor")
						{	armorAndShieldAC = 3;
							break;
						}
					}
				}
			}
			// Worn armor counts only when its AC is lower than what the bracers or phantom armor
			// gave; it does not stack with them.
			if (armor != null && armor.AC < armorAndShieldAC)
				armorAndShieldAC = armor.AC;
			// The robe caps the value at 5 only when nothing better has been found.
			if (armorAndShieldAC > 5 && !antiMagicFieldActive && IsWearingARobeOfTheArchmagi)
				armorAndShieldAC = 5;

			// A worn shield always takes off 1, and its magical plus counts only outside an
			// anti-magic field.
			if (shieldWorn != null)
			{	armorAndShieldAC--;
				if (!antiMagicFieldActive) armorAndShieldAC -= shieldWorn.Plus;
			}
			if (canBeDexed) armorAndShieldAC += AC_adjustmentForDexterity;

			// These bonuses are subtracted from whichever candidate wins. The defender bonus is
			// left out against missiles and under anti-magic, and Tenser's transformation adds 4.
			int nonStackingBonuses = CloakOfProtectionBonus + 
					RingOfProtectionACBonus + 
					BootsOfSpeedACBonus + 
					PotionOfInvulnerabilityBonus + 
					(UnderTensersTransformation ? 4 : 0) + 
					((antiMagicFieldActive || missile) ? 0 : defenderACBonus);
			// Example: a level 7 monk with no other class, no shield spell, no armor and bracers
			// of 10 has candidates 10, 10 and 5, so the monk's 5 minus the bonuses is returned.
			if (armorAndShieldAC < zeroEffectShield && armorAndShieldAC < monkAC)
				return armorAndShieldAC - nonStackingBonuses;
			else if (zeroEffectShield < monkAC)
				return zeroEffectShield - nonStackingBonuses;
			else
				return monkAC - nonStackingBonuses;
		}

		/// <summary>
		/// Each usable class gives its own total, starting from the strength adjustment for every
		/// class except the monk, and only the best total is kept; totals are not added together.
		/// Then bonuses from Tenser's transformation, the potion and the weapon are added on top.
		/// </summary>
		public int DmgBonus(Weapon w, Monster target)
		{	int bestBonus = 0;
			// For now, only count highest level.
			foreach (CharClassInfo c in Instance.classes)
			{	if (c.abilitiesUsableThisGame) 
				{	int worstCase = 0;
					if (c.char_class != CharClass.Monk)
						worstCase = DamageAdjustmentFromStrength;
					switch (c.char_class)
					{	case (CharClass.Paladin): case (CharClass.Cavalier):
							if (w != null && w.Lance) worstCase++;
							break;
						case (CharClass.Fighter): case (CharClass.Ranger): case (CharClass.ExRanger):
							// Specialization is matched by weapon name, giving +2, or +3 when
							// double specialized.
							if (w != null && c.fighterWeaponSpecialization == w.Name) 
							{	if (c.doubleSpecialized) worstCase += 3;
								else worstCase += 2;
							}
							// Against a monster of giant class, a ranger (but not an ex-ranger)
							// adds its full level.
							if (c.char_class == CharClass.Ranger && target != null && target.IsGiantClass)
								worstCase += c.level;
							break;
						case (CharClass.Monk):
							// Monks gain half their level rounded up, but only with a weapon:
							// level 5 gives (int)3.0 = 3, and level 4 gives (int)2.5 = 2.
							if (w != null) worstCase += (int)(c.level / 2.0 + 0.5);
							break;
						default:
							// Thief, Wizard.
							break;
					}
					if (bestBonus < worstCase)
						bestBonus = worstCase;
				}
			}

			// Tenser's
			if (UnderTensersTransformation) bestBonus += 2;
			// Potion of giant strength
			bestBonus += PotionOfGiantStrengthDamageBonus;

			if (w != null && !Instance.antiMagicFieldActive)
			{	if (w == Instance.wielded) bestBonus += w.PlusVs(target) - Instance.defenderACBonus;
				else bestBonus += w.PlusVs(target);
				// A holy weapon adds 10 only for an active paladin against a chaotic evil target;
				// thunderbolts add 6 only when both the ogre-power gauntlets and the
				// giant-strength girdle are worn.
				if (w.UnusualPower == Weapon.SpecialPower.Holy && Instance.ActiveClassesInclude(CharClass.Paladin) 
						&& target != null && target.Align == Alignment.ChaoticEvil) bestBonus += 10;
				else if (w.UnusualPower == Weapon.SpecialPower.Thunderbolts && Instance.IsWearingGauntletsOfOgrePower && Instance.IsWearingAGirdleOfGiantStrength)
					bestBonus += 6;
			}

			return bestBonus;
		}

		/// <summary>
		/// Names follow a pattern: dN is one die, dNxK is K dice, _M adds M, and d6d4_1 is one d6
		/// plus one d4 plus 1, so two dice. d1 and d1_1 count as one die, and any value not listed,
		/// meaning no roll, gives 0.
		/// </summary>
		public static int DieRollNumberOfDice(DieType d)
		{	switch(d)
			{	case (DieType.d1): case (DieType.d2): case (DieType.d3): case (DieType.d4): case (DieType.d6): case (DieType.d8): case (DieType.d10): case (DieType.d12): 
				case (DieType.d20): case (DieType.d1_1): case (DieType.d4_1): case (DieType.d4_2): case (DieType.d4_3): case (DieType.d4_4): 
				case (DieType.d6_1): case (DieType.d6_2): case (DieType.d6_3): case (DieType.d6_4): case (DieType.d6_6): 
				case (DieType.d8_1): case (DieType.d8_8): case (DieType.d10_2): case (DieType.d10_3): case (DieType.d10_5): 
				case (DieType.d12_1): case (DieType.d12_3): 
					return 1;
				case (DieType.d6d4_1): 
				case (DieType.d4x2_minus_1): case (DieType.d4x2): case (DieType.d4x2_1): case (DieType.d4x2_2): 
				case (DieType.d6x2): case (DieType.d6x2_1): case (DieType.d6x2_2): case (DieType.d6x2_3): case (DieType.d6x2_4): 
				case (DieType.d10x2): case (DieType.d12x2): case (DieType.d8x2): case (DieType.d5x2): 
					return 2;
				case (DieType.d4x3_1): 
				case (DieType.d10x3): case (DieType.d8x3): case (DieType.d6x3): case (DieType.d4x3):
					return 3;
				case(DieType.d4x4_1): 
				case(DieType.d10x4): case(DieType.d12x4): case(DieType.d8x4): case(DieType.d6x4): case(DieType.d4x4):
					return 4;
				case(DieType.d8x5): case(DieType.d6x5): case(DieType.d4x5):
					return 5;
				case (DieType.d8x6): case (DieType.d3x6): case (DieType.d6x6): case (DieType.d4x6):
					return 6;
				case (DieType.d6x7):
					return 7;
				case (DieType.d8x8): case (DieType.d6x8): case (DieType.d4x8):
					return 8;
				case (DieType.d6x9):
					return 9;
				case (DieType.d8x10): case (DieType.d6x10): case (DieType.d4x10):
					return 10;
				case(DieType.d6x12):
					return 12;
				case (DieType.d4x20): case (DieType.d6x20):
					return 20;
				case (DieType.d4x30):
					return 30;
				case (DieType.d4x40):
					return 40;
				default:
					return 0; // No dice to roll
			}
		}

		/// <summary>
		/// The minimum is one per die plus any constant. For example, d4x2_minus_1 gives 2 - 1 = 1,
		/// d6d4_1 gives 1 + 1 + 1 = 3, and d6_6 gives 7. Values not listed give 0.
		/// </summary>
		public static int DieRollLowEnd(DieType d)
		{	switch(d)
			{	
				case(DieType.d1):
				case(DieType.d2):
				case(DieType.d3):
				case(DieType.d4):
				case(DieType.d6):
				case(DieType.d8):
				case(DieType.d10):
				case(DieType.d12):
				case(DieType.d20):
				case(DieType.d4x2_minus_1):
					return 1;
				case(DieType.d1_1):
				case(DieType.d4_1):
				case(DieType.d6_1):
				case(DieType.d8_1):
				case(DieType.d12_1):
				case(DieType.d4x2):
				case(DieType.d6x2):
				case(DieType.d10x2):
				case(DieType.d12x2):
				case(DieType.d8x2):
				case(DieType.d5x2):
					return 2;
				case(DieType.d4_2):
				case(DieType.d6_2):
				case(DieType.d10_2):
				case(DieType.d6d4_1):

				case(DieType.d4x2_1):
				case(DieType.d6x2_1):

				case(DieType.d10x3):
				case(DieType.d8x3):
				case(DieType.d6x3):
				case(DieType.d4x3):

					return 3;

				case(DieType.d4_3):
				case(DieType.d6_3):
				case(DieType.d10_3):
				case(DieType.d12_3):

				case(DieType.d4x2_2):
				case(DieType.d4x3_1):
				case(DieType.d6x2_2):

				case(DieType.d10x4):
				case(DieType.d12x4):
				case(DieType.d8x4):
				case(DieType.d6x4):
				case(DieType.d4x4):						
					return 4;

				case(DieType.d4_4):
				case(DieType.d6_4):
				case(DieType.d4x4_1):
				case(DieType.d6x2_3):

				case(DieType.d8x5):
				case(DieType.d6x5):
				case(DieType.d4x5):
					return 5;

				case(DieType.d10_5):
				case(DieType.d6x2_4):

				case(DieType.d8x6):
				case(DieType.d3x6):
				case(DieType.d6x6):
				case(DieType.d4x6):
					return 6;

				case(DieType.d6_6):

				case(DieType.d6x7):
					return 7;

				case(DieType.d8x8):
				case(DieType.d6x8):
				case(DieType.d4x8):
					return 8;

				case(DieType.d8_8):
					
				case(DieType.d6x9):
					return 9;
					
				case(DieType.d8x10):
				case(DieType.d6x10):
				case(DieType.d4x10):
					return 10;
				
				case(DieType.d6x12):
					return 12;

				case (DieType.d4x20):
				case (DieType.d6x20):
					return 20;

				case (DieType.d4x30):
					return 30;

				case (DieType.d4x40):
					return 40;

				default: // None
					return 0;
			}
		}

		/// <summary>
		/// The maximum is dice times sides plus any constant. For example, d6d4_1 gives 6 + 4 + 1 =
		/// 11, d4x2_minus_1 gives 8 - 1 = 7, and d4x30 gives 120. Values not listed give 0.
		/// </summary>
		public static int DieRollHighEnd(DieType d)
		{	switch(d)
			{	case(DieType.d1):
					return 1;
				case(DieType.d2):
				case(DieType.d1_1):
					return 2;
				case(DieType.d3):
					return 3;
				case(DieType.d4):
					return 4;
				case(DieType.d4_1):
					return 5;
				case(DieType.d6):
				case(DieType.d4_2):
					return 6;
				case(DieType.d4_3):
				case(DieType.d6_1):

				case(DieType.d4x2_minus_1):
					return 7;

				case(DieType.d8):
				case(DieType.d4_4):
				case(DieType.d6_2):

				case(DieType.d4x2):
				
					return 8;

				case(DieType.d6_3):
				case(DieType.d8_1):

				case(DieType.d4x2_1):

					return 9;
				
				case(DieType.d10):
				case(DieType.d6_4):

				case(DieType.d4x2_2):
				case(DieType.d5x2):

					return 10;

				case (DieType.d6d4_1):
		
					return 11;

				case( DieType.d12):
				case(DieType.d6_6):
				case(DieType.d10_2):

				case(DieType.d6x2):

				case(DieType.d4x3):
					return 12;
				
				case(DieType.d10_3):
				case(DieType.d12_1):

				case(DieType.d4x3_1):

				case(DieType.d6x2_1):
					return 13;
				
				case(DieType.d6x2_2):
					return 14;

				case(DieType.d10_5):
				case(DieType.d12_3):
				case(DieType.d6x2_3):

					return 15;

				case(DieType.d8_8):
				case(DieType.d6x2_4):
				
				case(DieType.d8x2):
				case (DieType.d4x4):
					return 16;

				case (DieType.d4x4_1):
					return 17;

				case(DieType.d3x6):
				case(DieType.d6x3):
					return 18;
				
				case(DieType.d20):

				case(DieType.d10x2):
				case (DieType.d4x5):
					return 20;
				
				case ( DieType.d12x2): 
				case(DieType.d8x3):
				case(DieType.d6x4):
				case (DieType.d4x6):
					return 24;
				
				case(DieType.d10x3):
				case(DieType.d6x5):
					return 30;

				case ( DieType.d8x4):
				case (DieType.d4x8):
					return 32;

				case(DieType.d6x6):
					return 36;

				case (DieType.d10x4):
				case(DieType.d8x5):
				case (DieType.d4x10):
					return 40;
				
				case(DieType.d6x7):
					return 42;

				case(DieType.d12x4):
				case(DieType.d8x6):
				case(DieType.d6x8):
					return 48;
					
				case(DieType.d6x9):
					return 54;
				
				case(DieType.d6x10):
					return 60;
					
				case(DieType.d8x8):
					return 64;

				case(DieType.d6x12):
					return 72;

				case(DieType.d6x20):
					return 120;
					
				case(DieType.d8x10):
				case (DieType.d4x20):
					return 80;

				case (DieType.d4x30):
					return 120;
				
				case(DieType.d4x40):
					return 160;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Returns the usual dice notation, such as "2d4+1". The fixed values d1 and d1_1 are shown
		/// as the plain numbers "1" and "2", and values not listed give "no dice", which matches
		/// the zeros returned by the three methods above.
		/// </summary>
		public static string DieRollName(DieType d)
		{	switch (d)
			{	case(DieType.d1):
					return "1";
				case(DieType.d2):
					return "1d2";
				case(DieType.d3):
					return "1d3";
				case(DieType.d4):
					return "1d4";
				case(DieType.d6):
					return "1d6";
				case(DieType.d8):
					return "1d8";
				case(DieType.d10):
					return "1d10";
				case(DieType.d12):
					return "1d12";
				case(DieType.d20):
					return "1d20";
				case(DieType.d1_1):
					return "2";
				case(DieType.d4_1):
					return "1d4+1";
				case(DieType.d4_2):
					return "1d4+2";
				case(DieType.d4_3):
					return "1d4+3";
				case(DieType.d4_4):
					return "1d4+4";
				case(DieType.d6_1):
					return "1d6+1";
				case(DieType.d6_2):
					return "1d6+2";
				case(DieType.d6_3):
					return "1d6+3";
				case(DieType.d6_4):
					return "1d6+4";
				case(DieType.d6_6):
					return "1d6+6";
				case(DieType.d10_2):
					return "1d10+2";
				case(DieType.d10_3):
					return "1d10+3";
				case(DieType.d10_5):
					return "1d10+5";
				case(DieType.d12_1):
					return "1d12+1";
				case(DieType.d12_3):
					return "1d12+3";
				case(DieType.d8_1):
					return "1d8+1";
				case(DieType.d8_8):
					return "1d8+8";

				case(DieType.d4x2_minus_1):
					return "2d4-1";
				case(DieType.d4x2):
					return "2d4";
				case(DieType.d4x2_1):
					return "2d4+1";
				case(DieType.d4x2_2):
					return "2d4+2";
				case(DieType.d6d4_1):
					return "1d6+1d4+1";
				case(DieType.d6x2):
					return "2d6";
				case(DieType.d6x2_1):
					return "2d6+1";
				case(DieType.d6x2_2):
					return "2d6+2";
				case(DieType.d6x2_3):
					return "2d6+3";
				case(DieType.d6x2_4):
					return "2d6+4";
				case(DieType.d8x2):
					return "2d8";
				case(DieType.d10x2):
					return "2d10";
				case(DieType.d12x2):
					return "2d12";

				case(DieType.d12x4):
					return "4d12";
				case(DieType.d4x3):
					return "3d4";
				case(DieType.d4x3_1):
					return "3d4+1";
				case(DieType.d4x4_1):
					return "4d4+1";
				
				case(DieType.d6x3):
					return "3d6";
				case(DieType.d8x3):
					return "3d8";
				case(DieType.d8x4):
					return "4d8";
				case(DieType.d8x5):
					return "5d8";
				case(DieType.d8x6):
					return "6d8";
				case(DieType.d8x8):
					return "8d8";
				case(DieType.d8x10):
					return "10d8";
				case(DieType.d10x3):
					return "3d10";
				case(DieType.d10x4):
					return "4d10";
				
				case(DieType.d4x4):
					return "4d4";
				case(DieType.d4x5):
					return "5d4";
				case(DieType.d4x6):
					return "6d4";
				case(DieType.d4x8):
					return "8d4";
				case(DieType.d4x10):
					return "10d4";
				case(DieType.d4x20):
					return "20d4";
				case(DieType.d4x30):
					return "30d4";
				case(DieType.d4x40):
					return "40d4";
				
				case(DieType.d3x6):
					return "6d3";
					
    			case(DieType.d5x2):
    				return "2d5";

				case(DieType.d6x4):
					return "4d6";
				case(DieType.d6x5):
					return "5d6";
				case(DieType.d6x6):
					return "6d6";
				case(DieType.d6x7):
					return "7d6";
				case(DieType.d6x8):
					return "8d6";
				case(DieType.d6x9):
					return "9d6";
				case(DieType.d6x10):
					return "10d6";
				case(DieType.d6x12):
					return "12d6";
				case(DieType.d6x20):
					return "20d6";
			
				default:
					return "no dice";
			
			}
		}


	}
}
