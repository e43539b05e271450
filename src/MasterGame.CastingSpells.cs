/*
 * Generates random treasure and handles spell casting for the game. GetTreasure rolls percentile
 * dice for coins, gems, plain weapons and armor, and otherwise passes to GetMagicTreasure, which
 * routes to the potion, scroll, ring, miscellaneous, armor and sword generators. The miscellaneous
 * tables here either build a GeneralMagicItem or turn a cursed result into gold (or XP for swords)
 * and return null. Found items go into the shared magicItems and weapons lists before any check
 * that the active classes can use them. For spells, GetSpellToCastInCombat validates a choice,
 * CastSpellInCombat applies resistance and wisdom failure before casting at once or parking the
 * spell in spellBeingCast, and CastSpellOutOfCombat can spend rounds and hand off to combat().
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		GeneralMagicItem GenerateTableIIIE3()
		{
			// rnd.Next(1, 101) yields 1 to 100, so each threshold below is the top of a percentile
			// band. For example, a roll of 25 falls in the 23 to 29 girdle band.
			int roll = rnd.Next(1, 101);
			if (roll <= 16)
			{
				Console.WriteLine("A flask of curses!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				// Cursed results add their value straight to gold and return null, so the caller
				// has nothing to add to magicItems.
				gold += 1000;
				return null;
			}
			else if (roll <= 20)
			{
				Console.WriteLine("Gauntlets of fumbling!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 22)
			{
				// The two numbers passed after the name are fixed per item. Each generated item in
				// this file sets the second to a tenth or a fifth of the first, except the robe of
				// the archmagi.
				return new GeneralMagicItem("gauntlets of ogre power",
					10000d,
					1000,
					new List<MagicItemWearSlot>() { MagicItemWearSlot.Gauntlets },
					new CharClass[] {
						CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier,
				CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Monk, CharClass.Paladin,
				CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.ExRanger
					 }
					 );
			}
			else if (roll <= 29)
			{
				String fullName = "girdle of ";
				// rnd.Next(1, 7) yields 1 to 6, so the default case is the roll of 6 and every
				// giant type has an equal one-in-six chance.
				switch (rnd.Next(1, 7))
				{
					case 1: fullName += "hill giant strength"; break;
					case 2: fullName += "stone giant strength"; break;
					case 3: fullName += "frost giant strength"; break;
					case 4: fullName += "fire giant strength"; break;
					case 5: fullName += "cloud giant strength"; break;
					default: fullName += "storm giant strength"; break;
				}

				return new GeneralMagicItem(fullName,
					 25000,
					 2000,
					 new List<MagicItemWearSlot>() { MagicItemWearSlot.Girdle },
					 new CharClass[] {
						CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier,
				CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Monk, CharClass.Paladin,
				CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.ExRanger
					 }
					 );

			}
			else if (roll <= 37)
			{
				Console.WriteLine("A helm of opposite alignment!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 48)
			{
				Console.WriteLine("A horn of bubbles!");
				// This is the only cursed result in this table that adds no gold.
				Console.WriteLine("Not only is this a cursed item, it has no sale value either.");
				return null;
			}
			else if (roll <= 71)
			{
				Console.WriteLine("Incense of obsession!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 500;
				return null;
			}
			else if (roll <= 78)
			{
				// A second roll picks the banjo type. The bands are 1 to 5, 6 to 9, 10 to 12, 13
				// to 15, 16 to 17 and 18 to 19, and anything above 19 falls to the final else.
				roll = DieRoll(DieType.d20);
				if (roll <= 5)
				{
					return new GeneralMagicItem("fochlucan banjo",
						 10000,
						 2000,
						 new List<MagicItemWearSlot>() { },
						 new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						 }
						 );
				}
				else if (roll <= 9)
				{
					// Unlike the other banjos, this one lists only the bard as an allowed class.
					return new GeneralMagicItem("mac-fuirmidh banjo",
						 25000,
						 5000,
						 new List<MagicItemWearSlot>() { },
						 new CharClass[] {
					CharClass.Bard
						 }
						 );
				}
				else if (roll <= 12)
				{
					return new GeneralMagicItem("doss banjo",
						40000,
						8000,
						new List<MagicItemWearSlot>() { },
						new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
				}
				else if (roll <= 15)
				{
					return new GeneralMagicItem("canaith banjo",
						 55000,
						 11000,
						 new List<MagicItemWearSlot>() { },
						 new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
				}
				else if (roll <= 17)
				{
					return new GeneralMagicItem("cli banjo",
						 70000,
						 14000,
						 new List<MagicItemWearSlot>() { },
						 new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
				}
				else if (roll <= 19)
				{
					return new GeneralMagicItem("anstruth banjo",
						85000,
						17000,
						new List<MagicItemWearSlot>() { },
						new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
				}
					else
				{
					return new GeneralMagicItem("ollamh banjo",
					100000,
					20000,
						new List<MagicItemWearSlot>() { },
						new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
				}
			}
			else
			{
				Console.WriteLine("A jewel of attacks!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
		}

		GeneralMagicItem GenerateTableIIIE4()
		{
			int roll = rnd.Next(1, 101);
			if (roll <= 17)
			{
				Console.WriteLine("A medallion of thought projection!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 20)
			{
				Console.WriteLine("A mirror of opposition!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 2000;
				return null;
			}
			else if (roll <= 35)
			{
				Console.WriteLine("A necklace of strangulation!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 46)
			{
				// A fresh percentile roll sets the pearl's level. Lower levels are far more
				// likely: 1 to 25 gives level 1, while only a roll of 99 or 100 gives level 9.
				roll = rnd.Next(1, 101);
				int level;
				if (roll <= 25)
					level = 1;
				else if (roll <= 45)
					level = 2;
				else if (roll <= 60)
					level = 3;
				else if (roll <= 75)
					level = 4;
				else if (roll <= 85)
					level = 5;
				else if (roll <= 92)
					level = 6;
				else if (roll <= 96)
					level = 7;
				else if (roll <= 98)
					level = 8;
				else
					level = 9;

				// Both numbers scale with the level. A level 3 pearl passes 6000 and 600.
				return new GeneralMagicItem(OrdinalName(level) + " level pearl of power",
					 2000 * level,
					 200 * level,
					 new List<MagicItemWearSlot>() { },
					 new CharClass[] {
					CharClass.MagicUser, CharClass.Illusionist
					  }
					 );
				  }
			else if (roll <= 50)
				  {
				Console.WriteLine("A periapt of foul rotting!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else
			{
				Console.WriteLine("A phylactery of monstrous attention!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 2000;
				return null;
			}
		}

		GeneralMagicItem GenerateTableIIIE5()
		{
			int roll = rnd.Next(1, 101);

			if (roll <= 1)
			{
				// Only a roll of exactly 1 reaches this branch, so the robe comes up one time in a
				// hundred.
				return new GeneralMagicItem("robe of the archmagi",
					65000,
					6000,
					new List<MagicItemWearSlot>() { MagicItemWearSlot.Robe },
					new CharClass[] {
					CharClass.MagicUser, CharClass.Illusionist
					  }
					 );
			}
			else if (roll <= 10)
			{
				Console.WriteLine("A robe of powerlessness!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 27)
			{
				Console.WriteLine("A rope of constriction!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 32)
			{
				Console.WriteLine("A rug of smothering!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1500;
				return null;
			}
			else if (roll <= 35)
			{
				Console.WriteLine("A scarab of death!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 2500;
				return null;
			}
			else if (roll <= 54)
			{
				Console.WriteLine("A stone of weight (loadstone)!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else if (roll <= 85)
			{
				Console.WriteLine("A trident of yearning!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
			else
			{
				Console.WriteLine("A vacuous grimoire!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
		}

		GeneralMagicItem GenerateTableIIIE6()
		{
			int roll = rnd.Next(1, 101);

			if (roll <= 26)
			{
				return new GeneralMagicItem("bracers of brachiation",
					10000,
					1000,
					new List<MagicItemWearSlot>() { MagicItemWearSlot.Bracer },
					new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
			}
			else if (roll <= 62)
			{
				Console.WriteLine("An egg of shattering!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 500;
				return null;
			}
				{
				Console.WriteLine("A hat of stupidity!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}
		}

		GeneralMagicItem GenerateTableIIIE7()
		{
			int roll = rnd.Next(1, 101);

			if (roll <= 48)
			{
				// Rolls of 1 to 48 end here. Every higher roll falls through to the spoon below.
				Console.WriteLine("An robe of vermin!");
				Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
				gold += 1000;
				return null;
			}

			return new GeneralMagicItem("spoon of stirring",
				5000,
				500,
				new List<MagicItemWearSlot>() { },
				new CharClass[] {
					CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid,
					CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
					CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin,
					CharClass.Bard, CharClass.Monk, CharClass.ExRanger
						}
						);
		}

		void GetMiscellaneousMagicTreasure()
		{
			// The first roll picks one of the seven sub-tables. The bands are 14 wide except table
			// six, which covers 71 to 85, and table seven, which covers 86 to 100.
			GeneralMagicItem item = null;
			int roll = rnd.Next(1, 101);
			if (roll <= 14)
				item = GenerateTableIIIE1();
			else if (roll <= 28)
				item = GenerateTableIIIE2();
			else if (roll <= 42)
				item = GenerateTableIIIE3();
			else if (roll <= 56)
				item = GenerateTableIIIE4();
			else if (roll <= 70)
				item = GenerateTableIIIE5();
			else if (roll <= 85)
				item = GenerateTableIIIE6();
			else
				item = GenerateTableIIIE7();

			// A null result means the sub-table already dealt with a cursed item or gave nothing,
			// so no item is announced or stored.
			if (item == null)
				return;

			Console.WriteLine("A " + item.Name + "!");
			// The item is stored before the class check, so it is kept even when no active class
			// can use it.
			magicItems.Add(item);
			bool canUse = false;
			// One active class matching any allowed class is enough to make the item usable.
			foreach (CharClass cc in item.classesAllowed)
				if (ActiveClassesInclude(cc))
				{
					canUse = true;
					break;
				}
			if (!canUse)
			{
				Console.WriteLine("Too bad you can't use it!");
				return;
			}

			// This check only prints a message when the current armor's AC is below the item's
			// BracersOfDefenseAC. It changes no state.
			if (item.Name.Contains("Wonder Woman"))
			{
				if (armor != null && armor.AC < item.BracersOfDefenseAC)
					Console.WriteLine("Your armor's at least as good.  But keep these for the bread.");

			}

		}

		void GetMagicSwordTreasure()
		{
			// The sword type is picked once here, but some results below replace it with a named
			// type. The usability check at the end reads whichever entry ends up in wce.
			WeaponCatalogEntry wce = PickRandomSwordType();
			Weapon w = null;
			// use 1E4:
			int swordRoll = rnd.Next(1, 101);
			// 95% of time it's a plain sword:
			if (rnd.Next(1, 101) <= 95)
			{
				// The two numeric Weapon arguments match in every result except the sword of
				// sharpness, which passes 1 and 3.
				if (swordRoll <= 25)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
				else if (swordRoll <= 30)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Plus2VsMagicUsingAndEnchantedCreatures, true);
				else if (swordRoll <= 35)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Plus3VsLycanthropesAndShapeChangers, true);
				else if (swordRoll <= 40)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Plus3VsRegeneratingCreatures, true);
				else if (swordRoll <= 45)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Plus4VsReptiles, true);
				else if (swordRoll <= 49)
					w = new Weapon(wce, 1, 1, Weapon.SpecialPower.FlameTongue, true);
				else if (swordRoll <= 58)
					w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
				else if (swordRoll <= 62)
					w = new Weapon(wce, 2, 2, Weapon.SpecialPower.GiantSlayer, true);
				else if (swordRoll <= 66)
				{
					// dragon slayer
					int ds = DieRoll(DieType.d10);
					// DieRoll(DieType.d10) picks the dragon colour. Results 1 to 9 map to fixed
					// colours, and any other value falls to the default, white.
					switch (ds)
					{
						case 1: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.BlackDragonSlayer, true); break;
						case 2: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.BlueDragonSlayer, true); break;
						case 3: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.BrassDragonSlayer, true); break;
						case 4: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.BronzeDragonSlayer, true); break;
						case 5: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.CopperDragonSlayer, true); break;
						case 6: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.GoldDragonSlayer, true); break;
						case 7: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.GreenDragonSlayer, true); break;
						case 8: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.RedDragonSlayer, true); break;
						case 9: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.SilverDragonSlayer, true); break;
						default: w = new Weapon(wce, 2, 2, Weapon.SpecialPower.WhiteDragonSlayer, true); break;
					}
				}
				else if (swordRoll <= 76)
				{
					// Quickness results always become a short sword, whatever type was picked
					// first.
					wce = FindWeaponTypeByName("short sword");
					w = new Weapon(wce, 2, 2, Weapon.SpecialPower.Quickness, true);
				}
				else if (swordRoll <= 79)
					w = new Weapon(wce, 3, 3, Weapon.SpecialPower.FrostBrand, true);
				else if (swordRoll <= 81)
				{
					// Results with ThePlanes always become a broad sword.
					wce = FindWeaponTypeByName("broad sword");
					w = new Weapon(wce, 3, 3, Weapon.SpecialPower.ThePlanes, true);
				}
				else if (swordRoll <= 84)
					w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
				else if (swordRoll <= 86)
					w = new Weapon(wce, 4, 4, Weapon.SpecialPower.Defender, true);
				else if (swordRoll <= 88)
					w = new Weapon(wce, 5, 5, Weapon.SpecialPower.None, true);
				else if (swordRoll <= 94)
				{
					// '+1', but cursed
					Console.WriteLine("A cursed +1 sword!");
					// Cursed swords leave w null, so nothing is added to weapons. The player only
					// gains the XP given below, which is larger for the worse curses.
					Console.WriteLine("*Whew*, boy, it sure was a good thing you realized this was a cursed item!");
					Console.WriteLine("Imagine how embarrased you would have been if you'd tried to use it in combat.");
					Console.WriteLine("Anyway, you should earn a little XP from this narrow brush with disaster.");
					EarnXP(400);
				}
				else if (swordRoll <= 98)
				{
					// '-2'
					Console.WriteLine("A cursed -2 sword!");
					Console.WriteLine("*Whew*, boy, it sure was a good thing you realized this was a cursed item!");
					Console.WriteLine("Imagine how embarrased you would have been if you'd tried to use it in combat.");
					Console.WriteLine("Anyway, you should earn a little XP from this narrow brush with disaster.");
					EarnXP(600);
				}
				else
				{
					Console.WriteLine("A cursed berserking sword!");
					Console.WriteLine("*Whew*, boy, it sure was a good thing you realized this was a cursed item!");
					Console.WriteLine("Imagine how embarrased you would have been if you'd tried to use it in combat.");
					Console.WriteLine("Anyway, you should earn a little XP from this narrow brush with disaster.");
					EarnXP(900);
				}
			}
			else // the special '5%' of the time:
			{
				if (swordRoll <= 15)
				{
					// A sun blade always becomes a bastard sword.
					wce = FindWeaponTypeByName("bastard sword");
					w = new Weapon(wce, 2, 2, Weapon.SpecialPower.SunBlade, true);
				}
				else if (swordRoll <= 61)
					w = new Weapon(wce, 5, 5, Weapon.SpecialPower.Defender, true);
				else if (swordRoll <= 69)
					w = new Weapon(wce, 6, 6, Weapon.SpecialPower.Defender, true);
				else if (swordRoll <= 84)
					w = new Weapon(wce, 5, 5, Weapon.SpecialPower.Holy, true);
				else if (swordRoll <= 91)
					w = new Weapon(wce, 6, 6, Weapon.SpecialPower.Holy, true);
				else if (swordRoll <= 97)
					w = new Weapon(wce, 1, 3, Weapon.SpecialPower.Sharpness, true);
				else
					w = new Weapon(wce, 3, 3, Weapon.SpecialPower.Vorpal, true);
			}

			// Null here means one of the cursed branches ran and has already paid out XP.
			if (w != null)
			{
				// checks canUse
				Console.WriteLine("A " + w.FullName + "!");
				// As with other treasure, the weapon is kept even if the check below finds no
				// class able to use it.
				weapons.Add(w);
				bool canUse = false;
				foreach (CharClass cc in wce.classesAllowed)
					if (ActiveClassesInclude(cc))
					{
						canUse = true;
						break;
					}
				if (!canUse)
				{
					Console.WriteLine("Too bad you can't use it!");
				}
			}
		}

		void GetMagicTreasure()
		{
			// Percentile bands route to each magic category. For example, rolls of 46 to 60 give
			// miscellaneous magic and rolls of 87 to 100 give miscellaneous weapons.
			int roll = rnd.Next(1, 101);
			if (roll <= 20)
				GetPotionTreasure();
			else if (roll <= 35)
				GetScrollTreasure();
			else if (roll <= 40)
			{
				// Rings are announced and stored here rather than in a helper. A null ring means
				// there is nothing to add.
				GeneralMagicItem ring = GenerateMagicRing();
				if (ring != null)
				{
					magicItems.Add(ring);
					Console.WriteLine("A " + ring.Name + "!");

					bool canUse = false;
					foreach (CharClass cc in ring.classesAllowed)
					{
						if (ActiveClassesInclude(cc))
						{
							canUse = true;
							break;
						}
					}
					if (!canUse)
					{
						Console.WriteLine("Too bad you can't use it!");
						// This return is the last step of the method anyway, so leaving early here
						// skips nothing.
						return;
					}
				}
			}
			else if (roll <= 45)
				GetRodStaffOrWandTreasure();
			else if (roll <= 60)
				GetMiscellaneousMagicTreasure();
			else if (roll <= 75)
				GetMagicArmorTreasure();
			else if (roll <= 86)
				GetMagicSwordTreasure();
			else
				GetMiscellaneousWeaponTreasure();
		}

		void GetTreasure()
		{
			// Most bands use roll < n, so 1 to 3 gives lint, 4 to 7 gives dust, and so on. A roll
			// of exactly 24 is its own band, 25 to 27 gives a plain weapon, 28 to 31 gives armor,
			// and 32 to 100 gives magic treasure.
			int roll = rnd.Next(1, 101);
			if (roll < 4)
			{
				Console.WriteLine("A ball of lint!");
			}
			else if (roll < 8)
			{
				// rnd.Next(1, 30) yields 1 to 29, so the amount shown runs from 0.1 to 2.9.
				// Nothing is stored.
				Console.WriteLine((rnd.Next(1, 30) / 10.0) + " grams of genuine dungeon dust!");
			}
			else if (roll < 12)
			{
				double val = GenerateGem();
				Console.WriteLine("A gem worth " + val + " gold pieces.");
				gold += val;
			}
			else if (roll < 16)
			{
				double val = GenerateJewelry();
				Console.WriteLine("A piece of jewelry worth " + val + " gold pieces.");
				gold += val;
			}
			else if (roll < 20)
			{
				roll = rnd.Next(1, 101); // gotta size down there...
				Console.WriteLine(roll + " electrum pieces.");
				// Electrum converts at half value. For example, 37 pieces add 18.5 gold.
				gold += roll / 2.0;
			}
			else if (roll < 24)
			{
				roll = rnd.Next(1, 101); // gotta size down there...
				Console.WriteLine(roll + " gold pieces.");
				gold += roll;
			}
			else if (roll == 24)
			{
				Console.WriteLine(rnd.Next(1, 7) + " million copper pieces, only 200 of which you can carry.");
				// Whatever number of millions is shown, the carried copper always adds exactly 1
				// gold.
				gold += 1;
			}
			else if (roll < 28)
			{
				// rnd.Next(0, Length) can pick any catalog index. The weapon is plain, with both
				// numeric arguments set to 0.
				int weaponIndex = rnd.Next(0, weaponCatalog.Length);
				WeaponCatalogEntry wp = weaponCatalog[weaponIndex];
				Console.WriteLine("A " + wp.name + ".");
				Weapon w = new Weapon(wp, 0, 0, Weapon.SpecialPower.None, true);
				weapons.Add(w);
				bool canUse = false;
				foreach (CharClass cc in wp.classesAllowed)
					if (ActiveClassesInclude(cc))
					{
						canUse = true;
						break;
					}
				if (!canUse)
				{
					Console.WriteLine();
					Console.WriteLine("Too bad you can't use it!");
				}
			}
			else
			{
				if (roll < 32)
				{
					// armor
					ArmorCatalogEntry it = armorCatalog[rnd.Next(1, armorCatalog.Length)];
					ArmorSize new_armor_size = PickRandomArmorSize();
					Armor new_armor = new Armor(it, 0, new_armor_size, true);

					Console.WriteLine("A " + ArmorSizeName(new_armor.Size) + " suit of " + new_armor.FullName + " armor.");
					// Armor that is the wrong size for the race or that the character can't wear
					// is kept only as its cost in gold.
					if (new_armor_size != ArmorSizeForRace(race) || !CanWear(it, new_armor.Plus > 0))
					{
						Console.WriteLine("Too bad you can't use it!");
						Console.WriteLine("Oh well, it'll be good assets");
						gold += new_armor.Cost;
					}
					else
					{
						// A lower AC counts as better here. The new suit replaces the current
						// armor only when its AC is below the armor's AC and no higher than
						// BracersOfDefenseAC. Otherwise it is sold for its cost.
						if ((armor != null && armor.AC <= new_armor.AC) || BracersOfDefenseAC < new_armor.AC)
						{
							Console.WriteLine("You've already got good or better armor, so just keep this for the moola.");
							gold += new_armor.Cost;
						}
						else
						{
							Console.WriteLine("Hot damn!");
							if (armor != null)
							{
								// The old armor is sold. When its sale should not count,
								// goldAtStartOfDungeon rises by the same cost, which leaves gold
								// minus goldAtStartOfDungeon unchanged.
								gold += armor.Cost;
								if (!armor.SellingGivesXP)
									goldAtStartOfDungeon += armor.Cost;
							}
							armor = new_armor;
						}
					}
				}
				else
					GetMagicTreasure();
			}
		}

		private bool CanEquipShield
		{
			get
			{
				// Each usable class is sorted into exactly one of three groups: spell-users
				// (MagicUser, Illusionist), thief-like (Thief, ThiefAcrobat, Monk), or the rest.
				bool non_su_su = false;
				bool su = false;
				bool thieflike = false;
				bool retired = false;

				foreach (CharClassInfo cci in classes)
				{
					// The retired flag is set by any class, whether or not its abilities are
					// usable.
					if (cci.retired)
						retired = true;
					if (cci.abilitiesUsable)
					{
						if (cci.char_class == CharClass.MagicUser || cci.char_class == CharClass.Illusionist)
							su = true;
						else if (cci.char_class == CharClass.Thief || cci.char_class == CharClass.ThiefAcrobat ||
							 cci.char_class == CharClass.Monk)
							thieflike = true;
						else
							non_su_su = true;
					}
				}


				// At least one usable class from the rest group is needed, with no usable
				// thief-like class. A usable spell-user also blocks shields whenever any class is
				// retired. For example, Fighter with MagicUser gives true, while Fighter with
				// Thief gives false.
				return non_su_su && !thieflike && (!retired || !su);
			}
		}

		public int MaxSpellLevelCastable(CharClassInfo info, CharClass spellClass)
		{
			int max = 0;
			// This overload checks abilitiesUsableThisGame, not the abilitiesUsable flag read by
			// CanEquipShield. A class without it reports 0.
			if (info.abilitiesUsableThisGame)
			{
				ClassCatalogEntry cce = Instance.classCatalog[(int)info.char_class];
				if (cce.cumulativeSpellsMemorizableByLevel != null)
				{
					// The scan runs from index 1 up to the character's level, capped by the table
					// length, so index 0 is never read. A level past the table's end uses its last
					// row.
					for (int i = 1; i <= info.level && i < cce.cumulativeSpellsMemorizableByLevel.Length; i++)
					{
						if (cce.cumulativeSpellsMemorizableByLevel[i] != null)
						{
							foreach (SpellMemorizableEntry sme in cce.cumulativeSpellsMemorizableByLevel[i])
							{
								// The result is the highest spellLevel found for this spell class
								// in any row scanned. For example, a level 3 row listing
								// second-level spells gives 2.
								if (sme.spellClass == spellClass &&
									 max < sme.spellLevel)
								{
									max = sme.spellLevel;
								}
							}
						}
					}
				}
			}

			return max;
		}

		public int MaxSpellLevelCastable(CharClass spellClass)
		{
			int max = 0;
			// With several classes, the best single class sets the limit. The result stays 0 when
			// none can cast this spell class.
			foreach (CharClassInfo info in classes)
			{
				int m = MaxSpellLevelCastable(info, spellClass);
				if (m > max)
					max = m;
			}

			return max;
		}

		private bool CheckSpellMaterialComponents(Spell spell)
		{
			// Only a shortage is checked. Gold is never deducted here.
			if (spell.MaterialComponentCost == 0)
				return true;
			else if (spell.MaterialComponentCost > gold)
			{
				Console.Write("Sorry.  You needed at least " + spell.MaterialComponentCost + " gold ");
				// rnd.Next(1, 5) yields 1 to 4, so exactly one currency word is always printed.
				switch (rnd.Next(1, 5))
				{
					case 1: Console.Write("ningis"); break;
					case 2: Console.Write("francs"); break;
					case 3: Console.Write("pucks"); break;
					case 4: Console.Write("clams"); break;
				}
				Console.WriteLine(" worth of " + spell.MaterialComponentName);
				Console.WriteLine("to cast this spell.");
				return false;
			}
			// else
			return true;
		}

		public bool CastSpellInCombat(Spell spell, bool ignoreCastingTime = false)
		{
			int magic_resistance = 0;
			// The strongest resistance among all present monsters applies, measured against this
			// spell's level.
			foreach (Monster m in monsters)
			{
				int mr = m.MagicResistance(spell.SpellLevel);
				if (mr > magic_resistance)
					magic_resistance = mr;
			}

			if (magic_resistance > 0)
			{
				// A higher caster level lowers the chance. For example, resistance 25 at caster
				// level 13 gives 25 + 5 × (11 − 13) = 15, and the robe drops that to −5, so the
				// spell can never fail.
				int chance = magic_resistance + 5 * (11 - spell.CasterLevel);
				if (IsWearingARobeOfTheArchmagi)
					chance -= 20;
				// The check is strict, so a chance of 15 fails on rolls 1 to 14, which is 14
				// percent.
				if (rnd.Next(1, 101) < chance)
				{
					Console.WriteLine("Ooh, sorry, at least one of your enemies here has magic resistance.");
					Console.WriteLine("Your spell totally failed in its presence.");
					// A resisted spell still returns true, the same as a spell that has started
					// casting. The delegate is not invoked.
					return true;
				}
			}

			// Wisdom failure is checked only when CastingClass is set. Failure is possible only
			// for cleric or druid spells, because every other class keeps a chance of 0 and a roll
			// of at least 1 never meets it.
			if (spell.CastingClass != null)
			{
				// clerics and druids can suffer spell failure due to low wisdom
				int failureChance = 0;
				if (spell.SpellClass == CharClass.Cleric || spell.SpellClass == CharClass.Druid)
				{
					failureChance = GetClericalSpellFailureChance();
				}

				if (rnd.Next(1, 101) <= failureChance)
				{
					Console.WriteLine("Ooh, sorry.  Your low wisdom gives you a " + failureChance + "% chance of cleric/druid spell");
					Console.WriteLine("failure.  And you know what?  Your just suffered spell failure.");
					return true;
				}
			}

			// Instant spells run their delegate now, and its result becomes this method's result.
			if (ignoreCastingTime || spell.SegmentsToCast <= 0)
				return spell.CastDelegate.Invoke(spell);

			Console.Write(spell.Name + " takes ");
			if (spell.SegmentsToCast == 1)
				Console.Write("only one segment");
			else if (spell.SegmentsToCast < 10)
				Console.Write(spell.SegmentsToCast + " segments");
			else if (spell.SegmentsToCast == 10)
				Console.Write("a full round");
			else
				Console.Write(((spell.SegmentsToCast + 9) / 10) + " rounds");
			Console.WriteLine(" to cast.  You start casting...");
			// Longer spells are only stored in spellBeingCast here. Their delegate is not called
			// by this method.
			spellBeingCast = spell;
			return true;
		}

		public Spell GetSpellToCastInCombat()
		{
			if (!PlayerCharacterIsASpellUser)
			{
				Console.WriteLine("You're not a spell-user!");
				return null;
			}

			if (employedResurrectionOrDestruction)
			{
				Console.WriteLine("You can't cast anything until you've had your bed rest.");
				return null;
			}

			if (antiMagicFieldActive)
			{
				Console.WriteLine("You can't cast anything right now, you're in an anti-magic field!");
				return null;
			}

			// An active friendly Bigby's clenched fist, matched by its exact name, blocks every
			// casting choice.
			foreach (Monster m in monsters)
			{
				if (m.playerCharacterFriendlyRoundsRemaining > 0 &&
					 m.Name == "Bigby's clenched fist")
				{
					Console.WriteLine("No other spell casting or magical activity may be undertaken for the duration");
					Console.WriteLine("of the Bigby's clenched fist spell.");
					return null;
				}
			}

			Console.WriteLine("You may cast:");
			if (spells.Count < 1)
			{
				Console.WriteLine("nothing");
				return null;
			}
			// else
			for (int i = 0; i < spells.Count; i++)
				Console.WriteLine("[" + (i + 1) + "] " + spells[i].Name + " (" +
					 classCatalog[(int)spells[i].SpellClass].name + ", " +
					 OrdinalName(spells[i].SpellLevel) + " level)");

			Console.Write("Number of your choice (0 for none): ");
			int choice;
			// Text that isn't a number, 0, or anything out of range all give null.
			if (int.TryParse(Console.ReadLine(), out choice) &&
				 choice > 0 &&
				 choice <= spells.Count)
			{
				Spell spell = spells[choice - 1];
				// The level is checked again at cast time against the highest level any current
				// class can cast.
				if (spell.SpellLevel > MaxSpellLevelCastable(spell.SpellClass))
				{
					Console.Write("You must have taken a level drain since you memorized that spell,");
					Console.Write("because you are no longer high enough level to cast it.");
					return null;
				}

				// A spell whose components cost more than the gold on hand gives null, after the
				// message in CheckSpellMaterialComponents.
				if (CheckSpellMaterialComponents(spell))
					return spell;
			}

			// else
			return null;
		}

		public bool CastSpellOutOfCombat(Spell spell, out bool handedOffToCombat)
		{
			handedOffToCombat = false;
			// at a minimum, clerics and druids could have same-segment break due to low wisdom
			int chance = 0;
			// Unlike the combat path, no CastingClass check applies here.
			if (spell.SpellClass == CharClass.Cleric || spell.SpellClass == CharClass.Druid)
			{
				chance = GetClericalSpellFailureChance();
			}

			int roll = rnd.Next(1, 101);
			if (roll <= chance)
			{
				Console.WriteLine("Ooh, sorry.  Your low wisdom gives you a " + chance + "% chance of cleric/druid spell");
				Console.WriteLine("failure.  And you know what?  Your just suffered spell failure.");
				return true;
			}

			// Spells of ten segments or fewer skip the loop and are cast at once.
			if (spell.SegmentsToCast > 10)
			{
				Console.WriteLine(spell.Name + " takes " + ((spell.SegmentsToCast + 9) / 10) + " rounds to cast.  You start casting...");
				// The loop counts down castingSegmentsRemaining as it stands on entry, ten
				// segments per round. For example, 35 passes through 25, 15 and 5, which is three
				// rounds, each with its own interruption roll.
				while (spell.castingSegmentsRemaining > 10)
				{
					// pass the time of round in non-combat
					if (!TickDownLongTermSpellsByOneRound())
						return false;

					spell.castingSegmentsRemaining -= 10;
					if (spell.castingSegmentsRemaining < 0)
						spell.castingSegmentsRemaining = 0;
					// rnd.Next(1, 4) yields 1 to 3, so each round has a one-in-three chance of a
					// wandering monster.
					if (rnd.Next(1, 4) == 1)
					{
						Console.Write("Oh no!  ");
						Monster monst = GenerateWanderingMonster();
						monsters.Add(monst);
						// we were right in the middle of casting it when this happened; pick up where we left off:
						spellBeingCast = spell;
						handedOffToCombat = true;
						return combat();
					}
				}
			} // else casts in same segment, non-combat

			// Remaining segments are cleared before the delegate runs, so the spell is finished
			// whether or not it went through the loop.
			spell.castingSegmentsRemaining = 0;
			return spell.CastDelegate.Invoke(spell);
		}
	}
}
