using System;
using System.Collections.Generic;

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
        /// Reads a number from 0 to max, asking again after anything else.
        /// </summary>
        private int AskNumberUpTo(int max, string prompt)
        {
            for (; ; )
            {
                Console.Write(prompt);
                int choice;
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (choice < 0 || choice > max)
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
            int choice = AskNumberUpTo(usable.Count, "Your choice (0 for your bare hand)? ");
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
                defenderACBonus = AskNumberUpTo(wielded.Plus, "How much of its +" + wielded.Plus + " do you want to put toward your armor class (0-" + wielded.Plus + ")? ");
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
            int choice = AskNumberUpTo(shieldChoices.Count + weaponChoices.Count, "Your choice (0 for nothing)? ");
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
    }
}
