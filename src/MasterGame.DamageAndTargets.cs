/*
 * Resolves the harmful things that happen to the player character, and the choice of which monster
 * the player targets. Level drain and the strength, dexterity and magic-item properties compute
 * the numbers that the attack and damage routines read. A monster's attack runs through
 * MonsterMissileHits or MonsterMeleeHitsPlayer to decide whether it hits. A hit becomes damage in
 * PlayerTakeDamage, which passes it through protective effects, armor and magical hit-point pools
 * in a fixed order before recording an injury. The methods share state on the game object:
 * lastingEffects, which many of them consume or remove, plus classes, armor, shieldWorn,
 * magicItems and the antiMagicFieldActive flag that turns magic off.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        // exits: bool levelsDrainable - returns false if you've died
        // parms: m is monster that drained the level. Should never be null for a real monster, but OK for a trap.
        public bool LevelDrain(Monster m, int numLevels = 1, bool putXPAtMidpoint = true, bool restorable = true, bool useOnlyNonRetiredClasses = false)
        {
            // A monster's drain can first be met by a negative plane protection effect, which is
            // used up whether or not the save succeeds. Traps pass null and skip this step.
            if (m != null)
            {
                foreach (var le in this.lastingEffects)
                {
                    // Removing the effect inside the foreach is allowed only because every path
                    // out of this branch either returns or breaks at once.
                    if (le.name == "negative plane protection")
                    {
                        this.lastingEffects.Remove(le);
                        Console.WriteLine("Your negative plane protection dissipates, trying to protect you.");
                        // On a successful save no level is lost at all. The monster takes 2d6
                        // instead, and the caller gets TakeDamage's result in place of the usual
                        // "still alive" answer.
                        if (this.SaveVsPoison(m, false))
                        {
                            Console.WriteLine("It works!  You don't lose any levels, and the " + m.FullName + " takes damage!");
                            if (m.TakeDamage(MasterGame.DieRoll(DieType.d6x2), DamageType.Normal, 2, null, 10, le.spell))
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            Console.WriteLine("... but to no avail.");
                            break;
                        }
                    }
                }
            }

            // Each drained level is taken from whichever class is currently highest. Draining
            // three levels from a character at 5/5 can therefore alternate between classes as each
            // one drops.
            for (int i = 0; i < numLevels; ++i)
            {
                CharClassInfo bestClass = null;
                foreach (CharClassInfo cci in this.classes)
                {
                    // Retired classes are skipped only when the caller asks for that. Otherwise
                    // they compete for the drain like any other class.
                    if (cci.retired  &  useOnlyNonRetiredClasses)
                        continue;
                    if (bestClass == null  ||  cci.level >= bestClass.level)
                    {
                        bestClass = cci;  // If there's ever a tie for being the highest level, the one that comes last in this.classes will be the "top" class, since '>=' is used rather than '>' in this comparison.
                    }
                    else if (cci.level == bestClass.level)
                    {
                        int a, b;
                        a = this.classCatalog[(int)cci.char_class].XPRequiredForLevel(cci.level + 1);
                        b = this.classCatalog[(int)bestClass.char_class].XPRequiredForLevel(bestClass.level + 1);
                        if (a > b)
                            bestClass = cci;
                    }
                }
                // The class gives back its most recent hit-die roll only while its level is still
                // inside the range where hit dice are rolled. Above that range, levels carry no
                // stored roll.
                if (bestClass.level <= bestClass.LastLevelForHitDice  &&  bestClass.hitDieRolls.Count > 0)
                    bestClass.hitDieRolls.RemoveAt(bestClass.hitDieRolls.Count - 1);
                --bestClass.level;
                // Dropping below level 1 counts as death. Any levels still left to drain are
                // abandoned and false is returned.
                if (bestClass.level < 1)
                    return false;
                // The restorable count lets a later restoration tell which lost levels may be
                // given back.
                if (restorable)
                    ++bestClass.restorableLevelsDrained;
                int lastLevelXP, curLevelXP, middleXP;
                // After the decrement, level + 1 is the level just lost. So lastLevelXP is the
                // threshold of the old level and curLevelXP is the threshold of the new one. For
                // example, with thresholds of 10000 for level 4 and 20000 for level 5, draining
                // from 5 to 4 caps XP at 15000 with the midpoint, or at 20000 without it.
                lastLevelXP = this.classCatalog[(int)bestClass.char_class].XPRequiredForLevel(bestClass.level + 1);
                curLevelXP = this.classCatalog[(int)bestClass.char_class].XPRequiredForLevel(bestClass.level);
                if (putXPAtMidpoint)
                    middleXP = (curLevelXP + lastLevelXP) / 2;
                else
                    middleXP = lastLevelXP;
                // XP is only ever lowered here. A character already below the cap keeps their XP.
                if (bestClass.XP > middleXP)
                    bestClass.XP = middleXP;
                // The warning only means something when drains also affect HP; it is printed at HP
                // 1 on every drained level.
                if (this.HP == 1)
                    Console.WriteLine("You hear the knocking of the banshee...");
            }

            return true;
        }

        /// <summary>
        /// Attack-roll modifier from strength. Strength counts only if at least one class that is
        /// not a monk is usable this game; a monk-only character gets 0. When classes is null, the
        /// table is applied without that check.
        /// </summary>
        public int ToHitAdjustmentFromStrength
        {
            get
            {
                int str, exStr;
                if (this.classes != null)
                {
                    bool isStrInfluential = false;
                    foreach (CharClassInfo cci in this.classes)
                    {
                        if (cci.char_class != CharClass.Monk  &&  cci.abilitiesUsableThisGame)
                        {
                            isStrInfluential = true;
                            break;
                        }
                    }
                    if (!isStrInfluential)
                        return 0;
                }
                // exStr is the exceptional-strength percentile that only matters at strength 18.
                // For example, 18/75 falls in the 51–99 band and gives +2.
                str = this.GetCurrentStrength(out exStr);
                if (str <= 1)
                    return -5;
                else if (str <= 3)
                    return -3;
                else if (str == 4  ||  str == 5)
                    return -2;
                else if (str == 6  ||  str == 7)
                    return -1;
                else if (str >= 8  &&  str <= 16)
                    return 0;
                else if (str == 17)
                    return 1;
                else if (str == 18)
                {
                    if (exStr <= 50)
                        return 1;
                    else if (exStr <= 99)
                        return 2;
                    else
                        return 3;
                }
                else if (str == 19  ||  str == 20)
                    return 3;
                else if (str == 21  ||  str == 22)
                    return 4;
                else if (str == 23)
                    return 5;
                else if (str == 24)
                    return 6;
                else
                    return 7;
            }
        }
        /// <summary>
        /// Damage modifier from strength. It uses the same rule as the to-hit property for whether
        /// strength counts, but a steeper table: strength 19 and up adds 7 through 14.
        /// </summary>
        public int DamageAdjustmentFromStrength
        {
            get
            {
                int str, exStr;
                if (this.classes != null)
                {
                    bool isStrInfluential = false;
                    foreach (CharClassInfo cci in this.classes)
                    {
                        if (cci.char_class != CharClass.Monk  &&  cci.abilitiesUsableThisGame)
                        {
                            isStrInfluential = true;
                            break;
                        }
                    }
                    if (!isStrInfluential)
                        return 0;
                }
                str = this.GetCurrentStrength(out exStr);
                if (str <= 1)
                    return -4;
                else if (str == 2)
                    return -2;
                else if (str <= 5)
                    return -1;
                else if (str <= 15)
                    return 0;
                else if (str == 16  ||  str == 17)
                    return 1;
                else if (str == 18)
                {
                    // An exStr of 0 means plain 18 and gives +2. Any value above 99 is the top
                    // band, +6. Values 1–50 and 51–75 both give +3.
                    if (exStr == 0)
                        return 2;
                    else if (exStr <= 50)
                        return 3;
                    else if (exStr <= 75)
                        return 3;
                    else if (exStr <= 90)
                        return 4;
                    else if (exStr <= 99)
                        return 5;
                    else
                        return 6;
                }
                else if (str == 19)
                    return 7;
                else if (str == 20)
                    return 8;
                else if (str == 21)
                    return 9;
                else if (str == 22)
                    return 10;
                else if (str == 23)
                    return 11;
                else if (str == 24)
                    return 12;
                else
                    return 14;
            }
        }
        /// <summary>
        /// Returns the strongest active giant strength potion's bonus, taken from each effect's
        /// extraData. Stacked potions are not added together. An anti-magic field suppresses them
        /// all.
        /// </summary>
        public int PotionOfGiantStrengthDamageBonus
        {
            get
            {
                int ret = 0;
                if (!this.antiMagicFieldActive)
                {
                    foreach (var le in this.lastingEffects)
                    {
                        if (le.name == "potion of giant strength")
                        {
                            if (le.extraData > ret)
                                ret = le.extraData;
                        }
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Armor-class improvement while parrying, built on the to-hit strength bonus. A negative
        /// strength penalty is clamped to 0, so a weak character's parry never worsens AC.
        /// </summary>
        public int ParryACBonus
        {
            get
            {
                if (this.wielded == null)
                    return 0;
                int str = this.ToHitAdjustmentFromStrength;
                if (str < 0)
                    str = 0;
                // Only paladins and cavaliers also add the wielded weapon's enchantment, or a flat
                // +2 for a holy weapon when no paladin class is active. They also add a bonus for
                // using their chosen weapon.
                if (this.ActiveClassesInclude(CharClass.Paladin)  ||  this.ActiveClassesInclude(CharClass.Cavalier))
                {
                    if (!this.antiMagicFieldActive)
                    {
                        if (this.wielded.UnusualPower == Weapon.SpecialPower.Holy  &&  !this.ActiveClassesInclude(CharClass.Paladin))
                            str += 2;
                        else
                            str += this.wielded.Plus;
                    }
                    // The bonus is computed for each usable paladin or cavalier class, and the
                    // largest one is kept. For example, a level 9 class with its chosen sword gets
                    // (9+3)/6 = 2, and with its chosen horseman's weapon gets (9+1)/6 = 1.
                    int cavalierBonus = 0;
                    if (this.wielded.Name != string.Empty)
                    {
                        foreach (CharClassInfo cciCav in this.classes)
                        {
                            if (!cciCav.abilitiesUsableThisGame)
                                continue;
                            if (cciCav.char_class == CharClass.Paladin  ||  cciCav.char_class == CharClass.Cavalier)
                            {
                                int cavThisClass = 0;
                                if (this.wielded.Name == cciCav.cavalierWeaponOfChoice_sword)
                                    cavThisClass = (cciCav.level + 3) / 6;
                                else if (this.wielded.Name == cciCav.cavalierWeaponOfChoice_horsemans)
                                    cavThisClass = (cciCav.level + 1) / 6;
                                if (cavThisClass > cavalierBonus)
                                    cavalierBonus = cavThisClass;  // The best of the two classes means the most AC benefit when using your preferred weapon to parry
                            }
                        }
                    }
                    str += cavalierBonus;
                }
                return str;
            }
        }
        /// <summary>
        /// Returns the armor class given by the first worn item whose bracers value is below 10. 10
        /// means no bracers, and is also the fallback. Callers compare the result against 10 to
        /// detect bracers.
        /// </summary>
        public int BracersOfDefenseAC
        {
            get
            {
                foreach (var gmi in this.magicItems)
                {
                    if (gmi.whereWorn != MagicItemWearSlot.None  &&  gmi.BracersOfDefenseAC < 10)
                        return gmi.BracersOfDefenseAC;
                }
                return 10;
            }
        }
        /// <summary>
        /// A cloak of protection works only outside an anti-magic field, with no shield, and with
        /// either no armor or plain non-magical leather.
        /// </summary>
        public int CloakOfProtectionBonus
        {
            get
            {
                if (this.antiMagicFieldActive)
                    return 0;
                if (this.armor != null  &&  (this.armor.Plus > 0  ||  this.armor.Name != "leather"))
                    return 0;
                if (this.shieldWorn != null)
                    return 0;
                
                // For "+2 cloak of protection" (22 characters), the check takes Substring(1, 22 -
                // 21), which is "2". Multi-digit bonuses also parse because the length is computed
                // rather than fixed.
                foreach (var gmi in this.magicItems)
                {
                    int val;
                    // The name must look like "+N cloak of protection" with N read from the
                    // characters between the "+" and the suffix. Only the first matching cloak counts.
                    if (gmi.whereWorn == MagicItemWearSlot.Cloak  &&  gmi.Name.Length > 21  &&  gmi.Name.Substring(gmi.Name.Length - 20) == " cloak of protection"  &&  gmi.Name.Substring(0, 1) == "+"  &&  int.TryParse(gmi.Name.Substring(1, gmi.Name.Length - 21), out val))
                        return val;
                }
                return 0;
            }
        }
        /// <summary>
        /// Ring bonuses do not stack. Across both ring slots, the highest bonus wins, and only a
        /// single digit after the "+" is read. For example, "+3 ring of protection" gives 3. Any
        /// magical armor turns the ring off.
        /// </summary>
        public int RingOfProtectionACBonus
        {
            get
            {
                if (this.antiMagicFieldActive)
                    return 0;
                if (this.armor != null  &&  this.armor.Plus > 0)
                    return 0;
                
                int currentBest = 0;
                foreach (var gmi in this.magicItems)
                {
                    if (gmi.whereWorn == MagicItemWearSlot.MainHandRing  ||  gmi.whereWorn == MagicItemWearSlot.OffHandRing)
                    {
                        int val;
                        if (gmi.Name.Length > 20  &&  gmi.Name.Substring(gmi.Name.Length - 19) == " ring of protection"  &&  gmi.Name.Substring(0, 1) == "+"  &&  int.TryParse(gmi.Name.Substring(1, 1), out val)  &&  currentBest < val)
                            currentBest = val;
                    }
                }
                return currentBest;
            }
        }
        /// <summary>
        /// Gives a flat 2-point AC bonus while boots of speed are worn. The melee code can add this
        /// back to AC to take it away when the player is incapacitated.
        /// </summary>
        public int BootsOfSpeedACBonus
        {
            get
            {
                if (!this.antiMagicFieldActive)
                    foreach (var gmi in this.magicItems)
                    {
                        if (gmi.whereWorn == MagicItemWearSlot.Boots  &&  gmi.Name == "boots of speed")
                            return 2;
                    }
                return 0;
            }
        }
        /// <summary>
        /// Unarmed damage comes from the first usable monk class, scaled by its level. Level 17 and
        /// up, and any level outside 1–16, falls to the default d4x8. A character with no usable
        /// monk class gets d3.
        /// </summary>
        public DieType BareHandsDamageDice
        {
            get
            {
                foreach (var cci in this.classes)
                {
                    if (cci.abilitiesUsableThisGame  &&  cci.char_class == CharClass.Monk)
                    {
                        switch (cci.level)
                        {
                            case 1:
                                return DieType.d3;
                            case 2:
                                return DieType.d4;
                            case 3:
                            case 4:
                                return DieType.d6;
                            case 5:
                                return DieType.d6_1;
                            case 6:
                                return DieType.d4x2;
                            case 7:
                                return DieType.d4x2_1;
                            case 8:
                                return DieType.d6x2;
                            case 9:
                                return DieType.d4x3;
                            case 10:
                                return DieType.d6x2_1;
                            case 11:
                                return DieType.d4x3_1;
                            case 12:
                                return DieType.d4x4;
                            case 13:
                                return DieType.d4x4_1;
                            case 14:
                                return DieType.d4x5;
                            case 15:
                                return DieType.d4x6;
                            case 16:
                                return DieType.d6x5;
                            default:
                                return DieType.d4x8;
                        }
                    }
                }
                return DieType.d3;
            }
        }
        /// <summary>
        /// The result is added to armor class, where a lower AC is better, so negative values help.
        /// For example, dex 18 gives 2 - 6 = -4, dex 21 gives -5 and dex 3 gives +4.
        /// </summary>
        public int AC_adjustmentForDexterity
        {
            get
            {
                if (this.ActiveClassesInclude(CharClass.Monk))
                    return 0;  // Monks have a built-in armor-class benefit from their Dexterity
                int dex = this.stats[(int)Abilities.Dex];
                // An unarmored barbarian, or one in armor of no bulk, gets double the normal
                // scale. For example, dex 16 gives 2 * (14 - 16) = -4 and dex 10 gives +8.
                if (this.ActiveClassesInclude(CharClass.Barbarian)  &&  (this.armor == null || this.armor.Bulk == ArmorBulk.Non))
                    return 2 * (14 - dex);  // Barbarians function normally when not wearing armor
                if (dex <= 2)
                    return 5;
                else if (dex <= 6)
                    return 7 - dex;  // +3 with a 4, +2 with a 5, or +1 with a 6.
                else if (dex > 17)
                    return 2 - dex / 3;
                else if (dex >= 15)
                    return 14 - dex;  // -1 with a 15 DEX, -2 with a 16 DEX, -3 with a 17 DEX
                return 0;  // 7-14 DEX
            }
        }
        /// <summary>
        /// Surprise and reaction modifier from dexterity, with a positive value being better. For
        /// example, dex 3 gives -3, dex 16 gives +1, dex 17 gives +2 and dex 18 gives +3.
        /// </summary>
        public int ReactionAdjustmentForDexterity
        {
            get
            {
                int dex = this.stats[(int)Abilities.Dex];
                if (dex <= 1)
                    return -6;
                else if (dex <= 5)
                    return dex - 6;
                else if (dex > 17)
                    return dex / 3 - 3;  // +3 with an 18+, +4 with a 21+ and +5 with a 24+
                else if (dex >= 16)
                    return dex - 15;
                return 0;
            }
        }
        /// <summary>
        /// Returns whether the player is still alive. Damage is reduced in a fixed order: full
        /// immunity, per-die reductions, halving effects, type-specific spell pools, worn armor,
        /// phantom armor, then magical hit points. Only what remains becomes an injury. Every
        /// magical step is skipped inside an anti-magic field, while worn armor still applies.
        /// </summary>
        public bool PlayerTakeDamage(int dam, int numDice, DamageType damageType, bool bypassArmor = false)
        {
            // dam is after all attack-roll considerations: i.e. in a case where each third die damages you for 6 (like a worm) the dam should be "6" and numDice should be "3" even though they're each potentially subject to damage reduction
            // bypassArmor is true for attacks against which armor has no benefit.
            int adjustedDam = dam;
            if (!this.antiMagicFieldActive)
            {
                foreach (var le in this.lastingEffects)
                {
                    // The matching protection scroll negates the hit completely. This return skips
                    // the injury, status line and beep.
                    if ((le.name == "scroll of protection -- electricity"  &&  damageType == DamageType.Electricity)  ||  (le.name == "scroll of protection -- fire"  &&  damageType == DamageType.Heat)  ||  (le.name == "scroll of protection -- gas"  &&  damageType == DamageType.PoisonGas))
                    {
                        Console.WriteLine("Fortunately, your scroll of protection makes you immune.");
                        return true;
                    }
                }
                // A ring of warmth removes 1 point per die of cold damage, never going below 0.
                if (damageType == DamageType.Cold  &&  this.IsWearingARingOfWarmth)
                {
                    adjustedDam -= numDice;
                    if (adjustedDam < 0)
                        adjustedDam = 0;
                }
                // A ring of fire resistance removes 2 points per die but leaves at least 1 per
                // die. For example, 10 damage on 3 dice becomes 4, and 7 on 3 dice becomes 3. At 1
                // point per die or less, the damage is left alone.
                if (damageType == DamageType.Heat  &&  this.IsWearingARingOfFireResistance)
                {
                    if (adjustedDam > numDice)
                    {
                        adjustedDam -= numDice * 2;
                        if (adjustedDam < numDice)
                            adjustedDam = numDice;
                    }
                }
                // Each active fire resistance potion removes another 2 points per die, with a
                // floor of 0.
                foreach (var le in this.lastingEffects)
                {
                    if (le.name == "potion of fire resistance"  &&  damageType == DamageType.Heat)
                    {
                        adjustedDam -= numDice * 2;
                        if (adjustedDam < 0)
                            adjustedDam = 0;
                    }
                }
                // Each matching effect applies in turn, so two halving effects together quarter
                // the damage. Rounding is half up: 7 halves to 4, and the cold scroll's quarter
                // turns 7 into 2.
                foreach (var le in this.lastingEffects)
                {
                    if (le.name == "cold fire shield"  &&  damageType == DamageType.Heat)
                    {
                        adjustedDam = (int)((double)(adjustedDam) / 2.0 + 0.5);
                    }
                    else if (le.name == "fire shield"  &&  damageType == DamageType.Cold)
                    {
                        adjustedDam = (int)((double)(adjustedDam) / 2.0 + 0.5);
                    }
                    else if (le.name == "resist fire"  &&  damageType == DamageType.Heat)
                    {
                        adjustedDam = (int)((double)(adjustedDam) / 2.0 + 0.5);
                    }
                    else if (le.name == "resist cold"  &&  damageType == DamageType.Cold)
                    {
                        adjustedDam = (int)((double)(adjustedDam) / 2.0 + 0.5);
                    }
                    else if (le.name == "scroll of protection -- cold"  &&  damageType == DamageType.Cold)
                    {
                        adjustedDam = (int)((double)(adjustedDam) / 4.0 + 0.5);
                    }
                }
                switch (damageType)
                {
                    // Heat always cancels an endure cold spell. An endure heat spell then absorbs
                    // this entire attack and is used up; the attack deals nothing.
                    case DamageType.Heat:
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "endure cold")
                            {
                                Console.WriteLine("That just negated your Endure Cold spell.");
                                this.lastingEffects.Remove(le);
                                break;
                            }
                        }
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "endure heat")
                            {
                                Console.WriteLine("The attack and your Endure Heat spell cancelled each other out.");
                                this.lastingEffects.Remove(le);
                                return true;
                            }
                        }
                        // Protection from fire keeps its remaining absorption in extraData. For
                        // example, a pool of 12 against 5 damage leaves 7 and no damage. A pool of
                        // 5 against 8 lets 3 through and ends the spell.
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "protection from fire")
                            {
                                if (le.extraData > adjustedDam)
                                {
                                    le.extraData -= adjustedDam;
                                    adjustedDam = 0;
                                }
                                else
                                {
                                    adjustedDam -= le.extraData;
                                    le.extraData = 0;
                                    this.lastingEffects.Remove(le);
                                    Console.WriteLine("That just ate through the last of your protection from fire spell.");
                                }
                                break;
                            }
                        }
                        break;
                    // Cold mirrors the heat case: it cancels endure heat, and then an endure cold
                    // spell absorbs the whole attack.
                    case DamageType.Cold:
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "endure heat")
                            {
                                Console.WriteLine("That just negated your Endure Heat spell.");
                                this.lastingEffects.Remove(le);
                                break;
                            }
                        }
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "endure cold")
                            {
                                Console.WriteLine("The attack and your Endure Cold spell cancelled each other out.");
                                this.lastingEffects.Remove(le);
                                return true;
                            }
                        }
                        break;
                    // Protection from lightning absorbs damage from its extraData pool in the same
                    // way as protection from fire.
                    case DamageType.Electricity:
                        foreach (var le in this.lastingEffects)
                        {
                            if (le.name == "protection from lightning")
                            {
                                if (le.extraData > adjustedDam)
                                {
                                    le.extraData -= adjustedDam;
                                    adjustedDam = 0;
                                }
                                else
                                {
                                    adjustedDam -= le.extraData;
                                    le.extraData = 0;
                                    this.lastingEffects.Remove(le);
                                    Console.WriteLine("That just ate through the last of your protection from lightning spell.");
                                }
                                break;
                            }
                        }
                        break;
                    case DamageType.Acid:
                        foreach (var le in this.lastingEffects)
                        {
                            // The oil's absorption pool is kept in roundsRemaining rather than
                            // extraData, so taking acid damage also shortens its remaining time.
                            if (le.name == "oil of acid resistance")
                            {
                                if (le.roundsRemaining > adjustedDam)
                                {
                                    le.roundsRemaining -= adjustedDam;
                                    adjustedDam = 0;
                                }
                                else
                                {
                                    adjustedDam -= le.roundsRemaining;
                                    le.roundsRemaining = 0;
                                    this.lastingEffects.Remove(le);
                                    Console.WriteLine("That just ate through the last of your oil of acid resistance.");
                                }
                                break;
                            }
                            else if (le.name == "scroll of protection -- acid")
                            {
                                // The acid scroll counts dice absorbed in extraData, up to 20.
                                // Damage is cancelled while more dice remain in the count than
                                // this hit uses.
                                if (20 - le.extraData > numDice)  // If we haven't used them all up...
                                {
                                    le.extraData += numDice;  // First priority to the scroll, then armor takes over later, if there's any damage left.
                                    adjustedDam = 0;
                                }
                                else  // We're about to use them all up
                                {
                                    // When the count runs out, only the dice still covered are
                                    // taken off, at the average damage per die. For example, 12
                                    // damage on 4 dice with 18 already counted covers 2 dice of 3
                                    // each, so 6 gets through.
                                    int extraDice = numDice - (20 - le.extraData);
                                    double dmgPerDie = (double)(dam) / (double)(numDice);
                                    adjustedDam -= (int)((double)(numDice - extraDice) * dmgPerDie);
                                    le.extraData = 20;
                                    this.lastingEffects.Remove(le);
                                    Console.WriteLine("That just ate through the last of your " + le.name + ".");
                                    break;
                                }
                            }
                        }
                        break;
                    case DamageType.Normal:
                        foreach (var le in this.lastingEffects)
                        {
                            // Stoneskin negates one normal hit completely and then ends.
                            if (le.name == "stoneskin")
                            {
                                Console.WriteLine("Your stoneskin spell negates the damage, then ends.");
                                adjustedDam = 0;
                                this.lastingEffects.Remove(le);
                                break;
                            }
                        }
                        break;
                }
            }
            if (this.armor != null  &&  !bypassArmor)
            {
                // Armor stops a fixed amount per die. That amount is capped both by the damage
                // left and by the armor's remaining absorption, which it wears down. bypassArmor
                // skips this step for attacks that armor does not help against.
                int damToArmor = this.armor.DamageReductionPerDie * numDice;
                if (damToArmor > adjustedDam)
                    damToArmor = adjustedDam;
                if (damToArmor > this.armor.DamageAbsorptionRemaining)
                    damToArmor = this.armor.DamageAbsorptionRemaining;
                adjustedDam -= damToArmor;
                this.armor.DamageAbsorptionRemaining -= damToArmor;
            }
            if (adjustedDam > 0  &&  !this.antiMagicFieldActive)
            {
                // Phantom armor absorbs from its extraData pool. If the pool is bigger than the
                // damage, the loop keeps going without removing anything.
                foreach (var le in this.lastingEffects)
                {
                    if (le.name == "phantom armor")
                    {
                        if (le.extraData > adjustedDam)
                        {
                            le.extraData -= adjustedDam;
                            adjustedDam = 0;
                        }
                        else
                        {
                            adjustedDam -= le.extraData;
                            le.extraData = 0;
                            this.lastingEffects.Remove(le);
                            Console.WriteLine("That just ate through the last of your phantom armor spell.");
                            break;
                        }
                    }
                }
            }
            if (adjustedDam > 0)
            {
                // Any damage that gets this far interrupts a spell being cast.
                if (this.spellBeingCast != null)
                {
                    Console.WriteLine("Ouch!  That just ruined your casting of " + this.spellBeingCast.Name + ".");
                    this.spellBeingCast = null;
                }
                if (!this.antiMagicFieldActive)
                    foreach (var le in this.lastingEffects)
                    {
                        // The armor spell's extraData is worn down by the damage here and the
                        // spell ends when the pool runs out. The damage itself is carried on
                        // unchanged to the next step.
                        if (le.name == "armor")
                        {
                            le.extraData -= adjustedDam;
                            if (le.extraData < 0)
                            {
                                le.extraData = 0;
                                this.lastingEffects.Remove(le);
                                if (this.HP > 0)
                                    Console.WriteLine("That just ate through the last of your armor spell.");
                            }
                            break;
                        }
                    }
                if (!this.antiMagicFieldActive)
                {
                    // Every effect that adds temporary hit points absorbs damage in list order
                    // before any real injury is recorded. An emptied effect stays in the list with
                    // 0 added points.
                    foreach (var le in this.lastingEffects)
                    {
                        if (le.magicallyAddedHitPoints > 0)
                        {
                            if (le.magicallyAddedHitPoints > adjustedDam)
                            {
                                le.magicallyAddedHitPoints -= adjustedDam;
                                adjustedDam = 0;
                            }
                            else
                            {
                                adjustedDam -= le.magicallyAddedHitPoints;
                                le.magicallyAddedHitPoints = 0;
                                Console.WriteLine("That just ate through the last of your " + le.name + "'s extra hit points.");
                            }
                        }
                    }
                }
            }
            // Damage is stored as an Injury rather than subtracted directly. HP is read after this
            // point, so the death check reflects the new injury.
            if (adjustedDam > 0)
            {
                this.injuries.Add(new Injury(damageType, adjustedDam, true));
            }
            this.StatusLine();
            if (this.HP == 1)
                Console.WriteLine("You hear the knocking of the banshee...");
            System.Media.SystemSounds.Beep.Play();
            return (this.HP > 0);
        }

        /// <summary>
        /// Rolls a d20 against the monster's THAC0 minus the player's effective AC. A natural 1
        /// always misses. A monk can still dodge a small missile with a petrification save.
        /// </summary>
        public bool MonsterMissileHits(Monster m, int toHitBonus, bool isLargeMissile, int attackOrdinal, string missileName)
        {
            int naturalDieRoll = rnd.Next(1, 21);
            // Spikes are flagged to the AC calculation separately from other missiles.
            int ac = this.AC(true, missileName == "spike");
            int thac0;
            // auto_hit_value is the AC at and below which the normal comparison would need more
            // than 20. For example, THAC0 15 gives -6.
            int auto_hit_value = m.THAC0 - 21;

            // THAC0 computations first (assuming your shield will individually 'deflect' the attack),
            // then armor-class computations (again, assuming the shield will 'individually' deflect the attack).
            // That means that extra attacks per round and the missile-shield bonus are mutually exclusive options.
            //
            // In other words we attempt to prevent "double-counting" your shield's AC bonus.
            thac0 = m.THAC0 - (toHitBonus + m.CurrentToHitAdjustment);
            // Once the attack count passes the shield's deflection limit, the shield's AC is taken
            // back out. Within the limit, a shield that is better against missiles adds its extra
            // missile bonus.
            if (this.shieldWorn != null)
            {
                if (attackOrdinal > this.shieldWorn.AttacksPerRoundDeflected)
                    ac += 1 + this.shieldWorn.Plus;
                else if (this.shieldWorn.PlusVsMissiles > this.shieldWorn.Plus)  // shouldn't apply to large shield
                    ac -= this.shieldWorn.PlusVsMissiles - this.shieldWorn.Plus;
            }
            // Dexterity's AC adjustment is counted for large missiles only. Adding it to ac here
            // is meant to cancel what AC(true, ...) already applied.
            if (isLargeMissile)
                ac -= this.AC_adjustmentForDexterity;
            if (m.IsEvil()  &&  this.IsProtectedFromEvil  ||  m.IsGood()  &&  this.IsProtectedFromGood)
                ac -= 2;
            // Dwarves are harder for trolls, ogres, titans and giants to hit, so the monster's
            // target number rises by 4.
            if (this.race == CharRace.Dwarf)
            {
                if (m.Name == "troll"  ||  m.Name == "ogre"  ||  m.Name == "ogre mage"  ||  m.Name.EndsWith(" titan")  ||  m.Name.EndsWith(" giant"))
                    thac0 += 4;
            }
            if (!this.antiMagicFieldActive)
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "blur")
                        ac -= 2;
                    else if (le.name == "dispel evil"  &&  m.AffectedByDispelEvil)
                        ac -= 7;
                    else if (le.name == "dispel good"  &&  m.AffectedByDispelGood)
                        ac -= 7;
                }
            // ACs at or below the automatic-hit value are raised so that a 20 can still miss. For
            // example, with a value of -6, AC -8 becomes -5 and AC -12 becomes -7.
            int auto_hit_area = ac;
            if (auto_hit_area <= auto_hit_value - 5)
                auto_hit_area += 5;
            else if (auto_hit_area <= auto_hit_value)
                auto_hit_area += auto_hit_value - auto_hit_area + 1;
            // With THAC0 15 and AC 5, a roll under 10 misses.
            if (naturalDieRoll == 1  ||  naturalDieRoll < thac0 - auto_hit_area)
            {
                Console.WriteLine("The " + missileName + " misses you.");
                return false;
            }
            Console.WriteLine("The " + missileName + " hits!");
            // A monk who is hit by a small missile makes a petrification save. On success the hit
            // is cancelled and one of two flavor messages is picked at random.
            if (this.ActiveClassesInclude(CharClass.Monk)  &&  !isLargeMissile  &&  this.SaveVsPetrification(null, true))
            {
                Console.WriteLine("That is, it WOULD have hit had you not been a monk and");
                if (rnd.Next(1, 3) == 1)
                    Console.Write("dodged it");
                else
                    Console.Write("knocked it out of the way");
                Console.WriteLine("!");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns whether the blow lands. It also reports whether a parry was used and the natural
        /// roll, which callers can use for criticals. The shared counter advances only when the
        /// shield actually took part.
        /// </summary>
        public bool MonsterMeleeHitsPlayer(Monster m, ref int attacksMadeVsShieldThisRound, bool runningAway, out bool parried, out int naturalDieRoll)
        {
            // Note: the round-scoped ref int passed in allows us to keep track of how many blows have been
            // struck at us this round for purposes of determining whether or not the shield will protect us.
            // Once the number gets beyond the shield's deflection limit, we lose the
            // benefit of the shield because we have to turn our attention away to take hits, unable to
            // keep it in position for deflecting blows.
            parried = false;
            int ac = this.AC(false);
            int thac0 = m.THAC0;
            // auto_hit_value is taken from the raw THAC0, before the monster's current to-hit
            // adjustment lowers the target number.
            int auto_hit_value = thac0 - 21;
            thac0 = thac0 - m.CurrentToHitAdjustment;
            if (m.IsEvil()  &&  this.IsProtectedFromEvil  ||  m.IsGood()  &&  this.IsProtectedFromGood)
                ac -= 2;
            if (!this.antiMagicFieldActive)
                foreach (LastingEffect le in this.lastingEffects)
                {
                    // The armor spell's -2 applies only with no worn armor, no bracers of defense
                    // (a value of 10 means none) and no robe of the archmagi.
                    if (le.name == "barkskin")
                        --ac;
                    else if (le.name == "prayer")
                        --ac;
                    else if (le.name == "armor"  &&  this.armor == null  &&  this.BracersOfDefenseAC == 10  &&  !this.IsWearingARobeOfTheArchmagi)
                        ac -= 2;
                    else if (le.name == "blur")
                        ac -= 2;
                    else if (le.name == "dispel evil"  &&  m.AffectedByDispelEvil)
                        ac -= 7;
                    else if (le.name == "dispel good"  &&  m.AffectedByDispelGood)
                        ac -= 7;
                }
            bool ignoreShield = false;
            bool assumeDex = false;
            bool assumeBootsOfSpeed = false;
            if (this.race == CharRace.Dwarf)
            {
                if (m.Name == "troll"  ||  m.Name == "ogre"  ||  m.Name == "ogre mage"  ||  m.Name.EndsWith(" titan")  ||  m.Name.EndsWith(" giant"))
                    thac0 += 4;
            }
            // The shield drops out once more blows have come at it this round than it can deflect.
            if (this.shieldWorn != null  &&  attacksMadeVsShieldThisRound > this.shieldWorn.AttacksPerRoundDeflected)
                ignoreShield = true;
            // An incapacitated player is 4 easier to hit and loses shield and dexterity. The
            // boots-of-speed bonus is also added back to AC, which removes it.
            if (this.roundsIncapacitated > 0)
            {
                thac0 -= 4;
                assumeDex = true;
                ignoreShield = true;
                assumeBootsOfSpeed = true;
            }
            else if (runningAway)
            {
                // A fleeing player escapes the rear attack's advantages only by rolling a d20 at
                // or under their highest usable barbarian level. Non-barbarians, with level 0,
                // always lose shield and dexterity and are 2 easier to hit.
                if (rnd.Next(1, 21) > this.GetHighestActiveLevelAs(CharClass.Barbarian))
                {
                    thac0 -= 2;
                    assumeDex = true;
                    ignoreShield = true;
                }
            }
            else if (m.Name == "blink dog"  &&  rnd.Next(1, 13) >= 7)
            {
                // A blink dog attacking unpredictably takes a position half the time. Within that,
                // 2 in 12 changes nothing, 1 in 12 gets around the shield, and the other 9 in 12
                // act like a rear attack, escaped with the barbarian roll.
                switch (rnd.Next(1, 13))
                {
                    case 1:  // no change
                    case 2:
                        break;
                    case 3:
                        ignoreShield = true;
                        break;
                    default:
                        if (rnd.Next(1, 21) > this.GetHighestActiveLevelAs(CharClass.Barbarian))
                        {
                            ignoreShield = true;
                            assumeDex = true;
                            thac0 -= 2;
                        }
                        break;
                }
            }
            // A spellcaster who is concentrating loses any helpful dexterity modifier.
            if (this.spellBeingCast != null)
                assumeDex = true;
            if (ignoreShield  &&  this.shieldWorn != null)
                ac += 1 + this.shieldWorn.Plus;
            // Only a helpful (negative) dexterity adjustment is taken away. Penalties for low
            // dexterity stay in place.
            if (assumeDex  &&  this.AC_adjustmentForDexterity < 0)
                ac -= this.AC_adjustmentForDexterity;
            if (assumeBootsOfSpeed  &&  this.BootsOfSpeedACBonus > 0)
                ac += this.BootsOfSpeedACBonus;
            // Parrying needs the player's attention. Any situation that removes dexterity also
            // prevents the parry and leaves parried false.
            if (!assumeDex  &&  this.isParrying)
            {
                ac -= this.ParryACBonus;
                parried = true;
            }
            int auto_hit_area = ac;
            if (auto_hit_area <= auto_hit_value - 5)
                auto_hit_area += 5;
            else if (auto_hit_area <= auto_hit_value)
                auto_hit_area += auto_hit_value - auto_hit_area + 1;
            naturalDieRoll = rnd.Next(1, 21);
            if (!ignoreShield  &&  this.shieldWorn != null)
                ++attacksMadeVsShieldThisRound;
            return (naturalDieRoll >= thac0 - auto_hit_area);
        }
        /// <summary>
        /// Returns false only when the player dies. A miss or a fully deflected missile returns
        /// true.
        /// </summary>
        public bool MonsterAttackWithMissile(Monster m, int toHitBonus, bool isLargeMissile, DieType damage, int attackOrdinal, string missileName)
        {
            // Returns false if the player is dead.
            if (this.MonsterMissileHits(m, toHitBonus, isLargeMissile, attackOrdinal, missileName))
            {
                int dealt = DieRoll(damage);
                foreach (var le in this.lastingEffects)
                {
                    if (le.name == "protection from normal missiles")
                    {
                        // Protection from normal missiles negates small missiles completely. Large
                        // ones lose 1 point per die, but at least 1 damage always gets through.
                        if (isLargeMissile)
                        {
                            // Half effect from the large missiles
                            dealt -= DieRollNumberOfDice(damage);
                            if (dealt < 1)
                                dealt = 1;
                            Console.WriteLine("Fortunately, your protection from normal missiles reduces the damage somewhat.");
                            break;
                        }
                        else
                        {
                            Console.WriteLine("... and bounces right off your protection from normal missiles.");
                            return true;
                        }
                    }
                }
                // The number of dice is passed on so that per-die reductions in PlayerTakeDamage
                // use the same dice as the roll.
                if (!this.PlayerTakeDamage(dealt, DieRollNumberOfDice(damage), DamageType.Normal))
                    return false;
            }
            return true;  // Player is alive
        }
        /// <summary>
        /// A monster is eligible if it is not friendly, is not in exclusionList and, when
        /// ignoreHelpless is set, is not helpless. If every eligible monster shares one name and
        /// none past the first is flagged as only fighting back, the first eligible one is picked
        /// automatically; otherwise the player picks from a menu.
        /// </summary>
        public Monster ChooseTarget(bool allowNullReturn = false, List<Monster> exclusionList = null, bool ignoreHelpless = false)
        {
            // Looks for purely uniform monsters to autotarget, otherwise asks you.
            Monster mnstr = null;
            foreach (Monster maybeFirst in this.monsters)
            {
                // Unless all monsters here are already friendly, this picks the first non-friendly
                if (maybeFirst.playerCharacterFriendlyRoundsRemaining <= 0  &&  (exclusionList == null || !exclusionList.Contains(maybeFirst))  &&  (maybeFirst.roundsHelpless <= 0 || !ignoreHelpless))
                {
                    mnstr = maybeFirst;
                    break;
                }
            }
            // With no eligible monster, null is returned. The error message is shown only when the
            // caller did not allow a null result.
            if (mnstr == null)
            {
                // Should never get here, since the Combat menu won't be available in this circumstance
                if (!allowNullReturn)
                {
                    Console.WriteLine("Uh oh.  All the monsters here are friendly, yet you're still getting to");
                    Console.WriteLine("attack.  I have a feeling a very bad internal error has, and will, occur.");
                }
                return null;
            }
            bool onlyOnes = true;
            string nm = string.Empty;
            foreach (Monster m in this.monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0  &&  (exclusionList == null || !exclusionList.Contains(m))  &&  (m.roundsHelpless <= 0 || !ignoreHelpless))
                {
                    // The first eligible monster sets the reference name and is not checked for
                    // the flag. A lone eligible monster is therefore always picked automatically.
                    if (nm == string.Empty)
                        nm = m.Name;
                    else if (m.Name != nm  ||  m.cantAttackUnlessAttacked)
                    {
                        onlyOnes = false;
                        break;
                    }
                }
            }
            if (onlyOnes)
                return mnstr;
            Console.WriteLine("Which monster do you want to use as your target?");
            // Menu numbers are list index + 1, so numbers for skipped monsters are missing from
            // the menu. The prompt still shows the full range.
            for (int i = 0; i < this.monsters.Count; ++i)
            {
                if (this.monsters[i].playerCharacterFriendlyRoundsRemaining > 0)
                    continue;  // Don't offer a way to attack a friendly monster, by not printing out its name lower down...
                if (exclusionList != null  &&  exclusionList.Contains(this.monsters[i]))
                    continue;
                if (this.monsters[i].roundsHelpless > 0  &&  ignoreHelpless)
                    continue;
                Console.Write("[" + (i + 1).ToString() + "] " + this.MonsterFullNameWithOrdinal(this.monsters[i], true));  // e.g. [2] the second hobgoblin lord
                if (this.monsters[i].HitPoints < this.monsters[i].MaxHP)
                    Console.Write(" that you've already injured");
                if (this.monsters[i].cantAttackUnlessAttacked)
                    Console.Write(" which can't attack you");
                if (this.monsters[i].roundsHelpless > 0)
                    Console.Write(" which is helpless");
                else if (this.monsters[i].roundsUnableToAct > 0)
                    Console.Write(" which is incapacitated");
                if (this.monsters[i].aggroTarget != null)
                    Console.Write(" who's attacking " + this.MonsterFullNameWithOrdinal(this.monsters[i].aggroTarget, false));
                Console.WriteLine();
            }
            int ret = 0;
            while (true)
            {
                Console.Write("Your choice (1-" + this.monsters.Count + ")? ");
                // Input that is not a number leaves ret at 0, which fails the range check, so the
                // loop asks again. Choosing a monster that was left off the menu also asks again.
                if (!int.TryParse(Console.ReadLine(), out ret))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                if (ret >= 1  &&  ret <= this.monsters.Count)
                {
                    if (this.monsters[ret - 1].playerCharacterFriendlyRoundsRemaining > 0)
                        continue;
                    if (exclusionList != null  &&  exclusionList.Contains(this.monsters[ret - 1]))
                        continue;
                    if (this.monsters[ret - 1].roundsHelpless > 0  &&  ignoreHelpless)
                        continue;
                    break;
                }
            }
            return this.monsters[ret - 1];
        }
        /// <summary>
        /// Returns the first helpless hostile monster, but only when no other hostile monster is
        /// free to act. Friendly monsters are ignored. Monsters that are unable to act, but not
        /// helpless, do not count as enemies in melee.
        /// </summary>
        private Monster ChooseHelplessMonsterToAutoKill()
        {
            bool enemiesInMelee = false;
            List<Monster> helplesse = new List<Monster>();
            foreach (var m in this.monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.roundsHelpless > 0)
                        helplesse.Add(m);
                    else if (m.roundsUnableToAct <= 0)
                        enemiesInMelee = true;
                }
            }
            // The no-helpless check comes first, so its message takes priority when both
            // conditions fail.
            if (helplesse.Count <= 0)
            {
                Console.WriteLine("There aren't any helpless monsters here for you to kill!");
                return null;
            }
            else if (enemiesInMelee)
            {
                Console.WriteLine("There's a general melee going on.  You can't automatically kill anything.");
                return null;
            }
            else
            {
                return helplesse[0];
            }
        }
    }
}
