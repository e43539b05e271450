using System;
using System.IO;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// The 9th-level magic-user spells, in-process: one cast from combat through the spell
    /// catalog, then the rules of power word, kill and meteor swarm and the immunities.
    /// </summary>
    [Collection ("game")]
    public class MagicUser9Tests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>An 18th-level magic-user facing the named monsters.</summary>
        static void SetUp (bool highRolls, params string[] monsterNames)
        {
            MasterGame.rnd = new FixedRandom (highRolls);
            Game.classes = new[] { new CharClassInfo (CharClass.MagicUser, 18, 0, false, true, true, false) };
            Game.stats = new[] { 12, 17, 12, 12, 12, 12, 12 };
            Game.room = 1;
            Game.lastingEffects.Clear ();
            Game.spellBeingCast = null;
            Game.monsters.Clear ();
            foreach (string name in monsterNames)
                Game.monsters.Add (new Monster (Game.FindMonsterTypeByName (name)));
        }

        /// <summary>The 9th-level spell of that name, memorised by the hero.</summary>
        static Spell NinthLevel (string name)
        {
            SpellCatalogEntry entry = Array.Find (Game.spellCatalogMagicUser[8], e => e.name == name);
            return new Spell (entry, CharClass.MagicUser, 9, 18, false, Game.classes[0]);
        }

        /// <summary>Casts the spell in combat with the given answers typed; returns what it printed.</summary>
        static string Cast (Spell spell, string input)
        {
            Console.SetIn (new StringReader (input));
            var output = new StringWriter ();
            Console.SetOut (output);
            Assert.True (Game.CastSpellInCombat (spell, true));
            return output.ToString ();
        }

        static Monster WithHitPoints (Monster monster, int hitPoints)
        {
            monster.MaxHP = hitPoints;
            monster.HitPoints = hitPoints;
            return monster;
        }

        [Fact]
        public void AMagicMissileVolleyEndsWhenItsTargetDies ()
        {
            SetUp (true, "orc");
            WithHitPoints (Game.monsters[0], 1);
            SpellCatalogEntry entry = Array.Find (Game.spellCatalogMagicUser[0], e => e.name == "magic missile");

            // An 18th-level caster fires 9 missiles; the first kills the orc.
            string text = Cast (new Spell (entry, CharClass.MagicUser, 1, 18, false, Game.classes[0]), "");

            Assert.Equal (1, GameRun.Count (text, "Twang!"));
            Assert.Equal (1, GameRun.Count (text, "The orc is dead!!"));
        }

        [Fact]
        public void AMeteorSwarmCastInCombatClearsTheRoom ()
        {
            SetUp (true, "orc", "orc");
            Spell spell = NinthLevel ("meteor swarm");
            Console.SetIn (new StringReader ("1\n"));
            var output = new StringWriter ();
            Console.SetOut (output);

            // The fight starts the cast, and at the round's end runs the spell as combat() does.
            Assert.True (Game.CastSpellInCombat (spell));
            Assert.Same (spell, Game.spellBeingCast);
            Assert.True (Game.spellBeingCast.CastDelegate (Game.spellBeingCast));

            string text = output.ToString ();
            Assert.Contains ("4 blazing meteors streak across the room!", text);
            Assert.Contains ("A meteor strikes the first orc", text);
            Assert.Contains ("All clear.", text);
            Assert.Empty (Game.monsters);
            Assert.True (Game.classes[0].XP > 0);
        }

        [Fact]
        public void PowerWordKillSlaysOneUpToSixtyOrTensUpToAHundredTwenty ()
        {
            SetUp (false);
            Game.monsters.Add (WithHitPoints (new Monster (Game.FindMonsterTypeByName ("ogre")), 60));
            Cast (NinthLevel ("power word, kill"), "1\n");
            Assert.Empty (Game.monsters);

            SetUp (false);
            Game.monsters.Add (WithHitPoints (new Monster (Game.FindMonsterTypeByName ("ogre")), 61));
            Assert.Contains ("more than 60 hit points", Cast (NinthLevel ("power word, kill"), "1\n"));
            Assert.Single (Game.monsters);

            // Twelve of the thirteen tens use up the 120; the eleven is too many for the word.
            SetUp (false);
            for (int i = 0; i < 13; i++)
                Game.monsters.Add (WithHitPoints (new Monster (Game.FindMonsterTypeByName ("orc")), 10));
            Game.monsters.Add (WithHitPoints (new Monster (Game.FindMonsterTypeByName ("gnoll")), 11));
            Cast (NinthLevel ("power word, kill"), "2\n");
            Assert.Equal (new[] { "orc", "gnoll" }, Game.monsters.ConvertAll (m => m.Name).ToArray ());
        }

        [Fact]
        public void AMeteorSavedAgainstDoesHalfDamage ()
        {
            // Highest rolls: every 10d4 meteor does 40, and a d20 of 20 saves unless the
            // monster's saves are 20 worse.
            SetUp (true);
            Monster saver = WithHitPoints (new Monster (Game.FindMonsterTypeByName ("ogre")), 500);
            Monster loser = WithHitPoints (new Monster (Game.FindMonsterTypeByName ("ogre")), 500);
            loser.temporaryAdjustments.Add (new Monster.TemporaryAdjustment (0, -20, 0, 1.0, 10, "doomed"));
            Game.monsters.Add (saver);
            Game.monsters.Add (loser);

            string text = Cast (NinthLevel ("meteor swarm"), "x\n1\n");

            // Four meteors strike the two in turn.
            Assert.Contains ("That's not right!", text);
            Assert.Contains ("makes its saving throw, for 20 damage!", text);
            Assert.Equal (500 - 2 * 20, saver.HitPoints);
            Assert.Equal (500 - 2 * 40, loser.HitPoints);
        }

        [Fact]
        public void GrayOozeAndMagicResistanceStopTheWord ()
        {
            SetUp (false, "gray ooze");
            Assert.Contains ("spells do not harm gray ooze", Cast (NinthLevel ("power word, kill"), "1\n"));
            Assert.Single (Game.monsters);

            // A mezzodaemon resists a 9th-level spell 55% of the time, 20% against an 18th-level
            // caster, and the lowest roll falls inside that.
            SetUp (false, "mezzodaemon");
            Assert.Contains ("Your spell totally failed", Cast (NinthLevel ("power word, kill"), "1\n"));
            Assert.Single (Game.monsters);
        }
    }
}
