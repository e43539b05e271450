/*
 * Runs the extra effects of monster special attacks and resolves a few cleric spells for
 * MasterGame. Each creature's _SpecialAttack handler receives the attacking monster, the position
 * of the attack in its routine (attackOrdinal) and the to-hit roll, and applies its effect to the
 * player. It returns false for outcomes its messages describe as fatal, and passes through the
 * bool results of PlayerTakeDamage and LevelDrain. A matching _SpecialAttackVsMonster handler
 * applies the same effect to another monster through Vanquished, TakeDamage or round counters, and
 * returns nothing. Per-fight state lives on the attacker in latchedOntoTarget and stateVariable,
 * and on the player in fields such as strengthDrained, diseases, mummyRottingDisease and
 * lastingEffects.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		/// <summary>
		/// Latches on and stores a random value in stateVariable; rnd.Next excludes its upper
		/// bound, so rnd.Next(1, 4 + 1) yields 1 to 4.
		/// </summary>
		void GreenSlime_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The green slime has attached itself to the " + target.FullName + "'s flesh!");
			Console.WriteLine("It is slowly turning it into a green slime!");
			monster.latchedOntoTarget = true;
			monster.stateVariable = rnd.Next(1, 4 + 1);
		}

		/// <summary>
		/// Poisons on every special attack, with no ordinal check. Immunity to non-gaseous poison
		/// skips the save entirely. Otherwise the save gets the poison bonus and the periapt bonus
		/// added together, and a failed save returns false.
		/// </summary>
		bool Medusa_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (ImmuneToNonGaseousPoison == false)
			{
				int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
				if (SaveVsPoison(monster, false, bonus) == false)
				{
					Console.WriteLine("Those snakes on her head?  Yeah, they're venomous.");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sets the pattern shared by the poison handlers against monsters: mezzodaemons are exempt
		/// by name, and any other target gets an unmodified poison save and is removed through
		/// Vanquished if it fails.
		/// </summary>
		void Medusa_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("The mezzodaemon is immune to the venom from her hair-snakes, though.");
			}
			else if (target.SaveVsPoison(0) == false)
			{
				Console.WriteLine("The snakes on her head poison it!");
				target.Vanquished();
			}
		}

		/// <summary>
		/// Only the third attack can infect. rnd.Next(1, 100 + 1) gives 1 to 100, so &lt;= 90 is a
		/// 90% chance. Each infection increments diseases, so repeated hits stack.
		/// </summary>
		bool Otyugh_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3 &&
				(ImmuneToDisease == false) &&
				rnd.Next(1, 100 + 1) <= 90)
			{
				Console.WriteLine("Oh no!  You've contracted a disease (typhus)!");
				diseases++;
			}

			return true;
		}

		/// <summary>
		/// Deals one d6 of heat damage on every special attack. PlayerTakeDamage's result is
		/// returned unchanged, so a false from it reaches the caller.
		/// </summary>
		bool Salamander_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("They call Honor Harrington the Salamander, because she's always");
			Console.WriteLine("where the fire is hottest.  THIS salamander is pretty warm too.");

			return PlayerTakeDamage(DieRoll(DieType.d6), 1, DamageType.Heat, false);
		}

		/// <summary>
		/// Drains one level and returns LevelDrain's result directly; Succubus, Spectre and Vampire
		/// make the same call with 1 or 2 levels.
		/// </summary>
		bool Wight_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Oh no!  Its touch has drained a level from you!");

			return LevelDrain(monster, 1, true, true, false);
		}

		/// <summary>
		/// Only the second attack, the tail, poisons. Immunity and a successful save each return
		/// true after a message; a failed save returns false.
		/// </summary>
		bool Wyvern_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)
			{
				Console.WriteLine("Its tail stings you with a poisoned tip!");

				if (ImmuneToNonGaseousPoison)
				{
					Console.WriteLine("Good thing you're immune to poison!");
					return true;
				}

				int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
				if (SaveVsPoison(monster, false, bonus))
				{
					Console.WriteLine("But you made your saving throw, and all is well.");
					return true;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Mirrors Wyvern_SpecialAttack against a monster: only attack 2 applies, with the
		/// mezzodaemon exemption and an unmodified save.
		/// </summary>
		void Wyvern_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)
			{
				if (target.Name == "mezzodaemon")
				{
					Console.WriteLine("The mezzodaemon is immune to the wyvern's poisoned tail sting, though.");
				}
				else if (target.SaveVsPoison(0) == false)
				{
					Console.WriteLine("Its tail stings with a poisoned tip!");
					target.Vanquished();
				}
			}
		}

		bool Succubus_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Oh no!  Her kiss has drained a level from you!");

			return LevelDrain(monster, 1, true, true, false);
		}

		/// <summary>
		/// rnd.Next(1, 2 + 1) gives 1 or 2, so the tail strikes half the time for d4x2 damage. If
		/// that damage returns false, the poison step is skipped. A failed save adds 1 to 4 to
		/// strengthDrained, so repeated stings accumulate, unlike Roper_SpecialAttack, which sets
		/// the drain only while it is zero.
		/// </summary>
		bool BoneDevil_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (rnd.Next(1, 2 + 1) == 1)
			{
				Console.WriteLine("The bone devil reels you in and whacks you with its barbed tail!");
				if (PlayerTakeDamage(DieRoll(DieType.d4x2), 2, DamageType.Normal, false) == false)
				{
					return false;
				}

				if (ImmuneToNonGaseousPoison == false)
				{
					int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
					if (SaveVsPoison(monster, false, bonus) == false)
					{
						int drain = rnd.Next(1, 4 + 1);
						Console.WriteLine("The sting drains " + drain + " points of your strength!");
						strengthDrained += drain;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Same 50% tail strike against a monster, but damage only, with no strength drain; the
		/// to-hit roll is forwarded to TakeDamage.
		/// </summary>
		void BoneDevil_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (rnd.Next(1, 2 + 1) == 1)
			{
				Console.WriteLine("The bone devil reels it in and whacks it with its barbed tail!");
				target.TakeDamage(DieRoll(DieType.d4x2),
					DamageType.Normal,
					damageDice: 2,
					w: null,
					roll: toHitDieRoll,
					spell: null,
					attacker: monster);
			}
		}

		/// <summary>
		/// Fear uses SaveVsWand with PlayerCharacterFearSaveBonus. On a failed save, an active
		/// cavalier or paladin class only prints a message; otherwise forcedRoomChange is set to
		/// -1. The method returns true in every case.
		/// </summary>
		bool BarbedDevil_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (SaveVsWand(monster, false, false, PlayerCharacterFearSaveBonus) == false)
			{
				Console.WriteLine("Its strike generates fear in you!  AAAAAAAAAAAAAAAAAAH!");

				if (ActiveClassesInclude(CharClass.Cavalier) ||
					ActiveClassesInclude(CharClass.Paladin))
				{
					Console.WriteLine("Or it would, if cavaliers and paladins weren't immune to fear.");
				}
				else { forcedRoomChange = -1; }
			}

			return true;
		}

		/// <summary>
		/// A stateVariable of 0 means no bleeding wound yet. The fourth attack sets it to 1, so
		/// later tail hits print nothing and change nothing.
		/// </summary>
		bool HornedDevil_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 4 && monster.stateVariable == 0)
			{
				Console.WriteLine("Its tail causes a bleeding wound!");
				monster.stateVariable = 1;
			}

			return true;
		}

		/// <summary>
		/// Lowers stats[2] by one on every special attack. The test runs after the decrement, so a
		/// value of 3 drops to 2 and the method returns false.
		/// </summary>
		bool Lamia_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The lamia's touch permanently drains one point of your wisdom!");
			stats[2]--;

			if (stats[2] < 3)
			{
				Console.WriteLine("Your wisdom is so low, you willing do whatever the lamia tells you to.");
				Console.WriteLine("And she tells you to stand there while she drains all your blood....");
				return false;
			}

			return true;		
		}

		/// <summary>
		/// The lurker above, mind flayer and trapper handlers set latchedOntoTarget without
		/// checking it first, so the message repeats on every special attack.
		/// </summary>
		bool LurkerAbove_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The lurker above enfolds you and constricts!");
			monster.latchedOntoTarget = true;
			return true;
		}

		void LurkerAbove_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The lurker above enfolds the " + target.FullName + " and constricts!");
			monster.latchedOntoTarget = true;
		}

		bool MindFlayer_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The mind flayer's tentacle burrows into your flesh, aiming for your brain!");
			monster.latchedOntoTarget = true;
			return true;
		}

		void MindFlayer_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The mind flayer's tentacle burrows into its flesh, aiming for its brain!");
			monster.latchedOntoTarget = true;
		}

		/// <summary>
		/// mummyRottingDisease is set at most once here. Cast_CureLightWounds checks it and refuses
		/// to heal while it is true. ImmuneToDisease prevents the infection.
		/// </summary>
		bool Mummy_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (ImmuneToDisease == false && mummyRottingDisease == false)
			{
				Console.WriteLine("Oh no!  The mummy's touch has given you a rotting disease!");
				mummyRottingDisease = true;
			}

			return true;
		}

		/// <summary>
		/// Same poison rule as Medusa_SpecialAttack: every special attack, a save using the poison
		/// plus periapt bonus, and false on failure.
		/// </summary>
		bool SpiritNaga_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (ImmuneToNonGaseousPoison == false)
			{
				int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;

				if (SaveVsPoison(monster, false, bonus) == false)
				{
					Console.WriteLine("Her fangs were poisonous!");
					return false;
				}
			}

			return true;
		}

		void SpiritNaga_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("The mezzodaemon is immune to the spirit naga's venom, though.");
			}
			else if (target.SaveVsPoison(0) == false)
			{
				Console.WriteLine("Her fangs were poisonous!");
				target.Vanquished();
			}
		}

		/// <summary>
		/// Latches only while not already latched. Weakness applies only when strengthDrained is 0
		/// and sets it to half of stats[0] using integer division, so 17 gives 8; later hits add
		/// nothing.
		/// </summary>
		bool Roper_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.latchedOntoTarget == false)
			{
				Console.WriteLine("The roper's tentacle latches on to you!");
				monster.latchedOntoTarget = true;
			}

			if (strengthDrained == 0)
			{
				Console.WriteLine("Mr. Roper's strike causes weakness!  Not tonight, Helen, I have a headache.");
				strengthDrained = stats[0] / 2;
			}

			return true;
		}

		void Roper_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.latchedOntoTarget == false)
			{
				Console.WriteLine("The roper's tentacle latches on to the " + target.FullName + "!");
				monster.latchedOntoTarget = true;
			}
		}

		/// <summary>
		/// Grabbing needs both limbs: attack 1 writes -1 into stateVariable, and attack 2 latches
		/// only if that mark is still there, then resets stateVariable to 0. If this method isn't
		/// called for attack 1 first, attack 2 finds no mark and does nothing.
		/// </summary>
		bool ShamblingMound_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.latchedOntoTarget == false)
			{
				if (attackOrdinal == 1)
				{
					monster.stateVariable = -1;
				}
				else if (attackOrdinal == 2 && monster.stateVariable == -1)
				{
					Console.WriteLine("The shambler has hit you with both limbs!  It grabs you in its slime!");
					monster.latchedOntoTarget = true;
					monster.stateVariable = 0;
				}
			}

			return true;
		}

		/// <summary>
		/// Uses -2 as its mark instead of -1, so the player sequence and the monster sequence stay
		/// distinct in the shared stateVariable.
		/// </summary>
		void ShamblingMound_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.latchedOntoTarget == false)
			{
				if (attackOrdinal == 1)
				{
					monster.stateVariable = -2;
				}
				else if (attackOrdinal == 2 && monster.stateVariable == -2)
				{
					Console.WriteLine("The shambler has hit the " + target.FullName + " with both limbs!  It's grabbed in slime!");
					monster.latchedOntoTarget = true;
					monster.stateVariable = 0;
				}
			}
		}

		bool Spectre_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Oh no!  Its touch has drained two levels from you!");

			return LevelDrain(monster, 2, true, true, false);
		}

		bool Trapper_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The trapper rises up around you and constricts!");
			monster.latchedOntoTarget = true;
			return true;
		}

		void Trapper_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The trapper rises up around the " + target.FullName + " and constricts!");
			monster.latchedOntoTarget = true;
		}

		/// <summary>
		/// stateVariable limits each monster to one grasp attempt: once it is 1, later attacks do
		/// nothing, even if the player broke free.
		/// </summary>
		bool AerialServant_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.stateVariable == 0)
			{
				Console.WriteLine("The aerial servant grasps you!");
				monster.stateVariable = 1;

				int percentile_strength;
				int strength = GetCurrentStrength(out percentile_strength);

                // Strength below 18 always latches. At exactly 18, the 1-to-100 roll must exceed
                // the percentile: percentile 75 latches on 76 to 100, a 25% chance, and percentile
                // 100 never latches. Strength above 18 never latches.
                if (strength<18 ||
					(strength == 18 && rnd.Next(1, 100 + 1)> percentile_strength))
				{
					monster.latchedOntoTarget = true;
				}
				else
				{
					Console.WriteLine("Good thing you're strong enough to break free of its grasp.");
				}
			}

			return true;
		}

		/// <summary>
		/// Against a monster there is no strength test; only latchedOntoTarget is checked, not
		/// stateVariable.
		/// </summary>
		void AerialServant_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (monster.latchedOntoTarget == false)
			{
				Console.WriteLine("The aerial servant grasps the " + target.FullName + "!");
				monster.latchedOntoTarget = true;
			}
		}

		/// <summary>
		/// Only the first attack can coil, and only while not already latched.
		/// </summary>
		bool Marilith_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1 && monster.latchedOntoTarget == false)
			{
				Console.WriteLine("Her tail coils around you!");
				monster.latchedOntoTarget = true;
			}

			return true;
		}

		void Marilith_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1 && monster.latchedOntoTarget == false)
			{
				Console.WriteLine("Her tail coils around the " + target.FullName + "!");
				monster.latchedOntoTarget = true;
			}
		}

		/// <summary>
		/// rnd.Next(1, 3 + 1) &lt; 3 holds for 1 or 2, a two-in-three chance of d6x3 heat damage; a
		/// false from PlayerTakeDamage is returned.
		/// </summary>
		bool Balor_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (rnd.Next(1, 3 + 1) < 3)
			{
				Console.WriteLine("His whip snags you and draws you to him!  Then he sets himself on fire.");
				if (PlayerTakeDamage(DieRoll(DieType.d6x3), 3, DamageType.Heat, false) == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only the third attack, and then only on a 1-in-4 roll, tries to numb.
		/// </summary>
		bool IceDevil_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3 && rnd.Next(1, 4 + 1) == 1)
			{
				// Each active resist cold entry adds 3 and each fire shield entry adds 2, counted
				// per entry, so one of each gives +5 to the save.
				int poison_saving_throw_adjustment = 0;

				foreach (LastingEffect lastingEffect in lastingEffects)
				{
					if (lastingEffect.name == "resist cold")
					{
						poison_saving_throw_adjustment += 3;
					}
					else if (lastingEffect.name == "fire shield")
					{
						poison_saving_throw_adjustment += 2;
					}
				}

				// On a failed save, endure cold absorbs the whole effect: it is removed and the
				// method returns. Each Remove is followed at once by return or break, because
				// continuing a foreach over a List after changing it throws
				// InvalidOperationException.
				if (SaveVsPoison(monster, false, poison_saving_throw_adjustment) == false)
				{
					foreach (LastingEffect lastingEffect in lastingEffects)
					{
						if (lastingEffect.name == "endure cold")
						{
							Console.WriteLine("The cold of its spear cancels out your Endure Cold spell.");
							lastingEffects.Remove(lastingEffect);
							return true;
						}
					}

					// Endure heat is also consumed, but unlike endure cold it does not stop the
					// numbing.
					foreach (LastingEffect lastingEffect in lastingEffects)
					{
						if (lastingEffect.name == "endure heat")
						{
							Console.WriteLine("The cold of its spear cancels out your Endure Heat spell.");
							lastingEffects.Remove(lastingEffect);
							break;
						}
					}

					Console.WriteLine("You are numbed with cold!");

					// An active haste is cancelled instead of slowing the player. Only without
					// haste is roundsSlowed set to 10, overwriting any value already there.
					foreach (LastingEffect lastingEffect in lastingEffects)
					{
						if (lastingEffect.name == "haste")
						{
							lastingEffects.Remove(lastingEffect);
							return true;
						}
					}

					roundsSlowed = 10;
				}
			}

			return true;
		}

		/// <summary>
		/// Skips undead and a fixed list of named monsters. On a failed save, it cancels any haste,
		/// or else raises roundsSlowed to at least 10 without shortening a longer slow.
		/// </summary>
		void IceDevil_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3 && rnd.Next(1, 4 + 1) == 1)
			{
				if (target.Category != MonsterCategory.Undead &&
					target.Name != "imp" &&
					target.Name != "quasit" &&
					target.Name != "giant amphisbaena" &&
					target.Name != "gray ooze" &&
					target.Name != "black pudding" &&
					target.Name != "frost giant" &&
					target.Name != "banshee" &&
					target.Name != "night hag" &&
					target.Name != "xorn")
				{
					if (target.SaveVsPoison(0) == false)
					{
						Console.WriteLine("Its target is numbed with cold!");
						if (target.roundsHasted > 0)
						{
							target.roundsHasted = 0;
						}
						else if (target.roundsSlowed < 10)
						{
							target.roundsSlowed = 10;
						}
					}
				}
			}
		}

		/// <summary>
		/// The loop sets immune only for a class entry whose abilities are usable this game, whose
		/// class is Druid and whose level is 16 or higher; the first match ends the loop.
		/// </summary>
		bool Ghost_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			int age = DieRoll(DieType.d4x10);
			Console.WriteLine("Oh no!  The ghost's touch has aged you " + age + " years!");

			bool immune = false;
			foreach (var char_class_info in classes)
			{
				if ((char_class_info.abilitiesUsableThisGame) &&
					(char_class_info.char_class == CharClass.Druid) &&
					(char_class_info.level >= 16))
				{
					immune = true;
					break;
				}
			}

			if (immune)
			{
				Console.WriteLine("Or it would have, had you not been a Hierophant Druid.  They don't age.");
			}

			return true;
		}

		bool ClayGolem_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			return true;
		}

		/// <summary>
		/// Only attack 1 poisons. Immunity and a successful save each print a message and fall
		/// through to return true.
		/// </summary>
		bool GuardianNaga_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1)
			{
				Console.WriteLine("Its fangs inject a deadly venom!");

				if (ImmuneToNonGaseousPoison)
				{
					Console.WriteLine("Good thing you're immune to poison!");
				}
				else
				{
					int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;

					if (SaveVsPoison(monster, false, bonus))
					{
						Console.WriteLine("But you made your saving throw, and all is well.");
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		void GuardianNaga_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1)
			{
				if (target.Name == "mezzodaemon")
				{
					Console.WriteLine("The mezzodaemon is immune to the guardian naga's venom, though.");
				}
				else if (target.SaveVsPoison(0) == false)
				{
					Console.WriteLine("Its fangs inject a deadly venom into its target!");
					target.Vanquished();
				}
			}
		}

		bool Vampire_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Oh no!  Its touch has drained two levels from you!");

			return LevelDrain(monster, 2, true, true, false);
		}

		/// <summary>
		/// This sting uses a separate save rule: the periapt bonus is never added, and when it is 0
		/// a -4 penalty applies instead. For example, PoisonSavingThrowBonus 2 with no periapt
		/// gives -2.
		/// </summary>
		bool Geryon_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3)
			{
				Console.WriteLine("Its tail stabbed you with its poisonous stinger!");

				if (ImmuneToNonGaseousPoison)
				{
					Console.WriteLine("Good thing you're immune to poison!");
				}
				else
				{
					int bonus = PoisonSavingThrowBonus;
					if (PeriaptOfProofAgainstPoisonBonus == 0) { bonus -= 4; }
					if (SaveVsPoison(monster, false, bonus) == false)
					{
						return false;
					}

					Console.WriteLine("But you made your saving throw, and all is well.");
				}
			}

			return true;
		}

		/// <summary>
		/// Monsters save at -4 against this stinger, the same penalty the player gets without a
		/// periapt.
		/// </summary>
		void Geryon_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3)
			{
				if (target.Name == "mezzodaemon")
				{
					Console.WriteLine("The mezzodaemon is immune to Geryon's poisonous tail stinger, though.");
				}
				else if (target.SaveVsPoison(-4) == false)
				{
					Console.WriteLine("Its tail stabbed the target with its poisonous stinger!");
					target.Vanquished();
				}
			}
		}

		/// <summary>
		/// Attack 3 drains 1 to 4 levels. Every other special attack deals a quarter of MaxHP using
		/// integer division, so 50 gives 12. Either false result is passed on.
		/// </summary>
		bool Demogorgon_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 3)
			{
				int level_drain = rnd.Next(1,4+1);
				Console.WriteLine("Demogorgon's forked tail drains " + level_drain + " levels from you!");
				if (LevelDrain(monster, level_drain, true, true, false) == false)
				{
					return false;
				}
			}
			else
			{
				Console.WriteLine("Demogorgon's tentacle rots your flesh!");
				if (PlayerTakeDamage(MaxHP / 4, 1, DamageType.Normal, true) == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Attack 3 has no effect on monsters. Other attacks deal a quarter of the target's own
		/// MaxHP and pass a fixed roll of 10 instead of toHitDieRoll.
		/// </summary>
		void Demogorgon_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal != 3)
			{
				Console.WriteLine("Demogorgon's tentacle rots its target's flesh!");
				target.TakeDamage(target.MaxHP / 4,
					DamageType.Normal,
					damageDice: 1,
					w: null,
					roll: 10,
					spell: null,
					attacker: monster);
			}
		}

		/// <summary>
		/// Attack 1 returns false with no immunity or save check. Attack 2 uses the same -4 poison
		/// rule as Geryon.
		/// </summary>
		bool Orcus_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1)
			{
				Console.WriteLine("Oh dear.  I'm afraid he landed that blow with the dreaded Wand of Orcus.");
				Console.WriteLine("No living thing can survive its touch, and there is no saving throw....");
				return false;
			}
			else if (attackOrdinal == 2)
			{
				Console.WriteLine("You've been stung by Orcus's virulent poisonous tail!");

				if (ImmuneToNonGaseousPoison)
				{
					Console.WriteLine("Good thing you're immune to poison!");
				}
				else
				{
					int bonus = PoisonSavingThrowBonus;
					if (PeriaptOfProofAgainstPoisonBonus == 0) { bonus -= 4; }
					if (SaveVsPoison(monster, false, bonus))
					{
						Console.WriteLine("Thank goodness you made your saving throw.");
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Attack 1 removes any non-undead target without a save. An undead target hit by attack 1
		/// matches neither branch, so nothing happens to it.
		/// </summary>
		void Orcus_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1 && target.Category != MonsterCategory.Undead)
			{
				Console.WriteLine("He landed that blow with the dreaded Wand of Orcus!");
				target.Vanquished();
			}
			else if (attackOrdinal == 2)
			{
				if (target.Name == "mezzodaemon")
				{
					Console.WriteLine("The mezzodaemon is immune to the venom in Orcus's tail stinger, though.");
				}
				else if (target.SaveVsPoison(-4) == false)
				{
					Console.WriteLine("It's been stung by Orcus's virulent poisonous tail!");
					target.Vanquished();
				}
			}
		}

		/// <summary>
		/// Both flail balls use an unmodified SaveVsWand. Attack 2's paralysis returns false unless
		/// IsImmuneToParalysis is set; attack 3 prints its confusion message on a failed save.
		/// </summary>
		bool Yeenoghu_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)
			{
				if (SaveVsWand(monster, false, false, 0) == false)
				{
					Console.WriteLine("The 2nd ball on Yeenoghu's flail has paralyzed you!");

					if (IsImmuneToParalysis)
					{
						Console.WriteLine("Or it would have, if you weren't protected from paralysis.");
					}
					else
					{
						Console.WriteLine("Unable to defend yourself, Yeenoghu tears you limb from limb!");
						return false;
					}
				}
			}
			else if (attackOrdinal == 3)
			{
				if (SaveVsWand(monster, false, false, 0) == false)
				{
					Console.WriteLine("The 3rd ball on Yeenoghu's flail has confused you!");
				}
			}

			return true;
		}

		/// <summary>
		/// Paralysis skips undead, mezzodaemons and targets already helpless, and SaveVsWand is
		/// evaluated last, so excluded targets never roll. Both counters are raised to at least 4
		/// without shortening longer values.
		/// </summary>
		void Yeenoghu_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)
			{
				if (target.Category != MonsterCategory.Undead &&
					target.Name != "mezzodaemon" &&
					target.roundsHelpless == 0 &&
					target.SaveVsWand(0, DamageType.Normal) == false)
				{
					Console.WriteLine("The 2nd ball on Yeenoghu's flail has paralyzed its target!");

					if (target.roundsUnableToAct < 4) { target.roundsUnableToAct = 4; }
					if (target.roundsHelpless < 4) { target.roundsHelpless = 4; }
				}
			}
			else if (attackOrdinal == 3)
			{
				if (target.SaveVsWand(0, DamageType.Normal) == false)
				{
					Console.WriteLine("The 3rd ball on Yeenoghu's flail has confused its target!");
				}
			}
		}

		/// <summary>
		/// Wounds on every special attack and returns PlayerTakeDamage's result directly.
		/// </summary>
		bool Asmodeus_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The touch of his rod causes serious wounds on you!");

			return PlayerTakeDamage(DieRoll(DieType.d6x3), 3, DamageType.Normal, true);
		}

		void Asmodeus_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The touch of his rod causes serious wounds on his target!");

			target.TakeDamage(DieRoll(DieType.d6x3),
				DamageType.Normal,
				damageDice: 3,
				w: null,
				roll: toHitDieRoll,
				spell: null,
				attacker: monster);
		}

		/// <summary>
		/// Every bite poisons. Immunity returns true early, the save adds the periapt bonus as
		/// usual, and a failed save returns false.
		/// </summary>
		bool Baalzebul_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The bite of the Lord of the Flies is poisonous!");

			if (ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int bonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
				if (SaveVsPoison(monster, false, bonus) == false)
				{
					return false;
				}

				Console.WriteLine("Good thing you made your saving throw.");
			}

			return true;
		}

		void Baalzebul_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("The mezzodaemon is immune to Baalzebul's poisonous bite, though.");
			}
			else if (target.SaveVsPoison(0) == false)
			{
				Console.WriteLine("The bite of the Lord of the Flies is poisonous!");
				target.Vanquished();
			}
		}

		/// <summary>
		/// Paralysis is resisted with SaveVsPoison and no bonus. A failed save returns false unless
		/// IsImmuneToParalysis is set.
		/// </summary>
		bool Lich_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (SaveVsPoison(monster, false, 0) == false)
			{
				if (IsImmuneToParalysis)
				{
					Console.WriteLine("Its touch would've paralyzed you, if you weren't protected from paralysis.");
				}
				else
				{
					Console.WriteLine("Its chilling touch paralyzes you!  So it rips you to pieces.");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Excludes targets already helpless, undead targets and three named monsters; the save is
		/// rolled last, so exempt targets never roll. Both counters are raised to at least 10.
		/// </summary>
		void Lich_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
				target.Category != MonsterCategory.Undead &&
				target.Name != "mezzodaemon" &&
				target.Name != "gray ooze" &&
				target.Name != "rakshasa" &&
				target.SaveVsPoison(0) == false)
			{
				Console.WriteLine("Its chilling touch paralyzes its target for 10 melee rounds.");

				if (target.roundsUnableToAct < 10) { target.roundsUnableToAct = 10; }
				if (target.roundsHelpless < 10) { target.roundsHelpless = 10; }
			}
		}

		/// <summary>
		/// Reversed, it curses each monster whose playerCharacterFriendlyRoundsRemaining is 0 or
		/// less, giving -1 to hit for 6 rounds. An existing adjustment named "curse" is detected,
		/// so curses never stack. Gray ooze and rakshasa are skipped by name.
		/// </summary>
		public bool Cast_Bless(Spell spell)
		{
			if (spell.Reversed)
			{
				if (monsters.Count <= 0)
				{
					Console.WriteLine("There's nobody here to curse!  Except your deity, maybe.");
				}
				else
				{
					Console.WriteLine("A pox upon thee and upon thy house!  A pox, I say!");

					foreach (var monster in monsters)
					{
						if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
						{
							if (monster.Name == "gray ooze")
							{
								Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
							}
							else if (monster.Name == "rakshasa")
							{
								Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
							}
							else if (monster.GetNamedAdjustment("curse") != null)
							{
								Console.WriteLine("Unfortunately, " + MonsterFullNameWithOrdinal(monster, false) + " was already cursed.");
							}
							else
							{
								monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(
									toHitAdj: -1,
									ACadj: 0,
									savingThrowAdj: 0,
									dmgMultiplier: 1.0,
									rounds: 6,
									reason: "curse"));
							}
						}
					}
				}
			}
			else
			{
				Console.WriteLine("Okay, you are blessed for 6 rounds.");
				// The blessing is registered for 6 rounds through PutInLastingSpellsOnce, with
				// "aid" passed in its string array.
				PutInLastingSpellsOnce(spell, 6, new string[] {"aid" }, 0);
			}

			return true;
		}

		public bool Cast_Combine(Spell spell)
		{
			Console.WriteLine("That's funny, I don't see any other clerics around. . . .");

			return true;
		}

		/// <summary>
		/// Checks run in order, and the first match wins. The elf roll comes first: a 1-to-10 roll
		/// above 1 is a 90% refusal, made before any save.
		/// </summary>
		public bool Cast_Command(Spell spell)
		{
			Monster target = ChooseTarget(true, null, true);

			if (target == null)
			{
				Console.WriteLine("Sorry, there's nobody here you can give a command to.");
			}
			else if (target.Name == "elf" && rnd.Next(1, 10 + 1) > 1)
			{
				Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
			}
			else if ((target.Level >= 6 || target.Intelligence >= 13) && target.SaveVsMagic(target.dolorPenalty, DamageType.Normal))
			{
				if (target.Name == "chromatic dragon")
				{
					Console.WriteLine("Hmmm.... Chromatic Dragons DO have notoriously good saving throws, you know.");
				}
				else
				{
					Console.WriteLine("Oops, the " + target.FullName + " made its saving throw.  They hate authority figures.");
				}
			}
			else if (target.Category == MonsterCategory.Undead)
			{
				Console.WriteLine("I hate to tell you this, but \"Charm\"-based spells (such as this one) have NO");
				Console.WriteLine("EFFECT on undead!");
			}
			else if (target.Name == "doppleganger")
			{
				Console.WriteLine("Dopplegangers are immune to sleep and charm spells.  Like this one.");
			}
			else if (target.Name == "banshee")
			{
				Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.  Like this one.");
			}
			else if (target.Name == "night hag")
			{
				Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.  Like this one.");
			}
			else if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.  Like this one.");
			}
			else if (target.Name == "manes" || target.Name == "lemure")
			{
				Console.WriteLine("A " + target.Name + " is like an undead with respect to sleep and charm spells.");
				Console.WriteLine("And this spell counts as a charm-based spell.  Too bad.");
			}
			else if (target.Name == "gray ooze")
			{
				Console.WriteLine("Spells do not harm gray ooze.  It laughs at your puny attempt at mind control.");
			}
			else if (target.Name == "rakshasa")
			{
				Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
			}
			else
			{
				// On success, both counters are set to int.MaxValue, the longest duration the
				// field can hold.
				Console.WriteLine("You command one of the monsters to \"DIE!!!!!\".  Unfortunately, it doesn't die,");
				Console.WriteLine("it just sits there and lets you smash it to pieces, which is close enough.");
				target.roundsUnableToAct = int.MaxValue;
				target.roundsHelpless = int.MaxValue;
			}

			return true;
		}

		/// <summary>
		/// Neither form changes game state; the normal form only reports spell.CasterLevel gallons.
		/// </summary>
		public bool Cast_CreateWater(Spell spell)
		{
			if (spell.Reversed)
			{
				Console.WriteLine("Thanks for the dehumidifer.  This dungeon was getting a bit dank.");
			}
			else
			{
				Console.WriteLine(spell.CasterLevel + " gallons of rainwater splash down on your head and get you all wet.");
			}

			return true;
		}

		public bool Cast_CureLightWounds(Spell spell)
		{
			if (spell.Reversed)
			{
				if (monsters.Count <= 0)
				{
					Console.WriteLine("Pity there are no monsters around to cause light wounds on.");
				}
				else
				{
					// An existing lasting effect with this spell's name blocks a second casting,
					// which returns true without touching anyone.
					foreach (LastingEffect lastingEffect in lastingEffects)
					{
						if (lastingEffect.name == spell.Name)
						{
							Console.WriteLine("You dolt, you've already GOT a " + spell.Name + " in effect!");
							return true;
						}
					}

					Console.WriteLine("Cause light wounds requires you to touch the target.");

					// Each non-friendly monster gets a DispelMagic attempt at the caster level.
					// The first success ends the casting with true, before the lasting effect is
					// added.
					foreach (Monster monster in monsters)
					{
						if (monster.playerCharacterFriendlyRoundsRemaining <= 0 &&
							monster.DispelMagic(spell.CasterLevel))
						{
							Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
							return true;
						}
					}

					// The effect is added with int.MaxValue duration before the touch, so it is
					// already in lastingEffects when GetAttackedWithWeapon runs.
					LastingEffect newLasting = new LastingEffect(spell.Name, spell, int.MaxValue);
					lastingEffects.Add(newLasting);

					if (wielded != null)
					{
						Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
						Console.WriteLine("as hard as you can.");
					}

					// The touch is a weapon attack on the monster returned by ChooseTarget(false,
					// null, false). Its false result is the only false this method returns.
					if (ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded) == false)
					{
						return false;
					}
				}
			}
			else
			{
				// The normal form always heals the caster; monsters[0] is used only for the
				// message.
				if (monsters.Count > 0)
				{
					Console.WriteLine("(I'm assuming you're healing YOURSELF and not the " + monsters[0].FullName + ".)");
				}

				// The mummy's rotting disease blocks the cure entirely; otherwise 1 to 8 points
				// are healed.
				if (mummyRottingDisease)
				{
					Console.WriteLine("Unfortunately, the rotting disease that mummy gave you prevents any");
					Console.WriteLine("cure wounds spells from working.");
				}
				else
				{
					Console.WriteLine("Ahhhhhhhhh.");
					HealDamage(rnd.Next(1, 8 + 1));
				}
			}

			return true;
		}

	}
}
