/*
 * Handles the casting of a group of spells inside MasterGame. Each Cast_ method takes the Spell
 * being cast, prints its narration to the console, changes shared game state and returns a bool.
 * That state includes the monsters list, lastingEffects, wielded, pseudoweapon and the round and
 * room flags continueCurrentRound and forcedRoomChange. Many handlers follow the same order:
 * choose a target with ChooseTarget or walk the room's monsters, skip monsters whose
 * playerCharacterFriendlyRoundsRemaining is above zero, let a hostile monster cancel the spell
 * through DispelMagic against spell.CasterLevel, and then apply the effect. Reversed Restoration,
 * reversed Resurrection and Shillelag return false when their weapon attack misses, Earthquake
 * always returns false, and every other path returns true.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		/// <summary>
		/// The outcome depends only on whether roomCode is RoomContents.SecretDoor, and no state
		/// changes in either branch.
		/// </summary>
		public bool Cast_StoneTell(Spell spell)
		{
			if (roomCode == RoomContents.SecretDoor)
				Console.WriteLine("\"Dude!  There's, like, totally a secret door in this room!\"");
			else
			{
				Console.WriteLine("\"Dude!  I'm, like, so totally high right now....\"");
				Console.WriteLine("You realize, much to your chagrin, that the stones are in fact stoners.");
			}
			return true;
		}
		public bool Cast_WordOfRecall(Spell spell)
		{
			Console.WriteLine("BAMF!");
			// Word of Recall and unreversed Succor both make this same pair of assignments: they
			// end the current round and set forcedRoomChange to the negative of the current room.
			continueCurrentRound = false;
			forcedRoomChange = -room;
			return true;
		}
		public bool Cast_AstralSpell(Spell spell)
		{
			Console.WriteLine("Your soul leaves your physical body behind and travels to the astral plane.");
			Console.WriteLine("However, the dungeon and all those dangerous monsters are back with your");
			Console.WriteLine("physical body on the prime material plane.  So you figure you'd better get");
			Console.WriteLine("back into your body, pronto.");
			// Prints narration only and changes no state.
			return true;
		}
		public bool Cast_Earthquake(Spell spell)
		{
			Console.WriteLine("The earth shakes violently, collapsing the dungeon down on top of you!");
			// No state changes here, and this is the only handler in the group that returns false
			// unconditionally.
			return false;
		}
		public bool Cast_Exaction(Spell spell)
		{
			// The target must be from another plane and must not be one of the eight names checked
			// below; only then does it become friendly for Int32.MaxValue rounds.
			Monster monster = ChooseTarget(false);
			if (!monster.FromAnotherPlane)
				Console.WriteLine("Exaction only works on creatures from other planes, doofus.");
			else if (monster.Name == "juiblex" || monster.Name == "asmodeus" || monster.Name == "orcus" || monster.Name == "demogorgon" || monster.Name == "baalzebul" || monster.Name == "yeenoghu" || monster.Name == "geryon" || monster.Name == "dispater")
				Console.WriteLine("Exaction doesn't work on deities.  Sorry Charlie.");
			else
			{
				Console.WriteLine("You tell the " + monster.FullName + " to attack the other monsters");
				Console.WriteLine("in the room, because they're big two-timing poopy heads who done'd him");
				Console.WriteLine("wrong.  Miraculously, he agrees.");
				// Int32.MaxValue is the same duration that Gate and Resurrection use for allies
				// that stay for the rest of the fight.
				monster.MakeFriendly(Int32.MaxValue);
			}
			return true;
		}
		public bool Cast_Gate(Spell spell)
		{
			Console.WriteLine("You open a gate to the Abyss and summon Demogorgon!");
			Program.PlayAudioFile("IndependenceDay.mid", true);
			// A new demogorgon is built from its monster type and made friendly before it is
			// added. Then AssignNewAggroTarget runs, in the same order that Resurrection uses for
			// its new ally.
			Monster monster = new Monster(FindMonsterTypeByName("demogorgon"), true);
			monster.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
			AddMonsterWhileInCombat(monster);
			AssignNewAggroTarget(monster);
			return true;
		}
		public bool Cast_HolyUnholyWord(Spell spell)
		{
			Console.WriteLine("You utter a word of great holy (unholy) power!");
			// The loop walks a copy of monsters, so Disappear or Vanquished can change the list
			// during the loop without disturbing it. Friendly monsters are skipped.
			foreach (Monster monster in new List<Monster>(monsters))
			{
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
				{
					if (monster.Name == "gray ooze")
						Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
					else if (monster.Name == "rakshasa")
						Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
					else
					{
						// A good or evil monster from another plane is sent away, and continue
						// skips the level table. Any other monster, whatever its alignment, falls
						// through to the level-based effect below.
						if (monster.IsGood() || monster.IsEvil())
						{
							if (monster.FromAnotherPlane)
							{
								Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " returns to its own plane!");
								monster.Disappear();
								continue;
							}
						}
						// The effect is chosen by level. Below 4 the monster is vanquished, 4 to 7
						// paralyses it, 8 to 11 stuns it, and 12 or more deafens it.
						if (monster.Level < 4)
							monster.Vanquished();
						else if (monster.Level < 8)
						{
							// Paralysis lasts a d4 roll times 10 rounds, so from 10 to 40. For
							// example, a roll of 3 gives 30 rounds. A monster already unable to
							// act for 40 rounds keeps 40, because each counter is only ever
							// raised.
							int rounds = DieRoll(DieType.d4) * 10;
							Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is paralyzed for " + rounds + " rounds!");
							if (monster.roundsUnableToAct < rounds)
								monster.roundsUnableToAct = rounds;
							if (monster.roundsHelpless < rounds)
								monster.roundsHelpless = rounds;
						}
						else if (monster.Level < 12)
						{
							int rounds = DieRoll(DieType.d4x2);
							Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is stunned for " + rounds + " rounds!");
							// Stunning and deafening are added as named temporary adjustments, not
							// as counters. Each cast adds another entry to the list.
							monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, rounds, "stunned"));
						}
						else
						{
							int rounds = DieRoll(DieType.d4);
							Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is deafened for " + rounds + " rounds!");
							monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-2, 0, 0, 1, rounds, "deafened"));
						}
					}
				}
			}
			return true;
		}
		public bool Cast_Regenerate(Spell spell)
		{
			// Both branches only print text and play audio, and no game state changes.
			if (spell.Reversed)
			{
				Console.WriteLine("Your next hit will cause one of the monster's limbs to fall off.");
				Console.WriteLine("Which will not change its combat capabilities whatsoever.");
			}
			else
			{
				Console.WriteLine("Any severed arms and legs you had are now miraculously regenerated!");
				Program.PlayAudioFile("HandelHallelujah.mid", true);
			}
			return true;
		}
		public bool Cast_Restoration(Spell spell)
		{
			if (spell.Reversed)
			{
				// Reversed, this is a touch attack. It needs at least one monster present, and the
				// first hostile monster that dispels it ends the spell with true.
				if (monsters.Count < 1)
				{
					Console.WriteLine("There isn't any body here to drain a level from.  More's the pity.");
				}
				else
				{
					Console.WriteLine("Energy drain requires you to touch your target.");
					foreach (Monster monster in monsters)
					{
						if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
						{
							Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
							return true;
						}
					}
					// The lasting effect is added before the touch attack is rolled, so it stays
					// in lastingEffects even when the attack misses.
					LastingEffect effect = new LastingEffect(spell.Name, spell, Int32.MaxValue);
					lastingEffects.Add(effect);
					if (wielded != null)
					{
						Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
						Console.WriteLine("as hard as you can.");
					}
					// The monster is chosen only after the dispel check and the lasting effect. A
					// miss returns false.
					if (! ChooseTarget(false).GetAttackedWithWeapon(wielded))
						return false; // Monster got lucky and wasn't hit
				}
			}
			else
			{
				// Unreversed, the spell restores one drained level: it picks the first class in
				// classes that has restorableLevelsDrained above zero, and break stops it there.
				// When no class has drained levels, nothing happens.
				foreach (CharClassInfo charClass in classes)
				{
					if (charClass.restorableLevelsDrained > 0)
					{
						RestoreDrainedLevel(charClass);
						break;
					}
				}
			}
			return true;
		}
		public bool Cast_Resurrection(Spell spell)
		{
			if (spell.Reversed)
			{
				// Reversed, the spell is refused when lastingEffects already holds an effect with
				// the same name. Otherwise it follows the same steps as reversed Restoration:
				// dispel check, lasting effect, then touch attack.
				foreach (LastingEffect effect in lastingEffects)
				{
					if (effect.name == spell.Name)
					{
						Console.WriteLine("You dolt, you've already GOT a " + spell.Name + " in effect!");
						return true;
					}
				}
				Console.WriteLine("Destruction requires you to touch the target.");
				foreach (Monster monster in monsters)
				{
					if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
						return true;
					}
				}
				LastingEffect effect2 = new LastingEffect(spell.Name, spell, Int32.MaxValue);
				lastingEffects.Add(effect2);
				if (wielded != null)
				{
					Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
					Console.WriteLine("as hard as you can.");
				}
				if (!ChooseTarget(false).GetAttackedWithWeapon(wielded))
					return false; // Monster got lucky and wasn't hit
			}
			else
			{
				Monster monster = ChooseTarget(false);
				// Only monsters of the Undead category can be raised. Any other target gets a
				// message and nothing else.
				if (monster.Category != MonsterCategory.Undead)
					Console.WriteLine("A " + monster.Name + " isn't actually dead, you know.");
				else
				{
					Console.WriteLine("The " + monster.FullName + " miraculously comes back to life!");
					Program.PlayAudioFile("HandelHallelujah.mid", true);
					Console.WriteLine("He's so grateful he starts fighting by your side.");
					// The new ally copies the undead monster's stats but is built with neutral
					// alignment, no monster category and no undead turning type, and its name gets
					// a "resurrected " prefix.
					Monster newFriend = new Monster("resurrected " + monster.Name, monster.HDType, monster.FixedMaxHitPoints, monster.AC, monster.AttacksPerRound, monster.DamageDieTypes, monster.GetDamageType(1), Alignment.Neutral,
						monster.Intelligence, monster.Size, MonsterCategory.None, monster.InitiativeType, UndeadTurningType.None, 0, monster.MagicResistance(1), null, null, null, null, null, monster.CanCastDetectInvisible, monster.CanCastDispelMagic, 0, 0, monster.Treasure);
					newFriend.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
					// The undead monster is taken out of monsters, and the new ally is added
					// through AddMonsterWhileInCombat and given an aggro target. The net effect is
					// that it is swapped for an ally with the same stats.
					monsters.Remove(monster);
					AddMonsterWhileInCombat(newFriend);
					AssignNewAggroTarget(newFriend);
					// Only a spell with a CastingClass sets employedResurrectionOrDestruction. The
					// rest period printed here uses the original monster's Level.
					if (spell.CastingClass != null)
					{
						Console.WriteLine("Unfortunately, now that you've employed a resurrection spell, you can no longer");
						Console.WriteLine("cast spells or engage in combat until you've rested for " + monster.Level + " days.");
						employedResurrectionOrDestruction = true;
					}
				}
			}
			return true;
		}
		public bool Cast_Succor(Spell spell)
		{
			Console.WriteLine("you break the specially prepared object, say the magic word, and");
			// The reversed form only prints text. The unreversed form ends the round and forces a
			// room change in the same way as Word of Recall.
			if (spell.Reversed)
				Console.WriteLine("are transported to the location of the object (that is, right here).");
			else
			{
				Console.WriteLine("are instantly transported to your sanctuary.");
				continueCurrentRound = false;
				forcedRoomChange = -room;
			}
			return true;
		}

		public bool Cast_Symbol(Spell spell)
		{
			Console.WriteLine("Which symbol would you like to inscribe?");
			// symbolToWrite starts at 0, and TryParse also sets it to 0 when parsing fails, so the
			// loop keeps asking until a number from 1 to 8 is entered. For example, "9" fails the
			// range check and "x" fails the parse, and both loop again.
			int symbolToWrite = 0;
			// MagicUser gets eight symbols and every other class gets the three-symbol list in the
			// else branch. Both branches ask for a choice first and make the dispel check
			// afterwards.
			if (spell.SpellClass == CharClass.MagicUser)
			{
				Console.WriteLine("[1] death");
				Console.WriteLine("[2] discord");
				Console.WriteLine("[3] fear");
				Console.WriteLine("[4] hopelessness");
				Console.WriteLine("[5] insanity");
				Console.WriteLine("[6] pain");
				Console.WriteLine("[7] sleep");
				Console.WriteLine("[8] stunning");
				do
				{
					Console.Write("Your choice? ");
					if (!Int32.TryParse(Console.ReadLine(), out symbolToWrite))
						Console.WriteLine("That's not right!  That's not even wrong!");
					else if (symbolToWrite < 1 || symbolToWrite > 8)
						Console.WriteLine("That's not one of the choices, is it then.");
				} while (symbolToWrite < 1 || symbolToWrite > 8);
				Console.WriteLine("You write magical runes on the wall.");
				// After the runes are written, the first hostile monster whose DispelMagic
				// succeeds cancels the whole symbol. The method still returns true.
				foreach (Monster monster in monsters)
				{
					if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels them!");
						return true;
					}
				}
				switch (symbolToWrite)
				{
					case 1: // death
						// The death symbol works from an 80 hit point budget. Each hostile monster
						// that is not gray ooze and whose HitPoints fit in the remaining budget is
						// vanquished, and its hit points are subtracted. For example, with
						// monsters of 30, 60 and 40 HP, the first one dies and leaves 50, the
						// second one is skipped, and the third one dies and leaves 10.
						int death_hp = 80;
						foreach (Monster monster in new List<Monster>(monsters))
						{
							// Gray oozes are impervious to spells [MM p.50]
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.HitPoints <= death_hp)
							{
								death_hp -= monster.HitPoints;
								monster.Vanquished();
								if (death_hp <= 0)
									break;
							}
						}
						// The budget can only still be 80 if nobody was subtracted from it. That
						// makes it the test for the "nobody died" message.
						if (death_hp == 80)
						{
							Console.WriteLine("Unfortunately, nobody died.");
							Console.WriteLine("(A symbol of death only affects up to 80 hit points of creatures, y'know.)");
						}
						break;
					case 2: // discord
						if (monsters.Count == 1)
							Console.WriteLine("The " + monsters[0].FullName + " starts bickering with itself!");
						else
							Console.WriteLine("They all start bickering with each other!");
						foreach (Monster monsterA in monsters)
						{
							// Only hostile monsters without an aggroTarget that are not gray ooze
							// are affected. Each of them stops latching and won't attack unless
							// attacked. With a d2 roll of 1, it is also paired against monsters of
							// a different alignment.
							if (monsterA.playerCharacterFriendlyRoundsRemaining <= 0 && monsterA.aggroTarget == null && monsterA.Name != "gray ooze")
							{
								monsterA.latchedOntoTarget = false;
								monsterA.cantAttackUnlessAttacked = true;
								if (DieRoll(DieType.d2) == 1)
								{
									foreach (Monster monsterB in monsters)
									{
										// Monster A never matches itself, because the alignments
										// must differ. Each such monster B without a target is
										// paired with A, so A ends up targeting the last match
										// while every earlier match keeps A as its target. Because
										// A now has an aggroTarget, the outer loop won't touch it
										// again.
										if (monsterB.Align != monsterA.Align && monsterB.aggroTarget == null)
										{
											Console.WriteLine(MonsterFullNameWithOrdinal(monsterA, true) + " attacks " + MonsterFullNameWithOrdinal(monsterB, false) + "!");
											monsterA.latchedOntoTarget = monsterB.latchedOntoTarget = false;
											monsterA.aggroTarget = monsterB;
											monsterB.aggroTarget = monsterA;
										}
									}
								}
							}
						}
						Console.WriteLine("So long as you don't attack, they won't attack you.");
						break;
					case 3: // fear
						foreach (Monster monster in new List<Monster>(monsters))
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
							{
								// Fear skips gray ooze and night hag and passes -4 to SaveVsMagic,
								// where hopelessness passes 0. A monster that fails the save
								// flees.
								if (monster.Name == "gray ooze")
									Console.WriteLine("Gray oozes aren't harmed by spells.");
								else if (monster.Name == "night hag")
									Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
								else if (monster.SaveVsMagic(-4))
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " made its saving throw.");
								else
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " flees in fear!  Run away!  Run away!");
									monster.Flee();
								}
							}
						}
						break;
					case 4: // hopelessness
						foreach (Monster monster in new List<Monster>(monsters))
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze")
							{
								if (monster.SaveVsMagic(0))
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " made its saving throw.");
								else
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " turns away in dejection!");
									monster.Flee();
								}
							}
						}
						break;
					case 5: // insanity
						// Insanity uses the same budget method as death, with 120 hit points.
						// rnd.Next(1, 101) gives a value from 1 to 100: 1 to 10 flees (10%), 11 to
						// 60 stands confused (50%), 61 to 80 turns friendly (20%), and 81 to 100
						// keeps fighting (20%).
						int insanity_hp = 120;
						foreach (Monster monster in new List<Monster>(monsters))
						{
							// Gray oozes are impervious to spells [MM p.50]
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.HitPoints <= insanity_hp)
							{
								insanity_hp -= monster.HitPoints;
								Console.Write(MonsterFullNameWithOrdinal(monster, true) + " ");
								int whatNow = rnd.Next(1, 101);
								if (whatNow <= 10)
								{
									Console.WriteLine("wanders away confused.");
									monster.Flee();
								}
								else if (whatNow <= 60)
								{
									Console.WriteLine("stands around confused.");
									monster.cantAttackUnlessAttacked = true;
								}
								else if (whatNow <= 80)
								{
									Console.WriteLine("turns and attacks its comrades!");
									monster.MakeFriendly(Int32.MaxValue);
								}
								else
									Console.WriteLine("continues attacking you.  Too bad.");
								if (insanity_hp <= 0)
									break;
							}
						}
						break;
					case 6: // pain
						// The loop walks monsters directly, without a copy, because it only
						// changes adjustments and never calls Flee or Vanquished.
						foreach (Monster monster in monsters)
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze")
							{
								// Gray oozes are impervious to spells [MM p.50]
								int duration = DieRoll(DieType.d10x2) * 10;
								Monster.TemporaryAdjustment existingTemporaryAdjustment = monster.GetNamedAdjustment("symbol of pain");
								if (existingTemporaryAdjustment == null)
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " goes \"OW! OW! OW!\".");
									monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, duration, "symbol of pain"));
								}
								else if (existingTemporaryAdjustment.roundsRemaining < duration)
									existingTemporaryAdjustment.roundsRemaining = duration;
							}
						}
						break;
					case 7: // sleep
						Console.WriteLine("\u000E Lullaby ... and goodnight ... \u000E");
						if (! ActiveClassesInclude(CharClass.Bard))
							Console.WriteLine("(You sure you wouldn't rather be running a bard?)");
						Program.PlayAudioFile("Brahms.mid", true);
						foreach (Monster monster in new List<Monster>(monsters))
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
							{
								int hitDicePlus;
								// Monsters with 8+1 hit dice or more are immune. For example, 8+0
								// can still sleep, while 8+1 or 9+0 cannot. The checks below this
								// one are made in order, and the first that matches decides the
								// message.
								int hitDice = Monster.HitDiceAndPlusForHitDieType(monster.HDType, out hitDicePlus);
								if (hitDice > 8 || (hitDice == 8 && hitDicePlus >= 1))
									Console.WriteLine("This symbol has no effect on creatures with 8+1 or more hit dice.");
								else if (monster.Category == MonsterCategory.Undead)
									Console.WriteLine("Sleephasnoeffectuponundead.");
								else if (monster.Name == "doppleganger")
									Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
								else if (monster.Name == "banshee")
									Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
								else if (monster.Name == "night hag")
									Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
								else if (monster.Name == "manes" || monster.Name == "lemure")
								{
									// Manes and Lemures are immune to sleep, charm, and hold spells [DMG p.21]
									Console.WriteLine("A " + monster.Name + " is like an undead with respect to sleep and charm spells.");
									Console.WriteLine("In other words: Tough luck, kid.");
								}
								else if (monster.Name == "gray ooze") // Gray oozes are impervious to spells [MM p.50]
									Console.WriteLine("\"Hah!\" says the gray ooze.  \"Your puny spells can't harm ME!\"");
								else if (monster.Name == "elf" && rnd.Next(1, 11) > 1)
									Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
								else
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is asleep!  You can hack it to bits!");
									// Sleep lasts 10 times (d12 + 4) rounds, which is 50 to 160.
									// For example, a roll of 7 gives 110. Both counters are only
									// ever raised, never shortened.
									int sleepRounds = 10 * (DieRoll(DieType.d12) + 4);
									if (monster.roundsUnableToAct < sleepRounds)
										monster.roundsUnableToAct = sleepRounds;
									if (monster.roundsHelpless < sleepRounds)
										monster.roundsHelpless = sleepRounds;
								}
							}
						}
						break;
					case 8: // stunning
						// Stunning uses the hit point budget method again, this time with 160 hit
						// points. Unlike Holy Word's paralysis, it raises only roundsUnableToAct
						// and leaves roundsHelpless as it is.
						int stunning_hp = 160;
						foreach (Monster monster in new List<Monster>(monsters))
						{
							// Gray oozes are impervious to spells [MM p.50]
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.HitPoints <= stunning_hp)
							{
								int duration = DieRoll(DieType.d4x3);
								Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is stunned for " + duration + " rounds!");
								stunning_hp -= monster.HitPoints;
								if (monster.roundsUnableToAct < duration)
									monster.roundsUnableToAct = duration;
								if (stunning_hp <= 0)
									break;
							}
						}
						break;
				}
			}
			else
			{
				Console.WriteLine("[1] hopelessness");
				Console.WriteLine("[2] pain");
				Console.WriteLine("[3] persuasion");
				// The non-MagicUser branch validates input in the same way as the MagicUser
				// branch, over the range 1 to 3.
				int symbolToWriteC = 0;
				do
				{
					Console.Write("Your choice? ");
					if (!Int32.TryParse(Console.ReadLine(), out symbolToWriteC))
						Console.WriteLine("That's not right!  That's not even wrong!");
					else if (symbolToWriteC < 1 || symbolToWriteC > 3)
						Console.WriteLine("That's not one of the choices, is it then.");
				} while (symbolToWriteC < 1 || symbolToWriteC > 3);
				// glowDuration is CasterLevel times 10 and is only printed. For example, a level 7
				// caster sees 70 rounds. No state records it.
				int glowDuration = spell.CasterLevel * 10;
				Console.WriteLine("You write a glyph in the air that glows for " + glowDuration + " rounds.");
				foreach (Monster monster in monsters)
				{
					if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels them!");
						return true;
					}
				}
				switch (symbolToWriteC)
				{
					// In this branch, all three symbols skip rakshasa as well as gray ooze.
					case 1: // hopelessness
						foreach (Monster monster in new List<Monster>(monsters))
						{
							// Gray oozes are impervious to spells [MM p.50]
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.Name != "rakshasa")
							{
								if (monster.SaveVsMagic(0))
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " made its saving throw.");
								else
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " turns away in dejection!");
									monster.Flee();
								}
							}
						}
						break;
					case 2: // pain
						foreach (Monster monster in monsters)
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.Name != "rakshasa")
							{
								// Like the MagicUser pain symbol, this refreshes a single "symbol
								// of pain" adjustment for each monster instead of stacking them.
								int duration = DieRoll(DieType.d10x2) * 10;
								Monster.TemporaryAdjustment existingTemporaryAdjustment = monster.GetNamedAdjustment("symbol of pain");
								if (existingTemporaryAdjustment == null)
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " goes \"OW! OW! OW!\".");
									monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, duration, "symbol of pain"));
								}
								else if (existingTemporaryAdjustment.roundsRemaining < duration)
									existingTemporaryAdjustment.roundsRemaining = duration;
							}
						}
						break;
					case 3: // persuasion
						foreach (Monster monster in new List<Monster>(monsters))
						{
							if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.Name != "rakshasa")
							{
								// Gray oozes are impervious to spells [MM p.50]
								if (monster.SaveVsMagic(0))
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " made its saving throw.");
								else
								{
									Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " becomes your bestest buddy!");
									// Persuasion makes a monster friendly for a d20 roll times 10
									// rounds, so from 10 to 200.
									monster.MakeFriendly(DieRoll(DieType.d20) * 10);
								}
							}
						}
						break;
				}
			}
			return true;
		}
		public bool Cast_WindWalk(Spell spell)
		{
			Console.WriteLine("You become vapor and float.");
			// The first hostile monster that dispels the spell ends it, and nothing is recorded.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
				{
					Console.WriteLine("Sadly, " + MonsterFullNameWithOrdinal(monster, false) + " dispels your fun.");
					return true;
				}
			}
			// The spell is stored through PutInLastingSpellsOnce for CasterLevel times 60. For
			// example, a level 9 caster gets 540.
			PutInLastingSpellsOnce(spell, spell.CasterLevel * 60);
			return true;
		}
		public bool Cast_AnimalFriendship(Spell spell)
		{
			Monster monster = ChooseTarget(false);
			// The target must be an animal category with Intelligence from 1 to 4 inclusive, and
			// it must also fail its save. Success removes it through Flee instead of making it an
			// ally.
			if (monster.Category != MonsterCategory.NonPersonMammal && monster.Category != MonsterCategory.NonMammalAnimal)
				Console.WriteLine("Too bad this isn't an animal!");
			else if (monster.Intelligence < 1)
				Console.WriteLine("It's too stupid to be ANYBODY's friend, let alone yours.");
			else if (monster.Intelligence > 4)
				Console.WriteLine("It's too smart to fall for THAT old trick.");
			else if (monster.SaveVsMagic(0))
				Console.WriteLine("The lucky devil, it made its saving throw!");
			else
			{
				Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " becomes very friendly,");
				Console.WriteLine("starts rubbing against your leg, realizes how incredibly hungry it is for");
				Console.WriteLine("having waited YEARS in this dungeon just to trounce on someone, and leaves.");
				monster.Flee();
			}
			return true;
		}
		public bool Cast_Ceremony(Spell spell)
		{
			if (monsters.Count <= 0)
				Console.WriteLine("It sure is a boring ceremony with no one else around to watch it.");
			else
				Console.WriteLine("\"I now pronounce you monster and wife.\"");
			return true;
		}
		public bool Cast_DetectBalance(Spell spell)
		{
			Console.WriteLine("Nope, the dungeon's on a bit of a slant.");
			return true;
		}
		public bool Cast_DetectPoison(Spell spell)
		{
			// The header is always printed. foundPoison records whether any line followed it,
			// which decides whether the "None of them" line closes the list.
			bool foundPoison = false;
			Console.WriteLine("The following monsters in this room have poison:");
			foreach (Monster monster in monsters)
			{
				// Poison is detected only by matching monster names: exact names, any name ending
				// in " spider", or any name containing "poisonous".
				if (monster.Name == "giant centipede" || monster.Name == "chromatic dragon" || monster.Name.EndsWith(" spider") || monster.Name.Contains("poisonous") || monster.Name == "imp" ||
					monster.Name == "giant amphisbaena" || monster.Name == "giant spitting snake" || monster.Name == "erinyes" ||
					monster.Name == "medusa" || monster.Name == "wyvern" || monster.Name == "spirit naga" || monster.Name == "guardian naga" ||
					monster.Name == "geryon" || monster.Name == "orcus" || monster.Name == "baalzebul")
				{
					Console.WriteLine("* " + MonsterFullNameWithOrdinal(monster, true));
					foundPoison = true;
				}
			}
			// The caster is listed when it carries any poisons or when its wielded weapon has a
			// poison other than WeaponPoison.None.
			if (poisons.Count > 0 || (wielded != null && wielded.poison != WeaponPoison.None))
			{
				Console.WriteLine("* You.  You monster.");
				foundPoison = true;
			}
			if (!foundPoison)
				Console.WriteLine("None of them.  They can't possibly hurt you.  <whistles nonchalantly>");
			return true;
		}
		public bool Cast_DetectSnaresAndPits(Spell spell)
		{
			Console.WriteLine("Well, there's a snare & pit about a hundred leagues from here in Deepest");
			Console.WriteLine("Darkest Africa, but I think the Burmese tiger in it would not take kindly to");
			Console.WriteLine("having its peace disturbed.");
			return true;
		}
		public bool Cast_Entangle(Spell spell)
		{
			Console.WriteLine("After wasting your attack casting this spell, you realize there's not a single");
			Console.WriteLine("grass, weed, bush, or even tree growing through the stone-and-mortar of this");
			Console.WriteLine("dungeon's floor.");
			return true;
		}
		public bool Cast_FaerieFire(Spell spell)
		{
			Console.WriteLine("You outline every monster in this room with an eerie lavender glow.");
			Console.WriteLine("This makes them look like they belong in a Pride parade.");
			Console.WriteLine("It also makes it easier for you to hit them, worsening their AC by 2.");
			foreach (Monster monster in monsters)
			{
				// Unlike the other dispel checks in this group, only a monster with
				// CanCastDispelMagic can try to cancel Faerie Fire.
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.CanCastDispelMagic && monster.DispelMagic(spell.CasterLevel))
				{
					Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
					return true;
				}
			}
			foreach (Monster monster in monsters)
			{
				// A monster that already has a "faerie fire" adjustment gets no second one, and
				// its existing adjustment keeps its remaining time. A new adjustment lasts 4 times
				// CasterLevel rounds.
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.GetNamedAdjustment("faerie fire") == null)
					monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(0, 0, 2, 1, 4 * spell.CasterLevel, "faerie fire"));
			}
			return true;
		}
		public bool Cast_InvisibilityToAnimals(Spell spell)
		{
			// Every hostile monster is checked in turn, and any one of them can abort the whole
			// spell with true: a non-animal, a monster with Intelligence of 6 or more, a
			// successful DispelMagic, or DetectInvisible returning true. The last of these aborts
			// without a message.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
				{
					if (monster.Category != MonsterCategory.NonPersonMammal && monster.Category != MonsterCategory.NonMammalAnimal)
					{
						Console.WriteLine("You really ought to look up the definition of \"animal\" some time,");
						// name here is the MasterGame field, used as it stands in the message.
						Console.WriteLine(name + " the ... er ... \"druid.\"");
						return true;
					}
					if (monster.Intelligence >= 6)
					{
						Console.WriteLine(Plural(monster.Name) + " are too smart to fall for that old trick.");
						return true;
					}
					else if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " dispels it!");
						return true;
					}
					else if (monster.DetectInvisible(out _))
						return true;
				}
			}
			// The effect below is reached only when no monster aborted the spell. With an empty
			// room, it returns before monsters[0] is read.
			if (monsters.Count == 0)
				return true;
			Console.Write("The ");
			// The message names only the first monster, in plural form when more than one monster
			// is present, even if the group is mixed.
			if (monsters.Count > 1)
				Console.Write(Plural(monsters[0].FullName));
			else
				Console.Write(monsters[0].FullName);
			Console.WriteLine(" here lost track of you.  Where are you?  The shadow knows!");
			foreach (Monster monster in monsters)
			{
				// Monsters that already have an aggroTarget keep fighting. Only the others are set
				// so that they won't attack unless attacked.
				if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.aggroTarget == null)
				{
					monster.cantAttackUnlessAttacked = true;
				}
			}
			return true;
		}
		public bool Cast_LocateAnimals(Spell spell)
		{
			// Only the first monster in the list is checked for an animal category.
			if (monsters.Count > 0 && (monsters[0].Category == MonsterCategory.NonPersonMammal || monsters[0].Category == MonsterCategory.NonMammalAnimal))
				Console.WriteLine("You Detect Animals right under your nose.");
			else
				Console.WriteLine("Yep, there are some animals lurking about somewhere, all right.");
			return true;
		}
		public bool Cast_PassWithoutTrace(Spell spell)
		{
			Console.WriteLine("Okay, the monsters that are about to pound on you will have no idea of your");
			Console.WriteLine("whereabouts a day-and-a-half from now.");
			return true;
		}
		public bool Cast_PredictWeather(Spell spell)
		{
			Console.WriteLine("Cloudy skies, with a fifty percent chance of rain over the greater Middle Earth");
			Console.WriteLine("basin.  Highs upwards of 600 degrees in Salamanderville, lows as low as -459 in");
			Console.WriteLine("Brown Mold City.  And now for the sports news. . . .");
			return true;
		}
		public bool Cast_PurifyWater(Spell spell)
		{
			// Neither branch changes any state.
			if (spell.Reversed)
			{
				Console.WriteLine("You couldn't go tinkle in a corner somewhere, you just HAD to go in the");
				Console.WriteLine("water supply, didn't you!  Well, now look what you've done.");
			}
			else
				Console.WriteLine("Wow, that well water in your waterskin is REALLY pure stuff now!");
			return true;
		}
		public bool Cast_Shillelag(Spell spell)
		{
			Console.WriteLine("\"FORM BLAZING CLUB!\"");
			Console.WriteLine("You immediately try to smash your opponent with your new weapon.");
			// The target is chosen before the pseudoweapon is built. The attack is then made at
			// once with the new shillelag.
			Monster monster = ChooseTarget(false);
			pseudoweapon = new Weapon("shillelag", DieType.d4x2_minus_1, DieType.d4, 1, 1, Weapon.SpecialPower.None, true, false, false, 0, 0);
			// pseudoweapon replaces any earlier one and lasts CasterLevel rounds. For example, a
			// level 5 caster gets 5 rounds.
			pseudoweaponRoundsRemaining = spell.CasterLevel;
			if (!monster.GetAttackedWithWeapon(pseudoweapon))
				return false; // Monster got lucky and wasn't hit
			return true;
		}
	}
}
