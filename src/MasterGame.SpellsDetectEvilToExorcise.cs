/*
 * Spell effects for the game, one Cast_ method per spell, each taking the Spell being cast and
 * reading its CasterLevel, Reversed flag and class to decide what happens. The methods share the
 * combat state of this partial class: the monsters list, the wielded weapon, the random generator
 * rnd and the player's own counters. A monster counts as hostile when its
 * playerCharacterFriendlyRoundsRemaining is zero or less. Effects that last are handed to
 * PutInLastingSpellsOnce with a duration. Dispel and abjure rolls go through DispelMagicCheck.
 * Every Cast_ method returns true, except where it passes on a false result from TakeDamage or
 * GetAttackedWithWeapon.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Reports whether any monster in the room is evil, or good when the spell is reversed. It
        /// stops at the first match and changes no state. Friendly monsters are checked too,
        /// because the loops do not filter on playerCharacterFriendlyRoundsRemaining.
        /// </summary>
        public bool Cast_DetectEvil(Spell spell)
        {
            if (spell.Reversed)
            {
                // The reversed branch mirrors the normal one below, but tests IsGood instead of
                // IsEvil.
                bool goodFlag = false;
                foreach (Monster m in monsters)
                {
                    if (m.IsGood())
                    {
                        goodFlag = true;
                        break;
                    }
                }
                if (goodFlag)
                {
                    Console.WriteLine("Yes, this room contains some good, all right.");
                }
                else
                {
                    Console.WriteLine("This whole PLACE is no good!");
                }
            }
            else
            {
                bool evilFlag = false;
                foreach (Monster m in monsters)
                {
                    if (m.IsEvil())
                    {
                        evilFlag = true;
                        break;
                    }
                }
                if (evilFlag)
                {
                    Console.WriteLine("Yes, this room contains some evil, all right.");
                }
                else
                {
                    Console.WriteLine("Well, this place sure don't feel too GOOD!");
                }
            }
            return true;
        }

        /// <summary>
        /// The message depends on Reversed, but both forms register the same lasting effect.
        /// </summary>
        public bool Cast_EndureCold(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Now you're ready to face that heat wave back home.");
            }
            else
            {
                Console.WriteLine("Now you're ready to face that snowstorm back home.");
            }
            // The duration grows with caster level, 90 per level: a level 3 caster gets 270.
            PutInLastingSpellsOnce(spell, 90 * spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// Either the whole spell is cancelled by one hostile monster, or every eligible hostile
        /// monster is made passive. The first loop walks the hostile monsters in list order and
        /// stops the spell at the first one that is not undead, that dispels it, or whose
        /// DetectInvisible call returns true. Only if no monster stops it does the second loop
        /// apply the effect.
        /// </summary>
        public bool Cast_InvisibilityToUndead(Spell spell)
        {
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // A single hostile non-undead monster ends the whole cast, even if undead
                    // monsters are present elsewhere in the list.
                    if (m.Category != MonsterCategory.Undead)
                    {
                        Console.WriteLine("Too bad a " + m.Name + " isn't undead!");
                        return true;
                    }
                    if (m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " dispels it!");
                        return true;
                    }
                    bool canSeeInvisible;
                    // Returning here prints nothing in this method, so any message for a monster
                    // that sees through the spell must come from DetectInvisible itself.
                    if (m.DetectInvisible(out canSeeInvisible))
                    {
                        return true;
                    }
                }
            }
            Console.WriteLine("Hmmm ... the undead here can't seem to find you anymore....");
            foreach (Monster m in monsters)
            {
                // Monsters that already have an aggroTarget keep fighting; only hostile monsters
                // with no target become passive.
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                {
                    m.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Throws a number of one-damage stones at a single chosen target. Each stone rolls to hit
        /// separately.
        /// </summary>
        public bool Cast_MagicStone(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            // Integer division rounds the count up in steps of five levels: levels 1 to 5 give 1
            // stone, 6 to 10 give 2, and level 11 gives 3.
            int n = (spell.CasterLevel + 4) / 5;
            Console.WriteLine("You create " + n + " magic stones and hurl them at " + MonsterFullNameWithOrdinal(target, false) + ".");
            for (int i = 0; i < n; i++)
            {
                Console.Write("Stone #" + (i + 1) + " ");
                int toHit;
                // Each stone uses the missile-weapon hit roll. The toHit value it produces is
                // passed on to TakeDamage for that stone.
                if (!target.HitWhenPlayerCharacterAttacksWithMissileWeapon(1, out toHit, CharClass.None, 0))
                {
                    Console.WriteLine("misses.");
                }
                else
                {
                    Console.WriteLine("hits!  Congratulations, you do 1 point of damage.");
                    // If TakeDamage returns false, the remaining stones are not thrown and false
                    // goes straight back to the caller.
                    if (!target.TakeDamage(1, DamageType.Normal, 1, null, toHit, spell, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool Cast_PenetrateDisguise(Spell spell)
        {
            Console.WriteLine("YES!!!  This monster is actually Benny Goodman in disguise!");
            return true;
        }

        public bool Cast_Portent(Spell spell)
        {
            Console.WriteLine("You determine that you will be lucky 5 years from now (if you live that long).");
            return true;
        }

        /// <summary>
        /// The reversed form reads monsters[0], so it expects at least one monster present. An
        /// empty list would throw ArgumentOutOfRangeException.
        /// </summary>
        public bool Cast_PurifyFoodAndDrink(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Hah!  The " + monsters[0].FullName + "'s rations are TOTALLY RUINED now!");
                Console.WriteLine("That'll show 'em!");
            }
            else
            {
                Console.WriteLine("Good work!  Now you won't have to worry about that botulism that's been");
                Console.WriteLine("spreading throughout the town.  Still have to worry about the monsters,");
                Console.WriteLine("though.");
            }
            return true;
        }

        /// <summary>
        /// The reversed form (cause fear) is one of four touch spells in this file that follow the
        /// same order of steps. First any hostile monster may dispel it. Then the lasting effect is
        /// registered. Then the player attacks a chosen target with the wielded weapon. The normal
        /// form only registers a short lasting effect.
        /// </summary>
        public bool Cast_RemoveFear(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Cause fear requires you to touch the target.");
                foreach (Monster m in monsters)
                {
                    // The first hostile monster that succeeds at DispelMagic cancels the spell
                    // before anything is registered or attacked.
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before you can!");
                        return true;
                    }
                }
                // int.MaxValue is used as the duration, so the registered effect has no practical
                // time limit.
                PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
                // The message is skipped when nothing is wielded, but GetAttackedWithWeapon below
                // is still called with the null weapon.
                if (wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName + " as hard as you can.");
                }
                if (!ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded))
                {
                    return false;
                }
            }
            else
            {
                Console.WriteLine("Boy, you feel REAL brave now!");
                // The normal form lasts a fixed 10, whatever the caster level.
                PutInLastingSpellsOnce(spell, 10, null, 0);
            }
            return true;
        }

        /// <summary>
        /// The effect lasts 10 per caster level. The extra line depends on monsters[0], so at least
        /// one monster must be present.
        /// </summary>
        public bool Cast_ResistCold(Spell spell)
        {
            Console.WriteLine("You are now partially protected from cold, such as frosty dragon breath.");
            if (monsters[0].HDType == HitDieType.TiamatsBody)
            {
                Console.WriteLine("Her other four breath weapons'll still getcha, though.");
            }
            PutInLastingSpellsOnce(spell, 10 * spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// The target either saves, or the spell acts in one of two ways depending on how many
        /// monsters are in the room. With company, the target and another monster are set on each
        /// other. Alone, the hostile monsters become passive.
        /// </summary>
        public bool Cast_Sanctuary(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.SaveVsMagic(0, DamageType.Normal))
            {
                Console.WriteLine("Aw!  The monster made its save versus magic.  Your sanctuary is being violated.");
            }
            else if (monsters.Count > 1)
            {
                Console.WriteLine("One monster decides it's had enough with you and attacks its comrade.");
                // This pairs the target with the first other entry in monsters, in list order,
                // with no hostility check. The mutual aggroTarget assignment is made once, and
                // then the method returns.
                foreach (Monster m in monsters)
                {
                    if (m != target)
                    {
                        target.aggroTarget = m;
                        m.aggroTarget = target;
                        return true;
                    }
                }
            }
            else
            {
                // This branch runs only when the target is the only monster, so the loop that
                // follows can affect at most that one monster.
                Console.WriteLine("Well, guess this monster won't be touching you.");
                foreach (Monster m in monsters)
                {
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                    {
                        m.cantAttackUnlessAttacked = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rolls a d8 bonus and registers it with the lasting effect, together with the extra name
        /// "bless". The duration is 1 + caster level: a level 4 caster gets 5 rounds, and the roll
        /// x is both printed and stored.
        /// </summary>
        public bool Cast_Aid(Spell spell)
        {
            int x = DieRoll(DieType.d8);
            int duration = 1 + spell.CasterLevel;
            Console.WriteLine("Okay, you are blessed, and have " + x + " extra hit points for " + duration + " rounds.");
            PutInLastingSpellsOnce(spell, duration, new string[] { "bless" }, x);
            return true;
        }

        public bool Cast_Augury(Spell spell)
        {
            Console.WriteLine("You determine that you will be lucky 5 years from now (if you live that long).");
            return true;
        }

        public bool Cast_Chant(Spell spell)
        {
            Console.WriteLine("Unfortunately, a chant spell takes 10 full rounds to cast, and then you have to");
            Console.WriteLine("keep chanting for it to have any effect -- without anything hitting you.");
            Console.WriteLine("That ain't gonna work so well when you're fighting solo.");
            return true;
        }

        public bool Cast_DetectCharm(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Hah!  No one can tell if you're charmed now!  That'll show 'em.");
            }
            else
            {
                Console.WriteLine("Nope, none of these creatures appears charmed.");
            }
            return true;
        }

        /// <summary>
        /// Picks its message only from monsters[0], checking undead first and then FromLowerPlane.
        /// An empty monster list would throw.
        /// </summary>
        public bool Cast_DetectLife(Spell spell)
        {
            if (monsters[0].Category == MonsterCategory.Undead)
            {
                Console.WriteLine("\"Undead\" does not mean \"the opposite of dead\", despite its name.");
                Console.WriteLine("They're not, technically, alive.");
            }
            else if (monsters[0].FromLowerPlane)
            {
                Console.WriteLine("Creatures from the lower planes aren't alive, even if they used to be.");
            }
            else
            {
                Console.WriteLine("You detect life, all right....");
            }
            return true;
        }

        /// <summary>
        /// Deals d4 damage to monsters[0] with no hit roll. The fixed 20 goes in the argument where
        /// other calls pass a to-hit value. The return value of TakeDamage is returned unchanged.
        /// </summary>
        public bool Cast_DustDevil(Spell spell)
        {
            int damage = DieRoll(DieType.d4);
            Console.WriteLine("You conjure up a great whirling funnel of air.  It attacks the first");
            Console.WriteLine(monsters[0].FullName + " it sees, inflicting " + damage + " damage before the monster");
            Console.WriteLine("smashes it back to the elemental plane of air from whence it came.");
            return monsters[0].TakeDamage(damage, DamageType.Normal, 1, null, 20, spell, null);
        }

        /// <summary>
        /// Sorts each hostile monster into one of four outcomes and prints a count for each nonzero
        /// group. The checks are tried in order, so a monster is counted only by the first test it
        /// meets. Non-persons with Intelligence below 11 come first, then monsters with more than 4
        /// saving-throw hit dice, then a saving throw. Only monsters that pass all three flee.
        /// </summary>
        public bool Cast_Enthrall(Spell spell)
        {
            int dontunderstand = 0, toomanyhd = 0, madesave = 0;
            // Enumerates a copy of the list, so the loop stays valid even if later calls change
            // monsters.
            List<Monster> monstersCopy = new List<Monster>(monsters);
            List<Monster> boringMonsters = new List<Monster>();
            foreach (Monster m in monstersCopy)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Category != MonsterCategory.Person && m.Intelligence < 11)
                    {
                        dontunderstand++;
                    }
                    else if (m.GetNumberOfHitDiceForSavingThrow() > 4)
                    {
                        toomanyhd++;
                    }
                    else if (m.SaveVsMagic(0, DamageType.Normal))
                    {
                        madesave++;
                    }
                    else
                    {
                        boringMonsters.Add(m);
                    }
                }
            }
            if (dontunderstand > 0)
            {
                Console.WriteLine(dontunderstand + " member(s) of your audience couldn't understand a word you said.");
            }
            if (toomanyhd > 0)
            {
                Console.WriteLine(toomanyhd + " member(s) of your audience have too many hit dice to be taken in by your");
                Console.WriteLine("silver tongue.");
            }
            if (madesave > 0)
            {
                Console.WriteLine(madesave + " member(s) of your audience made their saving throws.");
            }
            if (boringMonsters.Count > 0)
            {
                Console.WriteLine("The rest all got bored of your speechmaking and left.");
                // Flee is called only after all counting is done, from the separate boringMonsters
                // list, so monsters is never enumerated while it might be changed.
                foreach (Monster m in boringMonsters)
                {
                    m.Flee();
                }
            }
            return true;
        }

        public bool Cast_FindTraps(Spell spell)
        {
            Console.WriteLine("Yep, there are some pit traps lurking about in this dungeon somewhere.");
            return true;
        }

        /// <summary>
        /// Picks up to three hostile persons, excluding banshees, in list order, then rolls a
        /// saving throw for each.
        /// </summary>
        public bool Cast_HoldPerson(Spell spell)
        {
            List<Monster> people = new List<Monster>();
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.Category == MonsterCategory.Person && m.Name != "banshee")
                {
                    people.Add(m);
                    if (people.Count >= 3)
                    {
                        break;
                    }
                }
            }
            if (people.Count == 0)
            {
                Console.WriteLine("None of the enemies here is a \"person\", " + name + " the dweebasaurus!");
            }
            else
            {
                Console.WriteLine("You attempt to immobilize " + people.Count + " of them.");
                // Fewer targets give a larger adjustment: 2 for one target, 1 for two, and 0 for
                // three. The robe adds 4, so a single target with the robe gives 6. The value is
                // passed negated to SaveVsMagic.
                int adj = 0;
                if (people.Count == 1)
                {
                    adj = 2;
                }
                else if (people.Count == 2)
                {
                    adj = 1;
                }
                if (IsWearingARobeOfTheArchmagi)
                {
                    adj += 4;
                }
                foreach (Monster m in people)
                {
                    if (m.SaveVsMagic(-adj, DamageType.Normal))
                    {
                        Console.WriteLine("The lucky so-and-so, " + MonsterFullNameWithOrdinal(m, false) + " made his/her saving throw!");
                    }
                    else
                    {
                        // Clerics get 4 + level, other classes 2 × level. At level 6 that is 10
                        // for a cleric and 12 for others.
                        int duration = spell.SpellClass == CharClass.Cleric ? (4 + spell.CasterLevel) : (2 * spell.CasterLevel);
                        Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " is rooted in place for " + duration + " rounds!");
                        // Both timers are only raised, never lowered, so a longer existing hold or
                        // helplessness is kept.
                        if (m.roundsUnableToAct < duration)
                        {
                            m.roundsUnableToAct = duration;
                        }
                        if (m.roundsHelpless < duration)
                        {
                            m.roundsHelpless = duration;
                        }
                    }
                }
            }
            return true;
        }

        public bool Cast_HolySymbol(Spell spell)
        {
            Console.WriteLine("Congratulations, you now have a holy symbol with which to cast your spells!");
            Console.WriteLine("Just like the other holy symbol you already have.");
            return true;
        }

        /// <summary>
        /// The normal form lists every monster, friendly ones included, and shows an alignment only
        /// for persons.
        /// </summary>
        public bool Cast_KnowAlignment(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Now those nasty monsters won't have any idea what your moral stance is!");
            }
            else
            {
                foreach (Monster m in monsters)
                {
                    Console.Write(MonsterFullNameWithOrdinal(m, true) + ": ");
                    if (m.Category == MonsterCategory.Person)
                    {
                        Console.WriteLine(AlignmentName(m.Align));
                    }
                    else
                    {
                        Console.WriteLine("can't tell, it's not a person");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Puts one chosen target through a chain of checks, and the first one that fails ends the
        /// spell with its message. The target must be Small, have Intelligence from 1 to 3, and not
        /// be undead. Only after those does it get a saving throw; a target that fails the save
        /// flees.
        /// </summary>
        public bool Cast_Messenger(Spell spell)
        {
            Monster m = ChooseTarget(false, null, false);
            if (m.Size != MonsterSize.Small)
            {
                Console.WriteLine("That only works on SMALL creatures.");
            }
            else if (m.Intelligence < 1)
            {
                Console.WriteLine("The " + m.FullName + " is too stupid to understand you.");
            }
            else if (m.Intelligence >= 4)
            {
                Console.WriteLine("The " + m.FullName + " is too smart for that.");
            }
            else if (m.Category == MonsterCategory.Undead)
            {
                Console.WriteLine("Undead are unaffected by charms.  Or by FedEx requests.");
            }
            else if (m.SaveVsMagic(0, DamageType.Normal))
            {
                Console.WriteLine("Darn, the " + m.FullName + " made its saving throw.");
                Console.WriteLine("I guess you'll just have to put your message in a bottle instead.");
            }
            else
            {
                Console.WriteLine("The " + m.FullName + " takes your missive, salutes with a hearty");
                Console.WriteLine("\"Aye aye!\", and rushes off to deliver it to town.");
                m.Flee();
            }
            return true;
        }

        /// <summary>
        /// Same pattern as Cast_ResistCold: a duration of 10 per level and a read of monsters[0].
        /// </summary>
        public bool Cast_ResistFire(Spell spell)
        {
            Console.WriteLine("You are now partially protected from fire, such as flamey dragon breath.");
            if (monsters[0].HDType == HitDieType.TiamatsBody)
            {
                Console.WriteLine("Her other four breath weapons'll still getcha, though.");
            }
            PutInLastingSpellsOnce(spell, 10 * spell.CasterLevel, null, 0);
            return true;
        }

        public bool Cast_Silence15FootRadius(Spell spell)
        {
            // Builds the plural form of monsters[0]'s full name, so a monster must be present.
            Console.Write("Shhh!  Be vewy vewy quiet.  I'm hunting " + Plural(monsters[0].FullName) + "!");
            return true;
        }

        public bool Cast_SlowPoison(Spell spell)
        {
            Console.WriteLine("Too bad there's no poison in your system that hasn't already run its course.");
            return true;
        }

        /// <summary>
        /// Charms hostile monsters whose names end in " snake", using the player's MaxHP as a
        /// hit-point budget. A snake is charmed only if its current HitPoints fit in what remains,
        /// and each charmed snake uses up its HitPoints from the budget. With MaxHP 20 and snakes
        /// of 8, 15 and 5: the first is charmed, leaving 12. The second is skipped because 15
        /// exceeds 12. The third is charmed, leaving 7.
        /// </summary>
        public bool Cast_SnakeCharm(Spell spell)
        {
            int n = 0;
            int hpLeft = MaxHP;
            // One reaction roll is shared by every charmed snake. It only raises
            // roundsUnableToAct, never lowers it.
            int reaction = DieRoll(DieType.d4_4);
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.Name.EndsWith(" snake") && m.HitPoints <= hpLeft)
                {
                    n++;
                    if (m.roundsUnableToAct < reaction)
                    {
                        m.roundsUnableToAct = reaction;
                    }
                    hpLeft -= m.HitPoints;
                    // Stops as soon as the budget is used up, so later snakes are not checked.
                    if (hpLeft <= 0)
                    {
                        break;
                    }
                }
            }
            if (n == 0)
            {
                Console.WriteLine("Nothing here is a snake with less than " + MaxHP + " hit points, doodoohead!");
            }
            else
            {
                Console.WriteLine("Looks like you've charmed some snake meat!");
                Console.WriteLine("Better beat a hasty retreat before they wise up.");
            }
            return true;
        }

        /// <summary>
        /// Builds a temporary Weapon and makes one attack with it on a chosen target, passing on
        /// any false result.
        /// </summary>
        public bool Cast_SpiritualHammer(Spell spell)
        {
            Console.WriteLine("A hammer-shaped field of force materializes before you, under your command.");
            Console.WriteLine("Since any attack upon you will probably break your concentration, you elect");
            Console.WriteLine("to attack with your spiritual hammer immediately.");
            Monster m = ChooseTarget(false, null, false);
            // Integer division gives 0 for levels 1 and 2, 1 for levels 3 to 5, and 2 for levels 6
            // to 8. The value is the fifth argument to the Weapon constructor.
            int n = spell.CasterLevel / 3;
            Weapon w = new Weapon("spiritual hammer", DieType.d6, DieType.d4, 0, n, Weapon.SpecialPower.None, true, false, false, 0.0, 0, false);
            if (!m.GetAttackedWithWeapon(w))
            {
                return false;
            }
            return true;
        }

        public bool Cast_Withdraw(Spell spell)
        {
            // CastingClass is checked for null before its char_class is read, so the extra line is
            // skipped when there is no casting class.
            if (spell.CastingClass != null && spell.CastingClass.char_class == CharClass.Cleric)
            {
                Console.WriteLine("<Insert joke about priests and contraception here.>");
            }
            Console.WriteLine("You enter your special happy place and contemplate your navel, in bullet time.");
            // Clears continueCurrentRound, the flag in this class's shared state, after the
            // messages are printed.
            continueCurrentRound = false;
            return true;
        }

        /// <summary>
        /// Tries to paralyse each hostile monster, using a copy of the list. Undead, gray ooze and
        /// rakshasa are each skipped with their own message before any saving throw is rolled.
        /// </summary>
        public bool Cast_WyvernWatch(Spell spell)
        {
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Category == MonsterCategory.Undead)
                    {
                        Console.WriteLine("Undead are immune to paralysis.  Like what this spell does.");
                    }
                    else if (m.Name == "gray ooze")
                    {
                        Console.WriteLine("\"Hah!\" says the gray ooze.  \"Your puny spells can't harm ME!\"");
                    }
                    else if (m.Name == "rakshasa")
                    {
                        Console.WriteLine("Spells below 8th level don't affect rakshasas.");
                    }
                    else if (m.SaveVsMagic(0, DamageType.Normal))
                    {
                        Console.WriteLine("Ooh, too bad, " + MonsterFullNameWithOrdinal(m, false) + " made its saving throw.");
                    }
                    else
                    {
                        Console.WriteLine("The hazy wyvern-looking guard paralyzes " + MonsterFullNameWithOrdinal(m, false) + " for " + spell.CasterLevel + " rounds!");
                        // The paralysis lasts CasterLevel rounds, and like Cast_HoldPerson it only
                        // raises the two timers.
                        if (m.roundsUnableToAct < spell.CasterLevel)
                        {
                            m.roundsUnableToAct = spell.CasterLevel;
                        }
                        if (m.roundsHelpless < spell.CasterLevel)
                        {
                            m.roundsHelpless = spell.CasterLevel;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Summons CasterLevel skeletons or zombies that fight on the player's side, unless a
        /// hostile monster dispels them.
        /// </summary>
        public bool Cast_AnimateDead(Spell spell)
        {
            // rnd.Next(1, 3) returns 1 or 2, so each type has an even chance. One type is chosen
            // for the whole group.
            string name = rnd.Next(1, 3) == 1 ? "skeleton" : "zombie";
            // The summons are announced before the dispel check, so the message appears even when
            // they are dispelled.
            Console.WriteLine(spell.CasterLevel + " " + Plural(name) + " come to life!");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels them!");
                    return true;
                }
            }
            MonsterCatalogEntry entry = FindMonsterTypeByName(name);
            for (int i = 0; i < spell.CasterLevel; i++)
            {
                Monster m = new Monster(entry, true);
                // Setting int.MaxValue marks the summons as friendly, which keeps them out of
                // every hostile filter in this file. That includes PlayerCastsDispelMagic, so the
                // player's own dispel never removes them.
                m.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
                // Each monster is added to combat before AssignNewAggroTarget is called on it.
                AddMonsterWhileInCombat(m);
                AssignNewAggroTarget(m);
            }
            return true;
        }

        public bool Cast_CreateFoodAndWater(Spell spell)
        {
            Console.WriteLine("Yum!");
            return true;
        }

        /// <summary>
        /// The reversed form follows the same touch-spell order of steps as Cast_RemoveFear. The
        /// normal form clears roundsFlashed only when it is positive.
        /// </summary>
        public bool Cast_CureBlindness(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Cause blindness requires you to touch the target.");
                foreach (Monster m in monsters)
                {
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before you can!");
                        return true;
                    }
                }
                PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
                if (wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
                    Console.WriteLine("as hard as you can.");
                }
                if (!ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded))
                {
                    return false;
                }
            }
            else if (roundsFlashed > 0)
            {
                Console.WriteLine("Your vision miraculously clears!");
                roundsFlashed = 0;
            }
            else
            {
                Console.WriteLine("Too bad you're not blind right now!");
            }
            return true;
        }

        public bool Cast_DeathsDoor(Spell spell)
        {
            Console.WriteLine("If anyone stumbles by who's at -1 to -9 hit points, I'll let you know.");
            return true;
        }

        /// <summary>
        /// Returns a percentage roll with 50% as the base. Each level the caster has above the
        /// opposing level adds 5, and each level below subtracts 2. rnd.Next(1, 101) returns 1 to
        /// 100, and the check succeeds when the roll is at most the probability. Level 12 against
        /// 20 gives 50 − 16 = 34%. Level 25 against 20 gives 75%. Any gap of 10 or more levels
        /// above always succeeds, and any gap of 25 or more below never does.
        /// </summary>
        private bool DispelMagicCheck(int castingLevel, int enemyCasterLevel)
        {
            int probability = 50;
            if (castingLevel > enemyCasterLevel)
            {
                probability += 5 * (castingLevel - enemyCasterLevel);
            }
            else
            {
                probability -= 2 * (enemyCasterLevel - castingLevel);
            }
            return (rnd.Next(1, 101) <= probability);
        }

        /// <summary>
        /// Dispels hostile skeletons and zombies as a group with one roll against a fixed level of
        /// 20. Other monsters are not affected.
        /// </summary>
        private bool PlayerCastsDispelMagic(int castingLevel, CharClass spellClass)
        {
            if (spellClass == CharClass.Illusionist)
            {
                // Illusionists cast at two levels lower. An illusionist of level 10 rolls as level
                // 8: 50 − 24 = 26%, against 30% for other classes.
                castingLevel -= 2;
            }
            List<Monster> undead = new List<Monster>();
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Name == "skeleton" || m.Name == "zombie")
                    {
                        undead.Add(m);
                    }
                }
            }
            if (undead.Count > 0)
            {
                // A single DispelMagicCheck decides for every collected monster at once. Either
                // all of them are vanquished or none are.
                if (DispelMagicCheck(castingLevel, 20))
                {
                    Console.WriteLine("You dispel all the mindless undead!");
                    foreach (Monster m in undead)
                    {
                        m.Vanquished();
                    }
                }
                else
                {
                    Console.WriteLine("Your attempt to dispel the mindless undead fails.");
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Passes the spell's level and class to PlayerCastsDispelMagic and returns its result
        /// unchanged.
        /// </summary>
        public bool Cast_DispelMagic(Spell spell)
        {
            return PlayerCastsDispelMagic(spell.CasterLevel, spell.SpellClass);
        }

        public bool Cast_FlameWalk(Spell spell)
        {
            Console.WriteLine("you are now somewhat fireproof.");
            // The duration is 10 × (level + 1): a level 3 caster gets 40.
            PutInLastingSpellsOnce(spell, 10 * (spell.CasterLevel + 1), null, 0);
            return true;
        }

        /// <summary>
        /// Any hostile monster may dispel the glyph first. Otherwise every monster except gray ooze
        /// takes electricity damage; friendly monsters are skipped.
        /// </summary>
        public bool Cast_GlyphOfWarding(Spell spell)
        {
            Console.WriteLine("You trace a \"leh\" glyph on the floor.  This zaps any monster that steps on it.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }
            Console.WriteLine("And it looks like they're *all* stepping on it.");
            foreach (Monster m in new List<Monster>(monsters))
            {
                // The gray ooze test comes before the hostility check, so the message prints even
                // for a friendly gray ooze.
                if (m.Name == "gray ooze")
                {
                    Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
                }
                else if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // Damage is 2 per level and is halved with integer division on a save: level 5
                    // deals 10, or 5 on a save.
                    int damage = spell.CasterLevel * 2;
                    if (m.SaveVsMagic(0, DamageType.Electricity))
                    {
                        damage /= 2;
                    }
                    // A false result from TakeDamage stops the loop, so later monsters take no
                    // damage.
                    if (!m.TakeDamage(damage, DamageType.Electricity, 1, null, 10, spell, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool Cast_MagicalVestment(Spell spell)
        {
            Console.WriteLine("Your clothes will now protect you like work like armor if you're standing");
            Console.WriteLine("in an area consecrated to your deity.  Unfortunately, consecration requires");
            Console.WriteLine("a 7th level cleric to cast a Ceremony spell for a *full hour*, on ground");
            Console.WriteLine("upon which nothing has yet been built.  This dungeon is definitely built.");
            return true;
        }

        /// <summary>
        /// A hostile xorn cancels the spell. Otherwise monsters.Clear() empties the whole list,
        /// friendly summons included.
        /// </summary>
        public bool Cast_MeldIntoStone(Spell spell)
        {
            Console.WriteLine("You become one with the stone walls of the dungeon.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.Name == "xorn")
                {
                    Console.WriteLine("... which, unfortunately, is also where xorns live.");
                    return true;
                }
            }
            Console.WriteLine("The monsters here all scratch their heads in confusion as to where you went,");
            Console.WriteLine("and wander off.");
            monsters.Clear();
            Console.WriteLine("All clear.");
            return true;
        }

        public bool Cast_NegativePlaneProtection(Spell spell)
        {
            // The duration is 10 per level, and the same value is printed and registered.
            int duration = 10 * spell.CasterLevel;
            Console.WriteLine("Okay, the first time anything tries to drain a level from you in the next");
            Console.WriteLine(duration + " rounds, you'll get a saving throw.");
            PutInLastingSpellsOnce(spell, duration, null, 0);
            return true;
        }

        public bool Cast_Prayer(Spell spell)
        {
            Console.WriteLine("Ev'rybody say his own Kyrie Eleison!  You are now emprayered.");
            // The duration equals the caster level, with no multiplier.
            PutInLastingSpellsOnce(spell, spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// The reversed form (bestow curse) is the same touch-spell order of steps as
        /// Cast_RemoveFear. The normal form only prints a message.
        /// </summary>
        public bool Cast_RemoveCurse(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Bestow curse requires you to touch the target.");
                foreach (Monster m in monsters)
                {
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before you can!");
                        return true;
                    }
                }
                PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
                if (wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName + " as hard as you can.");
                }
                if (!ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded))
                {
                    return false;
                }
            }
            else
            {
                Console.WriteLine("You are now curse-free!  Too bad there aren't any curses on you to begin with.");
            }
            return true;
        }

        /// <summary>
        /// The reversed form (cause paralysis) is the same touch-spell order of steps as
        /// Cast_RemoveFear. The normal form only prints a message.
        /// </summary>
        public bool Cast_RemoveParalysis(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Cause paralysis requires you to touch the target.");
                foreach (Monster m in monsters)
                {
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before you can!");
                        return true;
                    }
                }
                PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
                if (wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName + " as hard as you can.");
                }
                if (!ChooseTarget(false, null, false).GetAttackedWithWeapon(wielded))
                {
                    return false;
                }
            }
            else
            {
                Console.WriteLine("Funny how you can only cast this spell when you're not paralyzed, isn't it?");
            }
            return true;
        }

        /// <summary>
        /// Chooses its message only by whether the monster list is empty.
        /// </summary>
        public bool Cast_SpeakWithDead(Spell spell)
        {
            if (monsters.Count == 0)
            {
                Console.WriteLine("The dead ask, \"Why the heck did you kill me?!\"");
            }
            else
            {
                Console.WriteLine("The dead say, \"Look out, there are hostile monsters here!\"");
            }
            return true;
        }

        public bool Cast_WaterWalk(Spell spell)
        {
            Console.WriteLine("Ooh!  You can walk on water!  Pity this dungeon's dry as a bone.");
            return true;
        }

        /// <summary>
        /// The reversed form tries to summon a balor as an ally. The normal form tries to banish a
        /// chosen demon or devil. Both use DispelMagicCheck, against the catalog entry's level or
        /// against the target's Level.
        /// </summary>
        public bool Cast_Abjure(Spell spell)
        {
            if (spell.Reversed)
            {
                MonsterCatalogEntry entry = FindMonsterTypeByName("balor");
                Console.WriteLine("You implore " + entry.name + " to come to your aid.");
                // The balor's level comes from its catalog hit dice through
                // Monster.LevelForHitDieType. A failed roll prints a message and summons nothing.
                if (!DispelMagicCheck(spell.CasterLevel, Monster.LevelForHitDieType(entry.hitdice)))
                {
                    Console.WriteLine("Unfortunately, your imploring failed.");
                }
                else
                {
                    Console.WriteLine("Miraculously, he agrees!");
                    Monster m = new Monster(entry, false);
                    // Like the animated dead, the summoned balor is made permanently friendly and
                    // then given an aggro target.
                    m.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
                    AddMonsterWhileInCombat(m);
                    AssignNewAggroTarget(m);
                }
            }
            else
            {
                Monster m = ChooseTarget(false, null, false);
                // Only monsters in the Demon or Devil category can be abjured. The eight names
                // listed next are refused before any roll is made.
                if (m.Category != MonsterCategory.Demon && m.Category != MonsterCategory.Devil)
                {
                    Console.WriteLine("You can only abjure someone that comes from another plane, dummy.");
                }
                else if (m.Name == "demogorgon" || m.Name == "orcus" || m.Name == "juiblex" || m.Name == "yeenoghu" ||
                        m.Name == "asmodeus" || m.Name == "baalzebul" || m.Name == "dispater" || m.Name == "geryon")
                {
                    Console.WriteLine("Abjure doesn't work on deities.");
                }
                else
                {
                    Console.WriteLine("\"I abjure thee, " + m.FullName + "!\"");
                    if (!DispelMagicCheck(spell.CasterLevel, m.Level))
                    {
                        Console.WriteLine("Unfortunately, your abjuration failed.");
                    }
                    else
                    {
                        Console.WriteLine("It worked!  " + MonsterFullNameWithOrdinal(m, true) + " is banished to its own plane!");
                        // A successful abjuration calls Disappear on the monster, where dispelled
                        // undead in PlayerCastsDispelMagic use Vanquished.
                        m.Disappear();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The reversed form registers a bravery effect lasting 10 per level. The normal form walks
        /// the hostile monsters in list order and skips the immune types.
        /// </summary>
        public bool Cast_CloakOfFear(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Boy, you feel REAL brave now!");
                PutInLastingSpellsOnce(spell, 10 * spell.CasterLevel, null, 0);
            }
            else
            {
                foreach (Monster m in monsters)
                {
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (m.Category == MonsterCategory.Undead)
                        {
                            Console.WriteLine("Cloak of fear doesn't work against undead.");
                        }
                        else if (m.Name == "gray ooze")
                        {
                            Console.WriteLine("Gray oozes aren't harmed by spells.");
                        }
                        else if (m.Name == "rakshasa")
                        {
                            Console.WriteLine("Rakshasas aren't affected by spells below 8th level.");
                        }
                        else if (m.Name == "night hag")
                        {
                            Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.  Like this one.");
                        }
                        else if (m.SaveVsMagic(0, DamageType.Normal))
                        {
                            Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " made its saving throw.");
                        }
                        else
                        {
                            Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " runs away in fear!  Aaaaah!");
                            // The break ends the loop right after the first monster fails its save
                            // and flees. At most one monster is affected, and monsters is not
                            // enumerated again after Flee.
                            m.Flee();
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Both branches read monsters[0], so a monster must be present.
        /// </summary>
        public bool Cast_DetectLie(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("The " + monsters[0].FullName + " totally believed you when you told it this car was");
                Console.WriteLine("only driven once a year by a little old lady from Pasadena.");
                Console.WriteLine("It still wants to kill you, though.");
            }
            else
            {
                Console.WriteLine("Well, what do you know!  The " + monsters[0].FullName + " was telling the truth");
                Console.WriteLine("when it bellowed \"Kill!\".");
            }
            return true;
        }

        public bool Cast_Divination(Spell spell)
        {
            // Succeeds when a 1 to 100 roll is at most 60 + caster level: a level 5 caster has a
            // 65% chance.
            if (rnd.Next(1, 101) > 60 + spell.CasterLevel)
            {
                Console.WriteLine("Your attempt at divination failed to reveal anything about this place.");
            }
            else
            {
                Console.WriteLine("You divine that the place you are in is ... a dungeon.");
                Console.WriteLine("Filled with deadly monsters and marvelous treasures.");
                Console.WriteLine("(Plus the occasional pit trap.)");
            }
            return true;
        }

        public bool Cast_Exorcise(Spell spell)
        {
            Console.WriteLine("You begin chanting, invoke the name of your deity, start speaking in tongues,");
            Console.WriteLine("and then get interrupted by the monsters because it takes at least 10 rounds");
            Console.WriteLine("for this spell to even START having any effect.");
            return true;
        }
    }
}
