/*
 * Models spells. SpellCatalogEntry holds the fixed data for one kind of spell. Spell is a prepared
 * copy tied to a spell class, spell level, caster level, a reversed flag and the CharClassInfo
 * that holds it. The spell's effect is the Cast delegate, which receives the Spell itself and
 * returns a bool. castingSegmentsRemaining starts equal to the casting time and is public so other
 * code can count it down. ConsumeMaterialComponents charges gold through MasterGame.Instance.
 */
using System;

namespace HUtMSiTaPOttNR
{
    public class SpellCatalogEntry
    {
        public string name;
        public string reversedName;
        public Spell.Cast castDelegate;
        public bool reversible;
        public bool castableOutOfCombat;
        public double materialComponentCost;
        public string materialComponentName;
        public int segmentsToCast;

        /// <summary>
        /// The optional reversed name and component name default to empty strings. The entry stores
        /// every argument as given, without checks.
        /// </summary>
        public SpellCatalogEntry (string theName, Spell.Cast theCastDelegate, bool isReversible, bool isCastableOutOfCombat, int castingTimeInSegments, double theMaterialComponentCost, string theReversedName = "", string theMaterialComponentName = "")
        {
            name = theName;
            castDelegate = theCastDelegate;
            reversible = isReversible;
            castableOutOfCombat = isCastableOutOfCombat;
            materialComponentCost = theMaterialComponentCost;
            materialComponentName = theMaterialComponentName;
            reversedName = theReversedName;
            segmentsToCast = castingTimeInSegments;
        }
    }

    /// <summary>
    /// A prepared spell. Apart from Name and castingSegmentsRemaining, nothing is writable after
    /// construction.
    /// </summary>
    public class Spell
    {
        private string name;
        private CharClass spellClass;
        private int spellLevel;
        private int casterLevel;
        private bool reversed;
        private bool castableOutOfCombat;
        private double materialComponentCost;
        private string materialComponentName;
        private CharClassInfo castingClass;
        private Cast castDelegate;
        private int segmentsToCast;

        /// <summary>
        /// Public and writable; nothing in this class decrements it after the constructors set it
        /// to the full casting time.
        /// </summary>
        public int castingSegmentsRemaining;

        /// <summary>
        /// Signature of a spell's effect; it receives the Spell being cast.
        /// </summary>
        public delegate bool Cast (Spell spell);

        // Getters

        public string Name
        { get { return name; } set { name = value; } }

        public CharClass SpellClass
        { get { return spellClass; }}

        public int SpellLevel
        { get { return spellLevel; }}

        public int CasterLevel
        { get { return casterLevel; }}

        public bool Reversed
        { get { return reversed; }}

        public bool CastableOutOfCombat
        { get { return castableOutOfCombat; }}

        public double MaterialComponentCost
        { get { return materialComponentCost; }}

        public string MaterialComponentName
        { get { return materialComponentName; }}

        public CharClassInfo CastingClass
        { get { return castingClass; }}

        public Cast CastDelegate
        { get { return castDelegate; }}

        public int SegmentsToCast
        { get { return segmentsToCast; }}

        // Constructors

        public Spell (string theName, CharClass theSpellClass, int theSpellLevel, int theCasterLevel, bool isReversed, int castingTimeInSegments, double theMaterialComponentCost, string theMaterialComponentName, bool canBeCastOutOfCombat, Cast theCastDelegate, CharClassInfo theCastingClass)
        {
            name = theName;
            spellClass = theSpellClass;
            spellLevel = theSpellLevel;
            casterLevel = theCasterLevel;
            reversed = isReversed;
            materialComponentCost = theMaterialComponentCost;
            materialComponentName = theMaterialComponentName;
            castableOutOfCombat = canBeCastOutOfCombat;
            castDelegate = theCastDelegate;
            castingClass = theCastingClass;
            segmentsToCast = castingTimeInSegments;
            castingSegmentsRemaining = castingTimeInSegments;
        }

        // Technically this is just another constructor, but it's somewhat more readable.
        public Spell (SpellCatalogEntry entry, CharClass theSpellClass, int theSpellLevel, int theCasterLevel, bool isReversed, CharClassInfo theCastingClass)
        {
            // Uses the reversed name only when the spell is reversed and the entry has one. For
            // example, a reversed spell whose reversedName is "" keeps entry.name, and a spell
            // that is not reversed always uses entry.name.
            name = isReversed && !string.IsNullOrEmpty (entry.reversedName) ? entry.reversedName : entry.name;
            spellClass = theSpellClass;
            spellLevel = theSpellLevel;
            casterLevel = theCasterLevel;
            reversed = isReversed;
            materialComponentCost = entry.materialComponentCost;
            materialComponentName = entry.materialComponentName;
            castableOutOfCombat = entry.castableOutOfCombat;
            castDelegate = entry.castDelegate;
            segmentsToCast = entry.segmentsToCast;
            // A new spell starts with its full casting time remaining.
            castingSegmentsRemaining = entry.segmentsToCast;
            castingClass = theCastingClass;
        }

        /// <summary>
        /// Subtracts the component cost from the game's gold and prints a line ending in a comma,
        /// for later output to complete. A cost of 0 or less does neither.
        /// </summary>
        public void ConsumeMaterialComponents ()
        {
            if (MaterialComponentCost > 0.0)
            {
                MasterGame.Instance.gold -= MaterialComponentCost;
                Console.WriteLine ($"After spending {MaterialComponentCost} gold pieces' worth of {MaterialComponentName} to cast this spell,");
            }
        }
    }
}
