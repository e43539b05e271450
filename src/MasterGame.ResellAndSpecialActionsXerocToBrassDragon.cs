/*
 * Runs the return to the surface after a dungeon trip, and holds the pre-attack special actions of
 * several monster kinds. resell works through one long sequence against shared character state
 * (gold, the classes array, equipment lists, alignment). First it converts net gold into
 * experience, then offers loot for sale within monk and paladin retention limits. It then spends
 * gold on armor repair, cures, level restoration and training, offers a class change, and finally
 * offers to save. Each *_PreAttacksSpecialAction method runs before a monster's normal attacks.
 * Its continueAttacks output says whether those attacks still happen, and its bool return passes
 * on the PlayerTakeDamage result where damage is dealt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Order matters: experience is totalled while loot is sold, scaled and awarded before gold
        /// is spent, and training runs after EarnXP so newly earned XP can qualify a class for its
        /// next level.
        /// </summary>
        public void resell()
        {
            Console.WriteLine("Congratulations!  You have made it to the light of day!");
            // Net gold gained this trip becomes the experience base, measured before any selling;
            // for example gold 1500 against 1000 at the start of the dungeon gives 500 XP.
            double XPObtained = gold - goldAtStartOfDungeon;
            if (XPObtained < 0)
            {
                // just in case
                XPObtained = 0;
            }
            Console.WriteLine("You get the chance to sell all your loot at a non profit and are readmitted to");
            Console.WriteLine("the " + GetClassesName(false) + "'s guild.");
            Console.WriteLine();
            // The gold shown here is the amount before any of the sales below are added.
            Console.WriteLine("Your assets have now risen to " + gold + " gold doubloons.");

            // Only classes whose abilities are usable this game and that are not retired impose
            // retention limits, so a retired monk or paladin class places no cap on what may be
            // kept.
            bool paladinInClasses = false;
            bool monkInClasses = false;

            foreach (CharClassInfo cci in classes)
            {
                if (cci.abilitiesUsableThisGame && !cci.retired)
                {
                    if (cci.char_class == CharClass.Paladin)
                    {
                        paladinInClasses = true;
                    }
                    else if (cci.char_class == CharClass.Monk)
                    {
                        monkInClasses = true;
                    }
                }
            }

            // Each pass offers every weapon still held; the loop repeats until the count of magic
            // weapons left is within the class limit, or at once when no limit applies.
            bool doneSelling = false;
            while (!doneSelling)
            {
                // Sold weapons are collected first and removed after the foreach, because removing
                // from weapons while enumerating it would make the enumerator throw.
                List<Weapon> toRemove = new List<Weapon>();
                foreach (Weapon weapon in weapons)
                {
                    Console.Write("Do you want to sell your " + weapon.FullName);
                    if (wielded == weapon)
                    {
                        Console.Write(" (in main hand)");
                    }
                    else if (wieldedInOffHand == weapon)
                    {
                        Console.Write(" (in off hand)");
                    }
                    Console.Write(" for " + weapon.Cost + " gp");
                    // Declining a sale does not end this pass; the remaining weapons are still
                    // offered in turn.
                    if (Program.YesNo())
                    {
                        toRemove.Add(weapon);
                    }
                    else if (weapon.SellingGivesXP)
                    {
                        // Keeping an item that would give XP on sale awards XPForKeeping once;
                        // clearing the flag stops a later pass from awarding it again, and a later
                        // sale of the same item then adds gold but no XP.
                        weapon.SellingGivesXP = false;
                        XPObtained += weapon.XPForKeeping;
                    }
                }
                foreach (Weapon weapon in toRemove)
                {
                    gold += weapon.Cost;
                    // A sold item still flagged adds its full Cost as experience as well as gold,
                    // so it is counted once as XP and once as money.
                    if (weapon.SellingGivesXP)
                    {
                        XPObtained += weapon.Cost;
                    }
                    weapons.Remove(weapon);
                    // Selling an equipped weapon empties the hand that held it, keeping wielded
                    // and wieldedInOffHand pointing only at weapons still in the list.
                    if (wielded == weapon)
                    {
                        wielded = null;
                    }
                    if (wieldedInOffHand == weapon)
                    {
                        wieldedInOffHand = null;
                    }
                }

                // The monk limit is checked before the paladin one, so when both classes are
                // active the tighter monk cap of two applies.
                if (monkInClasses)
                {
                    // Only weapons with Plus above zero count as magic; for example three +1
                    // weapons and one plain weapon give a count of 3, which forces another pass
                    // for a monk.
                    int magicWeaponsRetained = 0;
                    foreach (Weapon weapon in weapons)
                    {
                        if (weapon.Plus > 0)
                        {
                            magicWeaponsRetained++;
                        }
                    }
                    if (magicWeaponsRetained <= 2)
                    {
                        doneSelling = true;
                    }
                    else
                    {
                        Console.WriteLine("As a monk, you are only allowed to retain two magic weapons.");
                        Console.WriteLine("You still have " + magicWeaponsRetained + " magic weapons.  You'll need to sell " + (magicWeaponsRetained - 2) + " of them.");
                    }
                }
                else if (paladinInClasses)
                {
                    // Same count as the monk branch, with a cap of four magic weapons.
                    int magicWeaponsRetained = 0;
                    foreach (Weapon weapon in weapons)
                    {
                        if (weapon.Plus > 0)
                        {
                            magicWeaponsRetained++;
                        }
                    }
                    if (magicWeaponsRetained <= 4)
                    {
                        doneSelling = true;
                    }
                    else
                    {
                        Console.WriteLine("As a paladin, you are only allowed to retain four magic weapons.");
                        Console.WriteLine("You still have " + magicWeaponsRetained + " magic weapons.  You'll need to sell " + (magicWeaponsRetained - 4) + " of them.");
                    }
                }
                else
                {
                    doneSelling = true;
                }
            }

            // Shields go through the same sell, keep-for-XP and re-prompt cycle as weapons, and
            // only the paladin has a limit here.
            doneSelling = false;
            while (!doneSelling)
            {
                List<Shield> toRemove = new List<Shield>();
                foreach (Shield shield in shields)
                {
                    Console.Write("Do you want to sell your " + shield.FullName + " shield");
                    if (shieldWorn == shield)
                    {
                        Console.Write(" (being worn)");
                    }
                    Console.Write(" for " + shield.Cost + " gp");
                    // As with weapons, removal is deferred to the loop below so the shields list
                    // is not changed during enumeration.
                    if (Program.YesNo())
                    {
                        toRemove.Add(shield);
                    }
                    else if (shield.SellingGivesXP)
                    {
                        shield.SellingGivesXP = false;
                        XPObtained += shield.XPForKeeping;
                    }
                }
                // Selling the worn shield clears shieldWorn as well as removing it from the list.
                foreach (Shield shield in toRemove)
                {
                    gold += shield.Cost;
                    if (shield.SellingGivesXP)
                    {
                        XPObtained += shield.Cost;
                    }
                    shields.Remove(shield);
                    if (shieldWorn == shield)
                    {
                        shieldWorn = null;
                    }
                }

                // A paladin may keep at most one shield with Plus above zero; a monk has no shield
                // limit in this loop.
                if (paladinInClasses)
                {
                    int magicShieldsRetained = 0;
                    foreach (Shield shield in shields)
                    {
                        if (shield.Plus > 0)
                        {
                            magicShieldsRetained++;
                        }
                    }
                    if (magicShieldsRetained <= 1)
                    {
                        doneSelling = true;
                    }
                    else
                    {
                        Console.WriteLine("As a paladin, you are only allowed to retain one magic shield.");
                        Console.WriteLine("You still have " + magicShieldsRetained + " magic shields.  You'll need to sell " + (magicShieldsRetained - 1) + " of them.");
                    }
                }
                else
                {
                    doneSelling = true;
                }
            }

            // General magic items follow the same cycle, with limits of three for a monk and four
            // for a paladin.
            doneSelling = false;
            while (!doneSelling)
            {
                List<GeneralMagicItem> toRemove = new List<GeneralMagicItem>();
                foreach (GeneralMagicItem item in magicItems)
                {
                    Console.Write("Do you want to sell your " + item.Name);
                    // An item counts as worn whenever its slot is anything other than None;
                    // selling it needs no unequip step because it leaves the list.
                    if (item.whereWorn != MagicItemWearSlot.None)
                    {
                        Console.Write(" (being worn)");
                    }
                    Console.Write(" for " + item.Cost + " gp");
                    if (Program.YesNo())
                    {
                        toRemove.Add(item);
                    }
                    else if (item.sellingGivesXP)
                    {
                        item.sellingGivesXP = false;
                        XPObtained += item.XPForKeeping;
                    }
                }
                // Sold items are removed from magicItems after the pass, the same deferred pattern
                // as for weapons and shields.
                foreach (GeneralMagicItem item in toRemove)
                {
                    gold += item.Cost;
                    if (item.sellingGivesXP)
                    {
                        XPObtained += item.Cost;
                    }
                    magicItems.Remove(item);
                }

                if (monkInClasses)
                {
                    // Every remaining item in magicItems counts here, whatever its bonus; for
                    // example four items force a monk to sell one more.
                    int magicItemsRetained = 0;
                    foreach (GeneralMagicItem item in magicItems)
                    {
                        magicItemsRetained++;
                    }
                    if (magicItemsRetained <= 3)
                    {
                        doneSelling = true;
                    }
                    else
                    {
                        Console.WriteLine("As a monk, you are only allowed to retain three non-weapon magic items.");
                        Console.WriteLine("You still have " + magicItemsRetained + " such items.  You'll need to sell " + (magicItemsRetained - 3) + " of them.");
                    }
                }
                else if (paladinInClasses)
                {
                    // Paladin count, capped at four items.
                    int magicItemsRetained = 0;
                    foreach (GeneralMagicItem item in magicItems)
                    {
                        magicItemsRetained++;
                    }
                    if (magicItemsRetained <= 4)
                    {
                        doneSelling = true;
                    }
                    else
                    {
                        Console.WriteLine("As a paladin, you are only allowed to retain four non-armor, non-shield,");
                        Console.WriteLine("non-weapon magic items.");
                        Console.WriteLine("You still have " + magicItemsRetained + " such items.  You'll need to sell " + (magicItemsRetained - 4) + " of them.");
                    }
                }
                else
                {
                    doneSelling = true;
                }
            }

            // Armor is never offered for sale, so a flagged suit always yields its keeping bonus.
            if (armor != null && armor.SellingGivesXP)
            {
                XPObtained += armor.XPForKeeping;
            }

            // The highest level among classes with usable abilities sets the scaling divisor; it
            // starts at 1, so a character whose classes are all unusable still divides by 1.
            int highestClassLevel = 1;
            foreach (CharClassInfo cci in classes)
            {
                if (cci.abilitiesUsable && cci.level > highestClassLevel)
                {
                    highestClassLevel = cci.level;
                }
            }
            // Experience is reduced only when the dungeon level reached is below that highest
            // level; for example dungeon level 3 against a 6th-level class halves the total.
            if (dungeonLevel < highestClassLevel)
            {
                XPObtained *= ((double)dungeonLevel) / highestClassLevel;
            }

            // The cast to int drops any fraction from the scaling, so 333.3 XP becomes 333.
            EarnXP((int)XPObtained);

            // Repair is offered only when some absorption capacity has been used up.
            if (armor != null && armor.DamageAbsorptionRemaining < armor.DamageAbsorptionCapacity)
            {
                int maxPointsToHeal = armor.DamageAbsorptionCapacity - armor.DamageAbsorptionRemaining;
                Console.WriteLine("Your armor can only absorb " + armor.DamageAbsorptionRemaining + " more points of damage.");
                // Points affordable are gold divided by the per-point cost, truncated; for example
                // 250 gold at 20 per point gives 12 points.
                int pointsToHeal = (int)(gold / armor.RepairCostPerAbsorptionPoint);
                if (pointsToHeal <= 0)
                {
                    Console.WriteLine("Just letting you know.  It's not like you can afford to repair it right now.");
                }
                else
                {
                    // The offer is capped at the missing capacity; continuing the example with 5
                    // points missing, 12 becomes 5 and the cost is 100 gold.
                    if (pointsToHeal > maxPointsToHeal)
                    {
                        pointsToHeal = maxPointsToHeal;
                    }
                    // The cost is recomputed from the capped point count, so the player is never
                    // charged for points beyond those restored.
                    double cost = pointsToHeal * armor.RepairCostPerAbsorptionPoint;
                    if (pointsToHeal == maxPointsToHeal)
                    {
                        Console.Write("Do you want to fully repair it");
                    }
                    else
                    {
                        Console.Write("Do you want repair " + pointsToHeal + " points of this capacity");
                    }
                    Console.Write(" for " + cost + " gp");
                    if (Program.YesNo())
                    {
                        gold -= cost;
                        armor.DamageAbsorptionRemaining += pointsToHeal;
                    }
                }
            }

            // Cure costs a flat 1000 gold; with less the disease simply stays.
            if (mummyRottingDisease)
            {
                Console.WriteLine("You appear to have picked up a nasty case of the jumping cold robbies");
                Console.WriteLine("from some unsafe mummy contact.");
                if (gold < 1000)
                {
                    Console.WriteLine("Just letting you know.  It's not like you can afford a doctor right now.");
                }
                else
                {
                    Console.Write("Would you like the local cleric to cure it for 1000 g.p.");
                    if (Program.YesNo())
                    {
                        gold -= 1000;
                        mummyRottingDisease = false;
                        Console.WriteLine("You feel fresh as a daisy!");
                    }
                }
            }

            // Each magic item is passed to AskToTranscribeScroll, which decides for itself whether
            // the item needs a prompt.
            foreach (GeneralMagicItem item in magicItems)
            {
                AskToTranscribeScroll(item);
            }

            // For each class this loop first handles drained levels, then training, so a level
            // restored here is counted before the next-level XP check.
            foreach (CharClassInfo cci in classes)
            {
                if (cci.restorableLevelsDrained > 0)
                {
                    Console.WriteLine("You appear to have lost a level somewhere along the way.");
                    // A cleric class at level 16 or above with Wisdom 18 or more restores the
                    // level free of charge; otherwise the cost is 20000 gold.
                    if (GetHighestActiveLevelAs(CharClass.Cleric) >= 16 && stats[(int)Abilities.Wis] >= 18)
                    {
                        Console.Write("Since you can cast 7th level clerical spells, you can restore it.  Wanna");
                        if (Program.YesNo())
                        {
                            RestoreDrainedLevel(cci);
                        }
                    }
                    else if (gold < 20000)
                    {
                        Console.WriteLine("Just letting you know.  It's not like you can afford a doctor right now.");
                        // This break leaves the whole class loop, so classes later in the array
                        // are neither offered restoration nor training during this visit.
                        break;
                    }
                    else
                    {
                        Console.Write("Would you like the local cleric to restore it for 20 000 g.p.");
                        if (Program.YesNo())
                        {
                            gold -= 20000;
                            RestoreDrainedLevel(cci);
                        }
                    }
                }

                // Retired classes and classes at their racial level limit are never offered
                // training.
                if (!cci.retired && !cci.reachedRacialLevelLimit)
                {
                    // The threshold is the catalog's XP for the level above the current one,
                    // looked up by the class's enum value as an index.
                    int xpRequired = classCatalog[(int)cci.char_class].XPRequiredForLevel(cci.level + 1);
                    if (cci.XP >= xpRequired)
                    {
                        // A thief taken up on the way to becoming a bard is held at 8th level; the
                        // check requires bardToBe, so an ordinary thief trains normally.
                        if (bardToBe && cci.char_class == CharClass.Thief && cci.level == 8)
                        {
                            Console.WriteLine("Normally, you would qualify to become a " + OrdinalName(cci.level + 1) +
                                " level " + classCatalog[(int)cci.char_class].name + " at this point.");
                            Console.WriteLine("But, since you chose to become a thief specifically to pursue the path of a");
                            Console.WriteLine("bard, you are not allowed to do so.  You must switch to bard before you can");
                            Console.WriteLine("gain any more levels.");
                        }
                        else
                        {
                            Console.WriteLine("You are eligible to train to become a " + OrdinalName(cci.level + 1) +
                                " level " + classCatalog[(int)cci.char_class].name + ".");
                            // Training costs the current level times 1500; for example moving from
                            // 4th to 5th level costs 6000 gold.
                            Console.WriteLine("This training will cost " + (cci.level * 1500) + " gold pieces.");
                            if (gold < cci.level * 1500)
                            {
                                Console.WriteLine("Which, unfortunately, you don't have.");
                            }
                            else
                            {
                                Console.Write("Do you want to do it");
                                if (Program.YesNo())
                                {
                                    gold -= cci.level * 1500;
                                    GainLevel(cci);
                                }
                            }
                        }
                    }
                }
            }

            // newClassChosen stays None unless one of the offers below is accepted, and
            // cciToModify names the class entry to retire.
            CharClass newClassChosen = CharClass.None;
            CharClassInfo cciToModify = null;
            List<CharClass> specialChoicesAllowed = new List<CharClass>();
            // The two-class offer is open only to a single-class human who is not a barbarian.
            if (race == CharRace.Human && classes.Length == 1 && classes[0].char_class != CharClass.Barbarian)
            {
                // Every primary ability of the current class must be at least 15 before any other
                // class is considered.
                bool qualify = true;
                foreach (Abilities prime in classCatalog[(int)classes[0].char_class].primaryAbilities)
                {
                    if (stats[(int)prime] < 15)
                    {
                        qualify = false;
                        break;
                    }
                }
                if (qualify)
                {
                    // The candidate loop walks the CharClass enum from Cavalier to ExRanger by
                    // value, so it depends on the declaration order of those members.
                    for (CharClass otherClass = CharClass.Cavalier; otherClass <= CharClass.ExRanger; otherClass++)
                    {
                        // Thief-acrobat, bard, barbarian, ex-ranger and the current class are
                        // never candidates.
                        if (otherClass == CharClass.ThiefAcrobat ||
                            otherClass == CharClass.Bard ||
                            otherClass == CharClass.Barbarian ||
                            otherClass == CharClass.ExRanger ||
                            otherClass == classes[0].char_class) continue;
                        bool qualifyOther = true;
                        // A candidate must meet every ability minimum in its catalog entry,
                        // checked Str through Cha in enum order.
                        for (Abilities abil = Abilities.Str; abil <= Abilities.Cha; abil++)
                        {
                            if (stats[(int)abil] < classCatalog[(int)otherClass].req[(int)abil])
                            {
                                qualifyOther = false;
                                break;
                            }
                        }
                        if (qualifyOther)
                        {
                            // It must also have every primary ability of the new class at 17 or
                            // more; for example a human fighter with Int 17 and Wis 17 could
                            // qualify for a class whose primaries are those two.
                            foreach (Abilities prime in classCatalog[(int)otherClass].primaryAbilities)
                            {
                                if (stats[(int)prime] < 17)
                                {
                                    qualifyOther = false;
                                    break;
                                }
                            }
                            if (qualifyOther)
                            {
                                specialChoicesAllowed.Add(otherClass);
                            }
                        }
                    }
                    // If the candidate list is empty nothing is offered here, and the bard offers
                    // below become possible.
                    if (specialChoicesAllowed.Count > 0)
                    {
                        Console.WriteLine();
                        Console.WriteLine("As a human, you have the option of becoming a character with two classes.");
                        Console.WriteLine("If you choose this, you can never again advance in level as a " + classCatalog[(int)classes[0].char_class].name + ".");
                        Console.WriteLine("Furthermore, you won't even be able to USE your " + classCatalog[(int)classes[0].char_class].name + " abilities");
                        Console.WriteLine("again until you reach " + OrdinalName(classes[0].level + 1) + " level in your new class without giving up all");
                        Console.WriteLine("further experience point gains for that adventure.");
                        Console.WriteLine("You can only ever do this once in your life, and the decision is irrevocable.");
                        Console.WriteLine("You can choose to change to any of the following classes:");
                        for (int i = 0; i < specialChoicesAllowed.Count; i++)
                        {
                            Console.WriteLine("[" + (i + 1) + "] " + classCatalog[(int)specialChoicesAllowed[i]].name);
                        }
                        // The loop repeats until the choice is between 0 and the list size; a
                        // confirmation that is refused sets -1 to force a new prompt.
                        int choiceSpecial = -1;
                        do
                        {
                            Console.Write("Your choice (0 for none)? ");
                            // int.TryParse sets the out value to 0 when parsing fails, which the
                            // while condition accepts, so unparseable input ends the prompt the
                            // same way as typing 0.
                            if (!int.TryParse(Console.ReadLine(), out choiceSpecial))
                            {
                                Console.WriteLine("That's not right!  That's not even wrong!");
                            }
                            else if (choiceSpecial != 0)
                            {
                                // Numbers outside 1 to the list size are reported and, failing the
                                // loop test, prompt again.
                                if (choiceSpecial < 0 || choiceSpecial > specialChoicesAllowed.Count)
                                {
                                    Console.WriteLine("That's not a choice, " + name + " the innumerate!");
                                }
                                else // find out for Paladin, Ranger, or Monk if they're legal to pull this off
                                {
                                    // Paladin and ranger picks that conflict with alignment are
                                    // warned about because the first class is later downgraded;
                                    // other classes get a plain confirmation.
                                    if (classes[0].char_class == CharClass.Paladin)
                                    {
                                        if (specialChoicesAllowed[choiceSpecial - 1] == CharClass.Assassin ||
                                            specialChoicesAllowed[choiceSpecial - 1] == CharClass.Thief ||
                                            specialChoicesAllowed[choiceSpecial - 1] == CharClass.Druid)
                                        {
                                            Console.WriteLine("WARNING!  Due to the " + classCatalog[(int)specialChoicesAllowed[choiceSpecial - 1]].name + "'s alignment restrictions, you can no longer be");
                                            Console.WriteLine("lawful good if you become one.  This will permanently strip you of your paladin");
                                            Console.WriteLine("powers, so that even after you attain " + OrdinalName(classes[0].level + 1) + " level, your first class will");
                                            Console.WriteLine("forever after be merely a common, household cavalier.");
                                            Console.Write("Are you absolutely sure you want to do this");
                                            if (!Program.YesNo())
                                            {
                                                // Setting -1 makes the do-while condition true, so
                                                // the list is offered again rather than leaving the
                                                // loop.
                                                choiceSpecial = -1;
                                            }
                                        }
                                    }
                                    else if (classes[0].char_class == CharClass.Ranger)
                                    {
                                        if (specialChoicesAllowed[choiceSpecial - 1] == CharClass.Assassin ||
                                            specialChoicesAllowed[choiceSpecial - 1] == CharClass.Druid)
                                        {
                                            Console.WriteLine("WARNING!  Due to the " + classCatalog[(int)specialChoicesAllowed[choiceSpecial - 1]].name + "'s alignment restrictions, you can no longer be good or");
                                            Console.WriteLine("neutral if you become one.  This will permanently strip you of your ranger");
                                            Console.WriteLine("powers, so that even after you attain " + OrdinalName(classes[0].level + 1) + " level, your first class");
                                            Console.WriteLine("will forever after be merely a common, household fighter.");
                                            Console.WriteLine("With 8-sided hit dice.");
                                            Console.Write("Are you absolutely sure you want to do this");
                                            if (!Program.YesNo())
                                            {
                                                choiceSpecial = -1;
                                            }
                                        }
                                    }
                                    else if (classes[0].char_class == CharClass.Monk)
                                    {
                                        // monks are already restricted by race and class to being lawful
                                        if (specialChoicesAllowed[choiceSpecial - 1] == CharClass.Druid)
                                        {
                                            // A monk-to-druid switch is refused outright, with no
                                            // confirmation prompt.
                                            Console.WriteLine("Druids have to be neutral.  Monks have to be lawful.");
                                            Console.WriteLine("If you were to switch to being a druid, you'd have to give up all");
                                            Console.WriteLine("of your monk abilities, and your first class would become nothing");
                                            Console.WriteLine("but a blank void.  Sorry, but that's just plain not allowed.");
                                            choiceSpecial = -1;
                                        }
                                    }
                                    else
                                    {
                                        Console.Write("Are you absolutely sure you want to switch to being a " + classCatalog[(int)specialChoicesAllowed[choiceSpecial - 1]].name);
                                        if (!Program.YesNo())
                                        {
                                            choiceSpecial = -1;
                                        }
                                    }
                                }
                            }
                        } while (choiceSpecial < 0 || choiceSpecial > specialChoicesAllowed.Count);
                        // A choice of 0 leaves newClassChosen at None, so the alignment-change
                        // branch runs later instead of the class change.
                        if (choiceSpecial > 0)
                        {
                            newClassChosen = specialChoicesAllowed[choiceSpecial - 1];
                            cciToModify = classes[0];
                        }
                    }
                }
            }

            // The bard offers appear only when no two-class options were found, so a human who was
            // shown that list and declined it is not offered the bard path as well.
            if (specialChoicesAllowed.Count == 0)
            {
                if (race == CharRace.Human || race == CharRace.HalfElf)
                {
                    bool qualifyBard = true;
                    for (Abilities abil = Abilities.Str; abil <= Abilities.Cha; abil++)
                    {
                        if (stats[(int)abil] < classCatalog[(int)CharClass.Bard].req[(int)abil])
                        {
                            qualifyBard = false;
                            break;
                        }
                    }
                    if (qualifyBard)
                    {
                        // A lone fighter of 5th to 7th level is offered the thief route; accepting
                        // sets bardToBe, which blocks the thief at 8th level in the training check
                        // above.
                        if (classes.Length == 1 && classes[0].char_class == CharClass.Fighter && classes[0].level >= 5 && classes[0].level < 8)
                        {
                            Console.WriteLine();
                            Console.WriteLine("Although you don't meet the requirements to become a character with two");
                            Console.WriteLine("classes, you DO meet the requirements to eventually become a bard.  If you");
                            Console.WriteLine("accept, you will first become a 1st level thief, and then you will have the");
                            Console.WriteLine("opportunity to become a bard any time after you achieve 5th level -- although");
                            Console.WriteLine("you MUST become a bard before you reach 9th level as a thief.");
                            Console.WriteLine("This offer is only good until you reach 8th level as a fighter; from that point");
                            Console.WriteLine("onward, you will never again be able to become a bard.");
                            Console.Write("Do you want to switch to thief, with the goal of becoming a bard");
                            if (Program.YesNo())
                            {
                                Console.Write("The path of the bard is irrevocable!  Are you absolutely sure");
                                if (Program.YesNo())
                                {
                                    newClassChosen = CharClass.Thief;
                                    cciToModify = classes[0];
                                    bardToBe = true;
                                }
                            }
                        }
                        else if (classes.Length == 2 && classes[0].char_class == CharClass.Fighter && classes[0].level >= 5 && classes[0].level < 8 && classes[0].retired &&
                            classes[1].char_class == CharClass.Thief && classes[1].level >= 5 && classes[1].level < 9)
                        {
                            // This second offer needs a retired fighter of 5th to 7th level and an
                            // active thief of 5th to 8th level; it is shown whether or not
                            // bardToBe is set, only the warning differs.
                            Console.WriteLine();
                            Console.WriteLine("As a " + GetLevelsAndClassesName() + ",");
                            Console.WriteLine("you now have the opportunity to become a bard.  This opportunity is only");
                            Console.WriteLine("good before you reach 9th level as a thief.");
                            if (bardToBe)
                            {
                                Console.WriteLine("You MUST become a bard before that time.");
                            }
                            else
                            {
                                Console.WriteLine("If you train to 9th level as a thief, you can never become a bard.");
                            }
                            Console.Write("Do you want to become a bard right now");
                            if (Program.YesNo())
                            {
                                Console.Write("The path of the bard is irrevocable!  Are you absolutely sure");
                                if (Program.YesNo())
                                {
                                    newClassChosen = CharClass.Bard;
                                    cciToModify = classes[1];
                                    // Becoming a bard makes the retired fighter's abilities usable
                                    // again, and the retirement code below skips clearing them for
                                    // a bard.
                                    classes[0].abilitiesUsable = true;
                                    classes[0].abilitiesUsableThisGame = true;
                                }
                            }
                        }
                    }
                }
            }

            // With no class change, the alignment offer applies; a class change handles alignment
            // inside its own branch.
            if (newClassChosen == CharClass.None)
            {
                Console.Write("Thy alignment is " + AlignmentName(alignment) + ", rogue.  Care to change it");
                bool earnedXP = false;
                // Any non-retired class above 1st level counts as having earned XP, which makes an
                // alignment change cost a level.
                foreach (CharClassInfo cci in classes)
                {
                    if (!cci.retired && cci.level > 1)
                    {
                        earnedXP = true;
                        break;
                    }
                }
                if (Program.YesNo())
                {
                    // The level drain is applied only when ChooseAlignment returns true; a
                    // character with no earned levels changes alignment at no cost.
                    if (earnedXP)
                    {
                        Console.Write("WARNING: Doing so will make you lose a level.  Are you sure");
                        if (Program.YesNo())
                        {
                            if (ChooseAlignment(false))
                            {
                                LevelDrain(null, 1, false, false, false);
                                Console.WriteLine("You are now a mere " + GetClassesName(true) + ".");
                            }
                        }
                    }
                    else
                    {
                        ChooseAlignment(false);
                    }
                }
            }
            else
            {
                // The chosen class entry stops earning XP and is marked retired; for a thief
                // becoming a bard this is the thief entry.
                cciToModify.retired = true;
                cciToModify.earningXP = false;
                cciToModify.earningXPthisGame = false;
                // Only a non-bard change disables the retired class's abilities; a bard keeps
                // using the retired thief's abilities.
                if (newClassChosen != CharClass.Bard)
                {
                    cciToModify.abilitiesUsable = false;
                    cciToModify.abilitiesUsableThisGame = false;
                }

                Console.WriteLine("Bye bye, " + classCatalog[(int)cciToModify.char_class].name + "hood!");
                // A paladin turning assassin, thief or druid becomes a cavalier, and a ranger
                // turning assassin or druid becomes an ex-ranger; these rewrite the retired
                // entry's class in place.
                if (cciToModify.char_class == CharClass.Paladin && (newClassChosen == CharClass.Assassin || newClassChosen == CharClass.Thief || newClassChosen == CharClass.Druid))
                {
                    cciToModify.char_class = CharClass.Cavalier;
                    Console.WriteLine("(No, seriously, bye bye.  Your retired class is now cavalier.)");
                }
                else if (cciToModify.char_class == CharClass.Ranger && (newClassChosen == CharClass.Assassin || newClassChosen == CharClass.Druid))
                {
                    cciToModify.char_class = CharClass.ExRanger;
                    Console.WriteLine("(No, seriously, bye bye.  Your retired class is now fighter, with 8-sided hit dice.)");
                }
                // Builds the entry for the new class, which is appended below rather than
                // replacing the retired one.
                CharClassInfo newCCI = new CharClassInfo(newClassChosen, 1, 0, false, true, true, false);

                if (newClassChosen == CharClass.Bard)
                {
                    // A bard's hit dice start counting at 2; other new classes start one above the
                    // highest retired level.
                    newCCI.firstLevelForHitDice = 2;
                }
                else
                {
                    // not the true hit dice record, but a necessary hack nonetheless
                    int retiredLevel = 0;
                    // For example a retired 7th-level fighter gives firstLevelForHitDice of 8 for
                    // the new class.
                    foreach (CharClassInfo cci in classes)
                    {
                        if (cci.retired && cci.level > retiredLevel)
                        {
                            retiredLevel = cci.level;
                        }
                    }
                    newCCI.firstLevelForHitDice = retiredLevel + 1;
                }

                // The array grows by one by copying into a new array, so the new class always sits
                // at the last index and the retired entries keep their positions.
                CharClassInfo[] newClasses = new CharClassInfo[classes.Length + 1];
                for (int i = 0; i < classes.Length; i++)
                {
                    newClasses[i] = classes[i];
                }
                newClasses[classes.Length] = newCCI;
                classes = newClasses;

                Console.WriteLine("Helloooooo, " + classCatalog[(int)newClassChosen].name + "dom!");

                // Armor whose catalog entry cannot be found is kept without a check; otherwise
                // armor the current classes cannot wear is sold at its Cost.
                if (armor != null)
                {
                    ArmorCatalogEntry ace = FindArmorTypeByName(armor.Name);
                    // The second argument tells CanWear whether the armor is magical, based on
                    // Plus above zero.
                    if (ace != null && !CanWear(ace, armor.Plus > 0))
                    {
                        // not likely to be legal for the new class!
                        Console.WriteLine("Unfortunately, a " + classCatalog[(int)newClassChosen].name + " can't wear " + armor.FullName + ".");
                        Console.WriteLine("You sell yours for " + armor.Cost + " gold pieces.");
                        gold += armor.Cost;
                        armor = null;
                    }
                }
                // A worn shield the character may no longer use is sold and removed from the
                // shields list; shields that are only carried are left alone.
                if (shieldWorn != null && !CanEquipShield)
                {
                    Console.WriteLine("Unfortunately, a " + classCatalog[(int)newClassChosen].name + " can't use a shield.");
                    Console.WriteLine("You sell yours for " + shieldWorn.Cost + " gold pieces.");
                    gold += shieldWorn.Cost;
                    shields.Remove(shieldWorn);
                    shieldWorn = null;
                }
                // member of one race may not be able to wear an item that a different race could wear, so
                // only check eligibility of being worn, not that the character has the possession record
                foreach (GeneralMagicItem gmi in magicItems)
                {
                    // Only worn items are checked; an item stays worn if any one active class
                    // appears in its classesAllowed, otherwise its slot is reset to None and it
                    // stays in the inventory.
                    if (gmi.whereWorn != MagicItemWearSlot.None)
                    {
                        bool legal = false;
                        foreach (CharClass cc in gmi.classesAllowed)
                        {
                            if (ActiveClassesInclude(cc))
                            {
                                legal = true;
                                break;
                            }
                        }
                        if (!legal)
                        {
                            Console.WriteLine("Unfortunately, your " + gmi.Name + " can't be worn by a " + classCatalog[(int)newClassChosen].name + ".");
                            Console.WriteLine("So, you remove it.");
                            gmi.whereWorn = MagicItemWearSlot.None;
                        }
                    }
                }
                // The new class gets its weapon specialization and spell book entries after its
                // entry is added, so these calls see it among the classes.
                ChooseWeaponSpecialization(newCCI);
                GetNewSpellsInSpellBook(newCCI);

                // alignment
                List<Alignment> allowedAlignments = GetAllowedAlignments(true);
                // The current alignment must be in the allowed list; if it is not, a new choice is
                // forced, and if it is and other options exist the change is only offered.
                if (!(allowedAlignments.Contains(alignment)))
                {
                    Console.Write("You can no longer be of " + AlignmentName(alignment) + " alignment.");
                    ChooseAlignment(true);
                }
                else if (allowedAlignments.Count > 1)
                {
                    Console.Write("While you're at it, want to change alignments?");
                    if (Program.YesNo())
                    {
                        ChooseAlignment(false);
                    }
                }
            }

            Console.WriteLine();
            // Saving is always offered at the end, whichever branches ran above.
            Console.Write("Want to save this character (it's a good idea!)");
            if (Program.YesNo())
            {
                SaveFile();
            }
        }

        /// <summary>
        /// stateVariable is 0 until the flash is used and 1 afterwards, so the xeroc flashes once
        /// per monster and then attacks normally.
        /// </summary>
        private bool Xeroc_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // state variable records that it already flashed us
            if (monster.stateVariable == 1)
            {
                // Once the flash has been used this returns at once and lets the normal attacks go
                // ahead.
                continueAttacks = true;
                return true;
            }
            // The flash uses up this monster's turn, so its regular attacks are skipped this
            // round.
            continueAttacks = false;
            monster.stateVariable = 1;
            Console.WriteLine("The xeroc opens its gaping maw and emits a blinding flash of light!");
            if (SaveVsMagic(monster, true, false, 0, DamageType.Normal))
            {
                Console.WriteLine("Fortunately...you weren't blinded.");
            }
            else
            {
                Console.WriteLine("You are temporarily blinded!");
                // rnd.Next(1, 5) returns 1 to 4, so a failed save blinds for 3 to 6 rounds.
                roundsFlashed = 2 + rnd.Next(1, 5);
            }
            return true;
        }

        /// <summary>
        /// stateVariable is 0 before the first call, then the number of shrieks left, then -1 once
        /// the shrieking is over.
        /// </summary>
        private bool Shrieker_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // rnd.Next(1, 4) gives 1 to 3 shrieks in total for this shrieker.
            if (monster.stateVariable == 0)
            {
                monster.stateVariable = rnd.Next(1, 4);
            }

            // A value of -1 skips the whole block, so a finished shrieker does nothing at all.
            if (monster.stateVariable > 0)
            {
                // A bard's singing stops the shriek without using up the count, so the shrieks
                // resume if the bard stops being active.
                if (ActiveClassesInclude(CharClass.Bard))
                {
                    Console.WriteLine("Your singing soothes the plant, preventing it from shrieking");
                }
                else
                {
                    Console.WriteLine("The shrieker shrieks!  EEEEEEEEEEEEE!");
                    Program.PlayAudioFile("Shrieker.mid", true);
                    // For example with 2 shrieks rolled, the second call brings the count to 0 and
                    // triggers the wandering-monster check.
                    monster.stateVariable--;
                    if (monster.stateVariable == 0)
                    {
                        // Setting -1 rather than leaving 0 prevents a fresh shriek count from
                        // being rolled on the next call.
                        monster.stateVariable = -1;
                        // rnd.Next(1, 3) returns 1 or 2, so the noise draws a wandering monster
                        // half the time, joining the current fight.
                        if (rnd.Next(1, 3) == 1)
                        {
                            Console.WriteLine("Uh oh, I think one of the neighbors heard the noise....");
                            Monster newMonster = GenerateWanderingMonster();
                            AddMonsterWhileInCombat(newMonster);
                            Console.WriteLine("Oh no!  A " + newMonster.FullName + "!");
                            Program.PlayAudioFile("Dragnet.mid", true);
                        }
                    }
                }
            }
            // A shrieker never goes on to normal attacks.
            continueAttacks = false;
            return true;
        }

        /// <summary>
        /// Once the pants have latched on, each round deals 1 damage in place of its attacks, and
        /// the PlayerTakeDamage result is passed back.
        /// </summary>
        private bool PairOfPants_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                Console.WriteLine("The pair of pants squeezes harder...");
                // A false result from PlayerTakeDamage is returned unchanged so the caller sees
                // it.
                return PlayerTakeDamage(1, 1, DamageType.Normal, false);
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Version of the squeeze aimed at another monster; there is no return value, so the
        /// target's damage result is not passed back.
        /// </summary>
        private void PairOfPants_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " squeezes " + MonsterFullNameWithOrdinal(target, false) + " harder...");
                // The target takes the same single point of damage per round as the player does in
                // the version above.
                target.TakeDamage(1, DamageType.Normal, 1, null, 10, null, monster);
            }
            else
            {
                continueAttacks = true;
            }
        }

        /// <summary>
        /// stateVariable holds how many more hit points of blood the stirge can drink before it is
        /// full.
        /// </summary>
        private bool Stirge_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                // Each drink is a d4 capped by the remaining capacity; for example with 3 left a
                // roll of 4 drains only 3.
                int howMuchBlood = DieRoll(DieType.d4);
                if (howMuchBlood > monster.stateVariable)
                {
                    howMuchBlood = monster.stateVariable;
                }
                Console.WriteLine("The stirge sucks " + howMuchBlood + " hit points of blood out of you!");
                // If PlayerTakeDamage returns false the method returns at once and the capacity is
                // left unchanged.
                if (!PlayerTakeDamage(howMuchBlood, 1, DamageType.Normal, true))
                {
                    return false;
                }
                // Continuing the example, 3 minus 3 leaves 0, so the stirge is removed from the
                // fight.
                monster.stateVariable -= howMuchBlood;
                if (monster.stateVariable <= 0)
                {
                    monster.stateVariable = 0;
                    Console.WriteLine("It's now had its fill, and flies away.");
                    // Removing the stirge from monsters takes it out of the fight rather than
                    // killing it.
                    monsters.Remove(monster);
                    return true;
                }
                return true;
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Stirge feeding on another monster, with the same d4 capped by the remaining capacity.
        /// </summary>
        private void Stirge_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                int howMuchBlood = DieRoll(DieType.d4);
                if (howMuchBlood > monster.stateVariable)
                {
                    howMuchBlood = monster.stateVariable;
                }
                Console.WriteLine("The stirge sucks " + howMuchBlood + " hit points of blood out of " + MonsterFullNameWithOrdinal(target, false) + "!");
                target.TakeDamage(howMuchBlood, DamageType.Normal, 1, null, 10, null, monster);
                // Capacity falls by the amount drunk whatever the target's state, and the stirge
                // leaves once it reaches 0.
                monster.stateVariable -= howMuchBlood;
                if (monster.stateVariable <= 0)
                {
                    monster.stateVariable = 0;
                    Console.WriteLine("It's now had its fill, and flies away.");
                    monsters.Remove(monster);
                }
            }
            else
            {
                continueAttacks = true;
            }
        }

        /// <summary>
        /// A lemure regains one hit point before each round of attacks, never above its maximum,
        /// and always attacks afterwards.
        /// </summary>
        private bool Lemure_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.HitPoints < monster.MaxHP)
            {
                monster.HitPoints++;
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// stateVariable counts breaths used; at most three, each taken on a 50% roll in place of
        /// normal attacks.
        /// </summary>
        private bool BlackDragon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // rnd.Next(1, 3) returns 1 or 2, so each round below the three-breath limit has an
            // even chance of a breath.
            if (monster.stateVariable < 3 && rnd.Next(1, 3) == 1)
            {
                continueAttacks = false;
                monster.stateVariable++;
                Console.WriteLine("The black dragon breathes a stream of acid at you!");
                if (IsImmuneToDragonBreath)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true;
                }
                // Breath damage equals the dragon's current hit points, so a wounded dragon
                // breathes weaker; for example 40 HP gives 40 damage.
                int damage = monster.HitPoints;
                // The third argument is passed as true for acid, whereas the blue dragon passes
                // true only when leather armor is worn.
                if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Acid))
                {
                    Console.WriteLine("Fortunately, you made your saving throw.");
                    // A monk who saves takes nothing; anyone else who saves takes half, so 40
                    // becomes 20, and 41 becomes 20 by integer division.
                    if (ActiveClassesInclude(CharClass.Monk))
                    {
                        return true;
                    }
                    else
                    {
                        Console.WriteLine("Unfortunately, you still take half damage.");
                        damage /= 2;
                    }
                }
                // Improved evasion halves again after the save step, so a non-monk who saves and
                // also has it takes a quarter, 40 becoming 10.
                if (HasImprovedEvasion)
                {
                    Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                    damage /= 2;
                }
                // The dragon's level is passed with the damage, and the damage result is returned
                // to the caller.
                return PlayerTakeDamage(damage, monster.Level, DamageType.Acid, false);
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Same three-breath, 50%-per-round pattern as the black dragon, with electricity damage
        /// equal to its current hit points.
        /// </summary>
        private bool BlueDragon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.stateVariable < 3 && rnd.Next(1, 3) == 1)
            {
                continueAttacks = false;
                monster.stateVariable++;
                Console.WriteLine("The blue dragon breathes a lightning bolt at you!");
                if (IsImmuneToDragonBreath)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true;
                }
                int damage = monster.HitPoints;
                // Here the third save argument is true only when the worn armor's name is exactly
                // "leather".
                if (SaveVsBreathWeapon(monster, true, armor != null && armor.Name == "leather", 0, DamageType.Electricity))
                {
                    Console.WriteLine("Fortunately, you made your saving throw.");
                    if (ActiveClassesInclude(CharClass.Monk))
                    {
                        return true;
                    }
                    else
                    {
                        Console.WriteLine("Unfortunately, you still take half damage.");
                        damage /= 2;
                    }
                }
                if (HasImprovedEvasion)
                {
                    Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                    damage /= 2;
                }
                return PlayerTakeDamage(damage, monster.Level, DamageType.Electricity, false);
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// The brass dragon breathes only while the player is not already incapacitated, so it
        /// cannot keep the player asleep by breathing again.
        /// </summary>
        private bool BrassDragon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // All three conditions must hold; a limit of three breaths is shared between the sleep
            // and fear clouds.
            if (monster.stateVariable < 3 && roundsIncapacitated < 1 && rnd.Next(1, 3) == 1)
            {
                continueAttacks = false;
                monster.stateVariable++;
                // A second even roll picks sleep gas or fear gas.
                if (rnd.Next(1, 3) == 1)
                {
                    Console.WriteLine("The brass dragon breathes a cloud of sleep gas at you!");
                    if (IsImmuneToDragonBreath || IsImmuneToGas)
                    {
                        Console.WriteLine("Fortunately, you're completely protected from it.");
                        return true;
                    }
                    if (SaveVsBreathWeapon(monster, true, false, 0, DamageType.PoisonGas))
                    {
                        Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
                        return true;
                    }
                    else
                    {
                        Console.WriteLine("You fall asleep...");
                        // A failed save leaves the player incapacitated for 2 rounds, during which
                        // the breath check above cannot pass.
                        roundsIncapacitated = 2;
                        return true;
                    }
                }
                else // fear
                {
                    Console.WriteLine("The brass dragon breathes a cloud of fear gas at you!");
                    // Resolving the fear, including its breath-weapon save, is left entirely to
                    // MonsterAttemptsToFear.
                    MonsterAttemptsToFear(monster, SaveType.BreathWeapon, true);
                    return true;
                }
            }
            continueAttacks = true;
            return true;
        }
    }
}
