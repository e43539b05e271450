/*
 * Spell handlers for the partial MasterGame class. Each takes the Spell being cast and returns a
 * bool that the caller receives as the outcome of the cast. Most handlers only print text and
 * return true. The rest act on the shared monsters list, where a monster counts as hostile while
 * its playerCharacterFriendlyRoundsRemaining is zero or less. Many handlers first give every
 * hostile monster, in list order, a DispelMagic check against the caster level, and the first
 * success cancels the whole spell. Handlers that can remove monsters loop over a copy of the list.
 * A false result from TakeDamage is passed straight back, and so is the false in the sleep
 * handler's dragon case.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Each hostile monster gets one dispel check, in list order, and the first success ends
        /// the spell with nothing else changed. Friendly monsters are never checked. If no check
        /// succeeds, every monster is removed from the encounter.
        /// </summary>
        public bool Cast_ShadowWalk(Spell spell)
        {
            Console.WriteLine("You step to the edge of the Plane of Shadow.");
            // The loop returns as soon as a dispel succeeds, so monsters later in the list never
            // make their check.
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it and brings you back!");
                    return true;
                }
            Console.WriteLine("You then step all the way into the Plane of Shadow, causing all the monsters to");
            Console.WriteLine("lose track of you.  When you return to the Prime Material Plane, you find");
            Console.WriteLine("they've all given up and wandered away.");
            // Clear empties the whole list, so charmed or summoned allies are removed along with
            // the hostile monsters.
            monsters.Clear();
            return true;
        }

        public bool Cast_Vision(Spell spell)
        {
            Console.WriteLine("You ask the Powers that Be to grant you a vision of where the juiciest magic");
            Console.WriteLine("treasure is located.");
            // The roll picks one of three messages: 6 or less, 7 through 9, or anything higher. A
            // roll of 8, for example, prints the indifferent message. No game state changes on any
            // branch.
            int gameMaster = DieRoll(DieType.d6x2);
            if (gameMaster <= 6)
            {
                Console.WriteLine("They're annoyed and put you on a quest ... to find the juiciest magic treasure.");
            }
            else if (gameMaster <= 9)
            {
                Console.WriteLine("They're indifferent, and instead give you a vision of an old Detroit Lions");
                Console.WriteLine("football game.  (The Lions lose 17-19 in sudden death overtime.)");
            }
            else
            {
                Console.WriteLine("Your vision is granted!  The juiciest magic treasure is located ...");
                Console.WriteLine("in this dungeon.");
            }
            return true;
        }

        public bool Cast_Weird(Spell spell)
        {
            // Runs the same dispel check as the other area spells. After that, each hostile
            // monster makes a saving throw with no modifier, and any that fail flip a coin to see
            // whether they are vanquished.
            Console.WriteLine("\"Repent!\" you shout.  \"Thy doom is upon thee!\"");
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels your gloom and doom!");
                    return true;
                }
            Console.WriteLine("You then conjure up your enemies' worst fears and make them real!");

            // The loop runs over a copy because Vanquished is called inside it, and changing the
            // live list while enumerating it with foreach would throw.
            List<Monster> monsterCopy = new List<Monster>(monsters);
            foreach (Monster m in monsterCopy)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {

                    // On a successful save, nothing is changed for that monster. The lost round in
                    // the message comes only from the flag set after the loop.
                    if (m.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(m, false) + " makes its saving throw and merely loses the round.");
                    else
                    {
                        Console.Write(MonsterFullNameWithOrdinal(m, false) + " fights its own fears and ");
                        // A 1 on the two-sided die means the monster beats its fears and is left
                        // untouched. Any other result vanquishes it.
                        if (DieRoll(DieType.d2) == 1)
                            Console.WriteLine("wins.");
                        else
                        {
                            Console.WriteLine("loses!");
                            m.Vanquished();

                        }
                    }
                }

            }
            // Set once after every monster has been handled. It does not depend on how many
            // monsters failed or were vanquished, and it is set even when no monster was hostile.
            continueCurrentRound = false;
            return true;
        }

        public bool Cast_AffectNormalFires(Spell spell)
        {
            Console.WriteLine("Your torch flares up, the monster thinks, \"Big deal\" and attacks you anyway.");
            return true;
        }

        public bool Cast_Alarm(Spell spell)
        {
            // Plays a rising sweep of 3 ms tones and then a falling one.
            Console.WriteLine("rrrrrrrrrRRRRRRRRRRRrrrrrrrrrrrrr!");
            // Steps of 5 from 256 stop at 511, because 516 exceeds 512. The falling loop therefore
            // starts at 511 and ends exactly at 256, giving two symmetric sweeps of 52 tones each.
            for (int freq = 256; freq <= 512; freq += 5)
                Console.Beep(freq, 3);
            for (int freq = 511; freq >= 256; freq -= 5)
                Console.Beep(freq, 3);
            Console.WriteLine("There now.  Wasn't that fun?");
            return true;
        }

        public bool Cast_AnimatePants(Spell spell)
        {
            // If a hostile monster dispels the spell, no monster is created.
            Console.WriteLine("You take off your pants and command them to attack!");
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels them!");
                    return true;
                }
            // The summoned monster is marked as a spell product and linked to the spell that made
            // it. Its friendly counter is set to int.MaxValue, so it stays on the player's side
            // for as long as any realistic fight lasts.
            Monster newMonster = new Monster(FindMonsterTypeByName("pair of pants"), false);
            newMonster.isJustASpell = true;
            newMonster.summoningSpell = spell;
            newMonster.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
            // The monster is added to the combat first and only then given a target, so it is
            // already part of the encounter when AssignNewAggroTarget runs.
            AddMonsterWhileInCombat(newMonster);
            AssignNewAggroTarget(newMonster);
            return true;
        }

        public bool Cast_Armor(Spell spell)
        {
            // The damage pool is 8 plus the caster level. A level 3 caster, for example, absorbs
            // 11 points.
            int newAcEquivalent = 8 + spell.CasterLevel;
            Console.WriteLine("A mystical field of magical toughness surrounds you.  Your armor class is now");
            Console.WriteLine("the same as it would be if you were wearing leather, and will stay that way");
            Console.WriteLine("until you take " + newAcEquivalent + " damage points.");
            // The effect is stored with an unlimited duration. Its extraData holds the remaining
            // pool and is only ever raised, so recasting can restore a depleted pool but never
            // shrinks a larger one.
            LastingEffect effect = PutInLastingSpellsOnce(spell, int.MaxValue, null);
            if (effect.extraData < newAcEquivalent)
                effect.extraData = newAcEquivalent;
            return true;
        }

        public bool Cast_BurningHands(Spell spell)
        {
            Console.WriteLine("Ooch!  Ouch!  Aaah!  Oh, you mean you want to SPRAY the fire. . . .");
            // Damage equals the caster level. At level 1 the message reads "1 point", and at level
            // 3 it reads "3 points".
            int damage = spell.CasterLevel;
            Console.Write("All right, everybody take " + damage + " point");
            if (damage > 1)
                Console.Write("s");
            Console.WriteLine(" of damage.");

            // Only hostile monsters are hit, and the loop runs over a copy of the list. A false
            // result from TakeDamage stops the loop at once, so monsters after that one take no
            // damage.
            foreach (Monster m in new List<Monster>(monsters))
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && !m.TakeDamage(damage, DamageType.Heat, 1, null, 20, spell, null))
                    return false;

            return true;
        }

        public bool Cast_CharmPerson(Spell spell)
        {
            // The chosen target passes through a fixed order of checks: category, then named
            // immunities, then the elf resistance, then a saving throw. The first check that
            // applies decides the outcome.
            Monster m = ChooseTarget(false, null);
            if (m.Category != MonsterCategory.Person)
                Console.WriteLine("A " + m.Name + " isn't a \"person\", " + name + " the dweebasaurus!");
            else if (m.Name == "doppleganger")
                Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
            else if (m.Name == "banshee")
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            else if (m.Name == "night hag")
                Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
            else if (m.Name == "elf" && rnd.Next(1, 11) > 1)
                Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
            else if (m.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0) + m.dolorPenalty, DamageType.Normal))
                Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
            else
            {
                Console.WriteLine("You have successfully charmed a " + m.FullName + "!");
                // Looks for any other hostile monster. With none left, a charmed monster has
                // nobody to fight, so it leaves instead of turning friendly.
                Monster otherMonster = null;
                foreach (Monster monster in monsters)
                    if (monster != m && monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        otherMonster = monster;
                        break;
                    }
                if (otherMonster == null)
                {
                    Console.WriteLine("It stares at you, picks its nose, suddenly realizes how incredibly");
                    Console.WriteLine("hungry it is for having waited YEARS in this dungeon just to trounce");
                    Console.WriteLine("on a passing adventurer, and leaves.");
                    m.Flee();
                }
                else
                {
                    Console.WriteLine("You immediately command him/her to attack his/her comrade.");
                    // The dispel check comes only from the other hostile monsters and happens
                    // after the success message has already been printed. If it succeeds, the
                    // target stays hostile.
                    foreach (Monster monster in monsters)
                        if (monster != m && monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels the charm!");
                            return true;
                        }
                    // The charmed target becomes friendly for int.MaxValue rounds.
                    m.MakeFriendly(int.MaxValue);
                }
            }

            return true;
        }

        public bool Cast_ComprehendLanguages(Spell spell)
        {
            // The reversed form reads monsters[0], so it relies on at least one monster being
            // present.
            if (spell.Reversed)
            {
                Console.WriteLine("I'd make a tower of Babel joke here, except you ALREADY don't speak the");
                Console.WriteLine(monsters[0].FullName + "'s language.");
            }
            else
            {
                Console.WriteLine("MONSTER: Howl Howl Gargle Gargle sllrrrp grrrk should have a good time.  Message");
                Console.WriteLine("does not repeat.");
            }
            return true;
        }

        public bool Cast_DancingLights(Spell spell)
        {
            Console.WriteLine("(general applause)  Now, if we only had some tap dancing music, this would be");
            Console.WriteLine("a perfect show!");
            return true;
        }

        public bool Cast_DetectMagic(Spell spell)
        {
            Console.WriteLine("This whole PLACE is magic.  You're better off looking by hand.");
            return true;
        }

        public bool Cast_Enlarge(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("See that sand grain over there in the corner? It used to be a full-sized");
                Console.WriteLine("pebble.  You've clearly outdone yourself.");
            }
            else
            {
                Console.WriteLine("Well, something in this room just got bigger, crunched itself up against the");
                Console.WriteLine("ceiling, and rebounded back down to normal size.  Good show.");
            }
            return true;
        }

        public bool Cast_Erase(Spell spell)
        {
            Console.WriteLine("Swoosh swoosh swoosh.  Never did like manuscripts anyway.  Unfortunately, this");
            Console.WriteLine("isn't one of those cartoon monsters you can erase.");
            return true;
        }

        public bool Cast_FeatherFall(Spell spell)
        {
            Console.WriteLine("A Feather slips out of your pocket and Falls.  As you pick it up,");
            return true;
        }

        public bool Cast_FindFamiliar(Spell spell)
        {
            Console.WriteLine("you wait 24 hours and realize there are no good familiars around this dungeon.");
            Console.WriteLine("The monsters must have eaten them all.");
            return true;
        }

        public bool Cast_Firewater(Spell spell)
        {
            Console.WriteLine("You turn the water in your waterskin into a hideously flammable liquid,");
            Console.WriteLine("throw it on the ground, and ignite it.");
            // The upper bound of Next is exclusive, so howMany ranges from 0 to the full monster
            // count. With 3 monsters, for example, anywhere from 0 to 3 are caught in the fire.
            int howMany = rnd.Next(0, monsters.Count + 1);
            Console.Write("It just so happens that ");
            // Every victim is named after the first monster in the list, so the message assumes at
            // least one monster is present.
            if (howMany == 1)
                Console.Write("a " + monsters[0].FullName + " is");
            else
                Console.Write(howMany + " " + Plural(monsters[0].FullName) + " are");
            Console.WriteLine(" standing right where it landed.");
            Console.WriteLine("All " + howMany + " of them take 2-12 points of damage each.");
            // GetRange takes the first howMany monsters in list order, including friendly ones,
            // and returns a new list to loop over. Each victim takes its own 2d6 heat damage, and
            // a false result ends the spell at once.
            foreach (Monster m in monsters.GetRange(0, howMany))
            {
                if (!m.TakeDamage(DieRoll(DieType.d6x2), DamageType.Heat, 2, null, 0, spell, null))
                    return false;
            }
            return true;
        }

        public bool Cast_Friends(Spell spell)
        {
            Console.WriteLine("Bvvvvv!  Bvvvvv!  Fwoosh!  FRIEND!");
            List<Monster> friendlyMonsters = new List<Monster>();
            // Only hostile monsters are tested. Each one passes through the immunity checks in
            // order, and the first that applies decides its outcome. Monsters that fail their
            // saving throw are only collected here, so nothing changes yet.
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // An intelligence of 1 or less rules a monster out before any named immunity
                    // or saving throw is checked.
                    if (m.Intelligence <= 1)
                        Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " is too stupid to be your friend.");
                    else if (m.Name == "doppleganger")
                        Console.WriteLine("Dopplegangers are immune to sleep and charm spells.  Like this one");
                    else if (m.Name == "rakshasa")
                        Console.WriteLine("Spells below 8th level don't affect rakshasas.");
                    else if (m.Name == "gray ooze")
                        Console.WriteLine("Spells do not harm gray ooze.  Or make them friendly.");
                    else if (m.Name == "banshee")
                        Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.  Like this one.");
                    else if (m.Name == "night hag")
                        Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.  Like this one.");
                    else if (m.Name == "mezzodaemon")
                        Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.  Like this one.");
                    else if (m.Name == "elf" && rnd.Next(1, 11) > 1)
                        Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                    else if (m.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0) + m.dolorPenalty, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(m, true) + " made its saving throw and thinks you're totally grody.");
                    else
                    {
                        Console.WriteLine("You're " + MonsterFullNameWithOrdinal(m, true) + "'s new best friend!");
                        friendlyMonsters.Add(m);
                    }
                }

            // Only the hostile monsters that were not befriended get a dispel check. A success
            // returns before anyone flees, so the new friends stay in the fight unchanged.
            if (friendlyMonsters.Count >= 1)
            {
                foreach (Monster m in monsters)
                    if (!friendlyMonsters.Contains(m) && m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels your friendliness!");
                        return true;
                    }
                if (friendlyMonsters.Count == 1)
                    Console.WriteLine("Since it doesn't want to attack its friend, it leaves.");
                else
                    Console.WriteLine("Your new friends don't want to attack you, so they leave.");
                // Flee is called while looping over the separate friendlyMonsters list, not over
                // the live monsters list.
                foreach (Monster m in friendlyMonsters)
                    m.Flee();
            }

            return true;
        }

        public bool Cast_Grease(Spell spell)
        {
            // No dispel check applies here. Each hostile monster that fails its petrification save
            // counts as fallen.
            int numberFoolish = 0;
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && !m.SaveVsPetrification())
                {
                    // A fallen monster loses at least 2 rounds of action. A longer incapacity it
                    // already has is never shortened.
                    if (m.roundsUnableToAct < 2)
                        m.roundsUnableToAct = 2;
                    numberFoolish++;
                }

            if (numberFoolish > 0)
            {
                Console.WriteLine("Woops!  " + numberFoolish + " monster(s) slip and fall on the greasy floor.");

                // The sound only plays when at least one monster fell.
                Program.PlayAudioFile("WahWah.mid", true);
            }
            else
                Console.WriteLine("D'oh, every enemy here made its saving throw!");
            return true;
        }

        public bool Cast_HoldPortal(Spell spell)
        {
            Console.WriteLine("Okay, now that you've got a hold of the portal, what are you going to do with");
            Console.WriteLine("it?  I didn't think so.");
            return true;
        }

        public bool Cast_Identify(Spell spell)
        {
            Console.WriteLine("You put your left palm on the little chair arm receiver.  The background lights");
            Console.WriteLine("turn red.  Ten seconds later, you realize that your Life Clock has gone");
            Console.WriteLine("blinking.");
            return true;
        }

        public bool Cast_Jump(Spell spell)
        {
            Console.WriteLine("Wheeee!  Isn't this fun?!");
            return true;
        }

        public bool Cast_Light(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("Boy, it's dark in here!");
                // With no monsters, only the opening line prints. If the first monster uses
                // Tiamat's hit dice, nothing else changes at all.
                if (monsters.Count > 0)
                {
                    if (monsters[0].HDType == HitDieType.TiamatsBody)
                        Console.WriteLine("But don't worry.  The chromatic dragon countered it with her own Light spell.");
                    else
                    {
                        Console.WriteLine("Guess the other beasties can't get to you, can they?");
                        // Only hostile monsters that have no aggroTarget yet are affected, so
                        // monsters already engaged keep attacking. A rakshasa is named and left
                        // unaffected.
                        foreach (Monster m in monsters)
                            if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                            {
                                if (m.Name == "rakshasa")
                                    Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                                else
                                    m.cantAttackUnlessAttacked = true;
                            }
                    }
                }
            }
            else
            {
                Console.Write("Ah, isn't it a beautiful day");
                if (monsters.Count > 0)
                {
                    Console.WriteLine(" (and a beautiful monster)?");
                    // Loops over a copy because Flee is called inside the loop. Only hostile
                    // intellect devourers are driven off by the light.
                    foreach (Monster m in new List<Monster>(monsters))
                        if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.Name == "intellect devourer")
                        {
                            Console.WriteLine("The bright light drives the " + m.FullName + " away!");
                            m.Flee();
                        }
                }
                else Console.WriteLine("?");
            }
            return true;
        }

        public bool Cast_MagicMissile(Spell spell)
        {
            Monster m = ChooseTarget(false, null);
            // Integer division gives one missile per two caster levels, rounded up. Levels 1 and 2
            // get 1 missile, levels 3 and 4 get 2, and level 5 gets 3.
            for (int j = 0; j < (spell.CasterLevel + 1) / 2; j++)
            {
                Console.WriteLine("Twang!  <Thwunk>");
                // Every missile hits the one target chosen above. A false result from TakeDamage
                // ends the volley, and so does the target's death.
                if (!m.TakeDamage(DieRoll(DieType.d4_1), DamageType.Normal, 1, null, 20, spell, null))
                    return false;
                if (!monsters.Contains(m))
                    break;
            }
            return true;
        }

        public bool Cast_Melt(Spell spell)
        {
            Console.WriteLine("Too bad you're not fighting Frosty the Snowman!");
            return true;
        }

        public bool Cast_Mending(Spell spell)
        {
            Console.WriteLine("(The gentle pulse of a sewing machine hums in the distance).");
            // Indexes the races table by the numeric value of the player's race enum.
            Console.WriteLine("Okay, so you're fixed.  Terrible thing to have done to a " + races[(int)race].name + ".");
            return true;
        }

        public bool Cast_Message(Spell spell)
        {
            Console.WriteLine(". . .   - - -   . . .");
            Console.WriteLine("(That's the most likely message YOU'D be sending at this moment!)");
            return true;
        }

        public bool Cast_Mount(Spell spell)
        {
            Console.WriteLine("A light horse magically appears out of thin air,");
            Console.WriteLine("sees your battle, and bolts away in fright.");
            return true;
        }

        public bool Cast_NystulsMagicAura(Spell spell)
        {
            Console.WriteLine("Hey, that false magic aura's really gonna fool the heck out of these monsters,");
            Console.WriteLine("yessiree bowb!");
            return true;
        }

        public bool Cast_Precipitation(Spell spell)
        {
            Console.WriteLine("" + (char)14 + " I'm siiiiing-in' in the rain, jus' siiiiing-in' in the rain! " + (char)14);
            Program.PlayAudioFile("SinginInTheRain.mid", true);
            // Names monsters[0], so this text assumes at least one monster is present.
            Console.WriteLine("And now that you've rained on this " + monsters[0].FullName + "'s parade,");
            return true;
        }

        public bool Cast_ProtectionFromEvil(Spell spell)
        {
            int howLong;
            // The caster's class is checked before the spell level. A magic-user or illusionist
            // always gets 2 rounds per caster level, even for a level 4 spell. Other classes get
            // 10 rounds per level for a level 4 spell and 3 per level otherwise. A level 5 cleric
            // casting a level 1 version, for example, gets 15 rounds.
            if (spell.SpellClass == CharClass.MagicUser || spell.SpellClass == CharClass.Illusionist)
                howLong = 2 * spell.CasterLevel;
            else if (spell.SpellLevel == 4)
                howLong = 10 * spell.CasterLevel;
            else
                howLong = 3 * spell.CasterLevel;
            Console.WriteLine("YOU ARE PROTECTED.  For the next " + howLong + " rounds.");
            // The lasting effect is stored before the monsters are looked at, so it applies even
            // when there are no monsters or they have the wrong alignment.
            PutInLastingSpellsOnce(spell, howLong, null);
            if (monsters.Count > 0)
            {
                // Only the first monster's alignment is checked. The reversed spell looks for good
                // monsters instead of evil ones.
                if (spell.Reversed)
                {
                    if (!monsters[0].IsGood())
                        Console.WriteLine("Too bad " + Plural(monsters[0].Name) + " aren't good!");
                }
                else
                {
                    if (!monsters[0].IsEvil())
                        Console.WriteLine("Too bad " + Plural(monsters[0].Name) + " aren't evil!");
                }
            }
            return true;
        }

        public bool Cast_Push(Spell spell)
        {
            Monster m = ChooseTarget(false, null);
            Console.WriteLine("HARRRUMPH!");
            // The target saves with no modifier. On a failed save, it loses at least 1 round, and
            // a longer incapacity is never shortened.
            if (m.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Too bad it made its saving throw!");
            else
            {
                Console.WriteLine("Oople!  Hey, now you get a free attack on the unbalanced monster!");
                Console.WriteLine("(That's my way of saying I'm being nice to you by not letting the monster get");
                Console.WriteLine("a free round because you cast this ridiculous spell!)");
                if (m.roundsUnableToAct < 1)
                    m.roundsUnableToAct = 1;
            }

            return true;
        }

        public bool Cast_ReadMagic(Spell spell)
        {
            if (spell.Reversed)
                Console.WriteLine("Now we'll never know how he pulled that rabbit out of his hat!");
            else
                Console.WriteLine("Hmmm... It says, \"Abra Cadabra.\"  Don't know WHAT it means.  Must be Arabic.");
            return true;
        }

        public bool Cast_Run(Spell spell)
        {
            Console.WriteLine("Unfortunately, the ability to run without tiring ain't gonna help you here!");
            return true;
        }

        public bool Cast_Shield(Spell spell)
        {
            Console.WriteLine("Shields up!  Red alert!");
            // The sound plays before the dispel check, so it plays even when a monster dispels the
            // spell.
            Program.PlayAudioFile("RedAlert.wma", true);
            // Reads the monster list and names through Instance rather than through this object.
            foreach (Monster m in Instance.monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + Instance.MonsterFullNameWithOrdinal(m, false) + " dispels it!");
                    return true;
                }
            // Lasts 5 rounds per caster level, for example 15 rounds at level 3.
            PutInLastingSpellsOnce(spell, spell.CasterLevel * 5, null);
            return true;
        }

        public bool Cast_ShockingGrasp(Spell spell)
        {
            Console.WriteLine("Shocking grasp requires you to touch the target.");
            foreach (Monster m in monsters)
                if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(m, false) + " dispels it before you can!");
                    return true;
                }
            // The effect is recorded, with unlimited duration, before the attack, so it is already
            // in place when GetAttackedWithWeapon runs.
            PutInLastingSpellsOnce(spell, int.MaxValue, null);
            if (wielded != null)
            {
                Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
                Console.WriteLine("as hard as you can.");
            }
            // The attack runs whether or not a weapon is wielded; a wielded weapon only adds the
            // extra message. The attack's result becomes the spell's return value.
            return ChooseTarget(false, null).GetAttackedWithWeapon(wielded);
        }

        public bool Cast_Sleep(Spell spell)
        {
            // Every immunity check uses only the first monster in the list. When that monster
            // passes, the effect later falls on hostile monsters whatever their own type.
            if (monsters[0].Category == MonsterCategory.Undead)
                Console.WriteLine("Sleephasnoeffectuponundead.");
            else if (monsters[0].Name == "doppleganger")
                Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
            else if (monsters[0].Name == "banshee")
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            else if (monsters[0].Name == "night hag")
                Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
            else if (monsters[0].Name == "manes" || monsters[0].Name == "lemure")
            {
                Console.WriteLine("A " + monsters[0].Name + " is like an undead with respect to sleep and charm spells.");
                Console.WriteLine("In other words: Tough luck, kid.");
            }
            else if (monsters[0].Name == "gray ooze")
                Console.WriteLine("\"Hah!\" says the gray ooze.  \"Your puny spells can't harm ME!\"");
            else if (monsters[0].Name == "rakshasa")
                Console.WriteLine("Spells below 8th level don't affect rakshasas.  Not that it has few enough hit dice.");
            else
            {
                Console.WriteLine("" + (char)14 + " Lullaby ... and goodnight ... " + (char)14);
                if (!ActiveClassesInclude(CharClass.Bard))
                    Console.WriteLine("(You sure you wouldn't rather be running a bard?)");
                Program.PlayAudioFile("Brahms.mid", true);
                // Against Tiamat, a party whose highest level is below 5 makes the spell return
                // false. This is the only false in this method that does not come from another
                // call.
                if (monsters[0].HDType == HitDieType.TiamatsBody && HighestActiveLevel < 5)
                {
                    Console.WriteLine("The chromatic dragon sticks her forked tongue out at you, casts her OWN sleep");
                    Console.WriteLine("spell on you, and proceeds to make you her next meal.");
                    return false;
                }
                if (monsters[0].Name == "elf" && rnd.Next(1, 11) > 1)
                    Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                else
                {
                    int lvl = monsters[0].Level;
                    // Only the first monster's level limits the spell: anything above 5, or hit
                    // dice of d8x5, blocks it.
                    if (lvl > 5 || monsters[0].HDType == HitDieType.d8x5)
                        Console.WriteLine("Sorry, a sleep spell only affects monsters of up to 4+4 hit dice.");
                    else
                    {
                        Console.WriteLine("Cawwww ... shhhhhhw ... cawwww ... shhhhhhw .... You can now come around to");
                        Console.WriteLine("each of the slumberers in turn and hack their throats in half.");
                        // The default 4d4 is kept for levels 1 and below. Level 2 rolls 2d4, level
                        // 3 rolls 1d4, and level 4 rolls 1d2. Level 5 gets rnd.Next(0, 2), which
                        // is 0 or 1, so it can put no one to sleep.
                        int numberPutToSleep = DieRoll(DieType.d4x4);
                        switch (lvl)
                        {
                            case 2:
                                numberPutToSleep = DieRoll(DieType.d4x2);
                                break;
                            case 3:
                                numberPutToSleep = DieRoll(DieType.d4);
                                break;
                            case 4:
                                numberPutToSleep = DieRoll(DieType.d2);
                                break;
                            case 5:
                                numberPutToSleep = rnd.Next(0, 2);
                                break;
                        }
                        int monstersPutToSleep = 0;
                        // Counts only hostile monsters and stops once the count passes the roll,
                        // so the first numberPutToSleep hostile monsters in list order fall
                        // asleep. With a roll of 2 and caster level 4, for example, the first two
                        // hostile monsters each get 20 rounds.
                        foreach (Monster m in monsters)
                            if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                            {
                                monstersPutToSleep++;
                                if (monstersPutToSleep > numberPutToSleep)
                                    break;
                                // Both counters are raised to 5 rounds per caster level but never
                                // lowered, so a longer existing incapacity or helplessness is
                                // kept.
                                if (m.roundsUnableToAct < spell.CasterLevel * 5)
                                    m.roundsUnableToAct = spell.CasterLevel * 5;
                                if (m.roundsHelpless < spell.CasterLevel * 5)
                                    m.roundsHelpless = spell.CasterLevel * 5;
                            }
                        // Compares the roll with the total monster count, friendly monsters
                        // included.
                        if (numberPutToSleep < monsters.Count)
                            Console.WriteLine("Unfortunately, only " + numberPutToSleep + " were put to sleep, leaving you " + monsters.Count + " to contend with.");
                    }
                }
            }
            return true;
        }

        public bool Cast_SpiderClimb(Spell spell)
        {
            Console.WriteLine("\"Hello, my name is Peter Parker, but I'm never going to tell YOU that!\"");
            return true;
        }

        public bool Cast_Taunt(Spell spell)
        {
            Console.WriteLine("Nyaah, nyaah, nyaah!");
            Console.WriteLine("Well, that certainly didn't help things at all!");
            return true;
        }

        public bool Cast_TensersFloatingDisc(Spell spell)
        {
            Console.WriteLine("Tenser would be pround of you, you greedy bastard.  Don't you know that you");
            Console.WriteLine("have an infinite carrying capacity in this game?!");
            return true;
        }

        public bool Cast_UnseenServant(Spell spell)
        {
            Console.WriteLine("Good EEEvunning, mahster.");
            Console.WriteLine("\"Good evening, Jeeves.  Uh, hack up this monster for me, would you?\"");
            Console.WriteLine("Sorry, suh, I do not do Windows.");
            return true;
        }

        public bool Cast_Ventriloquism(Spell spell)
        {
            Console.WriteLine("MONSTER [with your voice]: Hi!  I'm Charly McCarthy!");
            Console.WriteLine("MONSTER [aside]: How'd I do THAT?  I don't even LIKE that language!");
            Console.WriteLine("In fact, it doesn't like that language SO much that it keeps on attacking you.");
            return true;
        }

        public bool Cast_WizardMark(Spell spell)
        {
            Console.WriteLine("this dungeon now has your personal trade mark on it.");
            Console.WriteLine("The monsters don't seem to care, though.");
            return true;
        }

        public bool Cast_Write(Spell spell)
        {
            Console.WriteLine("Good!  Today you learn how to write.  Maybe tomorrow we'll teach you how to add");
            Console.WriteLine("two and two together.");
            return true;
        }

        public bool Cast_Bind(Spell spell)
        {
            Monster m = ChooseTarget(false, null);
            Console.WriteLine("Remember that 50 feet of rope you always carry with you?  Well, it's about to");
            Console.WriteLine("come in handy.  You command it to entangle a " + m.FullName + ".");
            // The target saves with no modifier. On a failed save, it loses at least one round per
            // caster level, and a longer existing incapacity is kept.
            if (m.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Unfortunately, it made its saving throw.");
            else
            {
                Console.WriteLine("It becomes bound up and now has to struggle to free itself.");
                if (m.roundsUnableToAct < spell.CasterLevel)
                    m.roundsUnableToAct = spell.CasterLevel;
            }
            return true;
        }

        public bool Cast_ContinualLight(Spell spell)
        {
            // Follows the same logic as Cast_Light: darkness that hostile monsters with no target
            // cannot act through, or light that drives off intellect devourers. Only the messages
            // differ.
            if (spell.Reversed)
            {
                Console.WriteLine("Boy, it's continually dark in here!");
                if (monsters.Count > 0)
                {
                    if (monsters[0].HDType == HitDieType.TiamatsBody)
                        Console.WriteLine("But don't worry.  The chromatic dragon countered it with her own Light spell.");
                    else
                    {
                        Console.WriteLine("Guess the other beasties can't get to you, can they?");
                        foreach (Monster m in monsters)
                            if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.aggroTarget == null)
                            {
                                if (m.Name == "rakshasa")
                                    Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                                else
                                    m.cantAttackUnlessAttacked = true;
                            }
                    }
                }
            }
            else
            {
                Console.Write("Ah, isn't it a beautiful continual day");
                if (monsters.Count > 0)
                {
                    Console.WriteLine(" (and a beautiful monster)?");
                    // Loops over a copy because Flee is called inside the loop.
                    foreach (Monster m in new List<Monster>(monsters))
                        if (m.playerCharacterFriendlyRoundsRemaining <= 0 && m.Name == "intellect devourer")
                        {
                            Console.WriteLine("The bright light drives the " + m.FullName + " away!");
                            m.Flee();
                        }
                }
                else Console.WriteLine("?");
            }
            return true;
        }

        public bool Cast_Darkness15FootRadius(Spell spell)
        {
            // Builds a copy of the spell with Reversed flipped and every other field kept. Casting
            // darkness therefore runs Cast_Light's reversed, dark branch, and reversed darkness
            // runs its lit branch.
            Spell equivalentSpell = new Spell(spell.Reversed ? "light" : "darkness", spell.SpellClass, spell.SpellLevel, spell.CasterLevel, !spell.Reversed, spell.SegmentsToCast, spell.MaterialComponentCost, spell.MaterialComponentName, spell.CastableOutOfCombat, Cast_Light, spell.CastingClass);
            return Cast_Light(equivalentSpell);
        }

        public bool Cast_Deeppockets(Spell spell)
        {
            Console.WriteLine("Cool.  Now you can carry even MORE gold pieces.");
            Console.WriteLine("Not that we're keeping track of your carrying capacity.");
            return true;
        }

        public bool Cast_ESP(Spell spell)
        {
            // Only the first monster is read. An intelligence of 0 or the undead category means
            // there is no mind to read.
            if (monsters[0].Intelligence == 0 || monsters[0].Category == MonsterCategory.Undead)
                Console.WriteLine("you determine that this creature has no mind to read.");
            else
            {
                Console.WriteLine("you sense the surface thoughts of the " + monsters[0].FullName + ".");
                Console.WriteLine("It wants ... to kill you.");
            }
            return true;
        }

        public bool Cast_FlamingSphere(Spell spell)
        {
            Console.WriteLine("You bowl a six-foot ball of fire toward your enemies.");
            // Loops over a copy because damage may remove monsters. Each hostile monster saves
            // against heat with no modifier. Each one that fails takes its own 2d4 heat damage,
            // and a false result from TakeDamage ends the spell at once.
            foreach (Monster m in new List<Monster>(monsters))
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.SaveVsMagic(0, DamageType.Heat))
                        Console.WriteLine("It misses " + MonsterFullNameWithOrdinal(m, false) + ".");
                    else
                    {
                        Console.WriteLine("It hits " + MonsterFullNameWithOrdinal(m, false) + "!");
                        if (!m.TakeDamage(DieRoll(DieType.d4x2), DamageType.Heat, 2, null, 10, spell, null))
                            return false;
                    }
                }
            return true;
        }

        public bool Cast_FoolsGold(Spell spell)
        {
            // Disguises 4000 copper pieces per caster level, for example 8000 at level 2. No gold
            // or inventory value changes.
            Console.WriteLine("you disguise " + (4000 * spell.CasterLevel) + " copper pieces so that they look like gold pieces.");
            Console.WriteLine("Unfortunately, this disguise will wear off when you get them out of the");
            Console.WriteLine("dungeon, and none of the monsters seem too interested in bargaining.");
            return true;
        }

        public bool Cast_Forget(Spell spell)
        {
            Console.WriteLine("(Since this spell is ranged, you don't actually need to put your hands to the");
            Console.WriteLine("creature's face in a Vulcan manner and say \"forget.\"  Too bad.)");
            // Names monsters[0], so this text assumes at least one monster is present.
            Console.WriteLine("The " + monsters[0].FullName + " looks around frantically for its car keys,");
            Console.WriteLine("figures YOU probably have them, and continues attacking.");
            return true;
        }
    }
}
