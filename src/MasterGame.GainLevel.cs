/*
 * Advances one class record of the character by one level and applies what comes with it, asking
 * the player at the console wherever a choice is needed. GainLevel may first offer a 5th-level
 * thief an irreversible switch to thief-acrobat. It then raises the level, scans the retired
 * classes, checks the racial cap and rolls hit points. Cavaliers and paladins also pick weapons
 * and grow abilities, and spells are refreshed last. RestoreDrainedLevel gives back one drained
 * level and its hit die. Both change the passed CharClassInfo as well as fields shared on
 * MasterGame such as stats and exceptionalStats.
 */
namespace HUtMSiTaPOttNR
{
    using System;

    public partial class MasterGame
    {
        public void GainLevel(CharClassInfo c)
        {
            // The offer applies only to the step from 5th to 6th level. It needs stats[3] at 16 or
            // more and stats[0] at 15 or more, with bardToBe unset. Later code treats index 3 as
            // dexterity and index 0 as strength.
            if (c.char_class == CharClass.Thief && c.level == 5 && stats[3] >= 16 && stats[0] >= 15 && !bardToBe)
            {
                System.Console.WriteLine("Instead of becoming a 6th level thief, you have the option to change");
                System.Console.WriteLine("sub-classes and train to become a 6th level thief-acrobat.  This is");
                System.Console.WriteLine("the only time you'll get this opportunity.  If you choose to pursue");
                System.Console.WriteLine("the path of the thief-acrobat, your normal thieving abilities will");
                System.Console.WriteLine("never progress beyond 5th level, but you'll gain acrobatic abilities");
                System.Console.WriteLine("not available to a normal thief.");
                // The extra warning shows only for exactly two classes: a retired fighter of level
                // 5 to 7 first, and a thief second.
                if (this.classes.Length == 2 && this.classes[0].char_class == CharClass.Fighter && this.classes[0].level >= 5 && this.classes[0].level < 8 && this.classes[0].retired && this.classes[1].char_class == CharClass.Thief)
                {
                    System.Console.WriteLine("You will also give up the opportunity to become a bard if you do this.");
                }

                System.Console.WriteLine();
                bool flag;
                bool flag2;
                // flag2 holds the answer and flag the confirmation. The loop asks both questions
                // again until the confirmation is yes, so declining the confirmation restarts the
                // whole question.
                do
                {
                    System.Console.Write("Do you want to become a thief-acrobat");
                    flag2 = Program.YesNo();
                    System.Console.Write("This choice is irrevocable!  Are you absolutely sure you do");
                    // When the player has declined, the confirmation reads "are you absolutely
                    // sure you don't".
                    if (!flag2)
                    {
                        System.Console.Write("n't");
                    }

                    flag = Program.YesNo();
                }
                while (!flag);
                // Only the class changes here. The level increment below runs either way, so a new
                // thief-acrobat starts at 6th level.
                if (flag2)
                {
                    c.char_class = CharClass.ThiefAcrobat;
                }
            }

            c.level++;
            // Each gained level uses up one pending restorable drain; for example, 2 drained
            // levels become 1. This leaves fewer levels for RestoreDrainedLevel to give back.
            if (c.restorableLevelsDrained > 0)
            {
                c.restorableLevelsDrained--;
            }

            // After the loop this holds the highest-level retired class, with the first one
            // winning ties because the test is strict. It stays null when no class is retired.
            CharClassInfo charClassInfo = null;
            for (int i = 0; i < this.classes.Length; i++)
            {
                if (this.classes[i].retired)
                {
                    if (charClassInfo == null || this.classes[i].level > charClassInfo.level)
                    {
                        charClassInfo = this.classes[i];
                    }

                    // A forbidden retired class is unlocked once its level is strictly below the
                    // new level. A retired fighter of level 5 unlocks when this class reaches 6,
                    // but not at 5.
                    if (!this.classes[i].abilitiesUsable && this.classes[i].level < c.level)
                    {
                        this.classes[i].abilitiesUsable = true;
                        System.Console.WriteLine("Your old " + this.classCatalog[(int)this.classes[i].char_class].name + " class is no longer forbidden from use.  Yay.");
                    }
                }
            }

            System.Console.WriteLine("After a week of rigorous training, you are now a");
            System.Console.WriteLine(this.GetLevelsAndClassesName() + "!");
            Program.PlayAudioFile("LevelGain.mid", true);
            // The second argument is true only for a single-class character. Reaching or passing
            // the cap stops XP gain; otherwise earningXP is set back to true.
            if (c.level >= this.GetRacialLevelLimit(c.char_class, this.classes.Length == 1))
            {
                c.reachedRacialLevelLimit = true;
                c.earningXP = false;
                System.Console.WriteLine("This is the maximum level as a " + this.classCatalog[(int)c.char_class].name + " that a " + this.races[(int)this.race].name + " can attain.");
            }
            else
            {
                c.earningXP = true;
            }

            int num;
            // The hit-point roll receives the highest retired level, or 0 if none is retired,
            // along with the new level. Only a positive result is kept in hitDieRolls.
            if (charClassInfo != null)
            {
                this.classCatalog[(int)c.char_class].RollHitPointsGainedForLevel(charClassInfo.level, c.level, c.char_class, out num);
            }
            else
            {
                this.classCatalog[(int)c.char_class].RollHitPointsGainedForLevel(0, c.level, c.char_class, out num);
            }

            if (num > 0)
            {
                c.hitDieRolls.Add(num);
            }

            System.Console.WriteLine("Your hit points have now risen to " + this.MaxHP + ".");
            // For both classes, level 3 brings a sword choice and level 5 a horseman's weapon
            // choice; other levels skip both. The ability growth below runs at every level.
            if (c.char_class == CharClass.Cavalier || c.char_class == CharClass.Paladin)
            {
                int weaponNum;
                int num5;
                if (c.level == 3)
                {
                    System.Console.WriteLine("You must now choose a Weapon of Choice.  You will get a to-hit bonus,");
                    System.Console.WriteLine("and attack more rapidly, whenever you wield this kind of weapon.");
                    System.Console.WriteLine("The allowed choices are:");
                    string[] array = new string[3]
                    {
                        "broad sword",
                        "long sword",
                        "scimitar"
                    };
                    for (int i = 0; i < array.Length; i++)
                    {
                        System.Console.WriteLine("[" + (i + 1) + "] " + array[i]);
                    }

                    // Input that is not a number, or is out of range, jumps to the loop test with
                    // sure still false and so asks again. The loop ends only on a confirmed yes,
                    // so weaponNum is a valid index afterwards.
                    bool sure = false;
                    do
                    {
                        System.Console.Write("Your choice? ");
                        if (!int.TryParse(System.Console.ReadLine(), out weaponNum))
                        {
                            System.Console.WriteLine("That's not right!  That's not even wrong!");
                            continue;
                        }

                        if (weaponNum < 1 || weaponNum > array.Length)
                        {
                            System.Console.WriteLine("Does that look like one of the choices, " + this.name + " the pea-brain?");
                            continue;
                        }

                        System.Console.WriteLine("Are you absolutely sure you want to take the " + array[weaponNum - 1]);
                        System.Console.Write("as your weapon of choice?  You won't get to change your mind later!");
                        sure = Program.YesNo();
                    }
                    while (!sure);

                    // The weapon is stored by its display name, not by its index.
                    c.cavalierWeaponOfChoice_sword = array[weaponNum - 1];
                    System.Console.WriteLine("Done!  The " + c.cavalierWeaponOfChoice_sword + " is now your first weapon of choice.");
                }
                else if (c.level == 5)
                {
                    System.Console.WriteLine("You must now choose a second Weapon of Choice.  The allowed choices are:");
                    string[] array2 = new string[3]
                    {
                        "horseman's mace",
                        "horseman's flail",
                        "horseman's military pick"
                    };
                    for (int j = 0; j < array2.Length; j++)
                    {
                        System.Console.WriteLine("[" + (j + 1) + "] " + array2[j]);
                    }

                    bool sure = false;
                    do
                    {
                        System.Console.Write("Your choice? ");
                        if (!int.TryParse(System.Console.ReadLine(), out weaponNum))
                        {
                            System.Console.WriteLine("That's not right!  That's not even wrong!");
                            continue;
                        }

                        if (weaponNum < 1 || weaponNum > array2.Length)
                        {
                            System.Console.WriteLine("Does that look like one of the choices, " + this.name + " the pea-brain?");
                            continue;
                        }

                        System.Console.WriteLine("Are you absolutely sure you want to take the " + array2[weaponNum - 1] + " as");
                        System.Console.Write("your second weapon of choice?  You won't get to change your mind later!");
                        sure = Program.YesNo();
                    }
                    while (!sure);

                    c.cavalierWeaponOfChoice_horsemans = array2[weaponNum - 1];
                    System.Console.WriteLine("Done!  The " + c.cavalierWeaponOfChoice_horsemans + " is now your last weapon of choice.");
                }

                // A single roll is reused for every ability raised below at this level.
                num5 = DieRoll(DieType.d10x2);
                // At 18 with exceptional strength below 100, the roll is added and capped at 100,
                // and the message reports the real gain. For example, 95 plus 12 is capped to 100
                // and reported as 5.
                if (this.stats[0] >= 18 && this.exceptionalStats[0] < 100)
                {
                    int num2 = this.exceptionalStats[0];
                    this.exceptionalStats[0] += num5;
                    if (this.exceptionalStats[0] > 100)
                    {
                        this.exceptionalStats[0] = 100;
                    }

                    System.Console.WriteLine("As a cavalier (or paladin), your exceptional strength just increased by " + (this.exceptionalStats[0] - num2) + ".");
                }
                else if (this.stats[0] < this.races[(int)this.race].maxStats[0] && this.stats[0] < 18)
                {
                    this.exceptionalStats[0] += num5;
                    if (this.exceptionalStats[0] >= 100)
                    {
                        this.exceptionalStats[0] -= 100;
                        if (this.PermanentlyIncreaseStatByOne(Abilities.Str))
                        {
                            System.Console.WriteLine("As a cavalier (or paladin), your strength just increased by 1.");
                        }
                    }
                }

                // Same rules for index 3 using Abilities.Dex. The capped branch prints no message
                // here.
                if (this.stats[3] >= 18 && this.exceptionalStats[3] < 100)
                {
                    this.exceptionalStats[3] += num5;
                    if (this.exceptionalStats[3] > 100)
                    {
                        this.exceptionalStats[3] = 100;
                    }
                }
                else if (this.stats[3] < this.races[(int)this.race].maxStats[3] && this.stats[3] < 18)
                {
                    this.exceptionalStats[3] += num5;
                    if (this.exceptionalStats[3] >= 100)
                    {
                        this.exceptionalStats[3] -= 100;
                        if (this.PermanentlyIncreaseStatByOne(Abilities.Dex))
                        {
                            System.Console.WriteLine("As a cavalier (or paladin), your dexterity just increased by 1.");
                        }
                    }
                }

                // Same rules for index 4 using Abilities.Con.
                if (this.stats[4] >= 18 && this.exceptionalStats[4] < 100)
                {
                    this.exceptionalStats[4] += num5;
                    if (this.exceptionalStats[4] > 100)
                    {
                        this.exceptionalStats[4] = 100;
                    }
                }
                else if (this.stats[4] < this.races[(int)this.race].maxStats[4] && this.stats[4] < 18)
                {
                    this.exceptionalStats[4] += num5;
                    if (this.exceptionalStats[4] >= 100)
                    {
                        this.exceptionalStats[4] -= 100;
                        if (this.PermanentlyIncreaseStatByOne(Abilities.Con))
                        {
                            System.Console.WriteLine("As a cavalier (or paladin), your consitution just increased by 1.");
                        }
                    }
                }

                // Only paladins also grow index 5, using Abilities.Cha, under the same two rules.
                if (c.char_class == CharClass.Paladin)
                {
                    if (this.stats[5] >= 18 && this.exceptionalStats[5] < 100)
                    {
                        this.exceptionalStats[5] += num5;
                        if (this.exceptionalStats[5] > 100)
                        {
                            this.exceptionalStats[5] = 100;
                        }
                    }
                    else if (this.stats[5] < this.races[(int)this.race].maxStats[5] && this.stats[5] < 18)
                    {
                        this.exceptionalStats[5] += num5;
                        if (this.exceptionalStats[5] >= 100)
                        {
                            this.exceptionalStats[5] -= 100;
                            if (this.PermanentlyIncreaseStatByOne(Abilities.Cha))
                            {
                                System.Console.WriteLine("As a or paladin, your charisma just increased by 1.");
                            }
                        }
                    }
                }
            }

            // This call runs last, so it sees the final level and any switch to ThiefAcrobat made
            // above.
            this.GetNewSpellsInSpellBook(c);
        }

