/*
 * Implements the effect of each druid-style spell up to the level the class comment names, one
 * Cast_ handler per spell, on the shared combat state of MasterGame. That state includes the
 * monsters list, lasting effects, the wielded weapon and the player's counters. Each handler takes
 * the Spell being cast, for its caster level, reversed flag, class and name, and returns a bool. A
 * false return only ever passes on a false result from TakeDamage or GetAttackedWithWeapon, marked
 * in the code as the player dying, and every other path returns true even when the spell fizzles.
 * Many handlers first scan hostile monsters, those with playerCharacterFriendlyRoundsRemaining of
 * zero or less, and let the first successful DispelMagic cancel the spell. Several others only
 * print text and change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR {
    public partial class MasterGame
    {
        // Spells (up to and including 3rd level, per Master Rules).
        public bool Cast_SpeakWithAnimals( Spell spell ) {
            // The chosen target is used directly, and its category decides everything that
            // follows.
            Monster testMonster = ChooseTarget(false);
            // Only the two animal categories pass, so a Person, Plant, Mimic or None target gets
            // the mocking message and nothing else happens.
            if ( testMonster.Category != MonsterCategory.NonPersonMammal && testMonster.Category != MonsterCategory.NonMammalAnimal ) {
                Console.WriteLine("A " + testMonster.ToString() + " isn't an animal, " + name + " the non-zoologist!");
            }
            else if ( testMonster.Intelligence < 1 ) {
                // An animal with Intelligence 0 or lower can't be talked to, so no monster is
                // pacified.
                Console.WriteLine("You get a click, and then receive nothing but static.");
            }
            else {
                Console.WriteLine("YOU: Hi, how are you?");
                Console.WriteLine("CRITTER: Oh, lousy.  I haven't had anything to eat in over ten years.");
                Console.WriteLine("YOU: Tough beans.  Now that I'm talking to you, you can't attack me.");
                Console.WriteLine("CRITTER: Why the heck not?");
                Console.WriteLine("YOU: Gygax said so, that's why not.");
                
                // Pacifying is done by this flag alone; the spell leaves no lasting effect and
                // sets no duration.
                testMonster.cantAttackUnlessAttacked = true;

                // Counts only the other monsters pacified, so the target itself is never included
                // in the number printed.
                int compatriots = 0;
                // Companions are matched by exact Name, and friendly monsters are skipped. For
                // example, if four hostile orcs are present and one is targeted, the other three
                // are flagged and compatriots ends at 3.
                foreach ( Monster compatriot in monsters ) {
                    if ( compatriot != testMonster && compatriot.playerCharacterFriendlyRoundsRemaining <= 0 && compatriot.Name == testMonster.Name ) {
                        compatriot.cantAttackUnlessAttacked = true;
                        compatriots++;
                    }
                }
                // The branches pick the wording: 2 or more gives the plural sentence with the
                // count, exactly 1 gives the singular line, and 0 prints nothing extra.
                if ( compatriots > 1 ) {
                    Console.WriteLine("In fact, neither can its other "+compatriots+" compatriots.");
                }
                else if ( compatriots == 1 ) {
                    Console.WriteLine("In fact, neither can its buddy.");
                }
            }

            // The spell counts as used whether or not the target was an animal.
            return true;
        }

        public bool Cast_Barkskin( Spell spell ) {
            // The message is printed before the dispel check, so a dispelled casting still shows
            // it.
            Console.WriteLine( "Your skin becomes as tough as bark." );

            // Reads the list through MasterGame.Instance rather than this object's field. The
            // first hostile monster whose DispelMagic succeeds against the caster level stops the
            // scan and the spell.
            foreach ( Monster monst in MasterGame.Instance.monsters ) {
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                    Console.WriteLine( "But " + MasterGame.Instance.MonsterFullNameWithOrdinal( monst, false ) + " dispels it!" );

                    // Returns before PutInLastingSpellsOnce, so a dispelled Barkskin registers no
                    // lasting effect, though the casting is still spent.
                    return true;
                }
            }

            // The second argument grows with caster level: at level 5 it is 4 + 5 = 9.
            PutInLastingSpellsOnce( spell, 4 + spell.CasterLevel, null, 0 );
            
            return true;
        }

        public bool Cast_CharmPersonOrMammal( Spell spell ) {
            Monster testMonster = ChooseTarget( false );
            // Charm accepts only Person and NonPersonMammal, which differs from Speak With
            // Animals. A NonMammalAnimal is rejected here.
            if ( testMonster.Category != MonsterCategory.Person && testMonster.Category != MonsterCategory.NonPersonMammal ) {
                Console.WriteLine("A " + testMonster.Name + " isn't a person OR a mammal.  Sheesh!");
            }
            else if ( testMonster.Name == "doppleganger" ) {
                Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
            }
            else if ( testMonster.Name == "banshee" ) {
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            }
            else if ( testMonster.Name == "night hag" ) {
                Console.WriteLine( "Night hags are immune to sleep, charm, and fear spells." );
            }
            else if ( testMonster.Name == "elf" && rnd.Next(1,11) > 1 ) {
                Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
            }
            else if ( testMonster.SaveVsMagic( testMonster.dolorPenalty, DamageType.Normal ) ) {
                Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
            }
            else {
                // The success message is printed before the ally search and the dispel check, so
                // it appears even when the charm is later dispelled.
                Console.WriteLine("You have successfully charmed a "+testMonster.FullName+"!");

                // Looks for any other hostile monster to turn the charmed one against. If there is
                // none, the charmed monster has nothing to fight.
                Monster ally = null;
                foreach ( Monster monst in monsters ) {
                    if ( monst != testMonster && monst.playerCharacterFriendlyRoundsRemaining <= 0 ) {
                        ally = monst;
                        break;
                    }
                }
                if ( ally == null ) {
                    Console.WriteLine( "It stares at you, picks its nose, suddenly realizes how incredibly" );
                    Console.WriteLine( "hungry it is for having waited YEARS in this dungeon just to trounce" );
                    Console.WriteLine( "on a passing adventurer, and leaves." );
                
                    // With no remaining hostile comrade, the charmed monster flees instead of
                    // becoming friendly.
                    testMonster.Flee();
                }
                else {
                    Console.WriteLine("You immediately command him/her to attack his/her comrade.");
                    // This dispel scan skips the charmed target, so only its still-hostile
                    // comrades can break the charm. The first success ends the method before
                    // MakeFriendly.
                    foreach ( Monster monst in monsters ) {
                        if ( monst != testMonster && monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                            Console.WriteLine( "But " + MasterGame.Instance.MonsterFullNameWithOrdinal( monst, false ) + " dispels the charm!" );

                            return true;
                        }
                    }

                    // Passes int.MaxValue, the same value the summoning handlers store in
                    // playerCharacterFriendlyRoundsRemaining for permanent friendliness.
                    testMonster.MakeFriendly( int.MaxValue );
                }
            }

            return true;
        }

        public bool Cast_FeignDeath( Spell spell ) {
            // Only the first monster in the list decides the outcome for the whole group.
            Monster monst = monsters[0];
            // rnd.Next(1,21) rolls 1 through 20, and the ruse fails when the roll is below
            // Intelligence. With Intelligence 10, rolls 1 to 9 see through it, 9 chances in 20.
            // With Intelligence 1 or less it always works.
            if ( rnd.Next( 1, 21 ) < monst.Intelligence ) {
                Console.WriteLine( "The " + monst.FullName + " sees through your amusing attempt to play dead." );
            }
            else {
                Console.WriteLine( "Since you appear to be dead, the monster(s) lose interest in you and wander off." );
                // Matches shrieker, violet fungi, or any name ending in " mold" only to add a joke
                // line.
                if ( monst.Name == "shrieker" || monst.Name == "violet fungi" || monst.Name.EndsWith( " mold" ) ) {
                    Console.WriteLine( "(Bet you didn't know a " + monst.Name + " COULD wander off, did you!)" );
                }
                // Empties the whole monsters list, friendly summons included, which ends the
                // encounter.
                monsters.Clear();
                Console.WriteLine( "All clear." );
            }

            return true;
        }

        public bool Cast_FireTrap( Spell spell ) {
            Console.WriteLine("Boy, won't these monsters be surprised when you get done tracing the outline of");
            Console.WriteLine("that enclosure and they try to open it! ... Except they're totally going to attack");
            Console.WriteLine("you and break your concentration before you're done.");
            
            return true;
        }

        public bool Cast_FlameBlade( Spell spell ) {
            Console.WriteLine("\"FORM BLAZING SWORD!\"");
            Console.WriteLine("You immediately try to lightsaber your opponent with your new weapon.");
            // The target is picked before the weapon exists, and the attack comes after both
            // pseudoweapon fields are set.
            Monster whom = ChooseTarget(false);

            // Builds a temporary weapon with d4_4 for both damage dice and the FlameBlade special
            // power, then keeps it in pseudoweapon.
            pseudoweapon = new Weapon( "flame blade", DieType.d4_4, DieType.d4_4, 0, 0, Weapon.SpecialPower.FlameBlade, false, false, false, 0.0, 0, false );
            // The blade lasts one round per caster level, 6 rounds at level 6.
            pseudoweaponRoundsRemaining = spell.CasterLevel;

            // Returns the attack's result directly, so a false from GetAttackedWithWeapon reaches
            // the caller unchanged.
            return whom.GetAttackedWithWeapon( pseudoweapon );
        }

        public bool Cast_Goodberry( Spell spell ) {

            // The reversed form only prints a message and leaves goodberries unchanged.
            if ( spell.Reversed ) { // heh heh heh....
                Console.WriteLine( "Any black bears that come by and eat those berries will get a stomach ache.");
            }
            else {
                // Rolls d4x2 and adds it to the running goodberries count. Berries accumulate
                // across castings and are never reset here.
                int berriesMade = DieRoll( DieType.d4x2 );
                Console.WriteLine( "You turn " + berriesMade + " berries into magic berries." );
                goodberries += berriesMade;
            }

            return true;
        }

        public bool Cast_HeatMetal( Spell spell ) {
            Console.WriteLine( "Too bad there are no monsters here with metal touching flesh." );
            return true;
        }

        public bool Cast_LocatePlants( Spell spell ) {
            // The Count check comes first, so an empty room takes the else branch instead of
            // indexing monsters[0]. Only the first monster's category is examined.
            if ( monsters.Count > 0 && monsters[0].Category == MonsterCategory.Plant ) {
                Console.WriteLine( "You locate plants right under your nose." );
            }
            else {
                Console.WriteLine( "There are some plants around someplace nearby, just not right here." );
            }
            return true;
        }

        public bool Cast_Obscurement( Spell spell ) {
            Console.WriteLine("A mist rises up around you, reducing visibility to melee range.");
            Console.WriteLine("Unfortunately, the monsters here are all within melee range.");
            return true;
        }
        
        public bool Cast_ProduceFlame( Spell spell ) {
            Console.WriteLine("Ooh, look at the pretty flame!");
            return true;
        }

        public bool Cast_ReflectingPool( Spell spell ) {
            Console.WriteLine("You turn a puddle of water on the floor into a scrying device, and you see ...");
            Console.WriteLine("...");
            Console.WriteLine("...");
            Console.WriteLine("... monsters." );
            return true;
        }

        public bool Cast_Trip( Spell spell ) {
            Console.WriteLine("A piece of discarded rope on the floor rises imperceptibly.");
            Console.WriteLine("All the monsters trip over it, making themselves look like klutzes.");
            // Plays the sound before ending the round.
            Program.PlayAudioFile("WahWah.mid", true);
            // The only handler in this group that clears continueCurrentRound. The other monsters
            // are not otherwise changed.
            continueCurrentRound = false;
            return true;
        }

        public bool Cast_WarpWood( Spell spell ) {
            Console.WriteLine("That discarded stick on the ground is now slightly bent.  Good show.");
            return true;
        }

        public bool Cast_CallLightning( Spell spell ) {
            Console.WriteLine("You summon a thunderbolt from the skies, which strikes the ground.");
            Console.WriteLine("Unfortunately, you are UNDERground right now, so it can't hit anybody.");
            return true;
        }

        public bool Cast_Cloudburst( Spell spell ) {
            Console.WriteLine("Summoning a torrential downpour doesn't work so well underground....");
            return true;
        }

        public bool Cast_CureDisease( Spell spell ) {

            // The checks run in priority order: the reversed form does nothing, then the mummy's
            // rotting disease is cured before any ordinary disease, and only one condition is
            // removed per casting.
            if ( spell.Reversed ) {
                Console.WriteLine("This disease takes 10-40 rounds just to get STARTED.  Forget it.");
            }
            else if ( mummyRottingDisease == true ) {
                Console.WriteLine("You are cured of the rotting disease that mummy gave you.");
                mummyRottingDisease = false;
            }
            else if ( diseases > 0 ) {
                Console.WriteLine("You are cured of one disease!");
                // Removes one disease from the counter. With diseases at 3 the player is left with
                // 2, and the disease branch is reached only when the counter is above 0.
                --diseases;
                Program.PlayAudioFile("LevelGain.mid", true);
            }
            else {
                Console.WriteLine("You don't have any diseases.  Except perhaps for absentmindedness.");
            }
            return true;
        }

        public bool Cast_HoldAnimal( Spell spell ) {
            // Only the first monster's category decides whether the spell proceeds. The targets
            // taken below are not filtered by category or friendliness.
            if ( monsters[0].Category != MonsterCategory.NonPersonMammal && monsters[0].Category != MonsterCategory.NonMammalAnimal ) {
                Console.WriteLine("A " + monsters[0].Name + " isn't a \"person\", " + name + " the dweebasaurus!");
            }
            else if ( monsters[0].Name == "banshee" ) {
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            }
            else {
                // Caps the targets at the first four monsters in list order. With 6 monsters
                // present, num becomes 4.
                int num = monsters.Count;
                if ( num > 4 ) {
                    num = 4;
                }
                // Copies the chosen monsters into a separate array, so the loop keeps walking the
                // same four even if damage removes one from monsters.
                Monster[] threats = new Monster[num];
                for ( int n = 0; n < num; n++ ) {
                    threats[n] = monsters[n];
                }

                Console.WriteLine( "You attempt to immobilize " + num + " of them." );
                for ( int n = 0; n < num; n++ ) {
                    // The save modifier is num - 4: one target rolls at -3, two at -2, three at -1
                    // and four at 0.
                    if ( threats[n].SaveVsMagic( num - 4, DamageType.Normal ) ) {
                        Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
                    }
                    else {
                        Console.WriteLine("The " + threats[n].FullName + " is rooted in place!  You run it through without mercy.");
                        // A failed save means int.MaxValue damage with the wielded weapon. A false
                        // from TakeDamage stops the loop at once, and later targets don't roll.
                        if ( threats[n].TakeDamage( int.MaxValue, DamageType.Normal, 1, wielded, 10, null, null ) == false ) {
                            return false; // You died.
                        }
                    }
                }
            }

            return true;
        }

        public bool Cast_NeutralizePoison( Spell spell ) {
            // Only the reversed form (poisoning) does anything. It follows the same pattern as
            // cause serious wounds: dispel scan, lasting effect, then a touch attack.
            if ( spell.Reversed ) {
                Console.WriteLine( "Poison requires you to touch the target." );

                foreach ( Monster monst in monsters ) {
                    if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                        Console.WriteLine( "But " + MonsterFullNameWithOrdinal( monst, false ) + " dispels it before you can!" );

                        return true;
                    }
                }

                // Registered with int.MaxValue as its second argument, after the dispel scan has
                // passed.
                PutInLastingSpellsOnce( spell, int.MaxValue, null, 0 );

                // Make a melee touch attack.
                if ( wielded != null ) {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName );
                    Console.WriteLine("as hard as you can.");
                }
                // A new target is chosen here, and the touch attack's false result is passed up as
                // the player's death.
                if ( ChooseTarget( false ).GetAttackedWithWeapon( wielded ) == false ) {
                    return false; // You died.
                }
            }
            else {
                Console.WriteLine( "Too bad there's no poison in your system that hasn't already run its course." );
            }
            return true;
        }
        
        public bool Cast_PlantGrowth( Spell spell ) {
            Console.WriteLine("After wasting your attack casting this spell, you realize there's not a single");
            Console.WriteLine("briar, bush, creeper, liana, root, sapling, thistle, thorn tree, vine, or even");
            Console.WriteLine("weed growing through the stone-and-mortar of this dungeon's floor.");
            
            // Only the first monster is checked. A plant there gets an extra line but is not
            // changed.
            if ( monsters[0].Category == MonsterCategory.Plant ) {
                Console.WriteLine( "There IS a " + monsters[0].FullName + " here, but making IT grow bigger" );
                Console.WriteLine( "would probably not be to your advantage." );
            }

            return true;
        }

        public bool Cast_ProtectionFromFire( Spell spell ) {
            // Both values scale with caster level. At level 5 the lasting-effect argument is 50
            // and the fire absorption is 60 points.
            int fear = 10 * spell.CasterLevel;
            int fightingStrength = 12 * spell.CasterLevel;
            // The promise is printed before the dispel check, so a dispelled casting still shows
            // it.
            Console.WriteLine("The next " + fightingStrength + " points of fire damage you take will be negated.");

            foreach ( Monster monst in monsters ) {
                // The first hostile monster that dispels it ends the method before any lasting
                // effect is created.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                    Console.WriteLine( "But " + MonsterFullNameWithOrdinal( monst, false ) + " dispels it!" );

                    return true;
                }
            }

            // The returned effect is the one whose extraData holds the remaining fire protection.
            LastingEffect thisSpell = PutInLastingSpellsOnce( spell, fear, null, 0 );

            // Only raises the stored amount, never lowers it. If 72 points remain from a level 6
            // casting, a level 5 recast offering 60 leaves 72 in place.
            if ( thisSpell.extraData < fightingStrength ) {
                thisSpell.extraData = fightingStrength; // This can come into play if you have 2 castings of this spell going at once.
            }

            return true;
        }

        public bool Cast_Snare( Spell spell ) {
            Console.WriteLine("You cleverly fashion your 50 feet of rope into a foolproof trap.");
            // Names the first monster in the list. The spell changes no state.
            Console.WriteLine("Which the " + monsters[0].FullName + " sees you doing.");
            Console.WriteLine("Which kinda defeats the purpose.");

            return true;
        }

        public bool Cast_SpikeGrowth( Spell spell ) {
            Console.WriteLine("After wasting your attack casting this spell, you realize there's not a single");
            Console.WriteLine("grass, weed, bush, or even tree growing through the stone-and-mortar of this");
            Console.WriteLine("dungeon's floor.");
            return true;
        }

        public bool Cast_Starshine( Spell spell ) {
            Console.WriteLine("You softly illuminate the room as though out in a starry night.");
            Console.WriteLine("Which, as any astronomer will tell you, is still too dim to read by.");
            return true;
        }

        public bool Cast_StoneShape( Spell spell ) {
            Console.WriteLine("You form the stone walls of this room into a magnificent statue of yourself.");
            Console.WriteLine("It is truly a work of art.  And by \"art,\" I mean that abstact modern junk");
            Console.WriteLine("they like to display at hoity-toity art galleries that bears no semblance to");
            Console.WriteLine("reality at all.");
            return true;
        }

        public bool Cast_SummonInsects( Spell spell ) {
            Monster whom = ChooseTarget(false);
            // The name immunities are checked before DispelMagic, so gray ooze and rakshasas never
            // roll to dispel.
            if ( whom.Name == "gray ooze" ) {
                Console.WriteLine("Spells do not harm gray ooze.  It laughs at your puny bugs.");
            }
            else if ( whom.Name == "rakshasa" ) {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
            }
            else if ( whom.DispelMagic( spell.CasterLevel ) ) {
                Console.WriteLine("The " + whom.FullName + " dispels your creepy crawlies!");
            }
            else {
                Console.WriteLine("The " + whom.FullName + " is now distracted by your insects.");
                // Raises roundsUnableToAct to the caster level but never shortens it. A target at
                // 2 becomes 5 with a level 5 caster, and one at 7 stays at 7.
                if ( whom.roundsUnableToAct < spell.CasterLevel ) {
                    whom.roundsUnableToAct = spell.CasterLevel;
                }
            }

            return true;
        }

        public bool Cast_Tree( Spell spell ) {
            // Uses the player's race name from the races table, indexed by the race enum value.
            Console.WriteLine("\"Hey, where did that " + races[(int)race].name + " go?  All I see here is an elm.\"");

            // Any hostile monster that dispels the illusion ends the spell before anyone is
            // pacified.
            foreach ( Monster monst in monsters ) {
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                    Console.WriteLine( "But " + MonsterFullNameWithOrdinal( monst, false ) + " dispels it!  \"Oh, there you are!\"" );

                    return true;
                }
            }

            foreach ( Monster monst in monsters ) {
                // Only hostile monsters without an aggroTarget lose track of the player. A monster
                // that already has a target keeps fighting.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.aggroTarget == null ) {
                    monst.cantAttackUnlessAttacked = true;
                }
            }

            return true;
        }

        public bool Cast_WaterBreathing( Spell spell ) {
            if ( spell.Reversed ) {
                Console.WriteLine("Congratulations, you can now breathe air!  Oh wait....");
            }
            else {
                Console.WriteLine("Now, if you come across a swimming pool, you won't need a snorkel!");
            }
            return true;
        }

        public bool Cast_AnimalSummoningI( Spell spell ) {
            Console.WriteLine("This is one of the most poorly described spells in the entire 1st Edition");
            Console.WriteLine("Player's Handbook and Dungeon Master's Guide.  Just try using it in an");
            Console.WriteLine("actual campaign some time.  I dare you.  You'll tear your own hair out.");
            Console.WriteLine("So, I'm just gonna say you summon 8 giant weasels and be done with it.");
            
            MonsterCatalogEntry typeOfMonster = FindMonsterTypeByName( "giant weasel" );
            // Each summon gets permanent friendliness before it joins the fight, so it is never
            // treated as hostile.
            for ( int i = 0; i < 8; i++ ) {
                Monster aMonster = new Monster( typeOfMonster, true );
                aMonster.playerCharacterFriendlyRoundsRemaining = int.MaxValue; // Stays friendly for good.
                
                // AddMonsterWhileInCombat adds the summon, and AssignNewAggroTarget then gives it
                // something to attack. Each weasel goes through both calls in this order.
                AddMonsterWhileInCombat( aMonster );

                AssignNewAggroTarget( aMonster );
            }           

            return true;
        }

        public bool Cast_CallWoodlandBeings( Spell spell ) {
            Console.WriteLine("Pity that woodland beings only live OUTdoors.");
            return true;
        }

        public bool Cast_ControlTemperature10FootRadius( Spell spell ) {
            Console.WriteLine("You raise or lower the surrounding temperature by " + spell.CasterLevel + " degrees Fahrenheit." );
            return true;
        }

        public bool Cast_CureSeriousWounds( Spell spell ) {
            if ( spell.Reversed ) {
                // The reversed form needs at least one monster. In an empty room it returns before
                // touching the lasting effects.
                if ( monsters.Count <= 0 ) {
                    Console.WriteLine("Pity there are no monsters around to cause serious wounds on.");

                    return true;
                }

                // Rejects a second casting by matching lastingEffects on the spell's name. This
                // runs before the dispel scan, so a duplicate never triggers a dispel roll.
                foreach ( LastingEffect curse in lastingEffects ) {
                    if ( curse.name == spell.Name ) {
                        Console.WriteLine( "You dweebasaurus, you've already GOT a " + spell.Name + " in effect!");
                        return true;
                    }
                }

                Console.WriteLine("Cause serious wounds requires you to touch the target.");

                foreach ( Monster monst in monsters ) {
                    if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                        Console.WriteLine( "But " + MonsterFullNameWithOrdinal( monst, false ) + " dispels it before you can!" );

                        return true;
                    }
                }

                // Created directly rather than through PutInLastingSpellsOnce, because the
                // duplicate check above has already run. Its duration argument is int.MaxValue.
                LastingEffect lingering = new LastingEffect( spell.Name, spell, int.MaxValue );
                lastingEffects.Add( lingering );

                // Make a melee touch attack.
                if ( wielded != null ) {
                    Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName );
                    Console.WriteLine("as hard as you can.");
                }
                // The touch attack picks its target only now. A false result means the player died
                // and is returned as false.
                if ( ChooseTarget( false ).GetAttackedWithWeapon( wielded ) == false ) {
                    return false; // You died.
                }
            }
            else {
                if ( monsters.Count > 0 ) {
                    // Healing always goes to the player; the line appears only when a monster is
                    // present to mention.
                    Console.WriteLine( "(I'm assuming you're healing YOURSELF and not the " + monsters[0].FullName + ".)" );
                }
                // The mummy's rotting disease blocks this healing completely but is left in place.
                if ( mummyRottingDisease == true ) {
                    Console.WriteLine("Unfortunately, the rotting disease that mummy gave you prevents any");
                    Console.WriteLine("cure wounds spells from working.");
                }
                else {
                    Console.WriteLine("Ahhhhhhhhh.");
                    // Heals 2d8 + 1 through DieRoll(d8x2), so the amount is 3 to 17 if that die
                    // type is two d8s.
                    HealDamage( DieRoll( DieType.d8x2 ) + 1 );
                }
            }
            return true;
        }

        public bool Cast_HallucinatoryForest( Spell spell ) {
            Console.WriteLine("These nonexistent trees and grasses will surely fool all the monsters here into");
            Console.WriteLine("thinking they're killing you in a forest instead of a dungeon.");
            return true;
        }

        public bool Cast_HoldPlant( Spell spell ) {
            List<Monster> plants = new List<Monster>();
            foreach ( Monster monst in monsters ) {
                // Collects hostile Plant monsters, excluding any named banshee, and stops after
                // four.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.Category == MonsterCategory.Plant && monst.Name != "banshee" ) {
                    plants.Add( monst );
                    if ( plants.Count >= 4 ) {
                        break;
                    }
                }
            }

            // The failure message names the player. No save or penalty is computed when no plant
            // qualifies.
            if ( plants.Count == 0 ) {
                Console.WriteLine("None of the enemies here is a plant, " + name + " the dweebasaurus!");
            }
            else {
                Console.WriteLine("You attempt to immobilize " + plants.Count + " of them.");

                // The save penalty shrinks as the group grows: 1 plant gets 4, 2 get 2, 3 get 1
                // and 4 get 0. It is passed negated, so two plants save at -2.
                int penalty = 0;
                if ( plants.Count == 1 ) {
                    penalty = 4;
                }
                else if ( plants.Count == 2 ) {
                    penalty = 2;
                }
                else if ( plants.Count == 3 ) {
                    penalty = 1;
                }

                foreach ( Monster victim in plants ) {
                    if ( victim.SaveVsMagic( -penalty, DamageType.Normal ) ) {
                        Console.WriteLine("The lucky so-and-so, " + MonsterFullNameWithOrdinal( victim, false ) + " made its saving throw!");
                    }
                    else {
                        Console.WriteLine(MonsterFullNameWithOrdinal(victim, true)+" is rooted in place!  (Ha ha, rooted!)");
                            
                        // Both counters are raised to the caster level and never lowered, so an
                        // earlier longer hold is kept.
                        if ( victim.roundsUnableToAct < spell.CasterLevel ) {
                            victim.roundsUnableToAct = spell.CasterLevel;
                        }
                        if ( victim.roundsHelpless < spell.CasterLevel ) {
                            victim.roundsHelpless = spell.CasterLevel;
                        }
                    }
                }
            }

            return true;
        }

        public bool Cast_PlantDoor( Spell spell ) {
            // Any plant counts here, friendly or not, and the first one found ends the method.
            foreach ( Monster monst in monsters ) {
                if ( monst.Category == MonsterCategory.Plant ) {
                    Console.WriteLine( "The " + monst.FullName + " doesn't like you trying to hide inside it." );
                    return true;
                }
            }
            Console.WriteLine( "Pity there are no plants in a stone-walled dungeon." );
            return true;
        }

        public bool Cast_ProduceFire( Spell spell ) {
            if ( spell.Reversed ) {
                Console.WriteLine("Smokey Bear would be proud of you.");
            }
            else {
                // The damage is rolled and announced before the dispel check, so a dispelled blaze
                // still prints its damage.
                int firepower = DieRoll( DieType.d4 );
                Console.WriteLine( "You create a 12-foot-by-12-foot cheery blaze, which does " + firepower );
                Console.WriteLine( "damage points to everyone standing in it." );

                foreach ( Monster monst in monsters ) {
                    if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                        Console.WriteLine( "Unfortunately, " + MonsterFullNameWithOrdinal( monst, false ) + " dispels it." );

                        return true;
                    }
                }

                // Damage is dealt over a copy of the list because TakeDamage may change monsters.
                // Every monster is hit, friendly summons included.
                List<Monster> noobs = new List<Monster>( monsters );
                foreach ( Monster noob in noobs ) {
                    // The first false from TakeDamage stops the loop, and any later monsters are
                    // not damaged.
                    if ( noob.TakeDamage( firepower, DamageType.Heat, 1, null, 10, spell, null ) == false ) {
                        return false; // You died.
                    }
                }
            }

            return true;
        }

        public bool Cast_ProtectionFromLightning( Spell spell ) {
            // Same scaling as Protection from Fire, 10 and 12 per caster level, but this handler
            // runs no dispel scan before registering the effect.
            int fear = 10 * spell.CasterLevel;
            int fightingStrength = 12 * spell.CasterLevel;
            Console.WriteLine("The next " + fightingStrength + " points of electrical damage you take will be negated.");

            LastingEffect thisSpell = PutInLastingSpellsOnce( spell, fear, null, 0 );

            // Keeps the larger remaining absorption when two castings overlap, as the fire version
            // does.
            if ( thisSpell.extraData < fightingStrength ) {
                thisSpell.extraData = fightingStrength;
            }

            return true;
        }

        public bool Cast_RepelInsects( Spell spell ) {
            List<Monster> noobs = new List<Monster>( monsters ); // Because otherwise I get Collection-Was-Modified errors.
            bool anInsect = false;
            foreach ( Monster monst in noobs ) {
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 ) {
                    // Insects are found by name suffix, " beetle" or " ant", among hostile
                    // monsters only.
                    if ( monst.Name.EndsWith( " beetle" ) || monst.Name.EndsWith( " ant" ) ) {
                        // Set before the save, so a monster that breaks through still counts and
                        // suppresses the no-insect message.
                        anInsect = true;
                        // A successful save lets the insect through at the cost of d6 damage. A
                        // failed save pacifies it through cantAttackUnlessAttacked.
                        if ( monst.SaveVsMagic( 0, DamageType.Normal ) ) {
                            int shock = DieRoll( DieType.d6 );
                            Console.WriteLine( MonsterFullNameWithOrdinal( monst, true ) + " overcomes your barrier, but takes " + shock + " damage doing so." );

                            // A false from TakeDamage ends the handler immediately, and later
                            // insects are not processed.
                            if ( monst.TakeDamage( shock, DamageType.Normal, 1, null, 10, spell, null ) == false ) {
                                return false; // You died.
                            }
                        }
                        else {
                            Console.WriteLine( MonsterFullNameWithOrdinal( monst, true ) + " is repelled!  It stands at a distance watching you." );
                            monst.cantAttackUnlessAttacked = true;
                        }
                    }
                }
            }

            if ( anInsect == false ) {
                Console.WriteLine("Too bad none of your enemies here is an insect.");
            }
        
            return true;
        }

        public bool Cast_SpeakWithPlants( Spell spell ) {
            foreach ( Monster monst in monsters ) {
                // Only the first hostile plant with Intelligence 1 or more gets the dialogue,
                // which changes no state. With none, the static message from Speak With Animals is
                // reused.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.Intelligence >= 1 && monst.Category == MonsterCategory.Plant ) {
                    Console.WriteLine( "DRUID: Hi, how are you?" );
                    Console.WriteLine( "PLANT: Oh, lousy.  I haven't had anything to eat in over ten years." );
                    Console.WriteLine( "DRUID: Oh, I'm sorry to hear that." );
                    Console.WriteLine( "PLANT: Not as sorry as you're going to be." );
                    return true;
                }
            }
            Console.WriteLine( "You get a click, and then receive nothing but static." );
            return true;
        }

        public bool Cast_AnimalGrowth( Spell spell ) {
            // Druid casters double the value passed to the adjustment: 10 at level 5, against 5
            // for any other class.
            int fightingStrength = spell.SpellClass == CharClass.Druid ? (2*spell.CasterLevel) : spell.CasterLevel;

            foreach ( Monster monst in monsters ) {
                // A single dispel scan covers both the reversed and normal forms.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.DispelMagic( spell.CasterLevel ) ) {
                    Console.WriteLine( "You try to change the size of the animals present, but" );
                    Console.WriteLine( MonsterFullNameWithOrdinal( monst, false ) + " dispels it!" );

                    return true;
                }
            }

            // The reversed form shrinks hostile animals, and the normal form grows friendly ones.
            // Each stops after affecting eight.
            if ( spell.Reversed ) {
                int affected = 0;
                foreach ( Monster snackAppetizer in monsters ) {
                    if ( snackAppetizer.playerCharacterFriendlyRoundsRemaining <= 0 ) {
                        if ( snackAppetizer.Category == MonsterCategory.NonPersonMammal || snackAppetizer.Category == MonsterCategory.NonMammalAnimal ) {
                            // Integer halving truncates, so 15 hit points become 7. This happens
                            // on every casting even when the adjustment already exists.
                            snackAppetizer.HitPoints /= 2;
                            // The named adjustment, with 0.5 as its fourth argument, is added only
                            // once per monster. A second casting halves hit points again but adds
                            // no second adjustment.
                            if ( snackAppetizer.GetNamedAdjustment( spell.Name ) == null ) {
                                snackAppetizer.temporaryAdjustments.Add( new Monster.TemporaryAdjustment( 0, 0, 0, 0.5, fightingStrength, spell.Name ) );
                            }
                            affected++;
                            if ( affected >= 8 ) {
                                break;
                            }
                        }
                    }
                }
                if ( affected == 0 ) {
                    Console.WriteLine( "Unfortunately, there are no hostile animals here for the spell to affect." );
                }
                else {
                    Console.WriteLine( affected + " animals now have their damage & hit points cut in half!" );
                }
            }
            else {
                int affected = 0;
                foreach ( Monster grandma in monsters ) {
                    // Only friendly monsters with playerCharacterFriendlyRoundsRemaining above 0
                    // are grown, such as the summoned weasels.
                    if ( grandma.playerCharacterFriendlyRoundsRemaining > 0 ) {
                        if ( grandma.Category == MonsterCategory.NonPersonMammal || grandma.Category == MonsterCategory.NonMammalAnimal ) {
                            // Doubles current hit points on each casting, 9 to 18, while the named
                            // adjustment with factor 2 is added only the first time.
                            grandma.HitPoints *= 2;
                            if ( grandma.GetNamedAdjustment( spell.Name ) == null ) {
                                grandma.temporaryAdjustments.Add( new Monster.TemporaryAdjustment( 0, 0, 0, 2, fightingStrength, spell.Name ) );
                            }
                            affected++;
                            if ( affected >= 8 ) {
                                break;
                            }
                        }
                    }
                }
                if ( affected == 0 ) {
                    Console.WriteLine( "Unfortunately, there are no friendly animals here for the spell to affect." );
                }
                else {
                    Console.WriteLine( affected + " of your comrades now have their damage & hit points doubled!" );
                }
            }
           
            return true;
        }

        public bool Cast_AnimalSummoningII( Spell spell ) {
            Console.WriteLine( "I'm just gonna say you summon 12 giant weasels and be done with it." );

            MonsterCatalogEntry typeOfMonster = FindMonsterTypeByName( "giant weasel" );
            // Same summoning pattern as the first-level version, but with twelve weasels instead
            // of eight.
            for ( int i = 0; i < 12; i++ ) {
                Monster aMonster = new Monster( typeOfMonster, true );
                aMonster.playerCharacterFriendlyRoundsRemaining = int.MaxValue; // Stays friendly for good.

                AddMonsterWhileInCombat( aMonster );

                AssignNewAggroTarget( aMonster );
            }
            
            return true;
        }

        public bool Cast_AntiPlantShell( Spell spell ) {
            bool effectSeen = false;
            foreach ( Monster monst in monsters ) {
                // Every hostile plant is flagged; there is no cap on the count and no saving
                // throw.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.Category == MonsterCategory.Plant ) {
                    monst.cantAttackUnlessAttacked = true;
                    effectSeen = true;
                }
            }
            if ( effectSeen == true ) {
                Console.WriteLine( "None of the plants in the room can attack you now." );
            }
            else {
                Console.WriteLine( "Too bad there aren't any plants in the room!" );
            }
            return true;
        }

        public bool Cast_CommuneWithNature( Spell spell ) {
            Console.WriteLine("This spell only works outdoors, you know.");
            return true;
        }

        public bool Cast_ControlWinds( Spell spell ) {
            // Wind speed is three times the caster level, 21 at level 7. Nothing in the game state
            // changes.
            Console.WriteLine( "You turn the still air of the dungeon into a " + ( spell.CasterLevel * 3 ) + " mile per hour wind." );
            Console.WriteLine( "This doesn't affect anything standing on the ground." );
            return true;
        }

        public bool Cast_Moonbeam( Spell spell ) {
            Console.WriteLine("You summon a ray of moonlight into the room.");
            // The extra line appears only when monsters are present.
            if ( monsters.Count > 0 ) {
                Console.WriteLine("Too bad moonlight is harmless.");
            }
            return true;
        }

        public bool Cast_PassPlant( Spell spell ) {
            Console.WriteLine("You can now walk into any tree and come out another.");
            Console.WriteLine("Pity there aren't any trees growing out of the dungeon floor.");
            return true;
        }

        public bool Cast_TransmuteRockToMud( Spell spell ) {
            if ( spell.Reversed ) { // mudtorock
                Console.WriteLine("Pity there are no mud elementals for you to transmute into rock.");
            }
            else { // rocktomud
                Console.WriteLine( "The thin stones of the dungeon floor get all muddy.  Ew." );

                foreach ( Monster monst in monsters ) {
                    // Affects only hostile xorns that don't already carry the "rock to mud"
                    // adjustment, so repeated castings don't stack on the same xorn.
                    if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && monst.Name == "xorn" && monst.GetNamedAdjustment( "rock to mud" ) == null ) {
                        Console.WriteLine( "And so does " + MonsterFullNameWithOrdinal( monst, false ) + "." );
                        // The third adjustment argument is 8 minus the xorn's current AC. At AC -2
                        // it is 10, and at AC 1 it is 7.
                        int mostMud = 8 - monst.CurrentAC;
                        monst.temporaryAdjustments.Add( new Monster.TemporaryAdjustment( 0, 0, mostMud, 1.0, 1, "rock to mud" ) );
                    }
                }
            }
            return true;
        }

        public bool Cast_AnimalSummoningIII( Spell spell ) {
            Console.WriteLine("I'm just gonna say you summon 8 giant constrictor snakes and be done with it.");

            MonsterCatalogEntry typeOfMonster = FindMonsterTypeByName("giant constrictor snake");
            // Same summoning pattern as the other Animal Summoning handlers, with eight giant
            // constrictor snakes.
            for ( int i = 0; i < 8; i++ ) {
                Monster aMonster = new Monster( typeOfMonster, true );
                aMonster.playerCharacterFriendlyRoundsRemaining = int.MaxValue; // Stays friendly for good.

                AddMonsterWhileInCombat( aMonster );

                AssignNewAggroTarget( aMonster );
            }
            
            return true;
        }

        public bool Cast_AntiAnimalShell( Spell spell ) {
            bool effectSeen = false;
            foreach ( Monster monst in monsters ) {
                // The check is by category: Person, mammal, non-mammal animal, None and Mimic
                // count as animal matter, and Plant does not.
                if ( monst.playerCharacterFriendlyRoundsRemaining <= 0 && (
                       monst.Category == MonsterCategory.Person
                    || monst.Category == MonsterCategory.NonPersonMammal
                    || monst.Category == MonsterCategory.NonMammalAnimal
                    || monst.Category == MonsterCategory.None
                    || monst.Category == MonsterCategory.Mimic
                )) {
                    // Every hostile monster in those categories is flagged with no saving throw,
                    // and friendly ones are left alone.
                    monst.cantAttackUnlessAttacked = true;
                    effectSeen = true;
                }
            }
            // effectSeen is true only if at least one monster was flagged, which picks which of
            // the two messages is printed.
            if ( effectSeen == true ) {
                Console.WriteLine("None of the creatures made out of animal matter in the room can attack you now.");
            }
            else {
                Console.WriteLine("Too bad there aren't any monsters in the room made of animal matter!");
            }
            return true;
        }
    }
}
