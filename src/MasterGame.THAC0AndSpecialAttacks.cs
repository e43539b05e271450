/*
 * Works out a character's to-hit number (THAC0) and applies the special effects of each monster's
 * attack. BaseTHAC0 maps a class and level to a table value, and the melee and missile methods
 * take the lowest adjusted value across the character's usable classes. The paired special-attack
 * handlers run when a monster's attack lands: the bool form acts on the player, and the void
 * VsMonster form acts on another monster. Several handlers keep per-monster state in
 * latchedOntoTarget and stateVariable between calls. A player handler returns false for an outcome
 * its messages treat as the end of the character, and true otherwise.
 */
using System;
using System.Linq;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		/// <summary>
		/// Returns the base to-hit number for a class at a level; lower is better. Classes share a
		/// table by group, and each table steps down at fixed level bands.
		/// </summary>
		public static int BaseTHAC0(CharClass c, int level)
		{
			switch (c)
			{
				// Cleric group: improves by 2 every 3 levels, e.g. level 7 falls in the 7 to 9
				// band and gets 16; any level above 18 gets 9.
				case CharClass.Cleric:
				case CharClass.Druid:
				case CharClass.Monk:
					if (level <= 3)
						return 20;
					else if (level <= 6)
						return 18;
					else if (level <= 9)
						return 16;
					else if (level <= 12)
						return 14;
					else if (level <= 15)
						return 12;
					else if (level <= 18)
						return 10;
					else
						return 9;
				// Thief group: 4-level bands starting at 21, so a level 1 thief needs a worse
				// number than a level 1 fighter (20).
				case CharClass.Thief:
				case CharClass.ThiefAcrobat:
				case CharClass.Assassin:
				case CharClass.Bard:
					if (level <= 4)
						return 21;
					else if (level <= 8)
						return 19;
					else if (level <= 12)
						return 16;
					else if (level <= 16)
						return 14;
					else if (level <= 20)
						return 12;
					else
						return 10;
				// Magic-user group: 5-level bands, the slowest progression here, ending at 11
				// above level 20.
				case CharClass.MagicUser:
				case CharClass.Illusionist:
					if (level <= 5)
						return 21;
					else if (level <= 10)
						return 19;
					else if (level <= 15)
						return 16;
					else if (level <= 20)
						return 13;
					else
						return 11;
				// Every class not listed above uses the fighter line: 21 minus level, so level 1
				// gives 20 and level 16 gives 5, then a flat 4 from level 17. Level 0 gives 21,
				// and a negative level gives more than 21.
				default:  // fighter, ranger, paladin, cavalier, avenger, barbarian, etc.
					if (level < 17)
						return 21 - level;
					else
						return 4;
			}
		}



		/// <summary>
		/// Returns the best (lowest) melee THAC0 over all usable classes after weapon and strength
		/// adjustments. ACForSecond20 is set from the unadjusted base of the class that won, as
		/// base minus 21.
		/// </summary>
		public int StrengthAdjustedTHAC0(Weapon weapon, out int ACForSecond20)
		{
			int bestTHAC0;

			// A sword created by a spell ignores the wielder's classes and uses the fighter table
			// at half the caster level, rounded down by integer division. For example, caster
			// level 13 gives level 6 and base 15, so ACForSecond20 is -6, and the wielder's
			// strength adjustment still applies.
			if (weapon != null &&
				weapon.UnusualPower == Weapon.SpecialPower.MordenkainensSword &&
				weapon.spellThatCreatedIt != null)
			{
				int primaryClassTHAC0 = MasterGame.BaseTHAC0(CharClass.Fighter, weapon.spellThatCreatedIt.CasterLevel / 2);
				ACForSecond20 = primaryClassTHAC0 - 21;

				return primaryClassTHAC0 - this.ToHitAdjustmentFromStrength;
			}
			else
				bestTHAC0 = 21;

			ACForSecond20 = 0;

			foreach (CharClassInfo ci in this.classes)
			{
				// Classes whose abilities cannot be used this game are skipped entirely.
				if (ci.abilitiesUsableThisGame)
				{
					CharClass c = ci.char_class;

					// Under Tenser's transformation a magic-user uses the fighter table instead.
					// The local copy is changed, so the monk check below still sees the real
					// class.
					if (c == CharClass.MagicUser && this.UnderTensersTransformation)
						c = CharClass.Fighter;

					int THAC0;

					THAC0 = MasterGame.BaseTHAC0(c, this.GetLevelToUseForSavesAndTHAC0(ci));
					// Taken before any bonus is applied, so weapon, strength and Lordly Might
					// adjustments never shift this value.
					int ACFor20 = THAC0 - 21;

					// The three weapon bonuses form an else-if chain, so at most one applies even
					// if the weapon name matches more than one field.
					if (weapon != null && "" != weapon.Name)
					{
						if (weapon.Name == ci.cavalierWeaponOfChoice_sword)
						{
							// Sword of choice: (level + 3) / 6, so level 3 gives -1, level 9 gives
							// -2 and levels 1 to 2 give nothing.
							THAC0 -= (ci.level + 3) / 6;
						}
						else if (weapon.Name == ci.cavalierWeaponOfChoice_horsemans)
						{
							// Horseman's weapon of choice: (level + 1) / 6, so level 5 gives -1
							// and level 11 gives -2.
							THAC0 -= (ci.level + 1) / 6;
						}
						else if (weapon.Name == ci.fighterWeaponSpecialization)
						{
							// Specialization gives -1, or -3 when double specialized.
							if (ci.doubleSpecialized)
								THAC0 -= 3;
							else
								THAC0 -= 1;
						}
					}

					// Monks get no strength to-hit adjustment.
					if (ci.char_class != CharClass.Monk)
					{
						THAC0 -= this.ToHitAdjustmentFromStrength;
					}

					// Lordly Might penalizes low strength: each point below 16 adds 1. For
					// example, strength 12 adds 4; strength 16 or more adds nothing.
					if (weapon != null && weapon.UnusualPower == Weapon.SpecialPower.LordlyMight)
					{
						int strength;
						int adjustment;

						strength = this.GetCurrentStrength(out adjustment);

						if (strength < 16)
						{
							THAC0 += 16 - strength;
						}
					}

					// The comparison is strict, so on a tie the class met first in the list keeps
					// its ACForSecond20.
					if (THAC0 < bestTHAC0)
					{
						bestTHAC0 = THAC0;
						ACForSecond20 = ACFor20;
					}
				}
			}

			return bestTHAC0;
		}



		/// <summary>
		/// The missile counterpart of StrengthAdjustedTHAC0. It uses the dexterity reaction
		/// adjustment, gives no weapon bonuses and makes no monk exception. An optional override
		/// class and level can be tried as one more candidate.
		/// </summary>
		public int DexterityAdjustedMissileTHAC0(out int ACForSecond20, CharClass overrideClass = CharClass.None, int overrideLevel = 0)
		{
			// Starts at 21 for the same reason as the melee method: with no usable class and no
			// override, 21 and an ACForSecond20 of 0 come back.
			int effectiveRangedTHAC0 = 21;
			ACForSecond20 = 0;

			foreach (CharClassInfo ci in this.classes)
			{
				if (ci.abilitiesUsableThisGame)
				{
					CharClass c = ci.char_class;

					if (c == CharClass.MagicUser && this.UnderTensersTransformation)
						c = CharClass.Fighter;

					int THAC0;
					int ACFor20;
					
					THAC0 = MasterGame.BaseTHAC0(c, this.GetLevelToUseForSavesAndTHAC0(ci));
					ACFor20 = THAC0 - 21;

					// Dexterity is applied to every class, including monks.
					THAC0 -= this.ReactionAdjustmentForDexterity;

					if (THAC0 < effectiveRangedTHAC0)
					{
						effectiveRangedTHAC0 = THAC0;
						ACForSecond20 = ACFor20;
					}
				}
			}

			// The override is judged on its given level directly, not through
			// GetLevelToUseForSavesAndTHAC0. It only wins if strictly better than every real
			// class.
			if (overrideClass != CharClass.None)
			{
				int THAC0 = MasterGame.BaseTHAC0(overrideClass, overrideLevel);
				int ACFor20 = THAC0 - 21;

				THAC0 -= this.ReactionAdjustmentForDexterity;

				if (THAC0 < effectiveRangedTHAC0)
				{
					effectiveRangedTHAC0 = THAC0;
					ACForSecond20 = ACFor20;
				}
			}

			return effectiveRangedTHAC0;
		}



		/// <summary>
		/// Centipede venom: an immune player only gets the message. Otherwise the save gets +4 on
		/// top of the poison and periapt bonuses, and a failed save returns false.
		/// </summary>
		private bool GiantCentipede_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its pincers inject a stinging fluid into your leg!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
			}
			else
			{
				Console.WriteLine("It cuts!  It burns!  It freezes!  The pain!  ... the ... p a  i    n     . . .");

				int savingThrowAdjust = 4 + this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and all is well.");
			}

			return true;
		}



		/// <summary>
		/// The mezzodaemon is named as immune. Any other target that fails a +4 poison save is
		/// vanquished at once.
		/// </summary>
		private void GiantCentipede_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("The mezzodaemon is immune to the giant centipede's venom, though.");
			}
			else if (!target.SaveVsPoison(4))  // saving throw adjustment of +4
			{
				Console.WriteLine("The giant centipede's venom poisons its target!");
				target.Vanquished();
			}
		}



		/// <summary>
		/// Disease carrier: it never kills directly and always returns true. It can only add to the
		/// disease count.
		/// </summary>
		private bool GiantRat_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (this.ImmuneToDisease)
				return true;

			// rnd.Next(1, 21) yields 1 to 20, so a roll of 1 is 5%. The poison save is only rolled
			// on that 5%.
			if (rnd.Next(1, 21) == 1)  // a 5% chance
			{
				if (!this.SaveVsPoison(monster))
				{
					Console.WriteLine("Oh no!  You've contracted a serious disease!");
					++this.diseases;
				}
			}

			return true;
		}



		private bool PairOfPants_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The pair of pants coils around your neck!  It has you in a scissor grip!");
			// Only the latch flag is set here; the scissor grip has no damage in this method.
			monster.latchedOntoTarget = true;
			return true;
		}



		private void PairOfPants_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The pair of pants coils around " + MonsterFullNameWithOrdinal(target) + "'s neck!");
			Console.WriteLine("It has it in a scissor grip!");
			monster.latchedOntoTarget = true;
		}



		private bool Stirge_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The stirge latches onto you and begins draining your blood!");
			monster.latchedOntoTarget = true;
			// Besides latching, the stirge's stateVariable is set to 12 on every hit, so it is
			// reset by a new hit.
			monster.stateVariable = 12;
			return true;
		}



		private void Stirge_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The stirge latches onto the " + target.FullName + " and begins draining its blood!");
			monster.latchedOntoTarget = true;
			monster.stateVariable = 12;
		}



		/// <summary>
		/// The conditions short-circuit in order, so the save is only rolled for a non-paladin
		/// below half HP who has not used belladonna yet. HP / 2 uses integer division: with MaxHP
		/// 15, HP must be 6 or lower.
		/// </summary>
		private bool Lycanthrope_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!this.ActiveClassesInclude(CharClass.Paladin) && this.HP < this.MaxHP / 2 && !this.belladonna && !this.SaveVsPoison(monster))
			{
				Console.WriteLine("Oh no!  You have been inflicted with lycanthropy!");
				Console.WriteLine("Maddeningly, you apply your belladona to the wound before your consciousness");
				Console.WriteLine("ebbs away for good!");
				// Set before the cure roll, so belladonna is used at most once and the whole check
				// never fires again.
				this.belladonna = true;

				// rnd.Next(1, 5) yields 1 to 4, so the cure works 25% of the time.
				if (rnd.Next(1, 5) == 1)
				{
					Console.WriteLine("Fortunately . . . it worked.");

					// Even after a cure, 1 in 100 is poisoned by the drug unless immune to
					// non-gaseous poison.
					if (rnd.Next(1, 101) == 1 && !this.ImmuneToNonGaseousPoison)
					{
						Console.WriteLine("But the drug poisoned you!");
						return false;
					}
				}
				else
				{
					Console.WriteLine("NO GOOD!!  You've become a lycanthrope!");
					Console.WriteLine();

					if (monster.Name == "werebeaver")
					{
						Console.WriteLine("As your body begins to grow black-and-white fur and a huge tail, one final");
						Console.WriteLine("thought comes to your fleeting human mind:");
						Console.WriteLine("\"Gee, Wally, you're not such a bad guy after all!\"");
					}

					return false;
				}
			}

			return true;
		}



		/// <summary>
		/// A failed save only prints a message. The result is true either way, so the attack does
		/// no further harm here.
		/// </summary>
		private bool VioletFungi_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!this.SaveVsPoison(monster))
			{
				Console.WriteLine("Oh no!  The touch of its branch rots your flesh!");
			}

			return true;
		}




		private bool GelatinousCube_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			// Skipped while the player is already incapacitated, so paralysis cannot stack. The
			// save is rolled before the immunity check, so an immune player who fails still sees
			// the message.
			if (this.roundsIncapacitated == 0 && !this.SaveVsPoison(monster))
			{
				// d4 times 5 gives 5, 10, 15 or 20 rounds.
				int roundsUnableToAct = DieRoll(DieType.d4) * 5;

				Console.WriteLine("You are paralyzed for " + roundsUnableToAct + " melee rounds!");

				if (this.IsImmuneToParalysis)
					Console.WriteLine("Or you would be, if you weren't protected from paralysis.");
				else
					this.roundsIncapacitated = roundsUnableToAct;
			}

			return true;
		}



		/// <summary>
		/// Undead and the three named monsters are exempt, as is a target already helpless.
		/// Otherwise a failed save paralyzes it.
		/// </summary>
		private void GelatinousCube_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
				target.Category != MonsterCategory.Undead &&
				target.Name != "mezzodaemon" &&
				target.Name != "gray ooze" &&
				target.Name != "rakshasa" &&
				!target.SaveVsPoison())
			{
				int roundsUnableToAct = DieRoll(DieType.d4) * 5;

				Console.WriteLine("The cube paralyzes its target for " + roundsUnableToAct + " melee rounds.");

				// Both counters only grow: a shorter new duration never cuts an existing longer
				// one.
				if (target.roundsUnableToAct < roundsUnableToAct)
					target.roundsUnableToAct = roundsUnableToAct;

				if (target.roundsHelpless < roundsUnableToAct)
					target.roundsHelpless = roundsUnableToAct;
			}
		}



		/// <summary>
		/// Elves are exempt from ghoul paralysis. Otherwise the player is out for d6 + 2 rounds (3
		/// to 8) unless protected.
		/// </summary>
		private bool Ghoul_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (this.roundsIncapacitated == 0 && this.race != CharRace.Elf && !this.SaveVsPoison(monster))
			{
				Console.WriteLine("Oh no!  You are paralyzed!");

				if (this.IsImmuneToParalysis)
					Console.WriteLine("Or you would be, if you weren't protected from paralysis.");
				else
					this.roundsIncapacitated = DieRoll(DieType.d6) + 2;
			}

			return true;
		}



		/// <summary>
		/// Only targets in the Person category are affected, and one named "elf" is excluded to
		/// match the player rule.
		/// </summary>
		private void Ghoul_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
				target.Category == MonsterCategory.Person &&
				target.Name != "elf" &&
				!target.SaveVsPoison())
			{
				int roundsUnableToAct = DieRoll(DieType.d6) + 2;

				Console.WriteLine("The ghoul's touch paralyzes its target for " + roundsUnableToAct + " rounds.");

				if (target.roundsUnableToAct < roundsUnableToAct)
					target.roundsUnableToAct = roundsUnableToAct;

				if (target.roundsHelpless < roundsUnableToAct)
					target.roundsHelpless = roundsUnableToAct;
			}
		}



		/// <summary>
		/// Unlike the ghoul, an unprotected failed save here is fatal at once.
		/// </summary>
		private bool Ghast_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (this.roundsIncapacitated == 0 && !this.SaveVsPoison(monster))
			{
				Console.WriteLine("Oh no!  You are paralyzed!");

				if (this.IsImmuneToParalysis)
					Console.WriteLine("Or you would be, if you weren't protected from paralysis.");
				else
				{
					DieRoll(DieType.d6);
					Console.WriteLine("Unable to defend yourself, the ghast tears you limb from limb!");
					return false;
				}
			}

			return true;
		}



		/// <summary>
		/// A ghast paralyzes longer than a ghoul, d6 + 4 (5 to 10 rounds), and has no elf
		/// exemption.
		/// </summary>
		private void Ghast_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
				target.Category == MonsterCategory.Person &&
				!target.SaveVsPoison())
			{
				int roundsUnableToAct = DieRoll(DieType.d6) + 4;

				Console.WriteLine("The ghast's touch paralyzes its target for " + roundsUnableToAct + " rounds.");

				if (target.roundsUnableToAct < roundsUnableToAct)
					target.roundsUnableToAct = roundsUnableToAct;

				if (target.roundsHelpless < roundsUnableToAct)
					target.roundsHelpless = roundsUnableToAct;
			}
		}



		/// <summary>
		/// Only a natural 20 adds the extra d8 bite. The result of PlayerTakeDamage is passed back
		/// as this handler's result.
		/// </summary>
		private bool GiantLizard_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (toHitDieRoll == 20)
			{
				Console.WriteLine("Its jaws latch onto you for double damage!");
				return this.PlayerTakeDamage(DieRoll(DieType.d8), 1, DamageType.Normal, false);
			}

			return true;
		}



		private bool Spider_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its fangs inject a deadly venom into your veins!");

			// Size sets the save modifier by exact name: huge +1, large +2, phase -2, and any
			// other spider 0.
			int savingThrowAdjust = 0;

			if (monster.Name == "huge spider")
				savingThrowAdjust = 1;
			else if (monster.Name == "large spider")
				savingThrowAdjust = 2;
			else if (monster.Name == "phase spider")
				savingThrowAdjust = -2;

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				// A periapt cancels a negative modifier to 0 instead of adding its bonus. Phase
				// spider -2 with a periapt becomes 0, while huge spider +1 with periapt bonus 2
				// becomes 3.
				if (this.PeriaptOfProofAgainstPoisonBonus > 0)
				{
					if (savingThrowAdjust < 0)
						savingThrowAdjust = 0;
					else
						savingThrowAdjust += this.PeriaptOfProofAgainstPoisonBonus;
				}

				// The general poison bonus is added in every case, after the periapt step.
				savingThrowAdjust += this.PoisonSavingThrowBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and all is well.");
			}

			return true;
		}



		/// <summary>
		/// Uses the same name-based modifiers as the player version, but no periapt or bonus; a
		/// failed save vanquishes the target.
		/// </summary>
		private void Spider_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the spider's venom, though.");

			else
			{
				int savingThrowAdjust = 0;

				if (monster.Name == "huge spider")
					savingThrowAdjust = 1;
				else if (monster.Name == "large spider")
					savingThrowAdjust = 2;
				else if (monster.Name == "phase spider")
					savingThrowAdjust = -2;

				if (!target.SaveVsPoison(savingThrowAdjust))
				{
					Console.WriteLine("The spider's bite poisons its target!");
					target.Vanquished();
				}
			}
		}



		private bool GiantTick_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The tick latches onto you and begins draining your blood!  SPOOOOON!");
			monster.latchedOntoTarget = true;

			// rnd.Next(1, 3) yields 1 or 2, so the disease chance is 50%. It is skipped for
			// disease immunity and does not depend on a save.
			if (!this.ImmuneToDisease && rnd.Next(1, 3) == 1)  // a 50% chance
			{
				Console.WriteLine("Oh no!  You've contracted a serious disease!");
				++this.diseases;
			}

			return true;
		}



		private void GiantTick_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The tick latches onto the " + target.FullName + " and begins draining its blood!");
			monster.latchedOntoTarget = true;
		}



		private bool GiantWeasel_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its jaws latch onto you!");
			monster.latchedOntoTarget = true;
			return true;
		}



		private void GiantWeasel_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its jaws latch onto the " + target.FullName + "!");
			monster.latchedOntoTarget = true;
		}



		/// <summary>
		/// Rend needs both hands: the first attack stores 1 and the second attack checks for it
		/// before dealing an extra d8.
		/// </summary>
		private bool CarnivorousApe_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1)
				monster.stateVariable = 1;
			else if (attackOrdinal == 2 && monster.stateVariable == 1)
			{
				Console.WriteLine("The ape has hit you with both hands!  It rends you!");

				if (!this.PlayerTakeDamage(DieRoll(DieType.d8), 1, DamageType.Normal, false))
					return false;
			}

			return true;
		}



		/// <summary>
		/// Uses the marker 2 rather than 1, so the value left by a fight with the player does not
		/// count as a first-hand hit here.
		/// </summary>
		private void CarnivorousApe_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 1)
				monster.stateVariable = 2;
			else if (attackOrdinal == 2)
			{
				if (monster.stateVariable == 2)
				{
					Console.WriteLine("The ape has hit the " + target.FullName + " with both hands!  It rends it!");
					target.TakeDamage(DieRoll(DieType.d8), DamageType.Normal, 1, null, 10, null, monster);
				}
			}
		}



		/// <summary>
		/// The hug needs attack 1 or 2 with a to-hit roll of 18 or more, and only while not already
		/// latched. The flag is set before damage is taken, so it is set even if the damage returns
		/// false.
		/// </summary>
		private bool Owlbear_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!monster.latchedOntoTarget)
			{
				if (attackOrdinal == 1 || attackOrdinal == 2)
				{
					if (toHitDieRoll >= 18)
					{
						monster.latchedOntoTarget = true;

						Console.WriteLine("Oh no!  You are being hugged!  The horror!");

						if (!this.PlayerTakeDamage(DieRoll(DieType.d8x2), 2, DamageType.Normal, false))
							return false;
					}
				}
			}

			return true;
		}



		/// <summary>
		/// Same trigger as the player version. The actual to-hit roll is passed to TakeDamage where
		/// the ape handler passes 10.
		/// </summary>
		private void Owlbear_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (!monster.latchedOntoTarget)
			{
				if (attackOrdinal == 1 || attackOrdinal == 2)
				{
					if (toHitDieRoll >= 18)
					{
						monster.latchedOntoTarget = true;

						Console.WriteLine("The owlbear gives " + this.MonsterFullNameWithOrdinal(target) + " a great big hug.");

						target.TakeDamage(DieRoll(DieType.d8x2), DamageType.Normal, 2, null, toHitDieRoll, null, monster);
					}
				}
			}
		}
		

		/// <summary>
		/// Only metal armor rusts: null armor, "leather" and any name starting with "bronze " are
		/// skipped. The handler always returns true.
		/// </summary>
		private bool RustMonster_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (this.armor != null && this.armor.Name != "leather" && !this.armor.Name.StartsWith("bronze "))
			{
				// The armor's plus resists on 1 to 10: +3 survives 30% of the time, +10 or more
				// always survives, and 0 or less never does.
				if (rnd.Next(1, 11) <= this.armor.Plus)
				{
					return true;
				}

				Console.WriteLine("Oh no!  Your armor rusts and collapses to the ground!");

				this.armor = null;
			}

			return true;
		}



		/// <summary>
		/// Each hit adds one point of drain. The character ends once the drain reaches stats[0],
		/// compared as a whole number.
		/// </summary>
		private bool Shadow_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The shadow drains a point of your strength!");

			++this.strengthDrained;

			if (this.strengthDrained >= this.stats[0])
			{
				Console.WriteLine("All of your strength is now gone!  You turn into a shadow!");
				return false;
			}

			return true;
		}



		/// <summary>
		/// Plain poison check: an immune player is untouched. Otherwise the poison and periapt
		/// bonuses are summed, and a failed save returns false.
		/// </summary>
		private bool PoisonousSnake_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its fangs inject a deadly venom into your veins!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and all is well.");
			}

			return true;
		}



		private void PoisonousSnake_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the snake's venom, though.");

			else if (!target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("The snake's venom poisons its target!");
				target.Vanquished();
			}
		}



		/// <summary>
		/// Only the second attack (the tail) latches; the bite does nothing extra here.
		/// </summary>
		private bool GiantConstrictorSnake_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)  // tail attack, not bite attack
			{
				monster.latchedOntoTarget = true;
				Console.WriteLine("It coils rapidly around you and constricts!");
			}

			return true;
		}



		private void GiantConstrictorSnake_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (attackOrdinal == 2)
			{
				monster.latchedOntoTarget = true;
				Console.WriteLine("It coils rapidly around the " + target.FullName + " and constricts!");
			}
		}



		private bool PoisonousToad_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The poisonous toad is poisonous!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and all is well.");
			}

			return true;
		}



		private void PoisonousToad_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the toad's poison, though.");

			else if (!target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("The poisonous toad is poisonous!");
				target.Vanquished();
			}
		}



		private bool Cockatrice_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!this.IsImmuneToPetrification)
			{
				if (!this.SaveVsPetrification(monster))
				{
					Console.WriteLine("Oh dear.  The cockatrice's touch has turned you to stone.");
					return false;
				}
			}

			return true;
		}



		private bool Imp_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its tail stings you with lethal poison!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and are unaffected.");
			}

			return true;
		}



		private void Imp_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the poison in the imp's tail sting, though.");

			else if (!target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("The imp's tail sting is poisonous!");
				target.Vanquished();
			}
		}



		/// <summary>
		/// On a natural 20 the extra damage is 2d6 with 2 passed as the dice count, and
		/// PlayerTakeDamage's result is returned.
		/// </summary>
		private bool SubterraneanLizard_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (toHitDieRoll == 20)
			{
				Console.WriteLine("Both the lizard's's jaws clamp down on you for double damage!");
				return this.PlayerTakeDamage(DieRoll(DieType.d6x2), 2, DamageType.Normal, false);
			}

			return true;
		}



		/// <summary>
		/// Only human characters take the extra d4 head-butt. Other races are unaffected.
		/// </summary>
		private bool Minotaur_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (this.race == CharRace.Human)
			{
				Console.WriteLine("The minotaur head-butts you!");
				return this.PlayerTakeDamage(DieRoll(DieType.d4), 1, DamageType.Normal, false);
			}

			return true;
		}



		/// <summary>
		/// No check on existing incapacitation here. An unprotected failed save is immediately
		/// fatal.
		/// </summary>
		private bool SlitheringTracker_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!this.SaveVsPoison(monster))
			{
				Console.WriteLine("Oh no!  You are paralyzed!");

				if (this.IsImmuneToParalysis)
					Console.WriteLine("Or you would be, if you weren't protected from paralysis.");
				else
				{
					Console.WriteLine("And since you can't move, the slithering tracker draws");
					Console.WriteLine("all the plasma out of your body over the course of an hour.");
					return false;
				}
			}

			return true;
		}



		/// <summary>
		/// Uses the same exemptions as the gelatinous cube, but with a fixed 60 rounds. Longer
		/// existing durations are kept.
		/// </summary>
		private void SlitheringTracker_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
				target.Category != MonsterCategory.Undead &&
				target.Name != "mezzodaemon" &&
				target.Name != "gray ooze" &&
				target.Name != "rakshasa" &&
				!target.SaveVsPoison())
			{
				Console.WriteLine("The slithering tracker paralyzes its target for 60 melee rounds.");

				if (target.roundsUnableToAct < 60)
					target.roundsUnableToAct = 60;

				if (target.roundsHelpless < 60)
					target.roundsHelpless = 60;
			}
		}



		/// <summary>
		/// Same poison logic as the snake, with its own messages; a failed save returns false.
		/// </summary>
		private bool GiantAmphisbaena_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Apparently, this is a giant *poisonous* amphisbaena.");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					Console.WriteLine("Good thing you made your saving throw, Thomasina.");
				}
				else
				{
					Console.WriteLine("Yes it bit you (do you know)");
					Console.WriteLine("With its tail upon the toe,");
					Console.WriteLine("While it bit you with its head upon the heel!");
					Console.WriteLine();
					Console.WriteLine("Oh, and the poison killed you.");
					return false;
				}
			}

			return true;
		}



		private void GiantAmphisbaena_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the amphisbaena's poison, though.");

			else if (!target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("Apparently, this is a giant *poisonous* amphisbaena.");
				target.Vanquished();
			}
		}



		private bool GiantPoisonousSnake_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its fangs inject deadly venom into you!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}
				else
				{
					// The strength of the venom is rolled once per monster and kept in
					// stateVariable, so every later bite by this monster uses the same value; 0
					// means not rolled yet.
					if (monster.stateVariable == 0)
						// save this value for that particular snake infestation, since each snake's
						// poison has to be the same for that particular hit die roll
						monster.stateVariable = rnd.Next(1, 6);
							
					DieType damageDieType;
					
					// rnd.Next(1, 6) gives 1 to 5. Values 1 and 2 do no damage after a save, 3
					// gives d6, 4 gives 2d6 and 5 gives 3d6.
					switch (monster.stateVariable)
					{
						case 3:
							damageDieType = DieType.d6;
							break;
						case 4:
							damageDieType = DieType.d6x2;
							 break;
						case 5:
							damageDieType = DieType.d6x3;
							 break;
						default:
							Console.WriteLine("But you made your saving throw, and all is well.");
							return true;
					}
					
					int damage = DieRoll(damageDieType);
					
					Console.WriteLine("It's so deadly that even though you made your saving throw,");
					Console.WriteLine("you still take " + damage + " damage from it!");
					
					if (!this.PlayerTakeDamage(damage, 3, DamageType.Normal, true))
						return false;
				}
			}

			return true;
		}



		private void GiantPoisonousSnake_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
			{
				Console.WriteLine("The mezzodaemon is immune to the snake's venom, though.");
			}
			else if (!target.SaveVsPoison(0))
			{
				Console.WriteLine("The giant snake's fangs inject deadly venom into its target!");
				target.Vanquished();
			}
			else
			{
				// Shares stateVariable with the player version, so a value rolled against the
				// player also sets the damage against monsters.
				if (monster.stateVariable == 0)
					// save this value for that particular snake infestation, since each snake's
					// poison has to be the same for that particular hit die roll
					monster.stateVariable = rnd.Next(1, 6);
				
				DieType damageDieType;
				
				switch (monster.stateVariable)
				{
					case 3:
						damageDieType = DieType.d6;
						break;
					case 4:
						damageDieType = DieType.d6x2;
						break;
					case 5:
						damageDieType = DieType.d6x3;
						break;
					default:
						return;
				}

				int damage = DieRoll(damageDieType);

				Console.WriteLine("The snake's poison is so deadly that even though its target made its saving");
				Console.WriteLine("throw, it still takes " + damage + " damage from it.");
				// The dice count comes from DieRollNumberOfDice so it matches the die type chosen
				// above.
				target.TakeDamage(damage, DamageType.Normal, DieRollNumberOfDice(damageDieType), null, toHitDieRoll, null, monster);
			}
		}



		private bool GiantSpittingSnake_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("Its fangs inject deadly venom into you!");

			if (this.ImmuneToNonGaseousPoison)
			{
				Console.WriteLine("Good thing you're immune to poison!");
				return true;
			}
			else
			{
				int savingThrowAdjust = this.PoisonSavingThrowBonus + this.PeriaptOfProofAgainstPoisonBonus;

				if (!this.SaveVsPoison(monster, false, savingThrowAdjust))
				{
					return false;
				}

				Console.WriteLine("But you made your saving throw, and all is well.");
			}

			return true;
		}



		private void GiantSpittingSnake_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the snake's venom, though.");

			else if (!target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("The giant snake's fangs inject a deadly venom into its target!");
				target.Vanquished();
			}
		}



		/// <summary>
		/// Needs no incapacitation check: an unprotected failed save is fatal at once.
		/// </summary>
		private bool CarrionCrawler_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			if (!this.SaveVsPoison(monster))
			{
				if (this.IsImmuneToParalysis)
					Console.WriteLine("Its tentacle would've paralyzed you, if you weren't protected from paralysis.");
				else
				{
					Console.WriteLine("Its tentacle paralyzes you!  Then it eats you.");
					return false;
				}
			}

			return true;
		}



		/// <summary>
		/// Same exemptions as the other paralysis handlers, with a fixed 10 rounds that never
		/// shortens a longer existing duration.
		/// </summary>
		private void CarrionCrawler_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.roundsHelpless == 0 &&
			    target.Category != MonsterCategory.Undead &&
			    target.Name != "mezzodaemon" &&
			    target.Name != "gray ooze" &&
			    target.Name != "rakshasa" &&
			    !target.SaveVsPoison())
			{
				Console.WriteLine("The carrion crawler paralyzes its target for 10 melee rounds.");

				if (target.roundsUnableToAct < 10)
					target.roundsUnableToAct = 10;

				if (target.roundsHelpless < 10)
					target.roundsHelpless = 10;
			}
		}



		private bool Erinyes_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			// Fainting needs the player not already incapacitated and not immune to non-gaseous
			// poison, plus a failed save. Paralysis protection plays no part, and the handler
			// returns true on every path.
			if (this.roundsIncapacitated == 0 && !this.ImmuneToNonGaseousPoison && !this.SaveVsPoison(monster))
			{
				Console.WriteLine("The venom on her dagger is so painful, you faint!");
				this.roundsIncapacitated = DieRoll(DieType.d6);
				return true;
			}

			return true;
		}



		private void Erinyes_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
		{
			if (target.Name == "mezzodaemon")
				Console.WriteLine("The mezzodaemon is immune to the venom on her dagger, though.");

			else if (target.roundsUnableToAct == 0 && !target.SaveVsPoison(0))  // no adjustment to saving throw
			{
				Console.WriteLine("The venom on her dagger makes her target faint!");
				target.roundsUnableToAct = DieRoll(DieType.d6);
			}
		}



		private bool GreenSlime_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
		{
			Console.WriteLine("The green slime has attached itself to your flesh!");
			Console.WriteLine("It is slowly turning you into a green slime!");
			monster.latchedOntoTarget = true;
			// Latches and stores a roll of 1 to 4 (rnd.Next(1, 5)) in stateVariable, replacing any
			// earlier value on each hit.
			monster.stateVariable = rnd.Next(1, 5);
			return true;
		}
	}
}
