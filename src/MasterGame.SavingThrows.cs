using System;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// The central class of the game.
    /// </summary>
    public partial class MasterGame
    {
        /// <summary>
        /// Indicates whether the character is immune to disease.  
        /// </summary>
        public bool ImmuneToDisease
        {
            get
            {
                // Paladins of any level and monks of fifth level or higher are immune; class
                // immunity holds even in an anti-magic field.
                foreach (CharClassInfo cci in classes)
                {
                    if (cci.char_class == CharClass.Paladin)
                        return true;
                    if (cci.char_class == CharClass.Monk && cci.level >= 5)
                        return true;
                }
                // The potion's immunity is suppressed by an anti-magic field.
                if (!this.antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "potion of vitality")
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A function to calculate save vs. psionic blast, used when fighting mind flayers.
        /// </summary>
        /// <param name="attacker">The attacker, which determines whether the Protection from Evil or Protection from Good
        /// spells may be applicable to the saving throw bonus.</param>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsPsionicBlast(Monster attacker)
        {
            int intelligenceScore = this.stats[(int)Abilities.Int];
            // A monk of tenth level or higher counts intelligence as at least 18; a higher score
            // is kept.
            if (intelligenceScore < 18 && this.GetHighestActiveLevelAs(CharClass.Monk) >= 10)
                intelligenceScore = 18;
            // The table keys on intelligence plus wisdom; for example 14 + 12 = 26 falls in the 22
            // to 29 band... precisely 26 to 29, giving a target of 8.
            int wis_adjusted = intelligenceScore + this.stats[(int)Abilities.Wis];
            int target;
            if (wis_adjusted <= 5)
                target = 20;
            else if (wis_adjusted <= 9)
                target = 18;
            else if (wis_adjusted <= 13)
                target = 16;
            else if (wis_adjusted <= 17)
                target = 14;
            else if (wis_adjusted <= 21)
                target = 12;
            else if (wis_adjusted <= 25)
                target = 10;
            else if (wis_adjusted <= 29)
                target = 8;
            else if (wis_adjusted <= 33)
                target = 6;
            else if (wis_adjusted <= 35)
                target = 4;
            else if (wis_adjusted <= 37)
                target = 2;
            else
                target = 0;

            // Only the best class adjustment applies: cleric or druid gives 2, otherwise
            // magic-user or illusionist gives 1; they never stack.
            if (this.ClassesInclude(CharClass.Cleric) || this.ClassesInclude(CharClass.Druid))
                target -= 2;
            else if (this.ClassesInclude(CharClass.MagicUser) || this.ClassesInclude(CharClass.Illusionist))
                target--;

            if (this.race == CharRace.Elf)
                target -= 2;
            else if (this.race == CharRace.Dwarf || this.race == CharRace.Halfling)
                target -= 4;
            // A character who is incapacitated saves 3 worse.
            if (this.roundsIncapacitated > 0)
                target += 3;
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield")
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
                // Only one ring of mind shielding counts; the break stops a second worn ring
                // adding another point.
                foreach (GeneralMagicItem gmi in this.magicItems)
                    if (gmi.whereWorn == MagicItemWearSlot.MainHandRing || gmi.whereWorn == MagicItemWearSlot.OffHandRing)
                        if (gmi.Name == "ring of mind shielding")
                        {
                            target--;
                            break;
                        }
            }
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            // Random.Next's upper bound is exclusive, so this rolls 1 to 20; the save succeeds
            // when the roll meets or beats the target.
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// Computes the character's base saving throw vs. petrification or polymorph.  To compute
        /// the character's actual saving throw, take the best of these for the character's possible
        /// classes and add any bonuses or penalties that apply to petrification/polymorph saving throws.
        /// </summary>
        /// <returns>The base saving throw vs. petrification or polymorph.</returns>
        public int BaseSaveVsPetrification(CharClassInfo c)
        {
            // adj only lowers the result on the default branch; barbarians and paladins take that
            // branch, and the class-specific cases return before using it.
            int adj = 0;
            if (c.char_class == CharClass.Barbarian)
                adj = 3;
            else if (c.char_class == CharClass.Paladin)
                adj = 2;
            switch (c.char_class)
            {
                case CharClass.Cleric:
                case CharClass.Druid:
                case CharClass.Bard:
                    if (c.level <= 3)
                        return 13;
                    else if (c.level <= 6)
                        return 12;
                    else if (c.level <= 9)
                        return 10;
                    else if (c.level <= 12)
                        return 9;
                    else if (c.level <= 15)
                        return 8;
                    else if (c.level <= 18)
                        return 7;
                    else
                        return 5;
                case CharClass.Thief:
                case CharClass.ThiefAcrobat:
                case CharClass.Assassin:
                case CharClass.Monk:
                    if (c.level <= 4)
                        return 12;
                    else if (c.level <= 8)
                        return 11;
                    else if (c.level <= 12)
                        return 10;
                    else if (c.level <= 16)
                        return 9;
                    else if (c.level <= 20)
                        return 8;
                    else
                        return 7;
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    if (c.level <= 5)
                        return 13;
                    else if (c.level <= 10)
                        return 11;
                    else if (c.level <= 15)
                        return 9;
                    else if (c.level <= 20)
                        return 7;
                    else
                        return 5;
                case CharClass.Cavalier:
                case CharClass.ExRanger:
                default:
                    // Fighter-type classes use the heroism-raised level; the other class groups
                    // read c.level directly, so heroism never helps them.
                    int effective_level = GetLevelToUseForSavesAndTHAC0(c);
                    // A level below 1 is possible here and gets the worst value in the table.
                    if (effective_level < 1)
                        return 17 - adj;
                    else if (effective_level <= 2)
                        return 15 - adj;
                    else if (effective_level <= 4)
                        return 14 - adj;
                    else if (effective_level <= 6)
                        return 12 - adj;
                    else if (effective_level <= 8)
                        return 11 - adj;
                    else if (effective_level <= 10)
                        return 9 - adj;
                    else if (effective_level <= 12)
                        return 8 - adj;
                    else if (effective_level <= 14)
                        return 6 - adj;
                    else if (effective_level <= 16)
                        return 5 - adj;
                    else
                        return 4 - adj;
            }
        }

        /// <summary>
        /// A function to calculate save vs. petrify or polymorph based on character classes and levels.
        /// </summary>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsPetrification(Monster attacker, bool dexterityBonus = false, int otherBonuses = 0)
        {
            // Starting at 17 means a character with no classes, or only worse base values, saves
            // on 17; the lowest base across all classes wins.
            int target = 17;
            foreach (CharClassInfo c in classes)
            {
                int val = this.BaseSaveVsPetrification(c);
                if (target > val)
                    target = val;
            }
            // Each dexterity point above 14 lowers the target by one: 17 dexterity gives 3.
            if (dexterityBonus && stats[(int)Abilities.Dex] > 14)
                target -= (stats[(int)Abilities.Dex] - 14);
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield" && dexterityBonus)
                        target--;
                    else if (le.name == "blur")
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
            }
            // Positive otherBonuses make the save easier, negative ones harder.
            target -= otherBonuses;
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// Computes the character's base save vs. magical wand attacks, touch-used magical items, or spell
        /// scrolls.
        /// </summary>
        /// <returns>The save vs. wand, etc.</returns>
        public int BaseSaveVsWand(CharClassInfo c)
        {
            int adj = 0;
            if (c.char_class == CharClass.Barbarian)
                adj = 2;
            else if (c.char_class == CharClass.Paladin)
                adj = 2;
            switch (c.char_class)
            {
                case CharClass.Cleric:
                case CharClass.Druid:
                case CharClass.Bard:
                    if (c.level <= 3)
                        return 14;
                    else if (c.level <= 6)
                        return 13;
                    else if (c.level <= 9)
                        return 11;
                    else if (c.level <= 12)
                        return 10;
                    else if (c.level <= 15)
                        return 9;
                    else if (c.level <= 18)
                        return 8;
                    else
                        return 6;
                case CharClass.Thief:
                case CharClass.ThiefAcrobat:
                case CharClass.Assassin:
                case CharClass.Monk:
                    if (c.level <= 4)
                        return 14;
                    else if (c.level <= 8)
                        return 12;
                    else if (c.level <= 12)
                        return 10;
                    else if (c.level <= 16)
                        return 8;
                    else if (c.level <= 20)
                        return 6;
                    else
                        return 4;
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    if (c.level <= 5)
                        return 11;
                    else if (c.level <= 10)
                        return 9;
                    else if (c.level <= 15)
                        return 7;
                    else if (c.level <= 20)
                        return 5;
                    else
                        return 3;
                case CharClass.Cavalier:
                case CharClass.ExRanger:
                default:
                    int effective_level = GetLevelToUseForSavesAndTHAC0(c);
                    if (effective_level < 1)
                        return 18 - adj;
                    else if (effective_level <= 2)
                        return 16 - adj;
                    else if (effective_level <= 4)
                        return 15 - adj;
                    else if (effective_level <= 6)
                        return 13 - adj;
                    else if (effective_level <= 8)
                        return 12 - adj;
                    else if (effective_level <= 10)
                        return 10 - adj;
                    else if (effective_level <= 12)
                        return 9 - adj;
                    else if (effective_level <= 14)
                        return 7 - adj;
                    else if (effective_level <= 16)
                        return 6 - adj;
                    else
                        return 5 - adj;
            }
        }

        /// <summary>
        /// Computes whether the character saves vs. wand, etc.
        /// </summary>
        /// <param name="attacker">The attacker, which determines whether the Protection from Evil or Protection from Good
        /// spells may be applicable to the saving throw bonus.</param>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsWand(Monster attacker, bool dexterityBonus, bool armorBonus, int otherBonuses)
        {
            // 19 is the ceiling when no class offers a better base value.
            int target = 19;
            foreach (CharClassInfo c in classes)
            {
                int val = this.BaseSaveVsWand(c);
                if (target > val)
                    target = val;
            }
            if (dexterityBonus && stats[(int)Abilities.Dex] > 14)
                target -= (stats[(int)Abilities.Dex] - 14);
            if (race == CharRace.Dwarf || race == CharRace.Gnome || race == CharRace.Halfling)
                target -= stats[(int)Abilities.Con] * 2 / 7; // constitution-based bonus for the short races
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                // Magic armor lowers the target by its plus; a cursed negative plus raises it.
                if (armorBonus && armor != null)
                    target -= armor.Plus;
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield" && dexterityBonus)
                        target--;
                    else if (le.name == "phantom armor" && armorBonus && (armor == null || armor.Plus <= 0))
                        target--;
                    else if (le.name == "blur")
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
            }
            target -= otherBonuses;
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// Computes the character's base saving throw vs. breath weapon.  To compute
        /// the character's actual saving throw, take the best of these for the character's possible
        /// classes and add any bonuses or penalties that apply to breath weapon saving throws.
        /// </summary>
        /// <returns>The base saving throw vs. breath weapon.</returns>
        public int BaseSaveVsBreathWeapon(CharClassInfo c)
        {
            int adj = 0;
            if (c.char_class == CharClass.Barbarian)
                adj = 2;
            else if (c.char_class == CharClass.Paladin)
                adj = 2;
            switch (c.char_class)
            {
                case CharClass.Cleric:
                case CharClass.Druid:
                case CharClass.Bard:
                    if (c.level <= 3)
                        return 16;
                    else if (c.level <= 6)
                        return 15;
                    else if (c.level <= 9)
                        return 13;
                    else if (c.level <= 12)
                        return 12;
                    else if (c.level <= 15)
                        return 11;
                    else if (c.level <= 18)
                        return 10;
                    else
                        return 8;
                case CharClass.Thief:
                case CharClass.ThiefAcrobat:
                case CharClass.Assassin:
                case CharClass.Monk:
                    if (c.level <= 4)
                        return 16;
                    else if (c.level <= 8)
                        return 15;
                    else if (c.level <= 12)
                        return 14;
                    else if (c.level <= 16)
                        return 13;
                    else if (c.level <= 20)
                        return 12;
                    else
                        return 11;
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    if (c.level <= 5)
                        return 15;
                    else if (c.level <= 10)
                        return 13;
                    else if (c.level <= 15)
                        return 11;
                    else if (c.level <= 20)
                        return 9;
                    else
                        return 7;
                case CharClass.Cavalier:
                case CharClass.ExRanger:
                default:
                    int effective_level = GetLevelToUseForSavesAndTHAC0(c);
                    if (effective_level < 1)
                        return 20 - adj;
                    else if (effective_level <= 2)
                        return 17 - adj;
                    else if (effective_level <= 4)
                        return 16 - adj;
                    else if (effective_level <= 6)
                        return 13 - adj;
                    else if (effective_level <= 8)
                        return 12 - adj;
                    else if (effective_level <= 10)
                        return 9 - adj;
                    else if (effective_level <= 12)
                        return 8 - adj;
                    else if (effective_level <= 14)
                        return 5 - adj;
                    else
                        return 4 - adj;
            }
        }

        /// <summary>
        /// A function to calculate save vs. breath weapon based on character classes and levels.
        /// </summary>
        /// <param name="attacker">The attacker, which determines whether the Protection from Evil or Protection from Good
        /// spells may be applicable to the saving throw bonus.</param>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsBreathWeapon(Monster attacker, bool dexterityBonus, bool armorBonus, int otherBonuses, DamageType damageType)
        {
            int target = 19;
            foreach (CharClassInfo c in classes)
            {
                int val = this.BaseSaveVsBreathWeapon(c);
                // Druids save 2 better against heat and electricity; it is applied per class
                // before taking the best, so it only matters when the druid value becomes the
                // lowest.
                if (c.char_class == CharClass.Druid && (damageType == DamageType.Heat || damageType == DamageType.Electricity))
                    val -= 2;
                if (target > val)
                    target = val;
            }
            if (dexterityBonus && stats[(int)Abilities.Dex] > 14)
                target -= (stats[(int)Abilities.Dex] - 14);
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                if (armorBonus && armor != null)
                    target -= armor.Plus;
                foreach (LastingEffect le in this.lastingEffects)
                {
                    // Each effect in the list is tested by else-if, so one entry adds at most one
                    // bonus, but repeated entries with the same name each count.
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield" && dexterityBonus)
                        target--;
                    else if (le.name == "flame walk" && damageType == DamageType.Heat)
                        target -= 2;
                    else if (le.name == "fire shield" && damageType == DamageType.Cold)
                        target -= 2;
                    else if (le.name == "cold fire shield" && damageType == DamageType.Heat)
                        target -= 2;
                    else if (le.name == "resist cold" && damageType == DamageType.Cold)
                        target -= 3;
                    else if (le.name == "scroll of protection -- cold" && damageType == DamageType.Cold)
                        target -= 6;
                    else if (le.name == "resist fire" && damageType == DamageType.Heat)
                        target -= 3;
                    else if (le.name == "potion of fire resistance" && damageType == DamageType.Heat)
                        target -= 4;
                    else if (le.name == "phantom armor" && armorBonus && (armor == null || armor.Plus <= 0))
                        target--;
                    else if (le.name == "blur")
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                if (damageType == DamageType.Cold && IsWearingARingOfWarmth)
                    target -= 2;
                if (damageType == DamageType.Heat && IsWearingARingOfFireResistance)
                    target -= 4;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
            }
            target -= otherBonuses;
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// Computes the character's base saving throw vs. magic.
        /// To compute the character's actual saving throw, take the best of these for the character's 
        /// possible classes and add any bonuses or penalties that apply to magic saving throws.
        /// </summary>
        /// <returns>The base saving throw vs. magic.</returns>
        public int BaseSaveVsMagic(CharClassInfo c)
        {
            int adj = 0;
            if (c.char_class == CharClass.Barbarian)
                adj = c.level / 4;
            else if (c.char_class == CharClass.Paladin)
                adj = 2;
            switch (c.char_class)
            {
                case CharClass.Cleric:
                case CharClass.Druid:
                case CharClass.Bard:
                    if (c.level <= 3)
                        return 15;
                    else if (c.level <= 6)
                        return 14;
                    else if (c.level <= 9)
                        return 12;
                    else if (c.level <= 12)
                        return 11;
                    else if (c.level <= 15)
                        return 10;
                    else if (c.level <= 18)
                        return 9;
                    else
                        return 7;
                case CharClass.Thief:
                case CharClass.ThiefAcrobat:
                case CharClass.Assassin:
                case CharClass.Monk:
                    if (c.level <= 4)
                        return 15;
                    else if (c.level <= 8)
                        return 13;
                    else if (c.level <= 12)
                        return 11;
                    else if (c.level <= 16)
                        return 9;
                    else if (c.level <= 20)
                        return 7;
                    else
                        return 5;
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    if (c.level <= 5)
                        return 12;
                    else if (c.level <= 10)
                        return 10;
                    else if (c.level <= 15)
                        return 8;
                    else if (c.level <= 20)
                        return 6;
                    else
                        return 4;
                case CharClass.Cavalier:
                case CharClass.ExRanger:
                default:
                    int effective_level = this.GetLevelToUseForSavesAndTHAC0(c);
                    if (effective_level < 1)
                        return 19 - adj;
                    else if (effective_level <= 2)
                        return 17 - adj;
                    else if (effective_level <= 4)
                        return 16 - adj;
                    else if (effective_level <= 6)
                        return 14 - adj;
                    else if (effective_level <= 8)
                        return 13 - adj;
                    else if (effective_level <= 10)
                        return 11 - adj;
                    else if (effective_level <= 12)
                        return 10 - adj;
                    else if (effective_level <= 14)
                        return 8 - adj;
                    else if (effective_level <= 16)
                        return 7 - adj;
                    else
                        return 6 - adj;
            }
        }

        /// <summary>
        /// A function to calculate save vs. magic based on character class and level.
        /// </summary>
        /// <param name="attacker">The attacker, which determines whether the Protection from Evil or Protection from Good
        /// spells may be applicable to the saving throw bonus.</param>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsMagic(Monster attacker, bool dexterityBonus, bool armorBonus, int otherBonuses, DamageType damageType)
        {
            int target = 19;
            foreach (CharClassInfo c in classes)
            {
                int val = this.BaseSaveVsMagic(c);
                if (c.char_class == CharClass.Druid && (damageType == DamageType.Heat || damageType == DamageType.Electricity))
                    val -= 2;
                if (target > val)
                    target = val;
            }
            if (dexterityBonus && stats[(int)Abilities.Dex] > 14)
                target -= (stats[(int)Abilities.Dex] - 14);
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                if (armorBonus && armor != null)
                    target -= armor.Plus;
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield" && dexterityBonus)
                        target--;
                    else if (le.name == "flame walk" && damageType == DamageType.Heat)
                        target -= 2;
                    else if (le.name == "fire shield" && damageType == DamageType.Cold)
                        target -= 2;
                    else if (le.name == "cold fire shield" && damageType == DamageType.Heat)
                        target -= 2;
                    else if (le.name == "resist cold" && damageType == DamageType.Cold)
                        target -= 3;
                    else if (le.name == "scroll of protection -- cold" && damageType == DamageType.Cold)
                        target -= 6;
                    else if (le.name == "resist fire" && damageType == DamageType.Heat)
                        target -= 3;
                    else if (le.name == "potion of fire resistance" && damageType == DamageType.Heat)
                        target -= 4;
                    else if (le.name == "phantom armor" && armorBonus && (armor == null || armor.Plus <= 0))
                        target--;
                    else if (le.name == "blur")
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                if (damageType == DamageType.Cold && IsWearingARingOfWarmth)
                    target -= 2;
                if (damageType == DamageType.Heat && IsWearingARingOfFireResistance)
                    target -= 4;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
            }
            target -= otherBonuses;
            if (race == CharRace.Dwarf || race == CharRace.Gnome || race == CharRace.Halfling)
                target -= (int)(stats[(int)Abilities.Con] / 3.5); // constitution-based bonus for the short races
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// Determines a character's level for purposes of working out combat bonuses (THAC0) and saving
        /// throw bonuses, taking into account whether she is under any effects that increase these beyond
        /// her actual level, which are the effects that give a heroism bonus.
        /// </summary>
        /// <param name="c">The character class.  Only fighter, paladin, cavalier, barbarian, ranger and
        /// ex-ranger levels can be raised by these effects.
        /// </param>
        /// <returns>The character's effective level.</returns>
        public int GetLevelToUseForSavesAndTHAC0(CharClassInfo c)
        {
            int effective_level = c.level;
            // An anti-magic field cancels potion-driven heroism, so the actual level is used.
            if (!antiMagicFieldActive
                && (c.char_class == CharClass.Cavalier
                    || c.char_class == CharClass.Paladin
                    || c.char_class == CharClass.Fighter
                    || c.char_class == CharClass.Barbarian
                    || c.char_class == CharClass.Ranger
                    || c.char_class == CharClass.ExRanger))
            {
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "potion of heroism")
                    {
                        int tryThis = c.level;
                        // Heroism raises low levels: 1 to 3 gain 3, 4 to 6 gain 2, 7 to 9 gain 1,
                        // 10 and up gain nothing. Several potions do not stack; only the highest
                        // result counts.
                        if (c.level <= 3)
                            tryThis += 3;
                        else if (c.level <= 6)
                            tryThis += 2;
                        else if (c.level <= 9)
                            tryThis += 1;
                        if (tryThis > effective_level)
                            effective_level = tryThis;
                    }
                    else if (le.name == "potion of super-heroism")
                    {
                        int tryThis = c.level;
                        if (c.level <= 3)
                            tryThis += 3;
                        else if (c.level <= 6)
                            tryThis += 2;
                        else if (c.level <= 9)
                            tryThis += 1;
                        if (tryThis > effective_level)
                            effective_level = tryThis;
                    }
                }
            }
            return effective_level;
        }

        /// <summary>
        /// Computes the character's base saving throw vs. poison.
        /// To compute the character's actual saving throw, take the best of these for the character's 
        /// possible classes and add any bonuses or penalties that apply to poison saving throws.
        /// </summary>
        /// <param name="c">The character class and level.</param>
        /// <returns>The base saving throw vs. poison.</returns>
        public int BaseSaveVsPoison(CharClassInfo c)
        {
            int adj = 0;
            if (c.char_class == CharClass.Barbarian)
                adj = 3;
            else if (c.char_class == CharClass.Paladin)
                adj = 2;
            switch (c.char_class)
            {
                case CharClass.MagicUser:
                case CharClass.Illusionist:
                    if (c.level <= 5)
                        return 14;
                    else if (c.level <= 10)
                        return 13;
                    else if (c.level <= 15)
                        return 11;
                    else if (c.level <= 20)
                        return 10;
                    else
                        return 8;
                case CharClass.Thief:
                case CharClass.ThiefAcrobat:
                case CharClass.Assassin:
                case CharClass.Monk:
                    if (c.level <= 4)
                        return 13;
                    else if (c.level <= 8)
                        return 12;
                    else if (c.level <= 12)
                        return 11;
                    else if (c.level <= 16)
                        return 10;
                    else if (c.level <= 20)
                        return 9;
                    else
                        return 8;
                case CharClass.Cleric:
                case CharClass.Druid:
                case CharClass.Bard:
                    if (c.level <= 3)
                        return 10;
                    else if (c.level <= 6)
                        return 9;
                    else if (c.level <= 9)
                        return 7;
                    else if (c.level <= 12)
                        return 6;
                    else if (c.level <= 15)
                        return 5;
                    else if (c.level <= 18)
                        return 4;
                    else
                        return 2;
                case CharClass.Cavalier:
                case CharClass.ExRanger:
                default:
                    int effective_level = this.GetLevelToUseForSavesAndTHAC0(c);
                    if (effective_level < 1)
                        return 16 - adj;
                    else if (effective_level <= 2)
                        return 14 - adj;
                    else if (effective_level <= 4)
                        return 13 - adj;
                    else if (effective_level <= 6)
                        return 11 - adj;
                    else if (effective_level <= 8)
                        return 10 - adj;
                    else if (effective_level <= 10)
                        return 8 - adj;
                    else if (effective_level <= 12)
                        return 7 - adj;
                    else if (effective_level <= 14)
                        return 5 - adj;
                    else if (effective_level <= 16)
                        return 4 - adj;
                    else
                        return 3 - adj;
            }
        }

        /// <summary>
        /// Computes numeric bonus for poison saving throws based on constitution score.  Caller should
        /// add this to the base saving throw for poison to determine the actual saving throw.
        /// </summary>
        public int PoisonSavingThrowBonus
        {
            get
            {
                int poisonSave = 0;
                // Only constitution above 18 helps: 19-20 gives 1, 21-22 gives 2, 23-24 gives 3,
                // 25 and up gives 4.
                if (stats[(int)Abilities.Con] > 24)
                    poisonSave += 4;
                else if (stats[(int)Abilities.Con] > 22)
                    poisonSave += 3;
                else if (stats[(int)Abilities.Con] > 20)
                    poisonSave += 2;
                else if (stats[(int)Abilities.Con] > 18)
                    poisonSave += 1;

                if (race == CharRace.Halfling)
                    poisonSave += (int)(stats[(int)Abilities.Con] / 3.5); // constitution-based bonus for halflings
                return poisonSave;
            }
        }

        /// <summary>
        /// Determines the poison saving throw bonus conferred by a periapt of proof against poison.
        /// </summary>
        public int PeriaptOfProofAgainstPoisonBonus
        {
            get
            {
                int periaptBonus = 0;
                if (!this.antiMagicFieldActive)
                {
                    foreach (GeneralMagicItem item in this.magicItems)
                    {
                        int bonus;
                        // Substring(1, 1) takes the character after the leading sign or symbol, so
                        // "+3 periapt of proof against poison" yields 3; the strongest periapt
                        // carried counts, and it need not be worn.
                        if (item.Name.EndsWith(" periapt of proof against poison") && 
                            int.TryParse(item.Name.Substring(1, 1), out bonus) && bonus > periaptBonus)
                            periaptBonus = bonus;
                    }
                }
                return periaptBonus;
            }
        }

        /// <summary>
        /// A function to calculate save vs. poison, death, or magical attacks (excluding mostly wands, etc.)
        /// based on character class and level.
        /// </summary>
        /// <returns>true if the saving throw was made; false otherwise.</returns>
        public bool SaveVsPoison(Monster attacker, bool dexterityBonus = false, int plusOrMinus = 0)
        {
            // A character with no classes saves vs. poison on 20, needing a natural 20.
            int target = 20;
            foreach (CharClassInfo c in classes)
            {
                int val = this.BaseSaveVsPoison(c);
                if (target > val)
                    target = val;
            }
            target -= plusOrMinus;
            if (dexterityBonus && stats[(int)Abilities.Dex] > 14)
                target -= (stats[(int)Abilities.Dex] - 14);
            if (attacker != null)
            {
                if (attacker.IsEvil() && IsProtectedFromEvil ||
                    attacker.IsGood() && IsProtectedFromGood)
                    target -= 2;
            }
            if (!antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                {
                    if (le.name == "barkskin")
                        target--;
                    else if (le.name == "prayer")
                        target--;
                    else if (le.name == "shield" && dexterityBonus)
                        target--;
                    else if (le.name == "blur" && dexterityBonus)
                        target--;
                }
                if (IsWearingARobeOfTheArchmagi)
                    target--;
                target -= this.CloakOfProtectionBonus;
                target -= this.RingOfProtectionSavingThrowBonus;
                target -= this.PotionOfInvulnerabilityBonus;
            }
            // a natural 1 always fails regardless of circumstances
            if (target < 2)
                target = 2;
            int raw = rnd.Next(1, 21);
            return (raw >= target);
        }

        /// <summary>
        /// A function to calculate whether the character saves vs. the given type of attack.
        /// </summary>
        /// <param name="dexterityBonus">Whether or not the saving throw can benefit from a dexterity bonus.</param>
        /// <returns>true if the saving throw was met; false otherwise.</returns>
        public bool SaveVs(SaveType saveType, Monster attacker, bool dexterityBonus, bool armorBonus, int plusOrMinus, DamageType damageType)
        {
            switch (saveType)
            {
                case SaveType.Poison:
                    return this.SaveVsPoison(attacker, dexterityBonus, plusOrMinus);
                case SaveType.Petrification:
                    return this.SaveVsPetrification(attacker, dexterityBonus, plusOrMinus);
                case SaveType.Wands:
                    return this.SaveVsWand(attacker, dexterityBonus, armorBonus, plusOrMinus);
                case SaveType.BreathWeapon:
                    return this.SaveVsBreathWeapon(attacker, dexterityBonus, armorBonus, plusOrMinus, damageType);
                // Any save type not listed above falls through to the magic save.
                default: // SaveType.Magic:
                    return this.SaveVsMagic(attacker, dexterityBonus, armorBonus, plusOrMinus, damageType);
            }
        }

        /// <summary>
        /// For timed effects that grant bonuses against fear, calculates the bonus to the player character's fear saving
        /// throws from all of these current effects.
        /// </summary>
        public int PlayerCharacterFearSaveBonus
        {
            get
            {
                int fearSaveBonus = 0;
                if (!antiMagicFieldActive)
                {
                    foreach (LastingEffect le in lastingEffects)
                    {
                        if (le.name == "remove fear")
                            fearSaveBonus += 4;
                        else if (le.name == "cloak of bravery")
                            fearSaveBonus += 3;
                    }
                }
                return fearSaveBonus;
            }
        }

        /// <summary>
        /// Computes the saving throw adjustment against magical attacks from a character's wisdom score.
        /// </summary>
        public int MagicalAttackAdjustment
        {
            get
            {
                // Scores above 17 all give +4; scores of 1 or below give -6.
                if (stats[(int)Abilities.Wis] <= 1)
                    return -6;
                else if (stats[(int)Abilities.Wis] == 2)
                    return -4;
                else if (stats[(int)Abilities.Wis] == 3)
                    return -3;
                else if (stats[(int)Abilities.Wis] == 4)
                    return -2;
                else if (stats[(int)Abilities.Wis] <= 7)
                    return -1;
                else if (stats[(int)Abilities.Wis] <= 14)
                    return 0;
                else if (stats[(int)Abilities.Wis] == 15)
                    return 1;
                else if (stats[(int)Abilities.Wis] == 16)
                    return 2;
                else if (stats[(int)Abilities.Wis] == 17)
                    return 3;
                else
                    return 4;
            }
        }

        /// <summary>
        /// Computes the bonus the character receives to saving throws based on her equipped
        /// ring of protection, taking into account that she can have one ring of a lesser bonus
        /// equipped with a ring of a greater bonus equipped.
        /// </summary>
        public int RingOfProtectionSavingThrowBonus
        {
            get
            {
                // Every item and spell bonus in this file is dropped in an anti-magic field; only
                // class, race, stats and protection spells are still read outside it.
                if (antiMagicFieldActive)
                    return 0;
                int ringOfProtectionBonus = 0;
                foreach (GeneralMagicItem gmi in this.magicItems)
                    if (gmi.whereWorn == MagicItemWearSlot.MainHandRing || gmi.whereWorn == MagicItemWearSlot.OffHandRing)
                        if (gmi.Name.Length > 20 && gmi.Name.Substring(gmi.Name.Length - 19) == " ring of protection"
                            && gmi.Name.Substring(0, 1) == "+")
                        {
                            int bonus;
                            // Reads the digit after "+" and the single character at index 1, so
                            // "+3 ring of protection" gives 3; a bonus of two or more digits does
                            // not parse and is skipped.
                            if (int.TryParse(gmi.Name.Substring(1, 1), out bonus))
                            {
                                // Counted under the lesser-plus-greater rule, a +4 ring adds only
                                // 2 to saves and a +5 ring only 1, while +1 to +3 add their full
                                // value; the best ring worn wins, they are not summed.
                                if (bonus == 4)
                                {
                                    if (ringOfProtectionBonus < 2)
                                        ringOfProtectionBonus = 2;
                                }
                                else if (bonus == 5)
                                {
                                    if (ringOfProtectionBonus < 1)
                                        ringOfProtectionBonus = 1;
                                }
                                else if (ringOfProtectionBonus < bonus)
                                    ringOfProtectionBonus = bonus;
                            }
                        }
                return ringOfProtectionBonus;
            }
        }

        /// <summary>
        /// Saving throw bonus obtained from a potion of invulnerability.
        /// </summary>
        public int PotionOfInvulnerabilityBonus
        {
            get
            {
                if (this.antiMagicFieldActive)
                    return 0;
                // More than one potion of invulnerability gives no more than 2.
                foreach (LastingEffect le in this.lastingEffects)
                    if (le.name == "potion of invulnerability")
                        return 2;
                return 0;
            }
        }

        /// <summary>
        /// Calculates whether or not a character who has encountered a monster capable of fearing the character
        /// makes the saving throw.
        /// </summary>
        /// <param name="monster">The monster who is attempting to fear the player character.</param>
        /// <returns>true if the character made the saving throw; false otherwise.  A character who fails
        /// the saving throw is fleeing the encounter.</returns>
        public bool MonsterAttemptsToFear(Monster monster, SaveType saveType, bool dexterityBonus)
        {
            if (!antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                    if (le.name == "mind blank")
                    {
                        Console.WriteLine("Good thing mind blank makes you immune to fear.");
                        // Both immunity exits return false, the same value as a failed save, yet
                        // neither sets forcedRoomChange; a caller must not read false alone as
                        // "fled".
                        return false;
                    }
            }
            if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
            {
                Console.WriteLine("Fortunately, cavaliers and paladins are immune to fear.");
                return false;
            }
            // Armor never counts against fear, and the timed fear bonuses arrive as the
            // plusOrMinus adjustment for whichever save type the monster uses.
            if (SaveVs(saveType, monster, dexterityBonus, false, this.PlayerCharacterFearSaveBonus, DamageType.Normal))
            {
                Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
                return true;
            }
            else
            {
                Console.WriteLine("You run away in fear!  AAAAAAAAAAAAAAAAAAH!");
                // -1 is the value that marks the character as fleeing the encounter; only a failed
                // save sets it.
                this.forcedRoomChange = -1;
                return false;
            }
        }

        /// <summary>
        /// Calculates whether or not a character who has encountered a monster capable of charming the
        /// player character makes the saving throw.
        /// </summary>
        /// <param name="monster">The monster who is attempting to charm the player character.</param>
        /// <returns>false if the character resisted charm;  true if the character is charmed by the monster.</returns>
        public bool MonsterAttemptsToCharm(Monster monster)
        {
            if (!this.antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                    if (le.name == "mind blank")
                    {
                        Console.WriteLine("Good thing mind blank makes you immune to charm.");
                        return false;
                    }
            }
            int charm_resistance = 0;
            if (this.race == CharRace.Elf)
                charm_resistance = 90;
            else if (this.race == CharRace.HalfElf)
                charm_resistance = 30;
            // Strict less-than with rnd.Next(1, 101) gives 89 chances in 100 for an elf and 29 in
            // 100 for a half-elf, not 90 and 30.
            if (rnd.Next(1, 101) < charm_resistance)
            {
                Console.WriteLine("Good thing you have elvish blood in you.");
                Console.WriteLine("It confers substantial sleep and charm resistance, you know.");
                return false;
            }
            int highest_monk_level = this.GetHighestActiveLevelAs(CharClass.Monk);
            // The chance grows with level: 5 + 5 * 9 = 50 at ninth level, 60 at eleventh, and 100
            // or more from nineteenth up, where the roll of 1 to 100 always passes.
            if (highest_monk_level >= 9 && rnd.Next(1, 101) <= (5 + 5 * highest_monk_level))
            {
                Console.WriteLine("Good thing ninth level monks are 50% resistant to charms and suggestion.");
                return false;
            }
            if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
                if (rnd.Next(1, 101) < 90)
                {
                    Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                    return false;
                }
            if (this.SaveVsMagic(monster, false, false, this.MagicalAttackAdjustment, DamageType.Normal))
            {
                Console.WriteLine("Good thing you made your saving throw.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Calculates whether or not a character who has encountered a monster capable of suggesting the
        /// player character makes the saving throw.
        /// </summary>
        /// <param name="monster">The monster who is attempting to charm the player character.</param>
        /// <returns>false if the character resisted suggestion;  true if the character is suggested by the monster.</returns>
        public bool MonsterAttemptsToSuggest(Monster monster)
        {
            if (!this.antiMagicFieldActive)
            {
                foreach (LastingEffect le in this.lastingEffects)
                    if (le.name == "mind blank")
                    {
                        Console.WriteLine("Good thing mind blank makes you immune to suggestion.");
                        return false;
                    }
            }
            int highest_monk_level = this.GetHighestActiveLevelAs(CharClass.Monk);
            if (highest_monk_level >= 9 && rnd.Next(1, 101) <= (5 + 5 * highest_monk_level))
            {
                Console.WriteLine("Good thing ninth level monks are 50% resistant to charms and suggestion.");
                return false;
            }
            if (this.SaveVsMagic(monster, false, false, this.MagicalAttackAdjustment, DamageType.Normal))
            {
                Console.WriteLine("Thank goodness you made your saving throw.");
                return false;
            }
            else if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
                if (rnd.Next(1, 101) < 90)
                {
                    Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                    return false;
                }
            return true;
        }
    } // class MasterGame
} // namespace HUtMSiTaPOttNR
