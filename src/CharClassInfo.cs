/*
 * Holds one class's progress for a character (level, XP, status flags, weapon specialization, raw
 * hit die rolls and a spellbook). It derives spell capacity and hit point totals from the catalog
 * entry found at MasterGame.Instance.classCatalog indexed by char_class, so char_class must index
 * a valid entry. Those derived values are re-read on every call rather than cached. Serialize
 * writes one value per line and Deserialize reads them back in the same order, so the two must
 * change together.
 */
using System.Collections.Generic;
using System.IO;

using HUtMSiTaPOttNR;

namespace HUtMSiTaPOttNR
{
	public class CharClassInfo
	{
		public CharClass char_class;
		public int level;
		public int XP;
		public bool retired;
		public bool earningXP;
		public bool abilitiesUsable;
		public bool reachedRacialLevelLimit;

		// these ones changeable in game
		public bool earningXPthisGame;
		/// <summary>
		/// These "this game" copies start equal to earningXP and abilitiesUsable in both
		/// constructors and in Deserialize, and Serialize never writes them, so a reload resets any
		/// in-game change.
		/// </summary>
		public bool abilitiesUsableThisGame;
		public int restorableLevelsDrained;

		// weapon specialization related
		public string cavalierWeaponOfChoice_sword;
		public string cavalierWeaponOfChoice_horsemans;
		public string fighterWeaponSpecialization;
		public bool doubleSpecialized;

		/// <summary>
		/// HitDice returns 0 below this level; when it is 1 the catalog's first-level die count
		/// applies, otherwise a single die is counted at this level.
		/// </summary>
		public int firstLevelForHitDice;	// normally 1
		/// <summary>
		/// Raw die results only; the Con bonus is added when ContributionToMaxHP is read.
		/// </summary>
		public List<int> hitDieRolls;

		/// <summary>
		/// Both constructors start with an empty array; Deserialize creates one list per stored
		/// index.
		/// </summary>
		public List<string>[] spellBook;	// spells known - from which we decide what to memorize each day

		public CharClassInfo(CharClass theClass,
							 int theLevel,
							 int theXP,
							 bool isRetired,
							 bool earnsXP,
							 bool active,
							 bool atRacialLevelLimit)
		{
			char_class = theClass;
			level = theLevel;
			XP = theXP;
			retired = isRetired;
			earningXP = earningXPthisGame = earnsXP;
			abilitiesUsable = abilitiesUsableThisGame = active;
			reachedRacialLevelLimit = atRacialLevelLimit;
			restorableLevelsDrained = 0;
			cavalierWeaponOfChoice_sword = cavalierWeaponOfChoice_horsemans = string.Empty;
			fighterWeaponSpecialization = string.Empty;
			doubleSpecialized = false;
			firstLevelForHitDice = 1;	// normally
			hitDieRolls = new List<int>();
			spellBook = new List<string>[0];
		}

		public CharClassInfo()
		{
			char_class = CharClass.None;
			level = 0;
			XP = 0;
			retired = false;
			earningXP = earningXPthisGame = false;
			abilitiesUsable = abilitiesUsableThisGame = false;
			reachedRacialLevelLimit = false;
			restorableLevelsDrained = 0;
			cavalierWeaponOfChoice_sword = cavalierWeaponOfChoice_horsemans = string.Empty;
			fighterWeaponSpecialization = string.Empty;
			doubleSpecialized = false;
			firstLevelForHitDice = 1;
			hitDieRolls = new List<int>();
			spellBook = new List<string>[0];
		}

		/// <summary>
		/// Takes the maximum spell level for spellClass over catalog rows 1 through level, stopping
		/// at the table's end; row 0 is never read. Returns 0 with no table or no matching entry,
		/// e.g. rows up to level 3 holding spell levels 1 and 2 of that class give 2.
		/// </summary>
		public int GetHighestSpellLevelCastable(CharClass spellClass)
		{
			ClassCatalogEntry cce = MasterGame.Instance.classCatalog[(int)char_class];
			if (cce.cumulativeSpellsMemorizableByLevel == null)
				return 0;

			int highest = 0;

			for (int i=1; i<=level && i< cce.cumulativeSpellsMemorizableByLevel.Length; ++i)
			{
				if (cce.cumulativeSpellsMemorizableByLevel[i] != null)
				{
					foreach (SpellMemorizableEntry sme in cce.cumulativeSpellsMemorizableByLevel[i])
					{
						if (sme.spellClass == spellClass)
						{
							if (highest < sme.spellLevel)
								highest = sme.spellLevel;
						}
					}
				}
			}

			return highest;
		}

