using HUtMSiTaPOttNR;


namespace HUtMSiTaPOttNR
{
	public struct SpellMemorizableEntry
	{
		public CharClass spellClass;
		public int spellLevel;

		public SpellMemorizableEntry(CharClass theClass, int theSpellLevel)
		{
			spellClass = theClass;
			spellLevel = theSpellLevel;
		}
	}

	/// <summary>
	/// This is a class rather than a struct so that GetSpellsMemorizable can increment num on an
	/// entry it reached through foreach. A struct would only give it a copy that cannot be changed.
	/// </summary>
	public class SpellsMemorizableEntry
	{
		public CharClass spellClass;
		public int spellLevel;
		public int num;
	}

	public struct ClassCatalogEntry
	{
		public string name;
		/// <summary>
		/// Indexed by (int)Abilities. The constructor copies it into a fresh array of 6, so the
		/// caller's array can be changed later without affecting this entry.
		/// </summary>
		public int[] req;			// requirements for creation
		public Abilities[] primaryAbilities;
		public DieType hitDiceAtFirstLevel;
		public DieType hitDieEachSubsequentLevel;
		public int maxHitDice;
		public int hitPointsPerLevelAfterYouStopGainingHitDice;
		public int[] xpRequiredForLevel;
		public int xpPerLevelThereafter;
		public int initialWeaponProficiencies;
		public int nonProficiencyPenalty;
		public int levelsPerWeaponProficiency;
		public Alignment[] alignmentsAllowedAtCreation;
		public Alignment[] additionalAlignmentsThatCanBeSwitchedTo;
		/// <summary>
		/// Indexed by character level, and index 0 is never read. Each entry at a level grants one
		/// more slot of that spell class and level, on top of those from lower levels.
		/// </summary>
		public SpellMemorizableEntry[][] cumulativeSpellsMemorizableByLevel;

		public ClassCatalogEntry(string theName,
								 int[] theAbilities,
								 Abilities[] primeRequisites,
								 DieType theDieTypeAtFirstLevel,
								 DieType theDieTypeEachSubsequentLevel,
								 int maximumHitDice,
								 int hpPerLevelThereafter,
								 int[] xpForEachLevel,
								 int xpForEachLevelThereafter,
								 Alignment[] alignsAllowedAtCreation,
								 Alignment[] additionalAlignsThatCanBeSwitchedTo,
								 SpellMemorizableEntry[][] cumulativeSpellsPerDayByLevel,
								 int weaponProficiencies,
								 int theNonProficiencyPenalty,
								 int levelsPerProficiency)
		{
			name = theName;
			// The loop below runs up to Abilities.Com, the six scores before comeliness. theAbilities
			// must also hold at least six values, or the copy throws.
			req = new int[6];
			for (Abilities ability = Abilities.Str; ability < Abilities.Com; ability++)
				req[(int)ability] = theAbilities[(int)ability];
			primaryAbilities = primeRequisites;
			hitDiceAtFirstLevel = theDieTypeAtFirstLevel;
			hitDieEachSubsequentLevel = theDieTypeEachSubsequentLevel;
			maxHitDice = maximumHitDice;
			hitPointsPerLevelAfterYouStopGainingHitDice = hpPerLevelThereafter;
			xpRequiredForLevel = xpForEachLevel;
			xpPerLevelThereafter = xpForEachLevelThereafter;
			initialWeaponProficiencies = weaponProficiencies;
			nonProficiencyPenalty = theNonProficiencyPenalty;
			levelsPerWeaponProficiency = levelsPerProficiency;
			alignmentsAllowedAtCreation = alignsAllowedAtCreation;
			additionalAlignmentsThatCanBeSwitchedTo = additionalAlignsThatCanBeSwitchedTo;
			cumulativeSpellsMemorizableByLevel = cumulativeSpellsPerDayByLevel;
		}

		/// <summary>
		/// Levels inside the table read it directly. Beyond the table, the XP grows by
		/// xpPerLevelThereafter per level, starting from the last table entry.
		/// </summary>
		public int XPRequiredForLevel(int level)
		{
			if (xpRequiredForLevel.Length > level)
				return xpRequiredForLevel[level];
			else
			{
				// it's possible for there to be levels with no further XP requirement
				if (xpPerLevelThereafter == 0)
					return int.MaxValue;

				// With 10 table entries, level 10 gives entries[9] plus
				// xpPerLevelThereafter, and level 11 gives entries[9] plus 2 times.
				int extraLevels = level - xpRequiredForLevel.Length + 1;
				return xpRequiredForLevel[xpRequiredForLevel.Length - 1] + (extraLevels * xpPerLevelThereafter);
			}
		}

		/// <summary>
		/// Returns the hit points gained on reaching level, or 0 when retired levels already cover
		/// it. rawDieRoll is 0 unless a die is actually rolled.
		/// </summary>
		public int RollHitPointsGainedForLevel(int highestRetiredLevel, int level, CharClass char_class, out int rawDieRoll)
		{
			if (char_class == CharClass.Bard)
				highestRetiredLevel = 0;	// bards don't get added hit points for retired levels

			rawDieRoll = 0;

			if (highestRetiredLevel >= level)	// can happen with Bards
				return 0;

			// first work out how many hit dice we will have after this level
			int numHitDice = highestRetiredLevel == 0 ? MasterGame.DieRollNumberOfDice(hitDiceAtFirstLevel) : -highestRetiredLevel;
			// Once the hit-dice cap is passed, a flat amount is given and no die is rolled.
			if (level + numHitDice > maxHitDice)
				return hitPointsPerLevelAfterYouStopGainingHitDice;	// no more hit dice

			// roll die - add con mod
			rawDieRoll = MasterGame.DieRoll(hitDieEachSubsequentLevel);
			return rawDieRoll + MasterGame.ConBonusPerHitDie(MasterGame.Instance.stats[(int)Abilities.Con], char_class);
		}
	}


	public struct MultiClassCatalogEntry
	{
		public CharClass[] classes;
		public CharRace[] allowedRaces;

		public MultiClassCatalogEntry(CharClass[] theClasses,
										CharRace[] theAllowedRaces)
		{
			classes = theClasses;
			allowedRaces = theAllowedRaces;
		}
	}
}
