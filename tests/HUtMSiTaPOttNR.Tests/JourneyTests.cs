using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// Jobs 6, 13 and 14 along the way the program joins them: spells picked after a restore,
    /// a chest's gold and the experience it brings, and the way out through resell to the save.
    /// </summary>
    [Collection ("game")]
    public class JourneyTests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>A human hero of the given classes with a +5 long sword and nothing else.</summary>
        static void SetUpHero (CharRace race, params CharClassInfo[] classes)
        {
            Game.name = "Wanda";
            Game.alignment = Alignment.Neutral;
            Game.race = race;
            Game.socialClass = SocialClass.UpperMiddleClass;
            Game.bardToBe = false;
            Game.diseases = 0;
            Game.mummyRottingDisease = false;
            Game.classes = classes;
            Game.stats = new[] { 17, 17, 12, 12, 16, 10, 10 };
            Game.exceptionalStats = new int[7];
            Game.gold = 100;
            Game.armor = null;
            Game.shields.Clear ();
            Game.shieldWorn = null;
            Game.weapons.Clear ();
            Game.wielded = null;
            Game.wieldedInOffHand = null;
            Game.weapons.Add (new Weapon (Game.FindWeaponTypeByName ("long sword"), 5, 5, Weapon.SpecialPower.None, false));
            Game.magicItems.Clear ();
            Game.poisons.Clear ();
            Game.spells.Clear ();
            Game.lastingEffects.Clear ();
            Game.monsters.Clear ();
            Game.HealDamage (int.MaxValue);
        }

        static CharClassInfo Class (CharClass charClass, int level, int hitDieRoll)
        {
            var cci = new CharClassInfo (charClass, level, 0, false, true, true, false);
            for (int i = 0; i < level; i++)
                cci.hitDieRolls.Add (hitDieRoll);
            return cci;
        }

        static string Save ()
        {
            string path = Path.GetTempFileName ();
            Console.SetIn (new StringReader (path + "\n"));
            Console.SetOut (new StringWriter ());
            Game.SaveFile ();
            return path;
        }

        [Fact]
        public void ARestoredMagicUserMemorisesTheSpellsPicked ()
        {
            CharClassInfo mage = Class (CharClass.MagicUser, 1, 4);
            mage.spellBook = new[] { new List<string> { "feather fall", "magic missile" } };
            SetUpHero (CharRace.Human, mage);
            string path = Save ();

            // Restore, no buying, pick the second spell, confirm.
            string output = GameRun.Play ("y" + path + "\nn2\ny", "--More--", 1, 30);

            Assert.Contains ("[1] feather fall", output);
            Assert.Contains ("[2] magic missile", output);
            Assert.Matches (@"You now have the following 1st level magic-user spell\(s\):\r?\nmagic missile", output);
        }

        [Fact]
        public void AChestsGoldIsKeptAndEnoughExperienceEarnsTheNextLevel ()
        {
            CharClassInfo fighter = Class (CharClass.Fighter, 1, 10);
            fighter.XP = 1950;
            SetUpHero (CharRace.Human, fighter);
            // Room 1: no pit, a chest, no monsters; the chest: no coffer joke, gold, 60 of it.
            MasterGame.rnd = new ScriptedRandom (2, 1, 1, 2, 20, 60);
            var output = new StringWriter ();
            Console.SetIn (new StringReader ("1\nc\nr\n"));
            Console.SetOut (output);
            try
            {
                Assert.True (Game.dungeon ());
                // What resell does first with the trip's gain.
                Game.EarnXP ((int)(Game.gold - Game.goldAtStartOfDungeon));
            }
            finally
            {
                MasterGame.rnd = new Random ();
            }

            Assert.Contains ("In the treasure chest, you find:" + Environment.NewLine + "60 gold pieces.", output.ToString ());
            Assert.Equal (160, Game.gold);
            Assert.True (fighter.XP >= Game.classCatalog[(int)CharClass.Fighter].XPRequiredForLevel (2));
            Assert.Contains ("progress to the next level as a fighter!", output.ToString ());
            Assert.False (fighter.earningXP);
        }

        [Fact]
        public void ASecretDoorIsFoundAndLeadsToASecretRoomsTreasure ()
        {
            SetUpHero (CharRace.Human, Class (CharClass.Fighter, 1, 10));
            // Room 1: no pit, a secret door, no monsters; the search rolls a 1.
            MasterGame.rnd = new ScriptedRandom (2, 3, 1, 1);
            var output = new StringWriter ();
            Console.SetIn (new StringReader ("1\ns\ns\nr\n"));
            Console.SetOut (output);
            try
            {
                Assert.True (Game.dungeon ());
            }
            finally
            {
                MasterGame.rnd = new Random ();
            }

            string text = output.ToString ();
            Assert.Contains ("A secret door!" + Environment.NewLine + "Behind which is a secret room, containing:", text);
            // Once found, the door is gone: the second search finds nothing.
            Assert.Contains ("You didn't find any secret door.", text.Substring (text.IndexOf ("A secret door!")));
        }

        [Fact]
        public void LeavingAliveSellsTheLootAndSavesTheHero ()
        {
            SetUpHero (CharRace.Dwarf, Class (CharClass.Fighter, 9, 10));
            Game.magicItems.Add (new GeneralMagicItem ("potion of healing", 400, 200, new List<MagicItemWearSlot> (), CharClass.Fighter));
            string path = Save ();
            string saveAs = Path.GetTempFileName ();

            // Restore, no buying, wield the sword, a key for --More--, level 1, leave from room 1
            // (a second r in case a pit dropped the hero into room 2), keep the sword, sell the
            // potion, keep the alignment, save. A monster that latches on in room 1 keeps the hero
            // in, so the run is tried anew.
            string output = "";
            for (int attempt = 0; attempt < 3 && !output.Contains ("Saved as"); attempt++)
                output = GameRun.Play ("y" + path + "\nn1\nx1\nr\nr\nnyny" + saveAs + "\n", "Saved as", 1, 30);

            Assert.Contains ("Congratulations!  You have made it to the light of day!", output);
            Assert.Contains ("Do you want to sell your potion of healing for 400 gp", output);
            Assert.Contains ("Want to save this character", output);
            // LoadFile adds to the lists, so they start empty.
            SetUpHero (CharRace.Human);
            Game.weapons.Clear ();
            Console.SetIn (new StringReader (saveAs + "\n"));
            Console.SetOut (new StringWriter ());
            Assert.True (Game.LoadFile ());
            Assert.Empty (Game.magicItems);
            Assert.Equal ("+5 magic long sword", Assert.Single (Game.weapons).FullName);
            Assert.True (Game.gold >= 500, output);
        }
    }
}