		/// <summary>
		/// Counts entries across rows 1 through level, grouped by spell class and spell level, in
		/// order of first appearance. Example: row 1 holds one (X,1) and row 2 holds two (X,1), so
		/// level 2 yields a single entry with num 3.
		/// </summary>
		public SpellsMemorizableEntry[] GetSpellsMemorizable()
		{
			List<SpellsMemorizableEntry> memorizables = new List<SpellsMemorizableEntry>();

			ClassCatalogEntry cce = MasterGame.Instance.classCatalog[(int)char_class];
			if (cce.cumulativeSpellsMemorizableByLevel != null)
			{
				for (int i=1; i<=level && i< cce.cumulativeSpellsMemorizableByLevel.Length; ++i)
				{
					if (cce.cumulativeSpellsMemorizableByLevel[i] != null)
					{
						foreach (SpellMemorizableEntry sme in cce.cumulativeSpellsMemorizableByLevel[i])
						{
							bool added_already = false;
							foreach (SpellsMemorizableEntry sme2 in memorizables)
							{
								if ((sme2.spellClass == sme.spellClass) && (sme2.spellLevel == sme.spellLevel))
								{
									// SpellsMemorizableEntry is a class, so this increments the
									// object held in the list; with a struct the loop variable
									// would be a copy.
									++sme2.num;
									added_already = true;
									break;
								}
							}

							// if not added already, add new one
							if (!added_already)
							{
								SpellsMemorizableEntry new_sme = new SpellsMemorizableEntry();
								new_sme.spellClass = sme.spellClass;
								new_sme.spellLevel = sme.spellLevel;
								new_sme.num = 1;
								memorizables.Add(new_sme);
							}
						}
					}
				}
			}
			return memorizables.ToArray();
		}


		/// <summary>
		/// Dice are level minus firstLevelForHitDice plus the starting count, capped at maxHitDice.
		/// Example: first level 1, two first-level dice, level 5 gives 5-1+2=6; first level 3 at
		/// level 5 gives 5-3+1=3.
		/// </summary>
		public int HitDice
		{
			get
			{
				if (level < firstLevelForHitDice)
					return 0;

				ClassCatalogEntry cce = MasterGame.Instance.classCatalog[(int)char_class];
				int numHitDice = firstLevelForHitDice == 1 ? MasterGame.DieRollNumberOfDice(cce.hitDiceAtFirstLevel) : 1;
				if (level - firstLevelForHitDice + numHitDice >= cce.maxHitDice)
					return cce.maxHitDice;
				else
					return level - firstLevelForHitDice + numHitDice;
			}
		}


		/// <summary>
		/// Level at which maxHitDice is reached. Example: maxHitDice 9, first level 1, one
		/// first-level die gives 9; two dice gives 8.
		/// </summary>
		public int LastLevelForHitDice
		{
			get
			{
				ClassCatalogEntry cce = MasterGame.Instance.classCatalog[(int)char_class];
				int numHitDice = firstLevelForHitDice == 1 ? MasterGame.DieRollNumberOfDice(cce.hitDiceAtFirstLevel) : 1;
				return cce.maxHitDice + firstLevelForHitDice - numHitDice;
			}
		}


		/// <summary>
		/// The Con bonus comes from the current stats on each read, so a Con change affects every
		/// stored roll. Levels past LastLevelForHitDice add a fixed amount, e.g. level 11 with last
		/// level 9 and 3 per level adds 6.
		/// </summary>
		public int ContributionToMaxHP
		{
			get
			{
				int fromHitDice = 0;

				// sum up all hit dice rolled (applying con mod to each one)
				foreach (int roll in hitDieRolls)
					fromHitDice += roll + MasterGame.ConBonusPerHitDie(MasterGame.Instance.stats[(int)Abilities.Con], char_class);

				if (level > LastLevelForHitDice)
					fromHitDice += (level - LastLevelForHitDice) * MasterGame.Instance.classCatalog[(int)char_class].hitPointsPerLevelAfterYouStopGainingHitDice;

				return fromHitDice;
			}
		}


