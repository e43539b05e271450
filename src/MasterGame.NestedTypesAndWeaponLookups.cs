/*
 * Lets the player cast a memorized spell outside combat, defines small nested data types (class
 * abilities with delegate hooks, race stat limits, injuries, lasting spell effects, jewelry value
 * rules, plus a few enums), and looks up or randomly picks weapon catalog entries.
 * CastSpellOutOfCombat lists the castable spells, reads a choice, checks level and material
 * components, moves the spell from spells to castSpells, casts it through the two-argument
 * overload, and then ticks long-term spells down one round unless the cast asks to roll again. The
 * random weapon pickers all resolve through FindWeaponTypeByName, so their hard-coded names must
 * match catalog names exactly or they return null.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Static, so every use of MasterGame.rnd shares one random sequence.
        /// </summary>
        public static Random rnd = new Random();

        private static MasterGame instance = null;

        /// <summary>
        /// Returns false only when the cast overload or the long-term spell tick returns false.
        /// Every refusal, bad input or cancelled choice returns true, so the caller can simply
        /// offer another turn.
        /// </summary>
        public bool CastSpellOutOfCombat()
        {
            if (!PlayerCharacterIsASpellUser)
            {
                Console.WriteLine("You're not a spell-user!");
            }
            else if (employedResurrectionOrDestruction)
            {
                Console.WriteLine("You can't cast anything until you've had your bed rest.");
            }
            else if (antiMagicFieldActive)
            {
                Console.WriteLine("You can't cast anything right now, you're in an anti-magic field!");
            }
            else
            {
                Console.WriteLine("You may cast:");

                bool somethingCastable = false;
                // Declared outside the loop because it is reused as the parse target for the
                // player's choice.
                int i;
                for (i = 0; i < spells.Count; i++)
                {
                    if (spells[i].CastableOutOfCombat)
                    {
                        // Menu numbers are the 1-based index into the full spells list, not a
                        // running count. For example, if only the spells at indexes 0 and 2 are
                        // castable out of combat, the menu shows [1] and [3].
                        Console.WriteLine("[" + (i + 1) + "] " + spells[i].Name + " (" + classCatalog[(int)spells[i].SpellClass].name + ", " + OrdinalName(spells[i].SpellLevel) + " level)");
                        somethingCastable = true;
                    }
                }

                if (!somethingCastable)
                {
                    Console.WriteLine("nothing");
                }
                else
                {
                    Console.Write("Number of your choice (0 for none): ");

                    var answer = Console.ReadLine();

                    if (int.TryParse(answer, out i))
                    {
                        // Any number up to spells.Count passes this check, including spells that
                        // were never listed, which is why CastableOutOfCombat is tested again
                        // below. Zero falls through to do nothing.
                        if (i < 0 || i > spells.Count)
                        {
                            Console.WriteLine("That's not an option, " + name + " the illiterate.");
                        }
                        else if (i > 0)
                        {
                            // Converts the 1-based menu number back to a list index.
                            Spell spell = spells[i - 1];

                            // Checked before material components, so a spell that can no longer be
                            // cast costs nothing.
                            if (spell.SpellLevel > MaxSpellLevelCastable(spell.SpellClass))
                            {
                                Console.WriteLine("You must have taken a level drain since you memorized that spell,");
                                Console.WriteLine("because you are no longer high enough level to cast it.");
                                return true;
                            }

                            if (!spell.CastableOutOfCombat)
                            {
                                Console.WriteLine("That spell isn't castable out of combat.");
                                // No point in ending the game for this small goof, just allow for another try.
                            }
                            else
                            {
                                // A failed component check returns true with nothing consumed and
                                // the spell still memorized.
                                if (!CheckSpellMaterialComponents(spell))
                                {
                                    return true;
                                }

                                spell.ConsumeMaterialComponents();

                                // The spell leaves the memorized list before the cast overload
                                // runs, so it and its components are spent even if that call
                                // returns false.
                                spells.Remove(spell);
                                castSpells.Add(spell);

                                bool rollAgainForDuration = false;
                                
                                if (!CastSpellOutOfCombat(spell, out rollAgainForDuration))
                                {
                                    return false;
                                }

                                // When the cast reports rollAgainForDuration, the one-round tick
                                // of long-term spells is skipped for this cast.
                                if (!rollAgainForDuration)
                                {
                                    if (!TickDownLongTermSpellsByOneRound())
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each delegate receives the ability object itself, so a hook can read or update its name
        /// and use counters.
        /// </summary>
        private class NonSpellClassAbility
        {
            public delegate bool CanUse(NonSpellClassAbility nsca);
            public delegate bool TryToUse(NonSpellClassAbility nsca);
            public delegate bool UseForRound(NonSpellClassAbility nsca);

            public string name;
            public CanUse canUse;
            public TryToUse tryToUse;
            public UseForRound use;
            /// <summary>
            /// Both counters start at zero on construction.
            /// </summary>
            public int timesUsedThisAdventure;
            public int timesUsedThisCombat;

            public NonSpellClassAbility(string theName, CanUse canUseDelegate, TryToUse tryToUseDelegate, UseForRound useDelegate)
            {
                name = theName;
                canUse = canUseDelegate;
                tryToUse = tryToUseDelegate;
                use = useDelegate;
                timesUsedThisAdventure = 0;
                timesUsedThisCombat = 0;
            }
        }

        /// <summary>
        /// The arrays are stored by reference, so any later change to an array passed in also
        /// changes the entry.
        /// </summary>
        public struct RaceCatalogEntry
        {
            public string name;
            public int[] minStats;
            public int[] maxStats;
            public int[] statAdjustment;
            public CharClass[] classesAllowed;
            
            public RaceCatalogEntry(string theName, int[] theMinStats, int[] theMaxStats, int[] theStatAdjustments, CharClass[] theClassesAllowed)
            {
                name = theName;
                minStats = theMinStats;
                maxStats = theMaxStats;
                statAdjustment = theStatAdjustments;
                classesAllowed = theClassesAllowed;
            }
        }
        
        public class Injury
        {
            public DamageType damageType;
            public int damage;
            public bool healable;

            /// <summary>
            /// Injuries are healable unless the caller passes false.
            /// </summary>
            public Injury(DamageType type, int dmg, bool canBeHealed = true)
            {
                damageType = type;
                damage = dmg;
                healable = canBeHealed;
            }
        }

        /// <summary>
        /// roundsRemaining starts equal to initialDuration. extended, extraData, target and
        /// magicallyAddedHitPoints start at their neutral values (NotExtended, 0, null, 0) until
        /// the caller sets them.
        /// </summary>
        public class LastingEffect
        {
            public enum ExtensionType
            {
                NotExtended,
                Extended50Percent,
                Doubled,
            }

            public string name;
            public Spell spell;
            public int initialDuration;
            public int roundsRemaining;
            public ExtensionType extended;
            public int extraData;
            public Monster target;
            public int magicallyAddedHitPoints;

            public LastingEffect(string theName, Spell sp, int duration)
            {
                name = theName;
                spell = sp;
                initialDuration = duration;
                roundsRemaining = duration;
                extended = ExtensionType.NotExtended;
                extraData = 0;
                target = null;
                magicallyAddedHitPoints = 0;
            }
        }

        struct JewelryBaseValue
        {
            public DieType dieType;
            public int multiplier;
            public bool hasGems;

            public JewelryBaseValue(DieType theDieType, int theMultiplier, bool gems)
            {
                dieType = theDieType;
                multiplier = theMultiplier;
                hasGems = gems;
            }
        }

        /// <summary>
        /// Linear scan using ordinal, case-sensitive string equality. The first match wins and null
        /// is returned when nothing matches.
        /// </summary>
        public WeaponCatalogEntry FindWeaponTypeByName(string name)
        {
            foreach (var oneType in weaponCatalog)
            {
                if (oneType.name == name)
                {
                    return oneType;
                }
            }

            return null;
        }

        public WeaponCatalogEntry PickRandomSwordType()
        {
            // Next(1, 101) yields 1 to 100. The bands are 1–65 long sword (65%), 66–85 broad sword
            // (20%), 86–90 falchion (5%), 91–95 short sword (5%), 96–99 bastard sword (4%) and 100
            // two handed sword (1%).
            int roll = MasterGame.rnd.Next(1, 101);

            if (roll <= 65)
            {
                return FindWeaponTypeByName("long sword");
            }
            else if (roll <= 85)
            {
                return FindWeaponTypeByName("broad sword");
            }
            else if (roll <= 90)
            {
                return FindWeaponTypeByName("falchion");
            }
            else if (roll <= 95)
            {
                return FindWeaponTypeByName("short sword");
            }
            else if (roll <= 99)
            {
                return FindWeaponTypeByName("bastard sword");
            }
            else
            {
                return FindWeaponTypeByName("two handed sword");
            }
        }

        /// <summary>
        /// This and the flail and military pick pickers split evenly on a d2: a roll of 1 gives the
        /// horseman's version, and any other roll gives the footman's version.
        /// </summary>
        public WeaponCatalogEntry PickRandomMaceType()
        {
            int roll = DieRoll(DieType.d2);

            if (roll == 1)
            {
                return FindWeaponTypeByName("horseman's mace");
            }
            else
            {
                return FindWeaponTypeByName("footman's mace");
            }
        }

        public WeaponCatalogEntry PickRandomFlailType()
        {
            int roll = DieRoll(DieType.d2);

            if (roll == 1)
            {
                return FindWeaponTypeByName("horseman's flail");
            }
            else
            {
                return FindWeaponTypeByName("footman's flail");
            }
        }

        public WeaponCatalogEntry PickRandomMilitaryPickType()
        {
            int roll = DieRoll(DieType.d2);

            if (roll == 1)
            {
                return FindWeaponTypeByName("horseman's military pick");
            }
            else
            {
                return FindWeaponTypeByName("footman's military pick");
            }
        }
        
        /// <summary>
        /// Linear scan for the first entry whose poison enum equals the argument. Returns null if
        /// the catalog has no such entry.
        /// </summary>
        public WeaponPoisonCatalogEntry FindWeaponPoisonEntryByType(WeaponPoison poison)
        {
            foreach (var entry in weaponPoisonCatalog)
            {
                if (entry.poison == poison)
                {
                    return entry;
                }
            }

            // This should never happen
            return null;
        }

        public enum SaveType
        {
            Poison,
            Petrification,
            Wands,
            BreathWeapon,
            Magic,
        }
        
        /// <summary>
        /// Private, so only MasterGame code can name the action chosen for a combat round.
        /// </summary>
        private enum ActionForRound
        {
            None,
            Parry,
            Attack,
            CastSpell,
            Flee,
            EatAGoodberry,
            PutPoisonOnWeapon,
            AutoKill,
            UseClassAbility,
            UseMagicItem,
        }

        public enum RoomContents
        {
            Nothing,
            Chest,
            Closet,
            SecretDoor,
            LockedClosetYouCouldntOpen,
        }
    }
}
