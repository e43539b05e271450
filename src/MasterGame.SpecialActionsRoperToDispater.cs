/*
 * Gives each monster kind its special move for a combat round, such as a fear stare, a gate, a
 * spit, a tightening grapple or a ray. Each player-facing method returns false when the effect
 * takes the player character out of the game (suffocated, charmed, petrified or killed by damage)
 * and true otherwise. It sets continueAttacks false when the monster has spent its round on the
 * special move. The VsMonster variants apply the same grapple effects to another monster and end
 * it through Vanquished instead of returning false. Per-monster state lives in stateVariable, used
 * either as a one-time flag flipped from 0 to 1 or as a count of latched rounds, while player-side
 * effects go into shared fields such as roundsIncapacitated, roundsSlowed, lastingEffects and
 * antiMagicFieldActive.
 */
using System;

namespace HUtMSiTaPOttNR {
	public partial class MasterGame {
		// =============================================================================================
		// =============================================================================================

		private bool Roper_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// Only a latched roper triggers a break-free attempt; success rests on
			// OpenUnlockedDoor returning true and clears the latch, while failure only prints. The
			// roper never gives up its own attacks here, so continueAttacks stays true and the
			// method always returns true.
			continueAttacks = true;

			if (monster.latchedOntoTarget)
			{
				Console.Write("You try to break free from its tentacle, ");
				if (OpenUnlockedDoor())
				{
					Console.WriteLine("and succeed.");
					monster.latchedOntoTarget = false;
				}
				else
				{
					Console.WriteLine("but fail.");
					Console.WriteLine("The roper draws you ten feet closer!");
				}
			}

			return true;
		}

		private void Roper_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
		{
			// Same break-free attempt for a monster held by the roper: a d6 roll of 1 or 2 frees
			// it, so one try in three succeeds.
			continueAttacks = true;

			if (monster.latchedOntoTarget)
			{
				Console.WriteLine(
					MonsterFullNameWithOrdinal(target, true)
						+ " tries to break free from the "
						+ monster.FullName
						+ "'s tentacle,");
				if (DieRoll(DieType.d6) <= 2)
				{
					Console.WriteLine("and succeeds.");
					monster.latchedOntoTarget = false;
				}
				else
				{
					Console.WriteLine("but fails.  The roper draws it ten feet closer.");
				}
			}
		}

		// =============================================================================================

		private bool ShamblingMound_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			continueAttacks = true;

			if (monster.latchedOntoTarget)
			{
				// Counts latched rounds; the count drives the suffocation odds below.
				monster.stateVariable++;

				// The check starts only on the second latched round, and rnd.Next(1, 8 - n) == 1
				// hits with chance 1 in (7 - n). That gives 1 in 5 at n = 2, 1 in 4 at 3 and 1 in
				// 2 at 5, and the hit is certain at 6 because rnd.Next(1, 2) can only give 1. The
				// && short-circuit keeps rnd.Next from being called on the first latched round.
				if (monster.stateVariable >= 2 && rnd.Next(1, 8 - monster.stateVariable) == 1)
				{
					Console.WriteLine("The shambler's slime suffocates you completely!");
					// Returning false tells the caller the player character did not survive.
					return false;
				}
				else
				{
					Console.WriteLine("The shambler's slime is suffocating you!");
				}
			}

			// A negative count is raised to 0, so later increments count up from zero.
			if (monster.stateVariable < 0)
			{
				monster.stateVariable = 0;
			}

