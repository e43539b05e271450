using System;
using System.IO;
using System.Linq;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// The 7th-level magic-user spells, cast in combat by a 14th-level magic-user through the
    /// spell catalog, as the fight's cast-spell action does, and the tables that lower spells
    /// roll on.
    /// </summary>
    [Collection ("game")]
    public class MagicUser7Tests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>A 14th-level magic-user facing the given monsters, with nothing else going on.</summary>
        static void SetUp (params Monster[] foes)
        {
            MasterGame.rnd = new Random (7);
            Game.name = "Tenser";
            Game.classes = new[] { new CharClassInfo (CharClass.MagicUser, 14, 1500000, false, true, true, false) };
            Game.lastingEffects.Clear ();
            Game.antiMagicFieldActive = false;
            Game.spellBeingCast = null;
            Game.monsters.Clear ();
            Game.monsters.AddRange (foes);
        }

        /// <summary>The catalog's spell of that name, as memorised by the hero.</summary>
        static Spell FromCatalog (string name)
        {
            SpellCatalogEntry entry = Game.spellCatalogMagicUser[6].Single (e => e.name == name);
            return new Spell (entry, CharClass.MagicUser, 7, 14, false, Game.classes[0]);
        }

        static Monster NewMonster (string name, int hitPoints)
        {
            var monster = new Monster (Game.FindMonsterTypeByName (name));
            monster.MaxHP = hitPoints;
            monster.HitPoints = hitPoints;
            return monster;
        }

        /// <summary>Casts the spell in combat once its casting time is up; returns what it printed.</summary>
        static string Cast (Spell spell, string input = "")
        {
            var output = new StringWriter ();
            Console.SetIn (new StringReader (input));
            Console.SetOut (output);
            Assert.True (Game.CastSpellInCombat (spell, true));
            return output.ToString ();
        }

        [Fact]
        public void PowerWordStunFromTheCatalogStunsTheMonsterInCombat ()
        {
            Monster orc = NewMonster ("orc", 6);
            SetUp (orc);
            Spell spell = FromCatalog ("power word, stun");

            string output = Cast (spell);

            Assert.Contains ("You point at the orc and utter a single word of power!", output);
            Assert.InRange (orc.roundsUnableToAct, 4, 16);
            Assert.Contains ("It staggers, stunned, for " + orc.roundsUnableToAct + " rounds.", output);
        }

        [Theory]
        [InlineData (1, 4, 16)]
        [InlineData (30, 4, 16)]
        [InlineData (31, 2, 8)]
        [InlineData (60, 2, 8)]
        [InlineData (61, 1, 4)]
        [InlineData (90, 1, 4)]
        [InlineData (91, 0, 0)]
        [InlineData (200, 0, 0)]
        public void PowerWordStunLastsByHitPointsAndPassesOverMoreThan90 (int hitPoints, int fewest, int most)
        {
            SetUp ();
            Spell spell = FromCatalog ("power word, stun");
            // Enough casts that a roll from the neighbouring band would show.
            for (int i = 0; i < 40; i++)
            {
                Monster troll = NewMonster ("troll", hitPoints);
                Game.monsters.Clear ();
                Game.monsters.Add (troll);

                string output = Cast (spell);

                Assert.InRange (troll.roundsUnableToAct, fewest, most);
                if (most == 0)
                    Assert.Contains ("too hale and hearty", output);
            }
        }

        [Fact]
        public void MagicJarAndTheReincarnationsRollOnTheirTables ()
        {
            // Each cast rolls 100 first, for the spell failure that only clerics and druids risk.
            // An intelligence of 18 against the orc's 8 makes its save 19, so an 18 fails it.
            Monster orc = NewMonster ("orc", 6);
            SetUp (orc);
            Game.stats = new[] { 12, 18, 15, 12, 12, 12, 12 };
            MasterGame.rnd = new ScriptedRandom (100, 18, 100, 12, 100, 50, 100, 90, 98);
            string output = Cast (new Spell (Game.spellCatalogMagicUser[4].Single (e => e.name == "magic jar"), CharClass.MagicUser, 5, 14, false, Game.classes[0]));
            Assert.Contains ("Your victim now fights for you.", output);
            Assert.True (orc.playerCharacterFriendlyRoundsRemaining > 0);

            // 12 is an elf on the magic-user's table; the druid's gives a human for 50, and
            // sends 90 to the magic-user's table, where 98 is a troll.
            output = Cast (new Spell (Game.spellCatalogMagicUser[5].Single (e => e.name == "reincarnation"), CharClass.MagicUser, 6, 14, false, Game.classes[0]));
            Assert.Contains ("back to life as a elf in", output);
            Spell reincarnate = new Spell (Game.spellCatalogDruid[6].Single (e => e.name == "reincarnate"), CharClass.Druid, 7, 14, false, Game.classes[0]);
            Assert.Contains ("back to life as a human in", Cast (reincarnate));
            Assert.Contains ("back to life as a troll in", Cast (reincarnate));
        }

        [Fact]
        public void RakshasasAndGrayOozesShrugOffThe7thLevelSpells ()
        {
            Monster rakshasa = NewMonster ("rakshasa", 20);
            SetUp (rakshasa);
            string output = Cast (FromCatalog ("power word, stun"));
            Assert.Contains ("Spells below 8th level do not affect rakshasas.", output);
            Assert.Equal (0, rakshasa.roundsUnableToAct);

            Monster ooze = NewMonster ("gray ooze", 20);
            Monster orc = NewMonster ("orc", 40);
            SetUp (ooze, orc);
            output = Cast (FromCatalog ("reverse gravity"));
            Assert.Contains ("Except the gray ooze.  Spells do not harm gray ooze.", output);
            Assert.Equal (20, ooze.HitPoints);
            Assert.InRange (orc.HitPoints, 40 - 18, 40 - 3);
        }
    }
}
