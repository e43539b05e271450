/*
 * Carries out the effects of the player's spells for the MasterGame partial class. Each method
 * takes the Spell being cast and returns a bool. They read and change shared game state: the
 * monsters list, the room code, the player's stats and classes, and the pseudoweapon fields. Many
 * spells share a pattern: they check the hostile monsters (playerCharacterFriendlyRoundsRemaining
 * <= 0), and the first one whose DispelMagic succeeds cancels the spell. Spells that last a while
 * are recorded through PutInLastingSpellsOnce, and spells that hurt monsters go through
 * TakeDamage. A false result only ever comes from another call (TakeDamage, GetAttackedWithWeapon,
 * OpenUnlockedCloset, Cast_ProtectionFromEvil) and is handed straight back; every other path
 * returns true, including the spells that only print text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    partial class MasterGame
    {
        // Section 1: spells

        public bool Cast_Invisibility(Spell spell)
        {
            // Works in two passes over the monsters. In the first, any one hostile monster can end
            // the spell by detecting or dispelling it. The second pass only runs if none of them
            // did, and it applies the effect.
            Console.WriteLine("You wink out of sight.");

            foreach (Monster monster in this.monsters)
            {
                // A monster with friendly rounds left is on the player's side, so it neither
                // resists nor is affected.
                if (monster.playerCharacterFriendlyRoundsRemaining > 0)
                {
                    continue;
                }

                // DetectInvisible fills this out value, but nothing here reads it.
                bool bEffectUndetectable;

                // The first hostile monster that detects invisibility ends the spell with true.
                // This method prints nothing more in that case and marks no monster.
                if (monster.DetectInvisible(out bEffectUndetectable))
                {
                    return (true);
                }
                else if (monster.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster)
                        + " dispels it!");

                    return (true);
                }
            }

            Console.WriteLine("Every monster here loses track of you.  So long as you don't attack any of");
            Console.WriteLine("them, they won't see through your invisibility.");

            foreach (Monster monster in this.monsters)
            {
                // Hostile monsters that already have an aggroTarget keep it and are not marked.
                // Only hostile monsters with no target get cantAttackUnlessAttacked.
                if ((monster.playerCharacterFriendlyRoundsRemaining > 0) ||
                    (monster.aggroTarget != null))
                {
                    continue;
                }

                monster.cantAttackUnlessAttacked = true;
            }

            return (true);
        }

        public bool Cast_Irritation(Spell spell)
        {
            // A single-target spell; the victim comes from ChooseTarget(false).
            Monster monster = ChooseTarget(false);

            Console.WriteLine("You throw some itching powder at the " + monster.FullName + ".");
            
            // A successful save with modifier 0 counts as a miss. The spell is still spent and
            // returns true.
            if (monster.SaveVsMagic(0))
            {
                Console.WriteLine("Unfortunately, you missed.");

                return (true);
            }

            Console.WriteLine("It gets doused and spends the rest of the round scratching itself.");
            // Raises roundsUnableToAct to at least 1 but never shortens a longer stun. For
            // example, a webbed monster at 2 stays at 2.
            if (monster.roundsUnableToAct < 1)
            {
                monster.roundsUnableToAct = 1;
            }

            return (true);
        }

        public bool Cast_Knock(Spell spell)
        {
            // Any monster in the room blocks the door effect, friendly summons included, because
            // Count covers the whole list.
            if (this.monsters.Count > 0)
            {
                Console.WriteLine("You knock on the monster's skull.  Woo woo woo woo, nya-a-a-ah!");

                return (true);
            }

            // Only a Closet room or a LockedClosetYouCouldntOpen room has a door to knock on. Any
            // other room just gets a joke and true.
            if ((this.roomCode != RoomContents.Closet) &&
                (this.roomCode != RoomContents.LockedClosetYouCouldntOpen))
            {
                Console.WriteLine("There's nothing here for you to knock on.  Except your noggin.");

                return (true);
            }

            Console.WriteLine("*knock* *knock*");
            Console.WriteLine("Who's there?");
            Console.WriteLine(this.name + ".");
            Console.WriteLine(this.name + " who?");
            Console.WriteLine(this.name + " magically blasts open the closet door, that's who!");
            // Both closet codes end here, so the spell's result is whatever OpenUnlockedCloset
            // returns. This is how a door sealed by Cast_WizardLock can be reopened.
            return (OpenUnlockedCloset());            
        }

        public bool Cast_LeomundsTrap(Spell spell)
        {
            // Flavour text only; no game state changes.
            Console.WriteLine("You make your backpack look like it has a terrible trap installed in it.");
            Console.WriteLine("You can now rest assured that when the monsters of this dungeon kill you,");
            Console.WriteLine("they will think twice about looting the goodies from your corpse.");

            return (true);
        }

        public bool Cast_Levitate(Spell spell)
        {
            // The success text prints before the dispel check, so the player sees it even when the
            // spell is then dispelled.
            Console.WriteLine("You float in the air!  Wheeee!");
            
            foreach (Monster monster in this.monsters)
            {
                // Only hostile monsters try to dispel. The first that succeeds ends the spell
                // before it is recorded.
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) &&
                    (monster.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("Sadly, " + MonsterFullNameWithOrdinal(monster) + " dispels your fun.");

                    return (true);
                }
            }

            // Lasts 10 per caster level, in the unit Cast_ProtectionFromNormalMissiles reports as
            // rounds. For example, level 5 gives 50.
            PutInLastingSpellsOnce(spell, spell.CasterLevel * 10);

            return (true);
        }

        public bool Cast_LocateObject(Spell spell)
        {
            // Reversed only changes the message; neither branch touches game state.
            if (spell.Reversed)
            {
                Console.WriteLine("Now the monsters will NEVER find their car keys!");
            }
            else
            {
                Console.WriteLine("You locate some objects.  They're in various dungeon rooms ahead of you.");
            }
            
            return (true);
        }

        public bool Cast_MagicMouth(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("A giant disembodied mouth appears and says:");
            Console.WriteLine("\"Come to Quark's, Quark's is fun, Come to Quark's, Don't walk, run!\"");
            Console.WriteLine("Hmmm.  Somebody must have hacked it and put in their own advertisement.");

            return (true);
        }

        public bool Cast_MelfsAcidArrow(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            // Write leaves the line open so that "miss." or "hit!" finishes the sentence.
            Console.Write("You shoot an acidic arrow at " + MonsterFullNameWithOrdinal(monster) + " and ");

            int attackRoll;
            // Resolved as a missile attack made as a Fighter of the caster's level. The attackRoll
            // it returns is passed on to both damage calls.
            if (!monster.HitWhenPlayerCharacterAttacksWithMissileWeapon(1, out attackRoll, CharClass.Fighter, spell.CasterLevel))
            {
                Console.WriteLine("miss.");

                return (true);
            }
            else
            {
                Console.WriteLine("hit!");

                // The arrow's Normal d4_1 damage is skipped for any monster that needs more than a
                // +1 weapon to hit. Such a monster still takes the acid damage below.
                if ((monster.WeaponPlusRequiredToHit <= 1) &&
                    (!monster.TakeDamage(DieRoll(DieType.d4_1), DamageType.Normal, 1, null, attackRoll)))
                {
                    return (false);
                }

                // The Normal damage may already have removed the monster from the list, so acid
                // damage (d4x2) only lands on a monster still present.
                if ((this.monsters.Contains(monster)) &&
                    (!monster.TakeDamage(DieRoll(DieType.d4x2), DamageType.Acid, 2, null, attackRoll, spell)))
                {
                    return (false);
                }

                // The acid lasts spell.CastingClass.level / 3 with integer division, so level 7
                // gives 2 and level 2 gives 0. The effect targets the struck monster.
                new LastingEffect(spell.Name, spell, spell.CastingClass.level / 3).target = monster;

                return (true);
            }
        }

        public bool Cast_MirrorImage(Spell spell)
        {
            // d100 plus caster level chooses the number of images. For example, a roll of 20 at
            // level 7 gives 27, which yields 2 images. Any total over 75 yields the maximum of 4.
            int rollResult = rnd.Next(1, 101) + spell.CasterLevel;
            int numImages;

            if (rollResult <= 25)
            {
                numImages = 1;
            }
            else if (rollResult <= 50)
            {
                numImages = 2;
            }
            else if (rollResult <= 75)
            {
                numImages = 3;
            }
            else
            {
                numImages = 4;
            }

            Console.WriteLine("You create " + numImages + " identical copies of yourself.");

            // The number of images is rolled and announced before this check. The first hostile
            // monster that dispels stops any image from being created.
            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) &&
                    (monster.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster) + " dispels them!");
                    return (true);
                }
            }

            for (int i = 0; i < numImages; i++)
            {
                // Each image is a 1-hit-die medium Person that carries the player's current AC()
                // and this.stats[1] and has no treasure.
                Monster monster = new Monster("duplicate", HitDieType.d1, 0, AC(), 0, new DieType[0],
DamageType.Normal, Alignment.Neutral, this.stats[1], MonsterSize.Medium, MonsterCategory.Person,
MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null,
false, false, 0, 0, TreasureType.Nothing);

                // Images stay friendly for twice the caster level. isJustASpell and summoningSpell
                // link each image back to this spell.
                monster.playerCharacterFriendlyRoundsRemaining = spell.CasterLevel * 2;
                monster.isJustASpell = true;
                monster.summoningSpell = spell;

                AddMonsterWhileInCombat(monster);

                // Pairs the image with the first hostile monster that has no aggroTarget and sets
                // the target on both sides. Engaged hostile monsters are skipped, so successive
                // images spread across free foes. The new image is itself friendly, so this loop
                // skips it.
                bool found = false;
                foreach (Monster monster2 in this.monsters)
                {
                    if ((monster2.playerCharacterFriendlyRoundsRemaining <= 0) &&
                        (monster2.aggroTarget == null))
                    {
                        monster.aggroTarget = monster2;
                        monster2.aggroTarget = monster;
                        found = true;
                        break;
                    }
                }

                // When every hostile monster already has a target, AssignNewAggroTarget picks one
                // for the image instead.
                if (!found)
                {
                    AssignNewAggroTarget(monster);
                }
            }

            return (true);
        }

        public bool Cast_Preserve(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("Now that bread in your backpack will never go stale!");

            return (true);
        }

        public bool Cast_ProtectionFromCantrips(Spell spell)
        {
            // Flavour text only; nothing is recorded.
            Console.WriteLine("No cantrips can harm you now!  You're invincible!  (Against cantrips.)");

            return (true);
        }

        public bool Cast_Pyrotechnics(Spell spell)
        {
            // Printed before the dispel check, like the other area spells here.
            Console.WriteLine("You totally obscure all vision beyond 2 feet.");

            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) &&
                    (monster.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster) + " dispels it!");

                    return (true);
                }
            }

            Console.WriteLine("Every enemy here loses track of you.");

            // Unlike Cast_Invisibility, this also blinds hostile monsters that are already
            // fighting. Only friendly monsters are skipped.
            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining > 0))
                {
                    continue;
                }

                // The rakshasa exemption matches the exact monster name.
                if (monster.Name == "rakshasa")
                {
                    Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                }
                else
                {
                    monster.cantAttackUnlessAttacked = true;
                }
            }

            return (true);
        }

        public bool Cast_RayOfEnfeeblement(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            Console.WriteLine("A ray shoots out of your fingertip at " + MonsterFullNameWithOrdinal(monster) + ".");

            // Immunities are matched by exact name before any saving throw, so these monsters
            // never roll.
            if (monster.Name == "lich")
            {
                Console.WriteLine("Too bad liches are immune to enfeeblement!");
            }
            else if (monster.Name == "gray ooze")
            {
                Console.WriteLine("Too bad spells don't harm gray ooze!");
            }
            else if (monster.Name == "rakshasa")
            {
                Console.WriteLine("Too bad spells below 8th level don't affect rakshasas!");
            }
            else if (monster.SaveVsMagic(0))
            {
                Console.WriteLine("... which makes its saving throw.");
            }
            else
            {
                // The percentage is 19 + 2 × caster level; level 5 gives 29%. The adjustment
                // receives 1 − 0.29 = 0.71 as its multiplier.
                int percent = 19 + 2 * spell.CasterLevel;
                Console.WriteLine("Its melee damage is now reduced by " + percent + "% for " + spell.CasterLevel + " rounds!");

                // The adjustment is only added if none with this spell's name exists, so recasting
                // neither stacks nor refreshes it, though the message still prints. Its duration
                // argument is CasterLevel + 1, one more than announced, the same offset Cast_Slow
                // uses.
                if (monster.GetNamedAdjustment(spell.Name) == null)
                {
                    monster.temporaryAdjustments.Add(
                        new Monster.TemporaryAdjustment(0, 0, 0, 1.0 - (double)percent / 100.0, spell.CasterLevel + 1,
spell.Name));
                }
            }

            return (true);
        }

        public bool Cast_RopeTrick(Spell spell)
        {
            Console.WriteLine("You cause that 50' of rope you always carry to levitate and stiffen, then");
            Console.WriteLine("climb the rope and enter the safe space at the top.  The monsters all lose");
            Console.WriteLine("interest and wander away.");
            // Empties the whole monsters list, including friendly summons and mirror images. No
            // kill or treasure handling happens in this method.
            this.monsters.Clear();

            return (true);
        }

        public bool Cast_Scare(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            // Checked in order: undead, then Level 6 or more, then the saving throw. The first two
            // never roll.
            if (monster.Category == MonsterCategory.Undead)
            {
                Console.WriteLine("The undead are immune to fear.");
                return (true);
            }

            if (monster.Level >= 6)
            {
                Console.WriteLine("Your target has 6 or more hit dice, and is thus immune.");
                return (true);
            }

            if (monster.SaveVsMagic(0))
            {
                Console.WriteLine("Your target made its saving throw, and bravely sticks its tongue out at you.");
            }
            else
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " flees in terror!");
                // On a failed save the monster's Flee method is called.
                monster.Flee();
            }

            return (true);
        }

        public bool Cast_Shatter(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("That poor, defenseless piece of pottery is now pieces of pottery.");
            
            return (true);
        }

        public bool Cast_StinkingCloud(Spell spell)
        {
            Console.WriteLine("Ewwwwwwwwwwwwwwww!");

            // Affects every monster, friendly ones included. Each makes its own poison save.
            foreach (Monster monster in this.monsters)
            {
                if (monster.SaveVsPoison(0))
                {
                    // just here to make it more obvious that this is the (success) path
                }
                else
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " doubles over with nausea, unable to attack.");
                    // Assigns a fresh d4_1 roll instead of keeping the larger value, as Cast_Web
                    // and Cast_Irritation do. A longer stun can therefore be shortened.
                    monster.roundsUnableToAct = DieRoll(DieType.d4_1);
                }
            }

            return (true);
        }

        public bool Cast_Strength(Spell spell)
        {
            // Rolls one die per usable class: d8 for the fighter group, d6 for the second group,
            // d4 for all others. Only the best roll is kept, and it sets how many strength steps
            // are applied. isFighter is true if any usable class is in the fighter group.
            bool isFighter = false;
            int bestRoll = 0;

            foreach (CharClassInfo classInfo in this.classes)
            {
                if (!classInfo.abilitiesUsableThisGame)
                {
                    continue;
                }

                switch (classInfo.char_class)
                {
                    case CharClass.Fighter:
                    case CharClass.Paladin:
                    case CharClass.Cavalier:
                    case CharClass.Barbarian:
                    case CharClass.Ranger:
                    case CharClass.ExRanger:
                        {
                            isFighter = true;

                            int roll = DieRoll(DieType.d8);
                            if (roll > bestRoll)
                            {
                                bestRoll = roll;
                            }
                            break;
                        }
                    case CharClass.Cleric:
                    case CharClass.Druid:
                    case CharClass.Thief:
                    case CharClass.ThiefAcrobat:
                    case CharClass.Assassin:
                    case CharClass.Bard:
                        {
                            int roll = DieRoll(DieType.d6);
                            if (roll > bestRoll)
                            {
                                bestRoll = roll;
                            }
                            break;
                        }
                    default:
                        {
                            int roll = DieRoll(DieType.d4);
                            if (roll > bestRoll)
                            {
                                bestRoll = roll;
                            }
                            break;
                        }
                }
            }

            // The enhanced values start from at least the natural stats, so the spell builds on
            // whichever is higher.
            if (this.magicallyEnhancedStrength < this.stats[0])
            {
                this.magicallyEnhancedStrength = this.stats[0];
            }

            if (this.magicallyEnhancedExceptionalStrength < this.exceptionalStats[0])
            {
                this.magicallyEnhancedExceptionalStrength = this.exceptionalStats[0];
            }

            // Each step adds 1 strength below 18. At 18, only fighters continue, adding 10
            // exceptional per step up to 100. The race maximum is checked first, so exceptional
            // strength only grows when maxStats[0] exceeds 18. Example, with such a race: 17/00
            // and a best roll of 4 gives 18, then 18/10, 18/20, 18/30.
            for (int i = 0; i < bestRoll; i++)
            {
                if (this.magicallyEnhancedStrength >= this.races[(int)this.race].maxStats[0])
                {
                    break;
                }

                if (this.magicallyEnhancedStrength == 18)
                {
                    if (!isFighter)
                    {
                        break;
                    }

                    this.magicallyEnhancedExceptionalStrength += 10;
                    if (this.magicallyEnhancedExceptionalStrength >= 100)
                    {
                        this.magicallyEnhancedExceptionalStrength = 100;
                        break;
                    }
                }
                else
                {
                    this.magicallyEnhancedStrength++;
                }
            }

            // Shows exceptional strength after a slash only when it is above 0. 100 prints as 00,
            // and values under 10 get a leading zero, such as 18/05.
            Console.Write("Your strength increases to " + this.magicallyEnhancedStrength);
            if (magicallyEnhancedExceptionalStrength > 0)
            {
                Console.Write("/");
                if (this.magicallyEnhancedExceptionalStrength == 100)
                {
                    Console.Write("00");
                }
                else if (this.magicallyEnhancedExceptionalStrength < 10)
                {
                    Console.Write("0" + this.magicallyEnhancedExceptionalStrength);
                }
                else
                {
                    Console.Write("" + this.magicallyEnhancedExceptionalStrength);
                }
            }
            Console.WriteLine("!");

            return (true);
        }

        public bool Cast_TashasUncontrollableHideousLaughter(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            // Intelligence 3 or lower is immune and never rolls a save.
            if (monster.Intelligence <= 3)
            {
                Console.WriteLine("The " + monster.FullName + " stares at you dumbly, and says, \"I don't get it.\"");
                return (true);
            }

            // Save modifier by intelligence: 4–8 gives −6, 9–12 gives −4, 13–15 gives −2, and 16
            // or higher stays 0.
            int savingThrowMod = 0;
            if (monster.Intelligence <= 8)
            {
                savingThrowMod = -6;
            }
            else if (monster.Intelligence <= 12)
            {
                savingThrowMod = -4;
            }
            else if (monster.Intelligence <= 15)
            {
                savingThrowMod = -2;
            }

            if (monster.SaveVsMagic(savingThrowMod))
            {
                Console.WriteLine("The " + monster.FullName + " makes its saving throw and is unaffected.");
                Console.WriteLine("Either that, or it's heard that one already.");
            }
            else
            {
                Console.WriteLine("The " + monster.FullName + " doubles over in a paroxysm of guffaws.");
                Console.WriteLine("Every so often, you hear it regain just enough of its voice to blurt out");
                Console.WriteLine("\"And four to turn the ladder!!\" before howling with laughter again.");

                // Sets the stun to 2 outright, replacing any existing value.
                monster.roundsUnableToAct = 2;
            }

            return (true);
        }

        public bool Cast_Vocalize(Spell spell)
        {
            // Flavour text only; nothing is recorded for the next spell.
            Console.WriteLine("Congratulations, you can now cast your next spell without having to say any");
            Console.WriteLine("magic words.  (The audience was tiring of \"Abra cadabra!\" anyway.)");

            return (true);
        }

        public bool Cast_Web(Spell spell)
        {
            Console.WriteLine("Combine this with the Spider Climb spell, and you could have a very expensive");
            Console.WriteLine("Broadway musical on your hands!  Anyway, the room is clogged with webbing.");

            // Every monster, friendly ones included, saves with a −2 modifier. A success skips
            // that monster.
            foreach (Monster monster in this.monsters)
            {
                if (monster.SaveVsMagic(-2))
                {
                    continue;
                }

                Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " gets stuck in the web!");

                // Raises the stun to 2 but never shortens a longer one.
                if (monster.roundsUnableToAct < 2)
                {
                    monster.roundsUnableToAct = 2;
                }
            }

            return (true);
        }

        public bool Cast_Whip(Spell spell)
        {
            Console.WriteLine("You conjure up an ephemeral whip, and feel like a lion tamer!");
            Console.WriteLine("You immediately attack with it.");

            // The target is chosen after the flavour text, and the attack follows at once.
            Monster monster = ChooseTarget(false);

            // The whip has no damage dice; its behaviour comes from the WhipSpell special power.
            // It stays equipped for CasterLevel, counted in pseudoweaponRoundsRemaining.
            this.pseudoweapon = new Weapon("whip", DieType.None, DieType.None, 0, 0, Weapon.SpecialPower.WhipSpell, false, false, false);
            this.pseudoweaponRoundsRemaining = spell.CasterLevel;

            // A false from GetAttackedWithWeapon is passed straight back.
            if (!monster.GetAttackedWithWeapon(this.pseudoweapon))
            {
                return (false);
            }

            return (true);
        }

        public bool Cast_WizardLock(Spell spell)
        {
            // Any monster present blocks the spell. Only an unlocked Closet can be sealed; an
            // already locked one falls to the "no doors" message.
            if (this.monsters.Count > 0)
            {
                Console.WriteLine("You can't lock anything if a monster is attacking you!");
            }
            else if (this.roomCode != RoomContents.Closet)
            {
                Console.WriteLine("There's no doors here that you can lock.");
            }
            else
            {
                Console.WriteLine("Well, NOW you've done it.  That closet door is now Hermetically sealed!");
                // Cast_Knock accepts this room code, so a later Knock can open the door again.
                this.roomCode = RoomContents.LockedClosetYouCouldntOpen;
            }
            
            return (true);
        }

        public bool Cast_Zephyr(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("A light breeze airs out the room, making it smell fresh as a daisy.");

            return (true);
        }

        // Section 2: spells

        public bool Cast_Blink(Spell spell)
        {
            // d4x2 picks the protected segment; segment + 1 appears only in the message. Neither
            // the dispel path nor the success path stores anything.
            int segmentToSucceed = DieRoll(DieType.d4x2);

            Console.WriteLine("You now randomly teleport two feet on segment " + segmentToSucceed
                + " of every round.");
            Console.WriteLine("That means no monster can attack you in melee on segment " + segmentToSucceed
                + ".  Of course,");
            Console.WriteLine("they could always withhold their attack until segment " + (segmentToSucceed + 1) + "....");

            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) &&
                    (monster.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("Or " + MonsterFullNameWithOrdinal(monster) + " could just dispel it.  Which it does.");

                    return (true);
                }
            }

            return (true);
        }

        public bool Cast_Clairaudience(Spell spell)
        {
            // Shows the room number as this.room + 1; flavour text only.
            Console.WriteLine("You hear the sounds of room " + (this.room + 1) + ".");
            Console.WriteLine("It sounds like monsters.  Or the lack thereof.");

            return (true);
        }

        public bool Cast_Clairvoyance(Spell spell)
        {
            Console.WriteLine("You see a vision of room " + (this.room + 1) + ".");

            // HasInfravision only chooses which message prints.
            if (HasInfravision)
            {
                Console.WriteLine("The room is dark, but your infravision lets you see heat traces there.");
                Console.WriteLine("It looks like monsters.  Or rocks.  You can't really tell.");
            }
            else
            {
                Console.WriteLine("Which, since your torchlight isn't there, looks like total darkness.");
            }

            return (true);
        }

        public bool Cast_ExplosiveRunes(Spell spell)
        {
            Console.WriteLine("Pfff, like the monsters here can even read!");

            return (true);
        }

        public bool Cast_Fireball(Spell spell)
        {
            Console.WriteLine(">>>>KABLAMMMMM!!<<<<");

            // Damage is rolled once as caster-level d6 and used for every target. For example,
            // level 6 gives 6d6 for all.
            int totalDam = 0;
            for (int i = 0; i < spell.CasterLevel; i++)
            {
                totalDam += DieRoll(DieType.d6);
            }

            // Iterates over a copy because TakeDamage can remove dead monsters from this.monsters,
            // and changing a list during foreach throws.
            foreach (Monster monster in new List<Monster>(this.monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining > 0)
                {
                    continue;
                }

                int actualDam = totalDam;

                // A successful Heat save cuts the damage. An Illusionist's version drops to the
                // caster level; otherwise the damage is halved, rounded down, so 23 becomes 11.
                if (monster.SaveVsMagic(0, DamageType.Heat))
                {
                    if (spell.SpellClass == CharClass.Illusionist)
                    {
                        actualDam = spell.CasterLevel;
                    }
                    else
                    {
                        actualDam /= 2;
                    }
                }

                // The first false from TakeDamage ends the spell at once, and the remaining
                // monsters take no damage.
                if (!monster.TakeDamage(actualDam, DamageType.Heat, spell.CasterLevel, spell: spell))
                {
                    return (false);
                }
            }

            return (true);
        }

        public bool Cast_FlameArrow(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("Pity that arrows and crossbow bolts are pretty much useless in close-quarters");
            Console.WriteLine("combat like this.");
            return (true);
        }

        public bool Cast_Fly(Spell spell)
        {
            Console.WriteLine("Wheeeeee!");

            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) &&
                    (monster.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("Sadly, " + MonsterFullNameWithOrdinal(monster) + " dispels your fun.");

                    return (true);
                }
            }

            // Duration is d6 × 10 + caster level × 10. A roll of 3 at level 5 gives 30 + 50 = 80.
            PutInLastingSpellsOnce(spell, DieRoll(DieType.d6) * 10 + spell.CasterLevel * 10);

            return (true);
        }

        public bool Cast_GustOfWind(Spell spell)
        {
            Console.WriteLine("A blast of air rips through the room.  Your clothes flutter in the breeze.");

            return (true);
        }

        public bool Cast_Haste(Spell spell)
        {
            // If the player is slowed, haste only cancels the slow and is not recorded. Otherwise
            // it lasts 3 + caster level.
            if (this.roundsSlowed > 0)
            {
                this.roundsSlowed = 0;
                Console.WriteLine("Your haste spell cancels out the slow spell on you, and vice-versa.");
            }
            else
            {
                Console.WriteLine("\"Warp speed, Mr. Sulu!\"  You shift into high gear, pop an illegal");
                Console.WriteLine("stimulant, and set your turntable to 66 and 2/3 RPM.");

                PutInLastingSpellsOnce(spell, (3 + spell.CasterLevel));
            }

            // The aging message is skipped only when a usable Druid class is level 16 or higher.
            bool anyDruids = false;
            foreach (CharClassInfo classInfo in this.classes)
            {
                if (!classInfo.abilitiesUsableThisGame)
                {
                    continue;
                }

                if ((classInfo.char_class == CharClass.Druid) &&
                    (classInfo.level >= 16))
                {
                    anyDruids = true;
                    break;
                }
            }

            if (!anyDruids)
            {
                Console.WriteLine("You also age yourself by one year.  Hope you're keeping track.");
            }

            // Also hastes friendly monsters that are not already hasted for the full 3 + level.
            // The cap is checked after counting, so the limit is CasterLevel − 1 but never below
            // one. Level 1 or 2 hastes 1, level 5 hastes 4.
            int speededUpSoFar = 0;

            foreach (Monster monster in this.monsters)
            {
                if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) ||
                    (monster.roundsHasted >= 3 + spell.CasterLevel))
                {
                    continue;
                }

                Console.WriteLine("You also speed up " + MonsterFullNameWithOrdinal(monster) + ".");

                // A slowed ally has its slow cancelled instead of being hasted.
                if (monster.roundsSlowed > 0)
                {
                    monster.roundsSlowed = 0;
                }
                else
                {
                    monster.roundsHasted = 3 + spell.CasterLevel;
                }

                speededUpSoFar++;
                if (speededUpSoFar >= spell.CasterLevel - 1)
                {
                    break;
                }
            }

            return (true);
        }

        public bool Cast_Infravision(Spell spell)
        {
            // Races with native infravision get a message and nothing is recorded.
            if ((this.race == CharRace.Dwarf) ||
                (this.race == CharRace.Elf) ||
                (this.race == CharRace.HalfElf))
            {
                Console.WriteLine("You're a " + this.races[(int)this.race].name + ".  You already have infravision.");
                Console.WriteLine("Seriously, why'd you bother memorizing this spell in the first place?");

                return (true);
            }

            Console.WriteLine("You can now see thermal traces as well as an elf or dwarf.");
            Console.WriteLine("Pitiful little good it's gonna do you when you've got torchlight.");

            // Lasts 120 + 60 × caster level; level 3 gives 300.
            PutInLastingSpellsOnce(spell, 120 + (60 * spell.CasterLevel));

            return (true);
        }

        public bool Cast_Invisibility10FootRadius(Spell spell)
        {
            // Uses exactly the same effect as plain invisibility.
            return (Cast_Invisibility(spell));
        }

        public bool Cast_Item(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            // A touch attack on d20 against RollNeededByPlayerToHit, where a natural 1 always
            // misses. None of the three outcomes changes any game state.
            int attackRoll = monster.RollNeededByPlayerToHit();
            int actualRoll = rnd.Next(1, 21);
            if ((actualRoll < attackRoll) || (actualRoll == 1))
            {
                Console.WriteLine("You try to touch the " + monster.FullName + ", but miss.  Too bad.");
            }
            else if (monster.SaveVsMagic(4))
            {
                Console.WriteLine("You touch the " + monster.FullName + ", but it made its saving throw.  Too bad.");
            }
            else
            {
                Console.WriteLine("You touch the " + monster.FullName + ".  It shrinks to 1/12 its original size");
                Console.WriteLine("and is now made of cloth.");
                Console.WriteLine("Unfortunately, this doesn't change its combat capabilities one bit.  Too bad.");
            }

            return (true);
        }

        public bool Cast_LeomundsTinyHut(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("You create a comfortable shelter for yourself and your comrades.");
            Console.WriteLine("Which, despite providing some temperature control, gives you no protection");
            Console.WriteLine("whatsoever against heat- or cold-based attacks.");
        
            return (true);
        }

        public bool Cast_LightningBolt(Spell spell)
        {
            Console.WriteLine(">>>>KAPOWWWWW!!<<<<");

            // Damage is rolled once as caster-level d6, the same as in Cast_Fireball.
            int totalDam = 0;
            for (int i = 0; i < spell.CasterLevel; i++)
            {
                totalDam += DieRoll(DieType.d6);
            }

            // Iterates over a copy because TakeDamage can remove monsters during the loop.
            foreach (Monster monster in new List<Monster>(this.monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining > 0)
                {
                    continue;
                }

                // Gray ooze is skipped by exact name before any save is rolled.
                if (monster.Name == "gray ooze")
                {
                    Console.WriteLine("Spells do not harm gray ooze.");
                    continue;
                }

                int actualDam = totalDam;

                // A successful Electricity save gives an Illusionist's version damage equal to the
                // caster level; otherwise the damage is halved, rounded down.
                if (monster.SaveVsMagic(0, DamageType.Electricity))
                {
                    if (spell.SpellClass == CharClass.Illusionist)
                    {
                        actualDam = spell.CasterLevel;
                    }
                    else
                    {
                        actualDam /= 2;
                    }
                }

                // A false from TakeDamage stops the bolt before the remaining monsters.
                if (!monster.TakeDamage(actualDam, DamageType.Electricity, spell.CasterLevel, spell: spell))
                {
                    return (false);
                }
            }

            return (true);
        }

        public bool Cast_Material(Spell spell)
        {
            Console.WriteLine("You create " + spell.CasterLevel + " cubic feet of iron in midair, which crashes to the ground.");

            // The iron is created regardless, but it only falls on someone if at least one hostile
            // monster exists.
            if (this.monsters.Any(m => m.playerCharacterFriendlyRoundsRemaining <= 0))
            {
                Monster monster;

                // Picks hostile monsters at random until it gets one. At least one hostile
                // monster is present, so the loop ends.
                do
                {
                    monster = this.monsters[rnd.Next(0, this.monsters.Count)];
                } while (monster.playerCharacterFriendlyRoundsRemaining > 0);

                // A successful save avoids all damage; there is no half damage.
                if (monster.SaveVsMagic(0))
                {
                    Console.WriteLine("It would have landed on " + MonsterFullNameWithOrdinal(monster) + ", except that");
                    Console.WriteLine(MonsterFullNameWithOrdinal(monster) + " saw it coming and jumped out of the way.");
                }
                else
                {
                    Console.WriteLine("It landed right on " + MonsterFullNameWithOrdinal(monster) + "'s head!");

                    // The falling iron deals caster-level d6 Normal damage.
                    int damToTake = 0;
                    for (int k = 0; k < spell.CasterLevel; k++)
                    {
                        damToTake += DieRoll(DieType.d6);
                    }

                    if (!monster.TakeDamage(damToTake, DamageType.Normal, spell.CasterLevel, spell: spell))
                    {
                        return (false);
                    }
                }
            }

            return (true);
        }

        public bool Cast_MelfsMinuteMeteors(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            // Fires one meteor per caster level. Each makes its own d20 roll against
            // RollNeededByPlayerToHit, and a natural 1 always misses.
            for (int j = 0; j < spell.CasterLevel; j++)
            {
                Console.Write("You shoot a minute meteor at the " + monster.FullName + ", ");

                int attackRoll = monster.RollNeededByPlayerToHit();
                int actualRoll = rnd.Next(1, 21);
                if ((actualRoll < attackRoll) || (actualRoll == 1))
                {
                    Console.WriteLine("but miss.");
                }
                else
                {
                    Console.WriteLine("and hit!");

                    // Each hit deals d4 Heat damage, and the raw d20 roll is passed as the attack
                    // roll. A false ends the volley.
                    if (!monster.TakeDamage(DieRoll(DieType.d4), DamageType.Heat, 1, null, actualRoll, spell))
                    {
                        return (false);
                    }
                }

                if (!this.monsters.Contains(monster))
                {
                    // dead.  move along.
                    monster = ChooseTarget(true);
                    // If ChooseTarget(true) finds no one, the remaining meteors are not fired.
                    if (monster == null)
                    {
                        break;
                    }
                }
            }

            return (true);
        }

        public bool Cast_MonsterSummoningI(Spell spell)
        {
            // The d100 table: 1–10 manes, 11–25 goblin, 26–40 hobgoblin, 41–55 kobold, 56–70 orc,
            // 71–100 giant rat.
            int roll = rnd.Next(1, 101);
            string summonedMonsterName;

            if (roll <= 10)
            {
                summonedMonsterName = "manes";
            }
            else if (roll <= 25)
            {
                summonedMonsterName = "goblin";
            }
            else if (roll <= 40)
            {
                summonedMonsterName = "hobgoblin";
            }
            else if (roll <= 55)
            {
                summonedMonsterName = "kobold";
            }
            else if (roll <= 70)
            {
                summonedMonsterName = "orc";
            }
            else
            {
                summonedMonsterName = "giant rat";
            }

            // Summons d4x2 monsters, all of the one type rolled above.
            int numSummoned = DieRoll(DieType.d4x2);

            Console.WriteLine("You summon " + numSummoned + " " + Plural(summonedMonsterName) + "!");

            MonsterCatalogEntry typeToBuild = FindMonsterTypeByName(summonedMonsterName);

            for (int j = 0; j < numSummoned; j++)
            {
                Monster monster = new Monster(typeToBuild, true);

                // Each summon is friendly for 2 + caster level. It is added to the fight first and
                // then given a target.
                monster.playerCharacterFriendlyRoundsRemaining = 2 + spell.CasterLevel;
                AddMonsterWhileInCombat(monster);
                AssignNewAggroTarget(monster);
            }

            return (true);
        }

        public bool Cast_ProtectionFromEvil10FootRadius(Spell spell)
        {
            // Uses the same effect as single-target Protection from Evil, returning its result.
            return (Cast_ProtectionFromEvil(spell));
        }

        public bool Cast_ProtectionFromNormalMissiles(Spell spell)
        {
            // Lasts 10 rounds per caster level; level 4 gives 40.
            int numRounds = spell.CasterLevel * 10;

            Console.WriteLine("You are now immune to nonmagical projectiles for " + numRounds + " rounds.");
            PutInLastingSpellsOnce(spell, numRounds);

            return (true);
        }

        public bool Cast_SecretPage(Spell spell)
        {
            // Flavour text only.
            Console.WriteLine("Ha HA!  Now everyone who reads your grocery shopping list will think they are");
            Console.WriteLine("merely reading your laundry list instead!  You've got them all fooled!");

            return (true);
        }

        public bool Cast_SepiaSnakeSigil(Spell spell)
        {
            Monster monster = ChooseTarget(false);

            Console.Write("A sepia snakelike force strikes at " + MonsterFullNameWithOrdinal(monster) + ", and ");

            // Hits on a natural 20, or on a roll of at least (20 − caster level) − CurrentAC that
            // is not a natural 1. Level 5 against AC 4 needs 11; against AC −2 it needs 17.
            int attackRoll = 20 - spell.CasterLevel;
            int actualRoll = rnd.Next (1, 21);
            if ((actualRoll == 20) ||
                ((actualRoll >= attackRoll - monster.CurrentAC) &&
                (actualRoll != 1)))
            {
                Console.WriteLine("engulfs it!");
                Console.WriteLine("It is now trapped for all eternity in an amber force field.");
                
                // A hit calls Disappear on the monster; there is no saving throw.
                monster.Disappear();
            }
            else
            {
                Console.WriteLine("misses.");

                return (true);
            }

            return (true);
        }

        public bool Cast_Slow(Spell spell)
        {
            // Every hostile monster that reaches the saving throw counts toward the cap of
            // CasterLevel, whether it saves or not. Gray ooze and rakshasa are skipped before
            // counting.
            int slowedSoFar = 0;

            foreach (Monster monster in this.monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining > 0)
                {
                    continue;
                }

                if (monster.Name == "gray ooze")
                {
                    Console.WriteLine("Spells do not harm gray ooze.  Or slow them down.");
                    continue;
                }

                if (monster.Name == "rakshasa")
                {
                    Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                    continue;
                }

                if (monster.SaveVsMagic(0))
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(monster) + " made its saving throw.");
                }
                else
                {
                    // Slow lasts 3 + caster level.
                    int numRounds = 3 + spell.CasterLevel;
                    Console.WriteLine(MonsterFullNameWithOrdinal(monster) + " is slowed for " + numRounds + " rounds!");

                    // A hasted monster only loses its haste. Otherwise roundsSlowed is raised to
                    // numRounds + 1, never lowered.
                    if (monster.roundsHasted > 0)
                    {
                        monster.roundsHasted = 0;
                    }
                    else if (monster.roundsSlowed < numRounds + 1)
                    {
                        monster.roundsSlowed = numRounds + 1;
                    }
                }

                slowedSoFar++;
                if (slowedSoFar >= spell.CasterLevel)
                {
                    break;
                }
            }

            return (true);
        }
    }
}