			return true;
		}

		private void ShamblingMound_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
		{
			continueAttacks = true;

			if (monster.latchedOntoTarget)
			{
				// Same counter and odds as the player version: at stateVariable 2 the target dies
				// with chance 1 in 5, and at 6 it dies for sure.
				monster.stateVariable++;

				if (monster.stateVariable >= 2 && rnd.Next(1, 8 - monster.stateVariable) == 1)
				{
					Console.WriteLine(
						"The shambler's slime suffocates "
						+ MonsterFullNameWithOrdinal(target, false)
						+ " completely!");
					// The target is ended through Vanquished; the mound's own latch and counter
					// are left as they are.
					target.Vanquished();
				}
				else
				{
					Console.WriteLine(
						"The shambler's slime is suffocating "
						+ MonsterFullNameWithOrdinal(target, false)
						+ "!");
				}
			}

			if (monster.stateVariable < 0)
			{
				monster.stateVariable = 0;
			}
		}

		// =============================================================================================

		private bool Shedu_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool GiantSlug_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The spit happens only on the first call, since stateVariable is flipped to 1 and not
			// reset here; on that round the slug's ordinary attacks are skipped.
			if (monster.stateVariable == 0)
			{
				continueAttacks = false;
				monster.stateVariable = 1;
				Console.WriteLine("The slimy gastropod spits acid at you!");

				// rnd.Next(1, 11) gives 1 to 10, so only a roll of 1 hits: one spit in ten lands.
				if (rnd.Next(1, 11) != 1)
				{
					Console.WriteLine("... which misses, dissolving a hefty crater out of the wall behind you.");
				}
				else
				{
					Console.WriteLine("The acid hits!");
					// 4d8 acid damage, halved on a saved breath-weapon throw with integer
					// division, so 19 becomes 9.
					int damage = DieRoll(DieType.d8x4);

					if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Acid))
					{
						Console.WriteLine("Fortunately, you made your saving throw and only take half damage.");
						damage /= 2;
					}

					// A false result from PlayerTakeDamage means the damage finished the player
					// character, and that result is passed straight up.
					if (!PlayerTakeDamage(damage, 4, DamageType.Acid, false))
					{
						return false;
					}
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Trapper_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The trapper spends every latched round crushing instead of attacking, and
			// stateVariable counts those rounds.
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;

				monster.stateVariable++;

				// The player character lasts five latched rounds; on the sixth the count reaches 6
				// and the method returns false.
				if (monster.stateVariable >= 6)
				{
					Console.WriteLine("You pass out from lack of oxygen....");
					return false;
				}
				else
				{
					Console.WriteLine("The trapper is crushing and suffocating you!");
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		private void Trapper_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
		{
			// Monster-target version of the trapper squeeze with the same six-round count; when
			// the count reaches 6 the target is vanquished.
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;

				monster.stateVariable++;

				if (monster.stateVariable >= 6)
				{
					Console.WriteLine(
						MonsterFullNameWithOrdinal(target, true)
						+ " passes out from lack of oxygen.");
					target.Vanquished();
				}
				else
				{
					Console.WriteLine(
						"The trapper is crushing and suffocating "
						+ MonsterFullNameWithOrdinal(target, false)
						+ "!");
				}
			}
			else
			{
				continueAttacks = true;
			}
		}

		// =============================================================================================

		private bool UmberHulk_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			continueAttacks = true;

			// The gaze is tried once per umber hulk: stateVariable goes to 1 before the save, so a
			// successful save also uses it up.
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;

				if (!SaveVsMagic(monster, true, false, 0, DamageType.Normal))
				{
					Console.WriteLine("You stare sqarely into its four eyes!");

					// A failed save sets roundsIncapacitated to a 3d4 roll, replacing any value
					// already there.
					roundsIncapacitated = DieRoll(DieType.d4x3);

					Console.WriteLine("You are confused for " + roundsIncapacitated + " rounds!");
				}
			}

			return true;
		}

		// =============================================================================================

		private bool WillOWisp_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Xorn_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The xorn flees only when hurt below a third of its maximum, computed with integer
			// division, and then only one time in four. For MaxHP 40 the limit is 13, so at 12 hit
			// points it may flee and at 13 it cannot.
			if (monster.HitPoints < (monster.MaxHP / 3) && rnd.Next(1, 5) == 1)
			{
				continueAttacks = false;

				Console.WriteLine("The xorn phases through the floor to escape.");

				// The player can cast phase door that round on the monster to stop it from escaping.

				foreach (Spell spell in spells)
				{
					// Spells are matched by delegate equality against Cast_PhaseDoor. Delegates
					// compare equal when they share the same target and method.
					if (spell.CastDelegate == new Spell.Cast(Cast_PhaseDoor))
					{
						// That's phase door.

						Console.Write(
							"Would you like to cast that phase door spell on it now");
						// Only the first phase door spell in the list is offered; the break below
						// skips any other copies whether or not the player says yes.
						if (Program.YesNo())
						{
							// If he does, then the xorn stays put, and doesn't flee.

							spells.Remove(spell);
							// A yes moves the spell from the known list to the cast list, and the
							// xorn is vanquished instead of escaping. The method returns right
							// after the removal, so the loop never steps on over the changed
							// collection.
							castSpells.Add(spell);

							monster.Vanquished();

							return true;
						}

						break;
					}
				}

				// Without phase door the xorn is simply taken out of monsters, leaving the fight
				// without being vanquished.
				monsters.Remove(monster);

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Nalfeshnee_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// A special move comes one round in three; otherwise the nalfeshnee attacks normally.
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = false;

				int whichOne = rnd.Next(1, 4); // 3

				switch (whichOne)
				{
					case 1:
						Console.WriteLine("The nalfeshnee tries to cause fear on you!");
						// Fear is tried only when the player character's magic resistance fails to
						// stop it.
						if (OvercamePlayerCharacterMagicResistance(monster, true))
						{
							MonsterAttemptsToFear(monster, SaveType.Wands, false);
						}
						break;
					case 2:
						// rnd.Next(1, 11) over 6 means 7 to 10, so the gate fails four times in
						// ten and works six times in ten.
						if (rnd.Next(1, 11) > 6)
						{
							Console.WriteLine("The nalfeshnee tries to gate in another demon, but fails.");
						}
						else
						{
							string monsterName = string.Empty;

							// Each of the four demons is equally likely, one chance in four.
							whichOne = rnd.Next(1, 5); // 4

							switch (whichOne)
							{
								case 1:
									monsterName = "vrock";
									break;
								case 2:
									monsterName = "hezrou";
									break;
								case 3:
									monsterName = "glabrezu";
									break;
								case 4:
									monsterName = "nalfeshnee";
									break;
							}

							Console.WriteLine("The nalfeshnee gates in a " + monsterName + "!");

							Program.PlayAudioFile("IndependenceDay.mid", true);

							// If the catalog has no entry by that name, nothing joins the fight,
							// even though the gate message has already been shown.
							MonsterCatalogEntry mce2 = FindMonsterTypeByName(monsterName);

							if (mce2 != null)
							{
								AddMonsterWhileInCombat(new Monster(mce2, true));
							}
						}
						break;
					case 3:
						// The levitation is only a message with no game effect here, but the round
						// is still spent.
						Console.WriteLine("The " + monster.FullName + " levitates!");
						break;
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Marilith_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// One round in three the marilith uses a power instead of attacking; each of the three
			// powers is equally likely.
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = false;

				int whichOne = rnd.Next(1, 4); // 3

				switch (whichOne)
				{
					case 1:
						Console.WriteLine("She attempts to charm you!");
						// Both checks must pass; because of &&, the charm is not rolled at all
						// when magic resistance holds.
						if (OvercamePlayerCharacterMagicResistance(monster, true)
							&& MonsterAttemptsToCharm(monster))
						{
							Console.WriteLine("She succeeds!  You are now her slave.  Or her next meal.");
							// A charmed player character is out of the game, so false is returned.
							return false;
						}
						break;
					case 2:
						// Rolls of 6 to 10 fail, so half of the marilith's gates work.
						if (rnd.Next(1, 11) > 5)
						{
							Console.WriteLine("The marilith tries to gate in another demon, but fails.");
						}
						else
						{
							string monsterName = string.Empty;

							// A percentile roll picks the demon: 1–30 vrock (30%), 31–55 hezrou
							// (25%), 56–70 glabrezu (15%), 71–85 nalfeshnee (15%), 86–95 balor
							// (10%) and 96–97 juiblex (2%). The last three rolls give one percent
							// each: 98 yeenoghu, 99 demogorgon and 100 orcus.
							int whichOneEx = rnd.Next(1, 101);
							if (whichOneEx <= 30)
							{
								monsterName = "vrock";
							}
							else if (whichOneEx <= 55)
							{
								monsterName = "hezrou";
							}
							else if (whichOneEx <= 70)
							{
								monsterName = "glabrezu";
							}
							else if (whichOneEx <= 85)
							{
								monsterName = "nalfeshnee";
							}
							else if (whichOneEx <= 95)
							{
								monsterName = "balor";
							}
							else if (whichOneEx <= 97)
							{
								monsterName = "juiblex";
							}
							else if (whichOneEx <= 98)
							{
								monsterName = "yeenoghu";
							}
							else if (whichOneEx <= 99)
							{
								monsterName = "demogorgon";
							}
							else
							{
								monsterName = "orcus";
							}

							Console.WriteLine("The marilith gates in a " + monsterName + "!");

							Program.PlayAudioFile("IndependenceDay.mid", true);

							MonsterCatalogEntry mce2 = FindMonsterTypeByName(monsterName);

							if (mce2 != null)
							{
								AddMonsterWhileInCombat(new Monster(mce2, true));
							}
						}
						break;
					case 3:
						Console.WriteLine("The " + monster.FullName + " levitates!");
						break;
				}

				continueAttacks = false;

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Balor_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// One round in three the balor picks one of four equally likely powers and skips its
			// attacks.
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = false;

				int whichOne = rnd.Next(1, 5);

				switch (whichOne)
				{
					case 1:
						Console.WriteLine("The balor tries to cause fear on you!");
						if (OvercamePlayerCharacterMagicResistance(monster, true))
						{
							MonsterAttemptsToFear(monster, SaveType.Wands, false);
						}
						break;
					case 2:
						Console.WriteLine("Oh no!  The balor makes a suggestion!");
						if (OvercamePlayerCharacterMagicResistance(monster, true))
						{
							if (MonsterAttemptsToSuggest(monster))
							{
								Console.WriteLine("He suggests that you gaze in awe at his sexy bat wings.");
								// A successful suggestion holds the player character for 2 rounds
								// through roundsIncapacitated.
								roundsIncapacitated = 2;
							}
						}
						break;
					case 3:
						Console.WriteLine("The balor unleashes a psionic blast on you!  Bvvvvv!");
						// The psionic blast's own result decides whether the player character
						// survives.
						return PsionicBlast(monster);
					case 4:
						// Rolls of 8 to 10 fail, so the balor's gate works seven times in ten.
						if (rnd.Next(1, 11) > 7)
						{
							Console.WriteLine("The balor tries to gate in another demon, but fails.");
						}
						else
						{
							string monsterName = string.Empty;

							// Results 1 to 4 bring a glabrezu and 5 brings a balor, so four
							// working gates in five bring a glabrezu.
							whichOne = rnd.Next(1, 6);

							switch (whichOne)
							{
								case 1:
								case 2:
								case 3:
								case 4:
									monsterName = "glabrezu";
									break;
								case 5:
									monsterName = "balor";
									break;
							}

							Console.WriteLine("The balor gates in a " + monsterName + "!");

							Program.PlayAudioFile("IndependenceDay.mid", true);

							MonsterCatalogEntry mce2 = FindMonsterTypeByName(monsterName);

							if (mce2 != null)
							{
								AddMonsterWhileInCombat(new Monster(mce2, true));
							}
						}
						break;
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool IceDevil_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The ice devil regains one hit point each round and never goes above MaxHP.
			if (monster.HitPoints < monster.MaxHP)
			{
				monster.HitPoints++;
			}

			// One round in three the devil picks between the ice storm and the gate.
			// continueAttacks starts true, so a case that does nothing still lets the devil
			// attack.
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = true;

				int whichOne = rnd.Next(1, 3);

				switch (whichOne)
				{
					case 1:
						// The ice storm is available once; if it is already used, this case leaves
						// continueAttacks true and the devil attacks as usual.
						if (monster.stateVariable == 0)
						{
							continueAttacks = false;

							monster.stateVariable = 1;

							Console.WriteLine("The ice devil creates an ice storm, pounding you with hailstones!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// 3d10 damage. When magic resistance holds, the round is still
								// spent and the method returns with continueAttacks false.
								if (!PlayerTakeDamage(DieRoll(DieType.d10x3), 3, DamageType.Normal, false))
								{
									return false;
								}
							}
							else
							{
								return true;
							}
						}
						break;
					case 2:
						continueAttacks = false;

						// Rolls of 7 to 10 fail, so the gate works six times in ten.
						if (rnd.Next(1, 11) > 6)
						{
							Console.WriteLine("The ice devil tries to gate in another devil, but fails.");
						}
						else
						{
							// rnd.Next(1, 10) gives 1 to 9, so seven working gates in nine bring
							// two bone devils and two in nine bring another ice devil.
							if (rnd.Next(1, 10) <= 7)
							{
								Console.WriteLine("The ice devil gates in two bone devils!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2 = FindMonsterTypeByName("bone devil");

								if (mce2 != null)
								{
									AddMonsterWhileInCombat(new Monster(mce2, true));
									AddMonsterWhileInCombat(new Monster(mce2, true));
								}
							}
							else
							{
								Console.WriteLine("The ice devil gates in another ice devil!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2 = FindMonsterTypeByName("ice devil");

								if (mce2 != null)
								{
									AddMonsterWhileInCombat(new Monster(mce2, true));
								}
							}
						}

						break;
				}

				// Only a case that spent the round returns here; otherwise control falls to the
				// ordinary-attack exit below.
				if (!continueAttacks)
				{
					return true;
				}
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Ghost_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The magic jar is attempted once, on the ghost's first call, and on that round the
			// ghost does not attack.
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;
				continueAttacks = false;
				Console.WriteLine("The ghost attempts to magic jar you!");

				if (OvercamePlayerCharacterMagicResistance(monster, true))
				{
					// A paladin is never jarred here.
					if (ActiveClassesInclude(CharClass.Paladin))
					{
						Console.WriteLine("Good thing magic jar can't penetrate a protection from evil!");
					}
					else
					{
						// For a cavalier, rnd.Next(1, 101) < 90 holds on 1 through 89, and then
						// the power is shrugged off. Otherwise the save against magic decides, and
						// failing it takes the player character out of the game.
						if ((ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
							&& rnd.Next(1, 101) < 90)
						{
							Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
						}
						else
						{
							if (SaveVsMagic(monster, false, false, 0, DamageType.Normal))
							{
								Console.WriteLine("Good thing you made your saving throw!");
							}
							else
							{
								Console.WriteLine("YOINK!  You are now stuck in a magic jar for all eternity!");
								return false;
							}
						}
					}
				}
				else
				{
					// If magic resistance stops the jar, the ghost's fear is not tried either.
					return true;
				}

				bool thereCouldBeFear = true;

				// A mind blank effect rules out the fear only while no anti-magic field is up;
				// under the field, the lasting effect is ignored.
				if (!antiMagicFieldActive)
				{
					foreach (LastingEffect effect in lastingEffects)
					{
						if (effect.name == "mind blank")
						{
							thereCouldBeFear = false;
							break;
						}
					}
				}

				// Cavaliers and paladins are immune. Anyone else gets a save against magic with
				// PlayerCharacterFearSaveBonus added, and only a failed save brings on the fear.
				if (thereCouldBeFear
					&& !ActiveClassesInclude(CharClass.Cavalier)
					&& !ActiveClassesInclude(CharClass.Paladin)
					&& !SaveVsMagic(monster, false, false, this.PlayerCharacterFearSaveBonus, DamageType.Normal))
				{
					Console.WriteLine("The sight of the ghost makes you age 10 years and flee in panic!");
					Console.WriteLine("Your legs windmill around humorously to the sound of bongo drums.");
					Console.WriteLine("Perhaps you left a Scooby snack back in the previous room.");
					// The flight itself is left to whatever reads forcedRoomChange; the method
					// still returns true.
					forcedRoomChange = -1;
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool CloudGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// One rock is thrown on the giant's first call, replacing its attacks for that round.
			if (monster.stateVariable == 0)
			{
				continueAttacks = false;

				monster.stateVariable = 1;

				Console.WriteLine("The giant throws a rock at you!");

				// A 2d12 rock through MonsterAttackWithMissile; a false result, meaning the player
				// character is finished, is passed straight up.
				if (!MonsterAttackWithMissile(monster, 0, true, DieType.d12x2, 1, "rock"))
				{
					return false;
				}

				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool ClayGolem_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The haste is tried only while stateVariable is still 0, and then on a 1-in-2 roll. A
			// failed roll leaves the chance open for a later round.
			if (monster.stateVariable == 0
				&& rnd.Next(1, 3) == 1)
			{
				monster.stateVariable = 1;

				Console.WriteLine("The clay golem hastes itself!");

				// Haste and slow cancel: a slowed golem just loses its slow rounds and gains no
				// haste.
				if (monster.roundsSlowed > 0)
				{
					// Because if it was slowed, now it's not.  But it's not sped up.

					monster.roundsSlowed = 0;
				}
				else
				{
					// Otherwise the haste lasts at least 3 rounds, and a longer haste already
					// running is kept.
					if (monster.roundsHasted < 3)
					{
						monster.roundsHasted = 3;
					}
				}
			}

			// The golem's own haste never costs it its attacks, so they always follow.
			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool GuardianNaga_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Vampire_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// Vamps regain 3 hit points per round.

			monster.HitPoints += 3;
			// The cap comes after healing, so a monster 1 hit point short still ends at MaxHP
			// after gaining 3.
			if (monster.HitPoints > monster.MaxHP)
			{
				monster.HitPoints = monster.MaxHP;
			}

			// One round in four the vampire tries to charm instead of attacking.
			if (rnd.Next(1, 5) == 1)
			{
				continueAttacks = false;
				Console.WriteLine("He attempts to charm you!");

				if (OvercamePlayerCharacterMagicResistance(monster, true))
				{
					if (MonsterAttemptsToCharm(monster))
					{
						Console.WriteLine(
							"Suddenly, in your mind, he goes from being a scary vampire to a");
						Console.WriteLine(
							"sexy vampire.  The kind that sparkles in the sunlight instead of");
						Console.WriteLine(
							"burning to a crisp.  You are so turned on that you moan in ecstasy");
						Console.WriteLine(
							"as he sucks all of the blood out of your body.");
						return false;
					}
				}
				else
				{
					// A charm blocked by magic resistance still uses up the round.
					return true;
				}
			}

			// A charm that gets past magic resistance but is resisted falls through to here, so
			// the vampire still attacks that round.
			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool PitFiend_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// Pit fiends regain 2 hit points per round.

			monster.HitPoints += 2;
			// Heals 2 per round, capped at MaxHP.
			if (monster.HitPoints > monster.MaxHP)
			{
				monster.HitPoints = monster.MaxHP;
			}

			// The fear aura is used on the first call only. When it works, the method returns with
			// attacks still on for this round; when it fails, the fiend may still use a power
			// below.
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;

				// Magical 30-foot fear bubble.

				if (MonsterAttemptsToFear(monster, SaveType.Magic, false))
				{
					// He's still in the room, so we're not done fighting...
					continueAttacks = true;
					return true;
				}
			}

			if (rnd.Next(1, 4) == 1)
			{
				// Values 1 and 2 are powers; a 3 matches no case and falls to the ordinary
				// attacks.
				int whichOne = rnd.Next(1, 4); // 3

				switch (whichOne)
				{
					case 1:
						continueAttacks = false;

						// Rolls of 8 to 10 fail, so the gate works seven times in ten.
						if (rnd.Next(1, 11) > 7)
						{
							Console.WriteLine("The pit fiend tries to gate in another devil, but fails.");
						}
						else
						{
							// rnd.Next(1, 10) gives 1 to 9, so six working gates in nine bring 1
							// to 3 barbed devils and three in nine bring another pit fiend.
							if (rnd.Next(1, 10) <= 6)
							{
								int deviLNum = rnd.Next(1, 4);
								Console.WriteLine("The pit fiend gates in " + deviLNum + " barbed devils!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2 = FindMonsterTypeByName("barbed devil");

								if (mce2 != null)
								{
									// Each devil is its own Monster built from the same catalog
									// entry.
									for (int i = 0; i < deviLNum; i++)
									{
										AddMonsterWhileInCombat(new Monster(mce2, true));
									}
								}
							}
							else
							{
								Console.WriteLine("The pit fiend gates in another pit fiend!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2a = FindMonsterTypeByName("pit fiend");

								if (mce2a != null)
								{
									AddMonsterWhileInCombat(new Monster(mce2a, true));
								}
							}
						}

						return true;
					case 2:
						continueAttacks = false;
						Console.WriteLine("The pit fiend unleashes a psionic blast on you!  Bvvvvv!");
						return PsionicBlast(monster);
				}
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool StormGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The lightning bolt is used once, on the first call, instead of the giant's attacks.
			if (monster.stateVariable == 0)
			{
				continueAttacks = false;

				monster.stateVariable = 1;

				Console.WriteLine("The giant hurls a lightning bolt at you!");
				int damage = DieRoll(DieType.d8x8);

				// The third argument is true only when armor is worn and named leather.
				if (SaveVsMagic(monster, true, (armor != null && armor.Name == "leather"), 0, DamageType.Electricity))
				{
					Console.WriteLine("Fortunately, you made your saving throw.");

					// A monk who makes the save takes no damage at all.
					if (ActiveClassesInclude(CharClass.Monk))
					{
						// In AD&D 1E, monks take no damage.

						return true;
					}

					Console.WriteLine("Unfortunately, you still take half damage.");
					damage /= 2;
				}

				// Halving is integer division, so 41 damage without a save becomes 20.
				if (HasImprovedEvasion)
				{
					Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");

					damage /= 2;
				}

				// The damage result decides survival.
				return PlayerTakeDamage(damage, 8, DamageType.Electricity, false);
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool StoneGolem_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The golem tries slow only while the player character isn't already slowed, and then
			// one round in two.
			if (roundsSlowed <= 0)
			{
				if (rnd.Next(1, 3) == 1)
				{
					// Casting slow does not cost the golem its attacks.
					continueAttacks = true;
					Console.WriteLine("The stone golem casts a slow spell on you!");
					Console.WriteLine(@"(It's a spell that causes slowness, not a spell that's slow.");
					Console.WriteLine(@"The golem actually casts it pretty quickly.)");

					if (OvercamePlayerCharacterMagicResistance(monster, true))
					{
						// A monk of level 5 or more is immune.
						if (GetHighestActiveLevelAs(CharClass.Monk) >= 5)
						{
							Console.WriteLine("Fortunately, 5th level monks aren't affected by haste or slow spells.");
						}
						else
						{
							if (SaveVsMagic(monster, false, false, 0, DamageType.Normal))
							{
								Console.WriteLine("Fortunately, you made your saving throw.");
							}
							else
							{
								Console.WriteLine("You are slowed for 6 rounds!");

								// Got to get rid of any haste spell effect, because can't be sped and slowed at the same time.

								foreach (LastingEffect le in lastingEffects)
								{
									// A haste effect is used up instead: the first haste found is
									// removed and the player character is not slowed. Returning
									// right after Remove keeps the loop from stepping over the
									// changed list.
									if (le.name == "haste")
									{
										lastingEffects.Remove(le);

										// Affect done already.

										return true;
									}
								}

								// OK, we got this far, so we're good.

								roundsSlowed = 6;
							}
						}
					}

					return true;
				}
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Titan_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// An invisible titan never rolls again. Otherwise, one round in three it turns
			// invisible, and nothing here makes it visible again.
			if (!monster.invisible)
			{
				if (rnd.Next(1, 4) == 1)
				{
					// In AD&D 1E, titans were the only monster capable of turning invisible at will.

					Console.WriteLine("The " + monster.Name + " turns invisible!");
					monster.invisible = true;
				}
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Beholder_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// The anti-magic ray goes up on the beholder's first call and stays set from then on.
			if (!antiMagicFieldActive)
			{
				Console.WriteLine("The beholder's great central eye bathes you in an anti-magic ray!");
				antiMagicFieldActive = true;
			}

			// Eye-stalk rounds come one round in two and replace the beholder's attacks.
			if (rnd.Next(1, 3) == 1)
			{
				continueAttacks = false;

				int numberEyesUsed = rnd.Next(1, 5); // 4

				// Pick between 1 and 4 eye stalks at random.  No duplicates.

				int[] eyeStalks = new int[numberEyesUsed];

				for (int i = 0; i < numberEyesUsed; i++)
				{
					while (true)
					{
						// A stalk already picked earlier in the array is rerolled. With at most 3
						// of 10 taken before the last pick, each reroll has at least a 7-in-10
						// chance of a new stalk, so the loop ends.
						eyeStalks[i] = rnd.Next(1, 11);
						// The numbers 1 through 10 represent which eye stalks are swinging toward the
						// player character.  Already picked one?  Find another number.

						bool alreadyPicked = false;

						for (int j = 0; j < i; j++)
						{
							if (eyeStalks[j] == eyeStalks[i])
							{
								alreadyPicked = true;
								break;
							}
						}

						if (!alreadyPicked)
						{
							break;
						}
					}

					// If we get here, we've picked a new unique stalk.
					// Make it hit the PC.

					switch (eyeStalks[i])
					{
						// Stalks are resolved one at a time in the order picked; an effect that
						// returns false stops the rest.
						case 1:
							Console.WriteLine("Eye stalk number 1 attempts to charm you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								if (MonsterAttemptsToCharm(monster))
								{
									Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
									return false;
								}
							}
							break;
						case 2:
							Console.WriteLine("Eye stalk number 2 attempts to charm monster!");
							Console.WriteLine("Good thing you're not a monster");
							break;
						case 3:
							Console.WriteLine("Eye stalk number 3 tries to sing you to sleep!");

							Program.PlayAudioFile("Brahms.mid", true);

							// Philosophical question:  is the game engine responsible for checking for these
							// little character deficiencies (like being perfectly fine at casting spells despite
							// being deaf in this instance), or is the individual monster's code responsible?
							// How about I make it the player's responsibility to read the descriptions and not
							// choose the deaf thief to burgle song-casting beholders.

							// But for beholders, there's an exemption.  Because, well, they can't think.  So
							// the level of your caster determines your fate.  If you're above level 4, you got away.

							int maxClassLevel = 0;
							// Takes the highest level across every entry in classes.
							foreach (CharClassInfo cci in classes)
							{
								if (cci.level > maxClassLevel)
								{
									maxClassLevel = cci.level;
								}
							}

							// Level 5 or more in any class resists the song.
							if (maxClassLevel > 4)
							{
								Console.WriteLine(@"But with all of your accumulated world-wise experience, you realize that");
								Console.WriteLine(@"he's a really lousy singer.  He totally missed that high B-natural.");
							}
							else
							{
								if (!OvercamePlayerCharacterMagicResistance(monster, true))
								{
									// Inside the switch, continue goes to the next picked stalk of
									// the for loop, skipping the rest of this case.
									continue;
								}

								// Without mind blank, He's got a shot.  Let's see if being half-elf or elf helps any.

								// First, mind blank gives immunity to charm and sleep.

								if (!antiMagicFieldActive)
								{
									bool foundTheSpell = false;

									foreach (LastingEffect le in lastingEffects)
									{
										if (le.name == "mind blank")
										{
											Console.WriteLine("Good thing mind blank makes you immune to charm.");

											foundTheSpell = true;
											break;
										}
									}

									if (foundTheSpell)
									{
										continue;
									}
								}

								// Now onto the race.

								int sleepResistance = 0;

								// Race gives a percentile resistance, and rnd.Next(1, 101) < n
								// holds on 1 to n - 1. An elf therefore resists on 89 rolls in 100
								// and a half-elf on 29, while other races get 0 and never resist
								// here.
								if (race == CharRace.Elf)
								{
									sleepResistance = 90;
								}
								else if (race == CharRace.HalfElf)
								{
									sleepResistance = 30;
								}

								if (rnd.Next(1, 101) < sleepResistance)
								{
									Console.WriteLine("Good thing you have elvish blood in you.");
									Console.WriteLine(@"It confers substantial sleep and charm resistance, you know.");
								}
								else
								{
									// Cavaliers and paladins then get the same 1-to-89 roll before
									// falling asleep.
									if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
									{
										if (rnd.Next(1, 101) < 90)
										{
											Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
											continue;
										}
									}

									Console.WriteLine("You fall asleep!");
									// Sleep holds the player character for 2 rounds.
									roundsIncapacitated = 2;
								}
							}

							break;
						case 4:
							Console.WriteLine("Eye stalk number 4 telekineses 2500 gold pieces of weight!");
							Console.WriteLine(@"I don't know which is stupider about that.  Using ""telekinese"" as a");
							Console.WriteLine(@"verb, measuring weight in gold pieces, or a creature as intelligent");
							Console.WriteLine(@"as a beholder trying to lift something in the middle of a fight.");
							break;
						case 5:
							Console.WriteLine("Eye stalk number 5 shoots a flesh-to-stone ray at you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// Immunity skips the save; otherwise a failed petrification save
								// ends the game.
								if (IsImmuneToPetrification)
								{
									Console.WriteLine("Fortunately, you're immune to petrification right now.");
								}
								else
								{
									if (SaveVsPetrification(monster, true, 0))
									{
										Console.WriteLine("Good thing you dodged it.");
									}
									else
									{
										Console.WriteLine("You are now a statue in the beholder's collection.");
										return false;
									}
								}
							}
							break;
						case 6:
							Console.WriteLine("Eye stalk number 6 shoots a disintegration ray at you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// Disintegration uses the petrification save and has no immunity
								// check.
								if (SaveVsPetrification(monster, true, 0))
								{
									Console.WriteLine("Good thing you dodged it.");
								}
								else
								{
									Console.WriteLine("Well, what do you know?  You dithintegrated.");
									return false;
								}
							}
							break;
						case 7:
							Console.WriteLine("Eye stalk number 7 shoots a fear beam at you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// The fear beam passes true as the third argument, unlike the
								// other fear calls in this file.
								MonsterAttemptsToFear(monster, SaveType.Wands, true);
							}
							break;
						case 8:
							Console.WriteLine("Eye stalk number 8 shoots a slow beam you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// Monks of level 5 or more skip straight to the next stalk, and so
								// does a player character who makes the save.
								if (GetHighestActiveLevelAs(CharClass.Monk) >= 5)
								{
									Console.WriteLine("Fortunately, 5th level monks aren't affected by haste or slow spells.");
									continue;
								}

								if (SaveVsMagic(monster, true, false, 0, DamageType.Normal))
								{
									Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
									continue;
								}

								Console.WriteLine("Oh no!  You are slowed for 6 rounds!");

								// Got to get rid of any haste spell effect, because can't be sped and slowed at the same time.

								bool hasteRemoved = false;

								foreach (LastingEffect le in lastingEffects)
								{
									if (le.name == "haste")
									{
										lastingEffects.Remove(le);

										// Affect done already.

										hasteRemoved = true;
										break;
									}
								}

								// As with the golem's slow, a removed haste takes the place of the
								// slow.
								if (hasteRemoved)
								{
									continue;
								}

								if (roundsSlowed > 0)
								{
									Console.WriteLine("(I know you're already slowed.  Now you're just ... more slowed.");
								}

								// Slow is raised to 6 rounds, but a longer slow is kept.
								if (roundsSlowed < 6)
								{
									roundsSlowed = 6;
								}
							}
							break;
						case 9:
							Console.WriteLine("Eye stalk number 9 shoots a cause-serious-wound beam you!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								if (SaveVsMagic(monster, true, false, 0, DamageType.Normal))
								{
									Console.WriteLine("Fortunately, you made your saving throw, and dodged it.");
								}
								else
								{
									// 3d8 damage, passing true as the last argument, unlike the
									// other damage calls here.
									if (!PlayerTakeDamage(DieRoll(DieType.d8x3), 3, DamageType.Normal, true))
									{
										return false;
									}
								}
							}
							break;
						case 10:
							Console.WriteLine("Eye stalk number 10 shoots a death ray at you!  DANGER!!");
							if (OvercamePlayerCharacterMagicResistance(monster, true))
							{
								// The death ray uses a poison save, and a failure returns false at
								// once.
								if (SaveVsPoison(monster, true, 0))
								{
									Console.WriteLine("Fortunately, you made your saving throw, and dodged it.");
								}
								else
								{
									return false;
								}
							}
							break;
					}
				}

				// All picked stalks resolved without taking the player character out; the
				// beholder's attacks stay skipped.
				return true;
			}

			continueAttacks = true;

			return true;
		}

		// =============================================================================================

		private bool Dispater_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
		{
			// Same opening fear stare as the pit fiend: used once only, and a success returns with
			// attacks still on.
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;

				Console.WriteLine("The ruler of the Second Circle of Hell stares at you!");

				if (MonsterAttemptsToFear(monster, SaveType.Magic, false))
				{
					// He's still in the room, so we're not done fighting...
					continueAttacks = true;
					return true;
				}
			}

			if (rnd.Next(1, 4) == 1)
			{
				// Only 1 and 2 lead to powers; a 3 leaves Dispater to attack normally.
				int whichOne = rnd.Next(1, 4); // 3

				switch (whichOne)
				{
					case 1:
						continueAttacks = false;

						// Only a roll of 10 fails, so nine gates in ten work.
						if (rnd.Next(1, 11) > 9)
						{
							Console.WriteLine("Dispater tries to gate in another devil, but fails.");
						}
						else
						{
							// rnd.Next(1, 5) gives 1 to 4, so three working gates in four bring 1
							// to 3 erinyes and one in four brings a pit fiend.
							if (rnd.Next(1, 5) <= 3)
							{
								int deviLNum = rnd.Next(1, 4);
								Console.WriteLine("Dispater gates in " + deviLNum + " erinyes!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2 = FindMonsterTypeByName("erinyes");

								if (mce2 != null)
								{
									for (int i = 0; i < deviLNum; i++)
									{
										AddMonsterWhileInCombat(new Monster(mce2, true));
									}
								}
							}
							else
							{
								Console.WriteLine("Dispater gates in a pit fiend!");

								Program.PlayAudioFile("IndependenceDay.mid", true);

								MonsterCatalogEntry mce2a = FindMonsterTypeByName("pit fiend");

								if (mce2a != null)
								{
									AddMonsterWhileInCombat(new Monster(mce2a, true));
								}
							}
						}

						return true;
					case 2:
						continueAttacks = false;
						Console.WriteLine("Dispater unleashes a psionic blast on you!  Bvvvvv!");
						// As with the balor, the blast's result decides survival.
						return PsionicBlast(monster);
				}
			}

			continueAttacks = true;

			return true;
		}
	}
}
