using System;
using System.Collections.Generic;
using System.IO;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// Starting a hero: the weapons in hand, the character sheet, the status line, the inventory,
    /// creation of a new hero and the save file that LoadFile reads back.
    /// </summary>
    public partial class MasterGame
    {
        /// <summary>
        /// True when some class usable this game can memorise at least one spell at its level, so
        /// a 1st level paladin or ranger is not a spell-user yet.
        /// </summary>
        public bool PlayerCharacterIsASpellUser
        {
            get
            {
                if (classes == null)
                    return false;
                foreach (CharClassInfo cci in classes)
                {
                    if (cci.abilitiesUsableThisGame && cci.GetSpellsMemorizable().Length > 0)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A weapon may be wielded when one of the active classes is allowed its kind in the
        /// weapon catalogue. A weapon whose kind is not in the catalogue is allowed.
        /// </summary>
        private bool CanWieldWeapon(Weapon w)
        {
            WeaponCatalogEntry wce = FindWeaponTypeByName(w.Name);
            if (wce == null)
                return true;
            foreach (CharClass cc in wce.classesAllowed)
            {
                if (ActiveClassesInclude(cc))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The two handed sword and the quarterstaff take both hands, leaving nothing for the off
        /// hand.
        /// </summary>
        private static bool TakesBothHands(Weapon w)
        {
            return w != null && (w.Name == "two handed sword" || w.Name == "quarterstaff");
        }

        /// <summary>
        /// The name of a shield as the hero sees it; the normal-sized shield has an empty name.
        /// </summary>
        private static string ShieldName(Shield s)
        {
            return (s.FullName.Length > 0 ? s.FullName + " " : "") + "shield";
        }

        /// <summary>
        /// Reads a number from min to max, asking again after anything else.
        /// </summary>
        private int AskChoice(int min, int max, string prompt)
        {
            List<int> allowed = new List<int>();
            for (int i = min; i <= max; i++)
                allowed.Add(i);
            return AskChoice(allowed, prompt);
        }

        /// <summary>
        /// Reads one of the numbers shown, asking again after anything else.
        /// </summary>
        private int AskChoice(ICollection<int> allowed, string prompt)
        {
            for (; ; )
            {
                Console.Write(prompt);
                int choice;
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (!allowed.Contains(choice))
                    Console.WriteLine("That's not a choice, " + name + " the innumerate!");
                else
                    return choice;
            }
        }

        public void ChooseWeaponToWieldInMainHand()
        {
            List<Weapon> usable = new List<Weapon>();
            foreach (Weapon w in weapons)
            {
                if (CanWieldWeapon(w))
                    usable.Add(w);
            }
            if (usable.Count == 0)
            {
                Console.WriteLine("You have no weapon you can wield, so you'll fight with your bare hand.");
                wielded = null;
                defenderACBonus = 0;
                return;
            }
            Console.WriteLine("Which weapon do you want to wield in your main hand?");
            for (int i = 0; i < usable.Count; i++)
            {
                Console.Write("[" + (i + 1) + "] " + usable[i].FullName);
                if (usable[i] == wielded)
                    Console.Write(" (in main hand)");
                else if (usable[i] == wieldedInOffHand)
                    Console.Write(" (in off hand)");
                Console.WriteLine();
            }
            int choice = AskChoice(0, usable.Count, "Your choice (0 for your bare hand)? ");
            // A new weapon in the main hand starts with none of its plus moved to defense.
            defenderACBonus = 0;
            if (choice == 0)
            {
                wielded = null;
                Console.WriteLine("You'll fight with your bare hand.");
                return;
            }
            wielded = usable[choice - 1];
            // A weapon moved over from the off hand leaves that hand empty.
            if (wieldedInOffHand == wielded)
                wieldedInOffHand = null;
            Console.WriteLine("You are now wielding your " + wielded.FullName + ".");
            if (TakesBothHands(wielded) && (wieldedInOffHand != null || shieldWorn != null))
            {
                Console.WriteLine("It takes both hands, so you put away what you had in your off hand.");
                wieldedInOffHand = null;
                shieldWorn = null;
            }
            // A defender may move any part of its plus from hitting to armor class.
            if (wielded.UnusualPower == Weapon.SpecialPower.Defender && wielded.Plus > 0)
            {
                defenderACBonus = AskChoice(0, wielded.Plus, "How much of its +" + wielded.Plus + " do you want to put toward your armor class (0-" + wielded.Plus + ")? ");
            }
        }

        public void ChooseWeaponOrShieldForOffHand()
        {
            if (TakesBothHands(wielded))
            {
                Console.WriteLine("Your " + wielded.FullName + " takes both hands, so your off hand stays on it.");
                wieldedInOffHand = null;
                shieldWorn = null;
                return;
            }
            List<Shield> shieldChoices = new List<Shield>();
            if (CanEquipShield)
                shieldChoices.AddRange(shields);
            // Only a dagger or a hand axe can be used as the second weapon.
            List<Weapon> weaponChoices = new List<Weapon>();
            foreach (Weapon w in weapons)
            {
                if (w != wielded && (w.Name == "dagger" || w.Name == "hand axe") && CanWieldWeapon(w))
                    weaponChoices.Add(w);
            }
            if (shieldChoices.Count + weaponChoices.Count == 0)
            {
                Console.WriteLine("You have nothing you can use in your off hand.");
                wieldedInOffHand = null;
                shieldWorn = null;
                return;
            }
            Console.WriteLine("What do you want to use in your off hand?");
            for (int i = 0; i < shieldChoices.Count; i++)
            {
                Console.Write("[" + (i + 1) + "] " + ShieldName(shieldChoices[i]));
                if (shieldChoices[i] == shieldWorn)
                    Console.Write(" (being worn)");
                Console.WriteLine();
            }
            for (int i = 0; i < weaponChoices.Count; i++)
            {
                Console.Write("[" + (shieldChoices.Count + i + 1) + "] " + weaponChoices[i].FullName);
                if (weaponChoices[i] == wieldedInOffHand)
                    Console.Write(" (in off hand)");
                Console.WriteLine();
            }
            int choice = AskChoice(0, shieldChoices.Count + weaponChoices.Count, "Your choice (0 for nothing)? ");
            wieldedInOffHand = null;
            shieldWorn = null;
            if (choice == 0)
            {
                Console.WriteLine("Your off hand is empty.");
            }
            else if (choice <= shieldChoices.Count)
            {
                shieldWorn = shieldChoices[choice - 1];
                Console.WriteLine("You are now wearing your " + ShieldName(shieldWorn) + ".");
            }
            else
            {
                wieldedInOffHand = weaponChoices[choice - shieldChoices.Count - 1];
                Console.WriteLine("You are now wielding your " + wieldedInOffHand.FullName + " in your off hand.");
            }
        }

        /// <summary>
        /// The character sheet. With pause true (before the dungeon) it waits for a key at the end
        /// so the sheet stays readable; from the room command it does not.
        /// </summary>
        public void DisplayChar(bool pause)
        {
            Console.WriteLine();
            Console.WriteLine(name + ", " + AlignmentName(alignment) + " " + races[(int)race].name + " " + GetLevelsAndClassesName());
            for (Abilities a = Abilities.Str; a <= Abilities.Com; a++)
                DisplayStatPostClassSelection(a);
            foreach (CharClassInfo cci in classes)
            {
                Console.Write(classCatalog[(int)cci.char_class].name + ": " + cci.XP + " experience points");
                if (!cci.retired && cci.earningXP)
                    Console.Write(" (" + classCatalog[(int)cci.char_class].XPRequiredForLevel(cci.level + 1) + " for the next level)");
                if (cci.fighterWeaponSpecialization != null && cci.fighterWeaponSpecialization.Length > 0)
                    Console.Write(", " + (cci.doubleSpecialized ? "double " : "") + "specialized in " + cci.fighterWeaponSpecialization);
                Console.WriteLine();
            }
            Console.WriteLine("Hit points: " + HP + " of " + MaxHP + "    Armor class: " + AC());
            Console.WriteLine("Armor: " + (armor != null ? armor.FullName : "none"));
            Console.WriteLine("Main hand: " + (wielded != null ? wielded.FullName : "bare hand"));
            if (wieldedInOffHand != null)
                Console.WriteLine("Off hand: " + wieldedInOffHand.FullName);
            else if (shieldWorn != null)
                Console.WriteLine("Off hand: " + ShieldName(shieldWorn));
            else
                Console.WriteLine("Off hand: nothing");
            Console.WriteLine("Gold: " + gold);
            if (pause)
            {
                Console.Write("--More--");
                Console.ReadKey();
                Console.WriteLine();
            }
        }

        public void StatusLine()
        {
            Console.WriteLine("[Room " + room + " of level " + dungeonLevel + ", " + HP + " of " + MaxHP + " hit points]");
        }

        public void ShowInven()
        {
            Console.WriteLine("Weapons:");
            Console.WriteLine(" Your bare hand (for " + (DieRollLowEnd(BareHandsDamageDice) + DmgBonus(null, null)) + "-" + (DieRollHighEnd(BareHandsDamageDice) + DmgBonus(null, null)) + ")");
            foreach (Weapon w in weapons)
            {
                Console.Write(" A " + w.FullName + " (for " + (DieRollLowEnd(w.DieTypeVsSmallOrMedium) + DmgBonus(w, null)) + "-" + (DieRollHighEnd(w.DieTypeVsSmallOrMedium) + DmgBonus(w, null)) + ")");
                if (w == wielded)
                    Console.Write(" (in main hand)");
                else if (w == wieldedInOffHand)
                    Console.Write(" (in off hand)");
                Console.WriteLine();
            }
            if (pseudoweapon != null)
                Console.WriteLine(" A " + pseudoweapon.FullName + " (for " + (DieRollLowEnd(pseudoweapon.DieTypeVsSmallOrMedium) + DmgBonus(pseudoweapon, null)) + "-" + (DieRollHighEnd(pseudoweapon.DieTypeVsSmallOrMedium) + DmgBonus(pseudoweapon, null)) + ")");
            if (armor != null)
                Console.WriteLine("Armor: " + armor.FullName + " (being worn)");
            foreach (Shield s in shields)
                Console.WriteLine("A " + ShieldName(s) + (s == shieldWorn ? " (being worn)" : ""));
            if (magicItems.Count > 0)
            {
                Console.WriteLine("Magic items:");
                foreach (GeneralMagicItem gmi in magicItems)
                    Console.WriteLine(" " + gmi.FullName + (gmi.whereWorn != MagicItemWearSlot.None ? " (being worn)" : ""));
            }
            foreach (KeyValuePair<WeaponPoison, int> p in poisons)
            {
                if (p.Value > 0)
                    Console.WriteLine(p.Value + " dose" + (p.Value == 1 ? "" : "s") + " of type " + FindWeaponPoisonEntryByType(p.Key).name + " poison");
            }
            if (goodberries > 0)
                Console.WriteLine(goodberries + " goodberr" + (goodberries == 1 ? "y" : "ies"));
        }

        /// <summary>
        /// A class takes a hero whose six abilities all meet its minimums.
        /// </summary>
        private bool MeetsClassRequirements(CharClass c)
        {
            for (Abilities abil = Abilities.Str; abil <= Abilities.Cha; abil++)
            {
                if (stats[(int)abil] < classCatalog[(int)c].req[(int)abil])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The classes and multi-class combinations open to a new hero of the current race and
        /// abilities. Thief-acrobat, bard and ex-ranger are reached only by special routes later,
        /// so they are never offered at creation. Each choice keeps one number whatever else is
        /// offered: a class its CharClass value, a multi-class combination NumCharClasses plus its
        /// place in the multi-class catalogue; the numbers shown may therefore have gaps.
        /// </summary>
        private SortedDictionary<int, CharClass[]> GetClassChoicesAtCreation()
        {
            SortedDictionary<int, CharClass[]> choices = new SortedDictionary<int, CharClass[]>();
            foreach (CharClass c in races[(int)race].classesAllowed)
            {
                if (c == CharClass.ThiefAcrobat || c == CharClass.Bard || c == CharClass.ExRanger)
                    continue;
                if (MeetsClassRequirements(c))
                    choices.Add((int)c, new CharClass[] { c });
            }
            for (int m = 0; m < multiClassCatalog.Length; m++)
            {
                MultiClassCatalogEntry mce = multiClassCatalog[m];
                if (Array.IndexOf(mce.allowedRaces, race) < 0)
                    continue;
                bool qualify = true;
                foreach (CharClass c in mce.classes)
                {
                    if (!MeetsClassRequirements(c))
                    {
                        qualify = false;
                        break;
                    }
                }
                if (qualify)
                    choices.Add((int)CharClass.NumCharClasses + m, mce.classes);
            }
            return choices;
        }

        /// <summary>
        /// A race takes a hero whose abilities, once adjusted for it, lie within its minimums and
        /// maximums and who can then take at least one class. The stats are left as rolled.
        /// </summary>
        private bool RaceIsOpenToRolledAbilities(CharRace r)
        {
            int[] rolled = (int[])stats.Clone();
            race = r;
            AdjustStatsForRace();
            bool open = true;
            for (Abilities abil = Abilities.Str; abil <= Abilities.Cha; abil++)
            {
                if (stats[(int)abil] < races[(int)r].minStats[(int)abil] || stats[(int)abil] > races[(int)r].maxStats[(int)abil])
                    open = false;
            }
            if (open && GetClassChoicesAtCreation().Count == 0)
                open = false;
            Array.Copy(rolled, stats, stats.Length);
            return open;
        }

        /// <summary>
        /// Four six-sided dice, the lowest dropped, for each of the six abilities; comeliness is
        /// 3d6 adjusted for charisma. An 18 strength gets a percentile roll, used only by warriors.
        /// </summary>
        private void RollAbilityScores()
        {
            for (Abilities abil = Abilities.Str; abil <= Abilities.Cha; abil++)
            {
                int total = 0;
                int lowest = 6;
                for (int i = 0; i < 4; i++)
                {
                    int roll = DieRoll(DieType.d6);
                    total += roll;
                    if (roll < lowest)
                        lowest = roll;
                }
                stats[(int)abil] = total - lowest;
                exceptionalStats[(int)abil] = 0;
            }
            stats[(int)Abilities.Com] = DieRoll(DieType.d6x3) + ComelinessAdjustmentForCharisma(stats[(int)Abilities.Cha]);
            exceptionalStats[(int)Abilities.Com] = 0;
            if (stats[(int)Abilities.Str] == 18)
                exceptionalStats[(int)Abilities.Str] = rnd.Next(1, 101);
        }

        /// <summary>
        /// Starting gold of the Player's Handbook, in gold pieces: the best roll of the hero's
        /// classes.
        /// </summary>
        private static int RollStartingGold(CharClass c)
        {
            switch (c)
            {
                case CharClass.Cleric:
                    return DieRoll(DieType.d6x3) * 10;
                case CharClass.Druid:
                    return DieRoll(DieType.d4x3) * 10;
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    return DieRoll(DieType.d4x2) * 10;
                case CharClass.Thief:
                case CharClass.Assassin:
                    return DieRoll(DieType.d6x2) * 10;
                case CharClass.Monk:
                    return DieRoll(DieType.d4x5);
                default:
                    // Fighters and the fighter sub-classes.
                    return DieRoll(DieType.d4x5) * 10;
            }
        }

        private static string SocialClassName(SocialClass sc)
        {
            string[] names = { "lower lower", "middle lower", "upper lower", "lower middle", "middle middle", "upper middle", "lower upper", "middle upper", "upper upper" };
            return names[(int)sc] + " class";
        }

        public void GenerateNewPlayerCharacter()
        {
            // Roll until some race and class will take the hero.
            List<CharRace> raceChoices = new List<CharRace>();
            do
            {
                RollAbilityScores();
                raceChoices.Clear();
                for (CharRace r = CharRace.Human; r < CharRace.NumCharRaces; r++)
                {
                    if (RaceIsOpenToRolledAbilities(r))
                        raceChoices.Add(r);
                }
            } while (raceChoices.Count == 0);

            Console.WriteLine();
            Console.WriteLine("Your abilities are:");
            DisplayStatsPreClassSelection();
            Console.WriteLine();
            // Races keep their catalogue numbers, so the numbers shown may have gaps.
            Console.WriteLine("You may be:");
            List<int> raceNumbers = new List<int>();
            foreach (CharRace r in raceChoices)
            {
                raceNumbers.Add((int)r + 1);
                Console.WriteLine("[" + ((int)r + 1) + "] " + races[(int)r].name);
            }
            race = (CharRace)(AskChoice(raceNumbers, "Your race? ") - 1);
            AdjustStatsForRace();
            // Exceptional strength belongs to an 18 strength only, whatever the race made of it.
            if (stats[(int)Abilities.Str] < 18)
                exceptionalStats[(int)Abilities.Str] = 0;
            else if (exceptionalStats[(int)Abilities.Str] == 0)
                exceptionalStats[(int)Abilities.Str] = rnd.Next(1, 101);
            if (race != CharRace.Human)
            {
                Console.WriteLine("As a " + races[(int)race].name + ", your abilities are now:");
                DisplayStatsPreClassSelection();
            }

            Console.WriteLine();
            SortedDictionary<int, CharClass[]> classChoices = GetClassChoicesAtCreation();
            Console.WriteLine("You may become:");
            foreach (KeyValuePair<int, CharClass[]> choice in classChoices)
            {
                Console.Write("[" + choice.Key + "] ");
                for (int j = 0; j < choice.Value.Length; j++)
                    Console.Write((j > 0 ? "/" : "") + classCatalog[(int)choice.Value[j]].name);
                Console.WriteLine();
            }
            CharClass[] chosen = classChoices[AskChoice(classChoices.Keys, "Your class? ")];

            bardToBe = false;
            classes = new CharClassInfo[chosen.Length];
            bool warrior = false;
            for (int i = 0; i < chosen.Length; i++)
            {
                classes[i] = new CharClassInfo(chosen[i], 1, 0, false, true, true, false);
                if (chosen[i] == CharClass.Fighter || chosen[i] == CharClass.Paladin || chosen[i] == CharClass.Ranger ||
                    chosen[i] == CharClass.Cavalier || chosen[i] == CharClass.Barbarian)
                    warrior = true;
            }
            if (!warrior)
                exceptionalStats[(int)Abilities.Str] = 0;

            // First-level hit dice: a single die is rolled as it stands in the catalogue; several
            // dice are rolled one at a time with the per-level die, one entry each, so that each
            // gets the constitution bonus.
            foreach (CharClassInfo cci in classes)
            {
                ClassCatalogEntry cce = classCatalog[(int)cci.char_class];
                int numDice = DieRollNumberOfDice(cce.hitDiceAtFirstLevel);
                if (numDice == 1)
                    cci.hitDieRolls.Add(DieRoll(cce.hitDiceAtFirstLevel));
                else
                {
                    for (int i = 0; i < numDice; i++)
                        cci.hitDieRolls.Add(DieRoll(cce.hitDieEachSubsequentLevel));
                }
            }

            foreach (CharClassInfo cci in classes)
            {
                ChooseWeaponSpecialization(cci);
                GetNewSpellsInSpellBook(cci);
            }

            Console.WriteLine();
            ChooseAlignment(true);
            DetermineSocialClass();
            Console.WriteLine("You were born into the " + SocialClassName(socialClass) + ".");

            int startingGold = 0;
            foreach (CharClassInfo cci in classes)
                startingGold = Math.Max(startingGold, RollStartingGold(cci.char_class));
            gold = startingGold;

            Console.WriteLine("You are " + name + ", a " + races[(int)race].name + " " + GetLevelsAndClassesName() + ",");
            Console.WriteLine("with " + MaxHP + " hit points and " + gold + " gold pieces to spend.");
            Console.WriteLine();
        }

        /// <summary>
        /// Writes the hero in exactly the order LoadFile reads it back, line for line.
        /// </summary>
        public void SaveFile()
        {
            Console.Write("What do you want to call your save file? ");
            string filename = Console.ReadLine();
            StreamWriter outFile;
            try
            {
                outFile = new StreamWriter(filename);
            }
            catch
            {
                Console.WriteLine("Could not create \"" + filename + "\"");
                return;
            }
            try
            {
                outFile.WriteLine(CURRENT_SAVE_FILE_SCHEMA);
                outFile.WriteLine(name);
                outFile.WriteLine((int)alignment);
                outFile.WriteLine(classes.Length);
                foreach (CharClassInfo cci in classes)
                {
                    if (!cci.Serialize(outFile))
                        throw new IOException();
                }
                outFile.WriteLine(bardToBe);
                outFile.WriteLine((int)race);
                outFile.WriteLine((int)socialClass);
                for (Abilities curStat = Abilities.Str; (int)curStat <= 6; curStat++)
                {
                    outFile.WriteLine(stats[(int)curStat]);
                    outFile.WriteLine(exceptionalStats[(int)curStat]);
                }
                outFile.WriteLine(diseases);
                outFile.WriteLine(mummyRottingDisease);
                // Gold goes out in units of 1/200 gold, as LoadFile reads it.
                outFile.WriteLine((long)Math.Round(gold * 200.0));
                outFile.WriteLine(armor != null);
                if (armor != null && !armor.Serialize(outFile))
                    throw new IOException();
                outFile.WriteLine(shields.Count);
                foreach (Shield s in shields)
                {
                    if (!s.Serialize(outFile))
                        throw new IOException();
                }
                outFile.WriteLine(weapons.Count);
                foreach (Weapon w in weapons)
                {
                    if (!w.Serialize(outFile))
                        throw new IOException();
                }
                outFile.WriteLine(magicItems.Count);
                foreach (GeneralMagicItem gmi in magicItems)
                {
                    if (!gmi.Serialize(outFile))
                        throw new IOException();
                }
                outFile.WriteLine(poisons.Count);
                foreach (KeyValuePair<WeaponPoison, int> p in poisons)
                {
                    outFile.WriteLine((int)p.Key);
                    outFile.WriteLine(p.Value);
                }
                outFile.Close();
            }
            catch
            {
                outFile.Close();
                Console.WriteLine("Could not write \"" + filename + "\"");
                return;
            }
            Console.WriteLine("Saved as \"" + filename + "\".");
        }
    }
}