        /// <summary>
        /// Both the level and the drain counter change without checking that the counter is
        /// positive, so each call stands for one restorable drained level.
        /// </summary>
        private void RestoreDrainedLevel(CharClassInfo classInfo)
        {
            classInfo.level++;
            classInfo.restorableLevelsDrained--;
            // XP is only raised, never lowered, to the threshold of the restored level. If that
            // threshold were 5000, XP of 3200 would become 5000, while 6000 would stay.
            int num = this.classCatalog[(int)classInfo.char_class].XPRequiredForLevel(classInfo.level);
            if (classInfo.XP < num)
            {
                classInfo.XP = num;
            }

            System.Console.WriteLine("You feel strong as an Irish spring!");
            // Unlike GainLevel, the first argument here comes from firstLevelForHitDice minus one
            // rather than the highest retired level. As before, only a positive roll is kept.
            this.classCatalog[(int)classInfo.char_class].RollHitPointsGainedForLevel(classInfo.firstLevelForHitDice - 1, classInfo.level, classInfo.char_class, out var num2);
            if (num2 > 0)
            {
                classInfo.hitDieRolls.Add(num2);
            }

            System.Console.WriteLine("You are now, once again, a " + OrdinalName(classInfo.level) + " level " + this.classCatalog[(int)classInfo.char_class].name + ", and");
            System.Console.WriteLine("your hit points have now risen to " + this.MaxHP + ".");
        }
    }
}
