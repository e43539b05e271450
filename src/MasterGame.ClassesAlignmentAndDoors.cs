/*
 * Holds the rules and queries for the player character's state on MasterGame: the shared instance,
 * choosing an alignment that all active classes accept, worn-item and lasting-effect checks, hit
 * points, class and level names, racial level limits, sharing out experience, current strength and
 * door-opening rolls. Most magic-based checks scan lastingEffects or magicItems for exact names
 * and report nothing while antiMagicFieldActive is set. Data comes from the classes array and from
 * classCatalog, which is indexed by the CharClass value. GetAllowedAlignments feeds
 * ChooseAlignment, MagicResistance feeds OvercamePlayerCharacterMagicResistance, and
 * GetCurrentStrength feeds both door methods. ChooseAlignment and EarnXP talk to the player on the
 * console and can change class entries.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Creates the MasterGame on the first read and returns that same object on every later
        /// read; nothing in this code replaces it afterwards.
        /// </summary>
        public static MasterGame Instance
        {
            get
            {
                if (instance == null)
                    instance = new MasterGame();
                return instance;
            }
        }

        /// <summary>
        /// Any Alignment value not listed in the cases falls to the default and is shown as plain
        /// "neutral".
        /// </summary>
        public static string AlignmentName(Alignment a)
        {
            switch (a)
            {
                case Alignment.LawfulGood: return "lawful good";
                case Alignment.LawfulNeutral: return "lawful neutral";
                case Alignment.LawfulEvil: return "lawful evil";
                case Alignment.NeutralGood: return "neutral good";
                case Alignment.NeutralEvil: return "neutral evil";
                case Alignment.ChaoticGood: return "chaotic good";
                case Alignment.ChaoticNeutral: return "chaotic neutral";
                case Alignment.ChaoticEvil: return "chaotic evil";
                default: return "neutral";
            }
        }

        /// <summary>
        /// Builds the intersection of the alignment lists of every class that is neither retired
        /// nor unusable this game. When newClass is false, each class also contributes the
        /// alignments it may switch to. For example, if the first class allows {LG, NG} and the
        /// second allows {NG, CG}, the result is {NG}.
        /// </summary>
        public List<Alignment> GetAllowedAlignments(bool newClass)
        {
            List<Alignment> al = new List<Alignment>();
            bool seeded = false;
            foreach (CharClassInfo c in classes)
            {
                // Retired classes and classes whose abilities are off this game place no limit on
                // alignment.
                if (c.retired || !c.abilitiesUsableThisGame)
                    continue;
                ClassCatalogEntry cce = classCatalog[(int)c.char_class];
                // The first counted class seeds the list. Every later class can only narrow it.
                if (!seeded)
                {
                    seeded = true;
                    al.AddRange(cce.alignmentsAllowedAtCreation);
                    if (!newClass && cce.additionalAlignmentsThatCanBeSwitchedTo != null)
                        al.AddRange(cce.additionalAlignmentsThatCanBeSwitchedTo);
                }
                else
                {
                    List<Alignment> possibilities = new List<Alignment>(cce.alignmentsAllowedAtCreation);
                    if (!newClass && cce.additionalAlignmentsThatCanBeSwitchedTo != null)
                        possibilities.AddRange(cce.additionalAlignmentsThatCanBeSwitchedTo);
                    // The narrowed list keeps the order of the current class's list, not the
                    // seed's. A value that appears twice in possibilities is kept twice if it is
                    // still allowed.
                    List<Alignment> alNew = new List<Alignment>();
                    foreach (Alignment a in possibilities)
                    {
                        if (al.Contains(a))
                            alNew.Add(a);
                    }
                    al = alNew;
                }
            }
            // The list is empty when no class counts, or when the counted classes share no
            // alignment; ChooseAlignment treats both cases as "no allowed alignments".
            return al;
        }

        /// <summary>
        /// player chooses their alignment, constraining him somewhat
        /// by their current classes, unless they can choose anything
        /// per their classes.
        /// </summary>
        /// <param name="newClass">Mainly relevant for bards.  The intent is that if
        /// newClass is false, they can also go any alignment to which they could have
        /// ever switched.</param>
        /// <returns>true if alignment changed</returns>
        public bool ChooseAlignment(bool newClass)
        {
            Alignment oldAlignment = alignment;
            // The candidate list comes from the active classes only, but the conflict check below
            // looks at every entry in classes, including retired and inactive ones.
            List<Alignment> al = GetAllowedAlignments(newClass);

            // With no common alignment the player is not asked, and the alignment stays unchanged.
            if (al.Count < 1)
            {
                Console.WriteLine("In fact, your classes don't have ANY allowed alignments in common!");
                Console.WriteLine("Let's just conveniently sweep this conundrum under the rug....");
                return false;
            }

            int choice;
            Console.WriteLine("You may be:");
            for (int i = 0; i < al.Count; i++)
                Console.WriteLine("[" + (i + 1) + "] " + AlignmentName(al[i]));
            // Loops until the player enters a valid number that no Paladin, Ranger or Monk entry
            // blocks. Entries that are not numbers or are out of range print a message and ask
            // again.
            for (; ; )
            {
                Console.Write("Your choice");
                if (!newClass)
                    Console.Write(" (0 for none)");
                Console.Write("? ");
                if (!Int32.TryParse(Console.ReadLine(), out choice))
                {
                    Console.WriteLine("That's not right!  That's not even wrong!");
                    continue;
                }
                // 0 means "keep my alignment" only when newClass is false. When newClass is true,
                // 0 fails the range check and the player is asked again.
                if (choice == 0 && !newClass)
                    return false;

                if (choice < 1 || choice > al.Count)
                {
                    Console.WriteLine("That's not a choice, " + name + " the philosophically challenged!");
                    continue;
                }


                // Only Paladin, Ranger and Monk entries can lose or block on an alignment switch;
                // every other class is skipped.
                bool conflictingClassFound = false;
                foreach (CharClassInfo c in classes)
                {
                    if (c.char_class != CharClass.Paladin && c.char_class != CharClass.Ranger && c.char_class != CharClass.Monk)
                        continue;
                    //Is there a switching conflict?
                    ClassCatalogEntry cce = classCatalog[(int)c.char_class];
                    bool possible = false;
                    // The chosen alignment (al[choice - 1], so entry 2 picks al[1]) counts as
                    // possible for this class if it appears in the creation list or in the
                    // switchable list.
                    foreach (Alignment a in cce.alignmentsAllowedAtCreation)
                        if (a == al[choice - 1])
                        {
                            possible = true;
                            break;
                        }

                    if (!possible && cce.additionalAlignmentsThatCanBeSwitchedTo != null)
                        foreach (Alignment a in cce.additionalAlignmentsThatCanBeSwitchedTo)
                            if (a == al[choice - 1])
                            {
                                possible = true;
                                break;
                            }

                    if (!possible)
                    {
                        // A Monk entry blocks the alignment outright; the player goes back to the
                        // prompt.
                        if (c.char_class == CharClass.Monk)
                        {
                            Console.WriteLine("Monks can't be " + AlignmentName(al[choice - 1]) + ".  Ever.");
                            conflictingClassFound = true;
                            break;
                        }
                        Console.WriteLine("Warning!  If you switch your alignment to " + AlignmentName(al[choice - 1]));
                        Console.WriteLine("you will lose all your powers as a " + cce.name + " forever.");
                        Console.Write("Are you absolutely sure you want to do this");
                        // If the player confirms, a Paladin entry becomes a Fighter and a Ranger
                        // entry becomes an ExRanger. The loop then stops, so entries after this
                        // one are not checked for this choice.
                        if (Program.YesNo())
                        {
                            if (c.char_class == CharClass.Paladin)
                                c.char_class = CharClass.Fighter;
                            else
                                c.char_class = CharClass.ExRanger;
                            break;
                        }
                        // Declining counts as a conflict, so the player is asked for another
                        // choice.
                        conflictingClassFound = true;
                        break;
                    }
                }
                if (!conflictingClassFound)
                    break;
            }

            // Reached only after a choice that passed the checks; al[choice - 1] is the alignment
            // the player picked.
            this.alignment = al[choice - 1];
            Console.WriteLine("You are now " + AlignmentName(this.alignment) + ".  I hope you can live with yourself.");
            // Returns false if the player picked the alignment they already had, even though the
            // message above is still printed.
            return this.alignment != oldAlignment;
        }

        /// <summary>
        /// Picks worn or carried items by name prefix only. The match is case-sensitive, so for
        /// example "potion of healing" and "oil of slipperiness" match, but "Potion of healing"
        /// does not.
        /// </summary>
        public List<GeneralMagicItem> GetAllPotionsCarried()
        {
            List<GeneralMagicItem> al = new List<GeneralMagicItem>();
            foreach (GeneralMagicItem i in magicItems)
            {
                if (i.Name.StartsWith("potion of ") || i.Name.StartsWith("philter of ") || i.Name.StartsWith("elixir of ") || i.Name.StartsWith("oil of "))
                    al.Add(i);
            }
            return al;
        }

        /// <summary>
        /// True only when an item with this exact name sits in the gauntlets slot; a carried but
        /// unworn pair does not count. Unlike most of the checks below, it ignores the anti-magic
        /// field.
        /// </summary>
        public bool IsWearingGauntletsOfOgrePower
        {
            get
            {
                foreach (GeneralMagicItem i in magicItems)
                {
                    if (i.whereWorn == MagicItemWearSlot.Gauntlets && i.Name == "gauntlets of ogre power")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Matches any girdle whose name ends in the 15-character " giant strength". The length
        /// must be greater than 15, so some kind of giant must come first. The item must be in the
        /// girdle slot.
        /// </summary>
        public bool IsWearingAGirdleOfGiantStrength
        {
            get
            {
                foreach (GeneralMagicItem i in magicItems)
                {
                    if (i.whereWorn == MagicItemWearSlot.Girdle && i.Name.Length > 15 && i.Name.Substring(i.Name.Length - 15) == " giant strength")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True only when "robe of the archmagi" is worn in the robe slot. MagicResistance adds 5
        /// for it.
        /// </summary>
        public bool IsWearingARobeOfTheArchmagi
        {
            get
            {
                foreach (GeneralMagicItem i in magicItems)
                {
                    if (i.whereWorn == MagicItemWearSlot.Robe && i.Name == "robe of the archmagi")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Either ring slot counts. Wearing two such rings still gives just true.
        /// </summary>
        public bool IsWearingARingOfFireResistance
        {
            get
            {
                foreach (GeneralMagicItem i in magicItems)
                {
                    if ((i.whereWorn == MagicItemWearSlot.MainHandRing || i.whereWorn == MagicItemWearSlot.OffHandRing) && i.Name == "ring of fire resistance")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same ring-slot rule as fire resistance, with a different exact name.
        /// </summary>
        public bool IsWearingARingOfWarmth
        {
            get
            {
                foreach (GeneralMagicItem i in magicItems)
                {
                    if ((i.whereWorn == MagicItemWearSlot.MainHandRing || i.whereWorn == MagicItemWearSlot.OffHandRing) && i.Name == "ring of warmth")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Like the other scroll-of-protection checks below, this looks for a lasting effect with
        /// an exact name and always returns false while an anti-magic field is active.
        /// </summary>
        public bool IsImmuneToDragonBreath
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- breath weapons, dragon")
                            return true;
                    }
                }
                return false;
            }
        }

        public bool IsImmuneToNonDragonBreath
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- breath weapons, non-dragon")
                            return true;
                    }
                }
                return false;
            }
        }

        public bool IsImmuneToGas
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- gas")
                            return true;
                    }
                }
                return false;
            }
        }

        public bool IsImmuneToParalysis
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- paralyzation")
                            return true;
                    }
                }
                return false;
            }
        }
        public bool IsImmuneToPetrification
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- petrification")
                            return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// A monk of level 11 or higher is immune to poison even inside an anti-magic field. The
        /// scroll and the potion of vitality only count outside one. The level comes from
        /// GetHighestActiveLevelAs, so an inactive monk entry gives 0.
        /// </summary>
        public bool IsImmuneToPoison
        {
            get
            {
                if (GetHighestActiveLevelAs(CharClass.Monk) >= 11)
                    return true;
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "scroll of protection -- poison" || le.name == "potion of vitality")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Adds up a percentage chance. The robe gives 5 and an active Paladin wielding a Holy
        /// weapon gives 50, so both together give 55. An anti-magic field makes it 0.
        /// </summary>
        public int MagicResistance
        {
            get
            {
                int mr = 0;
                if (!antiMagicFieldActive)
                {
                    //this impl doesn't detect all 50% magic resistance sources.  Good enough.
                    if (IsWearingARobeOfTheArchmagi)
                        mr += 5;
                    if (ActiveClassesInclude(CharClass.Paladin) && wielded != null && wielded.UnusualPower == Weapon.SpecialPower.Holy)
                        mr += 50;
                }
                return mr;
            }
        }
        /// <summary>
        /// Returns true when the monster's spell gets through. The resistance is adjusted by 5
        /// points per level below 11 and lowered by 5 per level above 11. It is then compared with
        /// a roll of 1 to 100. For example, 50% against a level 5 monster gives 50 + 30 = 80, so
        /// the spell succeeds only on 81 to 100, a 20% chance.
        /// </summary>
        public bool OvercamePlayerCharacterMagicResistance(Monster m, bool showFailureMessage = true)
        {
            int mr = this.MagicResistance;
            // With no resistance, the monster's level adjustment must not create resistance out of
            // nothing, so the spell simply works.
            if (mr == 0)
                return true;
            mr += (11 - m.Level)*5;
            // High-level monsters can push the adjusted value to 0 or below, which means certain
            // success. For example, 5% against a level 13 monster gives 5 - 10 = -5.
            if (mr <= 0)
                return true;

            if (rnd.Next(1, 101) > mr)
                return true;

            // The message is printed only when the spell fails, and callers can turn it off.
            if (showFailureMessage)
            {
                Console.WriteLine("Fortunately, your magic resistance causes the " + m.FullName + "'s");
                Console.WriteLine("spell to totally fail in your presence.");
            }
            return false;
        
        }

        /// <summary>
        /// Adds an English ordinal suffix. Zero and negatives, the teens of each hundred, and last
        /// digits 0 or 4 to 9 all take "th". For example, 0th, 12th, 112th, 101st, 22nd and 23rd.
        /// </summary>
        public static string OrdinalName(int i)
        {
            if (i <= 0 || (i % 100 >= 11 && i % 100 <= 19) || i % 10 == 0 || i % 10 > 3)
                return i.ToString() + "th";
            if (i % 10 == 1)
                return i.ToString() + "st";
            if (i % 10 == 2)
                return i.ToString() + "nd";
            return i.ToString() + "rd";
        }

        /// <summary>
        /// When no class is retired, the result is the rounded average of each class's contribution
        /// over all entries. For example, 10 and 7 give 17 / 2 = 8.5, and adding 0.5 before
        /// truncating makes 9. If any class is retired, the contributions are summed without
        /// dividing.
        /// </summary>
        public int MaxHP
        {
            get
            {
                int total = 0;
                bool isRetired = false;
                foreach (CharClassInfo ci in classes)
                {
                    if (ci.retired)
                        isRetired = true;
                    total += ci.ContributionToMaxHP;
                }
                if (!isRetired)
                    total = (int)((double)total / classes.Length + 0.5);
                return total;
            }
        }

        /// <summary>
        /// Magically added hit points, which are 0 inside an anti-magic field, are added to MaxHP.
        /// Then each injury's damage is subtracted. Nothing stops the result from going to zero or
        /// below.
        /// </summary>
        public int HP
        {
            get
            {
                int hp = MaxHP + MagicallyAddedHitPoints;
                foreach (Injury inj in injuries)
                    hp -= inj.damage;
                return hp;
            }
        }

        /// <summary>
        /// Counts every entry, retired or inactive. Returns false when the classes array has not
        /// been set.
        /// </summary>
        public bool ClassesInclude(CharClass c)
        {
            if (classes == null)
                return false;
            foreach (CharClassInfo ci in classes)
            {
                if (ci.char_class == c)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Like ClassesInclude, but only entries whose abilities are usable this game count.
        /// </summary>
        public bool ActiveClassesInclude(CharClass c)
        {
            if (classes == null)
                return false;
            foreach (CharClassInfo ci in classes)
            {
                if (ci.char_class == c && ci.abilitiesUsableThisGame)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the largest level among active entries. Returns 0 when there is no active class or
        /// the array is null.
        /// </summary>
        public int HighestActiveLevel
        {
            get
            {
                int level = 0;
                if (classes != null)
                    foreach (CharClassInfo ci in classes)
                    {
                        if (ci.abilitiesUsableThisGame && ci.level > level)
                            level = ci.level;
                    }
                return level;
            }
        }

        /// <summary>
        /// Returns the first active entry of the given class in array order, without comparing
        /// levels. Returns null when there is none.
        /// </summary>
        public CharClassInfo GetHighestLevelActiveClassAs(CharClass c)
        {
            if (classes == null)
                return null;
            foreach (CharClassInfo ci in classes)
            {
                if (ci.char_class == c && ci.abilitiesUsableThisGame)
                    return ci;
            }
            return null;
        }
        /// <summary>
        /// Returns 0 when the character has no active entry of that class, so callers can compare
        /// levels without checking for null.
        /// </summary>
        public int GetHighestActiveLevelAs(CharClass c)
        {
            CharClassInfo cci = GetHighestLevelActiveClassAs(c);
            if (cci == null)
                return 0;
            return cci.level;
        }

        /// <summary>
        /// Joins catalog class names. Entries are separated by "/" until the first retired entry is
        /// seen, and by "," from then on, including before that retired entry itself. Inactive
        /// classes are shown in parentheses. For example, an active A followed by a retired,
        /// inactive B gives "A,(B)".
        /// </summary>
        public string GetClassesName(bool includeRetiredClasses = true)
        {
            string name = String.Empty;
            bool sawRetiredClass = false;
            bool sawPrevious = false;
            for (int i = 0; i < classes.Length; i++)
            {
                if (classes[i].retired)
                {
                    sawRetiredClass = true;
                    // The retired flag is set before the skip, so leaving retired classes out
                    // still turns later separators into commas.
                    if (!includeRetiredClasses)
                        continue;
                }
                if (sawPrevious)
                {
                    if (sawRetiredClass)
                        name += ",";
                    else
                        name += "/";
                }
                sawPrevious = true;
                if (!classes[i].abilitiesUsableThisGame)
                    name += "(";
                name += classCatalog[(int)classes[i].char_class].name;
                if (!classes[i].abilitiesUsableThisGame)
                    name += ")";
            }
            return name;
        }

        /// <summary>
        /// Works like GetClassesName but always lists every entry and puts its ordinal level first.
        /// For example, "5th level X/3rd level Y" before any retired entry appears.
        /// </summary>
        public string GetLevelsAndClassesName()
        {
            string name = string.Empty;
            bool sawRetiredClass = false;
            for (int i = 0; i < classes.Length; i++)
            {
                if (classes[i].retired)
                    sawRetiredClass = true;
                if (i > 0)
                {
                    if (sawRetiredClass)
                        name += ",";
                    else
                        name += "/";
                }
                if (!classes[i].abilitiesUsableThisGame)
                    name += "(";
                name += OrdinalName(classes[i].level) + " level " + classCatalog[(int)classes[i].char_class].name;
                if (!classes[i].abilitiesUsableThisGame)
                    name += ")";
            }
            return name;
        }


        /// <summary>
        /// Adds up HitDice across all entries, including retired and inactive ones.
        /// </summary>
        public int PlayerCharacterHitDice    //silly name, I know.
        {
            get
            {
                int total= 0;
                foreach (CharClassInfo ci in classes)
                    total += ci.HitDice;
                return total;
            }
        }

        /// <summary>
        /// Returns numeric max level of the given class for the
        /// player's race, or int.MaxValue if no such limit applies.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="singleClassed"></param>
        /// <returns></returns>
        public int GetRacialLevelLimit(CharClass c, bool singleClassed)
        {
            // Single-classed characters get +2 in the tables that add i. Halfling cleric and
            // druid, the Assassin tables and the fixed limits do not add it. The method returns 0
            // for a class the race may not take, and int.MaxValue for no limit. stats[0] with
            // exceptionalStats[0] is strength, where 18 with exceptional 100 is 18/00, and
            // stats[1] is intelligence.
            int i = singleClassed ? 2 : 0;
            switch (race)
            {
                case CharRace.Human:
                    // Humans have no limit for any class.
                    return int.MaxValue;
                case CharRace.Dwarf:
                    switch (c)
                    {
                        case CharClass.Assassin:
                            if (stats[0] < 18 || stats[0] == 18 && exceptionalStats[0] < 99 || stats[1] < 18 || stats[3] < 19)  //19 Con is the max possible 'cause dwarves have a -1 modifier.
                                return 9;
                            if (stats[0] == 18 && exceptionalStats[0] == 99 || stats[1] < 19)
                                return 11;
                            return 12;
                        case CharClass.Cleric:
                            if (stats[2] <= 15) return 8;
                            if (stats[2] == 16) return 9;
                            if (stats[2] == 17) return 10;
                            if (stats[2] == 18) return 11;
                            if (stats[2] == 19) return 13;
                            return 16;
                        case CharClass.Fighter:
                            // For example, a single-classed dwarf fighter with strength 18/100
                            // fails the exceptional-below-100 test and gets 10 + 2 = 12.
                            if (stats[0] <= 16) return 7 + i;
                            if (stats[0] == 17) return 8 + i;
                            if (stats[0] == 18)
                            {
                                if (exceptionalStats[0] < 100) return 9 + i;
                                return 10 + i;
                            }
                            if (stats[0] == 19) return 11 + i;
                            if (stats[0] == 20) return 13 + i;
                            return 16 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            return int.MaxValue;
                        default:
                            return 0;
                    }
                case CharRace.Elf:
                    switch (c)
                    {
                        case CharClass.Assassin:
                            if (stats[0] < 18 || stats[0] == 18 && exceptionalStats[0] < 99 || stats[1] < 18 || stats[2] < 19)  //19 Wis is the max possible 'cause elves have a -1 modifier.
                                return 10;
                            if (stats[0] == 18 && exceptionalStats[0] == 99 || stats[1] < 19 && stats[2] < 19)
                                return 11;
                            return 12;
                        case CharClass.Cavalier:
                            return int.MaxValue;
                        case CharClass.Cleric:
                            if (stats[2] <= 15) return 7;
                            if (stats[2] == 16) return 8;
                            if (stats[2] == 17) return 9;
                            if (stats[2] == 18) return 10;
                            if (stats[2] == 19) return 11;
                            return 12;
                        case CharClass.Druid:
                            return int.MaxValue;
                        case CharClass.Fighter:
                        case CharClass.Ranger:
                        case CharClass.ExRanger:
                            // For example, an elf fighter with strength 18/80 that is not
                            // single-classed passes the below-75 test falsely, matches below 90,
                            // and gets 7.
                            if (stats[0] <= 17) return 5 + i;
                            if (stats[0] == 18)
                            {
                                if (exceptionalStats[0] < 75) return 6 + i;
                                if (exceptionalStats[0] < 90) return 7 + i;
                                if (exceptionalStats[0] < 99) return 8 + i;
                                if (exceptionalStats[0] < 100) return 9 + i;
                                return 10 + i;
                            }
                            return 11 + i;
                        case CharClass.MagicUser:
                            if (stats[1] <= 16) return 9 + i;
                            if (stats[1] <= 18) return 10 + i;
                            if (stats[1] == 19) return 11 + i;
                            if (stats[1] == 20) return 12 + i;
                            if (stats[1] == 21) return 14 + i;
                            return 17 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            return int.MaxValue;
                        default:
                            return 0;
                    }
                case CharRace.Gnome:
                    switch (c)
                    {
                        case CharClass.Assassin:
                            if (stats[0] < 18 || stats[0] == 18 && exceptionalStats[0] < 50 || stats[1] < 18 || stats[3] < 18)  //19 Con is irrelevant and 19 Int is the cube root of 5700, the XP required for level 10 (the target level).
                                return 8;
                            if (stats[0] == 18 && exceptionalStats[0] < 75 || stats[1] < 19 || stats[3] < 19)
                                return 9;
                            return 10;
                        case CharClass.Cleric:
                            if (stats[2] <= 15) return 7;
                            if (stats[2] == 16) return 8;
                            if (stats[2] == 17) return 9;
                            if (stats[2] == 18) return 10;
                            if (stats[2] == 19) return 12;
                            return 14;
                        case CharClass.Fighter:
                            if (stats[0] <= 17) return 5 + i;
                            if (stats[0] == 18)
                            {
                                // Gnome strength 18 with exceptional below 50 gives the same limit
                                // as strength 17 or less.
                                if (exceptionalStats[0] < 50) return 5 + i;
                                if (exceptionalStats[0] < 75) return 6 + i;
                                if (exceptionalStats[0] < 99) return 7 + i;
                                return 8 + i;
                            }
                            return 9 + i;
                        case CharClass.Illusionist:
                            if (stats[1] <= 17) return 6 + i;
                            if (stats[1] == 18) return 7 + i;
                            if (stats[1] == 19) return 8 + i;
                            if (stats[1] == 20) return 10 + i;
                            return 13 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            return int.MaxValue;
                        default:
                            return 0;
                    }
                case CharRace.HalfElf:
                    switch (c)
                    {
                        case CharClass.Assassin:
                            return 11;
                        case CharClass.Bard:
                            return int.MaxValue;
                        case CharClass.Cavalier:
                        case CharClass.Paladin:
                            return int.MaxValue;
                        case CharClass.Cleric:
                            if (stats[2] <= 15) return 5 + i;
                            if (stats[2] == 16) return 6 + i;
                            if (stats[2] == 17) return 7 + i;
                            if (stats[2] == 18) return 8 + i;
                            if (stats[2] == 19) return 10 + i;
                            return 12 + i;
                        case CharClass.Druid:
                            return int.MaxValue;
                        case CharClass.Fighter:
                        case CharClass.ExRanger:
                            if (stats[0] <= 16) return 6 + i;
                            if (stats[0] <= 17) return 7 + i;
                            if (stats[0] == 18)
                            {
                                if (exceptionalStats[0] < 90) return 7 + i;
                                if (exceptionalStats[0] < 99) return 8 + i;
                                if (exceptionalStats[0] < 100) return 9 + i;
                                return 10 + i;
                            }
                            if (stats[0] == 19) return 11 + i;
                            return 13 + i;
                        case CharClass.MagicUser:
                            if (stats[1] < 15) return 6 + i;
                            if (stats[1] <= 17) return 7 + i;
                            return 8 + i;
                        case CharClass.Ranger:
                            if (stats[1] <= 16) return 6 + i;
                            if (stats[1] == 17) return 7 + i;
                            // The half-elf ranger ladder needs every listed score to clear each
                            // threshold before it moves up. One low score ends the climb at the
                            // current step.
                            if (stats[0] == 18 && exceptionalStats[0] < 90 || stats[1] < 18 || stats[2] < 18 || stats[4] < 18)
                                return 8 + i;
                            if (stats[0] == 18 && exceptionalStats[0] < 99)
                                return 9 + i;
                            if (stats[0] == 18 && exceptionalStats[0] < 100)
                                return 10 + i;
                            if (stats[2] < 19 || stats[4] < 19)
                                return 11 + i;
                            if (stats[0] < 19 || stats[1] < 19)
                            {
                                if (stats[2] < 20 || stats[4] < 20)
                                    return 12 + i;
                                return 14 + i;
                            }
                            return 15 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            return int.MaxValue;
                        default:
                            return 0;
                    }
                case CharRace.Halfling:
                    //Note: Yes, it's true, considering how these limits are defined in the 2e PHB. 
                    //  Wis 20, Sagacious Berserker Halfling*: 6th level cleric, 7th level druid, 8th level fighter.
                    //  Str 20, Berserker Halfling: 6th level cleric (3 levels lower than above), 8th level druid (1 level higher), 11th fighter (3 levels higher).
                    switch (c)
                    {
                        case CharClass.Cleric:
                            if (stats[2] <= 16) return 4;
                            if (stats[2] == 17) return 5;
                            if (stats[2] == 18) return 6;
                            if (stats[2] == 19) return 8;
                            return 10;
                        case CharClass.Druid:
                            if (stats[2] <= 15) return 6;
                            // The druid limit alternates tests on stats[2] and stats[5]. The first
                            // test that fails fixes the limit, so a high stats[2] cannot make up
                            // for a low stats[5].
                            if (stats[5] < 16) return 7; //meaningless since Halflings get no Con bonus nor penalty, but hey.
                            if (stats[2] == 16) return 8;
                            if (stats[5] < 17) return 9; //meaningless since Halflings get no Con bonus nor penalty, but hey.
                            if (stats[2] == 17) return 10;
                            if (stats[5] < 18) return 11; //meaningless since Halflings get no Con bonus nor penalty, but hey.
                            if (stats[2] == 18 || stats[5] < 19) return 12; //meaningless since Halflings get no Con bonus nor penalty, but hey.
                            return 13; //meaningless since Halflings get no Con bonus nor penalty, but hey.
                        case CharClass.Fighter:
                            if (stats[0] <= 16) return 5 + i;
                            if (stats[0] <= 17) return 6 + i;
                            if (stats[0] == 18)
                            {
                                if (exceptionalStats[0] < 50) return 6 + i;
                                if (exceptionalStats[0] < 90) return 7 + i;
                                return 8 + i;
                            }
                            return 9 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            return int.MaxValue;
                        default:
                            return 0;
                    }
                case CharRace.HalfOrc:
                    switch (c)
                    {
                        case CharClass.Assassin:
                            return int.MaxValue; //HRM says 13 level, but that's ridiculous, as Standard Assassin limit is 15.
                        case CharClass.Cleric:
                            if (stats[2] <= 14) return 4 + i;
                            if (stats[2] == 15) return 5 + i;
                            if (stats[2] == 16) return 6 + i;
                            return 7 + i;
                        case CharClass.Fighter:
                            // Any strength below 18/00 caps a half-orc fighter at 10 (+2 if
                            // single-classed).
                            if (stats[0] < 18 || stats[0] == 18 && exceptionalStats[0] < 100)
                                return 10 + i;
                            if (stats[0] < 19) return 11 + i;
                            if (stats[0] == 19) return 12 + i;
                            if (stats[0] == 20) return 14 + i;
                            return 17 + i;
                        case CharClass.Thief:
                        case CharClass.ThiefAcrobat:
                            if (stats[3] < 14) return 6 + i;
                            if (stats[3] == 14) return 8 + i;
                            if (stats[3] == 15) return 9 + i;
                            if (stats[3] == 16) return 10 + i;
                            return 11 + i;
                        default:
                            return 0;
                    }
                default:
                    // A race not listed here gets 0, which means no class is allowed.
                    return 0;
            }
        }


        /// <summary>
        /// Linear search with exact, case-sensitive name comparison. Returns the first match, or
        /// null if no entry matches.
        /// </summary>
        public MonsterCatalogEntry FindMonsterTypeByName(string name)
        {
            foreach (MonsterCatalogEntry mce in monsterCatalog)
            {
                if (mce.name == name)
                    return mce;
            }
            return null;
        }

        /// <summary>
        /// Splits the award evenly among entries that are either earning XP or have reached their
        /// racial level limit. Only entries flagged earningXPthisGame are credited. Each credited
        /// share is scaled by that class's multiplier and truncated. For example, 900 XP over 3
        /// counted entries is 300 each, and a multiplier of 1.1 makes it 330.
        /// </summary>
        public void EarnXP(int amt)
        {
            // Zero or negative awards are ignored, so XP never goes down here.
            if (amt <= 0)
                return;
            int num = 0;
            for (int i = 0; i < classes.Length; i++)
            {
                if (classes[i].earningXP || classes[i].reachedRacialLevelLimit)
                    num++;
            }
            double xpPerClass = (double)amt / (double)num;
            for (int i = 0; i < classes.Length; i++)
            {
                if (!classes[i].earningXPthisGame)
                    continue;
                classes[i].XP += (int)(xpPerClass * XPMultipier(classes[i].char_class));
                // The threshold is the XP for level + 1. Reaching it stops any further XP for that
                // class until it trains.
                int xp = classCatalog[(int)classes[i].char_class].XPRequiredForLevel(classes[i].level + 1);
                if (classes[i].XP >= xp)
                {
                    Console.WriteLine("Congratulations, you've earned enough experience points to be allowed to");
                    Console.WriteLine("progress to the next level as a " + classCatalog[(int)classes[i].char_class].name + "!");
                    Console.WriteLine("Because of this, no further experience can be gained in this class until you");
                    // The extra clause is printed only when room is greater than 0.
                    if (this.room > 0)
                        Console.Write("exit the dungeon and ");
                    Console.WriteLine("pay through the nose for a trainer.");
                    classes[i].earningXP = false;
                    classes[i].earningXPthisGame = false;
                    // XP is capped one point below the level + 2 threshold, so a single large
                    // award can bring only one level's worth of progress.
                    int xpNL = classCatalog[(int)classes[i].char_class].XPRequiredForLevel(classes[i].level + 2);
                    if (classes[i].XP >= xpNL)
                        classes[i].XP = xpNL - 1;
                }
            }
        }

        /// <summary>
        /// Sums the bonus hit points of every lasting effect. It is 0 inside an anti-magic field,
        /// which lowers HP at once.
        /// </summary>
        public int MagicallyAddedHitPoints
        {
            get
            {
                int magicHP = 0;
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                        magicHP += le.magicallyAddedHitPoints;
                }
                return magicHP;
            }
        }

        /// <summary>
        /// Any of three exactly named effects grants this, and none of them work inside an
        /// anti-magic field.
        /// </summary>
        public bool CanSeeInvisible
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "detect invisibility" || le.name == "true seeing" || le.name == "true sight")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Six exactly named spell or potion effects count. None of them work inside an anti-magic
        /// field.
        /// </summary>
        public bool IsFloating
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "air walk" || le.name == "levitate" || le.name == "fly" || le.name == "wind walk"
                            || le.name == "potion of flying" || le.name == "potion of levitation")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// An active Paladin is protected from evil even inside an anti-magic field, where the
        /// spell effects are ignored.
        /// </summary>
        public bool IsProtectedFromEvil
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "protection from evil" || le.name == "protection from evil 10\' radius")
                            return true;
                    }
                }
                return ActiveClassesInclude(CharClass.Paladin);
            }
        }

        /// <summary>
        /// Unlike protection from evil, there is no class that grants this; only the two named
        /// effects do.
        /// </summary>
        public bool IsProtectedFromGood
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "protection from good" || le.name == "protection from good 10\' radius")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Looks only for an effect named exactly "haste".
        /// </summary>
        public bool IsHasted
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "haste")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Matches the effect name with its apostrophe written out; the escaped quote is an
        /// ordinary "'".
        /// </summary>
        public bool UnderTensersTransformation
        {
            get
            {
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "Tenser\'s transformation")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// In 2e ADnD, 18/00 Str guys actually have 18 Strength, and not 19.  RAW you can't
        /// get 19 Strength this way, except on an ExRanger, and these don't wear Gauntlets of
        /// Ogre Power.
        /// </summary>
        /// <param name="excStr"></param>
        /// <returns></returns>
        public int GetCurrentStrength(out int excStr)
        {
            if (!antiMagicFieldActive)
            {
                foreach (GeneralMagicItem gmi in magicItems)
                {
                    if (gmi.whereWorn != MagicItemWearSlot.Girdle)
                        continue;
                    // A girdle whose name is not in this list is passed over, and the search goes
                    // on to the next item.
                    switch (gmi.Name)
                    {
                        case "girdle of hill giant strength":
                            excStr = 0;
                            return 19;
                        case "girdle of stone giant strength":
                            excStr = 0;
                            return 20;
                        case "girdle of frost giant strength":
                            excStr = 0;
                            return 21;
                        case "girdle of fire giant strength":
                            excStr = 0;
                            return 22;
                        case "girdle of cloud giant strength":
                            excStr = 0;
                            return 23;
                        case "girdle of storm giant strength":
                            excStr = 0;
                            return 24;
                    }
                }


                if (IsWearingGauntletsOfOgrePower)
                {
                    excStr = 100;
                    return 18;
                }

                // A value of 0 means there is no enhancement. Any positive value fully replaces
                // the base score.
                if (magicallyEnhancedStrength > 0)
                {
                    int currentStrength = magicallyEnhancedStrength - strengthDrained;
                    excStr = magicallyEnhancedExceptionalStrength;
                    return currentStrength;
                }
            }
            // The base path subtracts the drain from stats[0] but takes the exceptional value as
            // it is.
            int currentStrengthug = stats[0] - strengthDrained;
            excStr = exceptionalStats[0];
            return currentStrengthug;
        }

        /// <summary>
        /// Chances rise with strength. Taking Next's upper bound as exclusive: 3 to 7 is 1 in 6, 8
        /// to 15 is 2 in 6, 16 and 17 are 3 in 6, 18/51 to 18/99 is 4 in 6, 18/00 is 5 in 6, 19 and
        /// 20 are 7 in 8, and 25 or more is 23 in 24.
        /// </summary>
        public bool OpenUnlockedDoor()
        {
            int str, excStr;
            str = GetCurrentStrength(out excStr);
            if (str <= 2)    //they're more likely to wedge it than open well, usually
                //philosophically, it's 1 in 6, but in terms of the
                //player's perception of course the dice roller,
                //not the game engine, will always "win".  Hence,
                //have it win 1 in 20.
                return rnd.Next(1, 21) == 1;
            // From here on each test is reached only when all earlier, lower bands failed, so "<="
            // gives ranges. For example, strength 12 passes the "<= 15" test and gets 2 in 6.
            if (str <= 7)
                return rnd.Next(1, 7) == 1;
            if (str <= 15)
                return rnd.Next(1, 7) <= 2;
            if (str <= 17)
                return rnd.Next(1, 7) <= 3;
            if (str == 18)
            {
                if (excStr <= 50)
                    return rnd.Next(1, 7) <= 3;
                if (excStr <= 99)
                    return rnd.Next(1, 7) <= 4;
                return rnd.Next(1, 7) <= 5;
            }
            if (str <= 20)
                return rnd.Next(1, 9) <= 7;
            if (str == 21)
                return rnd.Next(1, 11) <= 9;
            if (str <= 23)
                return rnd.Next(1, 13) <= 11;
            if (str == 24)
                return rnd.Next(1, 21) <= 19;
            return rnd.Next(1, 25) <= 23;
        }

        /// <summary>
        /// A locked door cannot be forced below 18/91. From there the chance grows: 18/91 to 18/99
        /// is 1 in 6, 18/00 is 2 in 6, 19 and 20 are 3 in 6, 21 and 22 are 4 in 6, 23 is 5 in 6, 24
        /// is 7 in 8, and 25 or more is 9 in 10.
        /// </summary>
        public bool OpenLockedDoor()
        {
            int str, excStr;
            str = GetCurrentStrength(out excStr);
            if (str < 18)    //they can't even force a locked door open, just wedge it open,
                //but this game has its own method for dealing with that.
                return false;
            if (str == 18)
            {
                if (excStr <= 90)
                    return false;
                if (excStr <= 99)
                    return rnd.Next(1, 7) <= 1;
                return rnd.Next(1, 7) <= 2;
            }
            if (str <= 20)
                return rnd.Next(1, 7) <= 3;
            if (str <= 22)
                return rnd.Next(1, 7) <= 4;
            if (str == 23)
                return rnd.Next(1, 7) <= 5;
            if (str == 24)
                return rnd.Next(1, 9) <= 7;
            return rnd.Next(1, 11) <= 9;
        }


        /// <summary>
        /// Reads base intelligence from stats[1], with no drain or magic applied. Below 9 gives 0.
        /// Above 18 the value is intelligence - 8, so 19 gives 11 and 25 gives 17.
        /// </summary>
        public int MinSpellsKnownPerSpellLevel
        {
            get
            {
                int intelligence = stats[1];
                if (intelligence < 9)
                    return 0;
                if (intelligence == 9)
                    return 4;
                if (intelligence <= 12)
                    return 5;
                if (intelligence <= 14)
                    return 6;
                if (intelligence <= 16)
                    return 7;
                if (intelligence == 17)
                    return 8;
                if (intelligence == 18)
                    return 9;
                return intelligence - 8;
            }
        }


    }
}
