/*
 * Holds the routines that run before a monster's attacks in a combat round, one per monster type.
 * Each routine takes the acting monster and reports in two ways. The return value is false when
 * the player dies, is charmed or is turned to stone, which ends the battle. The out flag
 * continueAttacks is set false where a special action takes the round. Per-monster progress lives
 * in the monster's stateVariable, used either as a counter or as packed bit flags, while shared
 * state such as rnd, roundsIncapacitated, lastingEffects and the monsters list is read and changed
 * directly. The VsMonster variants apply the same logic to another monster and return nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Runs the ogre mage's round: regeneration first, then a 1-in-4 chance (rnd.Next(1, 5)
        /// yields 1 to 4) of using the first still-unused ability. The abilities go in fixed order
        /// (cold ray, sleep, charm, gaseous form), tracked by stateVariable bits 1, 2, 4 and 8.
        /// Once all four bits are set, only the invisibility roll remains. Returns false only when
        /// PlayerTakeDamage reports the ray fatal or the charm succeeds.
        /// </summary>
        private bool OgreMage_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Ogre mages regain 1 hp per round.
            if (monster.HitPoints < monster.MaxHP) { monster.HitPoints += 1; }

            // 25% of ogre mage will cast those "spell-like abilities" during combat.
            if (rnd.Next(1, 5) == 1)
            {
                // Each "spell-like ability" can only be used once per encounter.  Choose one still available.
                if ((monster.stateVariable & 1) != 1)
                { // Can be affected by antimagic field.
                    // The bit is set before the magic-resistance check, so a resisted ray still
                    // counts as this encounter's one use.
                    monster.stateVariable = monster.stateVariable | 1;
                    continueAttacks = false;
                    Console.WriteLine("He shoots a cold ray at you!");
                    if (!OvercamePlayerCharacterMagicResistance(monster, true))
                        return true; // player overcame magic resistance (if any); try again next round
                    // d8x8 is the full-strength roll; a successful save swaps it for d8x4, so both
                    // the total and the dice count passed to PlayerTakeDamage drop to half.
                    DieType d = DieType.d8x8;
                    if (SaveVsMagic(monster, true, true, 0, DamageType.Cold))
                    {
                        Console.WriteLine("Good thing you saved for half damage.");
                        d = DieType.d8x4;
                    }
                    // The player's survival of the damage becomes the result, so a lethal ray ends
                    // the battle.
                    return PlayerTakeDamage(DieRoll(d), DieRollNumberOfDice(d), DamageType.Cold, false);
                }
                if ((monster.stateVariable & 2) != 2)
                { // Can be affected by antimagic field.
                    monster.stateVariable = monster.stateVariable | 2;
                    continueAttacks = false;
                    Console.WriteLine("He tries to sing you to sleep!");
                    Program.PlayAudioFile("Brahms.mid", true);
                    // Highest level among all of the player's classes; starting at 0 means an
                    // empty class list can never trigger the immunity below.
                    int ruleTheWorld = 0;
                    foreach (CharClassInfo cci in this.classes)
                    {
                        if (cci.level > ruleTheWorld)
                            ruleTheWorld = cci.level;
                    }
                    // Level 5 or higher in any class makes the song fail before magic resistance
                    // is even tested.
                    if (ruleTheWorld > 4)
                    { // You rule the world, and can't be affected.
                        Console.WriteLine("But with all of your accumulated world-wise experience, you realize that");
                        Console.WriteLine("he's a really lousy singer.  He totally missed that high B-natural.");
                        return true;
                    }
                    if (!OvercamePlayerCharacterMagicResistance(monster, true))
                        return true; // player overcame magic resistance (if any); try again next round
                    // Chance in percent. rnd.Next(1, 101) gives 1 to 100 and the test is strict,
                    // so an elf resists on 1 to 89 and a half-elf on 1 to 29, while other races
                    // (0) never do.
                    int elvenSleepResistance = 0;
                    if (race == CharRace.Elf)
                        elvenSleepResistance = 90;
                    else if (race == CharRace.HalfElf)
                        elvenSleepResistance = 30;
                    if (rnd.Next(1, 101) < elvenSleepResistance)
                    {
                        Console.WriteLine("Good thing you have elvish blood in you.");
                        Console.WriteLine("It confers substantial sleep and charm resistance, you know.");
                        return true;
                    }
                    // Mind blank only protects while no antimagic field is up; with the field
                    // active, the lasting effects aren't consulted.
                    if (!this.antiMagicFieldActive)
                    {
                        foreach (LastingEffect le in lastingEffects)
                        {
                            if (le.name == "mind blank")
                            {
                                Console.WriteLine("Good thing mind blank makes you immune to charms.");
                                return true;
                            }
                        }
                    }
                    // Monks of level 9 and up resist with chance 5 + 5 × level out of 100: level 9
                    // gives 50, level 10 gives 55, and level 19 or more always resists.
                    int lvl = GetHighestActiveLevelAs(CharClass.Monk);
                    if (lvl >= 9 && rnd.Next(1, 101) <= 5 + (5 * lvl))
                    {
                        Console.WriteLine("Good thing ninth level monks are 50% resistant to charms and suggestion.");
                        return true;
                    }
                    // Either a cavalier or a paladin class qualifies; the strict < 90 makes this
                    // 89 rolls out of 100.
                    if ((ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin)))
                    {
                        if (rnd.Next(1, 101) < 90)
                        {
                            Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                            return true;
                        }
                    }
                    Console.WriteLine("You fall asleep!");
                    // Two rounds of incapacity; the succubus and lamia handlers in this class only
                    // act while this counter is 0.
                    roundsIncapacitated = 2;
                    return true;
                }
                if ((monster.stateVariable & 4) != 4)
                { // Can be affected by antimagic field.
                    monster.stateVariable = monster.stateVariable | 4;
                    continueAttacks = false;
                    Console.WriteLine("He attempts to charm you!");
                    if (!OvercamePlayerCharacterMagicResistance(monster, true))
                        return true; // player overcame magic resistance (if any); try again next round
                    if (MonsterAttemptsToCharm(monster))
                    {
                        Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                        return false; // player controlled; stop battle
                    }
                    return true; // did this round's action; try again next round
                }
                if ((monster.stateVariable & 8) != 8)
                {
                    monster.stateVariable = monster.stateVariable | 8;
                    continueAttacks = false;
                    Console.WriteLine("He assumes a gaseous form!  Buh-bye!");
                    // The ogre mage is dropped from the monsters list rather than slain, so it
                    // simply leaves the fight.
                    monsters.Remove(monster);
                    return true; // did this round's action; try again next round
                }
            }
            // One in three chance to become invisible each round.
            if (!monster.invisible && rnd.Next(1, 4) == 1)
            {
                Console.WriteLine("The " + monster.Name + " turns invisible!");
                monster.invisible = true;
            }
            // Reached when no ability was used this round, including once all four are spent, so
            // the monster's attacks go ahead.
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// No pre-attack action: always lets the attacks go ahead and keeps the battle going.
        /// </summary>
        private bool Rakshasa_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// stateVariable counts damaged rounds up to 2, and regeneration starts on the third call
        /// that finds the troll hurt. Example: after a hit, calls 1 and 2 raise the counter to 1
        /// and 2, and call 3 adds 3 hp. This method never resets the counter, so later wounds start
        /// healing at once.
        /// </summary>
        private bool Troll_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Trolls regain 3 hp per round, but must go two rounds after being damaged for this to occur.
            if (monster.HitPoints < monster.MaxHP)
            {
                if (monster.stateVariable < 2)
                    monster.stateVariable++;
                else
                    monster.HitPoints += 3;
            }
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// Half the time (rnd.Next(1, 3) gives 1 or 2) the dragon head breathes instead of
        /// attacking; otherwise the attacks go ahead.
        /// </summary>
        private bool Chimera_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 3) == 1)
            {
                continueAttacks = false;
                Console.WriteLine("Its dragon head breathes fire at you!");
                // Dragon-breath immunity is checked here, not the non-dragon breath immunity used
                // by the fire lizard and gorgon.
                if (IsImmuneToDragonBreath)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true;
                }
                else
                {
                    // multiplier holds the 3d8 total, not a factor. It is halved by integer
                    // division, so a 13 becomes 6.
                    int multiplier = DieRoll(DieType.d8x3);
                    if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Heat))
                    {
                        Console.WriteLine("Fortunately, you made your saving throw.");
                        // A monk who saves takes no damage at all.
                        if (ActiveClassesInclude(CharClass.Monk))
                            return true;
                        Console.WriteLine("Unfortunately, you still take half damage.");
                        multiplier = multiplier / 2;
                    }
                    // Improved evasion halves the total once more; an unsaved roll of 17 becomes
                    // 8. If the player saved and isn't a monk, both halvings apply: 17 → 8 → 4.
                    if (HasImprovedEvasion)
                    {
                        Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                        multiplier = multiplier / 2;
                    }
                    // Passes the possibly halved total with a dice count of 3 and returns whether
                    // the player survived.
                    return PlayerTakeDamage(multiplier, 3, DamageType.Heat, false);
                }
            }
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// Acts only while the player isn't already incapacitated. Then, with 1 chance in 3, it
        /// picks charm, suggestion or gating with equal odds. Every branch of that choice ends the
        /// round with continueAttacks false; only a successful charm returns false.
        /// </summary>
        private bool Succubus_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (roundsIncapacitated == 0)
            {
                if (rnd.Next(1, 4) == 1)
                {
                    continueAttacks = false;

                    int monkLevel = GetHighestActiveLevelAs(CharClass.Monk);
                    switch (rnd.Next(1, 4))
                    {
                        case 1: // few types of magic resistance stop charm
                            Console.WriteLine("She attempts to charm you!");
                            if (!OvercamePlayerCharacterMagicResistance(monster, true))
                                return true; // player overcame magic resistance (if any); try again next round
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("She succeeds!  You are now her slave.  Or, rather, her next meal.");
                                return false; // player controlled; stop battle
                            }
                            // A failed charm falls through to the shared return below, using up
                            // the round with no effect.
                            break;
                        case 2: // few types of magic resistance stop suggestion
                            Console.WriteLine("Oh no!  The succubus makes a suggestion!");
                            if (!OvercamePlayerCharacterMagicResistance(monster, true))
                                return true; // player overcame magic resistance (if any); try again next round
                            if (MonsterAttemptsToSuggest(monster))
                            {
                                Console.WriteLine("She suggests that you stand still and stare at her naughty bits.");
                                // While these two rounds last, the outer roundsIncapacitated check
                                // keeps the succubus from trying again.
                                roundsIncapacitated = 2;
                            }
                            break;
                        case 3:
                            // The gate succeeds on 1 to 4 of 1 to 10, so 40% of attempts.
                            if (rnd.Next(1, 11) > 4)
                            {
                                Console.WriteLine("The succubus tries to gate in another demon, but fails.");
                            }
                            else
                            {
                                string summoned = string.Empty;
                                // Cumulative thresholds map the roll to a demon. For example, a
                                // roll of 96 passes the 70 and 95 tests and lands on juiblex.
                                int what = rnd.Next(1, 101);
                                // 70% chance to be a nalfeshnee
                                if (what <= 70)
                                    summoned = "nalfeshnee";
                                // 25% chance to be a balor
                                else if (what <= 95)
                                    summoned = "balor";
                                // 2% chance to be a juiblex
                                else if (what <= 97)
                                    summoned = "juiblex";
                                // 1% chance to be a yeenoghu
                                else if (what <= 98)
                                    summoned = "yeenoghu";
                                // 1% chance to be a demogorgon
                                else if (what <= 99)
                                    summoned = "demogorgon";
                                // 1% chance to be a orcus
                                else
                                    summoned = "orcus";
                                Console.WriteLine("The succubus gates in a " + summoned + "!");
                                Program.PlayAudioFile("IndependenceDay.mid", true);
                                // Only a name found in the catalogue yields a new monster, which
                                // joins the running combat.
                                MonsterCatalogEntry mce = FindMonsterTypeByName(summoned);
                                if (mce != null)
                                {
                                    Monster m = new Monster(mce, true);
                                    this.AddMonsterWhileInCombat(m);
                                }
                            }
                            break;
                    }
                    return true; // did this round's action; try again next round
                }
            }
            continueAttacks = true;
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// Half the time the vrock spends the round on a gate attempt that succeeds on a 1 out of 1
        /// to 10 (10%). Whether it succeeds or fails, continueAttacks is false.
        /// </summary>
        private bool Vrock_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 3) == 1)
            {
                if (rnd.Next(1, 11) == 1)
                {
                    Console.WriteLine("The vrock gates in another vrock!");
                    Program.PlayAudioFile("IndependenceDay.mid", true);
                    MonsterCatalogEntry mce = FindMonsterTypeByName("vrock");
                    if (mce != null)
                    {
                        Monster m = new Monster(mce, true);
                        this.AddMonsterWhileInCombat(m);
                    }
                }
                else
                {
                    Console.WriteLine("The vrock tries to gate in another vrock, but fails.");
                }
                continueAttacks = false;
                return true;
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// One round in three is spent on a special action, chosen with equal odds among fear,
        /// gating and levitation.
        /// </summary>
        private bool Hezrou_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                continueAttacks = false;
                switch (rnd.Next(1, 4))
                {
                    case 1:
                        Console.WriteLine("The hezrou tries to cause fear on you!");
                        // A resisted fear attempt still uses the round, since continueAttacks was
                        // already set false.
                        if (!OvercamePlayerCharacterMagicResistance(monster, true))
                            break;
                        // Hezrou fear is saved against as a breath weapon, where the glabrezu and
                        // bone devil use magic.
                        MonsterAttemptsToFear(monster, SaveType.BreathWeapon, true);
                        break;
                    case 2:
                        // The gate succeeds on 1 or 2 of 10, a 20% chance.
                        if (rnd.Next(1, 11) > 2)
                        {
                            Console.WriteLine("The hezrou tries to gate in another hezrou, but fails.");
                        }
                        else
                        {
                            Console.WriteLine("The hezrou gates in another hezrou!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            MonsterCatalogEntry mce = FindMonsterTypeByName("hezrou");
                            if (mce != null)
                            {
                                Monster m = new Monster(mce, true);
                                this.AddMonsterWhileInCombat(m);
                            }
                        }
                        break;
                    case 3:
                        // Levitation only prints a message; it changes no state but still costs
                        // the round.
                        Console.WriteLine("The hezrou levitates!");
                        break;
                }
                return true; // did this round's action; try again next round
            }
            continueAttacks = true;
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// Works like the hezrou, but gating succeeds 30% of the time (1 to 3 of 10) and can bring
        /// a vrock, a hezrou or another glabrezu.
        /// </summary>
        private bool Glabrezu_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                continueAttacks = false;
                int what = rnd.Next(1, 4);
                switch (what)
                {
                    case 1:
                        Console.WriteLine("The glabrezu tries to cause fear on you!");
                        if (!OvercamePlayerCharacterMagicResistance(monster, true))
                            break;
                        MonsterAttemptsToFear(monster, SaveType.Magic, true);
                        break;
                    case 2:
                        if (rnd.Next(1, 11) > 3)
                        {
                            Console.WriteLine("The glabrezu tries to gate in another demon, but fails.");
                        }
                        else
                        {
                            string summoned = string.Empty;
                            // what is reused for the second roll. Since rnd.Next(1, 4) returns
                            // only 1 to 3, the switch always sets summoned.
                            what = rnd.Next(1, 4);
                            switch (what)
                            {
                                case 1:
                                    summoned = "vrock";
                                    break;
                                case 2:
                                    summoned = "hezrou";
                                    break;
                                case 3:
                                    summoned = "glabrezu";
                                    break;
                            }
                            Console.WriteLine("The glabrezu gates in a " + summoned + "!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            MonsterCatalogEntry mce = FindMonsterTypeByName(summoned);
                            if (mce != null)
                            {
                                Monster m = new Monster(mce, true);
                                this.AddMonsterWhileInCombat(m);
                            }
                        }
                        break;
                    case 3:
                        Console.WriteLine("The " + monster.FullName + " levitates!");
                        break;
                }
                return true; // did this round's action; try again next round
            }
            continueAttacks = true;
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// One round in three the barbed devil tries to summon, succeeding on 1 to 3 of 10 (30%).
        /// Unlike the demon gates, it plays no sound.
        /// </summary>
        private bool BarbedDevil_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                if (rnd.Next(1, 11) > 3)
                {
                    Console.WriteLine("The barbed devil tries to summon another barbed devil, but fails.");
                }
                else
                {
                    Console.WriteLine("The barbed devil summons another barbed devil!");
                    MonsterCatalogEntry mce = FindMonsterTypeByName("barbed devil");
                    if (mce != null)
                    {
                        Monster m = new Monster(mce, true);
                        this.AddMonsterWhileInCombat(m);
                    }
                }
                continueAttacks = false;
                return true; // did this round's action; try again next round
            }
            continueAttacks = true;
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// One round in three brings fear or a summon. The switch rolls 1 to 3 but handles only 1
        /// and 2, so a 3 spends the round doing nothing.
        /// </summary>
        private bool BoneDevil_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                continueAttacks = false;
                switch (rnd.Next(1, 4))
                {
                    case 1:
                        Console.WriteLine("The bone devil tries to Fear you!");
                        if (!OvercamePlayerCharacterMagicResistance(monster, true))
                            break;
                        // The last argument is false here, where the hezrou and glabrezu pass
                        // true.
                        MonsterAttemptsToFear(monster, SaveType.Magic, false);
                        break;
                    case 2:
                        // The summon succeeds on 1 to 4 of 10, a 40% chance.
                        if (rnd.Next(1, 11) > 4)
                        {
                            Console.WriteLine("The bone devil tries to summon another bone devil, but fails.");
                        }
                        else
                        {
                            Console.WriteLine("The bone devil summons another bone devil!");
                            MonsterCatalogEntry mce = FindMonsterTypeByName("bone devil");
                            if (mce != null)
                            {
                                Monster m = new Monster(mce, true);
                                this.AddMonsterWhileInCombat(m);
                            }
                        }
                        break;
                }
                return true; // did this round's action; try again next round
            }
            // One in three chance to become invisible each round.
            if (!monster.invisible && rnd.Next(1, 4) == 1)
            {
                Console.WriteLine("The " + monster.Name + " turns invisible!");
                monster.invisible = true;
            }
            continueAttacks = true;
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// The fear attempt runs at the start of every call, before any other check and without a
        /// magic-resistance test, so it repeats each round. A stateVariable equal to 1 marks a
        /// bleeding wound, which this handler reads but never writes.
        /// </summary>
        private bool HornedDevil_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            MonsterAttemptsToFear(monster, SaveType.Wands, false);
            continueAttacks = true;
            if (monster.stateVariable == 1)
            {
                Console.WriteLine("Your wound continues to bleed...");
                // The bleed does 1 damage per round. If it kills, the battle stops before a summon
                // can be tried.
                if (!PlayerTakeDamage(1, 1, DamageType.Normal, true))
                    return false; // player dead, stop battle
            }
            if (rnd.Next(1, 4) == 1)
            {
                // The summon succeeds on 1 to 5 of 10, a 50% chance.
                if (rnd.Next(1, 11) > 5)
                {
                    Console.WriteLine("The horned devil tries to summon another horned devil, but fails.");
                }
                else
                {
                    Console.WriteLine("The horned devil summons another horned devil!");
                    MonsterCatalogEntry mce = FindMonsterTypeByName("horned devil");
                    if (mce != null)
                    {
                        Monster m = new Monster(mce, true);
                        this.AddMonsterWhileInCombat(m);
                    }
                }
                continueAttacks = false;
                return true; // did this round's action; try again next round
            }
            // continueAttacks was set true near the top, so a round without a summon attempt lets
            // the attacks go ahead.
            return true;  // didn't do this round's action; try again next round
        }

        /// <summary>
        /// stateVariable packs a wish counter in its low 16 bits and seven flags in bits 16 to 22;
        /// only the counter changes here. The flags are split out and the word is rebuilt by
        /// addition, which matches OR because the masks don't overlap. Example: 0x10002 holds the
        /// 0x10000 flag and 2 wishes, and after this call it is 0x10003.
        /// </summary>
        private bool Efreeti_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            int mustRespond = monster.stateVariable & 0x10000;
            int sandstorm = monster.stateVariable & 0x20000;
            int waterWhip = monster.stateVariable & 0x40000;
            int creeping = monster.stateVariable & 0x80000;
            int special = monster.stateVariable & 0x100000;
            int stench = monster.stateVariable & 0x200000;
            int disintegrate = monster.stateVariable & 0x400000;
            int wishes = monster.stateVariable & 0xffff;
            // The counter rises on every call, so it keeps counting past three even when no wish
            // text is printed.
            ++wishes;
            if (wishes <= 3)
            {
                if (wishes == 1)
                    Console.WriteLine("Efreeti can grant up to three wishes per day.");
                // Console.Write leaves the line open, so "For your first wish, " is completed by
                // whatever is printed next.
                Console.Write("For your ");
                switch (wishes)
                {
                    case 1:
                        Console.Write("first");
                        break;
                    case 2:
                        Console.Write("second");
                        break;
                    case 3:
                        Console.Write("third");
                        break;
                }
                Console.Write(" wish, ");
            }
            monster.stateVariable = mustRespond + sandstorm + waterWhip + creeping + special + stench + disintegrate + wishes;
            continueAttacks = true;
            // Never ends the battle or skips the attacks.
            return true; // can't is battle
        }

        /// <summary>
        /// One round in three, the whirlwind replaces the attacks.
        /// </summary>
        private bool AirElemental_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                continueAttacks = false;
                Console.WriteLine("The air elemental forms a half-strength whirlwind!");
                Console.WriteLine("(It woulda been full strength, had this dungeon ceiling not been so low.)");
                // A character with fewer than 2 hit dice is killed outright, without a damage
                // roll.
                if (PlayerCharacterHitDice < 2)
                    return false; // player dead; end battle
                // Otherwise the whirlwind does 1d8, and the player's survival becomes the result.
                return PlayerTakeDamage(DieRoll(DieType.d8), 1, DamageType.Normal, false);
            }
            continueAttacks = true;
            return true; // can't is battle

        }

        /// <summary>
        /// stateVariable 0 means the rock hasn't been thrown yet. Setting it to 1 first makes the
        /// throw happen only once per monster, on its first call, and that round has no other
        /// attacks. Hill giant rocks roll d8x2.
        /// </summary>
        private bool HillGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Hill giants throw a rock first thing.
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("The giant throws a rock at you!");
                if (!MonsterAttackWithMissile(monster, 0, true, DieType.d8x2, 1, "rock"))
                    return false; // player dead, end battle.
                return true; // round over; player not dead
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// The same single opening throw as the hill giant, with d10x3 damage.
        /// </summary>
        private bool StoneGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Stone giants throw a rock first thing.
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("The giant throws a rock at you!");
                if (!MonsterAttackWithMissile(monster, 0, true, DieType.d10x3, 1, "rock"))
                    return false; // player dead, end battle.
                return true; // round over; player not dead
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// The same single opening throw, with d10x2 damage; the fire giant handler below is
        /// identical.
        /// </summary>
        private bool FrostGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Frost giants throw a rock first thing.
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("The giant throws a rock at you!");
                if (!MonsterAttackWithMissile(monster, 0, true, DieType.d10x2, 1, "rock"))
                    return false; // player dead, end battle.
                return true; // round over; player not dead
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// Identical to the frost giant, d10x2 rock included.
        /// </summary>
        private bool FireGiant_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Fire giants throw a rock first thing.
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("The giant throws a rock at you!");
                if (!MonsterAttackWithMissile(monster, 0, true, DieType.d10x2, 1, "rock"))
                    return false; // player dead, end battle.
                return true; // round over; player not dead
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// stateVariable counts breaths used, from 0 to 4, and each breath takes the whole round.
        /// The checks run in order: petrification immunity, then non-dragon breath immunity, then a
        /// saving throw. Only a failed save ends the battle. After the fourth breath, the gorgon
        /// just attacks.
        /// </summary>
        private bool Gorgon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Gorgons can breathe up to four times per fight.
            if (monster.stateVariable < 4)
            {
                continueAttacks = false;
                monster.stateVariable++;
                Console.WriteLine("The gorgon breathes a cloud of petrifying vapors!");
                if (IsImmuneToPetrification)
                {
                    Console.WriteLine("Fortunately, you're immune to petrification right now.");
                    return true; // no effect; battle continues
                }
                if (IsImmuneToNonDragonBreath)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true; // no effect; battle continues
                }
                if (SaveVsPetrification(monster, true, 0))
                {
                    Console.WriteLine("Fortunately, you made your saving throw.");
                    return true; // no effect; battle continues
                }
                Console.WriteLine("You are now another statue in its collection.");
                return false; // player turned to stone; stop battle
            }
            // didn't do this round's action; try again next round
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// The wail can happen only once, with a 1-in-3 chance each round while stateVariable is
        /// still 0. A failed save vs. magic is fatal.
        /// </summary>
        private bool Banshee_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if ((monster.stateVariable == 0) && (rnd.Next(1,4) == 1))
            {
                monster.stateVariable = 1;
                continueAttacks = false;
                Console.WriteLine("The banshee wails, keening like a groaning spirit!");
                if (!SaveVsMagic(monster, false, false, 0, DamageType.Normal))
                {
                    Console.WriteLine("Its voice is just to die for....");
                    return false; // player dead; stop battle
                }
            }
            // A saved wail also reaches this line, which sets continueAttacks back to true, so the
            // banshee still attacks that round.
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// Acts only when the player isn't incapacitated, with a 1-in-4 chance. It uses suggestion
        /// (bit 1) first and charm (bit 2) later, each once. With both bits set, it just attacks.
        /// </summary>
        private bool Lamia_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if ((roundsIncapacitated == 0) && (rnd.Next(1, 5) == 1))
            {
                if ((monster.stateVariable & 1) != 1)
                {
                    monster.stateVariable = monster.stateVariable | 1;
                    continueAttacks = false;
                    // Bit 2 is only set after bit 1, so at this point assigning 1 leaves the same
                    // value as the OR above.
                    monster.stateVariable = 1;
                    Console.WriteLine("Oh no!  The lamia makes a suggestion!");
                    if (!OvercamePlayerCharacterMagicResistance(monster, true))
                        return true; // player overcame magic resistance (if any); try again next round
                    if (MonsterAttemptsToSuggest(monster))
                    {
                        Console.WriteLine("She suggests that you stand still and pick your nose.");
                        // Two rounds of incapacity also block the lamia's next attempts until the
                        // counter is back to 0.
                        roundsIncapacitated = 2;
                    }
                    return true; // did this round's action; try again next round
                }
                if ((monster.stateVariable & 2) != 2)
                {
                    monster.stateVariable = monster.stateVariable | 2;
                    continueAttacks = false;
                    Console.WriteLine("She attempts to charm you!");
                    if (!OvercamePlayerCharacterMagicResistance(monster, true))
                        return true; // player overcame magic resistance (if any); try again next round
                    if (MonsterAttemptsToCharm(monster))
                    {
                        Console.WriteLine("She succeeds!  You are now her slave.  Or, rather, her next meal.");
                        return false; // player controlled; end battle
                    }
                    return true; // did this round's action; try again next round
                }
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// One round in three, the fire lizard breathes for 2d6 heat damage instead of attacking.
        /// </summary>
        private bool FireLizard_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (rnd.Next(1, 4) == 1)
            {
                continueAttacks = false;
                Console.WriteLine("The fire lizard breathes fire at you!");
                if (IsImmuneToNonDragonBreath)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true;
                }
                else
                {
                    // A save or improved evasion each swap in d6, one die instead of two. Unlike
                    // the chimera, both together still leave d6, not a quarter.
                    DieType dieType = DieType.d6x2;
                    if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Heat))
                    {
                        Console.WriteLine("Fortunately, you made your saving throw.");
                        // A monk who saves takes nothing.
                        if (ActiveClassesInclude(CharClass.Monk))
                            return true;
                        Console.WriteLine("Unfortunately, you still take half damage.");
                        dieType = DieType.d6;
                    }
                    if (HasImprovedEvasion)
                    {
                        Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                        dieType = DieType.d6;
                    }
                    return PlayerTakeDamage(DieRoll(dieType), DieRollNumberOfDice(dieType), DamageType.Heat, false);
                }
            }
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// Once latched, the lurker squeezes each round instead of attacking and raises
        /// stateVariable. From a count of 2 upward, rnd.Next(1, 7 - s) gives 1 chance in 6 - s of
        /// suffocation: s = 2 is 1 in 4, 3 is 1 in 3, 4 is 1 in 2, and at 5 the roll can only be 1,
        /// so death is certain. Rounds the player survives deal 1d6.
        /// </summary>
        private bool LurkerAbove_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                monster.stateVariable++;
                if ((monster.stateVariable >= 2) && (rnd.Next(1, 7 - monster.stateVariable) == 1))
                {
                    Console.WriteLine("You pass out from lack of oxygen....");
                    return false; // player dead; end battle
                }
                Console.WriteLine("The lurker above squeezes harder...");
                return PlayerTakeDamage(DieRoll(DieType.d6), 1, DamageType.Normal, false);
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// The same countdown against another monster: the target is vanquished on suffocation and
        /// otherwise takes 1d6 through its own TakeDamage. No result is returned; only
        /// continueAttacks is set.
        /// </summary>
        private void LurkerAbove_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                monster.stateVariable++;
                if ((monster.stateVariable >= 2) && (rnd.Next(1, 7 - monster.stateVariable) == 1))
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " passes out from lack of oxygen.");
                    target.Vanquished();
                    return; // target dead
                }
                Console.WriteLine("The lurker above squeezes " + MonsterFullNameWithOrdinal(target, false) + " harder...");
                target.TakeDamage(DieRoll(DieType.d6), DamageType.Normal, 1, null, 10, null, monster);
                return;
            }
            continueAttacks = true;
        }

        /// <summary>
        /// No special action against the player; the attacks always go ahead.
        /// </summary>
        private bool Mezzodaemon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// No special action against monsters either.
        /// </summary>
        private void Mezzodaemon_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            continueAttacks = true;
        }

        /// <summary>
        /// On the first call the mimic latches on and sets stateVariable to 1, so the message shows
        /// only once. The attacks still go ahead that round.
        /// </summary>
        private bool Mimic_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.stateVariable == 0)
            {
                monster.stateVariable = 1;
                monster.latchedOntoTarget = true;
                Console.WriteLine("Oh no!  Your hand is stuck to the mimic!");
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// Resolves a psionic blast on the player and returns false when it kills. Cavaliers and
        /// paladins first get an 89-in-100 escape, then everyone gets a saving throw. Failing both,
        /// the outcome comes from Int + Wis and a roll of 1 to 100.
        /// </summary>
        private bool PsionicBlast(Monster m)
        {
            if ((ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin)))
            {
                if (rnd.Next(1, 101) < 90)
                {
                    Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                    return true; // did nothing; battle continues
                }
            }
            if (SaveVsPsionicBlast(m))
            {
                Console.WriteLine("Fortunately, you made your saving throw.");
                return true; // did nothing; battle continues
            }
            // Monks of level 10 or more count Int as at least 18.
            int iq = this.stats[(int)Abilities.Int];
            if ((iq < 18) && (GetHighestActiveLevelAs(CharClass.Monk) >= 10))
                iq = 18;
            // iqwis is Int + Wis. The tiers below test it in rising bands (5 or less, 9 or less,
            // 13 or less, up to 38 or more), and lower totals meet harsher outcomes on more rolls.
            int iqwis = iq + this.stats[(int)Abilities.Wis];
            int dieroll = rnd.Next(1, 101);
            // Tiers are tested worst first and the first match wins, so each later condition only
            // covers rolls the earlier ones left. Example: iqwis 20 with a roll of 50 fails every
            // fatal tier and matches confusion through iqwis <= 21 && dieroll <= 90. With a roll
            // of 95, it reaches enraged through dieroll <= 99 instead.
            if (((iqwis <= 5) && (dieroll <= 85)) || ((iqwis <= 9) && (dieroll <= 10)) || ((iqwis <= 13) && (dieroll == 1)))
                return false; // Monster killed you
            if (((iqwis <= 5) && (dieroll <= 99)) || ((iqwis <= 9) && (dieroll <= 90)) || ((iqwis <= 13) && (dieroll <= 15)) || ((iqwis <= 17) && (dieroll == 1)))
            {
                Console.WriteLine("You fall into a coma.  During which time, the " + m.FullName + " eats your brain.");
                return false; // Monster killed you
            }
            if (((iqwis <= 5) && (dieroll == 100)) || ((iqwis <= 9) && (dieroll <= 99)) || ((iqwis <= 13) && (dieroll <= 90)) || ((iqwis <= 17) && (dieroll <= 10)) || ((iqwis <= 21) && (dieroll <= 1)))
            {
                Console.WriteLine("You fall asleep.  During which time, the " + m.FullName + " eats your brain.");
                return false; // Monster killed you
            }
            if (((iqwis <= 9) && (dieroll == 100)) || ((iqwis <= 13) && (dieroll <= 99)) || ((iqwis <= 17) && (dieroll <= 90)) || ((iqwis <= 21) && (dieroll <= 15)) || ((iqwis <= 25) && (dieroll <= 1)))
            {
                Console.WriteLine("You are stunned for 20-80 rounds.");
                Console.WriteLine("During which time, the " + m.FullName + " eats your brain.");
                return false; // Monster killed you
            }
            if (((iqwis <= 13) && (dieroll == 100)) || ((iqwis <= 17) && (dieroll <= 99)) || ((iqwis <= 21) && (dieroll <= 90)) || ((iqwis <= 25) && (dieroll <= 15)) || ((iqwis <= 29) && (dieroll <= 1)))
            {
                Console.WriteLine("Oh no!  You are confused!");
                return true; // did nothing; battle continues
            }
            if (((iqwis <= 17) && (dieroll == 100)) || ((iqwis <= 21) && (dieroll <= 99)) || ((iqwis <= 25) && (dieroll <= 90)) || ((iqwis <= 29) && (dieroll <= 15)) || ((iqwis <= 33) && (dieroll <= 1)))
            {
                Console.WriteLine("You are enraged!");
                return true; // did nothing; battle continues
            }
            if (((iqwis <= 21) && (dieroll == 100)) || ((iqwis <= 25) && (dieroll <= 99)) || ((iqwis <= 29) && (dieroll <= 90)) || ((iqwis <= 33) && (dieroll <= 15)) || ((iqwis <= 35) && (dieroll <= 1)))
            {
                Console.WriteLine("You panic!  AAAAAAAAAAH!");
                // Panic sets forcedRoomChange to -1 while still keeping the battle going.
                this.forcedRoomChange = -1;
                return true; // did nothing; battle continues
            }
            if (((iqwis <= 25) && (dieroll == 100)) || ((iqwis <= 29) && (dieroll <= 99)) || ((iqwis <= 33) && (dieroll <= 90)) || ((iqwis <= 35) && (dieroll <= 20)) || ((iqwis <= 37) && (dieroll <= 1)))
            {
                Console.WriteLine("You are feebleminded!  Duuuuuuuuuuuh!");
                return true; // did nothing; battle continues
            }
            if (((iqwis <= 29) && (dieroll == 100)) || ((iqwis <= 33) && (dieroll <= 99)) || ((iqwis <= 35) && (dieroll <= 85)) || ((iqwis <= 37) && (dieroll <= 15)) || ((iqwis >= 38) && (dieroll <= 1)))
            {
                Console.WriteLine("You are permanently insane!");
                return true; // did nothing; battle continues
            }
            if (((iqwis <= 33) && (dieroll == 100)) || ((iqwis <= 35) && (dieroll <= 99)) || ((iqwis <= 37) && (dieroll <= 90)) || ((iqwis >= 38) && (dieroll <= 15)))
            {
                Console.WriteLine("You are temporarily insane!");
                return true; // did nothing; battle continues
            }
            // Any roll not caught above lands here, for example iqwis 38 or more with a roll over
            // 15, or iqwis 36 to 37 with a roll over 90.
            Console.WriteLine("You are mildly insane!");
            return true; // did nothing; battle continues
        }

        /// <summary>
        /// While latched, the tentacle advances each round. After the increment, rnd.Next(1, 6 - s)
        /// gives 1 chance in 5 - s of death: s = 1 is 1 in 4, 2 is 1 in 3, 3 is 1 in 2, and 4 is
        /// certain. When not latched, half the rounds bring a psionic blast instead of attacks.
        /// </summary>
        private bool MindFlayer_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                monster.stateVariable++;
                if (rnd.Next(1, 6 - monster.stateVariable) == 1)
                {
                    Console.WriteLine("The tentacle reaches your brain and yanks it out!");
                    return false; // player dead; end battle
                }
                Console.WriteLine("The tentacle burrows ever-closer to your brain....");
                // A survived round does no hit-point damage; the only threat is the rising
                // counter.
                return true;
            }
            if (rnd.Next(1, 3) == 1)
            {
                continueAttacks = false;
                Console.WriteLine("The squid-face unleashes a psionic blast on you!  Bvvvvv!");
                // The blast's outcome becomes the result, so a fatal blast ends the battle.
                return PsionicBlast(monster);
            }
            continueAttacks = true;
            return true; // didn't do this round's action; try again next round
        }

        /// <summary>
        /// The same tentacle countdown applied to another monster, vanquishing it on the fatal
        /// roll. There is no psionic blast against monsters here.
        /// </summary>
        private void MindFlayer_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                monster.stateVariable++;
                if (rnd.Next(1, 6 - monster.stateVariable) == 1)
                {
                    Console.WriteLine("The tentacle reaches " + MonsterFullNameWithOrdinal(target, false) + "'s brain and yanks it out!");
                    target.Vanquished();
                    return; // target dead
                }
                Console.WriteLine("The tentacle burrows ever-closer to " + MonsterFullNameWithOrdinal(target, false) + "'s brain....");
                return;
            }
            continueAttacks = true;
        }
        
        /// <summary>
        /// On the first call only (stateVariable 0 → 1), the player saves vs. magic, with +2 for
        /// dwarves. On a failure, the player is paralysed for 1 to 4 rounds through
        /// roundsIncapacitated. The attacks always go ahead.
        /// </summary>
        private bool Mummy_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            // Dwarves get +2 bonus vs. mummy's terror.
            if (monster.stateVariable == 0)
            {
                monster.stateVariable = 1;
                if (!SaveVsMagic(monster, false, false, (this.race == CharRace.Dwarf) ? 2 : 0, DamageType.Normal))
                {
                    int paralysisDuration = rnd.Next(1, 5);
                    Console.WriteLine("The sight of the mummy paralyzes you with fright for " + paralysisDuration + " rounds!");
                    // With paralysis immunity the duration is still printed, but
                    // roundsIncapacitated is left unchanged.
                    if (IsImmuneToParalysis)
                        Console.WriteLine("Or it would, if you weren't protected from paralysys.");
                    else
                        roundsIncapacitated = paralysisDuration;
                }
            }
            continueAttacks = true;
            return true; // can't is battle
        }

        /// <summary>
        /// One gaze attempt per monster, on its first call. A failed save vs. poison leads through
        /// the same kinds of resistance as the ogre mage's sleep song, here with mind blank first,
        /// then elven blood, high-level monk, and cavalier or paladin. If none of them saves the
        /// player, the charm returns false. continueAttacks is true on every path.
        /// </summary>
        private bool SpiritNaga_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            continueAttacks = true;
            if (monster.stateVariable == 0)
            {
                monster.stateVariable = 1;
                if (!SaveVsPoison(monster, true, 0))
                {
                    Console.WriteLine("You meet her gaze!");
                    if (!this.antiMagicFieldActive)
                    {
                        foreach (LastingEffect le in lastingEffects)
                        {
                            if (le.name == "mind blank")
                            {
                                Console.WriteLine("Good thing mind blank makes you immune to charm.");
                                return true;
                            }
                        }
                    }
                    int elvenCharmResistance = 0;
                    if (race == CharRace.Elf)
                        elvenCharmResistance = 90;
                    else if (race == CharRace.HalfElf)
                        elvenCharmResistance = 30;
                    // Elves pass on 1 to 89 and half-elves on 1 to 29; other races never pass.
                    if (rnd.Next(1, 101) < elvenCharmResistance)
                    {
                        Console.WriteLine("Good thing you have elvish blood in you.");
                        Console.WriteLine("It confers substantial sleep and charm resistance, you know.");
                        return true;
                    }
                    int lvl = GetHighestActiveLevelAs(CharClass.Monk);
                    if (lvl >= 9 && rnd.Next(1, 101) <= 5 + (5 * lvl))
                    {
                        Console.WriteLine("Good thing ninth level monks are 50% resistant to charms and suggestion.");
                        return true;
                    }
                    if ((ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin)))
                    {
                        if (rnd.Next(1, 101) < 90)
                        {
                            Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                            return true;
                        }
                    }
                    Console.WriteLine("She charms you!");
                    Console.WriteLine("You become her slave for a few years, then she eats you.");
                    return false; // player controlled; stop battle
                }
            }
            return true; // can't is battle
        }

        /// <summary>
        /// stateVariable packs three values. Bits 0–1 hold magic missiles used (0 to 3), bits 2–3
        /// hold a gate count carried through unchanged, and bit 4 records whether the half-health
        /// scream has happened. Example: 18 is 2 missiles plus the scream bit, and another missile
        /// repacks it to 3 + 16 = 19.
        /// </summary>
        private bool NightHag_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            int magicMissiles = monster.stateVariable & 3;
            int gates = (monster.stateVariable & 12) >> 2;
            bool scream = (monster.stateVariable & 16) == 16;
            // Missiles get first claim: a 1-in-2 roll while fewer than 3 are used. The scream
            // branch is reached only when that roll fails or the missiles are exhausted.
            if ((rnd.Next(1, 3) == 1) && (magicMissiles < 3))
            {
                continueAttacks = false;
                magicMissiles++;
                Console.WriteLine("The night hag shoots a magic missile at you!");
                if (!OvercamePlayerCharacterMagicResistance(monster, true))
                    return true; // player overcame magic resistance (if any); try again next round
                // Each missile does 2d8 damage; if it kills, the battle ends.
                if (!PlayerTakeDamage(DieRoll(DieType.d8x2), 2, DamageType.Normal, false))
                    return false; // player killed; end battle
            }
            else if ((monster.HitPoints < monster.MaxHP / 2) && !scream)
            {
                // Once below half MaxHP (integer division, so with 15 max hp it takes 6 or less),
                // the hag makes one gate attempt. It succeeds half the time and then brings a
                // vrock or a barbed devil with equal odds.
                continueAttacks = false;
                scream = true;
                if (rnd.Next(1, 3) == 1)
                {
                    Console.WriteLine("The night hag tries to gate in another creature of darkness, but fails.");
                }
                else
                {
                    string summoned = (rnd.Next(1, 3) == 1) ? "vrock" : "barbed devil";
                    Console.WriteLine("The night hag gates in a " + summoned + "!");
                    Program.PlayAudioFile("IndependenceDay.mid", true);
                    MonsterCatalogEntry mce = FindMonsterTypeByName(summoned);
                    if (mce != null)
                    {
                        Monster m = new Monster(mce, true);
                        this.AddMonsterWhileInCombat(m);
                    }
                }
            }
            else
            {
                continueAttacks = true;
            }
            // Repacking keeps the gate count in place and rewrites the missile count. The scream
            // flag is added back as 16 because the OR leaves bit 4 clear.
            monster.stateVariable = (magicMissiles | (gates << 2));
            if (scream == true)
                monster.stateVariable += 16;
            return true; // did something; try again next round
        }
    }
}
