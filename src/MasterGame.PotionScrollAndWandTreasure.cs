using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		private void GetPotionTreasure()
		{
			// A d4 result of 1 (one chance in four) gives a plaid potion, which is used on the
			// spot and never added to the items; any other result gives a normal potion that is
			// kept.
			if (DieRoll(DieType.d4) == 1)
			{
				// It's a plaid potion.
				Console.WriteLine("A plaid potion.");
				bool permanentStatIncreaseRealized = false;
				Abilities ability;
				// Walks the abilities from Cha down to Str and stops at the first one that can be
				// raised. Charisma is tried first and Strength last, so only one ability ever goes
				// up per potion.
				for (ability = Abilities.Cha; (int)ability >= (int)Abilities.Str; ability--)
				{
					if (PermanentlyIncreaseStatByOne(ability))
					{
						Console.WriteLine("You quaff it and feel a sudden surge of " + this.StatName[(int)ability] + ".");
						permanentStatIncreaseRealized = true;
						break;
					}
				}
				// The fallbacks run in a fixed order: exceptional strength first, then a single
				// hit point, then 500 gp once nothing else can be raised.
				if (permanentStatIncreaseRealized == false)
				{
					// Check if it's possible to increase exceptional strength.
					// Not possible if maximum strength is lower than 18.
					// Not possible if exceptional strength is as high as possible in this implementation (X00; no 18(XX)).
					// Not possible for halflings because their strength cannot rise above 17.
					if (this.races[(int)this.race].maxStats[(int)Abilities.Str] >= 18 && this.exceptionalStats[(int)Abilities.Str] < 100 && this.race != CharRace.Halfling)
					{
						// Exceptional strength rises in steps of 10 and is capped at 100. For
						// example, 95 becomes 105, which is clamped back to 100.
						this.exceptionalStats[(int)Abilities.Str] += 10;
						if (this.exceptionalStats[(int)Abilities.Str] > 100)
							this.exceptionalStats[(int)Abilities.Str] = 100;
						Console.WriteLine("You drink it and feel a sudden surge of exceptional strength.");
					}
					else if (MaxHP < MaxRollableHitPoints)
					{
						// Otherwise the statistics are at their maximum -- check if there's room to increase our hit points.
						Console.WriteLine("You chug it and feel a sudden surge of hit points.");
						// Exactly one hit point is added: the first hit die roll that is below its
						// die's maximum goes up by one, and then both loops stop.
						Console.WriteLine("Well, hit point (singular), anyway.");
						// Hope that class order doesn't matter . . .
						foreach (CharClassInfo c in this.classes)
						{
							// Set when a roll has been raised, so the outer foreach stops after
							// the inner loop breaks. Without it, every class in the list would
							// gain a point.
							bool going_into_next_loop_and_exit_foreach_loop = false;
							for (int i = 0; i < c.hitDieRolls.Count; i++)
							{
								DieType d;
								// The first roll uses the class's first-level hit dice only when
								// that entry is a single die and hit dice start at level 1. Every
								// other roll is checked against the per-level die, so the maximum
								// matches the die that produced the roll.
								if (i == 0 && DieRollNumberOfDice(this.classCatalog[(int)c.char_class].hitDiceAtFirstLevel) == 1 && c.firstLevelForHitDice == 1)
									d = this.classCatalog[(int)c.char_class].hitDiceAtFirstLevel;
								else
									d = this.classCatalog[(int)c.char_class].hitDieEachSubsequentLevel;
								// Rolls already at their die's high end are skipped. MaxHP <
								// MaxRollableHitPoints guarantees that at least one roll in some
								// class can still go up.
								if (c.hitDieRolls[i] < DieRollHighEnd(d)) // Found somewhere not maxed out.
								{
									c.hitDieRolls[i]++;
									going_into_next_loop_and_exit_foreach_loop = true;
									break;
								}
							}
							if (going_into_next_loop_and_exit_foreach_loop)
								break;
						}
					}
					else
					{
						// Finally get out of that train of ifs and elses.
						Console.WriteLine("Realizing that your stats are already at maximum, you store this for the 500 gp");
						Console.WriteLine("it'll be worth."); // And then look thoughtfully into the distance.
						// Reached only when no ability, no exceptional strength and no hit die can
						// be raised.
						this.gold += 500;
					}
				}
			}
			else
			{
				GeneralMagicItem i = GeneratePotion();
				Console.WriteLine("A " + i.Name + "!");
				this.magicItems.Add(i);
				// Can you use it?
				bool canUseIt = false;
				// The item is usable if any one of its allowed classes is among the character's
				// active classes.
				foreach (CharClass i2 in i.classesAllowed)
				{
					if (this.ActiveClassesInclude(i2))
					{
						canUseIt = true;
						break;
					}
				}
				if (!canUseIt)
					Console.WriteLine("Too bad you can't use it!");
			}
		}
		private void GetScrollTreasure()
		{
			// For spell scrolls, number > 0 leads to the early return below. Every other path
			// leaves a protection scroll in m, which the shared code at the end reports and
			// stores.
			GeneralMagicItem m = null;
			// 85% chance for a spell scroll, 15% for a protection scroll.
			if (rnd.Next(1,101) <= 85)
			{
				// Brace yourselves: here comes the first brand-new(ish) implementation of the Dungeon Master's Guide 2 tables since 2.1, I think.
				// MAYBE!  I'm for the moment quite sure it happened.
				// Not randomizing how many -- the modal number is literally 1 in all of them.  I think this is the very first time I've got an amalgamated number (1/1d2) in HUtMSiTaPOttNR.
				// Also noting that this table is the most consistent between editions -- it is d3,DMG in 1st edition, in 2e it's d6+1 in 2.5 and a d10+2 before that, and
				// in 3.5 it lost its table and was given some text that changed the d20+1 to a 3d6 roll, which . . . I think might have a higher average.  The examples all had
				// levels 1 through 5, anyway.
				int number = 0;
				DieType die1 = DieType.None;
				DieType die2 = DieType.None;
				// A d100 roll picks the number of scrolls and the dice used to pick the spell
				// level. Where two dice are set, die1 serves arcane spells and die2 serves divine
				// spells.
				int v = rnd.Next(1,101);
				if (v <= 10)
				{
					number = 1;
					die1 = DieType.d4;
				}
				else if (v <= 16)
				{
					number = 1;
					die1 = DieType.d6;
				}
				else if (v <= 19)
				{
					number = 1;
					die1 = DieType.d8_1;
					die2 = DieType.d6_1;
				}
				else if(v <= 24)
				{
					number = 2;
					die1 = DieType.d4;
				}
				else if (v <= 27)
				{
					number = 2;
					die1 = DieType.d8;
					die2 = DieType.d6;
				}
				else if (v <= 32)
				{
					number = 3;
					die1 = DieType.d4;
				}
				else if (v <= 35)
				{
					number = 3;
					die1 = DieType.d8_1;
					die2 = DieType.d6_1;
				}
				else if (v <= 39)
				{
					number = 4;
					die1 = DieType.d6;
				}
				else if (v <= 42)
				{
					number = 4;
					die1 = DieType.d8;
					die2 = DieType.d6;
				}
				else if (v <= 46)
				{
					number = 5;
					die1 = DieType.d6;
				}
				else if (v <= 49)
				{
					number = 5;
					die1 = DieType.d8;
					die2 = DieType.d6;
				}
				else if (v <= 52)
				{
					number = 6;
					die1 = DieType.d6;
				}
				else if (v <= 54)
				{
					number = 6;
					die1 = DieType.d6_2;
					die2 = DieType.d4_2;
				}
				else if (v <= 57)
				{
					number = 7;
					die1 = DieType.d8;
				}
				else if (v <= 59)
				{
					number = 7;
					die1 = DieType.d8_1;
				}
				else if (v <= 60)
				{
					number = 7;
					die1 = DieType.d6_3;
					die2 = DieType.d4_3;
				}
				else if (v <= 62)
				{
					// Spell-scroll results 61 to 100 give protection scrolls instead; these leave
					// number at 0, so they skip the spell block.
					m = new GeneralMagicItem("scroll of protection -- demons", 12500, 2500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 64)
				{
					m = new GeneralMagicItem("scroll of protection -- devils", 12500, 2500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 70)
				{
					// The DMG 2 has the general categories all the way down before going into details on each of them, and the general stuff is often in the wrong spot in the list
					// (i.e. "all protection scrolls" was in the 70s for a while, but the details were "air/earth/fire/water", not "all", and "all lycanthropes" came between
					// "werebeavers" and "werewolves").  Just going ahead and doing what I see fit, but noting that the air/earth/fire/water thing isn't something that can appear
					// all by itself -- "scroll of protection -- all" might not be evenly distributed within this 5-number range or something like that.
					// There *is* an example of "scroll of protection -- all" shown for Pixie-Mall, though.
					v = rnd.Next(1,101);
					String details;
					if (v <= 15)
						details = "air";
					else if (v <= 30)
						details = "earth";
					else if (v <= 45)
						details = "fire";
					else if (v <= 60)
						details = "water";
					else
						details = "all";
					m = new GeneralMagicItem("scroll of protection -- " + details + " elementals", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 76)
				{
					// Trickiness.  And there's a difference between "shape-changers" and "all lycanthropes"!  This is pretty precise!
					v = rnd.Next(1,101);
					String details;
					if (v <= 5)
						details = "werebears";
					else if (v <= 10)
						details = "wereboars";
					else if (v <= 20)
						details = "wererats";
					else if (v <= 25)
						details = "weretigers";
					else if (v <= 40)
						details = "werewolves";
					else if (v <= 40)
						details = "werebeavers";
					else if (v <= 98)
						details = "all lycanthropes";
					else
						details = "shape-changers";
					m = new GeneralMagicItem("scroll of protection -- " + details, 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 82)
				{
					m = new GeneralMagicItem("scroll of protection -- magic", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 87)
				{
					m = new GeneralMagicItem("scroll of protection -- petrification", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 92)
				{
					m = new GeneralMagicItem("scroll of protection -- possession", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else
				{
					m = new GeneralMagicItem("scroll of protection -- undead", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				// The spell-scroll path announces, stores and checks each scroll itself, then
				// returns before the shared reporting below, so no scroll is added twice.
				if (number > 0)
				{
					// What type should it be?  Very rough approximation of "optimal use of magic-user/illusionist spells" by giving a chance for it to be useless to the party but useful for the player.
					CharClass[] ccs;
					SpellCatalogEntry[][] spellCatalog;
					DieType die;

					// 70% of spell scrolls are arcane (10% of those illusionist, 90% magic-user).
					// The other 30% are divine (25% of those druid, 75% cleric).
					if (rnd.Next(1,101) <= 70)
					{
						// Top level spells.
						die = die1;
						if (rnd.Next(1,101) <= 10)
						{
							// ccs[0] supplies the class name in the scroll's title, so the
							// spellcasting class must stay first in each array.
							ccs = new CharClass[] { CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin };
							spellCatalog = this.spellCatalogIllusionist;
						}
						else
						{
							ccs = new CharClass[] { CharClass.MagicUser, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin };
							spellCatalog = this.spellCatalogMagicUser;
						}
					}
					else
					{
						// Divine spells.
						if (die2 == DieType.None)
							die = die1;
						else
							die = die2;
						// Divine scrolls use die2 when the table row set one, and otherwise fall
						// back to die1.
						if (rnd.Next(1,101) <= 25)
						{
							ccs = new CharClass[] { CharClass.Druid, CharClass.Bard, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin };
							spellCatalog = this.spellCatalogDruid;
						}
						else
						{
							ccs = new CharClass[] { CharClass.Cleric };
							spellCatalog = this.spellCatalogCleric;
						}
					}
					// This is from the GetScroll method of 4e HUtMSiTaPOttNR.
					String nameOfClassScrollIsAssociatedWithBecausePluralMakesReferenceCumbersomeAlso = classCatalog[(int)ccs[0]].name;
					if (number > 1)
						Console.WriteLine(number + " scrolls with " + nameOfClassScrollIsAssociatedWithBecausePluralMakesReferenceCumbersomeAlso + " spells on them!  They are:");
					bool usedAllOfThem = false;
					bool of_them_we_could_use_at_least_one = false;
					// Each scroll rolls its own level and its own spell, and each is a separate
					// item.
					for (int i = 0; i < number; i++)
					{
						int z = DieRoll(die);
						// Caps the rolled level at the number of levels in the catalog. For
						// example, a roll of 9 against a catalog with 7 levels picks level 7.
						// Index z-1 is then valid as long as the roll is at least 1.
						if (z > spellCatalog.Length) // So d100-redixed-with-6-sides-applied tables don't give undefined elements like d6-redixed-with-6-sides-applied scroll protection tables
							z = spellCatalog.Length;
						SpellCatalogEntry[] scs = spellCatalog[z-1];
						// Picks one spell uniformly from the chosen level; rnd.Next's upper bound
						// is exclusive, so the index stays in range.
						SpellCatalogEntry sc = scs[rnd.Next(0, scs.Length)];
						String reversedOrNot;
						// Reversible spells have an even chance of appearing under their reversed
						// name.
						if (sc.reversible && DieRoll(DieType.d2) == 1)
							reversedOrNot = sc.reversedName;
						else
							reversedOrNot = sc.name;
						// Value and price scale with the spell level. For example, a level 3
						// scroll gets 900 and 300.
						m = new GeneralMagicItem(nameOfClassScrollIsAssociatedWithBecausePluralMakesReferenceCumbersomeAlso + " scroll of " + reversedOrNot, z*300, z*100, new List<MagicItemWearSlot>(), ccs);
						this.magicItems.Add(m);
						Console.Write("A " + m.Name);
						// A lone scroll gets "!" and its own message if unusable. With several
						// scrolls, the unusable result is summarised once after the loop.
						if (number == 1)
							Console.WriteLine("!");
						else
							Console.WriteLine();
						// Can you use it?
						bool canUseIt = false;
						foreach (CharClass i2 in m.classesAllowed)
						{
							if (this.ActiveClassesInclude(i2))
							{
								canUseIt = true;
								break;
							}
						}
						if (!canUseIt)
						{
							if (number == 1)
								Console.WriteLine("Too bad you can't use it!");
							else
								usedAllOfThem = true;
						}
						else
						{
							of_them_we_could_use_at_least_one = true;
						}
					}
					// This summary is printed only for multiple scrolls when at least one was
					// unusable. The wording depends on whether any of them was usable.
					if (number > 1 & usedAllOfThem)
					{
						if (of_them_we_could_use_at_least_one)
							Console.WriteLine("Too bad you can't use all of them!");
						else
							Console.WriteLine("Too bad you can't use any of 'em!");
					}
					return;
				}
			}
			else
			{
				// Any spell uses the probabilities above for monsters.
				int v = rnd.Next(1,101); // Some strings only need one of the roll.
				if (v <= 2)
					m = new GeneralMagicItem("scroll of protection -- acid", 12500, 2500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 7)
					m = new GeneralMagicItem("scroll of protection -- breath weapons, dragon", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 12)
					m = new GeneralMagicItem("scroll of protection -- breath weapons, dragon", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 17)
					m = new GeneralMagicItem("scroll of protection -- cold", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 22)
					m = new GeneralMagicItem("scroll of protection -- electricity", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 27)
					m = new GeneralMagicItem("scroll of protection -- fire", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 32)
					m = new GeneralMagicItem("scroll of protection -- gas", 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 37)
					m = new GeneralMagicItem("scroll of protection -- illusions", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 42)
					m = new GeneralMagicItem("scroll of protection -- paralyzation", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 48)
					m = new GeneralMagicItem("scroll of protection -- plants", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 54)
					m = new GeneralMagicItem("scroll of protection -- poison", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 59)
				{
					// Not measurably but instructionally different from the last time I did a roll to select details on this table.
					v = rnd.Next(1,101);
					String details;
					// Trap type split: mechanical on 1 to 50, magical on 51 to 80, any on 81 to
					// 100.
					if (v <= 50)
						details = "mechanical";
					else if (v <= 80)
						details = "magical";
					else
						details = "any";
					m = new GeneralMagicItem("scroll of protection -- traps, " + details, 10000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 64)
					m = new GeneralMagicItem("scroll of protection -- water", 7500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 70)
					m = new GeneralMagicItem("scroll of protection -- weapons, magical blunt", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 76)
					m = new GeneralMagicItem("scroll of protection -- weapons, magical edged", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 82)
					m = new GeneralMagicItem("scroll of protection -- weapons, magical missile", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 88)
					m = new GeneralMagicItem("scroll of protection -- weapons, non-magic blunt", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else if (v <= 94)
					m = new GeneralMagicItem("scroll of protection -- weapons, non-magic edged", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				else
					m = new GeneralMagicItem("scroll of protection -- weapons, non-magic missile", 5000, 1000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
			}
			// Shared reporting for protection scrolls from either branch; m is always assigned on
			// every path that reaches this line.
			Console.WriteLine("A " + m.Name + "!");
			magicItems.Add(m);
			// Can you use it?
			bool canUseIt7 = false;
			foreach (CharClass i2 in m.classesAllowed)
			{
				if (this.ActiveClassesInclude(i2))
				{
					canUseIt7 = true;
					break;
				}
			}
			if (!canUseIt7)
				Console.WriteLine("Too bad you can't use it!");
		}
		private void GetRodStaffOrWandTreasure()
		{
			GeneralMagicItem m;
			// Rods and staves have a 40% chance; wands have a 60% chance.
			int v = rnd.Next(1,101);
			// First third is roughly "condition not dependent on weapon or spell".  (And it's a little miserly about rods and wands in favor of the potential usefulness of staves.  I even considered rerolling until the user got a staff, because of that.)
			if (rnd.Next(1,101) <= 40)
			{
				if (v <= 5)
				{
					// A lot of these really want some sort of user interface.  Some even want modal/menu controls.  In addition to advanced procedures.
					m = new GeneralMagicItem("rod of absorption", 40000, 7500, new List<MagicItemWearSlot>(), CharClass.Cleric, CharClass.Druid, CharClass.MagicUser, CharClass.Illusionist); // DMG says that one can be chosen by operation.
					// With a d10 of 1 to 10, charges run from 50 down to 41.
					m.charges = 51 - DieRoll(DieType.d10); // DMG says 50 to 41 charges.
				}
				else if (v <= 10)
				{
					m = new GeneralMagicItem("rod of alertness", 50000, 7000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
					m.charges = 51 - DieRoll(DieType.d10);
				}
				else if (v <= 27)
				{
					m = new GeneralMagicItem("rod of lordly might", 20000, 6000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger);
					m.charges = 51 - DieRoll(DieType.d10);
				}
				else if (v <= 37)
				{
					m = new GeneralMagicItem("rod of smiting", 15000, 4000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger);
					m.charges = 51 - DieRoll(DieType.d10);
				}
				else if (v <= 48)
				{
					m = new GeneralMagicItem("staff of curing", 25000, 6000, new List<MagicItemWearSlot>(), CharClass.Cleric, CharClass.Druid);
					// With a d6 of 1 to 6, staff charges run from 25 down to 20.
					m.charges = 26 - DieRoll(DieType.d6);
				}
				else if (v <= 55)
				{
					// The staff-mace gets no charge roll, so its charges keep whatever
					// GeneralMagicItem gives it.
					m = new GeneralMagicItem("staff-mace", 12500, 1500, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				}
				else if (v <= 56)
				{
					m = new GeneralMagicItem("staff of the magi", 75000, 15000, new List<MagicItemWearSlot>(), CharClass.MagicUser, CharClass.Illusionist);
					m.charges = 26 - DieRoll(DieType.d6);
				}
				else if (v <= 82)
				{
					m = new GeneralMagicItem("staff of striking", 15000, 6000, new List<MagicItemWearSlot>(), CharClass.Cleric, CharClass.Druid, CharClass.MagicUser, CharClass.Illusionist);
					m.charges = 26 - DieRoll(DieType.d6);
				}
				else
				{
					// The staff's bonus is a d4 roll placed in its name.
					int b = DieRoll(DieType.d4);
					m = new GeneralMagicItem("+" + b + " staff of the woodlands", 40000, 8000, new List<MagicItemWearSlot>(), CharClass.Druid);
					m.charges = 26 - DieRoll(DieType.d6);
				}
			}
			else if (v <= 22)
			{				
				m = new GeneralMagicItem("wand of fire", 25000, 4500, new List<MagicItemWearSlot>(), CharClass.MagicUser, CharClass.Illusionist);
				// With a d20 of 1 to 20, wand charges run from 100 down to 81.
				m.charges = 101 - DieRoll(DieType.d20);
			}
			else if (v <= 26)
			{
				m = new GeneralMagicItem("wand of fireballs", 16000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				m.charges = 101 - DieRoll(DieType.d20);
			}
			else if (v <= 45)
			{
				m = new GeneralMagicItem("wand of lightning", 25000, 4500, new List<MagicItemWearSlot>(), CharClass.MagicUser, CharClass.Illusionist);
				m.charges = 101 - DieRoll(DieType.d20);
			}
			else if (v <= 49)
			{
				m = new GeneralMagicItem("wand of lightning bolts", 16000, 2000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				m.charges = 101 - DieRoll(DieType.d20);
			}
			else if (v <= 78)
			{
				m = new GeneralMagicItem("wand of paralyzation", 25000, 3500, new List<MagicItemWearSlot>(), CharClass.MagicUser, CharClass.Illusionist);
				m.charges = 101 - DieRoll(DieType.d20);
			}
			else
			{
				m = new GeneralMagicItem("wand of wonder", 10000, 6000, new List<MagicItemWearSlot>(), CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger);
				m.charges = 101 - DieRoll(DieType.d20);
			}
			// Every rod, staff or wand is announced, stored, and checked against the active
			// classes exactly once.
			Console.WriteLine("A " + m.Name + "!");
			magicItems.Add(m);
			// Can you use it?
			bool canUseIt = false;
			foreach (CharClass i2 in m.classesAllowed)
			{
				if (this.ActiveClassesInclude(i2))
				{
					canUseIt = true;
					break;
				}
			}
			if (!canUseIt)
				Console.WriteLine("Too bad you can't use it!");
		}
	}
}
