/*
 * Spell handlers for the MasterGame partial class. Each takes a Spell, reads or changes the shared
 * monsters list and per-monster fields, rolls dice through DieRoll, saving throws and rnd, and
 * reports results through Console. Most follow the same order: skip allies
 * (playerCharacterFriendlyRoundsRemaining above 0), turn away immune names, roll a save, sometimes
 * let another hostile's DispelMagic cancel the spell, and only then apply the effect. Handlers
 * that can remove monsters while looping walk a copy of the list. The darkness handlers build a
 * flipped copy of the spell and pass it to the matching light handler. Several messages read
 * monsters[0], so those handlers expect at least one monster present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        #region Methods
        /// <summary>
        /// Picks targets in list order and then resolves each one. A hostile is taken while its
        /// Level minus the levels already taken does not exceed CasterLevel, and selection stops at
        /// six targets. At caster level 3, levels 2, 5 and 10 are all taken: 2-0, 5-2 and 10-7 are
        /// each at most 3. Each target is then knocked out, blinded or stunned, depending on how
        /// its Level compares to CasterLevel.
        /// </summary>
        public bool Cast_ColorSpray(Spell spell)
        {
            Console.WriteLine("Taste the rainbow, mother%$#@ers!");

            List<Monster> toaffect = new List<Monster>();
            int total = 0;
            foreach (Monster z in monsters)
            {
                // Allies are neither counted toward the level total nor affected.
                if (z.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (z.Name == "gray ooze")
                    {
                        Console.WriteLine("Spells do not harm gray ooze.");
                        continue;
                    }
                    else if (z.Name == "rakshasa")
                    {
                        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                        continue;
                    }
                    // The running total is subtracted before the comparison, so each pick raises
                    // the level a later monster may have and still be taken.
                    if (z.Level - total > spell.CasterLevel)
                        continue;
                    // The level is added only after the monster is accepted, so skipped monsters
                    // do not use up any of the allowance.
                    toaffect.Add(z);
                    total += z.Level;
                    // The check follows the Add, so the sixth target still gets in and selection
                    // then stops at six.
                    if (toaffect.Count >= 6)
                        break;
                }
            }

            if (toaffect.Count == 0)
            {
                Console.WriteLine("Unfortunately, it couldn't affect any of the monsters present.");
            }
            else
            {
                foreach (Monster z in toaffect)
                {
                    Console.Write(MonsterFullNameWithOrdinal(z, true) + " ");
                    // Only monsters of level 6 or more, or above the caster's level, get a save.
                    // At caster level 8, a level-7 monster saves, while a level-5 one is affected
                    // without a roll.
                    if (z.Level >= 6 || z.Level > spell.CasterLevel)
                    {
                        if (z.SaveVsMagic(0, DamageType.Normal))
                        {
                            Console.WriteLine("made its saving throw and is unaffected.");
                            continue;
                        }
                    }
                    // Each target gets the outcome of the first band its Level falls into: up to
                    // CasterLevel is knocked out, up to CasterLevel+2 is blinded, and anything
                    // above that is stunned.
                    if (z.Level <= spell.CasterLevel) // unconscious
                    {
                        int roundstosleepfor = DieRoll(DieType.d4x2);
                        Console.WriteLine("is struck unconscious for " + roundstosleepfor + " rounds!");
                        // Both counters are only raised, never lowered, so a longer helplessness
                        // already in place is kept.
                        if (z.roundsUnableToAct < roundstosleepfor)
                            z.roundsUnableToAct = roundstosleepfor;
                        if (z.roundsHelpless < roundstosleepfor)
                            z.roundsHelpless = roundstosleepfor;
                    }
                    else if (z.Level <= spell.CasterLevel + 2) // blind
                    {
                        Console.WriteLine("is blinded and loses track of you!");
                        z.cantAttackUnlessAttacked = true;
                        // The blindness adjustment is added only when the monster has none yet, so
                        // a repeat cast neither stacks it nor renews its d4-round duration.
                        if (z.GetNamedAdjustment("blindness") == null)
                        {
                            z.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, DieRoll(DieType.d4), "blindness"));
                        }
                    }
                    else // stunned
                    {
                        Console.WriteLine("is stunned for the remainder of the round, which buys you nothing.");
                        // Unlike the unconscious case, this count is assigned directly instead of
                        // raised to the roll.
                        z.roundsUnableToAct = 1;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles darkness as a flipped light spell. The copy swaps the name, inverts Reversed and
        /// names Cast_Light as its handler. An unreversed darkness therefore reaches Cast_Light as
        /// a reversed "darkness" spell.
        /// </summary>
        public bool Cast_Darkness(Spell spell)
        {
            Spell s = new Spell(spell.Reversed ? "light" : "darkness", spell.SpellClass, spell.SpellLevel, spell.CasterLevel, !spell.Reversed, spell.SegmentsToCast, spell.MaterialComponentCost, spell.MaterialComponentName, spell.CastableOutOfCombat, Cast_Light, spell.CastingClass);
            return Cast_Light(s);
        }

        public bool Cast_DetectIllusion(Spell spell)
        {
            Console.WriteLine("WOW!  Are you going to take \"Wall of Fog\" next?");
            Console.WriteLine("You detect one great big illusion.  It seems to be yourself.");
            return true;
        }

        public bool Cast_DetectInvisibility(Spell spell)
        {
            Console.WriteLine("You can now see all the invisible creatures in the room clearly.");
            // The lasting effect runs 5 × CasterLevel. A caster level of 4 gives 20.
            PutInLastingSpellsOnce(spell, 5 * spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// Every hostile basilisk or medusa is vanquished. If none is present, the spell prints a
        /// consolation message instead.
        /// </summary>
        public bool Cast_GazeReflection(Spell spell)
        {
            // stats[6] is printed directly into the message.
            Console.WriteLine("Wow, don't you look " + stats[6] + " comeliness in that mirror!");
            bool didandcouldattackyou = false;
            // Loops over a copy, so the loop stays valid if Vanquished changes monsters.
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Name == "basilisk" || m.Name == "medusa")
                    {
                        Console.WriteLine("The " + m.FullName + " admires itself in your mirror, too.");
                        Console.WriteLine("Its statuesque beauty is rivalled only by the stony expression on its face.");
                        m.Vanquished();
                        didandcouldattackyou = true;
                    }
                }
            }
            if (!didandcouldattackyou)
                Console.WriteLine("Too bad there aren't any monsters here with gaze weapons, though.");
            return true;
        }

        /// <summary>
        /// Makes a DieType.d6 number of attempts. Each attempt asks for a fresh target through
        /// ChooseTarget, so the same monster can be picked more than once. Immune names and
        /// categories cost an attempt without a roll.
        /// </summary>
        public bool Cast_Hypnotism(Spell spell)
        {
            int targetable = DieRoll(DieType.d6);
            Console.WriteLine("You attempt to hypnotize up to " + targetable + " monsters.");
            for (int x = 0; x < targetable; x++)
            {
                Monster mon = ChooseTarget(false, null, false);
                if (mon.Name == "gray ooze")
                {
                    Console.WriteLine("Spells do not harm gray ooze.  And they're not good at following pendula.");
                    continue;
                }
                else if (mon.Name == "rakshasa")
                {
                    Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
                    continue;
                }
                else if (mon.Name == "doppleganger")
                {
                    Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
                    continue;
                }
                else if (mon.Name == "banshee")
                {
                    Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
                    continue;
                }
                else if (mon.Name == "night hag")
                {
                    Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    continue;
                }
                else if (mon.Name == "mezzodaemon")
                {
                    Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
                    continue;
                }
                else if (mon.Category == MonsterCategory.Undead)
                {
                    Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
                    continue;
                }
                else if (mon.Name == "elf" && rnd.Next(1, 11) > 1)
                {
                    Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                    continue;
                }
                else if (mon.Intelligence < 1)
                {
                    Console.WriteLine("The " + mon.FullName + " is too stupid to understand you.");
                    continue;
                }
                // The save modifier is -4 while IsWearingARobeOfTheArchmagi is set, and 0
                // otherwise, plus the target's dolorPenalty. With the robe and a dolorPenalty of
                // 1, that gives -3.
                if (mon.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0) + mon.dolorPenalty, DamageType.Normal))
                {
                    Console.WriteLine("Ooh, too bad, the " + mon.FullName + " made its saving throw.");
                }
                else
                {
                    Console.WriteLine("You suggest that Mr. Green and Miss Scarlet did it in the lounge with the rope");
                    Console.WriteLine("and the candlestick.  The " + mon.FullName + " runs off toward the lounge");
                    Console.WriteLine("to check.");
                    foreach (Monster m in monsters)
                    {
                        // After a failed save, the first other hostile that succeeds at
                        // DispelMagic ends the whole spell. Any remaining attempts are lost, and
                        // the target does not flee.
                        if (m != mon && m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels the suggestion!");
                            return true;
                        }
                    }
                    mon.Flee();
                    // Stops the remaining attempts once no monsters are left to pick.
                    if (monsters.Count == 0)
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Deals a fixed 47 heat damage to every hostile that is neither latched on nor
        /// disbelieving. The intro reads monsters[0] and pluralises its name when more than one
        /// monster is present.
        /// </summary>
        public bool Cast_PhantasmalForce(Spell spell)
        {
            Console.WriteLine("All right, you create the illusion of a giant pit of molten lava suddenly");
            Console.Write("opening up in the floor beneath ");
            if (monsters.Count == 1)
                Console.Write("the " + monsters[0].FullName);
            else
                Console.Write("all of the " + Plural(monsters[0].FullName));
            Console.WriteLine(".");
            // The damage calls run over this copy, so the loop stays valid if TakeDamage changes
            // monsters.
            List<Monster> sudden_zombie_outbreak = new List<Monster>(monsters);
            bool usedYourTurn = false;
            foreach (Monster mon in sudden_zombie_outbreak)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0) // note, friendlies cannot be hurt by this either.
                {
                    // Latched monsters are excluded before the disbelief check, so they never roll
                    // a save.
                    if (mon.latchedOntoTarget)
                    {
                        if (mon.Name == "pair of pants")
                        {
                            Console.WriteLine("Boy, was that a dumb illusion!  The pair of pants can't fall into lava if it's");
                            Console.WriteLine("locked around your neck!");
                            continue;
                        }
                        else
                        {
                            Console.WriteLine("Boy, was that a dumb illusion!");
                            Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is latched onto you, remember?");
                            continue;
                        }
                    }
                    else if (mon.Intelligence >= 16 && mon.SaveVsMagic(0, DamageType.Normal)) // no MR test, only save vs magic.
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is no dummy, and successfully Disbelieves.");
                        continue;
                    }
                    // The flag only makes the splash message print once, before the first monster
                    // that is actually damaged.
                    if (!usedYourTurn)
                    {
                        Console.WriteLine("SpOOOOOOsh!");
                        usedYourTurn = true;
                    }
                    int loss = 47;
                    // A false result from TakeDamage stops the loop and is returned, so later
                    // monsters in the copy take no damage.
                    if (!mon.TakeDamage(loss, DamageType.Heat, 5, null, 20, spell, null))
                        return false;
                }
            }
            return true;
        }

        public bool Cast_PhantomArmor(Spell spell)
        {
            // The armor's absorption pool equals the caster level.
            int toabsorb = spell.CasterLevel;
            Console.WriteLine("a phantom suit of armor surrounds you, equal to plate mail.");
            Console.WriteLine("It will give you +1 on all saving throws where armor applies, and absorb");
            Console.WriteLine(toabsorb + " damage points before dissipating.");
            // The lasting effect is stored with Int32.MaxValue as its duration, so it has no round
            // limit of its own.
            LastingEffect effect = PutInLastingSpellsOnce(spell, Int32.MaxValue, null, 0);
            // The pool is only raised, never lowered. If the returned effect already holds 9 and
            // the spell is cast at level 7, it keeps 9. If it holds 3, it becomes 7.
            if (effect.extraData < toabsorb) effect.extraData = toabsorb;
            return true;
        }

        /// <summary>
        /// Only prints a message, with different text depending on Reversed. Nothing in the game
        /// state changes.
        /// </summary>
        public bool Cast_ReadIllusionistMagic(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Well, if there WERE any Illusionist spells written nearby,");
                Console.WriteLine("you wouldn't be able to read them any more.  Pity.");
            }
            else
            {
                Console.WriteLine("Hmmm . . . it says, \"HI GUYS, I'M AN ILLUSIONIST!  RRRRrr!\"");
                Console.WriteLine("Musta been written by one of those troll illusionists.");
            }
            return true;
        }

        /// <summary>
        /// Works on one chosen target. The checks run in a fixed order: immune names, then
        /// Intelligence below 1, then a save, and only a failed save makes the target flee.
        /// </summary>
        public bool Cast_Spook(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Gray oozes aren't harmed by spells.");
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Rakshasas aren't affected by spells below 8th level.");
            }
            else if (target.Name == "night hag")
            {
                Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
            }
            else if (target.Intelligence < 1)
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " is too stupid to be afraid.");
            }
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " made its saving throw.");
            else
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " thinks you're its mother and flees in fear!");
                target.Flee();
            }
            return true;
        }

        /// <summary>
        /// The first hostile in list order that is Tiamat's body, or that succeeds at DispelMagic,
        /// ends the spell before anything is changed. A Tiamat further down the list is only
        /// checked after the monsters ahead of it fail to dispel.
        /// </summary>
        public bool Cast_WallOfFog(Spell spell)
        {
            Console.WriteLine("WOW!  Are you going to take \"Detect Illusion\" next?");
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (mon.HDType == HitDieType.TiamatsBody)
                    {
                        Console.WriteLine("Woops.  I think the chromatic dragon just inhaled your fog.");
                        return true;
                    }
                    else if (mon.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " just dispelled your fog!");
                        return true;
                    }
                }
            }
            Console.WriteLine("Well, since the monsters can't see you, they can't very well hit you, can they?");
            // Only hostiles with no aggroTarget lose the ability to attack unprovoked. A monster
            // already focused on a target keeps attacking.
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.aggroTarget == null)
                    mon.cantAttackUnlessAttacked = true;
            }
            return true;
        }

        /// <summary>
        /// Prints flavour text only, using monsters[0] for the names. Nothing in the game state
        /// changes.
        /// </summary>
        public bool Cast_AlterSelf(Spell spell)
        {
            Console.WriteLine("Okay, to fool all the " + Plural(monsters[0].FullName) + " present, you cleverly decide to");
            Console.WriteLine("disguise yourself as another " + monsters[0].FullName + ".  The others look over at");
            Console.WriteLine("you, sneer, and decide to kill you anyway.");
            return true;
        }

        /// <summary>
        /// Checks in order: immune names, then a save, then the target's own DispelMagic. The
        /// target has to fail both rolls before it is blinded.
        /// </summary>
        public bool Cast_Blindness(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.  And they don't really have eyes, anyway.");
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
            }
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Ooh, too bad, the " + target.FullName + " made its saving throw.");
            else if (target.DispelMagic(spell.CasterLevel))
                Console.WriteLine("The " + target.FullName + " dispelled the blindness you cast upon it.");
            else
            {
                Console.WriteLine("The " + target.FullName + " is blinded!  It loses track of you!");
                target.cantAttackUnlessAttacked = true;
                if (target.GetNamedAdjustment("blindness") == null)
                {
                    // This blindness has Int32.MaxValue as its last argument, where the color
                    // spray version uses a d4 roll. It is still skipped if any "blindness"
                    // adjustment already exists, so a shorter one already on the monster stays in
                    // place.
                    target.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, Int32.MaxValue, "blindness"));
                }
            }
            return true;
        }

        public bool Cast_Blur(Spell spell)
        {
            Console.WriteLine("The bad news is, you feel fuzzy and indistinct.");
            Console.WriteLine("The good news is, you look fuzzy and indistinct to the monsters here.");
            PutInLastingSpellsOnce(spell, 3 + spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// Uses the same save-then-dispel sequence as blindness. Success only prints a message; no
        /// monster field changes.
        /// </summary>
        public bool Cast_Deafness(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.  And they don't really have ears, anyway.");
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
            }
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Ooh, too bad, the " + target.FullName + " made its saving throw.");
            else if (target.DispelMagic(spell.CasterLevel))
                Console.WriteLine("The " + target.FullName + " dispelled the deafness you cast upon it.");
            else
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(target, false) + " is now deaf!  Not that it helps you.");
            }
            return true;
        }

        /// <summary>
        /// A target that passes every check either flees or becomes a permanent ally. Which one
        /// happens depends on a roll against stats[6] and on whether another hostile is present.
        /// </summary>
        public bool Cast_Fascinate(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Intelligence < 1)
            {
                Console.WriteLine("A " + monsters[0].Name + " doesn't have a brain to fool.");
            }
            else if (target.Name == "doppleganger")
            {
                Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
            }
            else if (target.Name == "banshee")
            {
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            }
            else if (target.Name == "night hag")
            {
                Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
            }
            else if (target.Name == "mezzodaemon")
            {
                Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
            }
            else if (target.Name == "elf" && rnd.Next(1, 11) > 1)
            {
                Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
            }
            else if (target.SaveVsMagic(target.dolorPenalty, DamageType.Normal))
                Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
            else
            {
                Console.WriteLine("A " + target.FullName + " stares at you transfixed, stars in its eyes");
                Console.WriteLine("and little cartoon hearts popping out of its head.");
                // Finds the first other hostile, if any. Only whether one exists matters for the
                // next check.
                Monster firstnonfascinated = null;
                foreach (Monster m in monsters)
                {
                    if (m != target && m.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        firstnonfascinated = m;
                        break;
                    }
                }
                // The target flees when no other hostile exists, or when a DieType.d6x3 roll comes
                // in strictly under stats[6]. With stats[6] at 12, a roll of 10 means it flees; a
                // roll of 12 goes on to the charm branch.
                if (firstnonfascinated == null || DieRoll(DieType.d6x3) < stats[6])
                {
                    Console.WriteLine("Then it realizes how incredibly hungry it is for having waited YEARS");
                    Console.WriteLine("in this dungeon just to trounce on a passing adventurer, and leaves.");
                    target.Flee();
                }
                else
                {
                    Console.WriteLine("You flirtatiously tell it you'll go out with it, if it'll attack its comrade.");
                    // Any other hostile that succeeds at DispelMagic cancels the charm, and the
                    // target stays hostile.
                    foreach (Monster m in monsters)
                    {
                        if (m != target && m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels the charm!");
                            return true;
                        }
                    }
                    // Int32.MaxValue is passed as the friendly duration, so the charm has no round
                    // limit of its own.
                    target.MakeFriendly(Int32.MaxValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Works like Cast_WallOfFog without the Tiamat check. The first hostile to succeed at
        /// DispelMagic ends the spell before any monster changes.
        /// </summary>
        public bool Cast_FogCloud(Spell spell)
        {
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(mon, false) + " just dispelled your fog!");
                    return true;
                }
            }
            Console.WriteLine("Well, since the monsters can't see you, they can't very well hit you, can they?");
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.aggroTarget == null)
                    mon.cantAttackUnlessAttacked = true;
            }
            return true;
        }

        /// <summary>
        /// All-or-nothing. The hostiles that are not yet fighting must total at most 24 levels,
        /// none may be a rakshasa, and every one must fail its save. Otherwise no monster is
        /// affected.
        /// </summary>
        public bool Cast_HypnoticPattern(Spell spell)
        {
            int totalHD = 0;
            foreach (Monster z in monsters)
            {
                // Monsters that already have an aggroTarget are left out of both the level total
                // and the later effect.
                if (z.playerCharacterFriendlyRoundsRemaining <= 0 && z.aggroTarget == null)
                    totalHD += z.Level;
            }
            // Three level-8 monsters total exactly 24 and pass. Adding a level-1 monster makes 25,
            // and the spell fails before any saves are rolled.
            if (totalHD > 24)
            {
                Console.WriteLine("Woops, you can only affect a maximum of 24 hit dice worth of monsters with");
                Console.WriteLine("this spell, and there are " + totalHD + " hit dice here.");
                Console.WriteLine("And all it takes is one of them attacking you to break your concentration.");
                return true;
            }
            foreach (Monster z in monsters)
            {
                if (z.playerCharacterFriendlyRoundsRemaining <= 0 && z.aggroTarget == null)
                {
                    if (z.Name == "rakshasa")
                    {
                        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                        Console.WriteLine("And all it takes is one attacking you to break your concentration.");
                        return true;
                    }
                    // Saves are rolled in list order, and the first success ends the spell, so the
                    // later monsters never roll.
                    if (z.SaveVsMagic(0, DamageType.Normal))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(z, false) + " made its saving throw!  Or doesn't like light shows.");
                        Console.WriteLine("And all it takes is one of them attacking you to break your concentration.");
                        return true;
                    }
                }
            }
            Console.WriteLine("Ooooooooh!  Aaaaaaaaah!");
            Console.WriteLine("As long as you keep putting on the light show, they won't attack.");
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.aggroTarget == null)
                    mon.cantAttackUnlessAttacked = true;
            }
            return true;
        }

        /// <summary>
        /// Same damage pass as Cast_PhantasmalForce, but the damage is electricity. Latched
        /// monsters are not excused, and there is no once-only splash message.
        /// </summary>
        public bool Cast_ImprovedPhantasmalForce(Spell spell)
        {
            Console.WriteLine("All right, you create the illusion of a giant forked lightning bolt striking");
            if (monsters.Count == 1)
                Console.Write("the " + monsters[0].FullName);
            else
                Console.Write("all of the " + Plural(monsters[0].FullName));
            Console.WriteLine(", accompanied by a convincing clap of thunder.");
            foreach (Monster mon in new List<Monster>(monsters))
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0) // note, friendlies cannot be hurt by this either.
                {
                    if (mon.Intelligence >= 16 && mon.SaveVsMagic(0, DamageType.Normal)) // no MR test, only save vs magic.
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is no dummy, and successfully Disbelieves.");
                        continue;
                    }
                    int loss = 47;
                    // A false result from TakeDamage stops the loop and is returned to the caller.
                    if (!mon.TakeDamage(loss, DamageType.Electricity, 5, null, 20, spell, null))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Success only prints a message; no monster field changes.
        /// </summary>
        public bool Cast_Misdirection(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.  It laughs at your puny attempt at misdirection.");
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
            }
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Ooh, too bad, the " + target.FullName + " made its saving throw.");
            else
            {
                Console.WriteLine("Now the " + target.FullName + " will be TOTALLY BAFFLED if it tries to");
                Console.WriteLine("detect your alignment or see if you're lying!  You sure showed him/her/it!");
            }
            return true;
        }

        public bool Cast_Ultravision(Spell spell)
        {
            Console.WriteLine("You can now see in normal darkness without the aid of torch light.");
            Console.WriteLine("Since you actually brought along torches, that hardly matters, though.");
            return true;
        }

        /// <summary>
        /// Prints a message that names monsters[0]. Nothing in the game state changes.
        /// </summary>
        public bool Cast_WhisperingWind(Spell spell)
        {
            Console.WriteLine("You wisper sweet nothings in the " + monsters[0].FullName + "'s ear.");
            return true;
        }

        /// <summary>
        /// Mirrors Cast_Darkness. A flipped copy named "continual light" or "continual darkness" is
        /// passed to Cast_ContinualLight.
        /// </summary>
        public bool Cast_ContinualDarkness(Spell spell)
        {
            Spell s = new Spell(spell.Reversed ? "continual light" : "continual darkness", spell.SpellClass, spell.SpellLevel, spell.CasterLevel, !spell.Reversed, spell.SegmentsToCast, spell.MaterialComponentCost, spell.MaterialComponentName, spell.CastableOutOfCombat, Cast_ContinualLight, spell.CastingClass);
            return Cast_ContinualLight(s);
        }

        /// <summary>
        /// Reads monsters[0]'s Align for the message only. The player's state does not change.
        /// </summary>
        public bool Cast_Delude(Spell spell)
        {
            Console.WriteLine("You copy the alignment aura of " + MonsterFullNameWithOrdinal(monsters[0], false) + ",");
            Console.WriteLine("And now appear to be " + monsters[0].Align + " to all but the keenest observer.");
            Console.WriteLine("Which doesn't at all mean they don't still want to kill you.");
            return true;
        }

        public bool Cast_DispelIllusion(Spell spell)
        {
            Console.WriteLine("Unfortunately, none of the monsters are using illusions against you.");
            Console.WriteLine("Much as you'd like to believe they were illusory, they're all real.");
            return true;
        }

        /// <summary>
        /// Each hostile is resolved on its own, and every one that fails its save flees. The loop
        /// walks a copy in case Flee changes monsters.
        /// </summary>
        public bool Cast_Fear(Spell spell)
        {
            foreach (Monster mon in new List<Monster>(monsters))
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (mon.Name == "gray ooze")
                    {
                        Console.WriteLine("Gray oozes aren't harmed by spells.");
                    }
                    else if (mon.Name == "rakshasa")
                    {
                        Console.WriteLine("Rakshasas aren't affected by spells below 8th level.");
                    }
                    else if (mon.Name == "night hag")
                    {
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    }
                    else if (mon.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.");
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " flees in fear!  Run away!  Run away!");
                        mon.Flee();
                    }
                }
            }
            return true;
        }

        public bool Cast_HallucinatoryTerrain(Spell spell)
        {
            Console.WriteLine("You make it look as though there's a deep pit of fire in the middle of the room.");
            Console.WriteLine(MonsterFullNameWithOrdinal(monsters[0], true) + " loses its balance, stumbles into it, and thus");
            Console.WriteLine("discovers that it's a fake.");
            return true;
        }

        public bool Cast_IllusionaryScript(Spell spell)
        {
            Console.WriteLine("You write out your grocery list in invisible ink.  Now, if a monster comes by");
            Console.WriteLine("and decides to read it, it'll be confused!  Pity most monsters can't read.");
            return true;
        }

        public bool Cast_NonDetection(Spell spell)
        {
            Console.WriteLine("You can no longer be detected by clairvoyance, clairaudience, ESP, or crystal");
            Console.WriteLine("balls.  Pity the monsters have, you know, actual eyes.");
            return true;
        }

        /// <summary>
        /// Uses a level budget of twice the caster level, spent in list order. At caster level 5
        /// the budget is 10. With levels 4, 7 and 3: the 4 fails its poison save and leaves 6; the
        /// 7 is over budget and is skipped without a roll; the 3 can still be taken.
        /// </summary>
        public bool Cast_Paralyzation(Spell spell)
        {
            int totalHD = spell.CasterLevel * 2;
            List<Monster> affected = new List<Monster>();
            foreach (Monster mon in monsters)
            {
                // Short-circuit order means the poison save is rolled only for monsters that pass
                // the type, name and budget checks. A monster that saves does not spend any of the
                // budget.
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.Category != MonsterCategory.Undead && mon.Name != "gray ooze" && mon.Name != "rakshasa" && mon.Level <= totalHD && !mon.SaveVsPoison(0))
                {
                    // The message prints as soon as a monster is selected, before the dispel check
                    // below. It therefore appears even if the paralysis is dispelled afterwards.
                    Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is paralyzed!");
                    affected.Add(mon);
                    totalHD -= mon.Level;
                }
            }
            if (affected.Count == 0)
            {
                Console.WriteLine("Well, poop.  None of the monsters here got paralyzed.");
            }
            else
            {
                foreach (Monster m in monsters)
                {
                    // Only unaffected hostiles can dispel. The first success cancels the paralysis
                    // for every affected monster at once.
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0 && !affected.Contains(m) && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels them all!");
                        return true;
                    }
                }
                foreach (Monster mon in affected)
                {
                    // Both counters are set to Int32.MaxValue, so the paralysis has no round limit
                    // of its own.
                    mon.roundsUnableToAct = Int32.MaxValue;
                    mon.roundsHelpless = Int32.MaxValue;
                }
            }
            return true;
        }

        public bool Cast_PhantomSteed(Spell spell)
        {
            Console.WriteLine("You conjure up a beautiful, black-headed, gray-maned, smoky-hoofed, milky-eyed");
            Console.WriteLine("stallion.  Or maybe it's a mare.  Regardless, you can't ride a horse indoors.");
            return true;
        }

        public bool Cast_PhantomWind(Spell spell)
        {
            Console.WriteLine("A wild wind whips willy-nilly wheree'er you point your finger.");
            Console.WriteLine("Pity there are no monsters that are hurt by wind.");
            return true;
        }

        public bool Cast_SpectralForce(Spell spell)
        {
            Console.WriteLine("You create the illusion of a giant cauldron of reeking boiling acid suddenly");
            Console.Write("appearing in midair and spilling its contents on ");
            if (monsters.Count == 1)
                Console.Write("the " + monsters[0].FullName);
            else
                Console.Write("all of the " + Plural(monsters[0].FullName));
            Console.WriteLine(".");
            foreach (Monster mon in new List<Monster>(monsters))
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0) // note, friendlies cannot be hurt by this either.
                {
                    if (mon.Intelligence >= 16 && mon.SaveVsMagic(0, DamageType.Normal)) // no MR test, only save vs magic.
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is no dummy, and successfully Disbelieves.");
                        continue;
                    }
                    int loss = 47;
                    if (!mon.TakeDamage(loss, DamageType.Acid, 5, null, 20, spell, null))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hostiles whose PlusForDeterminingWhatKindsOfCreaturesItCanHit is below 1 stop attacking
        /// unless attacked. No lasting effect is recorded.
        /// </summary>
        public bool Cast_Wraithform(Spell spell)
        {
            Console.WriteLine("You become insubstantial.  So long as you don't attack, only creatures that can");
            Console.WriteLine("affect targets requiring a +1 or better weapon to hit can hit you.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.PlusForDeterminingWhatKindsOfCreaturesItCanHit < 1)
                {
                    m.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        public bool Cast_DispelExhaustion(Spell spell)
        {
            Console.WriteLine("You take a pause that refreshes.");
            // Heals half the missing hit points, with integer division rounding down. With MaxHP
            // 30 and HP 13, that heals 17 / 2 = 8.
            HealDamage((MaxHP - HP) / 2);
            return true;
        }

        /// <summary>
        /// Same as Cast_Fear, except the save gets a -2 modifier where Fear passes 0.
        /// </summary>
        public bool Cast_Emotion(Spell spell)
        {
            Console.WriteLine("You project fear!  Aaaaaaaaah!");
            foreach (Monster mon in new List<Monster>(monsters))
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (mon.Name == "gray ooze")
                    {
                        Console.WriteLine("Gray oozes aren't harmed by spells.");
                    }
                    else if (mon.Name == "rakshasa")
                    {
                        Console.WriteLine("Rakshasas aren't affected by spells below 8th level.");
                    }
                    else if (mon.Name == "night hag")
                    {
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    }
                    else if (mon.SaveVsMagic(-2, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.");
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " flees in fear!  Run away!  Run away!");
                        mon.Flee();
                    }
                }
            }
            return true;
        }

        public bool Cast_ImprovedInvisibility(Spell spell)
        {
            Console.WriteLine("You improvedly wink out of sight.");
            // The first hostile to succeed at DispelMagic cancels the spell before any monster
            // changes.
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.aggroTarget == null)
                {
                    bool mindflayerdetected = false;
                    // Two separate effects. A monster whose DetectInvisible fails stops attacking
                    // unless attacked. Separately, the adjustment below is added whenever
                    // mindflayerdetected comes back false, even if the monster did detect the
                    // caster.
                    if (!mon.DetectInvisible(out mindflayerdetected))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, false) + " loses track of you.");
                        mon.cantAttackUnlessAttacked = true;
                    }
                    if (!mindflayerdetected)
                    {
                        if (mon.GetNamedAdjustment("inability to see you") == null)
                        {
                            // The adjustment lasts 4 + CasterLevel, so 10 at caster level 6. It is
                            // not added if one with the same name already exists.
                            mon.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, 4 + spell.CasterLevel, "inability to see you"));
                        }
                    }
                }
            }
            return true;
        }

        public bool Cast_MinorCreation(Spell spell)
        {
            Console.WriteLine("You create " + spell.CasterLevel + " cubic feet of rope, which will disappear in " + spell.CasterLevel + " hours.");
            Console.WriteLine("For all the good it'll do you in the mean time.");
            return true;
        }

        /// <summary>
        /// The opening message names the target before the immunity checks, so it prints even when
        /// the target turns out to be immune.
        /// </summary>
        public bool Cast_PhantasmalKiller(Spell spell)
        {
            Monster mon = ChooseTarget(false, null, false);
            Console.WriteLine("You summon up the deepest darkest fears from " + MonsterFullNameWithOrdinal(mon, false) + "'s mind");
            Console.WriteLine("and manifest them as a phantasmal killer!");
            if (mon.Name == "gray ooze")
            {
                Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
                return true;
            }
            else if (mon.Name == "rakshasa")
            {
                Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
                return true;
            }
            else if (DieRoll(DieType.d6x3) - (mon.Name == "dwarf" || mon.Name == "gnome" ? 1 : 0) <= mon.Intelligence)
            {
                Console.WriteLine("Unfortunately, the " + mon.FullName + " disbelieved it.");
                return true;
            }
            // The killer attacks once per caster level until it hits. The target needs a d20 roll
            // of 15 minus its AC or higher to be hit, so a lower AC makes it harder to hit.
            // Example: AC 5 is hit on a roll of 10 or more, AC -3 on 18 or more.
            for (int x = 0; x < spell.CasterLevel; x++)
            {
                if (DieRoll(DieType.d20) >= 15 - mon.AC)
                {
                    Console.WriteLine("It hits!  The " + mon.FullName + " dies of fright!");
                    // The break stops further attacks once the target has been vanquished.
                    mon.Vanquished();
                    break;
                }
                else
                    Console.WriteLine("It misses!");
            }
            return true;
        }
        #endregion
    }
}
