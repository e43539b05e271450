/*
 * Turns percentile rolls into magic shield, armor, weapon and miscellaneous magic item treasure
 * for the character, and prints each find to the console. Every method walks a chain of cumulative
 * thresholds on a 1–100 roll, and the armor and weapon methods first make a separate 1–100 roll
 * that picks one of two halves of their table. Kept items are added to the shared shields and
 * weapons lists or replace the armor field. Missile weapons, ammunition, cursed items and armor
 * the character cannot or will not wear are converted into gold instead. GetMagicArmorTreasure
 * passes some of its rolls to GetMagicShieldTreasure with the roll value unchanged, and the two
 * table methods return null whenever the find was paid out as gold.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Maps the given roll onto a shieldCatalog entry and a pair of bonus values, prints the
        /// shield's FullName and adds it to shields; no class, race or size check is made here. The
        /// tests are cumulative, so the first upper bound the roll does not exceed decides the row:
        /// with 30 the bounds 17, 21 and 23 fail and the 84 test picks entry 3 at +1. When
        /// GetMagicArmorTreasure calls this method it passes a roll already narrowed to 12–23 or
        /// 76–100, so only part of the table is reachable from there.
        /// </summary>
        private void GetMagicShieldTreasure(int percentileDieRoll)
        {
            Shield s;

            // Rolls 1–17 give entry 1 at +1, 18–21 at +2 and 22–23 at +3; any value at or below
            // 17, including zero or a negative, also lands in this first row.
            if (percentileDieRoll <= 17)
            {
                s = new Shield(shieldCatalog[1], 1, 1, true);
            }
            else if (percentileDieRoll <= 21)
            {
                s = new Shield(shieldCatalog[1], 2, 2, true);
            }
            else if (percentileDieRoll <= 23)
            {
                s = new Shield(shieldCatalog[1], 3, 3, true);
            }
            else if (percentileDieRoll <= 84)
            {
                // Entry 3 covers 24–84, the widest band, and its bonus climbs by one per row up to
                // +5 at exactly 96, with each higher bonus getting fewer rolls.
                s = new Shield(shieldCatalog[3], 1, 1, true);
            }
            else if (percentileDieRoll <= 89)
            {
                s = new Shield(shieldCatalog[3], 2, 2, true);
            }
            else if (percentileDieRoll <= 93)
            {
                s = new Shield(shieldCatalog[3], 3, 3, true);
            }
            else if (percentileDieRoll <= 95)
            {
                s = new Shield(shieldCatalog[3], 4, 4, true);
            }
            else if (percentileDieRoll <= 96)
            {
                s = new Shield(shieldCatalog[3], 5, 5, true);
            }
            else if (percentileDieRoll <= 97)
            {
                // Only a roll of exactly 97 uses entry 4, and it is the one row whose two bonus
                // values differ, 1 and 4.
                s = new Shield(shieldCatalog[4], 1, 4, true);
            }
            else
            {
                // Rolls 98–100, and any value above 97, fall through to entry 3 with both bonus
                // values at -1.
                s = new Shield(shieldCatalog[3], -1, -1, true);
            }

            // The name printed is whatever FullName the Shield constructor derived from the entry
            // and the two bonus values.
            Console.WriteLine("A " + s.FullName + " shield!");
            // Every shield reaches the list, including the -1 result, because nothing between
            // construction and this line can reject it.
            shields.Add(s);
        }

        /// <summary>
        /// Rolls a magic armor find, then either sells it, keeps it, pays out the cursed plate, or
        /// hands the roll to the shield table. The size is rolled first, one 1–100 roll picks the
        /// row and an independent 1–100 roll picks which half of the table is read. Once the row is
        /// fixed the Armor is built and may have its bonus stepped down. Three checks then run in
        /// order: size and CanWear, existing protection, then the paladin or cavalier downgrade
        /// rule. The first check that fails sells the new armor for its Cost and returns; only if
        /// all pass is the old armor sold and replaced.
        /// </summary>
        private void GetMagicArmorTreasure()
        {
            // Bonus handed to the Armor constructor; it can be lowered later by the cost loop.
            int plus;
            // Catalog entry found by name; its cost field is the reference price for the cost
            // loop.
            ArmorCatalogEntry ace;
            ArmorSize s;
            int percentileDieRoll;

            // The size is rolled on every call, even when the find ends as a shield or as the
            // cursed plate, and is later compared with the size for the character's race.
            s = PickRandomArmorSize();
            // This roll picks the row; the split roll on the next line is independent, so each
            // half sees the full 1–100 range.
            percentileDieRoll = rnd.Next(1, 101);

            // Split rolls of 1–50 read the first half of the table and 51–100 the second.
            if (rnd.Next(1, 101) <= 50)
            {
                // First half, chain mail: 1–5 give +1, 6–9 +2 and 10–11 +3.
                if (percentileDieRoll <= 5)
                {
                    ace = FindArmorTypeByName("chain mail");
                    plus = 1;
                }
                else if (percentileDieRoll <= 9)
                {
                    ace = FindArmorTypeByName("chain mail");
                    plus = 2;
                }
                else if (percentileDieRoll <= 11)
                {
                    ace = FindArmorTypeByName("chain mail");
                    plus = 3;
                }
                else if (percentileDieRoll <= 19)
                {
                    // Rolls 12–19 give +1 leather.
                    ace = FindArmorTypeByName("leather");
                    plus = 1;
                }
                else if (percentileDieRoll <= 26)
                {
                    // Rolls 20–26 give +1 plate mail and 27–32 the +2 row; the following rows
                    // narrow to 33–35 for +3, 36–37 for +4 and 38 alone for +5.
                    ace = FindArmorTypeByName("plate mail");
                    plus = 1;
                }
                else if (percentileDieRoll <= 26)
                {
                    ace = FindArmorTypeByName("plate mail");
                    plus = 1;
                }
                else if (percentileDieRoll <= 32)
                {
                    ace = FindArmorTypeByName("plate mail");
                    plus = 2;
                }
                else if (percentileDieRoll <= 35)
                {
                    ace = FindArmorTypeByName("plate mail");
                    plus = 3;
                }
                else if (percentileDieRoll <= 37)
                {
                    ace = FindArmorTypeByName("plate mail");
                    plus = 4;
                }
                else if (percentileDieRoll <= 38)
                {
                    ace = FindArmorTypeByName("plate mail");
                    plus = 5;
                }
                else
                {
                    // Rolls 39–44 are the cursed plate: no Armor is built, a flat 1500 gold is
                    // added and the method returns before the size and wear checks.
                    if (percentileDieRoll <= 44)
                    {
                        //plate mail of vulnerability
                        Console.WriteLine("Plate mail of vulnerability!");
                        Console.WriteLine("Good thing you can tell a cursed item when you see one!");
                        Console.WriteLine("It'll still sell for 1500 gold pieces, though.");
                        // This amount is added straight to gold and never compared with any
                        // armor's Cost.
                        gold += 1500;
                        return;
                    }
                    else
                    {
                        // Rolls 45–50 give ring mail, 51–59 scale mail in two bonus steps, 60–69
                        // splint mail in four steps and 70–75 studded leather.
                        if (percentileDieRoll <= 50)
                        {
                            ace = FindArmorTypeByName("ring mail");
                            plus = 1;
                        }
                        else if (percentileDieRoll <= 55)
                        {
                            ace = FindArmorTypeByName("scale mail");
                            plus = 1;
                        }
                        else if (percentileDieRoll <= 59)
                        {
                            ace = FindArmorTypeByName("scale mail");
                            plus = 2;
                        }
                        else if (percentileDieRoll <= 63)
                        {
                            ace = FindArmorTypeByName("splint mail");
                            plus = 1;
                        }
                        else if (percentileDieRoll <= 66)
                        {
                            ace = FindArmorTypeByName("splint mail");
                            plus = 2;
                        }
                        else if (percentileDieRoll <= 68)
                        {
                            ace = FindArmorTypeByName("splint mail");
                            plus = 3;
                        }
                        else if (percentileDieRoll <= 69)
                        {
                            ace = FindArmorTypeByName("splint mail");
                            plus = 4;
                        }
                        else if (percentileDieRoll <= 75)
                        {
                            ace = FindArmorTypeByName("studded leather");
                            plus = 1;
                        }
                        else
                        {
                            // Rolls 76–100 become a shield and the same roll is passed on, so the
                            // shield table sees only 76–100 here: 76–84 give entry 3 at +1, 85–89
                            // +2, 90–93 +3, 94–95 +4, 96 +5, 97 entry 4 and 98–100 the -1 shield.
                            this.GetMagicShieldTreasure(percentileDieRoll);
                            // The return is needed because ace and plus are never set on this
                            // path, so the Armor construction below cannot run.
                            return;
                        }
                    }
                }
            }
            else
            {
                // Second half: each test names both ends of its range, and the ranges run from 1
                // to 100 without gaps, so exactly one row matches every roll.
                if (percentileDieRoll <= 7)
                {
                    // Rolls 1–7 give +1 and 8–11 +2 bronze plate mail.
                    ace = FindArmorTypeByName("bronze plate mail");
                    plus = 1;
                }
                else if ((percentileDieRoll >= 8) && (percentileDieRoll <= 11))
                {
                    ace = FindArmorTypeByName("bronze plate mail");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 12) && (percentileDieRoll <= 23))
                {
                    // Rolls 12–23 become a shield with the same roll, which reaches only the first
                    // shield rows: 12–17 give entry 1 at +1, 18–21 at +2 and 22–23 at +3.
                    this.GetMagicShieldTreasure(percentileDieRoll);
                    return;
                }
                else if ((percentileDieRoll== 24) || (percentileDieRoll == 25)) //chain mail +4 per Moldvay
                {
                    ace = FindArmorTypeByName("chain mail");
                    plus = 4;
                }
                else if ((percentileDieRoll >= 26) && (percentileDieRoll <= 31))
                {
                    // Elfin chain mail occupies 26–41, and each higher bonus gets fewer rolls: six
                    // for +1, four for +2, three for +3, two for +4 and one for +5.
                    ace = FindArmorTypeByName("elfin chain mail");
                    plus = 1;
                }
                else if ((percentileDieRoll >= 32) && (percentileDieRoll <= 35))
                {
                    ace = FindArmorTypeByName("elfin chain mail");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 36) && (percentileDieRoll <= 38))
                {
                    ace = FindArmorTypeByName("elfin chain mail");
                    plus = 3;
                }
                else if ((percentileDieRoll >= 39) && (percentileDieRoll <= 40))
                {
                    ace = FindArmorTypeByName("elfin chain mail");
                    plus = 4;
                }
                else if (percentileDieRoll == 41)
                {
                    ace = FindArmorTypeByName("elfin chain mail");
                    plus = 5;
                }
                else if ((percentileDieRoll >= 42) && (percentileDieRoll <= 50))
                {
                    // Rolls 42–50 give +2 leather and 51–55 +3 leather.
                    ace = FindArmorTypeByName("leather");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 51) && (percentileDieRoll <= 55))
                {
                    ace = FindArmorTypeByName("leather");
                    plus = 3;
                }
                else if ((percentileDieRoll >= 56) && (percentileDieRoll <= 62))
                {
                    // Field plate spans 56–74 in the same narrowing pattern, with seven, six,
                    // three, two and one rolls for +1 to +5.
                    ace = FindArmorTypeByName("field plate");
                    plus = 1;
                }
                else if ((percentileDieRoll >= 63) && (percentileDieRoll <= 68))
                {
                    ace = FindArmorTypeByName("field plate");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 69) && (percentileDieRoll <= 71))
                {
                    ace = FindArmorTypeByName("field plate");
                    plus = 3;
                }
                else if ((percentileDieRoll >= 72) && (percentileDieRoll <= 73))
                {
                    ace = FindArmorTypeByName("field plate");
                    plus = 4;
                }
                else if (percentileDieRoll == 74)
                {
                    ace = FindArmorTypeByName("field plate");
                    plus = 5;
                }
                else if ((percentileDieRoll >= 75) && (percentileDieRoll <= 80))
                {
                    // Full plate spans 75–89 with six, four, three and two rolls for +1 to +4;
                    // there is no +5 full plate row.
                    ace = FindArmorTypeByName("full plate");
                    plus = 1;
                }
                else if ((percentileDieRoll >= 81) && (percentileDieRoll <= 84))
                {
                    ace = FindArmorTypeByName("full plate");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 85) && (percentileDieRoll <= 87))
                {
                    ace = FindArmorTypeByName("full plate");
                    plus = 3;
                }
                else if ((percentileDieRoll >= 88) && (percentileDieRoll <= 89))
                {
                    ace = FindArmorTypeByName("full plate");
                    plus = 4;
                }
                else if ((percentileDieRoll >= 90) && (percentileDieRoll <= 93))
                {
                    // Rolls 90–93 give +2 ring mail and 94–95 +2 scale mail.
                    ace = FindArmorTypeByName("ring mail");
                    plus = 2;
                }
                else if ((percentileDieRoll >= 94) && (percentileDieRoll <= 95))
                {
                    ace = FindArmorTypeByName("scale mail");
                    plus = 2;
                }
                else
                {
                    // Only rolls 96–100 reach this final else, giving +2 studded leather.
                    ace = FindArmorTypeByName("studded leather");
                    plus = 2;
                }
            }

            // From here on ace and plus are set on every path that did not return.
            Armor a;
            a = new Armor(ace, plus, s, true);

            // While the built armor still has a bonus but its Cost equals the plain catalog cost,
            // the bonus is lowered by one and the armor rebuilt. The loop reads a.Plus and a.Cost
            // as set by the Armor constructor, so it stops once the cost differs from ace.cost or
            // once Plus reaches 0. For example, a +3 suit whose +3 and +2 builds both cost
            // ace.cost ends as +1 if the +1 build costs something else.
            while ((a.Plus > 0) && (a.Cost == ace.cost))
            {
                plus--;
                a = new Armor(ace, plus, s, true);
            }

            // The size shown comes from a.Size, which was built from the rolled size s.
            System.Console.Write("A " + ArmorSizeName(a.Size) + " suit of " + a.FullName + " armor");

            // The closing punctuation depends on whether any bonus survived the cost loop.
            if (a.Plus > 0)
            {
                System.Console.WriteLine("!");
            }
            else
            {
                System.Console.WriteLine(".");
            }

            // Armor of a size other than the one for the character's race, or refused by CanWear,
            // is sold for a.Cost. The second CanWear argument is whether a.Plus is above zero
            // after the cost loop.
            if ((s != ArmorSizeForRace(race)) || (CanWear(ace, a.Plus > 0) == false))
            {
                System.Console.WriteLine("Too bad you can't use it!");
                System.Console.WriteLine("Oh well, it'll be good assets");
                // The new armor's Cost is added to gold, and the armor field is left unchanged.
                gold = gold + a.Cost;
                return;
            }

            // 07Apr2004: new function -- can't wear it if you've got better AC from bracers of defense
            if (((armor != null) && (armor.AC <= a.AC)) || (BracersOfDefenseAC < a.AC))
            {
                // Reached when the worn armor's AC is equal to or lower than the new AC, or when
                // BracersOfDefenseAC is below it; lower AC counts as better here, so a tie keeps
                // the current armor. With no armor worn only the bracers test applies.
                System.Console.WriteLine("You've already got good or better armor, so just keep this for the moola.");
                gold = gold + a.Cost;
                return;
            }

            //A Paladin or Cavalier can't downgrade to armor with a mundane AC above 2
            if ((ActiveClassesInclude(CharClass.Cavalier)) || (ActiveClassesInclude(CharClass.Paladin)))
            {
                // Only a downgrade is refused: the new armor's MundaneAC must be above 2 and also
                // higher than the current armor's MundaneAC. With no armor worn this test never
                // blocks, and a new MundaneAC of 2 or less always passes it.
                if ((armor != null) && ((a.MundaneAC > 2) && (a.MundaneAC > armor.MundaneAC)))
                {
                    System.Console.WriteLine("Sorry, but as a paladin or cavalier, downgrading your armor to mere");
                    System.Console.WriteLine(a.Name + " is unacceptable, even if it does have a better magical");
                    System.Console.WriteLine("bonus than your current " + armor.FullName + " armor.");
                    System.Console.WriteLine("But at least you can sell it.");
                    gold = gold + a.Cost;
                    return;
                }
            }

            // All checks passed, so the new armor replaces the current one.
            System.Console.WriteLine("Hot damn!");
            if (armor != null)
            {
                // The replaced armor is sold for its full Cost before the reference is
                // overwritten.
                gold = gold + armor.Cost;
                if (armor.SellingGivesXP == false)
                {
                    // For armor whose sale gives no experience, goldAtStartOfDungeon rises by the
                    // same Cost, which leaves gold minus goldAtStartOfDungeon as it was: selling
                    // 400-gold armor moves 1000 and 600 to 1400 and 1000, still 400 apart.
                    goldAtStartOfDungeon = goldAtStartOfDungeon + armor.Cost;
                }
            }
            // The new armor is stored here only after every check above has passed.
            armor = a;
        }

        /// <summary>
        /// Rolls a magic weapon find from a two-half table built the same way as the armor one.
        /// Missile weapons and ammunition are never kept: a piece count comes from DieRoll where
        /// the row has several pieces, is multiplied by a fixed per-piece price and is added to
        /// gold. Melee rows set wce and w, and the shared block at the end prints, stores and
        /// class-checks them; rows that only pay gold leave w null and skip that block. Unlike
        /// armor, weapons the character cannot use are still added to weapons with only a warning.
        /// </summary>
        private void GetMiscellaneousWeaponTreasure()
        {
            // Row roll in 1–100; the split roll below is made separately.
            int percentileDieRoll = rnd.Next(1, 101);
            // Both start null so that gold-only rows fail the final check and add nothing.
            WeaponCatalogEntry wce = null;
            Weapon w = null;
            // Holds the rolled piece count for ammunition rows.
            int xx;

            // Split rolls of 1–50 read the first half and 51–100 the second.
            if (rnd.Next(1, 101) <= 50)
            {
                if (percentileDieRoll <= 8)
                {
                    // Rolls 1–8: with a d12x2 result of 10, 10 × 120 = 1200 gold is added.
                    xx = DieRoll(DieType.d12x2);
                    Console.WriteLine(xx + " +1 arrows!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 120);
                }
                else if (percentileDieRoll <= 12)
                {
                    xx = DieRoll(DieType.d8x2);
                    Console.WriteLine(xx + " +2 arrows!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 300);
                }
                else if (percentileDieRoll <= 14)
                {
                    xx = DieRoll(DieType.d6x2);
                    Console.WriteLine(xx + " +3 arrows!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 450);
                }
                else if (percentileDieRoll <= 15)
                {
                    // Single missile items pay a flat sum rather than a per-piece price.
                    Console.WriteLine("An arrow of slaying!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 2500;
                }
                else if (percentileDieRoll <= 20)
                {
                    // Rolls 16–20 give a +1 hand axe, 21–22 a +2 and 24 a +3; roll 23 is the
                    // throwing axe below.
                    wce = FindWeaponTypeByName("hand axe");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 22)
                {
                    wce = FindWeaponTypeByName("hand axe");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 23)
                {
                    // This row pays 750 gold and also yields a +2 hand axe. The message ends with
                    // "and" because the final block continues it with the weapon's name.
                    Console.WriteLine("A +2 axe of throwing!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("you just get the 750 g.p. price difference and");
                    gold = gold + 750;
                    wce = FindWeaponTypeByName("hand axe");
                    // The weapon is built exactly like the plain +2 hand axe row, so only the
                    // extra gold sets this row apart.
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 24)
                {
                    wce = FindWeaponTypeByName("hand axe");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 27)
                {
                    wce = FindWeaponTypeByName("battle axe");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 32)
                {
                    // Rolls 28–32: a count of 8 pays 8 × 300 = 2400 gold.
                    xx = DieRoll(DieType.d10x2);
                    Console.WriteLine(xx + " +2 crossbow bolts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 300);
                }
                else if (percentileDieRoll <= 35)
                {
                    // Bows and crossbows in 33–38 are paid as flat sums of 3500, 12000 or 7500
                    // gold.
                    Console.WriteLine("A +1 bow!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 3500;
                }
                else if (percentileDieRoll <= 36)
                {
                    Console.WriteLine("A +3 crossbow of accuracy!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 12000;
                }
                else if (percentileDieRoll <= 37)
                {
                    Console.WriteLine("A crossbow of distance!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 7500;
                }
                else if (percentileDieRoll <= 38)
                {
                    Console.WriteLine("A crossbow of speed!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 7500;
                }
                else if (percentileDieRoll <= 46)
                {
                    // Daggers fill 39–51, and each of these rows attaches a special power as well
                    // as a bonus.
                    wce = FindWeaponTypeByName("dagger");
                    // The +2 dagger is paired with the power against larger creatures, and the +1
                    // dagger at 39–46 with the power against smaller ones.
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Plus2VsCreaturesSmallerThanManSized, true);
                }
                else if (percentileDieRoll <= 50)
                {
                    wce = FindWeaponTypeByName("dagger");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.Plus3VsCreaturesLargerThanManSized, true);
                }
                else if (percentileDieRoll <= 51)
                {
                    wce = FindWeaponTypeByName("dagger");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Venom, true);
                }
                else if (percentileDieRoll <= 56)
                {
                    // Flail, mace and military pick rows take the type from a random picker
                    // instead of a fixed name, so the exact catalog entry varies within the same
                    // row.
                    wce = PickRandomFlailType();
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 60)
                {
                    wce = FindWeaponTypeByName("hammer");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 62)
                {
                    wce = FindWeaponTypeByName("hammer");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 63)
                {
                    // As with the throwing axe, the message runs into the weapon name printed by
                    // the final block, here a +3 hammer.
                    Console.WriteLine("A +3 dwarven thrower hammer!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game, it's just");
                    wce = FindWeaponTypeByName("hammer");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 64)
                {
                    // Roll 64 builds the hammer through the detailed constructor: it copies the
                    // catalog entry's name, flags, cost and weight but supplies its own dice, the
                    // 3/3 bonus and the Thunderbolts power. It is added directly here, and w stays
                    // null, so the final block does not print or add it a second time.
                    wce = FindWeaponTypeByName("hammer");
                    Console.WriteLine("A hammer of thunderbolts!");
                    Weapon WaddUp = new Weapon(
                        wce.name,
                        DieType.d4x2_2,
                        DieType.d4x2,
                        3, 3,
                        Weapon.SpecialPower.Thunderbolts,
                        wce.blunt,
                        wce.lance,
                        wce.shortOrLongSword,
                        wce.cost,
                        wce.weight,
                        true);
                    // The hammer is stored before any usability test, so it is kept even if every
                    // test below fails.
                    this.weapons.Add(WaddUp);

                    // The tests below print warnings only and change no state.
                    bool MightBeAbleToUse = false;
                    // The character might use it if any active class appears in the entry's
                    // classesAllowed; the loop stops at the first match.
                    foreach (CharClass CC in wce.classesAllowed)
                    {
                        if (ActiveClassesInclude(CC))
                        {
                            MightBeAbleToUse = true;
                            break;
                        }
                    }

                    if (MightBeAbleToUse == false)
                    {
                        Console.WriteLine("Too bad you can't use it!");
                    }
                    else
                    {
                        // Race is checked only after the class test passes, so a character failing
                        // both sees only the class message.
                        if (
                            (race == CharRace.Dwarf)
                            || (race == CharRace.Elf)
                            || (race == CharRace.Gnome) // 06Aug2007: gnomes and halflings
                            || (race == CharRace.Halfling)
                            )
                        {
                            Console.WriteLine("Too bad you're too short to use it!");
                        }
                        else
                        {
                            // exceptionalStrength is filled through the out parameter alongside
                            // the returned strength.
                            int strength, exceptionalStrength;
                            strength = GetCurrentStrength(out exceptionalStrength);
                            // Too weak means strength below 18, or exactly 18 with exceptional
                            // strength below 1: 18 with 0 is refused, 18 with 1 passes, and 19
                            // passes whatever the second value.
                            if (
                                (strength < 18)
                                || ((strength == 18) && (exceptionalStrength < 1))
                                )
                            {
                                Console.WriteLine("Too bad you're too weak to use it!");
                            }
                        }
                    }
                }
                else if (percentileDieRoll <= 67)
                {
                    // Rolls 65–67 give a +2 javelin.
                    wce = FindWeaponTypeByName("javelin");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 72)
                {
                    wce = PickRandomMaceType();
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 75)
                {
                    wce = PickRandomMaceType();
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 76)
                {
                    wce = PickRandomMaceType();
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.Disruption, true);
                }
                else if (percentileDieRoll <= 77)
                {
                    wce = PickRandomMaceType();
                    w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 80)
                {
                    wce = PickRandomMilitaryPickType();
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 83)
                {
                    wce = FindWeaponTypeByName("morning star");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 88)
                {
                    // Rolls 84–88 give a +2 scimitar.
                    wce = FindWeaponTypeByName("scimitar");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 89)
                {
                    // Roll 89, the sling, is paid as a flat sum like the other missile weapons.
                    Console.WriteLine("A +2 sling of seeking!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert it to gold for you right now.");
                    gold = gold + 7000;
                }
                else if (percentileDieRoll <= 94)
                {
                    wce = FindWeaponTypeByName("spear");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 96)
                {
                    wce = FindWeaponTypeByName("spear");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 97)
                {
                    wce = FindWeaponTypeByName("spear");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 99)
                {
                    // Rolls 98–99 pay 7000 gold and create no weapon.
                    Console.WriteLine("A cursed backbiter spear!");
                    Console.WriteLine("*Whew*, boy, it sure was a good thing you realized this was a cursed item!");
                    Console.WriteLine("Imagine how embarrased you would have been if you'd tried to use it in combat.");
                    Console.WriteLine("Anyway, you'll find some poor sucker who'll pay at least a little money for it.");
                    gold = gold + 7000;
                }
                else
                {
                    // Only a roll of exactly 100 reaches this row.
                    wce = FindWeaponTypeByName("trident");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
            }
            else
            {
                // Second half of the weapon table, used when the split roll is 51–100.
                if (percentileDieRoll <= 2)
                {
                    // Rolls 1–2: a count of 5 pays 5 × 800 = 4000 gold.
                    xx = DieRoll(DieType.d4x2);
                    Console.WriteLine(xx + " +4 arrows!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 800);
                }
                else if (percentileDieRoll <= 3)
                {
                    wce = FindWeaponTypeByName("hand axe");
                    w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 10)
                {
                    wce = FindWeaponTypeByName("battle axe");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 13)
                {
                    wce = FindWeaponTypeByName("battle axe");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 20)
                {
                    // Rolls 14–20 roll the count with d6x6 but keep the 120-gold price per +1
                    // piece used for +1 arrows.
                    xx = DieRoll(DieType.d6x6);
                    Console.WriteLine(xx + " +1 crossbow bolts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 120);
                }
                else if (percentileDieRoll <= 22)
                {
                    xx = DieRoll(DieType.d4x3);
                    Console.WriteLine(xx + " +3 crossbow bolts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 450);
                }
                else if (percentileDieRoll <= 27)
                {
                    xx = DieRoll(DieType.d4x5);
                    Console.WriteLine(xx + " +1 sling bullets!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 120);
                }
                else if (percentileDieRoll <= 31)
                {
                    xx = DieRoll(DieType.d4x3);
                    Console.WriteLine(xx + " +2 sling bullets!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 300);
                }
                else if (percentileDieRoll <= 34)
                {
                    xx = DieRoll(DieType.d4x2);
                    Console.WriteLine(xx + " +3 sling bullets!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 450);
                }
                else if (percentileDieRoll <= 35)
                {
                    // Roll 35: each piece pays 750 gold.
                    xx = DieRoll(DieType.d4);
                    Console.WriteLine(xx + " sling bullets of impact!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 750);
                }
                else if (percentileDieRoll <= 40)
                {
                    wce = FindWeaponTypeByName("dagger");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 42)
                {
                    wce = FindWeaponTypeByName("dagger");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 46)
                {
                    wce = FindWeaponTypeByName("dagger");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 51)
                {
                    // Darts in 47–57 pay more per piece as the bonus rises: 500, 1250 and 3000
                    // gold, then 4500 for homing darts.
                    xx = DieRoll(DieType.d4x3);
                    Console.WriteLine(xx + " +1 darts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 500);
                }
                else if (percentileDieRoll <= 54)
                {
                    xx = DieRoll(DieType.d4x2);
                    Console.WriteLine(xx + " +2 darts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 1250);
                }
                else if (percentileDieRoll <= 56)
                {
                    xx = DieRoll(DieType.d4);
                    Console.WriteLine(xx + " +3 darts!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 3000);
                }
                else if (percentileDieRoll <= 57)
                {
                    xx = DieRoll(DieType.d2);
                    Console.WriteLine(xx + " darts of homing!");
                    Console.WriteLine("But since player characters can't use missile weapons in this game,");
                    Console.WriteLine("I'll just convert those to gold for you right now.");
                    gold = gold + (double)(xx * 4500);
                }
                else if (percentileDieRoll <= 61)
                {
                    // Rolls 58–61 give a +2 weapon from the random flail picker.
                    wce = PickRandomFlailType();
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 62)
                {
                    wce = FindWeaponTypeByName("hammer");
                    w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 68)
                {
                    wce = FindWeaponTypeByName("javelin");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 70)
                {
                    wce = FindWeaponTypeByName("javelin");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 75)
                {
                    wce = FindWeaponTypeByName("knife");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 78)
                {
                    wce = FindWeaponTypeByName("knife");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 81)
                {
                    wce = FindWeaponTypeByName("heavy lance");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 83)
                {
                    wce = PickRandomMaceType();
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 86)
                {
                    wce = FindWeaponTypeByName("morning star");
                    w = new Weapon(wce, 2, 2, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 89)
                {
                    wce = FindWeaponTypeByName("quarterstaff");
                    // percentileDieRoll is reused for a d20 that sets the bonus. This does not
                    // change the row, because the else-if chain is already decided and nothing
                    // after it reads the variable. Results 1–5 give +1, each following band of
                    // four adds one, and 18 and above give +5.
                    percentileDieRoll = DieRoll(DieType.d20);
                    int plus;
                    if (percentileDieRoll <= 5)
                    {
                        plus = 1;
                    }
                    else if (percentileDieRoll <= 9)
                    {
                        plus = 2;
                    }
                    else if (percentileDieRoll <= 13)
                    {
                        plus = 3;
                    }
                    else if (percentileDieRoll <= 17)
                    {
                        plus = 4;
                    }
                    else
                    {
                        plus = 5;
                    }
                    // Both bonus values take the rolled plus, as in the fixed rows.
                    w = new Weapon(wce, plus, plus, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 92)
                {
                    wce = FindWeaponTypeByName("scimitar");
                    w = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 94)
                {
                    wce = FindWeaponTypeByName("scimitar");
                    w = new Weapon(wce, 3, 3, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 95)
                {
                    wce = FindWeaponTypeByName("scimitar");
                    // The scimitar of speed is +2 unless a 1-in-4 roll (rnd.Next(1, 5) yields 1–4)
                    // triggers a reroll on 1–100.
                    int pl = 2;
                    // On the reroll, under 51 gives +1, 51–75 +3, 76–89 +4 and 90 or more +5, so
                    // +2 comes up three times in four and a reroll never produces it.
                    if (rnd.Next(1, 5) == 1)
                    {
                        int d100 = rnd.Next(1, 101);
                        if (d100 < 51)
                        {
                            pl = 1;
                        }
                        else if (d100 < 76)
                        {
                            pl = 3;
                        }
                        else if (d100 < 90)
                        {
                            pl = 4;
                        }
                        else
                        {
                            pl = 5;
                        }
                    }
                    // Unlike the other scimitar rows, this one carries the Speed power.
                    w = new Weapon(wce, pl, pl, Weapon.SpecialPower.Speed, true);
                }
                else if (percentileDieRoll <= 96)
                {
                    wce = FindWeaponTypeByName("scimitar");
                    w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
                }
                else if (percentileDieRoll <= 99)
                {
                    wce = FindWeaponTypeByName("spear");
                    w = new Weapon(wce, 4, 4, Weapon.SpecialPower.None, true);
                }
                else
                {
                    // Only a roll of exactly 100 gives the +5 spear.
                    wce = FindWeaponTypeByName("spear");
                    w = new Weapon(wce, 5, 5, Weapon.SpecialPower.None, true);
                }
            }

            // sanity check!
            if ((wce != null) && (w != null))
            {
                // Reached only when a melee row set both wce and w; gold-only rows and the
                // thunderbolts hammer leave w null.
                System.Console.WriteLine("A " + w.FullName + "!");
                // The weapon is added before the class test, so a weapon no active class may use
                // is still kept.
                this.weapons.Add(w);

                // Same any-active-class test as the hammer row, with no race or strength test.
                bool MightBeAbleToUse = false;
                foreach (CharClass CC in wce.classesAllowed)
                {
                    if (this.ActiveClassesInclude(CC))
                    {
                        MightBeAbleToUse = true;
                        break;
                    }
                }

                // Only a message follows; the weapon stays in weapons.
                if (MightBeAbleToUse == false)
                {
                    System.Console.WriteLine("Too bad you can't use it!");
                }
            }
        }

        /// <summary>
        /// Rolls one 1–100 result on a table that mixes cursed items with usable ones. Cursed rows
        /// print a message, add a fixed sum to gold and return null, so a caller has to expect null
        /// for a find that was already paid. The other rows return a new GeneralMagicItem built
        /// from a name, two amounts, a list of wear slots and the same fifteen-class list.
        /// </summary>
        private GeneralMagicItem GenerateTableIIIE1()
        {
            // A single roll decides the row; no second split roll is used here.
            int percentileDieRoll = rnd.Next(1, 101);
            if (percentileDieRoll <= 4)
            {
                Console.WriteLine("An amulet of inescapable location!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 1000;
                // Null here means the find was already paid as gold.
                return null;
            }
            else if (percentileDieRoll <= 27)
            {
                Console.WriteLine("A bag of transmuting!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 500;
                return null;
            }
            else if (percentileDieRoll <= 32)
            {
                // The folding boat passes an empty slot list, while the boots and bracelets rows
                // each name one slot.
                return new GeneralMagicItem("folding boat", 25000, 10000, new List<MagicItemWearSlot>(),
                    new CharClass[]{
                    CharClass.Cavalier, 
                    CharClass.Paladin, 
                    CharClass.Cleric, 
                    CharClass.Druid, 
                    CharClass.Fighter, 
                    CharClass.Barbarian, 
                    CharClass.Ranger, 
                    CharClass.MagicUser, 
                    CharClass.Illusionist, 
                    CharClass.Thief, 
                    CharClass.ThiefAcrobat, 
                    CharClass.Assassin, 
                    CharClass.Bard, 
                    CharClass.Monk,
                    CharClass.ExRanger});
            }
            else if (percentileDieRoll <= 36)
            {
                Console.WriteLine("Boots of dancing!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 5000;
                return null;
            }
            else if (percentileDieRoll <= 51)
            {
                // Rolls 37–51 give boots of speed in the Boots slot.
                return new GeneralMagicItem("boots of speed", 20000, 2500, new List<MagicItemWearSlot>(){ MagicItemWearSlot.Boots },
                    new CharClass[]{
                    CharClass.Cavalier, 
                    CharClass.Paladin, 
                    CharClass.Cleric, 
                    CharClass.Druid, 
                    CharClass.Fighter, 
                    CharClass.Barbarian, 
                    CharClass.Ranger, 
                    CharClass.MagicUser, 
                    CharClass.Illusionist, 
                    CharClass.Thief, 
                    CharClass.ThiefAcrobat, 
                    CharClass.Assassin, 
                    CharClass.Bard, 
                    CharClass.Monk,
                    CharClass.ExRanger});
            }
            else if (percentileDieRoll <= 59)
            {
                Console.WriteLine("A bowl of watery death!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 1000;
                return null;
            }
            else if (percentileDieRoll <= 79)
            {
                // rnd.Next(1, 8) yields 1–7, so i runs from 2 to 8, and both amounts fall as i
                // rises: i = 4 gives (10 − 4) × 3000 = 18000 and 6 × 500 = 3000, while i = 8 gives
                // 6000 and 1000.
                int i = rnd.Next(1, 8) + 1;
                // The value of i is also written into the item name, so each AC value gives a
                // differently named item.
                return new GeneralMagicItem("AC " + i + " Wonder Woman bracelets of defense", (10-i) * 3000, (10-i) * 500, new List<MagicItemWearSlot>(){ MagicItemWearSlot.Bracer },
                    new CharClass[]{
                    CharClass.Cavalier, 
                    CharClass.Paladin, 
                    CharClass.Cleric, 
                    CharClass.Druid, 
                    CharClass.Fighter, 
                    CharClass.Barbarian, 
                    CharClass.Ranger, 
                    CharClass.MagicUser, 
                    CharClass.Illusionist, 
                    CharClass.Thief, 
                    CharClass.ThiefAcrobat, 
                    CharClass.Assassin, 
                    CharClass.Bard, 
                    CharClass.Monk,
                    CharClass.ExRanger});
            }
            else if (percentileDieRoll <= 85)
            {
                Console.WriteLine("A brazier of sleep smoke!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 1000;
                return null;
            }
            else
            {
                // Rolls 86–100 all end here.
                Console.WriteLine("A broom of animated attack!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 3000;
                return null;
            }
        }

        /// <summary>
        /// Follows the pattern of the previous table: one roll, cursed rows add gold and return
        /// null, and only the cloak of protection row returns an item. The rows at 12–14 and 93–100
        /// return null without adding any gold.
        /// </summary>
        private GeneralMagicItem GenerateTableIIIE2()
        {
            // The first roll picks the row; the cloak row makes a second roll of its own.
            int percentileDieRoll = rnd.Next(1, 101);
            if (percentileDieRoll <= 11)
            {
                Console.WriteLine("A censer of summoning hostile air elementals!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 1000;
                return null;
            }
            else if (percentileDieRoll <= 14)
            {
                // Rolls 12–14: null is returned and gold is left unchanged.
                Console.WriteLine("A chime of hunger!");
                Console.WriteLine("Not only is this a cursed item, you can't even sell it for anything.");
                return null;
            }
            else if (percentileDieRoll <= 32)
            {
                Console.WriteLine("A cloak of poisonousness!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 2500;
                return null;
            }
            else if (percentileDieRoll <= 55)
            {
                // 01-35=+1 (1); 36-65=+2 (2); 66-85=+3 (3); 86-95=+4 (4); 96+=+5 (5)
                percentileDieRoll = rnd.Next(1, 100 + 1);
                // The cloak's bonus comes from that second 1–100 roll.
                int plus;
                if (percentileDieRoll < 36)
                {
                    plus = 1;
                }
                else if (percentileDieRoll < 66)
                {
                    plus = 2;
                }
                else if (percentileDieRoll < 86)
                {
                    plus = 3;
                }
                else if (percentileDieRoll < 96)
                {
                    plus = 4;
                }
                else
                {
                    plus = 5;
                }
                // Both amounts scale with the bonus: +3 gives 3 × 10000 = 30000 and 3 × 1000 =
                // 3000, and the bonus is also written into the name.
                return new GeneralMagicItem("+" + plus + " cloak of protection", plus * 10000, plus * 1000,
                    new List<MagicItemWearSlot>() { MagicItemWearSlot.Cloak },
                    new CharClass[]{
                    CharClass.Cavalier, 
                    CharClass.Paladin, 
                    CharClass.Cleric, 
                    CharClass.Druid, 
                    CharClass.Fighter, 
                    CharClass.Barbarian, 
                    CharClass.Ranger, 
                    CharClass.MagicUser, 
                    CharClass.Illusionist, 
                    CharClass.Thief, 
                    CharClass.ThiefAcrobat, 
                    CharClass.Assassin,
                    CharClass.Bard, 
                    CharClass.Monk,
                    CharClass.ExRanger});
            }
            else if (percentileDieRoll <= 61)
            {
                Console.WriteLine("A crystal hypnosis ball!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 2500;
                return null;
            }
            else if (percentileDieRoll <= 77)
            {
                Console.WriteLine("Drums of deafening!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 500;
                return null;
            }
            else if (percentileDieRoll <= 92)
            {
                Console.WriteLine("Dust of sneezing and choking!");
                Console.WriteLine("Since this is a cursed item, I'll just convert it to gold for you.");
                gold += 1000;
                return null;
            }
            else
            {
                // Rolls 93–100: null is returned and gold is left unchanged.
                Console.WriteLine("Eyes of petrification!");
                Console.WriteLine("They're cursed.  And you'll never be able to sell 'em, because anyone you can");
                Console.WriteLine("convince to try 'em out will get turned to stone.");
                return null;
            }
        }
    }
}
