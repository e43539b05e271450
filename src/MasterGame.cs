/*
 * Holds the player character's state and the console menus for choosing magic items and non-spell
 * class abilities, plus the attacks-per-round calculation. Magic items are filtered by active
 * class and by each item's own CanUseDelegate, listed, chosen by number and then checked through
 * TryToUseDelegate. Class abilities live in a catalog of NonSpellClassAbility entries, each
 * carrying a name and three delegates: canUse decides whether it is listed, tryToUse runs a last
 * check after it is chosen, and useForRound applies the effect. PopulateClassAbilityCatalog must
 * run before GetClassAbilityToUse, which returns the chosen ability without running its effect.
 * GetNumAttacks turns a fractional attack rate into a whole number for a given round.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{	public partial class MasterGame
	{
		public const int CURRENT_SAVE_FILE_SCHEMA = 22;
		#region Instance variables

		public string name;
		public int diseases;
		public bool mummyRottingDisease;
		public CharClassInfo[] classes;
		public bool bardToBe;
		public CharRace race;
		public SocialClass socialClass;
		public Weapon wielded;
		public Weapon wieldedInOffHand;
		public int defenderACBonus;
		public Armor armor;
		public Shield shieldWorn;
		public MonsterCatalogEntry[] monsterCatalog;
		/// <summary>
		/// Filled only by PopulateClassAbilityCatalog; until then it is null and
		/// GetClassAbilityToUse would fail. The array order sets the menu numbers that players
		/// type.
		/// </summary>
		private NonSpellClassAbility[] classAbilityCatalog;
		public double gold;
		public double goldAtStartOfDungeon;
		public int room;
		/// <summary>
		/// TumblingEvade_CanUse compares this with monsterSideInitiativeRoll and allows tumbling
		/// only when this roll is positive and not below the monster roll, so ties allow it.
		/// </summary>
		public int playerSideInitiativeRoll;
		public int monsterSideInitiativeRoll;
		public bool continueCurrentRound;
		public int goodberries;
		public int goodberriesEaten;
		public bool isParrying;
		/// <summary>
		/// Written by TumblingEvade_Use from TumblingEvade(); a value of 0 or less means no evasion
		/// this round.
		/// </summary>
		public int tumblingEvadeChance;
		public bool castShoutThisAdventure;
		/// <summary>
		/// Set to 3 by QuiveringPalm_Use, even when the touch attack is skipped or fails.
		/// </summary>
		public int quiveringPalmRoundsRemaining;
		public Weapon pseudoweapon;
		public int pseudoweaponRoundsRemaining;
		public int magicallyEnhancedStrength;
		public int magicallyEnhancedExceptionalStrength;
		public bool belladonna;
		public int roundsFlashed;
		public int roundsIncapacitated;
		public int strengthDrained;
		public int forcedRoomChange;
		/// <summary>
		/// While set, GetMagicItemToUse offers no items and the holy sword dispel is not listed.
		/// </summary>
		public bool antiMagicFieldActive;
		/// <summary>
		/// While set, QuiveringPalm_Use still uses up the ability but makes no attack.
		/// </summary>
		public bool employedResurrectionOrDestruction;
		/// <summary>
		/// Any positive value halves the attack rate in GetNumAttacks.
		/// </summary>
		public int roundsSlowed;
		public int roundsInspiredByBardicPoetry;
		public bool couldHaveBeenUsingBardicPoetryLastRound;
		public Spell spellBeingCast;
		public RoomContents roomCode;
		private int roundWithinTurn;
		#endregion
		#region Intermediate logic methods
		#region Magic items
		/// <summary>
		/// Returns false only when the chosen item's TryToUseDelegate refuses. Every other path
		/// returns true, including the anti-magic field, having no usable items, and picking 0.
		/// itemToUse stays null unless an item was chosen and its delegate gave a segment of 0 or
		/// more. segmentOfOccurrence stays -1 unless the delegate set it.
		/// </summary>
		private bool GetMagicItemToUse(out GeneralMagicItem itemToUse, out int segmentOfOccurrence)
		{	segmentOfOccurrence = -1;
			itemToUse = null;
			if (antiMagicFieldActive)
			{	Console.WriteLine("Magic items don't function inside an anti-magic field.");
				return true;
			}
			List<GeneralMagicItem> magicItemsWithAppropriateCanUseDelegate = new List<GeneralMagicItem>();
			foreach (GeneralMagicItem gmi in magicItems)
			{	if (gmi.CanUseDelegate != null)
				{	bool usedByAllowedClasses = false;
					// An item qualifies if any one of its allowed classes is active. An item with
					// an empty classesAllowed list never qualifies.
					foreach (CharClass cc in gmi.classesAllowed)
					{	if (ActiveClassesInclude(cc))
						{	usedByAllowedClasses = true;
							break;
						}
					}
					// The class test comes first, so CanUseDelegate is called only for items the
					// character's classes may use.
					if (usedByAllowedClasses && gmi.CanUseDelegate())
					{	magicItemsWithAppropriateCanUseDelegate.Add(gmi);
					}
				}
			}
			if (magicItemsWithAppropriateCanUseDelegate.Count < 1)
			{	Console.WriteLine("You're not carrying any magic items that you can activate right now.");
				return true;
			}
			Console.WriteLine("Here are the magic items you can activate:");
			for (int i = 0; i < magicItemsWithAppropriateCanUseDelegate.Count; i++)
			{	Console.WriteLine("[" + (i + 1) + "] " + magicItemsWithAppropriateCanUseDelegate[i].FullName);
			}
			int choice;
			while (true)
			{	Console.Write("Your choice (0 for none)? ");
				if (!Int32.TryParse(Console.ReadLine(), out choice))
				{	Console.WriteLine("That's not right!  That's not even wrong!");
					continue;
				}
				if (choice == 0)
				{	return true;
				}
				// 0 has already returned and negative numbers fail here, so only 1 to Count break
				// out of the loop.
				if (choice >= 0 && choice <= magicItemsWithAppropriateCanUseDelegate.Count)
				{	break;
				}
				Console.WriteLine("That's not a choice, " + this.name + " the megalomaniacal!");
			}
			// Menu numbers are 1-based: choice 1 selects index 0.
			GeneralMagicItem selectedItem = magicItemsWithAppropriateCanUseDelegate[choice - 1];
			if (!selectedItem.TryToUseDelegate(out segmentOfOccurrence))
			{	return false;
			}
			// A negative segment from a successful delegate still returns true, but itemToUse
			// stays null.
			if (segmentOfOccurrence >= 0)
			{	itemToUse = selectedItem;
			}
			return true;
		}
		#endregion
		#region Class abilities
		#region Creating the non-spell class ability catalog: PopulateClassAbilityCatalog()
		/// <summary>
		/// Each entry bundles a menu name with its canUse, tryToUse and useForRound delegates. The
		/// position in this array is the number shown in the ability menu, so reordering entries
		/// changes what players type.
		/// </summary>
		private void PopulateClassAbilityCatalog()
		{	classAbilityCatalog = new NonSpellClassAbility[]
			{	new NonSpellClassAbility
				(	"hands-on healing",
					new NonSpellClassAbility.CanUse(HandsOnHeal_CanUse),
					new NonSpellClassAbility.TryToUse(HandsOnHeal_TryToUse),
					new NonSpellClassAbility.UseForRound(HandsOnHeal_Use)
				)
				,new NonSpellClassAbility
				(	"charming song",
					new NonSpellClassAbility.CanUse(BardicCharmingSong_CanUse),
					new NonSpellClassAbility.TryToUse(BardicCharmingSong_TryToUse),
					new NonSpellClassAbility.UseForRound(BardicCharmingSong_Use)
				)
				,new NonSpellClassAbility
				(	"change form",
					new NonSpellClassAbility.CanUse(DruidicFormChange_CanUse),
					new NonSpellClassAbility.TryToUse(DruidicFormChange_TryToUse),
					new NonSpellClassAbility.UseForRound(DruidicFormChange_Use)
				)
				,new NonSpellClassAbility
				(	"Your holy sword's dispel magic ability",
					new NonSpellClassAbility.CanUse(HolySwordDispelMagic_CanUse),
					new NonSpellClassAbility.TryToUse(HolySwordDispelMagic_TryToUse),
					new NonSpellClassAbility.UseForRound(HolySwordDispelMagic_Use)
				)
				,new NonSpellClassAbility
				(	"first aid",
					new NonSpellClassAbility.CanUse(FirstAid_CanUse),
					new NonSpellClassAbility.TryToUse(FirstAid_TryToUse),
					new NonSpellClassAbility.UseForRound(FirstAid_Use)
				)
				,new NonSpellClassAbility
				(	"conjure water elemental",
					new NonSpellClassAbility.CanUse(ConjureWaterElemental_CanUse),
					new NonSpellClassAbility.TryToUse(ConjureWaterElemental_TryToUse),
					new NonSpellClassAbility.UseForRound(ConjureWaterElemental_Use)
				),
				new NonSpellClassAbility
				(	"conjure air elemental",
					new NonSpellClassAbility.CanUse(ConjureAirElemental_CanUse),
					new NonSpellClassAbility.TryToUse(ConjureAirElemental_TryToUse),
					new NonSpellClassAbility.UseForRound(ConjureAirElemental_Use)
				),
				new NonSpellClassAbility
				(	"play dead",
					new NonSpellClassAbility.CanUse(PlayDead_CanUse),
					new NonSpellClassAbility.TryToUse(PlayDead_TryToUse),
					new NonSpellClassAbility.UseForRound(PlayDead_Use)
				)
				,new NonSpellClassAbility
				(	"monk self-healing",
					new NonSpellClassAbility.CanUse(MonkHeal_CanUse),
					new NonSpellClassAbility.TryToUse(MonkHeal_TryToUse),
					new NonSpellClassAbility.UseForRound(MonkHeal_Use)
				)
				,new NonSpellClassAbility
				(	"quivering palm",
					new NonSpellClassAbility.CanUse(QuiveringPalm_CanUse),
					new NonSpellClassAbility.TryToUse(QuiveringPalm_TryToUse),
					new NonSpellClassAbility.UseForRound(QuiveringPalm_Use)
				)
				,new NonSpellClassAbility
				(	"attempt to evade by tumbling",
					new NonSpellClassAbility.CanUse(TumblingEvade_CanUse),
					new NonSpellClassAbility.TryToUse(TumblingEvade_TryToUse),
					new NonSpellClassAbility.UseForRound(TumblingEvade_Use)
				)
				// New class abilities go here!
			};
		}
		#endregion
		#region Getting the class ability to use: GetClassAbilityToUse()
		/// <summary>
		/// Lists only entries whose canUse passes, numbered by catalog index plus 1, so the numbers
		/// can have gaps. For example, if only entries 2 and 5 pass, the menu shows [2] and [5].
		/// Returns null when nothing is usable, when the player picks 0, or when tryToUse refuses.
		/// Otherwise it returns the entry without calling useForRound.
		/// </summary>
		private NonSpellClassAbility GetClassAbilityToUse()
		{	bool anyAbilityCanBeUsed = false;
			int availableAbilityIndex;
			for (availableAbilityIndex = 0; availableAbilityIndex < classAbilityCatalog.Length; availableAbilityIndex++)
			{	if (classAbilityCatalog[availableAbilityIndex].canUse(classAbilityCatalog[availableAbilityIndex]))
				{	if (!anyAbilityCanBeUsed)
					{	anyAbilityCanBeUsed = true;
						Console.WriteLine("Here are the class abilities you can use:");
					}
					Console.WriteLine("[" + (availableAbilityIndex + 1) + "] " + classAbilityCatalog[availableAbilityIndex].name);
				}
			}
			if (!anyAbilityCanBeUsed)
			{	Console.WriteLine("You don't have any class abilities that you can use right now.");
				return null;
			}
			int choice2;
			while (true)
			{	Console.Write("Your choice (0 for none)? ");
				if (!Int32.TryParse(Console.ReadLine(), out choice2))
				{	Console.WriteLine("That's not right!  That's not even wrong!");
					continue;
				}
				if (choice2 == 0)
				{	return null;
				}
				// The bounds checks run before canUse, so the array index is valid. canUse is
				// checked again so that unlisted numbers are rejected.
				if (choice2 >= 0 && choice2 <= classAbilityCatalog.Length && classAbilityCatalog[choice2 - 1].canUse(classAbilityCatalog[choice2 - 1]))
				{	break;
				}
				Console.WriteLine("That's not a choice, " + this.name + " the megalomaniacal!");
			}
			NonSpellClassAbility nsca = classAbilityCatalog[choice2 - 1];
			// tryToUse can print its own reason and refuse; the menu is then abandoned rather than
			// shown again.
			if (!nsca.tryToUse(nsca))
			{	return null;
			}
			return nsca;
		}
		#endregion
		#region hands-on healing
		/// <summary>
		/// Paladins only, once per adventure, tracked through timesUsedThisAdventure, which
		/// HandsOnHeal_Use increments.
		/// </summary>
		private bool HandsOnHeal_CanUse(NonSpellClassAbility nsca)
		{	return ActiveClassesInclude(CharClass.Paladin) && nsca.timesUsedThisAdventure == 0;
		}
		private bool HandsOnHeal_TryToUse(NonSpellClassAbility nsca)
		{	if (HP >= MaxHP)
			{	Console.WriteLine("Naah, your hit points are already at maximum.");
				Console.WriteLine("You don't REALLY want to do that now.");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Heals 2 points per highest active paladin level; level 5 heals 10.
		/// </summary>
		private bool HandsOnHeal_Use(NonSpellClassAbility nsca)
		{	int paladinLevel = GetHighestActiveLevelAs(CharClass.Paladin);
			// Returns true without healing or counting a use when no paladin level is found.
			if (paladinLevel < 1)
			{	Console.WriteLine("You're not a paladin.  This code shouldn't even be getting called.");
				return true;
			}
			Console.WriteLine("Ahhhhhhhhhh.....");
			HealDamage(2 * paladinLevel);
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return true;
		}
		#endregion
		#region Monk healing of yourself
		/// <summary>
		/// Needs monk level 7 or higher, once per adventure.
		/// </summary>
		private bool MonkHeal_CanUse(NonSpellClassAbility nsca)
		{	return GetHighestActiveLevelAs(CharClass.Monk) >= 7 && nsca.timesUsedThisAdventure == 0;
		}

		private bool MonkHeal_TryToUse(NonSpellClassAbility nsca)
		{	if (HP >= MaxHP)
			{	Console.WriteLine("Naah, your hit points are already at maximum.");
				Console.WriteLine("You don't REALLY want to do that now.");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Heals d4 plus monk level minus 6: level 7 heals 2 to 5 points and level 10 heals 5 to 8.
		/// </summary>
		private bool MonkHeal_Use(NonSpellClassAbility nsca)
		{	int monkLevel = GetHighestActiveLevelAs(CharClass.Monk);
			if (monkLevel < 1)
			{	Console.WriteLine("You're not a monk.  This code shouldn't even be getting called.");
				return true;
			}
			Console.WriteLine("Ahhhhhhhhhh.....");
			HealDamage(DieRoll(DieType.d4) + monkLevel - 6);
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return true;
		}
		#endregion
		#region Bardic charming song
		/// <summary>
		/// Needs monsters present and bard levels, once per combat, because it checks
		/// timesUsedThisCombat rather than the per-adventure count.
		/// </summary>
		private bool BardicCharmingSong_CanUse(NonSpellClassAbility nsca)
		{	return monsters.Count > 0 && ActiveClassesInclude(CharClass.Bard) && nsca.timesUsedThisCombat == 0;
		}
		private bool BardicCharmingSong_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		private bool BardicCharmingSong_Use(NonSpellClassAbility nsca)
		{	int bardLevel = GetHighestActiveLevelAs(CharClass.Bard);
			if (bardLevel < 1)
			{	Console.WriteLine("You're not a bard.  This code shouldn't even be getting called.");
				return true;
			}
			// Picks the carried item with the highest BardBonusCharmPercentage. Because the
			// comparison is strict, a tie keeps the first such item, and items with a bonus of 0
			// or less are never chosen.
			GeneralMagicItem itemUsed = null;
			int musicBonusFromItem = 0;
			foreach (GeneralMagicItem gmiToCheck in magicItems)
			{	int musicAbilityFromItem = gmiToCheck.BardBonusCharmPercentage;
				if (musicAbilityFromItem > musicBonusFromItem)
				{	itemUsed = gmiToCheck;
					musicBonusFromItem = musicAbilityFromItem;
				}
			}
			if (itemUsed != null)
			{	Console.WriteLine("You haul out your " + itemUsed.Name + " and begin wailing:");
			}
			Console.WriteLine("\u000E See that pool over there, well \u000E");
			Console.WriteLine("\u000E It's really fresh water, \u000E");
			Console.WriteLine("\u000E and a quick dip now might be re-freshinnnng! \u000E");
			Program.PlayAudioFile("RainbowConnection.mid", true);
			int charm_chance;
			// Base charm percentage by bard level. Every level above 22 gets 95; bardLevel is
			// already known to be at least 1 here.
			switch (bardLevel)
			{	case 1: charm_chance = 15; break;
				case 2: charm_chance = 20; break;
				case 3: charm_chance = 22; break;
				case 4: charm_chance = 24; break;
				case 5: charm_chance = 30; break;
				case 6: charm_chance = 32; break;
				case 7: charm_chance = 34; break;
				case 8: charm_chance = 40; break;
				case 9: charm_chance = 42; break;
				case 10: charm_chance = 44; break;
				case 11: charm_chance = 50; break;
				case 12: charm_chance = 53; break;
				case 13: charm_chance = 56; break;
                case 14: charm_chance = 60; break;
                case 15: charm_chance = 63; break;
                case 16: charm_chance = 66; break;
                case 17: charm_chance = 70; break;
				case 18: charm_chance = 73; break;
                case 19: charm_chance = 76; break;
                case 20: charm_chance = 80; break;
				case 21: charm_chance = 84; break;
                case 22: charm_chance = 88; break;
				default: charm_chance = 95; break;
			}
			// Rolls 1 to 100 and fails above the chance plus item bonus. At level 5 with a 10
			// bonus the chance is 40, so rolls of 41 to 100 fail. A total of 100 or more always
			// succeeds.
			if (rnd.Next(1, 101) > charm_chance + musicBonusFromItem)
			{	Console.WriteLine("Unfortunately, your lackluster performance failed to impress anyone.");
			}
			else
			{	List<Monster> monstersOfSamePrimaryType = new List<Monster>();
				foreach (Monster m in monsters)
				{	Console.Write(MonsterFullNameWithOrdinal(m, true) + " ");
					if (m.Name == "doppleganger")
					{	Console.WriteLine("is a dooppleganger and immune to sleep and charm spells.");
						continue;
					}
					if (m.Name == "banshee")
					{	Console.WriteLine("is a banshee and immune to sleep, charm, and hold spells.");
						continue;
					}
					if (m.Name == "night hag")
					{	Console.WriteLine("is a night hag and immune to sleep, charm, and fear spells.");
						continue;
					}
					// rnd.Next(1, 11) > 1 holds for 2 to 10, so 9 in 10 elves resist outright. The
					// rest still get a normal saving throw.
					if (m.Name == "elf" && rnd.Next(1, 11) > 1)
					{	Console.WriteLine("is an elf and 90% resistant to charm and sleep spells.");
					}
					else if (m.SaveVsMagic(m.dolorPenalty, DamageType.Normal))
					{	Console.WriteLine("made its saving throw (the lucky so-and-so).");
					}
					else
					{	Console.WriteLine("is charmed!");
						monstersOfSamePrimaryType.Add(m);
					}
				}
				// Every charmed monster becomes friendly for Int32.MaxValue rounds, which in
				// effect is permanent.
				foreach (Monster m in monstersOfSamePrimaryType)
				{	m.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
				}
				// All marking finishes before any retargeting, so each AssignNewAggroTarget call
				// runs with every newly charmed monster already flagged friendly.
				foreach (Monster m in monstersOfSamePrimaryType)
				{	AssignNewAggroTarget(m);
				}
			}
			// Counted even when the performance fails, so a failed song still uses up this
			// combat's song.
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return true;
		}
		#endregion
		#region Druidic form change to animal
		/// <summary>
		/// Uses the highest-level druid entry that can use its abilities. It needs level 7 or more
		/// and allows up to 3 uses per adventure.
		/// </summary>
		private bool DruidicFormChange_CanUse(NonSpellClassAbility nsca)
		{	CharClassInfo dci = null;
			foreach (CharClassInfo cci in classes)
			{	if (cci.char_class == CharClass.Druid && cci.abilitiesUsableThisGame)
				{	if (dci == null || dci.level < cci.level)
					{	dci = cci;
					}
				}
			}
			return dci != null && dci.level >= 7 && nsca.timesUsedThisAdventure < 3;
		}
		private bool DruidicFormChange_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		private bool DruidicFormChange_Use(NonSpellClassAbility nsca)
		{	Console.Write("You shape-shift into a ");
			// rnd.Next(1, 5) yields 1 to 4, which covers every case.
			switch (rnd.Next(1, 5))
			{	case 1: Console.WriteLine("jackalope."); break;
				case 2: Console.WriteLine("crocoduck."); break;
				case 3: Console.WriteLine("Siberian monk badger."); break;
				case 4: Console.WriteLine("Tibetan moose doot."); break;
			}
			Console.WriteLine("You quickly remember that druidic shapeshifting confers no combat capability whatsoever.");
			Console.WriteLine("(It's true!  Look it up on page 21 of the 1st Edition PHB.)");
			Console.WriteLine("However, it does heal you of 10-60% of your damage.");
			// Heals a d6 tenth of the missing HP, with integer division. With 25 missing and a
			// roll of 3, it heals 75 / 10 = 7.
			HealDamage((MaxHP - HP) * DieRoll(DieType.d6) / 10);
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return true;
		}
		#endregion
		#region Holy sword dispel magic ability
		/// <summary>
		/// There is no usage limit here: it can be listed every round while a holy weapon is
		/// wielded outside an anti-magic field.
		/// </summary>
		private bool HolySwordDispelMagic_CanUse(NonSpellClassAbility nsca)
		{	return !antiMagicFieldActive && ActiveClassesInclude(CharClass.Paladin) && wielded != null && wielded.UnusualPower == Weapon.SpecialPower.Holy;
		}

		private bool HolySwordDispelMagic_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		/// <summary>
		/// Unlike the healing abilities, this returns false when no paladin level is found. Usage
		/// is counted before the dispel, so it counts even when PlayerCastsDispelMagic returns
		/// false. The dispel is cast at paladin level as a cleric.
		/// </summary>
		private bool HolySwordDispelMagic_Use(NonSpellClassAbility nsca)
		{	int paladinLevel = GetHighestActiveLevelAs(CharClass.Paladin);
			if (paladinLevel < 1)
			{	Console.WriteLine("You're not a paladin.  This code shouldn't even be getting called.");
				return false;
			}
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return PlayerCastsDispelMagic(paladinLevel, CharClass.Cleric);
		}
		#endregion
		#region first aid
		/// <summary>
		/// Barbarians only, once per adventure; FirstAid_Use always heals exactly 1 point.
		/// </summary>
		private bool FirstAid_CanUse(NonSpellClassAbility nsca)
		{	return ActiveClassesInclude(CharClass.Barbarian) && nsca.timesUsedThisAdventure == 0;
		}
		private bool FirstAid_TryToUse(NonSpellClassAbility nsca)
		{	if (HP >= MaxHP)
			{	Console.WriteLine("Naah, your hit points are already at maximum.");
				Console.WriteLine("You don't REALLY want to do that now.");
				return false;
			}
			return true;
		}
		private bool FirstAid_Use(NonSpellClassAbility nsca)
		{	Console.WriteLine("Ahhhhhhhhhh.....");
			HealDamage(1);
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			return true;
		}
		#endregion
		#region conjure water elemental
		/// <summary>
		/// Needs monsters present, druid level 17 or more, and no earlier use this adventure.
		/// </summary>
		private bool ConjureWaterElemental_CanUse(NonSpellClassAbility nsca)
		{	return monsters.Count > 0 && GetHighestActiveLevelAs(CharClass.Druid) >= 17 && nsca.timesUsedThisAdventure == 0;
		}

		private bool ConjureWaterElemental_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		/// <summary>
		/// Usage is counted before the dispel check, so a dispelled summoning still uses the
		/// ability up.
		/// </summary>
		private bool ConjureWaterElemental_Use(NonSpellClassAbility nsca)
		{	CharClassInfo druidClass = null;
			foreach (CharClassInfo cci in classes)
			{	if (cci.char_class == CharClass.Druid && cci.abilitiesUsableThisGame)
				{	if (druidClass == null || druidClass.level < cci.level)
					{	druidClass = cci;
					}
				}
			}
			if (druidClass == null)
			{	Console.WriteLine("You're not a druid.  This code shouldn't even be getting called.");
				return true;
			}
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			Console.WriteLine("You summon a powerful elemental from the plane of water!");
			// Each hostile monster, meaning one with no friendly rounds left, gets a dispel
			// attempt against the druid level. The first success ends the summoning before any
			// elemental is created.
			foreach (Monster m in monsters)
			{	if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(druidClass.level))
				{	Console.WriteLine("... which " + MonsterFullNameWithOrdinal(m, false) + " immediately dispels.");
					return true;
				}
			}
			Monster waterElemental = new Monster(FindMonsterTypeByName("16 HD water elemental"), false);
			waterElemental.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
			// The rolled HP plus druid level, capped at MaxRollableHP. A roll of 70 at level 17
			// gives 87 unless the cap is lower. Both MaxHP and HitPoints are then set so the
			// elemental starts at full health.
			int newMaxHitPoints = waterElemental.HitPoints;
			newMaxHitPoints += druidClass.level;
			if (newMaxHitPoints > waterElemental.MaxRollableHP)
			{	newMaxHitPoints = waterElemental.MaxRollableHP;
			}
			waterElemental.MaxHP = newMaxHitPoints;
			waterElemental.HitPoints = newMaxHitPoints;
			AddMonsterWhileInCombat(waterElemental);
			AssignNewAggroTarget(waterElemental);
			return true;
		}
		#endregion
		#region conjure air elemental
		/// <summary>
		/// Same rules as the water elemental but needs druid level 18.
		/// </summary>
		private bool ConjureAirElemental_CanUse(NonSpellClassAbility nsca)
		{	return monsters.Count > 0 && GetHighestActiveLevelAs(CharClass.Druid) >= 18 && nsca.timesUsedThisAdventure == 0;
		}

		private bool ConjureAirElemental_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		/// <summary>
		/// Same flow as ConjureWaterElemental_Use: usage counted first, each hostile monster gets a
		/// dispel chance, and HP is rolled plus druid level up to MaxRollableHP.
		/// </summary>
		private bool ConjureAirElemental_Use(NonSpellClassAbility nsca)
		{	CharClassInfo druidClass = null;
			foreach (CharClassInfo cci in classes)
			{	if (cci.char_class == CharClass.Druid && cci.abilitiesUsableThisGame)
				{	if (druidClass == null || druidClass.level < cci.level)
					{	druidClass = cci;
					}
				}
			}
			if (druidClass == null)
			{	Console.WriteLine("You're not a druid.  This code shouldn't even be getting called.");
				return true;
			}
			nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			Console.WriteLine("You summon a powerful elemental from the plane of air!");
			foreach (Monster m in monsters)
			{	if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(druidClass.level))
				{	Console.WriteLine("... which " + MonsterFullNameWithOrdinal(m, false) + " immediately dispels.");
					return true;
				}
			}
			Monster airElemental = new Monster(FindMonsterTypeByName("16 HD air elemental"), false);
			airElemental.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
			int newMaxHitPoints = airElemental.HitPoints;
			newMaxHitPoints += druidClass.level;
			if (newMaxHitPoints > airElemental.MaxRollableHP)
			{	newMaxHitPoints = airElemental.MaxRollableHP;
			}
			airElemental.MaxHP = newMaxHitPoints;
			airElemental.HitPoints = newMaxHitPoints;
			AddMonsterWhileInCombat(airElemental);
			AssignNewAggroTarget(airElemental);
			return true;
		}
		#endregion
		#region play dead
		/// <summary>
		/// Monk level 6 or more, with no usage limit. The counters are incremented but never
		/// checked.
		/// </summary>
		private bool PlayDead_CanUse(NonSpellClassAbility nsca)
		{	return GetHighestActiveLevelAs(CharClass.Monk) >= 6;
		}

		private bool PlayDead_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		/// <summary>
		/// Has no game effect beyond the message and the usage counters.
		/// </summary>
		private bool PlayDead_Use(NonSpellClassAbility nsca)
		{	nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			Console.WriteLine("You flop down on the floor and become motionless, delivering an award-winning");
			Console.WriteLine("portrayal of a corpse.");
			if (monsters.Count > 0)
			{	Console.WriteLine("Unfortunately, that doesn't make the monsters want to stop hitting you.");
			}
			return true;
		}
		#endregion
		#region quivering palm
		/// <summary>
		/// Needs monsters present, monk level 13 or more, and no earlier use this adventure.
		/// </summary>
		private bool QuiveringPalm_CanUse(NonSpellClassAbility nsca)
		{	return monsters.Count > 0 && GetHighestActiveLevelAs(CharClass.Monk) >= 13 && nsca.timesUsedThisAdventure == 0;
		}
		private bool QuiveringPalm_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		private bool QuiveringPalm_Use(NonSpellClassAbility nsca)
		{	nsca.timesUsedThisAdventure++;
			nsca.timesUsedThisCombat++;
			Console.WriteLine("Quivering Palm requires you to touch the target within 3 rounds.");
			quiveringPalmRoundsRemaining = 3;
			if (employedResurrectionOrDestruction)
			{	Console.WriteLine("Unfortunately, you can't engage in combat until you've had bed rest.");
			}
			else
			{	if (wielded != null)
				{	Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
					Console.WriteLine("as hard as you can.");
				}
				// Attacks a target picked through ChooseTarget with the wielded weapon, which may
				// be null. A false result from GetAttackedWithWeapon is passed back as false.
				if (!ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded))
				{	return false;
				}
			}
			return true;
		}
		#endregion
		#region tumbling_evade
		/// <summary>
		/// ThiefAcrobat level 6 or more and initiative won or tied. This ability updates no usage
		/// counters.
		/// </summary>
		private bool TumblingEvade_CanUse(NonSpellClassAbility nsca)
		{	return GetHighestActiveLevelAs(CharClass.ThiefAcrobat) >= 6 && playerSideInitiativeRoll > 0 && !(playerSideInitiativeRoll < monsterSideInitiativeRoll);
		}
		private bool TumblingEvade_TryToUse(NonSpellClassAbility nsca)
		{	return true;
		}
		private bool TumblingEvade_Use(NonSpellClassAbility nsca)
		{	tumblingEvadeChance = TumblingEvade();
			if (tumblingEvadeChance > 0)
			{	Console.WriteLine("You perform a series of somersaults and cartwheels that would make any.");
				Console.WriteLine("elementary school girl turn green with envy.");
			}
			return true;
		}
		#endregion
		#endregion

		/// <summary>
		/// Starts at 1 attack and raises the rate to each usable class's floor, so the best class
		/// wins and the rate never drops. Speed weapons add 0.5, haste and a helpless target each
		/// double it, and being slowed halves it. m is dereferenced unconditionally, so it must not
		/// be null.
		/// </summary>
		public int GetNumAttacks(int round, Weapon w, Monster m)
		{	double numAttacksPerRound = 1;
			foreach (CharClassInfo cci in classes)
			{	if (cci.abilitiesUsableThisGame)
				{	switch (cci.char_class)
					{	case CharClass.Monk:
						{	if (w == null)
							{	if (cci.level > 3)
								{	if (cci.level <= 5)
									{	if (numAttacksPerRound < 1.25)
										{	numAttacksPerRound = 1.25;
										}
									}
									else if (cci.level <= 8)
									{	if (numAttacksPerRound < 1.5)
										{	numAttacksPerRound = 1.5;
										}
									}
									else if (cci.level <= 10)
									{	if (numAttacksPerRound < 2)
										{	numAttacksPerRound = 2;
										}
									}
									else if (cci.level <= 13)
									{	if (numAttacksPerRound < 2.5)
										{	numAttacksPerRound = 2.5;
										}
									}
									else if (cci.level <= 15)
									{	if (numAttacksPerRound < 3)
										{	numAttacksPerRound = 3;
										}
									}
									else if (numAttacksPerRound < 4)
									{	numAttacksPerRound = 4;
									}
								}
							}
							break;
						}
						// Fighters and ex-rangers get more attacks with their specialised weapon,
						// matched by weapon name: 1.5, 2, then 2.5 at levels up to 6, up to 12,
						// and above. Without specialisation: 1.5 at levels 7 to 12, then 2.
						case CharClass.Fighter:
						case CharClass.ExRanger:
						{	if (w != null && cci.fighterWeaponSpecialization == w.Name)
							{	if (cci.level <= 6)
								{	if (numAttacksPerRound < 1.5)
									{	numAttacksPerRound = 1.5;
									}
								}
								else if (cci.level <= 12)
								{	if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
								else if (numAttacksPerRound < 2.5)
								{	numAttacksPerRound = 2.5;
								}
							}
							else
							{	if (cci.level > 6)
								{	if (cci.level <= 12)
									{	if (numAttacksPerRound < 1.5)
										{	numAttacksPerRound = 1.5;
										}
									}
									else if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
							}
							// Against a level 0 monster the rate becomes at least the character
							// level, so a level 8 fighter gets 8.
							if (m.Level == 0 && numAttacksPerRound < cci.level)
							{	numAttacksPerRound = cci.level;
							}
							break;
						}
						// Rangers get the same specialised rates as fighters. Their unspecialised
						// thresholds are shifted: 1.5 at levels 8 to 14, then 2.
						case CharClass.Ranger:
						{	if (w != null && cci.fighterWeaponSpecialization == w.Name)
							{	if (cci.level <= 6)
								{	if (numAttacksPerRound < 1.5)
									{	numAttacksPerRound = 1.5;
									}
								}
								else if (cci.level <= 12)
								{	if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
								else if (numAttacksPerRound < 2.5)
								{	numAttacksPerRound = 2.5;
								}
							}
							else
							{	if (cci.level > 7)
								{	if (cci.level <= 14)
									{	if (numAttacksPerRound < 1.5)
										{	numAttacksPerRound = 1.5;
										}
									}
									else if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
							}
							if (m.Level == 0 && numAttacksPerRound < cci.level)
							{	numAttacksPerRound = cci.level;
							}
							break;
						}
						// Barbarian bonuses do not depend on the weapon: 1.5 at levels 6 to 10,
						// then 2.
						case CharClass.Barbarian:
						{	if (cci.level > 5)
							{	if (cci.level <= 10)
								{	if (numAttacksPerRound < 1.5)
									{	numAttacksPerRound = 1.5;
									}
								}
								else if (numAttacksPerRound < 2)
								{	numAttacksPerRound = 2;
								}
							}
							if (m.Level == 0 && numAttacksPerRound < cci.level)
							{	numAttacksPerRound = cci.level;
							}
							break;
						}
						// A weapon of choice adds 5 to the level used for the table, so a level 8
						// cavalier counts as 13 and gets 2 attacks.
						case CharClass.Cavalier:
						{	int levelSubstitute = cci.level;
							if (w != null)
							{	if (w.Name == cci.cavalierWeaponOfChoice_sword || w.Name == cci.cavalierWeaponOfChoice_horsemans)
								{	if (cci.level >= 16)
									{	if (numAttacksPerRound < 3)
										{	numAttacksPerRound = 3;
										}
										// This break leaves the whole switch case, so a cavalier
										// of level 16 or more with a weapon of choice skips the
										// level 0 monster rule below.
										break;
									}
									levelSubstitute += 5;
								}
							}
							if (levelSubstitute > 5)
							{	if (levelSubstitute <= 10)
								{	if (numAttacksPerRound < 1.5)
									{	numAttacksPerRound = 1.5;
									}
								}
								else if (levelSubstitute <= 15)
								{	if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
								else if (numAttacksPerRound < 2.5)
								{	numAttacksPerRound = 2.5;
								}
							}
							if (m.Level == 0 && numAttacksPerRound < cci.level)
							{	numAttacksPerRound = cci.level;
							}
							break;
						}
						// Paladins use the cavalier weapon-of-choice fields but with thresholds of
						// 6, 12 and 18. Their level 16 shortcut also skips the level 0 monster
						// rule.
						case CharClass.Paladin:
						{	int levelSubstitute = cci.level;
							if (w != null)
							{	if (w.Name == cci.cavalierWeaponOfChoice_sword || w.Name == cci.cavalierWeaponOfChoice_horsemans)
								{	if (cci.level >= 16)
									{	if (numAttacksPerRound < 3)
										{	numAttacksPerRound = 3;
										}
										break;
									}
									levelSubstitute += 5;
								}
							}
							if (levelSubstitute > 6)
							{	if (levelSubstitute <= 12)
								{	if (numAttacksPerRound < 1.5)
									{	numAttacksPerRound = 1.5;
									}
								}
								else if (levelSubstitute <= 18)
								{	if (numAttacksPerRound < 2)
									{	numAttacksPerRound = 2;
									}
								}
								else if (numAttacksPerRound < 2.5)
								{	numAttacksPerRound = 2.5;
								}
							}
							if (m.Level == 0 && numAttacksPerRound < cci.level)
							{	numAttacksPerRound = cci.level;
							}
							break;
						}
						case CharClass.MagicUser:
						{	if (UnderTensersTransformation)
							{	if (numAttacksPerRound < 2)
								{	numAttacksPerRound = 2;
								}
							}
							break;
						}
					}
				}
			}
			if (w != null && w.UnusualPower == Weapon.SpecialPower.Speed)
			{	numAttacksPerRound += 0.5;
			}
			if (IsHasted)
			{	numAttacksPerRound *= 2;
			}
			if (m.roundsHelpless > 0)
			{	numAttacksPerRound *= 2;
			}
			if (roundsSlowed > 0)
			{	numAttacksPerRound /= 2;
			}
			// The fractional part is doubled until it becomes whole, while the period doubles with
			// it. For 1.5, the remainder 0.5 becomes 1 with a period of 2. For 1.25, 0.25 becomes
			// 0.5 and then 1, with a period of 4.
			int numAttacksRounded = (int) numAttacksPerRound;
			int periodTillAnotherAttack = 1;
			double remainderOfRoundsPerAttack = (numAttacksPerRound - numAttacksRounded);
			while (remainderOfRoundsPerAttack != (int)remainderOfRoundsPerAttack)
			{	remainderOfRoundsPerAttack *= 2;
				periodTillAnotherAttack *= 2;
			}
			// round is treated as 1-based. The extra attack falls in the last remainder rounds of
			// each period. At 1.5, rounds 1 and 3 give 1 attack and rounds 2 and 4 give 2. At
			// 1.25, only every fourth round gives 2.
			if ((round - 1) % periodTillAnotherAttack < periodTillAnotherAttack - remainderOfRoundsPerAttack)
			{	return numAttacksRounded;
			}
			return numAttacksRounded + 1;
		}
		#endregion
	}
}
