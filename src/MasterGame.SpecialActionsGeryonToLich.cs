/*
 * Special moves for a set of boss monsters, each run ahead of that monster's regular attacks.
 * Every method returns false when the player is lost, whether to damage, charm, hypnosis or gas,
 * and true otherwise. The out flag continueAttacks is set false whenever the special move uses up
 * the turn. Per-fight memory lives in monster.stateVariable, which each method reads in its own
 * way: as a bit set, a first-call marker or a call counter. Summons look up a catalog entry by
 * name, skip quietly when it is null, and add each new Monster through AddMonsterWhileInCombat
 * after playing the same audio file.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Geryon keeps two one-shot flags in stateVariable. The bit with value 1 marks that the
        /// opening glare has been used, and the bit with value 2 marks that the minotaur summon has
        /// fired, so each happens at most once per monster instance. Checks run in order: glare,
        /// then the 1-in-20 summon, then the 1-in-3 special roll, and finally the plain-attack
        /// default.
        /// </summary>
        bool Geryon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            // The glare runs on the first call only. Its bit is set before the fear attempt, so a
            // resisted fear still uses it up.
            if ((monster.stateVariable & 1) == 0)
            {
                monster.stateVariable |= 1;
                Console.WriteLine("The ruler of the Fifth Circle of Hell glares at you!");
                // When the fear attempt reports true, the method ends here with normal attacks
                // allowed. When it reports false, the same call goes on to the summon and special
                // rolls below.
                if (MonsterAttemptsToFear(monster, SaveType.Magic, false))
                {
                    continueAttacks = true;
                    return true;
                }
            }
            // rnd.Next(1, 21) yields 1 to 20 because the upper bound is exclusive. The summon
            // therefore fires on one value, a 5% chance per call, and the value-2 bit blocks any
            // repeat.
            if ((monster.stateVariable & 2) == 0 && rnd.Next(1, 21) == 1)  //5% chance to summon minotaurs, but only once per fight
            {
                continueAttacks = false;
                monster.stateVariable |= 2;
                // The count comes from DieRoll with DieType.d4x5, and the loop below adds exactly
                // that many monsters.
                int minotaursSummoned = DieRoll(DieType.d4x5);
                Console.WriteLine("Geryon blows his horn and summons " + minotaursSummoned + " minotaurs!");
                Program.PlayAudioFile("IndependenceDay.mid", true);
                // A null catalog entry means no monster type matched the name. The message and
                // audio have already played, but no minotaurs join the fight, and the turn is
                // still spent.
                var minotaurCatalogEntry = FindMonsterTypeByName("minotaur");
                if (minotaurCatalogEntry != null)
                    for (int j = 0; j < minotaursSummoned; j++)
                        AddMonsterWhileInCombat(new Monster(minotaurCatalogEntry, true));
                return true;
            }
            // One call in three reaches a special attack. rnd.Next(1, 5) then picks 1 to 4, and a
            // 4 lands in default, which acts like no special at all.
            if (rnd.Next(1, 4) == 1)
            {
                int specialAttackType = rnd.Next(1, 5);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        // Only a roll of 20 fails, so summoning works 19 times in 20. Either way
                        // the turn is spent.
                        if (rnd.Next(1, 21) > 19)
                            Console.WriteLine("Geryon tries to summon another devil, but fails.");
                        else
                        {
                            // The roll runs 1 to 5. Values 1 to 3 bring bone devils (3 in 5), and
                            // 4 or 5 bring a single ice devil.
                            if (rnd.Next(1, 6) <= 3)
                            {
                                // rnd.Next(1, 3) yields 1 or 2 bone devils.
                                int bone_devils = rnd.Next(1, 3);
                                Console.WriteLine("Geryon summons " + bone_devils + " bone devils!");
                                Program.PlayAudioFile("IndependenceDay.mid", true);
                                var boneDevilCatalogEntry = FindMonsterTypeByName("bone devil");
                                if (boneDevilCatalogEntry != null)
                                    for (int j = 0; j < bone_devils; j++)
                                        AddMonsterWhileInCombat(new Monster(boneDevilCatalogEntry, true));
                            }
                            else
                            {
                                Console.WriteLine("Geryon summons an ice devil!");
                                Program.PlayAudioFile("IndependenceDay.mid", true);
                                var iceDevilCatalogEntry = FindMonsterTypeByName("ice devil");
                                if (iceDevilCatalogEntry != null)
                                    AddMonsterWhileInCombat(new Monster(iceDevilCatalogEntry, true));
                            }
                        }
                        return true;
                    case 2:
                        continueAttacks = false;
                        Console.WriteLine("Geryon unleashes a psionic blast on you!  Bvvvvv!");
                        // The psionic blast result becomes the method result directly, so a false
                        // from PsionicBlast reports the player lost.
                        return PsionicBlast(monster);
                    case 3:
                        // Invisibility spends the turn only when Geryon is not already invisible.
                        // Otherwise the break drops to the end and normal attacks go ahead.
                        if (!monster.invisible)
                        {
                            continueAttacks = false;
                            Console.WriteLine("Geryon turns invisible!");
                            monster.invisible = true;
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Reached when no special fired, including a roll of 4 and case 3 while Geryon is
            // already invisible.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Demogorgon uses stateVariable as a first-call marker: 0 runs the hypnotic stare, and any
        /// other value goes to the 1-in-3 special roll. The stare chains several escape checks, and
        /// the first one that passes returns true. Only when every check fails is the player
        /// hypnotized and false returned.
        /// </summary>
        bool Demogorgon_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            // The marker is set to 1 before any roll, so the stare happens once whatever its
            // outcome. The turn is spent even when magic resistance stops it.
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("He stares at you with both heads!");
                // The escape checks below run only when magic resistance is overcome. Otherwise
                // execution drops to the return at the end of this block.
                if (OvercamePlayerCharacterMagicResistance(monster, true))
                {
                    // Mind blank is looked for only when no anti-magic field is up. Under the
                    // field the lasting effect is ignored and the checks go on.
                    if (!antiMagicFieldActive)
                    {
                        foreach (LastingEffect effect in lastingEffects)
                        {
                            if (effect.name == "mind blank")
                            {
                                Console.WriteLine("Good thing mind blank makes you immune to charm.");
                                return true;
                            }
                        }
                    }
                    // This is a percentage escape chance: elves get 90, half-elves 30 and all
                    // others 0. The roll is 1 to 100 and must be strictly below the value, so an
                    // elf escapes on 1 to 89 and a 0 can never escape here.
                    int hypnotizabilityPercentage = 0;
                    if (this.race == CharRace.Elf)
                        hypnotizabilityPercentage = 90;
                    else if (this.race == CharRace.HalfElf)
                        hypnotizabilityPercentage = 30;
                    if (rnd.Next(1, 101) < hypnotizabilityPercentage)
                    {
                        Console.WriteLine("Good thing you have elvish blood in you.");
                        Console.WriteLine("It confers substantial sleep and charm resistance, you know.");
                        return true;
                    }
                    // madeSelfImmuneToHypnosis holds the highest active monk level. At level 9 the
                    // threshold is 5 + 5*9 = 50, so rolls of 1 to 50 escape, and each further
                    // level adds 5; for example, level 12 gives 65. Below level 9 this check never
                    // passes.
                    int madeSelfImmuneToHypnosis = GetHighestActiveLevelAs(CharClass.Monk);
                    if (madeSelfImmuneToHypnosis >= 9 && rnd.Next(1, 101) <= 5 + 5 * madeSelfImmuneToHypnosis)
                    {
                        Console.WriteLine("Good thing ninth level monks are 50% resistant to hypnosis.");
                        return true;
                    }
                    // Either class escapes on a roll of 1 to 89 out of 100.
                    if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
                        if (rnd.Next(1, 101) < 90)
                        {
                            Console.WriteLine("Good thing cavaliers are 90% resistant to mind-affecting powers.");
                            return true;
                        }
                    // Every class entry is scanned, not only active ones, for level 15 or more.
                    // Only with such a level does the player get a save against magic at all.
                    bool unmodifiedSave = false;
                    foreach (CharClassInfo c in classes)
                        if (c.level >= 15)
                        {
                            unmodifiedSave = true;
                            break;
                        }
                    // Both a failed save and a lack of any qualifying level lead to hypnosis,
                    // which returns false as a lost player.
                    if (unmodifiedSave && SaveVsMagic(monster, false, false, 0, DamageType.Normal))
                    {
                        Console.WriteLine("Good thing you're level 15 or higher, so you get a saving throw.");
                        return true;
                    }
                    else
                    {
                        Console.WriteLine("You are hypnotized!");
                        Console.WriteLine("As your Hypnotizer, Demogorgon tells you to turn around and look at the sunset.");
                        Console.WriteLine("Just keeeeeep staring into that sunset, Lenny....");
                        return false;
                    }
                }
                // Reached when magic resistance stopped the stare. The player is unaffected, but
                // continueAttacks was already set false.
                return true;
            }
            else if (rnd.Next(1, 4) == 1)
            {
                int madeSelfImmuneToHypnosis = GetHighestActiveLevelAs(CharClass.Monk);
                // The roll runs 1 to 10. Cases 1 to 9 are specials, and a 10 goes to default with
                // normal attacks.
                int specialAttackType = rnd.Next(1, 11);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        // Rolls of 18 to 20 fail, so gating works 17 times in 20.
                        if (rnd.Next(1, 21) > 17)
                            Console.WriteLine("Demogorgon tries to gate in another demon, but fails.");
                        else
                        {
                            string newDemon = string.Empty;
                            // specialAttackType is reused for the demon pick. rnd.Next(1, 9) gives
                            // 1 to 8 and every value maps to a name. Marilith and balor each get
                            // two values (1 in 4), and the other four demons get one each (1 in
                            // 8).
                            specialAttackType = rnd.Next(1, 9);
                            if (specialAttackType == 1)
                                newDemon = "vrock";
                            else if (specialAttackType == 2)
                                newDemon = "hezrou";
                            else if (specialAttackType == 3)
                                newDemon = "glabrezu";
                            else if (specialAttackType == 4)
                                newDemon = "nalfeshnee";
                            else if (specialAttackType == 5 || specialAttackType == 6)
                                newDemon = "marilith";
                            else if (specialAttackType == 7 || specialAttackType == 8)
                                newDemon = "balor";
                            Console.WriteLine("Demogorgon gates in a " + newDemon + "!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            var demonCatalogEntry = FindMonsterTypeByName(newDemon);
                            if (demonCatalogEntry != null)
                                AddMonsterWhileInCombat(new Monster(demonCatalogEntry, true));
                        }
                        return true;
                    case 2:
                        continueAttacks = false;
                        Console.WriteLine("Demogorgon unleashes a psionic blast on you!  Bvvvvv!");
                        return PsionicBlast(monster);
                    case 3:
                        continueAttacks = false;
                        Console.WriteLine("Demogorgon uses Charm Person on you!");
                        // Charm needs two steps: magic resistance must be overcome, then the charm
                        // attempt must land. Failing either leaves the player free and returns
                        // true.
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                return false;
                            }
                        return true;
                    case 4:
                        continueAttacks = false;
                        Console.WriteLine("Oh no!  Demogorgon makes a suggestion!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToSuggest(monster))
                            {
                                Console.WriteLine("It suggests that you gaze in awe while it flexes its tentacles.");
                                // A successful suggestion sets roundsIncapacitated to 2 outright,
                                // replacing whatever count was already there, larger or smaller.
                                roundsIncapacitated = 2;
                            }
                        return true;
                    case 5:
                        // Both gaze cases only print a message on a failed save and then break. No
                        // state changes, and Demogorgon still makes normal attacks this turn.
                        if (!SaveVsMagic(monster, true, false, 0, DamageType.Normal))
                            Console.WriteLine("Oh no!  Its left head's gaze acts like a rod of beguiling!");
                        break;
                    case 6:
                        if (!SaveVsMagic(monster, true, false, 0, DamageType.Normal))
                            Console.WriteLine("Oh no!  Its right head's gaze makes you insane for 10-60 rounds!");
                        break;
                    case 7:
                        continueAttacks = false;
                        Console.WriteLine("Demogorgon tries to cause fear in you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            // The fear attempt's own result is ignored. The turn ends and the
                            // player is reported alive whether or not the fear works.
                            MonsterAttemptsToFear(monster, SaveType.Wands, true);
                            return true;
                        }
                        else
                            return true;
                    case 8:
                        continueAttacks = false;
                        // Cases 8 and 9 only print messages, but they still spend the turn.
                        Console.WriteLine("Demogorgon attempts to charm monster!");
                        Console.WriteLine("Good thing you're not a monster");
                        return true;
                    case 9:
                        continueAttacks = false;
                        Console.WriteLine("Demogorgon levitates!");
                        return true;
                    default:
                        break;
                }
            }
            // Reached on the two-in-three calls with no special after the first, on a roll of 10,
            // and after gaze cases 5 and 6.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Juiblex keeps no per-fight state. Each call heals it by 2, then gives a 1-in-10 slime
        /// spit, and otherwise a 1-in-3 chance at a special roll. The else-if makes the spit and
        /// the special roll exclusive within one call.
        /// </summary>
        bool Juiblex_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            monster.HitPoints += 2;  //boost knocked-down HP, to account for special drain conferring no actual damage
            // The cap follows right after the boost. At 98 of 100 HP the boost reaches 100, while
            // at 99 it reaches 101 and is clipped back to 100.
            if (monster.HitPoints > monster.MaxHP)
                monster.HitPoints = monster.MaxHP;
            if (rnd.Next(1, 11) == 1)
            {
                continueAttacks = false;
                Console.WriteLine("Juiblex spews a blob of jelly-like slime at you!");
                // If the blob misses, no return is taken inside this block. Control skips the
                // else-if and reaches the end, where continueAttacks is set true.
                if (MonsterMissileHits(monster, 0, true, 1, "jelly-like slime"))
                {
                    // A false from PlayerTakeDamage is passed straight up, with continueAttacks
                    // still false.
                    if (PlayerTakeDamage(DieRoll(DieType.d4x3), 3, DamageType.Acid, false) == false)
                        return false;
                    Console.WriteLine("The slime sticks to your flesh!  You'll have to spend this round");
                    Console.WriteLine("scraping it off to prevent it from turning you into a green slime.");
                    // After the player survives a hit, continueAttacks is set back to true before
                    // returning.
                    continueAttacks = true;
                    return true;
                }
            }
            else if (rnd.Next(1, 4) == 1)
            {
                // rnd.Next(1, 8) gives 1 to 7, and a 7 goes to default.
                int specialAttackType = rnd.Next(1, 8);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        // Rolls of 8 to 10 fail, so the gate works 7 times in 10. On success,
                        // rnd.Next(1, 5) brings 1 to 4 hezrous.
                        if (rnd.Next(1, 11) > 7)
                            Console.WriteLine("Juiblex tries to gate in another demon, but fails.");
                        else
                        {
                            string newDemon = string.Empty;
                            newDemon = "hezrou";
                            int numberToGateIn;
                            numberToGateIn = rnd.Next(1, 5);
                            Console.WriteLine("Juiblex gates in " + numberToGateIn + " hezrous!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            var demonCatalogEntry = FindMonsterTypeByName(newDemon);
                            if (demonCatalogEntry != null)
                                for (int j = 0; j < numberToGateIn; j++)
                                    AddMonsterWhileInCombat(new Monster(demonCatalogEntry, true));
                        }
                        return true;
                    case 2:
                        continueAttacks = false;
                        Console.WriteLine("Juiblex unleashes a psionic blast on you!  Bvvvvv!");
                        return PsionicBlast(monster);
                    case 3:
                        continueAttacks = false;
                        Console.WriteLine("Juiblex uses Charm Monster on you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                return false;
                            }
                        return true;
                    case 4:
                        continueAttacks = false;
                        Console.WriteLine("Juiblex tries to cause fear in you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            MonsterAttemptsToFear(monster, SaveType.Wands, true);
                            return true;
                        }
                        else
                            return true;
                    case 5:
                        continueAttacks = false;
                        Console.WriteLine("Juiblex creates a circle of cold!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            Console.WriteLine("Since there's no description anywhere in any of the 1st Edition (or even 2nd");
                            Console.WriteLine("Edition) AD&D book as to what a \"circle of cold\" is, I'm gonna say it does");
                            Console.WriteLine("... 1 damage point.  Hah.");
                            // Integer math decides the outcome. With no save and no improved
                            // evasion the player takes 1. With no save but improved evasion, 1 / 2
                            // = 0. A made save halves to 0 before evasion is even checked.
                            int damage = 1;
                            if (SaveVsMagic(monster, true, true, 0, DamageType.Cold))
                            {
                                Console.WriteLine("Fortunately, you made your saving throw.");
                                // A monk who makes the save takes nothing and returns at once.
                                // Other classes go on to the halving.
                                if (ActiveClassesInclude(CharClass.Monk))
                                    return true;
                                Console.WriteLine("Unfortunately, you still take half damage.");
                                Console.WriteLine("Fortunately, fractions round down in this case");
                                damage /= 2;
                            }
                            if (HasImprovedEvasion)
                            {
                                Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                                damage /= 2;
                            }
                            return PlayerTakeDamage(damage, 1, DamageType.Cold, false);
                        }
                        else
                            return true;
                    case 6: //computer allows wimpy player to access this only once per fight
                        // If Juiblex is already invisible, the case breaks to the end and normal
                        // attacks follow.
                        if (!monster.invisible)
                        {
                            continueAttacks = false;
                            Console.WriteLine("Juiblex turns invisible!  In a 10' radius!");
                            monster.invisible = true;
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Reached on plain calls, on a missed slime blob, and from case 6 while invisible or
            // case 7.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Orcus keeps no state in stateVariable. Each call has a 1-in-3 chance of a special chosen
        /// by rnd.Next(1, 10), which yields 1 to 9; a 9 lands in default.
        /// </summary>
        bool Orcus_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            if (rnd.Next(1, 4) == 1)
            {
                int madeSelfImmuneToHypnosis = GetHighestActiveLevelAs(CharClass.Monk);
                int specialAttackType = rnd.Next(1, 10);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        // This is the lesser gate. Rolls of 9 and 10 fail, so 8 in 10 succeed, and
                        // rnd.Next(1, 5) picks one of four demon names, each at 1 in 4.
                        if (rnd.Next(1, 11) > 8)
                            Console.WriteLine("Orcus tries to gate in another demon, but fails.");
                        else
                        {
                            string newDemon = string.Empty;
                            specialAttackType = rnd.Next(1, 5);
                            if (specialAttackType == 1)
                                newDemon = "vrock";
                            else if (specialAttackType == 2)
                                newDemon = "hezrou";
                            else if (specialAttackType == 3)
                                newDemon = "glabrezu";
                            else if (specialAttackType == 4)
                                newDemon = "nalfeshnee";
                            Console.WriteLine("Orcus gates in a " + newDemon + "!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            var demonCatalogEntry = FindMonsterTypeByName(newDemon);
                            if (demonCatalogEntry != null)
                                AddMonsterWhileInCombat(new Monster(demonCatalogEntry, true));
                        }
                        return true;
                    case 2:
                        continueAttacks = false;
                        // This is the greater gate. Rolls of 6 to 10 fail, an even 50%, and
                        // rnd.Next(1, 3) picks marilith or balor equally.
                        if (rnd.Next(1, 11) > 5)
                            Console.WriteLine("Orcus tries to gate in another demon, but fails.");
                        else
                        {
                            string newDemon = string.Empty;
                            specialAttackType = rnd.Next(1, 3);
                            if (specialAttackType == 1)
                                newDemon = "marilith";
                            else if (specialAttackType == 2)
                                newDemon = "balor";
                            Console.WriteLine("Orcus gates in a " + newDemon + "!");
                            Program.PlayAudioFile("IndependenceDay.mid", true);
                            var demonCatalogEntry = FindMonsterTypeByName(newDemon);
                            if (demonCatalogEntry != null)
                                AddMonsterWhileInCombat(new Monster(demonCatalogEntry, true));
                        }
                        return true;
                    case 3:
                        continueAttacks = false;
                        Console.WriteLine("Orcus unleashes a psionic blast on you!  Bvvvvv!");
                        return PsionicBlast(monster);
                    case 4:
                        continueAttacks = false;
                        Console.WriteLine("Orcus uses Charm Person on you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                return false;
                            }
                        return true;
                    case 5:
                        continueAttacks = false;
                        Console.WriteLine("Oh no!  Orcus makes a suggestion!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToSuggest(monster))
                            {
                                Console.WriteLine("It suggests that you gaze in awe while it flexes its bat wings.");
                                roundsIncapacitated = 2;
                            }
                        return true;
                    case 6:
                        continueAttacks = false;
                        Console.WriteLine("Orcus casts a 12-die lightning bolt at you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            // Damage from DieRoll with DieType.d6x12 is halved on a made save and
                            // halved again with improved evasion. For example, 42 becomes 21 and
                            // then 10 through integer division. A monk who saves takes none.
                            int damage = DieRoll(DieType.d6x12);
                            // The third argument is true only when armor is non-null and named
                            // exactly "leather". The && short-circuit means a player with no armor
                            // never reaches armor.Name.
                            if (SaveVsMagic(monster, true, armor != null && armor.Name == "leather", 0, DamageType.Electricity))
                            {
                                Console.WriteLine("Fortunately, you made your saving throw.");
                                if (ActiveClassesInclude(CharClass.Monk))
                                    return true;
                                Console.WriteLine("Unfortunately, you still take half damage.");
                                damage /= 2;
                            }
                            if (HasImprovedEvasion)
                            {
                                Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                                damage /= 2;
                            }
                            return PlayerTakeDamage(damage, 1, DamageType.Electricity, false);
                        }
                        else
                            return true;
                    case 7:
                        continueAttacks = false;
                        Console.WriteLine("Orcus tries to cause fear in you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            MonsterAttemptsToFear(monster, SaveType.Wands, true);
                            return true;
                        }
                        else
                            return true;
                    case 8:
                        continueAttacks = false;
                        Console.WriteLine("Orcus summons a legion of the undead!");
                        int numberToSummon = 0;
                        // rnd.Next(1, 5) gives 1 to 4. Skeletons, zombies and shadows each come up
                        // 1 in 4, and the default branch brings vampires on a 4.
                        specialAttackType = rnd.Next(1, 5);
                        string undeadType;
                        switch (specialAttackType)
                        {
                            case 1:
                                numberToSummon = DieRoll(DieType.d12x4);
                                undeadType = "skeleton";
                                break;
                            case 2:
                                numberToSummon = DieRoll(DieType.d8x4);
                                undeadType = "zombie";
                                break;
                            case 3:
                                numberToSummon = DieRoll(DieType.d6x4);
                                undeadType = "shadow";
                                break;
                            default:
                                numberToSummon = DieRoll(DieType.d4x2);
                                undeadType = "vampire";
                                break;
                        }
                        // The count is printed before the catalog lookup. The type name gets a
                        // plain "s" appended for the message.
                        Console.WriteLine("(Well, okay, not a WHOLE legion.  Just " + numberToSummon + " " + undeadType + "s.)");
                        Program.PlayAudioFile("IndependenceDay.mid", true);
                        var undeadToBeSummonedCatalogEntry = FindMonsterTypeByName(undeadType);
                        if (undeadToBeSummonedCatalogEntry != null)
                            for (int j = 0; j < numberToSummon; j++)
                                AddMonsterWhileInCombat(new Monster(undeadToBeSummonedCatalogEntry, true));
                        // Turning is tried only after every summoned undead is in the fight, so
                        // TurnUndead can act on them. It runs for any positive cleric turning
                        // level.
                        if (ClericLevelForUndeadTurning() > 0)
                        {
                            Console.WriteLine("Terrified by this new threat, you try to turn as many of them as you can.");
                            TurnUndead();
                        }
                        return true;
                    default:
                        // Case 9 ends here with normal attacks allowed, the same outcome as the
                        // fall-through below.
                        continueAttacks = true;
                        return true;
                }
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Yeenoghu packs three values into stateVariable. The low two bits hold a count from 0 to
        /// 3 that gates the magic missiles, the bit with value 4 marks the one-time summon, and the
        /// bit with value 8 marks the one-time gate. They are unpacked into locals here and written
        /// back at the end.
        /// </summary>
        bool Yeenoghu_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            int specialAttackType;
            // Masking with 3 keeps the low two bits. For example, a state of 13 (8+4+1) unpacks to
            // count 1 with both flags set.
            int yeenoghuBoostedFriends = monster.stateVariable & 3;
            bool summonedFriends = (monster.stateVariable & 4) == 4;
            bool gatedFriends = (monster.stateVariable & 8) == 8;
            // rnd.Next(1, 10) gives 1 to 9, so each one-shot check succeeds 1 time in 9 while its
            // flag is clear. The gate is tried in any call where this summon branch is not taken.
            if (!summonedFriends && rnd.Next(1, 10) == 1) //summoning friendlies happens only once per fight
            {
                continueAttacks = false;
                summonedFriends = true;
                specialAttackType = rnd.Next(1, 3);
                int friendNumber;
                string friendType;
                if (specialAttackType == 1)
                {
                    // rnd.Next(6, 67) yields 6 to 66 gnolls. Ghouls instead use DieRoll with
                    // DieType.d6x2_4.
                    friendNumber = rnd.Next(6, 67);
                    friendType = "gnoll";
                }
                else
                {
                    friendNumber = DieRoll(DieType.d6x2_4);
                    friendType = "ghoul";
                }
                Console.WriteLine("Yeenoghu summons " + friendNumber + " " + friendType + "s!");
                Program.PlayAudioFile("IndependenceDay.mid", true);
                var friendCatalogEntry = FindMonsterTypeByName(friendType);
                if (friendCatalogEntry != null)
                {
                    for (int j = 0; j < friendNumber; j++)
                        AddMonsterWhileInCombat(new Monster(friendCatalogEntry, true));
                    // Only the ghoul pick triggers turning here, and only after all of them have
                    // been added.
                    if (friendType == "ghoul" && ClericLevelForUndeadTurning() > 0)
                    {
                        Console.WriteLine("You try to turn as many of them as you can.");
                        TurnUndead();
                    }
                }
            }
            else if (!gatedFriends && rnd.Next(1, 10) == 1) //gating in demons happens only once per fight
            {
                continueAttacks = false;
                gatedFriends = true;
                // Rolls of 9 and 10 fail, so the gate works 8 times in 10. The flag is set either
                // way, so a failed gate is never retried.
                if (rnd.Next(1, 11) > 8)
                    Console.WriteLine("Yeenoghu tries to gate in some lesser demons, but fails.");
                else
                {
                    string newDemon = "vrock";
                    int numberToGateIn;
                    numberToGateIn = DieRoll(DieType.d4_1);
                    Console.WriteLine("Yeenoghu gates in " + numberToGateIn + " vrocks!");
                    Program.PlayAudioFile("IndependenceDay.mid", true);
                    var demonCatalogEntry = FindMonsterTypeByName(newDemon);
                    if (demonCatalogEntry != null)
                    {
                        for (int j = 0; j < numberToGateIn; j++)
                            AddMonsterWhileInCombat(new Monster(demonCatalogEntry, true));
                        if (ClericLevelForUndeadTurning() > 0)
                        {
                            Console.WriteLine("You try to turn them, if you can.");
                            TurnUndead();
                        }
                    }
                }
            }
            else
            {
                continueAttacks = true;
                // continueAttacks starts true here, and the cases below turn it false when they
                // act. Cases that break instead of returning reach the write-back carrying
                // whatever value they set.
                if (rnd.Next(1, 4) == 1)
                {
                    int madeSelfImmuneToHypnosis = GetHighestActiveLevelAs(CharClass.Monk);
                    specialAttackType = rnd.Next(1, 8);
                    switch (specialAttackType)
                    {
                        case 1:
                            continueAttacks = false;
                            Console.WriteLine("Yeenoghu unleashes a psionic blast on you!  Bvvvvv!");
                            return PsionicBlast(monster);
                        case 2:
                            continueAttacks = false;
                            Console.WriteLine("Yeenoghu uses Mass Charm on you!");
                            if (OvercamePlayerCharacterMagicResistance(monster, true))
                                if (MonsterAttemptsToCharm(monster))
                                {
                                    Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                    return false;
                                }
                            break;
                        case 3:
                            continueAttacks = false;
                            Console.WriteLine("Oh no!  Yeenoghu makes a suggestion!");
                            if (OvercamePlayerCharacterMagicResistance(monster, true))
                                if (MonsterAttemptsToSuggest(monster))
                                {
                                    Console.WriteLine("He suggests that you gaze in awe while he flexes his foppish paws.");
                                    roundsIncapacitated = 2;
                                }
                            break;
                        case 4:
                            // The missiles are available only while the low-bit count is under 3.
                            // Otherwise the case breaks with normal attacks still allowed.
                            if (yeenoghuBoostedFriends < 3)
                            {
                                continueAttacks = false;
                                Console.WriteLine("Yeenoghu shoots six magic missiles at you!");
                                if (OvercamePlayerCharacterMagicResistance(monster, true))
                                {
                                    bool usingShield = false;
                                    if (!antiMagicFieldActive)
                                    {
                                        // The shield spell counts only when no anti-magic field is
                                        // up. Under the field the scan is skipped and all six
                                        // missiles are rolled.
                                        foreach (LastingEffect effect in lastingEffects)
                                        {
                                            if (effect.name == "shield")
                                            {
                                                usingShield = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (usingShield)
                                        Console.WriteLine("Good thing your shield spell totally negates magic missiles.");
                                    else
                                    {
                                        // Missiles are resolved one by one, numbered 1 to 6. The
                                        // first one that reports the player lost stops the volley
                                        // and returns false at once.
                                        for (int missileNumber = 0; missileNumber < 6; missileNumber++)
                                            if (!MonsterAttackWithMissile(monster, 2, false, DieType.d4x2, missileNumber + 1, "magic missile"))
                                                return false;
                                    }
                                }
                            }
                            break;
                        case 5:
                            continueAttacks = false;
                            Console.WriteLine("Yeenoghu tries to cause fear in you!");
                            // If resistance is not overcome, the method returns true directly and
                            // skips the write-back. Nothing is lost, because only the summon and
                            // gate branches change the flags.
                            if (OvercamePlayerCharacterMagicResistance(monster, true))
                            {
                                MonsterAttemptsToFear(monster, SaveType.Wands, true);
                                break;
                            }
                            else
                                return true;
                        case 6: //computer allows wimpy player to access this only once per battle
                            if (!monster.invisible)
                            {
                                continueAttacks = false;
                                Console.WriteLine("Yeenoghu turns invisible!");
                                monster.invisible = true;
                                return true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // stateVariable is rebuilt from the locals so the summon and gate flags set above
            // persist to the next call. Early returns in the special switch skip this line, which
            // loses nothing because those paths never change the flags.
            monster.stateVariable = yeenoghuBoostedFriends;
            if (summonedFriends)
                monster.stateVariable |= 4;
            if (gatedFriends)
                monster.stateVariable |= 8;
            return true;
        }

        /// <summary>
        /// Asmodeus treats stateVariable 0 as the first call, running the opening gaze once. Later
        /// calls roll 1 in 3 for a special chosen by rnd.Next(1, 7), where a 6 goes to default.
        /// </summary>
        bool Asmodeus_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("You meet the gaze of the Lord of the Ninth Circle of Hell!");
                // Cavaliers and paladins get a cold chill in place of fear. Everyone else faces a
                // fear attempt with a magic save.
                if (ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Paladin))
                {
                    Console.WriteLine("Since you're a cavalier or paladin and therefore immune to fear,");
                    Console.WriteLine("Asmodeus elects to have his gaze chill you instead.");
                    if (SaveVsMagic(monster, true, false, 0, DamageType.Cold))
                        Console.WriteLine("Good thing you made your saving throw!");
                    else
                    {
                        // An active endure cold effect absorbs the chill entirely: it is removed,
                        // and the method returns before the slow. Leaving the loop right after
                        // Remove also stops enumeration from continuing over a changed collection.
                        foreach (LastingEffect effect in lastingEffects)
                        {
                            if (effect.name == "endure cold")
                            {
                                Console.WriteLine("The cold of his chill cancels out your Endure Cold spell.");
                                lastingEffects.Remove(effect);
                                return true;
                            }
                        }
                        // Endure heat does not stop the chill. It is removed, and the break lets
                        // the slow proceed.
                        foreach (LastingEffect effect in lastingEffects)
                        {
                            if (effect.name == "endure heat")
                            {
                                Console.WriteLine("The cold of his chill cancels out your Endure Heat spell.");
                                lastingEffects.Remove(effect);
                                break;
                            }
                        }
                        Console.WriteLine("His chill slows you by 50%!");
                        // An active haste is cancelled instead of applying the slow: it is removed
                        // and the method returns. roundsSlowed is set to 20 only when no haste is
                        // found.
                        foreach (LastingEffect effect in lastingEffects)
                        {
                            if (effect.name == "haste")
                            {
                                lastingEffects.Remove(effect);
                                return true;
                            }
                        }
                        roundsSlowed = 20;
                    }
                }
                else
                    MonsterAttemptsToFear(monster, SaveType.Magic, true);
                return true;
            }
            else if(rnd.Next(1, 4) == 1)
            {
                int specialAttackType = rnd.Next(1, 7);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        int numberToSummon = 1;
                        string devilType = string.Empty;
                        // rnd.Next(1, 5) gives 1 to 4. The pick is two barbed devils, two bone
                        // devils, two erinyes or one horned devil, each at 1 in 4.
                        specialAttackType = rnd.Next(1, 5);
                        if (specialAttackType == 1)
                        {
                            numberToSummon = 2;
                            devilType = "barbed devil";
                        }
                        else if (specialAttackType == 2)
                        {
                            numberToSummon = 2;
                            devilType = "bone devil";
                        }
                        else if (specialAttackType == 3)
                        {
                            numberToSummon = 2;
                            devilType = "erinyes";
                        }
                        else if (specialAttackType == 4)
                            devilType = "horned devil";
                        else if (specialAttackType == 5)
                            devilType = "ice devil";
                        else if (specialAttackType == 6)
                            devilType = "pit fiend";
                        // The message is printed before the catalog lookup, so it appears even
                        // when the catalog has no matching entry.
                        Console.WriteLine("Asmodeus summons " + numberToSummon + " " + Plural(devilType) + "!");
                        Program.PlayAudioFile("IndependenceDay.mid", true);
                        var devilCatalogEntry = FindMonsterTypeByName(devilType);
                        if (devilCatalogEntry != null)
                            for (int j = 0; j < numberToSummon; j++)
                                AddMonsterWhileInCombat(new Monster(devilCatalogEntry, true));
                        return true;
                    case 2:
                        continueAttacks = false;
                        Console.WriteLine("Asmodeus unleashes a psionic blast on you!  Bvvvvv!");
                        return PsionicBlast(monster);
                    case 3:
                        continueAttacks = false;
                        Console.WriteLine("Asmodeus uses Mass Charm on you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                return false;
                            }
                        return true;
                    case 4:
                        continueAttacks = false;
                        Console.Write("Asmodeus's rod shoots forth a ");
                        // The roll runs 1 to 3: cold, acid or electricity. For cold and acid the
                        // leather-armor argument to SaveVsMagic is always true; for lightning it
                        // depends on wearing armor named leather.
                        specialAttackType = rnd.Next(1, 4);
                        DamageType damageType;
                        bool stoppedByLeatherArmor = false;
                        if (specialAttackType == 1)
                        {
                            damageType = DamageType.Cold;
                            stoppedByLeatherArmor = true;
                            Console.WriteLine("cone of frost!");
                        }
                        else if (specialAttackType == 2)
                        {
                            damageType = DamageType.Acid;
                            stoppedByLeatherArmor = true;
                            Console.WriteLine("cone of frost!");
                        }
                        else
                        {
                            damageType = DamageType.Electricity;
                            stoppedByLeatherArmor = armor != null && armor.Name == "leather";
                            Console.WriteLine("bolt of lightning!");
                        }
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                        {
                            // Damage is a fixed 80. A made save gives 40, and 20 if improved
                            // evasion also applies. Improved evasion without a save also gives 40,
                            // and a monk who saves takes none.
                            int damage = 80;
                            if (SaveVsMagic(monster, true, stoppedByLeatherArmor, 0, damageType))
                            {
                                Console.WriteLine("Fortunately, you made your saving throw.");
                                if (ActiveClassesInclude(CharClass.Monk))
                                    return true;
                                Console.WriteLine("Unfortunately, you still take half damage.");
                                damage /= 2;
                            }
                            if (HasImprovedEvasion)
                            {
                                Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
                                damage /= 2;
                            }
                            return PlayerTakeDamage(damage, 10, damageType, false);
                        }
                        else
                            return true;
                    case 5:
                        if (!monster.invisible)
                        {
                            continueAttacks = false;
                            Console.WriteLine("Asmodeus turns invisible!");
                            monster.invisible = true;
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Reached on calls with no special, on a roll of 6, and on case 5 while already
            // invisible.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Baalzebul uses stateVariable 0 as the first-call marker for a one-time fearful gaze.
        /// Later calls roll 1 in 3 for a special chosen by rnd.Next(1, 7), where rolls of 5 and 6
        /// go to default.
        /// </summary>
        bool Baalzebul_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                Console.WriteLine("You meet the gaze of the Lord of the Sixth and Seventh Circles of Hell!");
                // When the fear takes hold, forcedRoomChange is set to 0 and the player is
                // incapacitated for a rolled number of rounds. The Lich, by contrast, sets
                // forcedRoomChange to -1 alongside its flee message.
                if (MonsterAttemptsToFear(monster, SaveType.Magic, true))
                {
                    forcedRoomChange = 0;
                    int collapseTime = DieRoll(DieType.d4);
                    Console.WriteLine("Or rather, you collapse in trembling for " + collapseTime + " rounds!");
                    // Incapacitation only grows here. If 3 rounds remain and the collapse roll is
                    // 2, the value stays 3; a roll of 4 raises it to 4.
                    if (roundsIncapacitated < collapseTime)
                        roundsIncapacitated = collapseTime;
                }
                return true;
            }
            else if(rnd.Next(1, 4) == 1)
            {
                int specialAttackType = rnd.Next(1, 7);
                switch (specialAttackType)
                {
                    case 1:
                        continueAttacks = false;
                        // The count comes from DieRoll with DieType.d4, and a single catalog
                        // lookup serves the whole loop.
                        int numberToSummon = DieRoll(DieType.d4);
                        Console.WriteLine("Baalzebul summons " + numberToSummon + " horned devils!");
                        Program.PlayAudioFile("IndependenceDay.mid", true);
                        var hornedDevilCatalogEntry = FindMonsterTypeByName("horned devil");
                        if (hornedDevilCatalogEntry != null)
                            for (int j = 0; j < numberToSummon; j++)
                                AddMonsterWhileInCombat(new Monster(hornedDevilCatalogEntry, true));
                        return true;
                    case 2:
                        continueAttacks = false;
                        Console.WriteLine("Baalzebul unleashes a psionic blast on you!  Bvvvvv!");
                        return PsionicBlast(monster);
                    case 3:
                        continueAttacks = false;
                        Console.WriteLine("Baalzebul uses charm monster on you!");
                        if (OvercamePlayerCharacterMagicResistance(monster, true))
                            if (MonsterAttemptsToCharm(monster))
                            {
                                Console.WriteLine("He succeeds!  You are now his slave.  Or his next meal.");
                                return false;
                            }
                        return true;
                    case 4:
                        if (!monster.invisible)
                        {
                            continueAttacks = false;
                            Console.WriteLine("Baalzebul turns invisible!");
                            monster.invisible = true;
                            return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Reached on calls with no special, on rolls of 5 and 6, and on case 4 while already
            // invisible.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// The iron golem uses stateVariable as a call counter. It is incremented first, and the
        /// breath fires when the count mod 7 equals 3, so on calls 3, 10, 17 and so on. Every other
        /// call does nothing and allows normal attacks.
        /// </summary>
        bool IronGolem_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            monster.stateVariable++;
            if ((monster.stateVariable % 7) == 3) //poison breath every 7 turns
            {
                continueAttacks = false;
                Console.WriteLine("The majestic animated iron statue breathes poison gas!");
                // Any one of the three immunities stops the gas before a save is rolled.
                if (IsImmuneToNonDragonBreath || IsImmuneToGas || IsImmuneToPoison)
                {
                    Console.WriteLine("Fortunately, you're completely protected from it.");
                    return true;
                }
                else
                {
                    // Both poison bonuses are summed and passed as a single modifier to the poison
                    // save.
                    int totalPoisonBonus = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
                    if (SaveVsPoison(monster, true, totalPoisonBonus))
                    {
                        Console.WriteLine("Good thing you held your breath in time.");
                        return true;
                    }
                    Console.WriteLine("Woops, looks like you inhaled some of it....");
                    // A failed save returns false, reporting the player lost to the gas.
                    return false;
                }
            }
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// The lich acts only on its first call, marked by stateVariable 0. Later calls always
        /// allow normal attacks.
        /// </summary>
        bool Lich_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)  //returns false if player died
        {
            if (monster.stateVariable == 0)
            {
                continueAttacks = false;
                monster.stateVariable = 1;
                // The level starts at 1 and takes the highest level among classes whose abilities
                // are usable, so a player with no usable class counts as level 1.
                int playerMaxExperienceLevel = 1;
                foreach (CharClassInfo c in classes)
                    if (c.abilitiesUsable && c.level > playerMaxExperienceLevel)
                        playerMaxExperienceLevel = c.level;
                // Below level 5 the player flees, with forcedRoomChange set to -1. At level 5 or
                // more nothing happens, but the first turn is still spent because continueAttacks
                // was set false.
                if (playerMaxExperienceLevel < 5)
                {
                    Console.WriteLine("The mere sight of the lich makes you flee in panic!  AAAAAAAAAAAAAAAAAAH!");
                    forcedRoomChange = -1;
                }
                return true;
            }
            continueAttacks = true;
            return true;
        }
    }
}