		/// <summary>
		/// Any exception returns false, and lines written before it stay in the stream. Booleans
		/// are written as True or False, which bool.Parse accepts.
		/// </summary>
		public bool Serialize(StreamWriter sw)
		{
			try
			{
				string tempStr;

				int tempInt = (int)char_class;
				tempStr = tempInt.ToString();	sw.WriteLine(tempStr);
				tempStr = level.ToString();	sw.WriteLine(tempStr);
				tempStr = XP.ToString();	sw.WriteLine(tempStr);
				tempStr = retired.ToString();	sw.WriteLine(tempStr);
				tempStr = earningXP.ToString();	sw.WriteLine(tempStr);
				tempStr = abilitiesUsable.ToString();	sw.WriteLine(tempStr);
				tempStr = reachedRacialLevelLimit.ToString();	sw.WriteLine(tempStr);
				tempStr = restorableLevelsDrained.ToString();	sw.WriteLine(tempStr);

				// Each string must fit on one line for Deserialize to stay aligned.
				sw.WriteLine(cavalierWeaponOfChoice_sword);
				sw.WriteLine(cavalierWeaponOfChoice_horsemans);
				sw.WriteLine(fighterWeaponSpecialization);
				tempStr = doubleSpecialized.ToString();	sw.WriteLine(tempStr);
				tempStr = firstLevelForHitDice.ToString();	sw.WriteLine(tempStr);
				
				tempInt = hitDieRolls.Count;
				tempStr = tempInt.ToString();	sw.WriteLine(tempStr);	// how many dice there were
				foreach (int roll in hitDieRolls)
				{
					tempStr = roll.ToString();
					sw.WriteLine(tempStr);
				}

				tempInt = spellBook.Length;
				tempStr = tempInt.ToString();	sw.WriteLine(tempStr);
				foreach (List<string> spellLevel in spellBook)
				{
					tempStr = spellLevel.Count.ToString();	sw.WriteLine(tempStr);
					foreach (string name in spellLevel)
						sw.WriteLine(name);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Overwrites this instance in place; on failure it returns false with only some fields
		/// replaced. A missing line makes ReadLine return null, and a later Parse then throws.
		/// </summary>
		public bool Deserialize(StreamReader sr)
		{
			string tempStr;
			int tempInt, numDice;

			try
			{
				tempStr = sr.ReadLine();
				tempInt = int.Parse(tempStr);	char_class = (CharClass)tempInt;
				tempStr = sr.ReadLine();	level = int.Parse(tempStr);
				tempStr = sr.ReadLine();	XP = int.Parse(tempStr);
				tempStr = sr.ReadLine();	retired = bool.Parse(tempStr);
				tempStr = sr.ReadLine();	earningXPthisGame = earningXP = bool.Parse(tempStr);
				tempStr = sr.ReadLine();	abilitiesUsableThisGame = abilitiesUsable = bool.Parse(tempStr);
				tempStr = sr.ReadLine();	reachedRacialLevelLimit = bool.Parse(tempStr);
				tempStr = sr.ReadLine();	restorableLevelsDrained = int.Parse(tempStr);

				cavalierWeaponOfChoice_sword = sr.ReadLine();
				cavalierWeaponOfChoice_horsemans = sr.ReadLine();
				fighterWeaponSpecialization = sr.ReadLine();
				tempStr = sr.ReadLine();	doubleSpecialized = bool.Parse(tempStr);
				tempStr = sr.ReadLine();	firstLevelForHitDice = int.Parse(tempStr);
				tempStr = sr.ReadLine();	numDice = int.Parse(tempStr);
				// Clearing first matters when an instance is loaded again; otherwise the new rolls
				// would be appended to the old ones.
				hitDieRolls.Clear();
				for (int iii=0; iii<numDice; ++iii)
				{
					tempStr = sr.ReadLine();	int roll = int.Parse(tempStr);
					hitDieRolls.Add(roll);
				}

				tempStr = sr.ReadLine();	tempInt = int.Parse(tempStr);
				spellBook = new List<string>[tempInt];
				for (int i=0; i< tempInt; ++i)
				{
					spellBook[i] = new List<string>();
					tempStr = sr.ReadLine();	int numNames = int.Parse(tempStr);
					for (int j=0; j<numNames; ++j)
						spellBook[i].Add(sr.ReadLine());
				}
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
