/*
 * Carries out the effects of individual magic-user spells during combat, one Cast_ method per
 * spell, each taking the Spell being cast and returning a Boolean. The methods read and change
 * state shared across MasterGame: the monsters list, lastingEffects, the castSpells and spells
 * lists, the random source rnd and DieRoll. A monster counts as hostile when its
 * playerCharacterFriendlyRoundsRemaining is zero or less, and most spells only touch those.
 * Summoned or won-over allies are marked friendly, passed to AddMonsterWhileInCombat and then
 * given a target with AssignNewAggroTarget. A Cast_ method returns false only when a damage call
 * it makes returns false; every other path returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        // Each subroutine with a name that starts with "Cast_" defines the actions of one spell.
        // That means changes to subroutines in this region are likely to be "balance" changes.
        #region Spells
        public Boolean Cast_DeathSpell(Spell spell)
        {
            Console.WriteLine("you attempt to make all the monsters DIE!!!!");
            // success is set once any monster is slain. It only decides whether the failure
            // message prints, because the method returns true either way.
            Boolean success = false;
            // The spell has a pool of 4d20 hit points, 4 to 80, and each slain monster draws it
            // down by its cost below.
            Int32 hitPts = 0;
            for (Int32 n = 0; n < 4; n++)
                hitPts += DieRoll(DieType.d20);
            // We need a copy of the monster list, because we might delete some monsters within the loop,
            // and foreach() is unhappy if we modify what it's trying to enumerate.
            foreach (Monster m in new List<Monster>(monsters))
            {
                // Only hostile monsters below level 9 are considered; friendly ones stay in the
                // list and are skipped.
                if ((m.playerCharacterFriendlyRoundsRemaining <= 0)
                && (m.Level < 9))
                {
                    // The book doesn't say, but presumably this should only work on hostile monsters.
                    // It also ought to fail unless the monsters have 8 or fewer hit dice.
                    Int32 mod;
                    // hdNoMod is the whole number of hit dice and mod the plus, so an 8+3 monster
                    // gives 8 and 3.
                    Int32 hdNoMod = Monster.HitDiceAndPlusForHitDieType(m.HDType, out mod);
                    // Admits anything up to 8+3 hit dice: 7+6 passes because hdNoMod is below 8,
                    // 8+3 passes, and 8+4 and 9 fail.
                    if ((hdNoMod <= 8) && ((hdNoMod < 8) || (mod <= 3)))
                    {
                        // also, don't let it affect lycanthropes, undead, or creatures from other planes.
                        if ((m.Name != "rakshasa")
                        && (m.Name != "gray ooze")
                        && (!m.Name.StartsWith("were"))
                        && (m.Category != MonsterCategory.Undead)
                        && (m.FromAnotherPlane != true))
                        {
                            // calculate the amount of hit points this monster represents.
                            // The table in the spell description looks like some weird
                            // algorithm designed to simulate the bell curve of the distribution of
                            // hit points ending up with a monster that the DM chose to use.
                            Int32 monsterHP;
                            // Cost tiers are checked from the top: 6+4 and up costs 10, 4+1
                            // through 6+3 costs 8, 2 through 4+0 costs 4, and below 2 costs 1. For
                            // example, 5+2 fails the first test and passes the second, so it costs
                            // 8.
                            if ((hdNoMod > 6) || (hdNoMod == 6 && mod >= 4))
                                monsterHP = 10;        // 6+4 or greater hit dice gets 10 hit points
                            else if ((hdNoMod > 4) || (hdNoMod == 4 && mod >= 1))
                                monsterHP = 8;         // 4+1 to 6+3 hit dice, 8 hit points
                            else if (hdNoMod >= 2)
                                monsterHP = 4;         // 2-4 hit dice, 4 hit points
                            else
                                monsterHP = 1;         // 0-1 hit dice, 1 hit point

                            // if the spell works on the target, apply it
                            if (monsterHP <= hitPts)
                            {
                                // A monster whose cost exceeds what is left is skipped, but the
                                // loop goes on, so cheaper monsters later in the list can still
                                // die. With a pool of 23 and monsters costing 10, 8 and 10 in that
                                // order, the first two die, 5 is left, and the third survives.
                                hitPts = (Int32)(hitPts - monsterHP);
                                success = true;
                                // also, add any XP value that the monster contributes.
                                m.Vanquished();
                            }
                        }
                    }
                }
            }
            // Printed whenever no monster was slain, including when the pool was too small for
            // every eligible monster.
            if (success == false)
            {
                Console.WriteLine("Unfortunately, all of the hostile monsters here have more than 8+3");
                Console.WriteLine("hit dice.  Or are immune to 6th level spells.  Or are lycanthropes.");
                Console.WriteLine("Or are undead.  Or are from another plane.");
            }
            return true;
        }

        public Boolean Cast_Disintegrate(Spell spell)
        {
            // The checks below run in order, so gray ooze and rakshasa are refused before any
            // saving throw is rolled.
            Monster mon = ChooseTarget(false, null, false);

            if (mon.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.");
            else if (mon.Name == "rakshasa")
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
            else if (mon.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("The " + mon.FullName + " made its saving throw.  Too bad.");
            else
            {
                // On a failed save the target goes through Vanquished, the same call the death
                // spell uses for slain monsters.
                Console.WriteLine(this.MonsterFullNameWithOrdinal(mon, true) + " collapses into a pile of dust.");
                mon.Vanquished();
            }

            return true;
        }

        public Boolean Cast_EnchantAnItem(Spell spell)
        {
            // Prints text only; no item or game state is changed.
            Console.WriteLine("Congratulations, you've successfully prepared a nonmagical item to become a");
            Console.WriteLine("a magical item.  Now all we need are some extra rules to get added to 1st");
            Console.WriteLine("Edition that actually specify what you need to finish creating it.");
            return true;
        }

        public Boolean Cast_Ensnarement(Spell spell)
        {
            String monsteratified;
            Monster mon;

            Console.WriteLine("You finish drawing the pentagram on the floor.");
            Console.Write("What kind of creature do you want to ensnare (type the name)? ");

            // The typed name is looked up in the monster catalog. A null result ends the spell
            // with a message, and nothing is summoned.
            monsteratified = Console.ReadLine();
            MonsterCatalogEntry mct = FindMonsterTypeByName(monsteratified);
            if (mct == null)
            {
                Console.Write("Unfortunately, " + Plural(monsteratified) + " don't exist in this multiverse.");
                return true;
            }

            Console.WriteLine("You open a gate and attempt to ensnare a " + mct.name + ".");
            // Subtracting and then re-adding mct.intelligence cancels out, so the bait fails
            // whenever the d6x3 roll is not above stats[1]. With a roll of 12, stats[1] of 14 and
            // intelligence 10, the sum 12 - 14 + 10 = 8 is not above 10, so the creature refuses.
            if ((DieRoll(DieType.d6x3) - stats[1] + mct.intelligence) <= mct.intelligence)
                Console.WriteLine("Unfortunately, it figures out what's going on and doesn't take the bait.");
            else
            {
                // Created only after the bait succeeds. Without the friendly mark set further
                // down, it joins the fight as a hostile monster.
                mon = new Monster(mct, true);
                Console.WriteLine("It worked!  A " + mon.FullName + " appears within your pentagram!");

                // This is the chance out of 100 that the creature breaks free: 20 plus its
                // intelligence and level, minus stats[1] and the caster level. Intelligence 12,
                // level 6, stats[1] 15 and caster level 11 give 12, so a d100 roll of 1 to 12
                // frees it. A result of zero or below means it never breaks free.
                Int32 percentile = ((20 + mon.Intelligence + mon.Level - stats[1]) - spell.CasterLevel);
                if (rnd.Next(1, 101) <= percentile)
                {
                    Console.WriteLine("... and immediately breaks free and attacks you.");
                    AddMonsterWhileInCombat(mon);
                    return true;
                }

                Console.WriteLine("You offer to let it free if it attacks your enemies in this room.");
                Console.WriteLine("\"Well, okay,\" it agrees, \"But don't think I won't remember this!\"");
                // Int32.MaxValue friendly rounds put it on the player's side. The mark is set
                // before it is added and targeted, the same order every friendly summon in this
                // file follows.
                mon.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
                AddMonsterWhileInCombat(mon);
                AssignNewAggroTarget(mon);
            }
            return true;
        }

        public Boolean Cast_ExtensionIII(Spell spell)
        {
            // Eligible effects are magic-user spells of level 3 or less not yet Doubled, or of
            // level 5 or less not yet extended at all. A level 4 or 5 spell already
            // Extended50Percent is left out, as is any effect whose initialDuration is
            // Int32.MaxValue, so the additions below never add that value.
            List<LastingEffect> choices = new List<LastingEffect>();
            foreach (LastingEffect le in lastingEffects)
            {
                if ((le.spell != null)
                && (le.spell.SpellClass == CharClass.MagicUser)
                && (((le.spell.SpellLevel <= 3) && (le.extended != LastingEffect.ExtensionType.Doubled))
                || ((le.spell.SpellLevel <= 5) && (le.extended == LastingEffect.ExtensionType.NotExtended)))
                && (le.initialDuration < Int32.MaxValue))
                {
                    choices.Add(le);
                }
            }
            if (choices.Count < 1)
                Console.WriteLine("Sorry, Charlie.  You don't have any spells in effect that can be extended.");
            else
            {
                LastingEffect chosen = null;
                // With a single candidate, the choice is made without prompting.
                if (choices.Count == 1)
                    chosen = choices[0];
                else
                {
                    Console.WriteLine("You may extend any of the following spells currently in effect:");
                    for (Int32 n = 0; n < choices.Count; n++)
                    {
                        // This preview must compute the same total as the extension applied
                        // further down. If one changes, the other must change too, or the listed
                        // figure will not match what the player gets.
                        Int32 afterwords = choices[n].roundsRemaining;

                        if (choices[n].spell.SpellLevel <= 3)
                        {
                            // A level 3 or lower spell already marked Extended50Percent receives
                            // the rounded-up half of its initial duration. For initialDuration 7
                            // that is 7 - 7 / 2 = 4.
                            if (choices[n].extended == LastingEffect.ExtensionType.Extended50Percent)
                                afterwords += choices[n].initialDuration - (choices[n].initialDuration / 2);
                            else
                                afterwords += choices[n].initialDuration;
                        }
                        else
                            afterwords += (choices[n].initialDuration / 2);

                        Console.WriteLine("[" + (n + 1) + "] " + choices[n].spell.Name + " (" + choices[n].roundsRemaining
                            + " rounds left, would be lengthened to " + afterwords + " rounds)");
                    }

                    // Loops until a number from 1 to choices.Count is entered; anything else
                    // prints a rebuke and asks again.
                    while (chosen == null)
                    {
                        Int32 input;
                        Console.Write("Your choice? ");
                        if (!Int32.TryParse(Console.ReadLine(), out input))
                            Console.Write("That's not right!  That's not even wrong!");
                        else if (input < 1 || input > choices.Count)
                            Console.Write("That's not a choice, peabrain!");
                        else
                            chosen = choices[input - 1];
                    }
                }

                // Remembered so the closing message can show the old and new remaining rounds side
                // by side.
                Int32 beforeTime = chosen.roundsRemaining;

                if (chosen.spell.SpellLevel <= 3)
                {
                    if (chosen.extended == LastingEffect.ExtensionType.Extended50Percent)
                        chosen.roundsRemaining += chosen.initialDuration - (chosen.initialDuration / 2);
                    else
                        chosen.roundsRemaining += chosen.initialDuration;
                    // Marking the effect Doubled takes it out of the candidate list for any later
                    // casting.
                    chosen.extended = LastingEffect.ExtensionType.Doubled;
                }
                else
                {
                    chosen.roundsRemaining += (chosen.initialDuration / 2);
                    // Marking Extended50Percent means a level 4 or 5 spell cannot be picked again,
                    // since those need NotExtended.
                    chosen.extended = LastingEffect.ExtensionType.Extended50Percent;
                }

                Console.WriteLine(chosen.spell.Name + " will now last for " + chosen.roundsRemaining
                    + " more rounds (instead of " + beforeTime + ").");
            }
            return true;
        }

        public Boolean Cast_Eyebite(Spell spell)
        {
            // Gray ooze and rakshasa are rejected before the effect menu appears, so the player is
            // never asked to choose for them.
            Monster mon = ChooseTarget(false, null, false);

            if (mon.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.");
                return true;
            }
            else if (mon.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                return true;
            }

            Console.WriteLine("You may inflict any of these four effects:");
            Console.WriteLine("[1] charm");
            Console.WriteLine("[2] fear");
            Console.WriteLine("[3] sicken");
            Console.WriteLine("[4] sleep");
            Int32 choice = 0;
            // choice starts at 0, and TryParse leaves it 0 on bad input, so the loop repeats until
            // a value from 1 to 4 is entered.
            while (choice < 1 || choice > 4)
            {
                Console.Write("Your choice? ");
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (choice < 1 || choice > 4)
                    Console.WriteLine("Does that look like one of the choices, " + this.name + " the chipmunkhead?");
            }

            switch (choice)
            {
                case 1:     // Charm person
                    // Immunities are tested before the save, so an immune target never rolls. The
                    // elf test draws 1 to 10 and resists on 2 to 10, nine times in ten. On a 1,
                    // the elf still gets its saving throw, modified by its dolorPenalty.
                    if (mon.Category == MonsterCategory.Undead)
                        Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
                    else if (mon.Name == "doppleganger")
                        Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
                    else if (mon.Name == "banshee")
                        Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
                    else if (mon.Name == "night hag")
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    else if (mon.Name == "mezzodaemon")
                        Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
                    else if ((mon.Name == "elf")
                    && ((rnd.Next(1, 11) > 1)))
                        Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                    else if (mon.SaveVsMagic(mon.dolorPenalty, DamageType.Normal))
                        Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
                    else
                    {
                        Console.WriteLine("You have successfully charmed a " + mon.FullName + "!");
                        Monster selectedVictim = null;
                        // Looks for any other hostile monster. Only whether one exists matters,
                        // because the charmed monster is made friendly rather than aimed at this
                        // particular victim.
                        foreach (Monster victim in monsters)
                        {
                            if (victim != mon && victim.playerCharacterFriendlyRoundsRemaining <= 0)
                            {
                                selectedVictim = victim;
                                break;
                            }
                        }

                        if (selectedVictim == null)
                        {
                            Console.WriteLine("It stares at you, picks its nose, suddenly realizes how incredibly");
                            Console.WriteLine("hungry it is for having waited YEARS in this dungeon just to trounce");
                            Console.WriteLine("on a passing adventurer, and leaves.");
                            // With no hostile companion left, the charmed monster flees instead of
                            // joining the party.
                            mon.Flee();
                        }
                        else
                        {
                            Console.WriteLine("You immediately command him/her to attack his/her comrade.");
                            // any of its hostile comrades may dispel the charm.
                            foreach (Monster ally in monsters)
                            {
                                if (ally != mon
                                && ally.playerCharacterFriendlyRoundsRemaining <= 0)
                                {
                                    if (ally.DispelMagic(spell.CasterLevel))
                                    {
                                        Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(ally, false) + " dispels the charm!");
                                        return true;
                                    }
                                }
                            }
                            // Reached only when no companion dispelled the charm.
                            mon.MakeFriendly(Int32.MaxValue);
                        }
                    }
                    break;
                case 2:     // fear
                    if (mon.Name == "gray ooze")
                        Console.WriteLine("Gray oozes aren't harmed by spells.");
                    else if (mon.Name == "rakshasa")
                        Console.WriteLine("Rakshasas aren't affected by spells below 8th level.");
                    else if (mon.Name == "night hag")
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    else if (mon.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.");
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " flees in fear!  Run away!  Run away!");
                        mon.Flee();
                    }
                    break;
                case 3:     // sicken
                    // Sicken passes 0 to the saving throw for Person targets and 4 for anything
                    // else. On a failed save it only prints text and changes no state.
                    if (mon.SaveVsMagic(mon.Category == MonsterCategory.Person ? 0 : 4, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.");
                    else
                    {
                        Console.WriteLine("It doubles over with nausea!  Then keeps attacking anyway.");
                    }
                    break;
                case 4:     // sleep
                    // These are the same immunities as charm, checked in a different order. The
                    // save modifier is -2 for monsters of level 5 or less whose HDType is not
                    // d8x5, and 0 otherwise.
                    if (mon.Name == "doppleganger")
                        Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
                    else if (mon.Name == "banshee")
                        Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
                    else if (mon.Name == "night hag")
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                    else if (mon.Category == MonsterCategory.Undead)
                        Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
                    else if ((mon.Name == "elf")
                    && ((rnd.Next(1, 11) > 1)))
                        Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                    else if (mon.SaveVsMagic((mon.Level <= 5 && mon.HDType != HitDieType.d8x5 ? -2 : 0), DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.");
                    else
                    {
                        Console.WriteLine("\u000E Lullaby ... and goodnight ... \u000E");
                        if (!ActiveClassesInclude(CharClass.Bard))
                            Console.WriteLine("(You sure you wouldn't rather be running a bard?)");
                        Program.PlayAudioFile("Brahms.mid", true);
                        Console.WriteLine("Now that " + MonsterFullNameWithOrdinal(mon, false) + " is asleep, you can kill it with impunity.");
                        // Both counters are set to Int32.MaxValue rather than to a count of
                        // rounds.
                        mon.roundsUnableToAct = Int32.MaxValue;
                        mon.roundsHelpless = Int32.MaxValue;
                    }
                    break;
            }
            return true;
        }

        public Boolean Cast_Geas(Spell spell)
        {
            Monster mon = ChooseTarget(false, null, false);

            // Targets with Intelligence of 0 or less are refused. Otherwise only text is printed,
            // and the monster's state is unchanged.
            if (mon.Intelligence <= 0)
                Console.WriteLine("A geas only works on creatures that actually have a mind.");
            else
            {
                Console.WriteLine("You compel the " + mon.FullName + " to do some hienous task.");
                Console.WriteLine("It will grow sick and die in 1-4 weeks if it doesn't.");
                Console.WriteLine("For the moment, though, it's still trying to kill you.");
            }

            return true;
        }

        public Boolean Cast_Glassee(Spell spell)
        {
            Console.WriteLine("You make the wall of this room as clear as glass.");
            Console.Write("Beyond the wall, you see ... ");
            // Only roomCode decides the outcome: a secret-door room reveals a secret room, and any
            // other room shows dirt.
            if (roomCode == RoomContents.SecretDoor)
                Console.WriteLine("a secret room!");
            else
                Console.WriteLine("dirt!");
            return true;
        }

        public Boolean Cast_GuardsAndWards(Spell spell)
        {
            Console.WriteLine("You make the room look like a haunted house.");
            Console.WriteLine("This doesn't actually cause it to be haunted.  Unfortunately.");

            return true;
        }

        public Boolean Cast_InvisibleStalker(Spell spell)
        {
            Console.WriteLine("You summon an invisible stalker and order it to attack!");
            // The stalker is built from its catalog entry, looked up by name. It is then marked
            // friendly for Int32.MaxValue rounds, added to the fight and given a target.
            Monster mon = new Monster(FindMonsterTypeByName("stalker"), false);
            mon.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
            AddMonsterWhileInCombat(mon);
            AssignNewAggroTarget(mon);

            return true;
        }

        public Boolean Cast_LegendLore(Spell spell)
        {
            Console.WriteLine("You learn the legends of this dungeon.");

            Console.WriteLine("\"It goes on forever,\" one legend says.");
            Console.WriteLine("\"No it doesn't,\" says another.");
            Console.WriteLine("\"It's full of monsters,\" says a third.");
            Console.WriteLine("\"And treasure!  Don't forget the treasure,\" says a fourth.");
            Console.WriteLine("\"Quit interrupting me,\" says a fifth.");
            Console.WriteLine("\"Does this bug you?  I'm not touching you,\" says a sixth.");

            return true;
        }

        public Boolean Cast_MonsterSummoningIV(Spell spell)
        {
            String monsteratified;
            // d100 table over the summonable creatures. The bands are 7, 8, 10, 10, 7, 8, 8, 9, 9,
            // 10, 7 and 7 wide, adding to 100. A roll of 40, for example, falls past 35 and within
            // 42, giving a hell hound.
            int percentile = rnd.Next(1, 101);
            if (percentile <= 7)
                monsteratified = "carnivorous ape";
            else if (percentile <= 15)
                monsteratified = "gargoyle";
            else if (percentile <= 25)
                monsteratified = "ghast";
            else if (percentile <= 35)
                monsteratified = "gray ooze";
            else if (percentile <= 42)
                monsteratified = "hell hound";
            else if (percentile <= 50)
                monsteratified = "5 headed hydra";
            else if (percentile <= 58)
                monsteratified = "werewolf";
            else if (percentile <= 67)
                monsteratified = "owlbear";
            else if (percentile <= 76)
                monsteratified = "shadow";
            else if (percentile <= 86)
                monsteratified = "giant constrictor snake";
            else if (percentile <= 93)
                monsteratified = "ice toad";
            else
                monsteratified = "poisonous toad";

            // Summons 1 to 3 creatures of the single chosen kind. The message uses Plural only
            // when more than one appears.
            Int32 howMany = DieRoll(DieType.d3);
            if (howMany == 1)
                Console.WriteLine("You summon a " + monsteratified + "!");
            else
                Console.WriteLine("You summon " + howMany + " " + Plural(monsteratified) + "!");

            // The catalog lookup is done once, and every creature is built from the same entry.
            MonsterCatalogEntry mct = FindMonsterTypeByName(monsteratified);
            for (Int32 n = 0; n < howMany; n++)
            {
                Monster mon = new Monster(mct, true);
                // Unlike the permanent allies elsewhere in this file, these stay friendly for
                // caster level plus 5 rounds, so a 12th-level caster gets 17 rounds.
                mon.playerCharacterFriendlyRoundsRemaining = (spell.CasterLevel) + 5;
                AddMonsterWhileInCombat(mon);
                AssignNewAggroTarget(mon);
            }

            return true;
        }

        public Boolean Cast_MordenkainensLucubriation(Spell spell)
        {
            List<Spell> castable = new List<Spell>();
            // Candidates are magic-user spells of level 5 or lower already in castSpells,
            // excluding this very Spell object.
            foreach (Spell cyne in castSpells)
            {
                if (cyne.SpellClass == CharClass.MagicUser && cyne.SpellLevel <= 5 && cyne != spell)
                    castable.Add(cyne);
            }
            if (castable.Count < 1)
                Console.WriteLine("You haven't cast any 1st-5th level magic-user spells today!");
            else
            {
                Console.WriteLine("Which of your previously-cast spells spell would you like to recall?");
                for (Int32 n = 0; n < castable.Count; n++)
                    Console.WriteLine("[" + (n + 1) + "] " + castable[n].Name);

                Int32 input = 0;
                // A do-while shows the prompt at least once. input doubles as the loop test, so
                // any value outside 1 to castable.Count repeats the prompt.
                do
                {
                    Console.Write("Your choice? ");
                    if (!Int32.TryParse(Console.ReadLine(), out input))
                        Console.WriteLine("That's not right!  That's not even wrong!");
                    else if (input < 1 || input > castable.Count)
                        Console.WriteLine("Does that look like one of the choices, " + this.name + " the badgerhead?");
                }
                while (input < 1 || input > castable.Count);

                Spell choice = castable[input - 1];
                Console.WriteLine("Congratulations, you may now cast " + choice.Name + " again!");
                Program.PlayAudioFile("LevelGain.mid", true);

                // Moving the spell from castSpells back to spells makes it castable again.
                // Resetting castingSegmentsRemaining to SegmentsToCast makes the next casting
                // start from its full casting time.
                castSpells.Remove(choice);
                spells.Add(choice);
                choice.castingSegmentsRemaining = choice.SegmentsToCast;
            }

            return true;
        }

        public Boolean Cast_MoveEarth(Spell spell)
        {
            Console.WriteLine("Did the earth move for you, too?");
            return true;
        }

        public Boolean Cast_OtilukesFreezingSphere(Spell spell)
        {
            Console.WriteLine("You create a sling-stone-sized globe and hurl it at your enemies.");
            Console.WriteLine("It shatters and inundates them all with cold!");
            // One 4d6 roll, 4 to 24, is shared by all targets, and each hostile monster saves
            // separately.
            Int32 damage = (DieRoll(DieType.d6x4));
            // We need a copy of the monster list, because we might delete some monsters within the loop,
            // and foreach() is unhappy if we modify what it's trying to enumerate.
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    Int32 dealt = damage;
                    // A successful save halves the damage with integer division, so 15 becomes 7.
                    if (m.SaveVsMagic(0, DamageType.Cold))
                        dealt /= 2;
                    // A false from TakeDamage is returned at once, and monsters later in the
                    // copied list are not hit.
                    if (!m.TakeDamage(dealt, DamageType.Cold, 4, null, 10, spell, null))
                        return false;
                }
            }

            return true;
        }

        private String ReincarnationNewSpecies()
        {
            // d100 table. The bands are 5, 6, 7, 5, 5, 5, 7, 7, 7, 5, 14, 6, 9, 6, 3 and 3 wide,
            // adding to 100. Human is the likeliest result at 14 in 100, and ogre mage and troll
            // the least likely at 3 each.
            Int32 percentile = rnd.Next(1, 101);
            if (percentile <= 5)
                return "bugbear";
            else if (percentile <= 11)
                return "dwarf";
            else if (percentile <= 18)
                return "elf";
            else if (percentile <= 23)
                return "gnoll";
            else if (percentile <= 28)
                return "gnome";
            else if (percentile <= 33)
                return "goblin";
            else if (percentile <= 40)
                return "half-elf";
            else if (percentile <= 47)
                return "halfling";
            else if (percentile <= 54)
                return "half-orc";
            else if (percentile <= 59)
                return "hobgoblin";
            else if (percentile <= 73)
                return "human";
            else if (percentile <= 79)
                return "kobold";
            else if (percentile <= 88)
                return "orc";
            else if (percentile <= 94)
                return "ogre";
            else if (percentile <= 97)
                return "ogre mage";
            else
                return "troll";
        }

        public Boolean Cast_Reincarnation(Spell spell)
        {
            Console.WriteLine("You touch one of the many, many corpses littering the floor of this dungeon.");
            // The species is only named in the message; no monster is created.
            Console.WriteLine("It'll come back to life as a " + ReincarnationNewSpecies() + " in 10-60 rounds,");
            Console.WriteLine("but you won't be anywhere nearby when it does.  Maybe you're lucky.");
            return true;
        }

        public Boolean Cast_Repulsion(Spell spell)
        {
            Console.WriteLine("You repulse your foes to the other side of the room!");
            Console.WriteLine("So long as you don't attack them, they can't reach you.");
            foreach (Monster mon in monsters)
            {
                // Only hostile monsters with no aggroTarget that are not latchedOntoTarget are
                // repelled. A monster already engaged keeps attacking.
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0
                && mon.aggroTarget == null
                && !mon.latchedOntoTarget)
                {
                    // The rakshasa notice prints once for each qualifying rakshasa, and that
                    // monster's cantAttackUnlessAttacked is left as it was.
                    if (mon.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        mon.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        public Boolean Cast_Spiritwrack(Spell spell)
        {
            Monster mon = ChooseTarget(false, null, false);

            // Only FromLowerPlane monsters are affected; any other target ends the spell with a
            // message.
            if (!mon.FromLowerPlane)
            {
                Console.WriteLine("You suddenly remember that a Spiritwrack scroll only works on creatures from");
                Console.WriteLine("the lower planes.  You know, demons and devils.");
                return true;
            }

            Console.WriteLine("You pronounce the name of " + MonsterFullNameWithOrdinal(mon, false) + " and it becomes rooted to the spot!");
            // roundsUnableToAct is overwritten with 4, even if it was already higher.
            mon.roundsUnableToAct = 4;
            // A LastingEffect built with the value 3 is added to the shared lastingEffects list
            // with this monster as its target.
            LastingEffect le = new LastingEffect(spell.Name, spell, 3);
            le.target = mon;
            this.lastingEffects.Add(le);

            return true;
        }

        public Boolean Cast_StoneToFlesh(Spell spell)
        {
            Monster mon = ChooseTarget(false, null, false);

            // Reversed means flesh to stone. Elementals are refused by the suffix of their Name,
            // and every other target gets a petrification save.
            if (spell.Reversed)
            {
                if (mon.Name.EndsWith(" elemental"))
                    Console.WriteLine("A " + mon.Name + " isn't made of flesh.  Duh.");
                else if (mon.SaveVsPetrification())
                    Console.WriteLine("Too bad, the " + mon.FullName + " made its saving throw.");
                else
                {
                    Console.WriteLine("The " + mon.FullName + " turns to stone!");
                    Console.WriteLine("(Unfortunately, so do its posessions, so you can't pick its pockets.)");
                    // The petrified monster goes through Disappear, and the player earns its
                    // TotalXPValue through EarnXP here.
                    mon.Disappear();
                    this.EarnXP(mon.TotalXPValue);
                }

            }
            else
            {
                if (mon.Name == "stone golem")
                {
                    // switcheroo
                    Console.WriteLine("You turn the stone golem into a flesh golem!");
                    // Every monster aiming at the old golem is pointed at the new one first. The
                    // new golem is then added and the old one removed, so no aggroTarget is left
                    // referring to it. The Remove comes after the foreach, because changing
                    // monsters while it is being enumerated would throw.
                    Monster newGolem = new Monster(FindMonsterTypeByName("flesh golem"), false);
                    foreach (Monster monitored in monsters)
                    {
                        if (monitored.aggroTarget == mon)
                            monitored.aggroTarget = newGolem;
                    }
                    AddMonsterWhileInCombat(newGolem);
                    monsters.Remove(mon);
                }
                else if (mon.Name == "xorn")
                {
                    Console.WriteLine("The xorn's armor class is temporarily much, much weaker.");
                    // The third argument is 8 - CurrentAC, the gap from the xorn's current AC to
                    // 8. For CurrentAC -2, that is 10.
                    mon.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(0, 0, 8 - mon.CurrentAC, 1.0, 2, "stone to flesh"));
                }
                else
                    Console.WriteLine("Unfortunately, a " + mon.Name + " isn't made of stone.");
            }

            return true;
        }

        public Boolean Cast_TensersTransformation(Spell spell)
        {
            Console.WriteLine("you turn into a berserking buzzsaw of fury!   RAWWWWR!");
            Program.PlayAudioFile("61.mid", false);
            // prior to being magically added, all of my hit points are natural.  (At least I think so.)
            Int32 original_hp = this.HP - this.MagicallyAddedHitPoints;
            PutInLastingSpellsOnce(spell, spell.CasterLevel, null, original_hp);
            return true;
        }

        public Boolean Cast_Banishment(Spell spell)
        {
            // a banishment spell can send back up to caster level * 2 levels' worth of monsters.
            Int32 budget = spell.CasterLevel * 2;
            Boolean success = false;
            foreach (Monster mon in new List<Monster>(monsters))
            {
                // A hostile monster from another plane qualifies only if its Level fits within
                // what is left of the budget.
                if ((mon.playerCharacterFriendlyRoundsRemaining <= 0)
                && (mon.FromAnotherPlane)
                && mon.Level <= budget)
                {
                    // The level is charged before the save, so a monster that resists still uses
                    // up budget. A 14th-level caster has 28: levels 10 and 12 leave 6, and a level
                    // 9 monster after them is skipped.
                    budget -= mon.Level;

                    if (mon.SaveVsMagic(0, DamageType.Normal))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw!");
                        Console.WriteLine("You're hit by a backlash of energy!");
                        // A monster's successful save hits the caster for 2d6. A false from
                        // PlayerTakeDamage ends the spell at once.
                        if (!PlayerTakeDamage(DieRoll(DieType.d6x2), 2, DamageType.Normal, false))
                            return false;
                    }
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " returns from whence it came!");
                        mon.Disappear();
                        success = true;
                    }
                    // Once the budget reaches 0, no later monster could qualify, so the loop
                    // stops.
                    if (budget <= 0)
                        break;
                }
            }
            if (success == false)
                Console.WriteLine("Sadly, you couldn't banish anyone here.");

            return true;
        }

        public Boolean Cast_BigbysGraspingHand(Spell spell)
        {
            Console.Write("Grasp one creature of 1000 lbs or less");
            // A yes answer grasps one target; a no answer brings the pushing hand instead.
            if (Program.YesNo())
            {
                Monster mon = ChooseTarget(false, null, false);
                Console.Write("A giant hand grabs onto " + MonsterFullNameWithOrdinal(mon, false) + "!");

                // The rakshasa and size checks come after the grab message is printed. Only
                // monsters that are not Large can be held.
                if (mon.Name == "rakshasa")
                    Console.WriteLine("But spells below 8th level don't affect rakshasas, so it shrugs it off.");
                else if (mon.Size == MonsterSize.Large)
                    Console.Write("Unfortunately, a " + mon.Name + " is too big to hold, and it breaks the grip.");
                else
                {
                    // Any other hostile monster may dispel the hand. The first success ends the
                    // spell before the hold is applied.
                    foreach (Monster defender in monsters)
                    {
                        if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                        && (defender != mon)
                        && (defender.DispelMagic(spell.CasterLevel)))
                        {
                            Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                            return true;
                        }
                    }
                    Console.Write("It's now held motionless for as long as the spell lasts.");
                    // roundsUnableToAct is only raised to the caster level, never lowered, so a
                    // longer existing hold is kept.
                    if (mon.roundsUnableToAct < spell.CasterLevel)
                        mon.roundsUnableToAct = Convert.ToInt32(spell.CasterLevel);
                }
            }
            else
            {
                Console.WriteLine("A giant hand appears and pushes your enemies away.");

                // any hostile monster may dispel the hand.
                foreach (Monster defender in monsters)
                {
                    // Here every hostile monster may try to dispel the hand before anyone is
                    // pushed back.
                    if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                    && (defender.DispelMagic(spell.CasterLevel)))
                    {
                        Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                        return true;
                    }
                }

                Console.WriteLine("So long as you don't attack any of the monsters here, they can't get to you.");
                foreach (Monster mon in monsters)
                {
                    // Monsters with an aggroTarget are not pushed away. Unlike Repulsion,
                    // latchedOntoTarget is not tested.
                    if (mon.playerCharacterFriendlyRoundsRemaining <= 0
                    && mon.aggroTarget == null)
                    {
                        if (mon.Name == "rakshasa")
                            Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                        else
                            mon.cantAttackUnlessAttacked = true;
                    }
                }


            }
            return true;
        }

        public Boolean Cast_Cacodemon(Spell spell)
        {
            Console.WriteLine("You summon Balor and order him to attack!");
            Monster mon = new Monster(FindMonsterTypeByName("balor"), true);
            // hp are fully rolled on the summon at my discretion.
            if (mon.HitPoints < mon.MaxRollableHP)
                mon.HitPoints = mon.MaxRollableHP;
            mon.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
            AddMonsterWhileInCombat(mon);
            AssignNewAggroTarget(mon);

            return true;
        }

        public Boolean Cast_CharmPlants(Spell spell)
        {
            List<Monster> succumbed = new List<Monster>();
            foreach (Monster mon in monsters)
            {
                // Hostile plants with Intelligence 0 are charmed without a save; other hostile
                // plants save with a modifier of -4.
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0
                && mon.Category == MonsterCategory.Plant)
                {
                    if ((mon.Intelligence == 0)
                    || (!mon.SaveVsMagic(-4, DamageType.Normal)))
                        succumbed.Add(mon);
                }
            }
            // Succumbed plants are collected first, so the count can be printed before any of them
            // is made friendly.
            if (succumbed.Count == 0)
                Console.WriteLine("There aren't any plants here that you were able to charm.");
            else
            {
                Console.WriteLine(succumbed.Count + " plants now fight by your side!");
                foreach (Monster mon in succumbed)
                    mon.MakeFriendly(Int32.MaxValue);
            }

            return true;
        }

        public Boolean Cast_DelayedBlastFireball(Spell spell)
        {
            Console.WriteLine("You elect to set the delay to 1/10 of a round, because, hey,");
            Console.WriteLine("fire now is better than fire later.");
            Console.WriteLine("Delayed blast >>>>KABLAMMMMM!!<<<<");
            Int32 damage = 0;
            // One d6+1 per caster level: a 10th-level caster rolls 10d6+10, between 20 and 70, and
            // every hostile monster shares that roll.
            for (Int32 n = 0; n < spell.CasterLevel; n++)
                damage += (DieRoll(DieType.d6) + 1);
            // We need a copy of the monster list, because we might delete some monsters within the loop,
            // and foreach() is unhappy if we modify what it's trying to enumerate.
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    Int32 dealt = damage;
                    // A successful save halves the damage with integer division. A false from
                    // TakeDamage ends the spell before the remaining monsters are hit.
                    if (m.SaveVsMagic(0, DamageType.Heat))
                        dealt /= 2;
                    if (!m.TakeDamage(dealt, DamageType.Heat, spell.CasterLevel, null, 10, spell, null))
                        return false;
                }
            }
            return true;
        }

        public Boolean Cast_DrawmijsInstantSummons(Spell spell)
        {
            Console.WriteLine("you summon your TV remote into your hand.");
            Console.WriteLine("(You're always losing that thing in the couch cushions.)");
            return true;
        }

        public Boolean Cast_DuoDimension(Spell spell)
        {
            Console.WriteLine("you make yourself thinner than a piece of paper.");
            Console.WriteLine("You then turn sideways to become invisible.");
            Console.WriteLine("Unfortunately, the monsters take a baby step to one side and can see you again.");
            return true;
        }

        public Boolean Cast_Forcecage(Spell spell)
        {
            Console.WriteLine("you conjure up a cage of force between yourself and your enemies.");
            foreach (Monster defender in monsters)
            {
                // Any hostile monster may dispel the cage. The first success ends the spell before
                // any monster is held back.
                if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                && (defender.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                    return true;
                }
            }
            Console.WriteLine("So long as you don't attack them, they can't reach you.");
            foreach (Monster mon in monsters)
            {
                // Unlike Repulsion and the pushing hand, every hostile monster is held back,
                // whatever its aggroTarget.
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (mon.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        mon.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }
        #endregion
    }
}
