/*
 * Handles the character's thief-style skill checks, permanent stat gains, worn magic items and the
 * room-by-room dungeon crawl, all on the shared MasterGame state. FindOrRemoveTrap and PickLock
 * turn class level, race, Dexterity and armor name into a percent chance and roll 1–100 against
 * it. TumblingEvade only returns its chance, and TumblingFall returns the percent of fall damage
 * to take. dungeon drives the rest: it resets per-adventure fields, then for each room rolls for a
 * pit, contents and monsters, and runs a command loop that calls the other methods. dungeon treats
 * a false result from combat, OpenUnlockedCloset and similar calls as the player's death and
 * returns false itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Returns false without changing anything when the ability is already at the race's
        /// maximum. Otherwise it raises the stat by one and applies a side effect for Con, Cha or
        /// Int, then returns true.
        /// </summary>
        public bool PermanentlyIncreaseStatByOne(Abilities a)
        {
            // The cap is per race and per ability, looked up through the same enum index as the
            // stat itself.
            if (stats[(int)a] >= races[(int)race].maxStats[(int)a])
                return false;
            else
                stats[(int)a]++;
            if (a == Abilities.Con)
            {
                // This really should be handled in a Constitution-specific properties class, but this is good enough, I reckon.
                int hpAdj;
                // Maps the new Con to a minimum hit-die value: 19–20 gives 2, 21–22 gives 3, and
                // 23 or more gives 4.
                if (stats[(int)a] >= 23)
                    hpAdj = 4;
                else if (stats[(int)a] >= 21)
                    hpAdj = 3;
                else if (stats[(int)a] >= 19)
                    hpAdj = 2;
                else
                    hpAdj = 1;

                // With an hpAdj of 1 the pass is skipped, so stored rolls are only ever raised to
                // 2, 3 or 4.
                if (hpAdj > 1)
                {
                    // The floor is applied to the recorded hit-die rolls of every class the
                    // character has, not only the active one.
                    foreach (CharClassInfo cci in classes)
                    {
                        for (int l = 0; l < cci.hitDieRolls.Count; l++)
                        {   // We have to replace the entire entry by making this a reference variable like this.
                            int i = cci.hitDieRolls[l];
                            // Raises a low roll to the floor and leaves higher rolls alone. For
                            // example, with Con raised to 21, rolls of 1 and 2 become 3 and a roll
                            // of 5 stays 5.
                            if (i < hpAdj)
                                cci.hitDieRolls[l] = hpAdj;
                        }
                    }
                }
            }
            else if (a == Abilities.Cha)
            {
                // Add change in point adjustment to comeliness.
                int chaAdjOld = ComelinessAdjustmentForCharisma(stats[(int)a] - 1);
                // The adjustment is computed for both the old value (new minus one) and the new
                // value, so only the change between them is applied.
                int chaAdjNew = ComelinessAdjustmentForCharisma(stats[(int)a]);
                // Adds only the difference. Any adjustment already folded into stats[6] by earlier
                // gains stays in place instead of being applied twice.
                stats[6] += chaAdjNew - chaAdjOld;
            }
            else if (a == Abilities.Int)
            {
                // make sure all assassin and thief acrobat spellbooks and other newly-fixed issues are taken care of
                foreach (CharClassInfo cci in classes)
                    EnsureAllSpellBooksHaveTheMinimumNumberOfSpells(cci);
            }
            // True means the stat went up, even when the side effect above changed nothing.
            return true;
        }

        /// <summary>
        /// Makes one trap-finding attempt. It takes the best base chance over the character's
        /// thief-type classes, shifts it for race, Dexterity and armor, then rolls 1–100 against
        /// it. A character with no qualifying class fails without a roll.
        /// </summary>
        public bool FindOrRemoveTrap()
        {
            // Stays 0 unless some class below yields a positive score, which is how the no-skill
            // case is detected afterwards.
            int bestValue = 0; // Take the highest

            foreach (CharClassInfo cci in classes)
            {
                // Only these four classes contribute. Each one is scored separately and the
                // highest score wins.
                if (cci.char_class == CharClass.Thief ||
                    cci.char_class == CharClass.ThiefAcrobat ||
                    cci.char_class == CharClass.Assassin ||
                    cci.char_class == CharClass.Monk)
                {
                    // The level is adjusted per class before it is turned into a percentage.
                    int eqLevel = cci.level;
                    if (cci.char_class == CharClass.ThiefAcrobat)
                    {
                        // A thief-acrobat counts at most Dex − 10 levels. For example, level 8
                        // with Dex 15 counts as level 5.
                        int max = stats[(int)Abilities.Dex] - 10;
                        if (eqLevel > max)
                            eqLevel = max;
                    }
                    else if (cci.char_class == CharClass.Assassin)
                    {
                        // An assassin counts two levels lower, and one whose adjusted level is
                        // below 1 is skipped entirely.
                        eqLevel -= 2;
                        if (eqLevel < 1)
                            continue;
                    }
                    int score = 99; // default for 17+
                    // Levels below 17 use 5 per level plus 15: level 1 gives 20, level 10 gives 65
                    // and level 16 gives 95.
                    if (eqLevel < 17)
                        score = 5 * eqLevel + 15;
                    if (bestValue < score)
                        bestValue = score;
                }
            }
            // No qualifying class, or only scores of zero or less, means the attempt fails
            // outright.
            if (bestValue == 0)
                return false;
            int shift;
            // Racial bonuses: halflings and half-orcs get +5, gnomes +10, dwarves +15, and every
            // other race gets nothing.
            switch (race)
            {
                case CharRace.Halfling:
                case CharRace.HalfOrc:
                    shift = 5;
                    break;
                case CharRace.Gnome:
                    shift = 10;
                    break;
                case CharRace.Dwarf:
                    shift = 15;
                    break;
                default:
                    shift = 0;
                    break;
            }
            bestValue += shift;
            // A low Dexterity penalizes the attempt: 10 or less costs 10 points, and exactly 11
            // costs 5.
            if (stats[(int)Abilities.Dex] <= 10)
                bestValue -= 10;
            else if (stats[(int)Abilities.Dex] == 11)
                bestValue -= 5;
            // play balancing
            int adjustment = 0;
            if (armor != null)
            {
                // Armor is matched by its exact Name string. Any name not listed leaves the
                // adjustment at 0, which keeps the Dexterity bonus available.
                switch (armor.Name)
                {
                    case "studded leather":
                        adjustment = 10;
                        break;
                    case "elfin chain mail":
                        adjustment = 5;
                        break;
                    case "ring mail":
                    case "chain mail":
                        adjustment = -15;
                        break;
                    case "scale mail":
                    case "splint mail":
                        adjustment = -20;
                        break;
                    case "bronze plate mail":
                    case "plate mail":
                        adjustment = -40;
                        break;
                    case "field plate":
                    case "full plate":
                        adjustment = -80;
                        break;
                    default:
                        // no adjustment
                        break;
                }
            }
            // Any armor adjustment is subtracted as a penalty of its size. With no adjustment the
            // Dex bonus is added instead: 5 per point above 17, so Dex 19
            // adds 10.
            if (adjustment != 0)
                bestValue -= Math.Abs(adjustment);
            else if (stats[(int)Abilities.Dex] > 17)
                bestValue += (stats[(int)Abilities.Dex] - 17) * 5;

            // Do die roll:
            int rnd1 = rnd.Next(1, 101);
            // rnd.Next(1, 101) gives 1 to 100 inclusive. A level 5 human thief with Dex 18 and no
            // listed armor has 40 + 5 = 45 and succeeds on rolls of 45 or less. Totals of 100 or
            // more always succeed.
            return rnd1 <= bestValue;
        }

        /// <summary>
        /// Makes one lock-picking attempt. It scores the best thief-type class from a level table,
        /// then adjusts for race, Dexterity and armor and rolls 1–100 against the result. It fails
        /// without a roll when no class qualifies.
        /// </summary>
        public bool PickLock()
        {
            int bestValue = 0; // Take the highest

            foreach (CharClassInfo cci in classes)
            {
                if (cci.char_class == CharClass.Thief ||
                    cci.char_class == CharClass.ThiefAcrobat ||
                    cci.char_class == CharClass.Assassin ||
                    cci.char_class == CharClass.Monk)
                {
                    // Uses the same level adjustments as FindOrRemoveTrap: thief-acrobats are
                    // capped at Dex − 10, and assassins drop two levels and are skipped below
                    // level 1.
                    int eqLevel = cci.level;
                    if (cci.char_class == CharClass.ThiefAcrobat)
                    {
                        int max = stats[(int)Abilities.Dex] - 10;
                        if (eqLevel > max)
                            eqLevel = max;
                    }
                    else if (cci.char_class == CharClass.Assassin)
                    {
                        eqLevel -= 2;
                        if (eqLevel < 1)
                            continue;
                    }
                    int score = 99; // default for 17+
                    // The table rises 4 per level up to level 4 (25 to 37), then 5 per level from
                    // 42 at level 5 to 97 at level 16. Levels without a case keep the 99 set
                    // above.
                    switch (eqLevel)
                    {
                        case 1: score = 25; break;
                        case 2: score = 29; break;
                        case 3: score = 33; break;
                        case 4: score = 37; break;
                        case 5: score = 42; break;
                        case 6: score = 47; break;
                        case 7: score = 52; break;
                        case 8: score = 57; break;
                        case 9: score = 62; break;
                        case 10: score = 67; break;
                        case 11: score = 72; break;
                        case 12: score = 77; break;
                        case 13: score = 82; break;
                        case 14: score = 87; break;
                        case 15: score = 92; break;
                        case 16: score = 97; break;
                            // default is set at 99 above already
                    }
                    if (bestValue < score)
                        bestValue = score;
                }
            }
            // Returns false when no class scored, so characters without thief skills never roll.
            if (bestValue == 0)
                return false;

            // Racial modifiers here differ from trap finding: dwarves get +10, elves −5, and
            // gnomes, halflings and half-orcs +5.
            switch (race)
            {
                case CharRace.Dwarf:
                    bestValue += 10;
                    break;
                case CharRace.Elf:
                    bestValue -= 5;
                    break;
                case CharRace.Gnome:
                case CharRace.Halfling:
                case CharRace.HalfOrc:
                    bestValue += 5;
                    break;
                default:
                    // no change for half-elf
                    break;
            }
            // The Dexterity penalty thresholds are one point lower than for traps: 9 or less costs
            // 10, and exactly 10 costs 5.
            if (stats[(int)Abilities.Dex] <= 9)
                bestValue -= 10;
            else if (stats[(int)Abilities.Dex] == 10)
                bestValue -= 5;
            // play balancing
            int adjustment = 0;
            if (armor != null)
            {
                // The armor adjustments are the same as in FindOrRemoveTrap, matched by exact
                // armor name.
                switch (armor.Name)
                {
                    case "studded leather":
                        adjustment = 10;
                        break;
                    case "elfin chain mail":
                        adjustment = 5;
                        break;
                    case "ring mail":
                    case "chain mail":
                        adjustment = -15;
                        break;
                    case "scale mail":
                    case "splint mail":
                        adjustment = -20;
                        break;
                    case "bronze plate mail":
                    case "plate mail":
                        adjustment = -40;
                        break;
                    case "field plate":
                    case "full plate":
                        adjustment = -80;
                        break;
                    default:
                        // no adjustment
                        break;
                }
            }
            // Any armor adjustment is subtracted as a penalty of its size. Otherwise Dex above 15
            // adds 5 per point, so Dex 17 adds 10.
            if (adjustment != 0)
                bestValue -= Math.Abs(adjustment);
            else if (stats[(int)Abilities.Dex] > 15)
                bestValue += (stats[(int)Abilities.Dex] - 15) * 5;

            // Do die roll:
            int rnd1 = rnd.Next(1, 101);
            // Example: a level 7 assassin counts as level 5 (42). A dwarf adds 10 to make 52, and
            // with Dex 16 and no listed armor 5 more gives 57, so the lock opens on a roll of 57
            // or less.
            return rnd1 <= bestValue;
        }

        /// <summary>
        /// Returns the thief-acrobat's percent chance to evade by tumbling, without rolling. Below
        /// level 6 it returns 0 at once. Otherwise the level table is adjusted for race, armor and
        /// Dexterity, and the result can go negative under heavy armor.
        /// </summary>
        public int TumblingEvade()
        {
            // Only the thief-acrobat level counts, so characters without that class fall into the
            // 0–5 cases and get 0.
            int aEL = GetHighestActiveLevelAs(CharClass.ThiefAcrobat);
            int chanceOfSuccess = 60; // levels 19 or higher
            switch (aEL)
            {
                // Levels 0 through 5 return before any race, armor or Dexterity adjustment.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return 0;

                // The chance climbs 5 per level from 10 at level 6 to 50 at level 14, then 2 per
                // level to 58 at level 18. Level 19 and up keeps 60.
                case 6: chanceOfSuccess = 10; break;
                case 7: chanceOfSuccess = 15; break;
                case 8: chanceOfSuccess = 20; break;
                case 9: chanceOfSuccess = 25; break;
                case 10: chanceOfSuccess = 30; break;
                case 11: chanceOfSuccess = 35; break;
                case 12: chanceOfSuccess = 40; break;
                case 13: chanceOfSuccess = 45; break;
                case 14: chanceOfSuccess = 50; break;
                case 15: chanceOfSuccess = 52; break;
                case 16: chanceOfSuccess = 54; break;
                case 17: chanceOfSuccess = 56; break;
                case 18: chanceOfSuccess = 58; break;
                    // default: no change
            }

            // Dwarves, gnomes and elves get +5, halflings +10, and every other race gets nothing.
            switch (race)
            {
                case CharRace.Dwarf:
                case CharRace.Gnome:
                case CharRace.Elf:
                    chanceOfSuccess += 5;
                    break;
                case CharRace.Halfling:
                    chanceOfSuccess += 10;
                    break;
                default:
                    // no adjustment
                    break;
            }

            // play balancing
            int adjustment = 0;
            if (armor != null)
            {
                // The penalties are steeper than for the lock and trap skills: ring or chain mail
                // costs 30, scale or splint 60, and every plate type 70.
                switch (armor.Name)
                {
                    case "studded leather":
                        adjustment = 10;
                        break;
                    case "elfin chain mail":
                        adjustment = 5;
                        break;
                    case "ring mail":
                    case "chain mail":
                        adjustment = -30;
                        break;
                    case "scale mail":
                    case "splint mail":
                        adjustment = -60;
                        break;
                    case "bronze plate mail":
                    case "plate mail":
                    case "field plate":
                    case "full plate":
                        adjustment = -70;
                        break;
                    default:
                        // no adjustment
                        break;
                }
            }
            // Any armor adjustment is subtracted as a penalty of its size. Otherwise the Dex bonus
            // applies: 16 gives +2, 17 gives +3, 18 gives +5, 19 or more gives +8.
            if (adjustment != 0)
                chanceOfSuccess -= Math.Abs(adjustment);
            else
            {
                if (stats[(int)Abilities.Dex] >= 19)
                    chanceOfSuccess += 8;
                else if (stats[(int)Abilities.Dex] == 18)
                    chanceOfSuccess += 5;
                else if (stats[(int)Abilities.Dex] == 17)
                    chanceOfSuccess += 3;
                else if (stats[(int)Abilities.Dex] == 16)
                    chanceOfSuccess += 2;
            }
            // The no-armor bonus stacks with the Dexterity bonus. A level 10 halfling with Dex 18
            // and no armor gets 30 + 10 + 5 + 4 = 49.
            if (armor == null)
                chanceOfSuccess += 4; // play balance

            // The value can fall below zero, for example −60 for a level 6 human in full plate (10
            // − 70).
            return chanceOfSuccess;
        }

        /// <summary>
        /// Returns the percentage of fall damage to apply: 100 for full damage, 0 for none, or 100
        /// minus the success chance after a failed roll. The thief-acrobat level sets a safe
        /// distance and a chance, and armor and Dexterity shift the distance before the distance
        /// passed in is compared with it.
        /// </summary>
        public int TumblingFall(int distance)
        {
            int aEL = GetHighestActiveLevelAs(CharClass.ThiefAcrobat);
            if (aEL >= 6)
            {
                int chanceOfSuccess = 0;
                int adjustment;

                // Play balancing rule for tumbling falls:  Heavier armor = more
                // difficulty tumbling off damage!
                if (armor == null)
                    adjustment = -5;
                else
                {
                    switch (armor.Name)
                    {
                        case "studded leather":
                            adjustment = 5;
                            break;
                        case "ring mail":
                        case "chain mail":
                            adjustment = 10;
                            break;
                        case "scale mail":
                        case "splint mail":
                            adjustment = 30;
                            break;
                        case "bronze plate mail":
                        case "plate mail":
                            adjustment = 50;
                            break;
                        case "field plate":
                        case "full plate":
                            adjustment = 70;
                            break;
                        default:
                            // no adjustment
                            adjustment = 0;
                            break;
                    }
                }
                // Negates the adjustment into a distance bonus. Studded leather gives −5 feet,
                // plate mail −50, and no armor +5.
                int ac = -adjustment;
                // The Dexterity bonus applies only with no armor, elfin chain mail or unlisted
                // armor: 19 or more adds 10 feet and 18 adds 5.
                if (adjustment <= 0)
                {
                    if (stats[(int)Abilities.Dex] >= 19)
                        ac += 10;
                    else if (stats[(int)Abilities.Dex] == 18)
                        ac += 5;
                }

                int safeDistance;
                // fall safe up to distance shown in this switch:
                switch (aEL)
                {
                    // Levels 6–14 step through a 25/50/75 chance at each 10-foot band from 10 to
                    // 30 feet.
                    case 6: safeDistance = 10; chanceOfSuccess = 25; break;
                    case 7: safeDistance = 10; chanceOfSuccess = 50; break;
                    case 8: safeDistance = 10; chanceOfSuccess = 75; break;

                    case 9: safeDistance = 20; chanceOfSuccess = 25; break;
                    case 10: safeDistance = 20; chanceOfSuccess = 50; break;
                    case 11: safeDistance = 20; chanceOfSuccess = 75; break;

                    case 12: safeDistance = 30; chanceOfSuccess = 25; break;
                    case 13: safeDistance = 30; chanceOfSuccess = 50; break;
                    case 14: safeDistance = 30; chanceOfSuccess = 75; break;

                    default:
                        // Covers levels 15 and up, since aEL is at least 6 here. Level 15 gives
                        // 16/4*10 = 40 feet and (0+1)*20 = 20%, level 18 gives 40 feet and 80%,
                        // and level 19 gives 50 feet and 20%.
                        safeDistance = (aEL + 1) / 4 * 10;
                        chanceOfSuccess = ((aEL + 1) % 4 + 1) * 20;
                        break;
                }
                // Example: a level 9 acrobat with no armor and Dex 18 has 20 + 5 + 5 = 30 feet.
                safeDistance += ac; // play balancing

                // Elves and half-elves get +5 to the chance and half-orcs +10. The distance is not
                // changed.
                switch (race)
                {
                    case CharRace.Elf:
                    case CharRace.HalfElf:
                        chanceOfSuccess += 5;
                        break;
                    case CharRace.HalfOrc:
                        chanceOfSuccess += 10;
                        break;
                    default:
                        // no adjustment
                        break;
                }

                // With a safe distance of 30, a 35-foot fall returns 100, a 20-foot fall returns
                // 0, and a 25-foot fall goes to the die roll. Only the top 10 feet of the safe
                // distance is left to chance.
                if (distance > safeDistance)
                    return 100; // cannot fall safely
                else if (distance <= safeDistance - 10)
                    return 0; // safe -- no damage
                else
                {
                    // OK, result is within the control of die rolls.
                    int rndTest = rnd.Next(1, 101);
                    // On a failed roll with a 25% chance, the caller applies 75% of the damage.
                    if (rndTest <= chanceOfSuccess)
                        return 0; // no damage taken -- safe
                    else
                        return 100 - chanceOfSuccess;
                }
            }
            else
                return 100; // below level 6, you can't do anything about falling
        }

        /// <summary>
        /// Opens a closet that is already accessible. It returns the combat result when a skeleton
        /// is inside and true after treasure otherwise.
        /// </summary>
        public bool OpenUnlockedCloset()
        {
            // Clears the closet from the room first, so whatever happens next the closet cannot be
            // opened again.
            roomCode = RoomContents.Nothing;
            Console.WriteLine("The door creeeeeks open, and inside you find:");
            // rnd.Next(1, 6) gives 1 to 5, so a skeleton appears 1 time in 5.
            int rndTest = rnd.Next(1, 6);
            if (rndTest == 1)
            {
                // skeleton monster on closets!
                Monster monster = new Monster(FindMonsterTypeByName("skeleton"), false);
                monsters.Add(monster);
                // The skeleton is added to the room's monster list so that combat fights it. The
                // caller treats a false result as the player's death.
                return combat();
            }
            else
            {
                GetTreasure();
                return true;
            }
        }

        /// <summary>
        /// Lets the player put on one non-armor magic item through console menus. It first offers
        /// unworn items that have wear slots and fit an active class, then the slots that are still
        /// free, and records the choice in the item's whereWorn.
        /// </summary>
        public void PutOnAMagicItem()
        {
            // first make list of available magic items/slots/numbers
            List<GeneralMagicItem> availableMagicItems = new List<GeneralMagicItem>();
            foreach (GeneralMagicItem mi in magicItems)
            {
                // An item qualifies only if it has at least one wear slot, is not worn now, and
                // lists a class the character has active. The break stops it being added once per
                // matching class.
                if (mi.WearSlots.Count > 0 && mi.whereWorn == MagicItemWearSlot.None)
                {
                    foreach (CharClass cc in mi.classesAllowed)
                    {
                        if (ActiveClassesInclude(cc))
                        {
                            availableMagicItems.Add(mi);
                            break;
                        }
                    }
                }
            }
            // Returns before any prompt when nothing can be put on.
            if (availableMagicItems.Count == 0)
            {
                Console.WriteLine("You don't have any magic items that you can put on!");
                return;
            }
            Console.WriteLine("Which magic item would you like to put on?");
            // Menu numbers start at 1, and choice − 1 indexes availableMagicItems below.
            for (int i = 0; i < availableMagicItems.Count; i++)
                Console.WriteLine("[" + (i + 1) + "] " + availableMagicItems[i].Name);
            List<MagicItemWearSlot> wearSlots = null;
            int choice = -1;
            do
            {
                Console.Write("Your choice (0 for none)? ");
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else
                {
                    if (choice == 0)
                        break;
                    else if (choice < 0 || choice > availableMagicItems.Count)
                        Console.WriteLine("That's not a choice, " + name + " the doo-doo head!");
                    else
                    {
                        // Copies the item's slot list so that removing occupied slots does not
                        // change the item itself.
                        wearSlots = new List<MagicItemWearSlot>(availableMagicItems[choice - 1].WearSlots);
                        foreach (GeneralMagicItem mi in magicItems)
                            wearSlots.Remove(mi.whereWorn); // remove used slots from choices
                        // When every slot is taken, the message depends on whether the item is a
                        // ring, and the player picks again.
                        if (wearSlots.Count <= 0)
                        {
                            if (availableMagicItems[choice - 1].WearSlots.Contains(MagicItemWearSlot.MainHandRing))
                                Console.WriteLine("You're already wearing a ring on each hand.");
                            else
                                Console.WriteLine("You're already wearing the same kind of item.");
                            // Resetting to −1 keeps the do-while running for another pick.
                            choice = -1;
                        }
                    }
                }
            } while (choice < 0 || choice > availableMagicItems.Count);
            // Skips everything when the player answered 0.
            if (choice > 0 && choice <= availableMagicItems.Count)
            {
                MagicItemWearSlot mws;
                // A single free slot is used without asking, and otherwise the player chooses from
                // a second menu.
                if (wearSlots.Count == 1)
                    mws = wearSlots[0];
                else
                {
                    Console.WriteLine("Where do you want to wear it?");
                    for (int i = 0; i < wearSlots.Count; i++)
                        Console.WriteLine("[" + (i + 1) + "] " + wearSlots[i].ToString());
                    int choice2 = -1;
                    do
                    {
                        Console.Write("Your choice (0 for none)? ");
                        if (!int.TryParse(Console.ReadLine(), out choice2))
                            Console.WriteLine("That's not right!  That's not even wrong!");
                        else
                        {
                            if (choice2 == 0)
                                break;
                            else if (choice2 < 0 || choice2 > wearSlots.Count)
                                Console.WriteLine("That's not a choice, " + name + " the doo-doo head!");
                        }
                    } while (choice2 < 0 || choice2 > wearSlots.Count);
                    // Answering 0 here abandons the whole action, leaving the item unworn.
                    if (choice2 == 0)
                        return;
                    mws = wearSlots[choice2 - 1];
                }
                Console.WriteLine("You are now wearing your " + availableMagicItems[choice - 1].Name + ".");
                // Setting whereWorn is the only record of wearing the item. It takes the slot out
                // of later choices and lists the item in TakeOffAMagicItem.
                availableMagicItems[choice - 1].whereWorn = mws;
            }
        }

        /// <summary>
        /// Lists every magic item with a wear slot set and clears the slot of the one the player
        /// picks, with 0 cancelling.
        /// </summary>
        public void TakeOffAMagicItem()
        {
            // first make list of available magic items/slots/numbers
            List<GeneralMagicItem> usedMagicItems = new List<GeneralMagicItem>();
            // An item counts as worn only when whereWorn is not None.
            foreach (GeneralMagicItem mi in magicItems)
                if (mi.whereWorn != MagicItemWearSlot.None)
                    usedMagicItems.Add(mi);
            if (usedMagicItems.Count == 0)
            {
                Console.WriteLine("You aren't wearing any non-armor magic items!");
                return;
            }
            Console.WriteLine("Which magic item would you like to take off?");
            for (int i = 0; i < usedMagicItems.Count; i++)
                Console.WriteLine("[" + (i + 1) + "] " + usedMagicItems[i].Name);
            int choice = -1;
            do
            {
                Console.Write("Your choice (0 for none)? ");
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else
                {
                    if (choice == 0)
                        break;
                    else if (choice < 0 || choice > usedMagicItems.Count)
                        Console.WriteLine("That's not a choice, " + name + " the doo-doo head!");
                }
            } while (choice < 0 || choice > usedMagicItems.Count);
            if (choice > 0 && choice <= usedMagicItems.Count)
            {
                Console.WriteLine("You are no longer wearing your " + usedMagicItems[choice - 1].Name + ".");
                // Clearing the slot makes the item eligible for PutOnAMagicItem again.
                usedMagicItems[choice - 1].whereWorn = MagicItemWearSlot.None;
            }
        }

        /// <summary>
        /// Runs one trip into the dungeon. It returns false as soon as the player dies, and true
        /// once retreating from room 1 drops room to 0. Each new room may hold a pit, a chest, a
        /// closet or a secret door and monsters. Revisited rooms only risk a wandering monster.
        /// </summary>
        public bool dungeon()
        {
            Console.WriteLine("   The nocturnal lights of the local town are a thing behind you now.  The");
            Console.WriteLine("forbidding, long-abandoned cavern gapes open before you, a mouth ready to");
            Console.WriteLine("swallow you whole.  Undaunted thanks to your long adolescence of rigorous");
            Console.WriteLine("training, you light a torch and march down the ragged stone steps.");
            Console.WriteLine();
            Console.WriteLine("At the bottom of the steps, you see several branching corridors, each one");
            Console.WriteLine("with a sign above it reading \"DUNGEON LEVEL\" followed by a number.");
            Console.Write("Which dungeon level do you want to enter (1-30) ? : ");
            int finalRoomBeingVisited = 0;
            // Loops until a level from 1 to 30 is typed, with a different message for zero,
            // negative, too deep or non-numeric input.
            for (; ; )
            {
                if (int.TryParse(Console.ReadLine(), out finalRoomBeingVisited))
                {
                    if (finalRoomBeingVisited == 0)
                        Console.Write("That would be outdoors.  Try again: ");
                    else if (finalRoomBeingVisited < 0)
                        Console.Write("That would be in mid-air.  Try again: ");
                    else if (finalRoomBeingVisited > 30)
                        Console.Write("Sorry, the dungeon doesn't go down that far.  Try again: ");
                    else
                        break;
                }
                else
                    Console.Write("No no, you have to type a NUMBER.  An INTEGER.  Try again: ");
            }
            dungeonLevel = finalRoomBeingVisited;
            room = 1;
            // Per-adventure state is reset before the first room, so flags, goodberries and
            // pseudoweapons do not carry over from an earlier trip.
            castShoutThisAdventure = false;
            employedResurrectionOrDestruction = false;
            int maxRoomSeen = 0;
            // Records the gold held on entry for code outside this method.
            goldAtStartOfDungeon = gold;
            goodberries = 0;
            goodberriesEaten = 0;
            pseudoweapon = null;
            pseudoweaponRoundsRemaining = 0;
            // The trip continues while room is positive. Retreating out of room 1 makes it 0 and
            // ends the loop.
            while (room > 0)
            {
                // Monsters and contents are cleared on every pass. A revisited room therefore
                // shows no chest, closet or secret door, because only new rooms set roomCode.
                monsters.Clear();
                roomCode = RoomContents.Nothing;
                Console.WriteLine();
                Console.Write("   You ");
                // A room at or below the deepest one reached has been seen before.
                if (room <= maxRoomSeen)
                    Console.Write("return to");
                else
                    Console.Write("enter");
                Console.Write(" room number " + room + ".");
                if (room == 1)
                {
                    Console.WriteLine("  A sign on one wall reads:");
                    Console.WriteLine();
                    Console.Write("\"Hello, " + name + ", welcome to level " + dungeonLevel + " of the dungeons of dragons!\"");
                }
                Console.WriteLine();
                if (room <= maxRoomSeen)
                {
                    // A revisited room has a 1 in 3 chance of a wandering monster and nothing
                    // else.
                    int rndTest = rnd.Next(1, 4);
                    if (rndTest == 1)
                    {
                        Monster monster = GenerateWanderingMonster();
                        monsters.Add(monster);
                    }
                }
                else
                {
                    // Marks the room as seen before anything else, so coming back to it counts as
                    // a return.
                    maxRoomSeen = room;
                    // A new room holds a pit trap 1 time in 20.
                    int rndTest = rnd.Next(1, 21);
                    if (rndTest == 1)
                    {
                        // room is advanced before the pit is resolved, so every outcome below
                        // moves on to the next room unless the fall kills the player.
                        room++;
                        // Characters without a thief-type class fail this check without a roll and
                        // always meet the pit.
                        if (FindOrRemoveTrap())
                        {
                            Console.WriteLine("Your brilliant thief abilities alert you to the fact that this room");
                            Console.WriteLine("has a pit trap in the floor.  You stop short just before you'd have");
                            Console.WriteLine("fallen in, tiptoe around it, and proceed on to the next room.");
                            continue;
                        }
                        else
                        {
                            Console.WriteLine("OH NO, A PIT!");
                            if (IsFloating)
                            {
                                Console.WriteLine("You float over it and proceed on to the next room.");
                            }
                            else
                            {
                                // Plays a falling tone from 1400 Hz down to 1100 Hz in 10 Hz steps
                                // of 3 ms each, then continues from 1090 down to 500 Hz after the
                                // scream.
                                int f = 1400;
                                while (f >= 1100)
                                {
                                    Console.Beep(f, 3);
                                    f -= 10;
                                }
                                Console.WriteLine("AAAAAAAAAAAH!");
                                f = 1090;
                                while (f >= 500)
                                {
                                    Console.Beep(f, 3);
                                    f -= 10;
                                }
                                bool protectionFromMechanicalTraps = false;
                                // Protection counts only while no anti-magic field is active, and
                                // it is found by exact lasting-effect name.
                                if (!antiMagicFieldActive)
                                {
                                    foreach (LastingEffect le in lastingEffects)
                                    {
                                        if (le.name == "scroll of protection -- traps, mechanical" || le.name == "scroll of protection -- traps, any")
                                        {
                                            protectionFromMechanicalTraps = true;
                                            break;
                                        }
                                    }
                                }
                                if (protectionFromMechanicalTraps)
                                    Console.WriteLine("Good thing you're protected from traps right now!");
                                else
                                {
                                    // A true answer skips the damage checks and the later pause,
                                    // showing the status line before moving on.
                                    if (AskFeather())
                                    {
                                        Console.WriteLine("Plink.");
                                        StatusLine();
                                        Thread.Sleep(1500);
                                        continue;
                                    }
                                    // Monks of level 4 or higher take no pit damage at all,
                                    // whatever their other classes.
                                    if (GetHighestActiveLevelAs(CharClass.Monk) >= 4)
                                    {
                                        Console.WriteLine("Good thing 4th or higher level monks can fall up to 20 feet safely");
                                        Console.WriteLine("if they're within one foot of a wall.");
                                    }
                                    else
                                    {
                                        // The pit is treated as a 10-foot fall. Without
                                        // thief-acrobat level 6 this returns 100.
                                        int damagePct = TumblingFall(10);
                                        if (damagePct == 0)
                                            Console.WriteLine("Good thing thief-acrobats can tumble and take no damage from a fall.");
                                        else
                                        {
                                            Console.WriteLine("WHAM!!");
                                            // Integer scaling of a d6. For example, a roll of 5 at
                                            // 75% gives 375 / 100 = 3 damage, and at 100% the full
                                            // roll applies.
                                            int damage = DieRoll(DieType.d6) * damagePct / 100;
                                            if (!PlayerTakeDamage(damage, 1, DamageType.Normal, false))
                                                return false;
                                        }
                                    }
                                }
                                Thread.Sleep(1500);
                            }
                        }
                        continue; // next room
                    }
                    // Chest, closet and secret door are 1 in 5 each. Otherwise the room is bare.
                    switch (rnd.Next(1, 6))
                    {
                        case 1:
                            roomCode = RoomContents.Chest;
                            break;
                        case 2:
                            roomCode = RoomContents.Closet;
                            break;
                        case 3:
                            roomCode = RoomContents.SecretDoor;
                            break;
                        default:
                            roomCode = RoomContents.Nothing;
                            break;
                    }
                    // Monsters are generated for 2 new rooms in 3, whatever the contents roll
                    // gave.
                    if (rnd.Next(1, 4) > 1)
                        GenerateMonstersForRoom();
                }
                // Remembers the room so that movement during combat can be detected and the
                // command loop knows when the player has left.
                int currentRoom = room;
                // A mimic in first place poses as the chest and is not fought until the chest is
                // opened.
                if (monsters.Count == 0 || monsters[0].Category == MonsterCategory.Mimic)
                    Console.WriteLine("Hmmm ... nobody else in the room.");
                else
                {
                    Console.Write("Oh no!  ");
                    if (!combat())
                        return false;
                    // When combat moved the player, the next pass handles the new room and skips
                    // this room's description, commands and end-of-room tick.
                    if (room != currentRoom) // moved to another room during combat
                        continue;
                }
                // A mimic is described as a treasure chest even if the contents roll gave
                // something else.
                if (roomCode == RoomContents.Chest || (monsters.Count > 0 && monsters[0].Category == MonsterCategory.Mimic))
                    Console.WriteLine("There is a treasure chest in one corner of the room.");
                else if (roomCode == RoomContents.Closet)
                    Console.WriteLine("There is a closet on one wall of the room.");
                else
                    Console.WriteLine("The room is empty, with bare dusty grey stone walls.");
                char command;
                do
                {
                    Console.Write("Command (? for options): ");
                    string s = Console.ReadLine();
                    if (s.Length > 0)
                    {
                        // Only the first character counts, and ASCII lowercase is shifted up by
                        // 32, so "apple" becomes 'A'.
                        command = s[0];
                        if (command >= 'a' && command <= 'z')
                            command = (char)(command - 32);
                    }
                    else
                        command = '\0';
                    switch (command)
                    {
                        case '\0':
                        case '?':
                            Console.WriteLine("Non-combat options:");
                            Console.WriteLine("a -- Advance to the next room");
                            Console.WriteLine("c -- open Chest");
                            Console.WriteLine("e -- Eat a goodberry");
                            // The poison option is listed only while a weapon is wielded.
                            if (wielded != null)
                                Console.WriteLine("g -- Grease up your wielded weapon with poison");
                            Console.WriteLine("i -- take Inventory of your weapons and power treasures");
                            Console.WriteLine("m -- cast a spell that can be used when not in coMbat");
                            Console.WriteLine("o -- Open a closet door");
                            Console.WriteLine("p -- Put on a magic item");
                            Console.WriteLine("r -- Retreat back outward by one room");
                            Console.WriteLine("s -- Search for secret doors");
                            Console.WriteLine("t -- Take off a magic item");
                            Console.WriteLine("u -- Use a class ability that isn't a spell");
                            Console.WriteLine("v -- Use a magic item that has a non-passive ability");
                            Console.WriteLine("w -- change what weapon you're Wielding in your main hand");
                            Console.WriteLine("x -- eXamine your character sheet");
                            Console.WriteLine("y -- change what you're using in your off hand");
                            break;
                        case 'A':
                            Console.WriteLine("...and proceed on to the next room.");
                            // Changing room ends the command loop, because its condition compares
                            // room with currentRoom.
                            room++;
                            StatusLine();
                            break;
                        case 'C':
                            // Opening a mimic's chest starts the fight instead of giving treasure.
                            if (monsters.Count >= 1 && monsters[0].Category == MonsterCategory.Mimic)
                            {
                                Console.WriteLine("Well, it LOOKED like a treasure chest, but as you opened it, A STARTLING");
                                Console.Write("METAMORPHOSIS OCCURED and it turned into a killer ");
                                if (monsters[0].Name == "xeroc")
                                    Console.WriteLine("photocopying machine!");
                                else
                                    Console.WriteLine(monsters[0].FullName + "!");
                                if (!combat())
                                    return false;
                            }
                            else if (roomCode != RoomContents.Chest)
                                Console.WriteLine("What treasure chest, " + name + " the dorkmid?!");
                            else
                            {
                                // The chest is emptied before the treasure is handed out, so a
                                // second 'c' finds no chest.
                                roomCode = RoomContents.Nothing;
                                // The coffin message is flavor only, shown half the time, and the
                                // treasure is the same either way.
                                if (rnd.Next(1, 3) == 1)
                                {
                                    Console.WriteLine("The chest was a treasure coffer.");
                                    Console.WriteLine("Coff!  Coff!  (There's a coffin' in the room.)");
                                }
                                Console.WriteLine("In the treasure chest, you find:");
                                GetTreasure();
                            }
                            break;
                        case 'E':
                            if (goodberries <= 0)
                                Console.WriteLine("You're fresh out of goodberries.");
                            else
                            {
                                Console.WriteLine("My, that was a yummy goodberry.");
                                goodberries--;
                                goodberriesEaten++;
                                // Only the first 8 goodberries eaten since entering the dungeon
                                // heal a point. Later ones are still used up.
                                if (goodberriesEaten <= 8)
                                {
                                    Console.WriteLine("Good enough, in fact, that it heals you of one damage point.");
                                    HealDamage(1);
                                }
                                else
                                    Console.WriteLine("You've already had too many today for it to heal any more damage, though.");
                            }
                            break;
                        case 'G':
                            PutPoisonOnWieldedWeapon();
                            break;
                        case 'I':
                            ShowInven();
                            break;
                        case 'M':
                            if (!CastSpellOutOfCombat())
                                return false; // player died
                            break;
                        case 'O':
                            if (roomCode != RoomContents.Closet)
                                Console.WriteLine("There is no closet door here that you can open....");
                            else
                            {
                                bool openedClosetOK = true;
                                // The closet is locked 1 time in 3. Marking it as a locked closet
                                // means a later 'o' in this room reports no closet.
                                if (rnd.Next(1, 4) == 1)
                                {
                                    Console.WriteLine("Oh no!  It's locked!");
                                    roomCode = RoomContents.LockedClosetYouCouldntOpen;
                                    openedClosetOK = false;
                                    // Thieves can try to pick the lock, just as they usually would for unlocked doors.
                                    int exceptionalStrength;
                                    // Strength is read up front because the smash attempt below
                                    // needs both values if picking fails or is not tried.
                                    int effectiveStrength = GetCurrentStrength(out exceptionalStrength);
                                    // Only thieves, thief-acrobats and monks try to pick the lock
                                    // here. Others go straight to the strength check.
                                    if (ActiveClassesInclude(CharClass.Thief) ||
                                        ActiveClassesInclude(CharClass.ThiefAcrobat) ||
                                        ActiveClassesInclude(CharClass.Monk))
                                    {
                                        Console.WriteLine("You try to pick the lock open.");
                                        if (PickLock())
                                        {
                                            Console.WriteLine("You skillful devil you, you did it!");
                                            openedClosetOK = true;
                                        }
                                        else
                                            Console.WriteLine("... but in vain");
                                    }
                                    if (!openedClosetOK)
                                    {
                                        // && binds tighter than ||, so this means Strength 18 with
                                        // exceptional strength of 91 or more, or Strength 19 and
                                        // up.
                                        if (effectiveStrength == 18 && exceptionalStrength >= 91 || effectiveStrength >= 19)
                                        {
                                            Console.WriteLine("You try to smash the door in with your exceptional strength.");
                                            // The sentence is finished by one of the two branches
                                            // below, giving "And you did it!" or "And you didn't
                                            // make it."
                                            Console.Write("And you did");
                                            if (OpenLockedDoor())
                                            {
                                                Console.WriteLine(" it!");
                                                openedClosetOK = true;
                                            }
                                            else
                                                Console.WriteLine("n't make it.");
                                        }
                                    }
                                }
                                if (openedClosetOK)
                                {
                                    // Reached for unlocked closets and for locked ones opened by
                                    // picking or smashing.
                                    if (!OpenUnlockedCloset())
                                        return false; // player died
                                }
                            }
                            break;
                        case 'P':
                            PutOnAMagicItem();
                            break;
                        case 'R':
                            Console.WriteLine("Saying goodbye to the dungeon (or at least attempting to)....");
                            // Moves one room back. At 0 the status line is skipped and the outer
                            // loop ends the trip.
                            room--;
                            if (room > 0)
                                StatusLine();
                            break;
                        case 'S':
                            {
                                // Elves and half-elves have two chances to find any secret door.
                                int chances = 1;
                                // The search succeeds on a d6 roll no higher than chances: 1 in 6
                                // normally, or 1 in 3 for elves and half-elves.
                                if (race == CharRace.Elf || race == CharRace.HalfElf)
                                    chances = 2;
                                // A room without a secret door always gives the failure message,
                                // and any failed search risks a 1 in 3 wandering monster.
                                if (roomCode != RoomContents.SecretDoor || rnd.Next(1, 7) > chances)
                                {
                                    Console.WriteLine("You didn't find any secret door.");
                                    if (rnd.Next(1, 4) == 1)
                                    {
                                        Console.Write("Oh no!  ");
                                        Monster monster = GenerateWanderingMonster();
                                        monsters.Add(monster);
                                        if (!combat())
                                            return false;
                                    }
                                }
                                else
                                {
                                    Console.WriteLine("A secret door!");
                                    Program.PlayAudioFile("Charge.mid", true);
                                    // The secret door is found only once, because the room is
                                    // cleared before the treasure is given.
                                    roomCode = RoomContents.Nothing;
                                    Console.WriteLine("Behind which is a secret room, containing:");
                                    GetTreasure();
                                }
                                // Searching uses up a round of long-term spell durations, which
                                // can kill the player.
                                if (!TickDownLongTermSpellsByOneRound())
                                    return false; // player died
                                break;
                            }
                        case 'T':
                            TakeOffAMagicItem();
                            break;
                        case 'U':
                            {
                                // A null ability means nothing was chosen, and no round passes.
                                NonSpellClassAbility csa = GetClassAbilityToUse();
                                if (csa != null)
                                {
                                    if (!csa.use(csa))  // Returns false if you die from the recoil/whatever.
                                        return false;
                                    if (!TickDownLongTermSpellsByOneRound())
                                        return false; // player died
                                }
                                break;
                            }
                        case 'V':
                            {
                                GeneralMagicItem mi;
                                int r;
                                // A false return ends the trip as a death even before any item is
                                // used.
                                if (!GetMagicItemToUse(out mi, out r))
                                    return false; // player died
                                // Only an actual use spends a round. Backing out with no item
                                // costs nothing.
                                if (mi != null)
                                {
                                    if (!mi.UseForRoundDelegate())  // Returns false if you die from the recoil/whatever.
                                        return false;
                                    if (!TickDownLongTermSpellsByOneRound())
                                        return false; // player died
                                }
                                break;
                            }
                        case 'W':
                            ChooseWeaponToWieldInMainHand();
                            break;
                        case 'X':
                            DisplayChar(false);
                            break;
                        case 'Y':
                            ChooseWeaponOrShieldForOffHand();
                            break;
                        default:
                            System.Media.SystemSounds.Hand.Play();
                            Console.WriteLine("Bad command, " + name + " the meathead!");
                            break;
                    }
                } while (room == currentRoom);
                // Leaving a room on foot, by advancing or retreating, costs one more round of
                // long-term spells.
                if (!TickDownLongTermSpellsByOneRound())
                    return false; // player died
            }

            // Reached only when room has dropped to 0 by retreating out of room 1.
            return true; // left the dungeon alive
        }
    }
}
