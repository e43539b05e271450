/*
 * Works out rule values for a character from its ability scores and classes, loads a saved
 * character from a text file, and runs the console shops where the character buys gear. The rule
 * getters read the `stats` and `exceptionalStats` arrays and the `classes` entries, and they often
 * combine with one another. For example, `DisplayStatPostClassSelection` calls
 * `ChanceToKnowSpell`, `SpellFailChance`, `GetBonusClericalSpells` and `ConBonusPerHitDie`.
 * `LoadFile` reads one value per line in a fixed order and fills these same fields. `buy` runs the
 * weapon, armor, shield and poison shops in that order, and each shop spends from the `gold`
 * balance left by the one before it.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace HUtMSiTaPOttNR
{

public partial class MasterGame
{
	/// <summary>
	/// Maps the score in `stats[1]` to a cap on spells known per spell level. A score of 8 or less
	/// gives 0, 13 gives 9, 18 gives 18, and anything above 18 gives int.MaxValue, which puts no
	/// practical limit on it.
	/// </summary>
	public int MaxSpellsKnowablePerSpellLevel
	{
		// we are for now choosing to not use the slight variations on human/elven/half elven in the Player's Handbook

		get
		{
			int intel = this.stats[1];

			if (intel <= 8)
			{
				return 0;	// all cannot
			}
			else if (intel == 9)
			{
				return 6;
			}
			else if (intel <= 12)	// 10-12?
			{
				return 7;
			}
			else if (intel <= 14)	// 13-14?
			{
				return 9;
			}
			else if (intel <= 16)	// 15-16?
			{
				return 11;
			}
			else if (intel == 17)
			{
				return 14;
			}
			else if (intel == 18)
			{
				return 18;
			}
			else
			{
				return int.MaxValue;
			}
		}
	}

	/// <summary>
	/// Returns a percentage built from three linear pieces plus a cap. Scores 9 to 16 give
	/// 5*(score-2), so 9 gives 35 and 16 gives 70. Scores 17 to 19 give 10*(score-10)+5, so 18
	/// gives 85. Scores 20 to 24 give 76+score, so 20 gives 96 and 24 gives 100. Anything above 24
	/// stays at 100.
	/// </summary>
	public int ChanceToKnowSpell
	{
		// we are for now choosing to not use the slight variations on human/elven/half elven in the Player's Handbook

		get
		{
			int intel = this.stats[1];

			if (intel <= 8)
			{
				return 0;	// none
			}
			else if (intel <= 16)
			{
				return 5*(intel - 2);
			}
			else if (intel <= 19) // 17, 18, or 19?
			{
				return 10*(intel - 10) + 5;
			}
			else if (intel <= 24)
			{
				return 76 + intel;
			}
			else
			{
				return 100;
			}
		}
	}

	// returns clerical spell failure chance
	public int SpellFailChance
	{
		// Is nonzero only when Cleric or Druid is among the active classes. Every other character
		// gets 0, however low its score.
		get
		{
			int ret = 0;

			if (this.ActiveClassesInclude(CharClass.Cleric) || this.ActiveClassesInclude(CharClass.Druid))
			{
				return GetClericalSpellFailureChance();
			}

			return ret;
		}
	}

	/// <summary>
	/// Either general poison immunity or a highest active Druid level of 16 or more is enough for
	/// this immunity.
	/// </summary>
	public bool ImmuneToNonGaseousPoison
	{
		get
		{
			if (IsImmuneToPoison)
			{
				return true;
			}

			if (GetHighestActiveLevelAs(CharClass.Druid) >= 16)
			{
				return true;
			}

			return false;
		}
	}


	public bool HasImprovedEvasion
	{
		get
		{
			// Only class entries marked `abilitiesUsableThisGame` count, so a Monk of level 9 or
			// higher whose abilities are switched off does not get this.
			foreach (CharClassInfo curCl in this.classes)
			{
				if (curCl.abilitiesUsableThisGame)
				{
					if (curCl.char_class == CharClass.Monk && curCl.level >= 9)
					{
						return true;
					}
				}
			}

			return false;
		}
	}

	public bool HasInfravision
	{
		get
		{
			// Infravision from race is checked first, so an anti-magic field never removes it.
			// Only the magical sources below are suppressed by the field.
			if (race == CharRace.Dwarf || race == CharRace.Elf || race == CharRace.HalfElf)
			{
				return true;
			}

			if (!this.antiMagicFieldActive)
			{
				// Names are matched exactly and with case. A lasting effect or item whose name
				// differs in case does not grant infravision, and the robe must also sit in the
				// Robe slot.
				foreach (LastingEffect curLE in this.lastingEffects)
				{
					if (curLE.name == "infravision")
					{
						return true;
					}
				}

				foreach (GeneralMagicItem gmi in this.magicItems)
				{
					if (gmi.whereWorn == MagicItemWearSlot.Robe && gmi.Name == "robe of eyes")
				    {
				        return true;
				    }
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Gives a 10% experience bonus when the class's required scores are all 16 or higher. The
	/// indices used are `stats[0]` for Fighter, `stats[1]` for MagicUser, `stats[2]` for Cleric and
	/// `stats[3]` for Thief. Ranger, Druid and ThiefAcrobat need two or three scores at once. Any
	/// class not listed gets 1.0.
	/// </summary>
	public double XPMultipier(CharClass char_class)
	{
		switch (char_class)
		{
			case CharClass.Fighter:
				if (stats[0] < 16)
				{
					return 1.0;
				}
				else
				{
					return 1.10;
				}
			case CharClass.Ranger:
				if (stats[0] >= 16 && stats[1] >= 16 && stats[2] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.ExRanger:
				if (stats[0] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.MagicUser:
				if (stats[1] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.Cleric:
				if (stats[2] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.Druid:
				if (stats[2] >= 16 && stats[5] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.Thief:
				if (stats[3] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			case CharClass.ThiefAcrobat:
				if (stats[3] >= 16 && stats[0] >= 16)
				{
					return 1.10;
				}
				else
				{
					return 1.0;
				}
			default:
				return 1.0;
		}
	}

	// returns false iff schema does not match
	public bool LoadFile()
	{
		// Asks for a filename and reads the save file line by line. Any failure to open the file,
		// a schema number that differs in either direction, a parse error, a premature end of
		// file, or a failed `Deserialize` makes the method report the problem and return false. It
		// returns true only after every section has been read.
		System.Console.Write("What was your save file called? ");
		// Holds the schema number first, then is reused as the class count, the shield count, the
		// magic item count and the poison count.
		int iWhyWhyWhy;
		string filename;
		StreamReader inFile;
		string sInput;
		filename = System.Console.ReadLine();
		try
		{
			// A missing or unreadable file makes the constructor throw, and the catch below turns
			// that into a message and a false return.
			inFile = new StreamReader(filename);
		}
		catch
		{
			System.Console.WriteLine("Could not open \"" + filename + "\"");
			return false;
		}
		try
		{
			sInput = inFile.ReadLine();
			// If the file is empty, `ReadLine` returns null and `int.Parse` throws, which the
			// outer catch handles the same way as bad text.
			iWhyWhyWhy = int.Parse(sInput);
			if (iWhyWhyWhy > CURRENT_SAVE_FILE_SCHEMA)
			{
				System.Console.WriteLine("This save file must be from the future.");
				inFile.Close();
				return false;
			}
			else if (iWhyWhyWhy < CURRENT_SAVE_FILE_SCHEMA)
			{
				System.Console.WriteLine("This save file is out of date and cannot be read.");
				inFile.Close();
				return false;
			}

			name = inFile.ReadLine();
			sInput = inFile.ReadLine();
			alignment = (Alignment)int.Parse(sInput);
			sInput = inFile.ReadLine();
			iWhyWhyWhy = int.Parse(sInput);
	 		// Replaces the class array with one sized by the count in the file. Each entry then
	 		// reads its own lines from the same reader, so the stream position moves forward
	 		// through every record.
	 		classes = new CharClassInfo[iWhyWhyWhy];
			for (int i = 0; i < iWhyWhyWhy; ++i)
			{
				classes[i] = new CharClassInfo();
				if (!classes[i].Deserialize(inFile))
				{
					// A false result from `Deserialize` is turned into an exception so that the
					// single catch below handles every kind of bad data in one place.
					throw new InvalidDataException();
				}
			}
	 		sInput = inFile.ReadLine();
	 		bardToBe = bool.Parse(sInput);
			sInput = inFile.ReadLine();
			race = (CharRace)int.Parse(sInput);
			sInput = inFile.ReadLine();
			socialClass = (SocialClass)int.Parse(sInput);
			// Reads two lines per ability, the base score followed by the exceptional value. It
			// starts at `Abilities.Str` and continues through integer value 6.
			for (Abilities curStat = Abilities.Str; (int)curStat <= 6; curStat++)
			{
				sInput = inFile.ReadLine();
				stats[(int)curStat] = int.Parse(sInput);
				sInput = inFile.ReadLine();
				exceptionalStats[(int)curStat] = int.Parse(sInput);
			}
			sInput = inFile.ReadLine();
			diseases = int.Parse(sInput);
			sInput = inFile.ReadLine();
			mummyRottingDisease = bool.Parse(sInput);
			sInput = inFile.ReadLine();
			// The file stores gold as a whole number in units of 1/200 gold. For example, a stored
			// 3000 loads as 15.0 gold.
			gold = (double)long.Parse(sInput) / 200.0;
			sInput = inFile.ReadLine();
			// A boolean line says whether an armor record follows. When it is false, no armor
			// lines are read and the `armor` field is not assigned here.
			if (bool.Parse(sInput))
			{
				armor = new Armor();
				if (!armor.Deserialize(inFile))
				{
					throw new InvalidDataException();
				}
			}
			sInput = inFile.ReadLine();
			iWhyWhyWhy = int.Parse(sInput);
			for (int i = 0; i < iWhyWhyWhy; ++i)
			{
				Shield s = new Shield();
				if (!s.Deserialize(inFile))
				{
					throw new InvalidDataException();
				}
				// Loaded shields, weapons, magic items and poisons are added to the collections
				// the object already holds. These collections are not recreated here.
				shields.Add(s);
			}
			sInput = inFile.ReadLine();
			int numWeapons = int.Parse(sInput);
			for (int i = 0; i < numWeapons; ++i)
			{
				Weapon wp = new Weapon();
				if (!wp.Deserialize(inFile))
				{
					throw new InvalidDataException();
				}
				weapons.Add(wp);
			}
			sInput = inFile.ReadLine();
			iWhyWhyWhy = int.Parse(sInput);
			for (int i = 0; i < iWhyWhyWhy; ++i)
			{
				GeneralMagicItem gMWp = new GeneralMagicItem();
				if (!gMWp.Deserialize(inFile))
				{
					throw new InvalidDataException();
				}
				magicItems.Add(gMWp);
			}
	 		sInput = inFile.ReadLine();
	 		iWhyWhyWhy = int.Parse(sInput);
			for (int i = 0; i < iWhyWhyWhy; ++i)
			{
		   		// Each poison entry takes two lines: the poison type as an integer, then the
		   		// number of doses.
		   		sInput = inFile.ReadLine();
				WeaponPoison poisonType = (WeaponPoison)int.Parse(sInput);
				sInput = inFile.ReadLine();
				int numDoses = int.Parse(sInput);
				poisons.Add(poisonType, numDoses);
			}
			inFile.Close();
		}
		catch
		{
			System.Console.WriteLine("Save file \"" + filename + "\" had errors.");
			inFile.Close();
			return false;
		}
		return true;
	}

	void BuyWeapon()
	{
		if (weapons.Count > 0)
		{
			System.Console.WriteLine("You're already armed, but in case you want to buy more weapons,");
		}
		System.Console.WriteLine("Here are the weapons you may choose from:");
		System.Console.WriteLine("No.\tname\t\t\t\tdamage\tprice");
		System.Console.WriteLine("---\t----\t\t\t\t------\t-----");
		int i;
		List<WeaponCatalogEntry> weaponChoices = new List<WeaponCatalogEntry>();
		// A catalog entry is offered if any class in its `classesAllowed` list is active. The
		// break makes sure an entry that matches several classes is still listed only once.
		foreach (WeaponCatalogEntry curW in weaponCatalog)
		{
			foreach (CharClass curCl in curW.classesAllowed)
			{
				if (ActiveClassesInclude(curCl))
				{
					weaponChoices.Add(curW);
					break;
				}
			}
		}
		Console.ForegroundColor = ConsoleColor.White;
		for (i = 0; i < weaponChoices.Count; i++)
		{
			// Shades the rows in pairs: indices 0 and 1 are black, 2 and 3 dark gray, 4 and 5
			// black again, which makes the long table easier to follow.
			if (i % 4 >= 2)
			{
				Console.BackgroundColor = ConsoleColor.DarkGray;
			}
			else
			{
				Console.BackgroundColor = ConsoleColor.Black;
			}

			Console.Write("[" + (i + 1) + "]" + "\t" + weaponChoices[i].name + "\t");
			// Pads with tabs so the damage column lines up. A name of 7 characters gets three
			// extra tabs, one of 12 gets two, one of 20 gets one, and one of 24 or more gets none.
			if (weaponChoices[i].name.Length < 24)
			{
				Console.Write("\t");
			}
			if (weaponChoices[i].name.Length < 16)
			{
				Console.Write("\t");
			}
			if (weaponChoices[i].name.Length < 8)
			{
				Console.Write("\t");
			}
			Console.WriteLine(DieRollName(weaponChoices[i].dieTypeVsSmallOrMedium) + "\t" + weaponChoices[i].cost + "\t");
		}
		Console.ResetColor();
		Console.WriteLine("");
		bool done = false;
		while (!done)
		{
			// The loop ends only when the player enters 0 or declines to buy another weapon. Text
			// that is not a number, an out-of-range number, or a weapon that costs more than the
			// current gold all lead back to this prompt.
			System.Console.Write("Number of your choice (0 for none): ");
			int choice;
			if (!int.TryParse(System.Console.ReadLine(), out choice))
			{
				System.Console.WriteLine("That's not right!  That's not even wrong!");
			}
			else if (choice == 0)
			{
				System.Console.WriteLine("So much for that.");
				done = true;
			}
			else if (choice < 1 || choice > weaponChoices.Count)
			{
				System.Console.WriteLine("There IS no such weapon listed!");
			}
			else
			{
				WeaponCatalogEntry newWpnC = weaponChoices[choice - 1];
				if (newWpnC.cost > gold)
				{
					System.Console.WriteLine("Sorry, you don't have the moola.");
				}
				else
				{
					// A bought weapon is built from the catalog entry with both numeric arguments
					// at zero, no special power and the last flag false. Its catalog cost is then
					// taken from `gold`.
					Weapon newWpn = new Weapon(newWpnC, 0, 0, Weapon.SpecialPower.None, false);
					System.Console.WriteLine("Done!  You now have a " + newWpnC.name + ".");
					this.weapons.Add(newWpn);
					gold -= newWpnC.cost;
					System.Console.WriteLine("You have " + gold + " gold quidd remaining.");
					System.Console.Write("Do you want to buy ANOTHER weapon (yeah yeah yeah)");
					if (Program.YesNo())
					{
						System.Console.WriteLine("Sucker!");
					}
					else
					{
						System.Console.WriteLine("Darn!");
						done = true;
					}
				}
			}
		}
		
		System.Console.WriteLine("Here are what weapons you have:");
		// Shows damage as a low-high range: the lowest and highest roll of the dice, each with the
		// same `DmgBonus` added. Bare hands pass null for both arguments, and owned weapons pass
		// the weapon itself.
		System.Console.WriteLine(" Your bare hand (for " + (DieRollLowEnd(BareHandsDamageDice) + DmgBonus(null, null)) + "-" + (DieRollHighEnd(BareHandsDamageDice) + DmgBonus(null, null)) + ")");

		foreach (Weapon curWpn in this.weapons)
		{
			System.Console.Write(" A " + curWpn.Name);
			System.Console.WriteLine(" (for " + (DieRollLowEnd(curWpn.DieTypeVsSmallOrMedium) + DmgBonus(curWpn, null)) + "-" + (DieRollHighEnd(curWpn.DieTypeVsSmallOrMedium) + DmgBonus(curWpn, null)) + ")");
		}
	}

	void BuyArmor()
	{
		// defenses
		bool anyNonExcluded = false;
		bool anyHasArmorRestrictions = false;
 		bool isRetired = false;
		// Scans every class, not only the active ones, to decide whether armor can be worn. Among
		// classes with `abilitiesUsable`, Monk, MagicUser and Illusionist count as restricted and
		// all others as unrestricted.
		foreach (CharClassInfo curCl in classes)
		{
			if (curCl.retired)
			{
				isRetired = true;
			}
			if (curCl.abilitiesUsable)
			{
				if (curCl.char_class == CharClass.Monk || curCl.char_class == CharClass.MagicUser || curCl.char_class == CharClass.Illusionist)
				{
					anyHasArmorRestrictions = true;
				}
				else
				{
					anyNonExcluded = true;
				}
			}
		}

		// Armor needs at least one usable unrestricted class. If any class is retired, no
		// restricted class may be usable either. For example, a usable Fighter and MagicUser may
		// wear armor, but the same pair with a retired class may not.
		bool canWear = anyNonExcluded && (!isRetired || !anyHasArmorRestrictions);

		// An existing suit can be sold back for its full `Cost` before the wearability check runs,
		// so even a character barred from armor can sell the suit it has.
		if (armor != null)
		{
			System.Console.WriteLine("You already have " + armor.FullName + " armor.");
			System.Console.Write("Want to sell it for " + armor.Cost + " g.p. and buy more");
			if (Program.YesNo())
			{
				gold += armor.Cost;
				armor = null;
				System.Console.WriteLine("Done.  You are now armorless, but have " + gold + " gold denarii.");
			}
		}

		if (!canWear)
		{
			System.Console.WriteLine("You can't wear armor.");
			return;
		}

		if (armor == null)
		{
			// Only the first catalog entry's cost is compared here to decide whether there is any
			// point in showing the armor list.
			if (gold < this.armorCatalog[0].cost)
			{
				System.Console.WriteLine("You don't even have enough left to buy armor!");
				return;
			}

			bool done = false;
			Armor choiceArmor = null;

			while (!done)
			{
				System.Console.WriteLine("You may choose your armor from the following:");
				System.Console.WriteLine("No.\tarmor\t\t\tA.C.\tcost");
				System.Console.WriteLine("---\t-----\t\t\t----\t----");
				List<Armor> armors = new List<Armor>();

				foreach (ArmorCatalogEntry ace in this.armorCatalog)
				{
					// Catalog entries with a cost of 0.0 are never listed. Every listed suit is
					// sized for the character's race.
					if (ace.cost != 0.0 && CanWear(ace, false))
					{
						Armor newA = new Armor(ace, 0, ArmorSizeForRace(this.race), false);
						armors.Add(newA);
					}
				}

				// add with variable AC
				ArmorCatalogEntry ac = FindArmorTypeByName("leather");
				// Adds extra variants of named armor types, passing 1 up to a per-type maximum as
				// the second constructor argument. Leather gets 3 variants, studded leather 2,
				// chain mail 5, plate mail 5 and full plate 4. A type that the name lookup cannot
				// find is skipped.
				if (ac != null && CanWear(ac, true))
				{
					armors.Add(new Armor(ac, 1, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 2, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 3, ArmorSizeForRace(this.race), false));
				}
				ac = FindArmorTypeByName("studded leather");
				if (ac != null && CanWear(ac, true))
				{
					armors.Add(new Armor(ac, 1, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 2, ArmorSizeForRace(this.race), false));
				}
				ac = FindArmorTypeByName("chain mail");
				if (ac != null && CanWear(ac, true))
				{
					armors.Add(new Armor(ac, 1, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 2, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 3, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 4, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 5, ArmorSizeForRace(this.race), false));
				}
				ac = FindArmorTypeByName("plate mail");
				if (ac != null && CanWear(ac, true))
				{
					armors.Add(new Armor(ac, 1, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 2, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 3, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 4, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 5, ArmorSizeForRace(this.race), false));
				}

				ac = FindArmorTypeByName("full plate");
				if (ac != null && CanWear(ac, true))
				{
					armors.Add(new Armor(ac, 1, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 2, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 3, ArmorSizeForRace(this.race), false));
					armors.Add(new Armor(ac, 4, ArmorSizeForRace(this.race), false));
				}
				Console.ForegroundColor = ConsoleColor.White;
				// This list numbers rows from 1, so the shading runs: row 1 black, rows 2 and 3
				// gray, rows 4 and 5 black, and so on.
				for (int i = 1; i <= armors.Count; i++)
				{
					if (i % 4 >= 2)
					{
						Console.BackgroundColor = ConsoleColor.DarkGray;
					}
					else
					{
						Console.BackgroundColor = ConsoleColor.Black;
					}
					Armor curA = armors[i - 1];
					Console.Write("[" + i + "]" + "\t" + curA.FullName + "\t");
					if (curA.FullName.Length < 16)
					{
						Console.Write("\t");
					}
					if (curA.FullName.Length < 8)
					{
						Console.Write("\t");
					}
					Console.WriteLine(curA.AC + "\t" + curA.Cost);
				}
				Console.ResetColor();
				Console.WriteLine("");
				System.Console.Write("Your choice (0 for none): ");
				int choice;
				if (!int.TryParse(System.Console.ReadLine(), out choice))
				{
					System.Console.WriteLine("That's not right!  That's not even wrong!");
				}
				else if (choice == 0)
				{
					System.Console.WriteLine("Okay, hope you know what you're getting into....");
					choiceArmor = null;
					done = true;
				}
				else if (choice < 1 || choice > armors.Count)
				{
					System.Console.WriteLine("No such suit of armor, " + this.name + " the dumdum!");
				}
				else
				{
					// A suit that costs too much is still stored in `choiceArmor`, and the loop
					// asks again.
					choiceArmor = armors[choice - 1];
					if (choiceArmor.Cost > gold)
					{
						System.Console.WriteLine("Sorry, that's out of your price range of " + gold + " gp.");
					}
					else
					{
						// The loop ends only through this break or the 0 branch. Afterwards
						// `choiceArmor` is therefore either an affordable suit or null.
						break;
					}
				}
			}
			done = true;
			// The purchase puts the suit on at once, replacing the `armor` field, and subtracts
			// its cost from `gold`.
			if (choiceArmor != null)
			{
				System.Console.WriteLine("Done!");
				System.Console.WriteLine("You now have " + choiceArmor.FullName + " armor [armor class " + choiceArmor.AC + "] (being worn)");
				this.armor = choiceArmor;
				gold -= choiceArmor.Cost;
			}
		}
	}

	void BuyShield()
	{
		// A balance below 1 gold ends the shield shop before any other check is made.
		if (gold < 1)
		{
			System.Console.WriteLine("My gods, you're already flat broke!");
			return;
		}

		if (!CanEquipShield)
		{
			System.Console.WriteLine("You cannot carry a shield.");
			return;
		}
		if (shields.Count > 0)
		{
			System.Console.WriteLine("You're already shielded, but in case you want to buy another shield,");
		}

		Shield newShield = null;

		// When Druid is active, the only shield offered is the first catalog entry, and there is
		// no numbered menu.
		if (ActiveClassesInclude(CharClass.Druid))
		{
			System.Console.WriteLine("You can only use a wooden shield.");
			System.Console.Write("Want to buy one (for the low price of just one gp)");
			if (Program.YesNo())
			{
				newShield = new Shield(shieldCatalog[0], 0, 0, false);
			}
			else
			{
				System.Console.WriteLine("Ok");
				return;
			}

		}
		else
		{
			bool done = false;
			while (!done)
			{
				System.Console.WriteLine("You can use any of the following shields (oh wow!):");
				System.Console.WriteLine("No.\tshield\t\t\t\tAC add\tMax. per round\tcost");
				System.Console.WriteLine("---------------------------------------------------------------------");

				List<Shield> shieldsChooseFrom = new List<Shield>();
				// The menu lists every catalog entry in its plain form, then five variants of
				// entry 3 with both numbers set to 1 through 5, and finally one variant of entry 4
				// with the numbers 1 and 4.
				foreach (ShieldCatalogEntry curSCE in this.shieldCatalog)
				{
					Shield curS = new Shield(curSCE, 0, 0, false);
					shieldsChooseFrom.Add(curS);
				}
				for (int i = 1; i <= 5; i++)
				{
					Shield curS = new Shield(shieldCatalog[3], i, i, false);
					shieldsChooseFrom.Add(curS);
				}
				shieldsChooseFrom.Add(new Shield(shieldCatalog[4], 1, 4, false));

				Console.ForegroundColor = ConsoleColor.White;
				for (int i = 0; i < shieldsChooseFrom.Count; i++)
				{
					if (i % 4 >= 2)
					{
						Console.BackgroundColor = ConsoleColor.DarkGray;
					}
					else
					{
						Console.BackgroundColor = ConsoleColor.Black;
					}
					// A shield whose full name is empty is shown as "(normal-sized)". The armor
					// class column shows 1 plus the shield's `Plus` value.
					string name = shieldsChooseFrom[i].FullName;
					if (name == "")
					{
						name = "(normal-sized)";
					}
					Console.Write("[" + (i + 1) + "]" + "\t" + name + "\t");
					if (name.Length < 24)
					{
						Console.Write("\t");
					}
					if (name.Length < 16)
					{
						Console.Write("\t");
					}
					if (name.Length < 8)
					{
						Console.Write("\t");
					}
					Console.WriteLine((1 + shieldsChooseFrom[i].Plus) + "\t" + shieldsChooseFrom[i].AttacksPerRoundDeflected + "\t\t" + shieldsChooseFrom[i].Cost);
				}
				Console.ResetColor();
				Console.WriteLine("");
				System.Console.Write("What did YOU decide (0 for none)? ");
				int choice;
				if (!int.TryParse(System.Console.ReadLine(), out choice))
				{
					System.Console.WriteLine("That's not right!  That's not even wrong!");
				}
				else if (choice == 0)
				{
					System.Console.WriteLine("Fine then!  See if I care!");
					done = true;
				}
				else if (choice < 1 || choice > shieldsChooseFrom.Count)
				{
					System.Console.WriteLine("NoSuchShield.");
				}
				else
				{
					choice--;
					if (shieldsChooseFrom[choice].Cost > gold)
					{
						System.Console.WriteLine("Your store of medieval coinage runneth too low.");
					}
					else
					{
						newShield = shieldsChooseFrom[choice];
						break;
					}
				}
			}
		}

		// A purchased shield is added to the owned list, becomes the worn shield, and its cost is
		// taken from `gold`.
		if (newShield != null)
		{
			this.shields.Add(newShield);
			this.shieldWorn = newShield;
			System.Console.WriteLine("Done!  Your armor class can now be reduced, thanks to the efforts of your");
			System.Console.WriteLine("new and improved " + shieldWorn.FullName + " shield!");
			this.gold -= newShield.Cost;
		}
		return;
	}

	public void BuyPoison()
	{
		// Only characters with Assassin among their active classes can reach this shop. Everyone
		// else returns without seeing any prompt.
		if (!ActiveClassesInclude(CharClass.Assassin))
		{
			return;
		}

		System.Console.Write("Pssst, hey buddy, wanna buy some ");
		if (poisons.Count > 0)
		{
			System.Console.Write("more ");
		}
		System.Console.Write("insinuative poison for your weapon");
		if (!Program.YesNo())
		{
			return;
		}

		bool done = false;
		while (!done)
		{
			System.Console.WriteLine("poison\tdamage\tonset\t\tcost");
			System.Console.WriteLine("---------------------------------------------------------------------");

			int numChoices = 0;
			foreach (WeaponPoisonCatalogEntry curWPC in weaponPoisonCatalog)
			{
				// The listing stops at the first catalog entry that costs 0.0, so entries after it
				// are not shown. The name search below still scans the whole catalog.
				if (curWPC.cost == 0.0)	// the default entries
				{
					break;
				}
				System.Console.Write(curWPC.name + "\t");
				// A damage value of int.MaxValue is shown as "death". A delay is shown as a single
				// number when the low and high rolls are equal, for example "2 rounds", and as a
				// range such as "1-4 rounds" otherwise.
				if (curWPC.damage == int.MaxValue)
				{
					System.Console.Write("death");
				}
				else
				{
					System.Console.Write(curWPC.damage);
				}
				System.Console.Write("\t" + DieRollLowEnd(curWPC.delay));
				if (DieRollLowEnd(curWPC.delay) != DieRollHighEnd(curWPC.delay))
				{
					System.Console.Write("-" + DieRollHighEnd(curWPC.delay));
				}
				System.Console.WriteLine(" rounds\t" + curWPC.cost);
				numChoices++;
			}
			System.Console.WriteLine("");
			System.Console.Write("Your choice (0 for none)? ");
			string sInput = System.Console.ReadLine();
			if (sInput == "0")
			{
				System.Console.WriteLine("Fine then!  See if I care!");
				done = true;
				continue;
			}

			// The typed name is upper-cased and then compared exactly, so a catalog name matches
			// only if it is already written in upper case.
			sInput = sInput.ToUpper();

			WeaponPoisonCatalogEntry choice = null;
			foreach (WeaponPoisonCatalogEntry curWPC in weaponPoisonCatalog)
			{
				if (curWPC.name ==  sInput)
				{
					choice = curWPC;
					break;
				}
			}

			if (choice == null)
			{
				System.Console.WriteLine("No such poison.");
				continue;
			}


			int numDoses = -1;
			// If the text is not a number, `TryParse` leaves `numDoses` at 0. That ends this inner
			// loop, and the zero check below then returns to the poison menu. Only a negative
			// number keeps the player at this prompt.
			while (numDoses < 0)
			{
				System.Console.Write("How many doses do you want to buy? ");
				sInput = System.Console.ReadLine();
				if (!int.TryParse(sInput, out numDoses))
				{
					System.Console.WriteLine("No no, you need to type in a NUMBER.  A positive integer.");
					continue;
				}
				if (numDoses < 0)
				{
					System.Console.WriteLine("You can't buy a negative amount of something.");
					continue;
				}
			}

			if (numDoses == 0)
			{
				continue;
			}

			// The total price is dose cost times count. For example, 3 doses at 20 need at least
			// 60 gold, or nothing is bought.
			if (choice.cost * numDoses > gold)
			{
				System.Console.WriteLine("Your assets can't handle such a monumental expenditure right now.");
				continue;
			}

			// Doses of a poison the character already owns are added to the existing count rather
			// than stored as a new entry.
			if (!poisons.ContainsKey(choice.poison))
			{
				poisons.Add(choice.poison, numDoses);
			}
			else
			{
				poisons[choice.poison] += numDoses;
			}
			gold -= numDoses * choice.cost;

			System.Console.WriteLine("You now have " + gold + " g.p. remaining.");
			System.Console.Write("Wanna buy another kind of poison");
			if (!Program.YesNo())
			{
				done = true;
			}
			continue;
		}
	}

	public void buy()
	{
		// Runs the four shops in a fixed order and prints the remaining gold between them. Each
		// shop sees the balance left by the one before it.
		this.BuyWeapon();
		Console.WriteLine("");
		System.Console.WriteLine("Your assets have now dwindled to " + gold + " gold zorkmids.");
		this.BuyArmor();
		Console.WriteLine("");
		System.Console.WriteLine("You have now reduced your credit rating to " + gold + " gold damadas.");
		this.BuyShield();
		Console.WriteLine("");
		System.Console.WriteLine("Your banking reserves have now fallen to " + gold + " gold piquants.");
		this.BuyPoison();
		Console.WriteLine("");
	}

	/// <summary>
	/// Looks up a comeliness adjustment by charisma band. Below 3 gives -8, 9 to 12 gives 0, 14
	/// gives +1, 18 gives +3, and anything above 18 gives +5.
	/// </summary>
	static int ComelinessAdjustmentForCharisma(int cha)
	{
		if (cha < 3)
		{
			return -8;
		}
		else if (cha == 3)
		{
			return -5;
		}
		else if (cha == 4 || cha == 5)
		{
			return -3;
		}
		else if (cha >= 6 && cha <= 8)
		{
			return -1;
		}
		else if (cha >= 9 && cha <= 12)
		{
			return 0;
		}
		else if (cha >= 13 && cha <= 15)
		{
			return 1;
		}
		else if (cha == 16 || cha == 17)
		{
			return 2;
		}
		else if (cha == 18)
		{
			return 3;
		}
		else
		{
			return 5;
		}
	}

	void GetBonusClericalSpells(out int[] byLevel)
	{
		// The array is indexed by spell level, so index 0 is never filled. The thresholds add up
		// as wisdom rises: at 18 the levels 1 to 4 get 2, 2, 1 and 1 bonus spells, and at 19 level
		// 1 rises to 3 and level 4 to 2.
		byLevel = new int[8];
		int wisdom = stats[2];
		if (wisdom >= 13)
		{
			byLevel [1] += 1;
		}
		if (wisdom >= 14)
		{
			byLevel [1] += 1;
		}
		if (wisdom >= 15)
		{
			byLevel [2] += 1;
		}
		if (wisdom >= 16)
		{
			byLevel [2] += 1;
		}
		if (wisdom >= 17)
		{
			byLevel [3]++;
		}
		if (wisdom >= 18)
		{
			byLevel [4] += 1;
		}
		if (wisdom >= 19)
		{
			(byLevel[1])++;
			byLevel [4] += 1;
		}
		if (wisdom >= 20)
		{
			(byLevel[2])++;
			byLevel [4] += 1;
		}
		if (wisdom >= 21)
		{
			(byLevel[3])++;
			byLevel [5] += 1;
		}
		if (wisdom >= 22)
		{
			(byLevel[4])++;
			byLevel [5] += 1;
		}
		if (wisdom >= 23)
		{
			byLevel [5] += 2;
		}
		if (wisdom >= 24)
		{
			byLevel [6] += 2;
		}
		if (wisdom >= 25)
		{
			(byLevel[6])++;
			(byLevel[7])++;
		}
	}

	int GetClericalSpellFailureChance()
	{
		int wisdom = stats[2];
		// Wisdom of 1 or less gives 80 and wisdom of 2 gives 60. From 3 to 12 the chance falls by
		// 5 per point, so 3 gives 50, 9 gives 20 and 12 gives 5. Wisdom of 13 or more gives 0.
		if (wisdom <= 1)
		{
			return 80;
		}
		else if (wisdom == 2)
		{
			return 60;
		}
		else if (wisdom < 13)
		{
			return 5 * (13 - wisdom);
		}
		else
		{
			return 0;
		}
	}

	public static int ConBonusPerHitDie(int con, CharClass char_class)
	{
		// Constitution below 7 gives -1, and 7 to 14 gives 0. A Barbarian with 15 or more gets 2
		// per point over 14, so 17 gives 6. For other classes, 15 gives 1. Classes other than
		// Fighter, Paladin, Ranger and ExRanger stop at 2. Those four continue: 17 gives 3, 18
		// gives 4, 19 to 20 give 5, 21 to 23 give 6, and 24 or more give 7.
		if (con < 7)
		{
			return -1;
		}
		else if (con < 15)
		{
			return 0;
		}
		else if (char_class == CharClass.Barbarian)
		{
			return (con - 14) * 2;
		}
		else if (con == 15)
		{
			return 1;
		}
		else if ((char_class != CharClass.Fighter && char_class != CharClass.Paladin && char_class != CharClass.Ranger && char_class != CharClass.ExRanger) || con == 16)
		{
			return 2;
		}
		else if (con == 17)
		{
			return 3;
		}
		else if (con == 18)
		{
			return 4;
		}
		else if (con == 19 || con == 20)
		{
			return 5;
		}
		else if (con == 21 || con == 22 || con == 23)
		{
			return 6;
		}
		else
		{
			return 7;
		}
	}

	public int MaxRollableHitPoints
	{
		get
		{
			// PHB is very vague on this!  Here we'll assume that in multi-class you do calculations with your CON for each class, adding HDs each separately and then averaging the result, but you don't round off each class's calcs until you calculate the average, so it all works out, and your bonus effectively get spread out among your classes, and PCs and players won't cringe in mortal terror of the idea of choosing multi-levels!
			
			bool isRetired = false;
			int hitPointsRolled = 0;
			// Every class is summed, whether or not it is active. A class below its
			// `firstLevelForHitDice` adds nothing. The inner braces only mark a block and do not
			// change the logic.
			foreach (CharClassInfo curCl in classes)
			{
				if (curCl.retired)
				{
					isRetired = true;
				}
				{
				DieType hitDiceAtFirstLevel = classCatalog[(int)curCl.char_class].hitDiceAtFirstLevel;
				DieType hitDieEachSubsequentLevel = classCatalog[(int)curCl.char_class].hitDieEachSubsequentLevel;
				if (curCl.level >= curCl.firstLevelForHitDice)
				{
					// Uses the highest possible roll of the first-level dice, plus the
					// constitution bonus once for each of those dice.
					hitPointsRolled += DieRollHighEnd(hitDiceAtFirstLevel);
					hitPointsRolled += ConBonusPerHitDie(stats[4], curCl.char_class) * DieRollNumberOfDice(hitDiceAtFirstLevel);
					if (curCl.level <= curCl.LastLevelForHitDice)
					{
						// Up to `LastLevelForHitDice`, each level past the first hit-dice level
						// adds the highest roll of one subsequent die plus the constitution bonus.
						// Past that point, the number of such levels is fixed at `maxHitDice`
						// minus the first-level dice count, and each extra level adds a flat
						// number of hit points instead.
						hitPointsRolled += (DieRollHighEnd(hitDieEachSubsequentLevel) + ConBonusPerHitDie(stats[4], curCl.char_class) * DieRollNumberOfDice(hitDieEachSubsequentLevel)) * (curCl.level - curCl.firstLevelForHitDice);
					}
					else
					{
						hitPointsRolled += (DieRollHighEnd(hitDieEachSubsequentLevel) + ConBonusPerHitDie(stats[4], curCl.char_class) * DieRollNumberOfDice(hitDieEachSubsequentLevel)) * (classCatalog[(int)curCl.char_class].maxHitDice - DieRollNumberOfDice(hitDiceAtFirstLevel));
						hitPointsRolled += classCatalog[(int)curCl.char_class].hitPointsPerLevelAfterYouStopGainingHitDice * (curCl.level - curCl.LastLevelForHitDice);
					}
				}
				}
			}

			// If any class is retired, the total is returned as it is. Otherwise it is averaged
			// over every class entry and rounded half up, so a total of 25 over two classes
			// becomes 12.5 + 0.5, which is 13.
			if (isRetired)
			{
				return hitPointsRolled;
			}
			else
			{
				return (int)((double)hitPointsRolled / (double)classes.Length + 0.5);
			}
		}
	}

	void DisplayStatPostClassSelection(Abilities stat)
	{
		// this is for use after gameplay has begun
		
		int val = stats[(int)stat];
		// Abilities other than Str print their stored value and exceptional suffix here. An
		// exceptional value of 100 prints "/00", 1 to 9 print "/0n", 10 or more print "/n", and 0
		// prints nothing. Str prints its own line below.
		if ((int)stat > (int)Abilities.Str)
		{
			System.Console.Write(val);
			if (exceptionalStats[(int)stat] == 100)
			{
				System.Console.Write("/00");
			}
			else if (exceptionalStats[(int)stat] > 0 && exceptionalStats[(int)stat] < 10)
			{
				System.Console.Write("/0" + exceptionalStats[(int)stat]);
			}
			else if (exceptionalStats[(int)stat] >= 10)
			{
				System.Console.Write("/" + exceptionalStats[(int)stat]);
			}
			System.Console.Write(" " + this.StatName[(int)stat] + "\t");
		}
		switch (stat)
		{
			case Abilities.Str:
				int exceptionalStrength = 0;
				// Strength shows the current value from `GetCurrentStrength` rather than the
				// stored `stats` entry, so temporary changes appear here.
				val = this.GetCurrentStrength(out exceptionalStrength);
				System.Console.Write(val);
				if (exceptionalStrength == 100)
				{
					System.Console.Write("/00");
				}
				else if (exceptionalStrength > 0 && exceptionalStrength < 10)
				{
					System.Console.Write("/0" + exceptionalStrength);
				}
				else if (exceptionalStrength >= 10)
				{
					System.Console.Write("/" + exceptionalStrength);
				}
				System.Console.Write(" " + StatName[(int)Abilities.Str] + "\t(extra ");
				// The plus sign is printed for any value above -1, so a zero adjustment appears as
				// "+0".
				if (ToHitAdjustmentFromStrength > -1)
				{
					System.Console.Write("+");
				}
				System.Console.Write(ToHitAdjustmentFromStrength + " to hit, extra ");
				if (DamageAdjustmentFromStrength > -1)
				{
					System.Console.Write("+");
				}
				System.Console.Write(DamageAdjustmentFromStrength + " to damage)");
				break;
			case Abilities.Int:
				if (ActiveClassesInclude(CharClass.MagicUser) || ActiveClassesInclude(CharClass.Illusionist))
				{
					System.Console.Write("(" + ChanceToKnowSpell + "% chance to know any given spell)");
				}
				break;
			case Abilities.Wis:
				if (ActiveClassesInclude(CharClass.Cleric) || ActiveClassesInclude(CharClass.Druid) || ActiveClassesInclude(CharClass.Bard) || ActiveClassesInclude(CharClass.Ranger) || ActiveClassesInclude(CharClass.Paladin))
				{
					// A nonzero failure chance takes the place of the bonus-spell note. When the
					// chance is 0, only the count of bonus first-level spells is shown, and it may
					// be 0.
					if (SpellFailChance != 0)
					{
						System.Console.Write("(" + SpellFailChance + "% chance of clerical spell failure)");
					}
					else
					{
						int[] bonusSpells;
						GetBonusClericalSpells(out bonusSpells);
						System.Console.Write("(" + bonusSpells[1] + " bonus 1st level clerical spell");
						if (bonusSpells[1] > 1)
						{
							System.Console.Write("s");
						}
						System.Console.Write(")");
					}
				}
				break;
			case Abilities.Dex:
				// Dexterity notes appear only when the armor class adjustment is nonzero. The
				// surprise adjustment is added only when it is nonzero too.
				if (AC_adjustmentForDexterity != 0)
				{
					System.Console.Write("(");
					if (ReactionAdjustmentForDexterity != 0)
					{
						if (ReactionAdjustmentForDexterity > 0)
						{
							System.Console.Write("+");
						}
						System.Console.Write(ReactionAdjustmentForDexterity + " to surprise, ");
					}
					if (AC_adjustmentForDexterity > 0)
					{
						System.Console.Write("+");
					}
					System.Console.Write(AC_adjustmentForDexterity + " to armor class)");
				}
				break;
			case Abilities.Con:
				{
					// Collects the distinct hit-die adjustments across all classes, in the order
					// they first appear. For example, a Fighter/Thief with constitution 17 shows
					// "(+3/+2 to each hit die)." The note is shown only if at least one adjustment
					// is nonzero.
					List<int> posHitDieAdj = new List<int>();
					foreach (CharClassInfo curCl in this.classes)
					{
						int hdAdj = ConBonusPerHitDie(val, curCl.char_class);
						bool found = false;
						foreach (int hitDieAdj in posHitDieAdj)
						{
							if (hitDieAdj == hdAdj)
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							posHitDieAdj.Add(hdAdj);
						}
					}
					bool showHdAdj = false;
					foreach (int hitDieAdj in posHitDieAdj)
					{
						if (hitDieAdj != 0)
						{
							showHdAdj = true;
							break;
						}
					}
					if (showHdAdj)
					{
						System.Console.Write("(");
						for (int i = 0; i < posHitDieAdj.Count; i++)
						{
							int hdAdj = posHitDieAdj[i];
							if (i > 0)
							{
								System.Console.Write("/");
							}
							if (hdAdj > 0)
							{
								System.Console.Write("+");
							}
							System.Console.Write(hdAdj);
						}
						System.Console.Write(" to each hit die).");
					}
					break;
				}
		}
		System.Console.WriteLine("");
	}


 }

}
