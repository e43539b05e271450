/*
 * Each test drives the single shared MasterGame directly: it resets the hero and the room, swaps
 * MasterGame.rnd for a FixedRandom or a seeded Random, points Console input at a script of typed
 * lines and output at a buffer, and then checks the printed text and the game's fields. The death
 * test instead writes a save file and plays the whole program through GameRun until the death
 * banner appears. Because all tests share one game, the collection attribute keeps them from
 * running at once, and several tests clear the monster list when they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// The room loop and the fight: in-process through dungeon() with every roll at its highest
    /// (so each new room holds the last monster of the deepest table its dungeon level reaches),
    /// and the death through the whole game under a terminal; then the rules they rest on.
    /// </summary>
    [Collection ("game")]
    public class DungeonTests
    {
        /// <summary>
        /// Every call returns the same instance, so state left by one test is seen by the next
        /// unless it is reset.
        /// </summary>
        static MasterGame Game => MasterGame.Instance;

        /// <summary>A human fighter of the given level and hit die rolls, with a long sword.</summary>
        static void SetUpHero (int level, int hitDieRoll, int swordPlus)
        {
            var fighter = new CharClassInfo (CharClass.Fighter, level, 0, false, true, true, false);
            // At most nine hit die rolls are added, so a level 12 hero gets nine rolls of 10.
            for (int i = 0; i < Math.Min (level, 9); i++)
                fighter.hitDieRolls.Add (hitDieRoll);
            Game.classes = new[] { fighter };
            Game.stats = new[] { 17, 10, 10, 10, 10, 10, 10 };
            Game.name = "Gorbash";
            Game.race = CharRace.Human;
            Game.armor = null;
            Game.shields.Clear ();
            Game.shieldWorn = null;
            Game.weapons.Clear ();
            // The new sword is both wielded and added to the carried weapons, so the two stay in
            // step.
            Game.wielded = new Weapon (Game.FindWeaponTypeByName ("long sword"), swordPlus, swordPlus, Weapon.SpecialPower.None, false);
            Game.weapons.Add (Game.wielded);
            Game.wieldedInOffHand = null;
            Game.magicItems.Clear ();
            Game.lastingEffects.Clear ();
            Game.spells.Clear ();
            Game.poisons.Clear ();
            Game.monsters.Clear ();
            // Healing stops at MaxHP, as HealingStopsAtTheMaximum checks, so this fills the new
            // hero's hit points to exactly the maximum.
            Game.HealDamage (int.MaxValue);
        }

        /// <summary>Runs one trip with the typed lines; returns dungeon()'s result and the output.</summary>
        static bool Trip (string input, out string text)
        {
            var output = new StringWriter ();
            // dungeon() reads commands from Console.In and prints to Console.Out, so both must be
            // set before the call; neither is restored afterwards.
            Console.SetIn (new StringReader (input));
            Console.SetOut (output);
            bool alive = Game.dungeon ();
            text = output.ToString ();
            return alive;
        }

        [Fact]
        public void RoomsAdvanceAndRetreatAndARetreatFromRoomOneEndsTheTripAlive ()
        {
            // A level 12 fighter with 10 on each hit die and a +3 sword, strong enough to survive
            // the highest rolls on level 2.
            SetUpHero (12, 10, 3);
            MasterGame.rnd = new FixedRandom (true);

            // Level 2: rooms 1 and 2 hold giant spiders; flee forward from the first, back from
            // the second, go on to room 2 again and back, and leave from room 1; both are empty
            // on the way back.
            bool alive = Trip ("2\na\nr\na\nr\nr\n", out string text);

            Assert.True (alive);
            Assert.Equal (0, Game.room);
            // Only the first visit counts as entering room 2; the second visit prints the return
            // message instead.
            Assert.Equal (1, GameRun.Count (text, "You enter room number 2."));
            Assert.Contains ("You return to room number 2.", text);
            Assert.Contains ("You return to room number 1.", text);
            Assert.Contains ("Saying goodbye to the dungeon", text);
        }

        [Fact]
        public void AFightIsWon ()
        {
            SetUpHero (12, 10, 3);
            MasterGame.rnd = new FixedRandom (true);

            // Level 2, four attacks, then r to leave once the room is empty.
            bool alive = Trip ("2\nk\nk\nk\nk\nr\n", out string text);

            Assert.True (alive);
            Assert.Contains ("Oh no!  2 giant spiders!", text);
            Assert.Contains ("You hit the first giant spider!", text);
            Assert.Contains ("The giant spider is dead!!", text);
            Assert.Contains ("The room is empty", text);
        }

        [Fact]
        public void AFightIsLostAndTheGameShowsTheDeathMessage ()
        {
            // The save replaces the temporary file's contents, and its path is typed in right
            // after the first answer.
            string save = WriteSave (Path.GetTempFileName ());
            // Restore a 1-hit-point fighter, keep the sword, pass the sheet, go to level 10 and
            // attack or advance until something kills him.
            string input = "y" + save + "\nn1\n 10\n";
            // Forty rounds of attack and advance are queued, so the input does not run out before
            // the hero dies.
            for (int i = 0; i < 40; i++)
                input += "k\na\n";

            string output = GameRun.Play (input, "Y O U ' R E   D E A D", 1, 120);

            Assert.Contains ("welcome to level 10 of the dungeons of dragons!", output);
            Assert.Contains ("Y O U ' R E   D E A D", output);
        }

        /// <summary>Writes the save file of a 1st-level human fighter with 1 hit point.</summary>
        static string WriteSave (string path)
        {
            // The lines must follow the exact order the game reads a save in; a missing or moved
            // line shifts every field after it.
            using (var sw = new StreamWriter (path))
            {
                sw.WriteLine (MasterGame.CURRENT_SAVE_FILE_SCHEMA);
                sw.WriteLine ("Gorbash");
                sw.WriteLine ((int)Alignment.ChaoticGood);
                sw.WriteLine (1);
                var fighter = new CharClassInfo (CharClass.Fighter, 1, 0, false, true, true, false);
                // A single hit die roll of 1 is what leaves this fighter with 1 hit point.
                fighter.hitDieRolls.Add (1);
                fighter.Serialize (sw);
                sw.WriteLine (false);
                sw.WriteLine ((int)CharRace.Human);
                sw.WriteLine ((int)SocialClass.UpperMiddleClass);
                // Seven pairs of lines, one pair for each of the seven stats that SetUpHero also
                // sets.
                for (int i = 0; i < 7; i++)
                {
                    sw.WriteLine (10);
                    sw.WriteLine (0);
                }
                sw.WriteLine (0);
                sw.WriteLine (false);
                sw.WriteLine (1050);
                sw.WriteLine (false);
                sw.WriteLine (0);
                sw.WriteLine (1);
                // The sword is written with the Weapon's own Serialize, so its format matches
                // whatever the loader expects.
                new Weapon (Game.FindWeaponTypeByName ("long sword"), 3, 3, Weapon.SpecialPower.None, false).Serialize (sw);
                sw.WriteLine (0);
                sw.WriteLine (0);
            }
            return path;
        }

        [Fact]
        public void MonstersForADungeonLevelComeFromThatLevelsTables ()
        {
            // Every name the level I to III tables can give, and their stand-ins.
            MasterGame.rnd = new Random (4);
            var possible = new HashSet<string> { "wandering monster", "wandering monster mark II", "wandering monster mark III" };
            for (int i = 0; i < 3000; i++)
            {
                possible.Add (Monster.MonsterLevelI (out _));
                possible.Add (Monster.MonsterLevelII (out _));
                possible.Add (Monster.MonsterLevelIII (out _));
            }
            Game.dungeonLevel = 1;
            var drawn = new HashSet<string> ();
            for (int i = 0; i < 300; i++)
                drawn.Add (Game.GenerateWanderingMonster ().Name);
            // Every drawn name must be one of the possible ones, while the count check below makes
            // sure the draws vary.
            Assert.Subset (possible, drawn);
            Assert.True (drawn.Count > 10);

            // Highest rolls on level 1: monster level III, its last entry, the most appearing (d4).
            MasterGame.rnd = new FixedRandom (true);
            Game.monsters.Clear ();
            Game.GenerateMonstersForRoom ();
            // With every roll at its highest, all four monsters of the group share one name.
            Assert.Equal (new[] { "giant weasel", "giant weasel", "giant weasel", "giant weasel" }, Game.monsters.ConvertAll (m => m.Name).ToArray ());

            // Lowest rolls on level 20: monster level V (nothing lower that deep), its first entry.
            MasterGame.rnd = new FixedRandom (false);
            Game.dungeonLevel = 20;
            Game.monsters.Clear ();
            Game.GenerateMonstersForRoom ();
            // Assert.Single fails unless exactly one monster was made, and returns it for the name
            // check.
            Assert.Equal ("xeroc", Assert.Single (Game.monsters).Name);
            Game.monsters.Clear ();
        }

        [Fact]
        public void APotionOfAnimalControlTurnsTheAnimalOnItsComrade ()
        {
            SetUpHero (12, 10, 0);
            MasterGame.rnd = new FixedRandom (false);
            Monster rat = new Monster (Game.FindMonsterTypeByName ("giant rat"));
            Monster orc = new Monster (Game.FindMonsterTypeByName ("orc"));
            // The orc is the only other monster, so it is the one target the controlled rat can
            // turn on.
            Game.monsters.AddRange (new[] { orc, rat });
            Game.magicItems.Add (new GeneralMagicItem ("potion of animal control", 500, 250, new List<MagicItemWearSlot> (), CharClass.Fighter));

            string text = GameRun.Fight ("v\n1\na\na\na\n");

            Assert.Contains ("You try to control 1 of the critters here.", text);
            Assert.Contains ("The giant rat is yours to command!", text);
            // The controlled rat's target is the orc object itself, not a copy.
            Assert.Same (orc, rat.aggroTarget);
            // The potion is used up by drinking it.
            Assert.Empty (Game.magicItems);
        }

        [Fact]
        public void TwoMonstersOfOneKindAreToldApartByOrdinal ()
        {
            Game.monsters.Clear ();
            foreach (string name in new[] { "orc", "kobold", "orc" })
                Game.monsters.Add (new Monster (Game.FindMonsterTypeByName (name)));

            // With true the ordinal name is capitalized and starts the sentence; the orcs count
            // apart from the kobold between them.
            Assert.Equal ("The first orc", Game.MonsterFullNameWithOrdinal (Game.monsters[0], true));
            Assert.Equal ("the second orc", Game.MonsterFullNameWithOrdinal (Game.monsters[2], false));
            // A monster with no other of its kind gets no ordinal.
            Assert.Equal ("the kobold", Game.MonsterFullNameWithOrdinal (Game.monsters[1], false));
            Assert.Equal ("orcs", Game.Plural ("orc"));
            Assert.Equal ("dwarves", Game.Plural ("dwarf"));
            Assert.Equal ("pairs of pants", Game.Plural ("pair of pants"));
            Game.monsters.Clear ();
        }

        [Fact]
        public void HealingStopsAtTheMaximum ()
        {
            SetUpHero (3, 8, 0);
            Console.SetOut (new StringWriter ());
            int max = Game.MaxHP;

            // 10 damage then 4 healed leaves max minus 6, and the next 100 points stop at max.
            Game.PlayerTakeDamage (10, 1, DamageType.Normal, true);
            Game.HealDamage (4);
            Assert.Equal (max - 6, Game.HP);
            Game.HealDamage (100);
            Assert.Equal (max, Game.HP);

            Game.PlayerTakeDamage (10, 1, DamageType.Normal, true);
            // From max minus 10 this heals all but 3 points, not 3 points.
            Game.HealAllDamageExcept (3);
            Assert.Equal (max - 3, Game.HP);
        }

        [Fact]
        public void ALastingEffectEndsWhenItsRoundsRunOut ()
        {
            SetUpHero (3, 8, 0);
            var output = new StringWriter ();
            Console.SetOut (output);
            // Bless lasts 2 rounds; turn wood lasts int.MaxValue rounds, so two ticks cannot end
            // it.
            Game.lastingEffects.Add (new MasterGame.LastingEffect ("bless", null, 2));
            Game.lastingEffects.Add (new MasterGame.LastingEffect ("turn wood", null, int.MaxValue));

            // After one tick bless has one round left, so both effects remain.
            Assert.True (Game.TickDownLongTermSpellsByOneRound ());
            Assert.Equal (2, Game.lastingEffects.Count);
            Assert.True (Game.TickDownLongTermSpellsByOneRound ());

            Assert.Equal ("turn wood", Assert.Single (Game.lastingEffects).name);
            Assert.Contains ("Your bless wears off.", output.ToString ());
            Game.lastingEffects.Clear ();
        }

        [Fact]
        public void APoisonedWeaponTakesADoseAndLosesItOnAHit ()
        {
            SetUpHero (12, 10, 0);
            Console.SetOut (new StringWriter ());
            // One dose of poison A, chosen below by typing 1.
            Game.poisons[WeaponPoison.A] = 1;
            Console.SetIn (new StringReader ("1\n"));

            Game.PutPoisonOnWieldedWeapon ();

            Assert.Equal (WeaponPoison.A, Game.wielded.poison);
            // Using the last dose removes poison A from the dictionary rather than leaving a count
            // of 0.
            Assert.Empty (Game.poisons);
            // With no doses left nothing can be chosen, so the result is None.
            Assert.Equal (WeaponPoison.None, Game.ChoosePoisonToPutOnWeapon ());

            // A hit with it leaves half the strength on the weapon.
            MasterGame.rnd = new FixedRandom (true);
            // Level 2 again: one attack on the first spider, then retreat.
            bool alive = Trip ("2\nk\nr\n", out string text);
            Assert.True (alive);
            Assert.Contains ("Some of the poison on your weapon got transferred to the wound.", text);
            Assert.Equal (WeaponPoison.A_halfStrength, Game.wielded.poison);
        }
    }
}
