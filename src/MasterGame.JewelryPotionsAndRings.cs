/*
 * Rolls random treasure: a jewelry value, a potion-style magic item and a magic ring. Each method
 * draws 1-to-100 rolls from the shared MasterGame.rnd and runs them through if/else ladders of
 * cumulative thresholds, then uses DieRoll for sub-tables that pick a variant name or numbers.
 * Potions and rings come back as GeneralMagicItem objects built from a name, two numbers, a
 * wear-slot list and the character classes allowed to use the item. The ring generator can instead
 * add gold to Instance.gold for some results and return null, so its callers must handle a null
 * item. The methods share no other state.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Picks a jewelry row from a percentile roll and rolls that row's die times its
        /// multiplier. A 1 on a d10 check can raise the value to the row maximum or move it up a
        /// row. Rows flagged hasGems may then add a gem bonus that keeps doubling, and the sum is
        /// returned as a double.
        /// </summary>
        public static double GenerateJewelry()
        {
            // Rows are ordered from cheapest to richest, because the upgrade loop below moves up a
            // row with arrayIndex++. Only the last three rows have hasGems set, so only they can
            // reach the gem bonus.
            JewelryBaseValue[] allJewelBase = new JewelryBaseValue[]
                {
                new JewelryBaseValue(DieType.d10, 100, false),
                new JewelryBaseValue(DieType.d6, 200, false),
                new JewelryBaseValue(DieType.d6, 300, false),
                new JewelryBaseValue(DieType.d6, 500, false),
                new JewelryBaseValue(DieType.d6, 1000, true),
                new JewelryBaseValue(DieType.d4x2, 1000, true),
                new JewelryBaseValue(DieType.d6, 2000, true)
                };

            int arrayIndex;

            // Random.Next with an upper bound of 101 returns 1 through 100 inclusive, which
            // matches the thresholds below.
            int indexRoll = MasterGame.rnd.Next(1, 101);

            // Cumulative thresholds give rows 0 to 6 bands of 10, 10, 20, 10, 20, 20 and 10 rolls.
            // For example, a roll of 45 fails 10, 20 and 40 and passes 50, so it selects row 3.
            if (indexRoll <= 10)
            {
                arrayIndex = 0;
            }
            else if (indexRoll <= 20)
            {
                arrayIndex = 1;
            }
            else if (indexRoll <= 40)
            {
                arrayIndex = 2;
            }
            else if (indexRoll <= 50)
            {
                arrayIndex = 3;
            }
            else if (indexRoll <= 70)
            {
                arrayIndex = 4;
            }
            else if (indexRoll <= 90)
            {
                arrayIndex = 5;
            }
            else 
            {
                arrayIndex = 6;
            }

            // The loop always assigns returnValue and sets done before it ends, so these starting
            // values only satisfy definite assignment. done is reused later by the gem loop.
            int returnValue = 0;
            bool done = false;

            // Each pass rolls the current row. Any d10 result other than 1 keeps that roll. On a
            // 1, a roll below the row maximum is raised to the maximum. A roll already at the
            // maximum moves up a row and rolls again, unless it is on the last row.
            do
            {
                // This is recomputed on every pass, so after a row change the earlier roll is
                // thrown away and not added to.
                returnValue = DieRoll(allJewelBase[arrayIndex].dieType) * allJewelBase[arrayIndex].multiplier;

                // The d10 is rolled fresh on each pass, so a chain of upgrades needs a 1 every
                // time.
                if (DieRoll(DieType.d10) != 1)
                {
                    done = true;
                }
                else if (returnValue < DieRollHighEnd(allJewelBase[arrayIndex].dieType) * allJewelBase[arrayIndex].multiplier)
                {
                    // The maximum is DieRollHighEnd for the row's die times its multiplier. For
                    // row 1, with d6 and 200, a roll of 3 gives 600 and is lifted to
                    // DieRollHighEnd(d6) × 200.
                    returnValue = DieRollHighEnd(allJewelBase[arrayIndex].dieType) * allJewelBase[arrayIndex].multiplier;
                    done = true;
                }
                else if (arrayIndex == 6)
                {
                    // Row 6 is the last entry in allJewelBase. Stopping here keeps arrayIndex++
                    // from indexing past the array.
                    done = true;
                }
                else
                {
                    // For example, row 2 (d6 × 300) at its maximum with a 1 on the d10 moves to
                    // row 3, and the next pass rolls d6 × 500 from scratch. The new value can be
                    // lower than the maximum it replaced.
                    arrayIndex++;
                }
            } while (done == false);

            

            // Stays 0 unless the gem branch runs, so rows without gems add nothing to the sum.
            int gemValue = 0;

            // hasGems is read from the final arrayIndex after any upgrades. A roll that started in
            // row 3 can therefore gain gems by moving up to row 4.
            if ((allJewelBase[arrayIndex].hasGems == true) && DieRoll(DieType.d8) == 1)
            {
                gemValue = 5000;
                // done is still true from the jewelry loop. Without this reset, the do-while would
                // stop after its first pass, and a 1 on the d6 would double the value only once.
                done = false;

                // Each 1 on a d6 doubles the gem value, and any other result stops the loop.
                do
                {
                    if (DieRoll(DieType.d6) != 1)
                    {
                        done = true;
                    }
                    else if (gemValue == 640000)
                    {
                        // The equality cap works because 5000 doubled seven times is exactly
                        // 640000 (10000, 20000, 40000, 80000, 160000, 320000, 640000). If the
                        // start value or multiplier changes, it must still land on this number.
                        done = true;
                    }
                    else
                    {
                        gemValue *= 2;
                    }
                } while (done == false);

            }

            // Both terms are int. The sum is converted to double only on return, so no fractional
            // value can appear.
            return returnValue + gemValue;
        }

        /// <summary>
        /// Builds one potion, elixir or oil as a GeneralMagicItem. A second percentile roll chooses
        /// between the potion table and the elixir/oil table, and roll1 picks the entry within that
        /// table. Some entries roll a d20 or d10 to choose a variant name and, in some cases, the
        /// numbers. Every branch returns, and every result gets an empty wear-slot list.
        /// </summary>
        public static GeneralMagicItem GeneratePotion()
        {
           
            // roll1 is drawn before the table split and reused by whichever table is chosen, so
            // its thresholds in the two ladders are independent of each other.
            int roll1 = MasterGame.rnd.Next(1, 101);

            // Rolls 1 to 65 (65 of 100) use the potion table, and 66 to 100 use the elixir/oil
            // table in the else branch.
            if (MasterGame.rnd.Next(1, 101) <= 65)
            {
                // Rolls 1 to 3 give animal control. The d20 below picks the kind of animal.
                if (roll1 <= 3)
                {
                    string animalString;

                    // d20 bands: 1 to 4, 5 to 8, 9 to 12, 13 to 15, 16 and 17, 18 and 19, and 20.
                    // The higher bands produce names that combine several animal groups.
                    switch (DieRoll(DieType.d20))
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            animalString = "mammal/marsupial";
                            break;
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            animalString = "avian";
                            break;
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            animalString = "reptile/amphibian";
                            break;
                        case 13:
                        case 14:
                        case 15:
                            animalString = "fish";
                            break;
                        case 16:
                        case 17:
                            animalString = "mammal/marsupial/avian";
                            break;
                        case 18:
                        case 19:
                            animalString = "reptile/amphibian/fish";
                            break;
                        // Pairing default with case 20 sends any value outside 1 to 19 to the last
                        // entry. It also lets the compiler see animalString assigned on every path
                        // before it is used. The later switches use the same pattern.
                        default:
                        case 20:
                            animalString = "animal";
                            break;
                    }

                    // The name is built by joining the switch result with "potion of" and
                    // "control". This class array has 14 entries and no Monk. Most potion entries
                    // reuse it, while the fighter-style potions use a shorter list.
                    return new GeneralMagicItem("potion of " + animalString + " control", 400, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 6)
                {
                    return new GeneralMagicItem("potion of clairaudience", 400, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 9)
                {
                    return new GeneralMagicItem("potion of clairvoyance", 500, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 12)
                {
                    return new GeneralMagicItem("potion of climbing", 500, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 15)
                {
                    // Delusion passes 150 and 0. It is one of the few entries whose second number
                    // is zero.
                    return new GeneralMagicItem("potion of delusion", 150, 0, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 18)
                {
                    return new GeneralMagicItem("potion of diminution", 500, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 20)
                {
                    // These defaults cover the ten single-colour results. Only the "evil" and
                    // "good" cases overwrite them.
                    int potionCost = 500;
                    int potionMarketCost = 5000;

                    string dragonValue;

                    switch (DieRoll(DieType.d20))
                    {
                        case 1:
                        case 2:
                            dragonValue = "white";
                            break;
                        case 3:
                        case 4:
                            dragonValue = "black";
                            break;
                        case 5:
                        case 6:
                        case 7:
                            dragonValue = "green";
                            break;
                        case 8:
                        case 9:
                            dragonValue = "blue";
                            break;
                        case 10:
                            dragonValue = "red";
                            break;
                        case 11:
                        case 12:
                            dragonValue = "brass";
                            break;
                        case 13:
                        case 14:
                            dragonValue = "copper";
                            break;
                        case 15:
                            dragonValue = "bronze";
                            break;
                        case 16:
                            dragonValue = "silver";
                            break;
                        case 17:
                            dragonValue = "gold";
                            break;
                        case 18:
                        case 19:
                            dragonValue = "evil";
                            // Rolls 18 and 19 ("evil") and 20 or anything unmatched ("good") raise
                            // the numbers to 9000 and 1000.
                            potionCost = 1000;
                            potionMarketCost = 9000;
                            break;
                        default:
                        case 20:
                            dragonValue = "good";
                            potionCost = 1000;
                            potionMarketCost = 9000;
                            break;
                    }

                    // The first argument is potionMarketCost and the second is potionCost, the
                    // same order as the fixed-number entries.
                    return new GeneralMagicItem("potion of " + dragonValue + " dragon control", potionMarketCost, potionCost, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 23)
                {
                    return new GeneralMagicItem("potion of ESP", 850, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 26)
                {
                    return new GeneralMagicItem("potion of extra healing", 800, 400, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 29)
                {
                    return new GeneralMagicItem("potion of fire resistance", 400, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 32)
                {
                    return new GeneralMagicItem("potion of flying", 750, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 34)
                {
                    return new GeneralMagicItem("potion of gaseous form", 400, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 36)
                {
                    // No initial values are given. Each case, including the default, assigns both
                    // numbers, which satisfies definite assignment at the return.
                    int potionCost, potionMarketCost;
                    string whoYouGonnaCallString;

                    // Giant control bands: hill 1 to 5, stone 6 to 9, frost 10 to 13, fire 14 to
                    // 17, cloud 18 and 19, and storm 20. Each step up raises the first number by
                    // 1000 and the second by 100.
                    switch (DieRoll(DieType.d20))
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            whoYouGonnaCallString = "hill";
                            potionCost = 400;
                            potionMarketCost = 1000;
                            break;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            whoYouGonnaCallString = "stone";
                            potionCost = 500;
                            potionMarketCost = 2000;
                            break;
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                            whoYouGonnaCallString = "frost";
                            potionCost = 600;
                            potionMarketCost = 3000;
                            break;
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                            whoYouGonnaCallString = "fire";
                            potionCost = 700;
                            potionMarketCost = 4000;
                            break;
                        case 18:
                        case 19:
                            whoYouGonnaCallString = "cloud";
                            potionCost = 800;
                            potionMarketCost = 5000;
                            break;
                        default:
                        case 20:
                            whoYouGonnaCallString = "storm";
                            potionCost = 900;
                            potionMarketCost = 6000;
                            break;

                    }

                    return new GeneralMagicItem("potion of " + whoYouGonnaCallString + " giant control", potionMarketCost, potionCost, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 39)
                {
                    string whoYouGonnaCallString;
                    // Here potionCost is not a final price. It is an increment added to fixed
                    // bases in the return below.
                    int potionCost = 0;

                    // The bands differ from giant control: hill 1 to 6, stone 7 to 10, frost 11 to
                    // 14, fire 15 to 17, cloud 18 and 19, and storm 20. The increment rises by 100
                    // per step, starting at 0 for hill.
                    switch (DieRoll(DieType.d20))
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            whoYouGonnaCallString = "hill";
                            potionCost = 0;
                            break;
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            whoYouGonnaCallString = "stone";
                            potionCost = 100;
                            break;
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                            whoYouGonnaCallString = "frost";
                            potionCost = 200;
                            break;
                        case 15:
                        case 16:
                        case 17:
                            whoYouGonnaCallString = "fire";
                            potionCost = 300;
                            break;
                        case 18:
                        case 19:
                            whoYouGonnaCallString = "cloud";
                            potionCost = 400;
                            break;
                        default:
                        case 20:
                            whoYouGonnaCallString = "storm";
                            potionCost = 500;
                            break;

                    }

                    // The first number is 900 plus the increment, and the second is 500 plus half
                    // of it. Frost (200) gives 1100 and 600, and storm (500) gives 1400 and 750.
                    // Every increment is even, so the integer division never truncates. Only six
                    // fighter-style classes may use this potion.
                    return new GeneralMagicItem("potion of " + whoYouGonnaCallString + " giant strength", 900 + potionCost, 500 + (potionCost / 2), new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger });
                }
                else if (roll1 <= 41)
                {
                    return new GeneralMagicItem("potion of growth", 300, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 47)
                {
                    // Healing covers rolls 42 to 47, a band of six, wider than the three-wide
                    // bands around it.
                    return new GeneralMagicItem("potion of healing", 400, 200, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 49)
                {
                    // Heroism uses the same six-class list as giant strength, so casters and
                    // thieves are excluded.
                    return new GeneralMagicItem("potion of heroism", 500, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger });
                }
                else if (roll1 <= 51)
                {
                    // Bands: dwarf 1 and 2, elf/half-elf 3 and 4, gnome 5 and 6, halfling 7 and 8,
                    // half-orc 9 and 10, human 11 to 16, humanoid 17 to 19, and the combined
                    // elf/half-elf/human on 20. All of these share the numbers 900 and 500.
                    string whoYouGonnaCallString;

                    switch (DieRoll(DieType.d20))
                    {
                        case 1:
                        case 2:
                            whoYouGonnaCallString = "dwarf";
                            break;
                        case 3:
                        case 4:
                            whoYouGonnaCallString = "elf/half-elf";
                            break;
                        case 5:
                        case 6:
                            whoYouGonnaCallString = "gnome";
                            break;
                        case 7:
                        case 8:
                            whoYouGonnaCallString = "halfling";
                            break;
                        case 9:
                        case 10:
                            whoYouGonnaCallString = "half-orc";
                            break;
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            whoYouGonnaCallString = "human";
                            break;
                        case 17:
                        case 18:
                        case 19:
                            whoYouGonnaCallString = "humanoid";
                            break;
                        default:
                        case 20:
                            whoYouGonnaCallString = "elf/half-elf/human";
                            break;

                    }

                    return new GeneralMagicItem("potion of " + whoYouGonnaCallString + " control", 900, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 57)
                {
                    // Invulnerability covers rolls 52 to 57 and is limited to the same six classes
                    // as heroism.
                    return new GeneralMagicItem("potion of invulnerability", 500, 350, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger });
                }
                else if (roll1 <= 60)
                {
                    return new GeneralMagicItem("potion of levitation", 400, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 63)
                {
                    return new GeneralMagicItem("potion of longevity", 1000, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 81)
                {
                    // Polymorph covers rolls 64 to 81, the widest potion band at 18 values. Like
                    // poison below, it carries 0 for both numbers.
                    return new GeneralMagicItem("potion of polymorph (self)", 0, 0, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 84)
                {
                    return new GeneralMagicItem("potion of poison", 0, 0, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 87)
                {
                    return new GeneralMagicItem("potion of speed", 450, 200, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 90)
                {
                    // Super-heroism covers rolls 88 to 90 and is limited to the same six classes.
                    return new GeneralMagicItem("potion of super-heroism", 750, 450, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.ExRanger });
                }
                else if (roll1 <= 97)
                {
                    string whoYouGonnaCallString;

                    // Rolls 91 to 97 use a d10 with one undead name per face. Face 10 or any
                    // unmatched value gives "zombie", and every name shares 2500 and 700.
                    switch (DieRoll(DieType.d10))
                    {
                        case 1:
                            whoYouGonnaCallString = "ghast";
                            break;
                        case 2:
                            whoYouGonnaCallString = "ghost";
                            break;
                        case 3:
                            whoYouGonnaCallString = "ghoul";
                            break;
                        case 4:
                            whoYouGonnaCallString = "shadow";
                            break;
                        case 5:
                            whoYouGonnaCallString = "skeleton";
                            break;
                        case 6:
                            whoYouGonnaCallString = "spectre";
                            break;
                        case 7:
                            whoYouGonnaCallString = "wight";
                            break;
                        case 8:
                            whoYouGonnaCallString = "wraith";
                            break;
                        case 9:
                            whoYouGonnaCallString = "vampire";
                            break;
                        default:
                        case 10:
                            whoYouGonnaCallString = "zombie";
                            break;

                    }

                    return new GeneralMagicItem("potion of " + whoYouGonnaCallString + " control", 2500, 700, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else
                {
                    // Reached on rolls 98 to 100. Every potion-table path returns, so no code
                    // after the ladders runs.
                    return new GeneralMagicItem("potion of water breathing", 900, 400, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger } );

                }
            }
            else //Elixir or Oil
            {
                // The same roll1 is read against a separate ladder: health 1 to 5, life 6 to 15,
                // youth 16 to 25, acid resistance 26 to 35, fiery burning 36 to 49, ventriloquism
                // 50 to 95, and vitality 96 to 100.
                if (roll1 <= 5)
                {
                    return new GeneralMagicItem("elixir of health", 2000, 350, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 15)
                {
                    return new GeneralMagicItem("elixir of life", 2500, 250, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 25)
                {
                    return new GeneralMagicItem("elixir of youth", 10000, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 35)
                {
                    return new GeneralMagicItem("oil of acid resistance", 5000, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 49)
                {
                    return new GeneralMagicItem("oil of fiery burning", 4000, 500, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else if (roll1 <= 95)
                {
                    // Despite the elixir/oil branch, this band (50 to 95, the largest at 46
                    // values) and the final one return items named as potions.
                    return new GeneralMagicItem("potion of ventriloquism", 800, 200, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger });
                }
                else
                {
                    // Rolls 96 to 100. Like every entry in this table, it uses the 14-class list
                    // without Monk.
                    return new GeneralMagicItem("potion of vitality", 2500, 300, new List<MagicItemWearSlot>(), new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.ExRanger } );
                }
            }

            
        }

        /// <summary>
        /// Picks a ring from two percentile rolls. For certain results it prints a message, credits
        /// gold to Instance.gold and returns no item. The first split sends 67 of 100 rolls to the
        /// main table. The rest choose between two rings using roll1 alone.
        /// </summary>
        public static GeneralMagicItem GenerateMagicRing()
        {
            // Stays null when a branch only adds gold, so a null return means the reward was paid
            // straight into Instance.gold.
            GeneralMagicItem returnMe = null;

            int roll1 = MasterGame.rnd.Next(1, 101);

            // Rolls 1 to 67 use the main ten-band ladder on roll1. Rolls 68 to 100 go to the
            // two-way split at the bottom, which also tests roll1 against 67.
            if (MasterGame.rnd.Next(1, 101) <= 67)
            {
                if (roll1 <= 5)
                {
                    // Rolls 1 to 5. Nothing is assigned to returnMe, and the only effect is the
                    // console text and the gold added below.
                    Console.WriteLine("A ring of contrariness!");
                    Console.WriteLine("*Whew* ... good thing you recognized it as a cursed item before you tried it!");
                    Console.WriteLine("It'll still be worth 1000 g.p. to some poor sucker back in town, though.");
                    // This changes shared game state while the method is still running, so the
                    // gold is added even if the caller ignores the null return.
                    Instance.gold = Instance.gold + 1000;
                }
                else if (roll1 <= 12)
                {
                    Console.WriteLine("A ring of delusion!");
                    Console.WriteLine("Boy, it's sure lucky you you recognized it as a cursed item!");
                    Console.WriteLine("It'll still be worth 2000 g.p. to some poor sucker back home, though.");
                    // Rolls 6 to 12 add 2000, twice the amount of the other two gold-only results.
                    Instance.gold = Instance.gold + 2000;
                }
                else if (roll1 <= 27)
                {
                    // Rings list both ring slots as wear slots. Their class array has 15 entries,
                    // the potion list plus Monk.
                    returnMe = new GeneralMagicItem("ring of fire resistance", 5000, 1000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 40)
                {
                    returnMe = new GeneralMagicItem("ring of invisibility", 7500, 1500, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 60)
                {
                    // A separate percentile roll chooses the protection bonus. It is drawn only
                    // inside this band (roll1 41 to 60).
                    int roll2 = MasterGame.rnd.Next(1,101);

                    string bonus;

                    // These tests use < where the other ladders use <=. Bands: +1 on 1 to 70, +2
                    // on 71 to 82, the +2 radius on 83 only, +3 on 84 to 90, the +3 radius on 91
                    // only, +4/+2 on 92 to 97, and +5/+1 on 98 to 100.
                    if (roll2 < 71)
                    {
                        bonus = "+1";
                    }
                    else if (roll2 < 83)
                    {
                        bonus = "+2";
                    }
                    else if (roll2 < 84)
                    {
                        bonus = "+2 (in a 5' radius)";
                    }
                    else if (roll2 < 91)
                    {
                        bonus = "+3";
                    }
                    else if (roll2 < 92)
                    {
                        bonus = "+3 (in a 5' radius)";
                    }
                    else if (roll2 < 98)
                    {
                        bonus = "+4 on AC, +2 on saving throws";
                    }
                    else
                    {
                        bonus = "+5 on AC, +1 on saving throws";
                    }

                    // Pricing compares the exact text "+1". That bonus gets 10000 and 2000, and
                    // every other bonus string gets 20000 and 4000, so editing the "+1" literal
                    // above would change the price.
                    returnMe = new GeneralMagicItem(bonus + " ring of protection",
                        bonus == "+1" ? 10000 : 20000,
                        bonus == "+1" ? 2000 : 4000,
                        new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 61)
                {
                    // Roll 61 only. A 1 on a d10 gives the vampiric name, and both names carry the
                    // same numbers and slots.
                    returnMe = new GeneralMagicItem(DieRoll(DieType.d10) == 1 ? "vampiric regeneration ring" : "ring of regeneration", 40000, 5000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 63)
                {
                    returnMe = new GeneralMagicItem("ring of shooting stars", 15000, 3000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 85)
                {
                    returnMe = new GeneralMagicItem("ring of warmth", 5000, 1000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
                else if (roll1 <= 98)
                {
                    // Rolls 86 to 98. Like contrariness, this adds 1000 gold and leaves returnMe
                    // null.
                    Console.WriteLine("A ring of weakness!");
                    Console.WriteLine("Thank goodness you can tell cursed items just by looking at them.");
                    Console.WriteLine("It'll still sell for 1000 g.p. back in town, though.  Suckers.");
                    Instance.gold = Instance.gold + 1000;
                }
                else
                {
                    // Rolls 99 and 100 give the highest first number in the main table apart from
                    // regeneration.
                    returnMe = new GeneralMagicItem("ring of x-ray vision", 35000, 4000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
                }
            }
            else if (roll1 <= 67)
            {
                // Reached when the table roll was 68 or higher and roll1 is 1 to 67. The same 67
                // cutoff is reused on a different roll.
                returnMe = new GeneralMagicItem("ring of mind shielding", 5000, 500, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
            }
            else
            {
                // Reached when both the table roll and roll1 are above 67.
                returnMe = new GeneralMagicItem("ring of shocking grasp", 5000, 1000, new List<MagicItemWearSlot>() { MagicItemWearSlot.MainHandRing, MagicItemWearSlot.OffHandRing }, new CharClass[]{ CharClass.Cavalier,
CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Barbarian, CharClass.Ranger, CharClass.MagicUser,
                     CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.Assassin, CharClass.Bard, CharClass.Monk, CharClass.ExRanger });
            }

            // This is null after the three gold-only results and a GeneralMagicItem otherwise.
            return returnMe;
        }
    }
}
