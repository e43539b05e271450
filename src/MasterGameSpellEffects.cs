/*
 * Spell effects, written as methods on the game class. Each Cast_ method takes a Spell, reads
 * fields such as CasterLevel, SpellClass and Reversed from it, prints narration to the console and
 * changes shared game state: the monsters list, lastingEffects, monster counters and flags,
 * roomCode, and the round and room-change fields. Most spells act only on monsters whose
 * playerCharacterFriendlyRoundsRemaining is zero or less (called hostile below), and several let
 * each hostile monster try DispelMagic at the caster's level before the effect lands. A false
 * return follows text about the caster's own downfall, and it also passes on a false result from a
 * damage or closet call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    // AD&D magic-user spell implementations are centralized here for ease of browsing.
    public partial class MasterGame
    {
        /// <summary>
        /// Every hostile monster is sorted by hit dice. Up to 4+0 is vanquished outright, 4+1
        /// through 5+1 saves vs poison at -4, 5+2 through 6+0 saves at 0, and anything higher is
        /// untouched. Gray ooze and rakshasa are skipped before the hit dice are read. The method
        /// always returns true.
        /// </summary>
        public bool Cast_Cloudkill(Spell spell)
        {
            Console.WriteLine("A yellowish-green cloud of deadly vapors rolls across the room!");
            // Iterates a copy of monsters, so the enumeration is not disturbed if Vanquished or
            // another call changes the live list.
            foreach (Monster monst in new List<Monster>(monsters))
            {
                // Monsters with friendly rounds left are passed over entirely, not even the
                // immunity messages are printed for them.
                if (monst.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monst.Name == "gray ooze")
                    {
                        Console.WriteLine("Spells do not harm gray ooze.");
                        continue;
                    }
                    else if (monst.Name == "rakshasa")
                    {
                        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                        continue;
                    }

                    int plusFactor;
                    int HD = Monster.HitDiceAndPlusForHitDieType(monst.HDType, out plusFactor);

                    // Worked cases: a 4+3 monster fails this test because its plus of 3 is above
                    // 0, so it lands in the save-at-minus-4 branch. A 5+2 monster fails the next
                    // test because its plus of 2 is above 1, so it saves at 0. A 7+0 monster
                    // reaches the final message.
                    if (HD < 4 || (4 == HD && plusFactor <= 0))
                        monst.Vanquished();
                    else if (HD < 5 || (5 == HD && plusFactor <= 1))
                    {
                        if (monst.SaveVsPoison(-4))
                            Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " made its saving throw, the lucky so-and-so.");
                        else
                            monst.Vanquished();
                    }
                    else if (HD < 6 || (6 == HD && plusFactor <= 0))
                    {
                        if (monst.SaveVsPoison(0))
                            Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " made its saving throw.");
                        else
                            monst.Vanquished();
                    }
                    else
                        Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " has too many hit dice to be affected.");
                }
            }
            return true;
        }

        /// <summary>
        /// Always creates one monster from the catalog entry named "16 HD fire elemental" and puts
        /// it into the current fight. No aggro target is assigned here, unlike the monster
        /// summoning spell below.
        /// </summary>
        public bool Cast_ConjureElemental(Spell spell)
        {
            Monster newProblem = new Monster(FindMonsterTypeByName("16 HD fire elemental"), true);
            Console.WriteLine("You conjure up a " + newProblem.Name + "!");
            Console.WriteLine("Unfortunately, controlling it requires your unbroken concentration, and there's");
            Console.WriteLine("no way you can keep that up in such a chaotic combat environment.  So, the");
            Console.WriteLine("elemental sets his sights you and lunges toward you!");
            AddMonsterWhileInCombat(newProblem);
            return true;
        }

        /// <summary>
        /// Rolls one damage total and applies it to every hostile monster. Each monster makes its
        /// own cold save against that same total.
        /// </summary>
        public bool Cast_ConeOfCold(Spell spell)
        {
            Console.WriteLine(">>>>BRRRRRRRRR!!<<<<");
            int totalDamage = 0;
            // The total is CasterLevel dice of type d4_1 added together, so a level 10 caster sums
            // ten rolls, and a level of 0 would give 0 damage.
            for (int i = 0; i < spell.CasterLevel; i++)
                totalDamage += DieRoll(DieType.d4_1);
            foreach (Monster monst in new List<Monster>(monsters))
            {
                if (monst.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    int thisDamage = totalDamage;
                    // On a save, the Illusionist version deals exactly CasterLevel points. Any
                    // other class halves the total with integer division, so 23 becomes 11.
                    if (monst.SaveVsMagic(0, DamageType.Cold))
                    {
                        if (spell.SpellClass == CharClass.Illusionist)
                            thisDamage = spell.CasterLevel;
                        else
                            thisDamage /= 2;
                    }
                    // A false result from TakeDamage is returned at once, so monsters later in the
                    // list take no damage from this cast.
                    if (!monst.TakeDamage(thisDamage, DamageType.Cold, spell.CasterLevel, null, 10, spell))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only prints text. None of the branches changes game state, and the method returns true
        /// in all of them, including after the insanity message.
        /// </summary>
        public bool Cast_ContactOtherPlane(Spell spell)
        {
            Console.WriteLine("Your mind travels to the astral plane in hopes of chatting with somebody there.");
            Console.WriteLine("You find a friendly astral boy, or maybe it's a thought eater, and ask it for");
            Console.WriteLine("the airspeed velocity of an unladen swallow.");
            // The first branch needs player Int below 15 and a d100 roll of 1-5, a 5% chance for
            // such casters. Each later branch draws a fresh d100: above 60 gives the "does not
            // know" answer, then above 65 on yet another roll gives the lie, and anything else
            // gives the cited answer.
            if (stats[(int)Abilities.Int] < 15 && rnd.Next(1, 101) <= 5)
            {
                Console.WriteLine("\"What,\" retorts the astral creature, \"African or Eurpoean swallow?\"");
                Console.WriteLine("Gee, you don't know that.  AAAAAAAAAAAAH!");
                Console.WriteLine("Oh no!  You have gone insane!");
            }
            else if (rnd.Next(1, 101) > 60)
            {
                Console.WriteLine("The astral creature, sadly, does not know.  Regardless of the swallow's");
                Console.WriteLine("continent of origin.");
            }
            else if (rnd.Next(1, 101) > 65)
            {
                Console.WriteLine("The astral creature replies, \"How fast does a swallow fly?");
                Console.WriteLine("How does 930 miles an hour sound?\" (It sounds like a lie.)");
            }
            else
            {
                Console.WriteLine("The astral creature replies, \"The barn swallow is not a particularly fast");
                Console.WriteLine("flier, with a speed estimated at about 11 m/s, up to 20 m/s.  [Source:");
                Console.WriteLine("Park, Kirsty; Rosén, Mikael; Hedenström, Anders (1 August 2001). 'Kinematics");
                Console.WriteLine("of the barn swallow (Hirundo rustica) over a wide range of speeds in a wind");
                Console.WriteLine("tunnel'. The Journal of Experimental Biology 204 (15): 2741–2750.]");
            }
            return true;
        }

        /// <summary>
        /// The reversed form may bring a fire elemental into the fight. The normal form tries to
        /// send one chosen extraplanar target away.
        /// </summary>
        public bool Cast_Dismissal(Spell spell)
        {
            if (spell.Reversed)
            {
                // rnd.Next(1, 21) yields 1..20, and the threshold drops by one for each caster
                // level above 12. At level 12 a roll of 11 or more succeeds (50%), at level 15 a
                // roll of 8 or more (65%), and from level 22 up the threshold is 0 or less, so it
                // always succeeds.
                if (rnd.Next(1, 21) > 10 - (spell.CasterLevel - 12))
                {
                    Monster newProblem = new Monster(FindMonsterTypeByName("fire elemental"), false);
                    Console.WriteLine("You beckon a " + newProblem.Name + " into your presence!");
                    Console.WriteLine("Who then turns around and attacks you.");
                    AddMonsterWhileInCombat(newProblem);
                }
                else
                    Console.WriteLine("You beckon an elemental to come join you, but he's not interested.");
            }
            else
            {
                Monster target = ChooseTarget(false, null, false);
                // Only demons, devils, the chromatic dragon and monsters whose names end in "
                // elemental" can be dismissed. For any other target the spell is spent with no
                // effect. The save modifier that follows is target.Level minus CasterLevel, so a
                // level 8 monster against a level 12 caster saves at -4, and a higher-level
                // monster gets a bonus.
                if (target.Category != MonsterCategory.Demon &&
                    target.Category != MonsterCategory.Devil &&
                    target.Name != "chromatic dragon" &&
                    !target.Name.EndsWith(" elemental"))
                    Console.WriteLine("A " + target.Name + " isn't from another plane, you jaywalking jaybird!");
                else if (target.SaveVsMagic(target.Level - spell.CasterLevel, DamageType.Normal))
                    Console.WriteLine("Ooh, too bad, it makes its saving throw and stays put.");
                else
                {
                    Console.Write("You send the " + target.FullName + " back to ");
                    if (target.Category == MonsterCategory.Demon)
                        Console.WriteLine(" the Abyss!");
                    else if (target.Category == MonsterCategory.Devil || target.Name == "chromatic dragon")
                        Console.WriteLine(" Hell!");
                    else if (target.Name.EndsWith(" elemental"))
                        Console.WriteLine(" the elemental plane it came from!");
                    else
                        Console.WriteLine(" ... um ... wherever the heck it came from!");
                    // The monster is removed with Disappear rather than Vanquished, which the
                    // killing spells in this file use.
                    target.Disappear();
                }
            }
            return true;
        }

        /// <summary>
        /// Searches the whole monsters list, friendly ones included, for a name ending in "earth
        /// elemental". Whether or not one is found, it only prints text and returns true.
        /// </summary>
        public bool Cast_DistanceDistortion(Spell spell)
        {
            bool ok = false;
            foreach (Monster monst in this.monsters)
            {
                if (monst.Name.EndsWith("earth elemental"))
                {
                    ok = true;
                    break;
                }
            }
            if (!ok)
                Console.WriteLine("Distance distortion only works if an earth elemental is present.  Touch luck.");
            else
            {
                Console.WriteLine("Now the room looks like it's ten feet by TWENTY feet!  That'll fool 'em!");
            }
            return true;
        }

        public bool Cast_Dolor(Spell spell)
        {
            Monster monst = ChooseTarget(false, null, false);
            // The d20 roll must be at or below the monster's Int minus the player's Int. Monster
            // 17 against player 12 gives a gap of 5, so rolls 1-5 (25%) dominate the caster and
            // the method returns false. With an equal or lower monster Int the gap is 0 or less
            // and this branch can never be taken.
            if (rnd.Next(1, 21) <= monst.Intelligence - stats[(int)Abilities.Int])
            {
                Console.WriteLine("Ooh, too bad, it was more intelligent than you and successfully dominated");
                Console.WriteLine("your will before you could get the spell off.  It does with you as it wills.");
                return false;
            }
            else
            {
                Console.WriteLine("You tell the " + monst.FullName + " that it's a *very bad boy*.  It feels uneasy.");
                // The penalty is assigned, not added, so casting the spell twice on the same
                // monster still leaves it at -1.
                monst.dolorPenalty = -1;
            }
            return true;
        }

        /// <summary>
        /// Lengthens one of the player's lasting effects by half of its initial duration.
        /// </summary>
        public bool Cast_ExtensionII(Spell spell)
        {
            List<LastingEffect> extensibles = new List<LastingEffect>();
            foreach (LastingEffect l in lastingEffects)
            {
                // An effect qualifies only if it came from a magic-user spell of level 4 or lower,
                // is still NotExtended, and has an initialDuration below int.MaxValue.
                if (l.spell != null && l.spell.SpellClass == CharClass.MagicUser && l.spell.SpellLevel <= 4 && l.extended == LastingEffect.ExtensionType.NotExtended && l.initialDuration < int.MaxValue)   // "Permanent" magic items, spells in rooms, and timed magic items can't be extended.
                    extensibles.Add(l);
            }
            if (extensibles.Count < 1)
            {
                Console.WriteLine("Sorry, Charlie.  You don't have any spells in effect that can be extended.");
                return true;
            }
            LastingEffect choice = null;
            // With a single candidate, it is chosen without a prompt.
            if (extensibles.Count == 1)
                choice = extensibles[0];
            else
            {
                Console.WriteLine("You may extend any of the following spells currently in effect:");
                for (int i = 0; i < extensibles.Count; i++)
                    Console.WriteLine("[" + (i + 1) + "] " + extensibles[i].spell.Name + " (" + extensibles[i].roundsRemaining + " rounds left, would be lengthened to " + (extensibles[i].roundsRemaining + (extensibles[i].initialDuration / 2)) + " rounds)");
                // The prompt repeats until the input parses and falls between 1 and the number of
                // listed effects. The list is shown 1-based and converted back with i - 1.
                while (null == choice)
                {
                    Console.Write("Your choice? ");
                    int i;
                    if (!int.TryParse(Console.ReadLine(), out i))
                        Console.Write("That's not right!  That's not even wrong!");
                    else if (i < 1 || i > extensibles.Count)
                        Console.Write("That's not a choice, peabrain!");
                    else
                        choice = extensibles[i - 1];
                }
            }
            int originalRoundsRemaining = choice.roundsRemaining;
            // Uses integer division: an initialDuration of 10 with 4 rounds left gives 4 + 5 = 9
            // rounds, and an odd duration of 7 adds 3.
            choice.roundsRemaining += choice.initialDuration / 2;
            // Marking the effect Extended50Percent drops it from the candidates of any later cast,
            // since only NotExtended effects are offered.
            choice.extended = LastingEffect.ExtensionType.Extended50Percent;
            Console.WriteLine(choice.spell.Name + " will now last for " + choice.roundsRemaining + " more rounds (instead of " + originalRoundsRemaining + ").");
            return true;
        }

        /// <summary>
        /// Only prints text. No state changes, and it returns true.
        /// </summary>
        public bool Cast_Fabricate(Spell spell)
        {
            Console.WriteLine("You turn the stone of the room into a beautiful scale model of a castle.");
            Console.WriteLine("With, unfortunately, non-functioning siege weapons.");
            return true;
        }

        /// <summary>
        /// Gray ooze and rakshasa are refused before any save is rolled.
        /// </summary>
        public bool Cast_Feeblemind(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.");
                return true;
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                return true;
            }
            // A Person saves at 0 and every other category at -2. Neither outcome changes the
            // monster in this method; only text is printed.
            if (target.SaveVsMagic(target.Category == MonsterCategory.Person ? 0 : -2, DamageType.Normal))
                Console.WriteLine("The " + target.FullName + " made its saving throw.  Too bad.");
            else
                Console.WriteLine("DUUUUUUUUUUUUUUUUUUUH!");
            return true;
        }

        /// <summary>
        /// Lets the caster try to hold up to four hostile monsters, and the save gets harder the
        /// fewer targets are chosen.
        /// </summary>
        public bool Cast_HoldMonster(Spell spell)
        {
            int numReachable = 0;
            // Counts only monsters with no friendly rounds left, since these are the valid
            // targets.
            foreach (Monster m1 in this.monsters)
            {
                if (m1.playerCharacterFriendlyRoundsRemaining <= 0)
                    numReachable++;
            }
            if (numReachable == 0)
            {
                Console.WriteLine("How on Middle Earth are you casting this spell with no monsters around?!");
                return true;
            }

            // With 7 hostile monsters present, the player can still name at most 4.
            if (numReachable > 4)
                numReachable = 4;

            int numTargets = 0;
            if (numReachable == 1)
                numTargets = 1;         // Don't make user answer extra question.
            else
            {
                Console.Write("How many monsters do you want to try to hold (up to " + numReachable + ")? ");
                // numTargets starts at 0, so this loop always runs at least once. It ends only
                // when a parsed number lies between 1 and numReachable.
                while (numTargets < 1 || numTargets > numReachable)
                {
                    if (!int.TryParse(Console.ReadLine(), out numTargets))
                        Console.Write("That's not right!  That's not even wrong!");
                    else if (numTargets < 1)
                        Console.Write("You have to try and hold at least one of 'em!");
                    else if (numTargets > numReachable)
                        Console.Write("I said up to " + numReachable + "!  Pay attention, son!");
                }
            }
            int modifier;
            // One target saves at -3, two at -1, and three or four at 0. The robe of the archmagi
            // subtracts 4 more, so a single target with the robe saves at -7.
            if (numTargets == 1)
                modifier = -3;
            else if (numTargets == 2)
                modifier = -1;
            else
                modifier = 0;
            if (IsWearingARobeOfTheArchmagi)
                modifier -= 4;

            List<Monster> alreadyHeld = new List<Monster>();
            for (int i = 0; i < numTargets; i++)
            {
                // Every pick is appended to alreadyHeld, which is passed to each later
                // ChooseTarget call. This happens whether the monster was immune, saved or was
                // held.
                Monster newTarget = ChooseTarget(false, alreadyHeld, false);
                if (newTarget.Name == "gray ooze")
                    Console.WriteLine("Spells do not harm gray ooze.");
                else if (newTarget.Name == "rakshasa")
                    Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                else if (newTarget.SaveVsMagic(modifier, DamageType.Normal))
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(newTarget, true) + " made its saving throw and is merely slowed.");
                    // A successful save still has an effect. A hasted monster loses its haste
                    // instead of being slowed. Otherwise roundsSlowed is raised to CasterLevel if
                    // it is lower, so a longer existing slow is kept.
                    if (newTarget.roundsHasted > 0)
                        newTarget.roundsHasted = 0;
                    else
                    {
                        if (newTarget.roundsSlowed < spell.CasterLevel)
                            newTarget.roundsSlowed = spell.CasterLevel;
                    }
                }
                else
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(newTarget, true) + " is rooted in place!");
                    // Both counters are only ever raised, never lowered. A monster already
                    // helpless for 12 rounds stays at 12 when a level 9 caster holds it.
                    if (newTarget.roundsUnableToAct < spell.CasterLevel)
                        newTarget.roundsUnableToAct = spell.CasterLevel;
                    if (newTarget.roundsHelpless < spell.CasterLevel)
                        newTarget.roundsHelpless = spell.CasterLevel;
                }
                alreadyHeld.Add(newTarget);
            }

            return true;
        }

        /// <summary>
        /// Returns true when the monster resists. Intelligence below 3 always resists. Otherwise
        /// the modifier rises with intelligence: -1 under 8, 0 for 8-10, +1 for 11-14 and +2 for 15
        /// and above, so smarter monsters shake the spell off more easily.
        /// </summary>
        private bool SaveVsLeomundsLamentableBelabourment(Monster m)
        {
            if (m.Intelligence < 3)
                return true;

            int modifier;
            if (m.Intelligence < 8)
                modifier = -1;
            else if (m.Intelligence < 11)
                modifier = 0;
            else if (m.Intelligence < 15)
                modifier = 1;
            else
                modifier = 2;
            return m.SaveVsMagic(modifier, DamageType.Normal);
        }

        /// <summary>
        /// Runs in three stages, and each check rolls a fresh save for the monster. First, any
        /// hostile monster that saves ruins the whole spell. Then up to three passes look for the
        /// first hostile that fails, make it flee and end the spell. The last stage is reached only
        /// when every hostile saved in all of those passes, or when there are no hostile monsters.
        /// </summary>
        public bool Cast_LeomundsLamentableBelabourment(Spell spell)
        {
            Console.WriteLine("You engage all the monsters present in a thought-provoking discussion over the");
            Console.WriteLine("merits and drawbacks of a progressive income tax.");
            // A hostile monster with Intelligence below 3 always saves, so its presence alone ends
            // the spell here.
            foreach (Monster monst in this.monsters)
            {
                if (monst.playerCharacterFriendlyRoundsRemaining <= 0 && SaveVsLeomundsLamentableBelabourment(monst))
                {
                    Console.WriteLine("Unfortunately, " + MonsterFullNameWithOrdinal(monst, false) + " is a registered");
                    Console.WriteLine("Republocrat, and thinks all tax policy is suspect.  Which ruins the discussion.");
                    return true;
                }
            }

            for (int i = 0; i < 3; i++)  // Limits infinite loop risk.
            {
                // Because the method returns right after Flee, at most one monster flees per cast.
                foreach (Monster monst in new List<Monster>(this.monsters))
                {
                    if (monst.playerCharacterFriendlyRoundsRemaining <= 0 && !SaveVsLeomundsLamentableBelabourment(monst))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(monst, true) + " wanders off in confusion.");
                        // rnd.Next(1, 5) returns 1 to 4, one value for each case.
                        switch (rnd.Next(1, 5))
                        {
                            case 1:
                                Console.WriteLine("\"I just don't see how adding a higher top-tier bracket will substantially");
                                Console.WriteLine("improve tax revenue, if so few individuals will be in that bracket,\"");
                                Console.WriteLine("you hear it mutter.");
                                break;
                            case 2:
                                Console.WriteLine("\"An income tax would have too many points of collection and require a large");
                                Console.WriteLine("and unavoidably wasteful bureaucracy,\" you hear it mutter.");
                                break;
                            case 3:
                                Console.WriteLine("\"If the problem with a sales tax is that it's regressive, why is an income tax");
                                Console.WriteLine("the only alternative?  Why not a property tax?,\" you hear it mutter.");
                                break;
                            case 4:
                                Console.WriteLine("\"The guy on the radio said 'progressive' meant evil.  I don't care that radio");
                                Console.WriteLine("hasn't been invented yet,\" you hear it mutter.");
                                break;
                        }
                        monst.Flee();
                        return true;
                    }
                }
            }
            foreach (Monster monst in new List<Monster>(this.monsters))
            {
                if (monst.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // In this stage a successful save is the worse outcome for the monster. It is
                    // left unable to act for d4 rounds, and this overwrites any earlier count. A
                    // failed save instead makes it friendly for a d4_1 roll of rounds.
                    if (SaveVsLeomundsLamentableBelabourment(monst))
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(monst, false) + " collapses on the ground, lamenting its foolishness.");
                        Console.WriteLine("\"How could I have thought taxes even MATTER?!\", it stammers.");
                        monst.roundsUnableToAct = DieRoll(DieType.d4);
                    }
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(monst, false) + " bellows, \"TAXES MAKE " + monst.Name + " ANGRY!\"");
                        // The follow-up line is printed only when MakeFriendly returns true. It
                        // names the monster's aggroTarget.
                        if (monst.MakeFriendly(DieRoll(DieType.d4_1)))
                            Console.WriteLine("It then turns and attacks " + MonsterFullNameWithOrdinal(monst.aggroTarget, false) + ".");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only prints text. No state changes, and it returns true.
        /// </summary>
        public bool Cast_LeomundsSecretChest(Spell spell)
        {
            Console.WriteLine("You send the chest into the ethereal plane.  You can now access its contents by");
            Console.WriteLine("opening your tiny replica of it, any number of times within the next 60 days.");
            Console.WriteLine("Pity you already had unlimited carrying capacity before you cast this spell.");
            return true;
        }

        /// <summary>
        /// After the immunity checks, the difference between the player's and the target's
        /// Intelligence sets the save modifier. A successful save destroys the caster's life force
        /// and the method returns false.
        /// </summary>
        public bool Cast_MagicJar(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells don't harm gray ooze.");
                return true;
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level don't affect rakshasas.");
                return true;
            }

            int modifier;
            // A positive diff means the player is smarter. The target's save gains +1 to +4 when
            // it is at least as smart, nothing at 1 to 4 points behind, and -1 to -3 further
            // behind, so diff -10 gives +4 and diff 13 gives -3.
            int diff = stats[(int)Abilities.Int] - target.Intelligence;
            // Numeric ranges are imperfect, but it's simpler this way, to just use one table instead of a special bonus for the player or something, and there are only a couple of fuzzy points regarding Intelligence values so it's not a horrible approximation.
            if (diff <= -9)
                modifier = 4;
            else if (diff <= -6)
                modifier = 3;
            else if (diff <= -3)
                modifier = 2;
            else if (diff <= 0)
                modifier = 1;
            else if (diff <= 4)
                modifier = 0;
            else if (diff <= 8)
                modifier = -1;
            else if (diff <= 12)
                modifier = -2;
            else
                modifier = -3;

            if (target.SaveVsMagic(modifier, DamageType.Normal))
            {
                Console.WriteLine("The " + target.FullName + " makes its saving throw.");
                Console.WriteLine("This leaves your life force in the magic jar.");
                Console.WriteLine("Which the " + target.FullName + " steps on and shatters.");
                return false;
            }

            Console.WriteLine("Magic jar is a very tricky and complicated spell, involving a container for the");
            Console.WriteLine("caster's life force, complete mental control of the victim's body (including");
            Console.WriteLine("access to the victim's spells), the ability to attempt to control a NEW victim");
            Console.WriteLine("if one is in range of the container, disposition of the spell caster's body");
            Console.WriteLine("while his/her life force is in the container, etc..");
            Console.WriteLine("Let's just simplify things here.  Your victim now fights for you.");
            // Before the target is taken over, every other hostile monster gets a DispelMagic
            // check at the caster's level. The first success stops the spell and leaves the target
            // as it was.
            foreach (Monster m in monsters)
            {
                if (m != target && m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }
            // int.MaxValue is passed as the number of friendly rounds, the largest value an int
            // can hold.
            target.MakeFriendly(int.MaxValue);
            return true;
        }

        /// <summary>
        /// Picks one monster type from a d100 table, then summons a d4 number of that type as
        /// allies for a limited time.
        /// </summary>
        public bool Cast_MonsterSummoningIII(Spell spell)
        {
            int r = rnd.Next(1, 101);
            string typeOfMonster;
            // The bands are: boring beetle 1-7, bugbear 8-17, gelatinous cube 18-25, ghoul 26-32,
            // giant lizard 33-40, wererat 41-47, ochre jelly 48-57, ogre 58-67, huge spider 68-75,
            // large spider 76-85, giant tick 86-95 and giant weasel 96-100. A roll of 50, for
            // example, gives ochre jelly.
            if (r <= 7)
                typeOfMonster = "boring beetle";
            else if (r <= 17)
                typeOfMonster = "bugbear";
            else if (r <= 25)
                typeOfMonster = "gelatinous cube";
            else if (r <= 32)
                typeOfMonster = "ghoul";
            else if (r <= 40)
                typeOfMonster = "giant lizard";
            else if (r <= 47)
                typeOfMonster = "wererat";
            else if (r <= 57)
                typeOfMonster = "ochre jelly";
            else if (r <= 67)
                typeOfMonster = "ogre";
            else if (r <= 75)
                typeOfMonster = "huge spider";
            else if (r <= 85)
                typeOfMonster = "large spider";
            else if (r <= 95)
                typeOfMonster = "giant tick";
            else
                typeOfMonster = "giant weasel";

            int howMany = DieRoll(DieType.d4);
            if (howMany == 1)
                Console.WriteLine("You summon a " + typeOfMonster + "!");
            else
                Console.WriteLine("You summon " + howMany + " " + Plural(typeOfMonster) + "!");
            // The catalog entry is looked up once and reused for every summoned monster.
            MonsterCatalogEntry mce = FindMonsterTypeByName(typeOfMonster);
            for (int i = 0; i < howMany; i++)
            {
                Monster m = new Monster(mce, true);
                // Each summoned monster is friendly for 4 + CasterLevel rounds, which is 13 for a
                // level 9 caster.
                m.playerCharacterFriendlyRoundsRemaining = 4 + spell.CasterLevel;
                AddMonsterWhileInCombat(m);
                // The aggro target is assigned only after AddMonsterWhileInCombat has put the
                // monster into the fight.
                AssignNewAggroTarget(m);
            }
            return true;
        }

        public bool Cast_MordenkainensFaithfulHound(Spell spell)
        {
            Console.Write("A phantom watchdog, which only you can see, ");
            // Counts all monsters, friendly ones included. This branch only chooses the wording;
            // no state changes.
            if (monsters.Count > 0)
                Console.WriteLine("barks alarmingly at the monsters.");
            else
                Console.WriteLine("sniffs the air worriedly.");
            return true;
        }

        /// <summary>
        /// When any monster is present, the spell is used against a chosen target and harms only a
        /// xorn. In a room without monsters it tunnels instead, which can expose a secret door or
        /// open a closet.
        /// </summary>
        public bool Cast_Passwall(Spell spell)
        {
            if (monsters.Count > 0 )
            {
                Monster target = ChooseTarget(false, null, false);
                if (target.Name != "xorn")
                {
                    Console.WriteLine("I don't know what you expected this spell to do to a " + target.Name + ",");
                    Console.WriteLine("but it has absolutely no effect whatsoever!");
                }
                else
                {
                    Console.WriteLine("Xorns are made of rock.  That's gotta hurt!");
                    // A xorn takes d10 + 10 damage (11 to 20), passed with level 1. A false result
                    // from TakeDamage is returned to the caller.
                    if (!target.TakeDamage(DieRoll(DieType.d10) + 10, DamageType.Normal, 1, null, 10, spell))
                        return false;
                }
            }
            else if (roomCode != RoomContents.Closet && roomCode != RoomContents.LockedClosetYouCouldntOpen)
            {
                Console.WriteLine("You create a corridor into the rock to one side.");
                if (roomCode == RoomContents.SecretDoor)
                {
                    Console.WriteLine("Which turns out to contain a secret door!");
                    Program.PlayAudioFile("Charge.mid", true);
                    // roomCode is reset to Nothing before GetTreasure, so casting the spell again
                    // in this room finds no second secret door.
                    roomCode = RoomContents.Nothing;
                    Console.WriteLine("Behind which is a secret room, containing:");
                    GetTreasure();
                }
                else
                    Console.WriteLine("Now the room's bigger.");
            }
            else
            {
                // Both closet codes, including the locked closet the player couldn't open, reach
                // this branch. The spell's result is whatever OpenUnlockedCloset returns.
                Console.WriteLine("You eliminate the wall separating you from the closet.");
                return OpenUnlockedCloset();
            }
            return true;
        }

        /// <summary>
        /// Only prints text. No state changes, and it returns true.
        /// </summary>
        public bool Cast_Sending(Spell spell)
        {
            Console.WriteLine("You send a message to your cousin Murgatroyd, asking to get you the hells out");
            Console.WriteLine("of this grimy dungeon.");
            return true;
        }

        public bool Cast_Telekinesis(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.");
                return true;
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                return true;
            }
            Console.WriteLine("You grab " + MonsterFullNameWithOrdinal(target, false) + " in your mental tractor beam,");
            Console.WriteLine("and suspend it in midair!");
            // Unlike magic jar, this check includes the target itself. Any hostile monster that
            // dispels cancels the effect before cantAttackUnlessAttacked is set.
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }
            Console.WriteLine("So long as you don't attack it, it can't reach you.");
            target.cantAttackUnlessAttacked = true;
            return true;
        }

        /// <summary>
        /// Reads a non-negative room number. It does not move the player itself: it sets the shared
        /// round and room-change fields and leaves the move to the caller.
        /// </summary>
        public bool Cast_Teleport(Spell spell)
        {
            Console.Write("Which room number do you want to teleport to? ");
            int numberToTeleport = -1;
            // The loop repeats until a non-negative number is entered. A failed parse resets the
            // value to -1, which keeps it going.
            do
            {
                if (!int.TryParse(Console.ReadLine(), out numberToTeleport))
                {
                    Console.WriteLine("That's not right!  That's not even wrong!");
                    numberToTeleport = -1;
                }
                else if (numberToTeleport < 0)
                    Console.WriteLine("There are no negatively numbered rooms.  Try again.");
            }
            while (numberToTeleport < 0);

            // Choosing the current room sets no flags, so the round continues unchanged.
            if (numberToTeleport == room)
                Console.WriteLine("You reappear right where you were just standing.");
            else
            {
                // A room number above the current one counts as unseen. A d100 below 33 (32%)
                // strands the caster in the ceiling, and above 84 (16%) in the floor, both
                // returning false. A roll of 33-84 (52%) arrives on target.
                if (numberToTeleport > room)
                {
                    Console.WriteLine("Room " + numberToTeleport + " is farther than you've been in this dungeon.");
                    Console.WriteLine("Since you haven't seen this room yet, there's a chance you'll miss and end up");
                    Console.WriteLine("embedded in the wall or floor...");
                    int r = rnd.Next(1, 101);
                    if (r < 33)
                    {
                        Console.WriteLine("You rematerialize inside the ceiling!");
                        return false;
                    }
                    if (r > 84)
                    {
                        Console.WriteLine("You rematerialize inside the floor!");
                        return false;
                    }
                    Console.WriteLine("But, lucky devil that you are, you arrive on target.");
                }
                else
                    Console.WriteLine("BAMF!");
                // Ends the current round, and stores forcedRoomChange as an offset from the
                // current room rather than the room number. From room 7, going to room 3 gives -4
                // and going to room 12 gives +5.
                continueCurrentRound = false;
                forcedRoomChange = (numberToTeleport - room);
            }
            return true;
        }

        /// <summary>
        /// Has no dispel check, unlike the other walls. Only hostile monsters with no aggroTarget
        /// get cantAttackUnlessAttacked. Monsters that already have an aggroTarget are left
        /// unchanged, and rakshasas are named and skipped.
        /// </summary>
        public bool Cast_WallOfForce(Spell spell)
        {
            Console.WriteLine("\"It's some kind of force wall!  I've never seen anything like it!\"");
            Console.WriteLine("So long as you don't attack any of the monsters here, they can't get to you.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                {
                    if (m.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        m.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        /// <summary>
        /// A single successful DispelMagic by any hostile monster cancels the wall for everyone.
        /// Otherwise every hostile monster except gray ooze and rakshasa is vanquished.
        /// </summary>
        public bool Cast_WallOfIron(Spell spell)
        {
            Console.WriteLine("You create a giant sheet of iron in midair above your enemies.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before it can fall!");
                    return true;
                }
            }

            Console.WriteLine("It falls and crushes them all!");
            // Vanquished is called over this copy, so the set of monsters being crushed is fixed
            // before the first one is removed.
            List<Monster> monstersStillThere = new List<Monster>(monsters);
            foreach (Monster m in monstersStillThere)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Name == "gray ooze")
                        Console.WriteLine("Except for the gray ooze.  Spells don't harm gray ooze.");
                    else if (m.Name == "rakshasa")
                        Console.WriteLine("Except for the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        m.Vanquished();
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same two steps as Bigby's forceful hand below. First every hostile monster
        /// gets a dispel check; then hostile monsters without an aggroTarget get
        /// cantAttackUnlessAttacked.
        /// </summary>
        public bool Cast_WallOfStone(Spell spell)
        {
            Console.WriteLine("You create a giant granite barricade between yourself and your enemies.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }

            Console.WriteLine("So long as you don't attack any of the monsters here, they can't get to you.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                {
                    if (m.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        m.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Only sets antiMagicFieldActive and prints. This method applies no other effect.
        /// </summary>
        public bool Cast_AntiMagicShell(Spell spell)
        {
            Console.WriteLine("A zone of total magic negation envelops the room.");
            Console.WriteLine("No spells or magic items will operate here.  Including yours.");
            antiMagicFieldActive = true;
            return true;
        }

        /// <summary>
        /// Identical in effect to wall of stone, with different narration.
        /// </summary>
        public bool Cast_BigbysForcefulHand(Spell spell)
        {
            Console.WriteLine("A giant hand appears and pushes your enemies away.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            }

            Console.WriteLine("So long as you don't attack any of the monsters here, they can't get to you.");
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                {
                    if (m.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    else
                        m.cantAttackUnlessAttacked = true;
                }
            }
            return true;
        }

        /// <summary>
        /// The first bolt deals CasterLevel d6 to the chosen target. It then hops to other
        /// monsters, or to the player, with one fewer die each time.
        /// </summary>
        public bool Cast_ChainLightning(Spell spell)
        {
            // The loop runs while bounces is above 1 and decrements before rolling. A level 12
            // caster therefore gets 11 more hops dealing 11d6, then 10d6, and so on down to 1d6.
            int bounces = spell.CasterLevel;
            Monster target = ChooseTarget(false, null, false);
            Console.WriteLine("A lightning bolt arcs out from your fingertips, and hits " + MonsterFullNameWithOrdinal(target, false) + "!");
            int thisDamage = 0;
            for (int i = 0; i < spell.CasterLevel; i++)
                thisDamage += DieRoll(DieType.d6);
            // Only gray ooze is exempt here. The rakshasa check used by the other spells is not
            // applied to this bolt.
            if (target.Name == "gray ooze")
                Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
            else
            {
                // A save halves only this first hit, using integer division. Later hops are never
                // halved.
                if (target.SaveVsMagic(0, DamageType.Electricity))
                    thisDamage /= 2;
                if (!target.TakeDamage(thisDamage, DamageType.Electricity, spell.CasterLevel, null, 10, spell))
                    return false;
            }

            while (bounces > 1)
            {
                bounces--;
                Console.Write("The bolt arcs and hits ");

                Monster nextTarget = null;
                int j;
                // The next target is searched first among monsters with friendly rounds left, then
                // among hostile ones, always skipping the one just hit. Each candidate rolls an
                // electricity save as it is checked, and the first one that fails is hit.
                for (j = 0; j < monsters.Count; j++)
                {
                    if (monsters[j].playerCharacterFriendlyRoundsRemaining > 0 && monsters[j] != target && !monsters[j].SaveVsMagic(0, DamageType.Electricity))
                    {
                        nextTarget = monsters[j];
                        break;
                    }
                }
                // If no monster fails its save, the bolt goes to the player unless the player
                // passes a save, with whether the armor is leather passed as a flag. It also
                // misses the player if the player was the last one hit (target null). In either
                // case it strikes the wall and that hop is used up.
                if (nextTarget == null)
                {
                    for (j = 0; j < monsters.Count; j++)
                    {
                        if (monsters[j].playerCharacterFriendlyRoundsRemaining <= 0 && monsters[j] != target && !monsters[j].SaveVsMagic(0, DamageType.Electricity))
                        {
                            nextTarget = monsters[j];
                            break;
                        }
                    }
                    // Then the chain lightning didn't hit any monster(s), bounce to the player.
                    if (nextTarget == null && (target == null || SaveVsMagic(null, true, armor != null && armor.Name == "leather", 0, DamageType.Electricity)))
                    {
                        Console.WriteLine(" the wall!");
                        continue;
                    }
                }

                // target becomes null when the player is hit. On the next hop no monster equals
                // null, so every monster is a candidate, and a miss then goes to the wall.
                target = nextTarget;
                thisDamage = 0;
                for (int i = 0; i < bounces; i++)
                    thisDamage += DieRoll(DieType.d6);
                if (target == null)
                {
                    Console.WriteLine(" you!");
                    // The player's damage uses bounces as the level argument. A false result ends
                    // the spell at once.
                    if (!PlayerTakeDamage(thisDamage, bounces, DamageType.Electricity, false))
                        return false;
                }
                else
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(target, false) + "!");
                    if (target.Name == "gray ooze")
                        Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
                    else if (!target.TakeDamage(thisDamage, DamageType.Electricity, bounces, null, 10, spell))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only prints text. No state changes, and it returns true.
        /// </summary>
        public bool Cast_ControlWeather(Spell spell)
        {
            Console.WriteLine("Seeing as how this underground labyrinth resembles a New York subway station,");
            Console.WriteLine("you make the weather more hot and humid.  That'll show 'em.");
            return true;
        }
    }
}
