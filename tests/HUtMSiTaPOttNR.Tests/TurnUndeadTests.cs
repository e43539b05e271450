using System;
using System.IO;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// Turning undead, in-process: the fight's opening turn attempt, and the rules of the turning
    /// matrix that TurnUndead follows.
    /// </summary>
    [Collection ("game")]
    public class TurnUndeadTests : IDisposable
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>The other tests get ordinary rolls back.</summary>
        public void Dispose () => MasterGame.rnd = new Random ();

        static void SetUp (CharClass charClass, int level, bool highRolls, params string[] monsterNames)
        {
            MasterGame.rnd = new FixedRandom (highRolls);
            Game.classes = new[] { new CharClassInfo (charClass, level, 0, false, true, true, false) };
            Game.classes[0].hitDieRolls.Add (8);
            Game.stats = new[] { 12, 12, 15, 12, 12, 12, 12 };
            Game.HealDamage (int.MaxValue);
            Game.room = 1;
            Game.monsters.Clear ();
            foreach (string name in monsterNames)
                Game.monsters.Add (new Monster (Game.FindMonsterTypeByName (name)));
        }

        /// <summary>The fight's opening turning attempt; the hero then flees whatever is left.</summary>
        static string Turn () => GameRun.Fight ("a\n");

        [Fact]
        public void AClericTurnsTheSkeletonThatAClosetLetsOut ()
        {
            // The lowest roll opens the closet on its skeleton (1 in 5) and starts the fight.
            SetUp (CharClass.Cleric, 4, false);
            var output = new StringWriter ();
            Console.SetOut (output);

            Assert.True (Game.OpenUnlockedCloset ());

            string text = output.ToString ();
            Assert.Contains ("you try to turn the beast.", text);
            Assert.Contains ("is turned, and flees from your holy presence!", text);
            Assert.Empty (Game.monsters);
        }

        [Fact]
        public void TooLowALevelTurnsNothingEvenOnATwenty ()
        {
            SetUp (CharClass.Cleric, 1, true, "wraith");

            string text = Turn ();
            Assert.Contains ("you try to turn the beast.", text);
            Assert.Contains ("doesn't seem to be paying attention", text);
            Assert.DoesNotContain ("is turned", text);
            // The same cleric turns a skeleton on 10 or more.
            Assert.Equal (10, MasterGame.RollNeededToTurnUndead (1, UndeadTurningType.Skeleton));
        }

        [Fact]
        public void HighLevelsDestroyAndDStarDestroysMore ()
        {
            // Lowest rolls: 2d6 gives 2 affected, and D* (7-12) gives 7.
            string[] nine = { "skeleton", "skeleton", "skeleton", "skeleton", "skeleton", "skeleton", "skeleton", "skeleton", "skeleton" };
            SetUp (CharClass.Cleric, 6, false, nine);
            string text = Turn ();
            Assert.Equal (2, GameRun.Count (text, "crumbles to dust!"));
            Assert.DoesNotContain ("is turned", text);
            Assert.True (Game.classes[0].XP > 0);

            SetUp (CharClass.Cleric, 8, false, nine);
            text = Turn ();
            Assert.Equal (7, GameRun.Count (text, "crumbles to dust!"));
            // Each keeps the ordinal it had before any of them left.
            Assert.Contains ("The seventh skeleton is blasted", text);
        }

        [Fact]
        public void APaladinTurnsAsAClericTwoLevelsLower ()
        {
            SetUp (CharClass.Paladin, 6, false, "skeleton");
            Assert.Equal (4, Game.ClericLevelForUndeadTurning ());
            // A 4th-level cleric turns skeletons (T) where a 6th-level one destroys them.
            Assert.Contains ("is turned", Turn ());
            Assert.Empty (Game.monsters);

            // Below 3rd level a paladin does not try at all.
            SetUp (CharClass.Paladin, 2, true, "skeleton");
            Assert.Equal (0, Game.ClericLevelForUndeadTurning ());
            Assert.DoesNotContain ("you try to turn", Turn ());
        }

        [Fact]
        public void MonstersThatAreNotUndeadAreNotAffected ()
        {
            SetUp (CharClass.Cleric, 8, false, "skeleton", "orc", "gnoll");

            string text = Turn ();

            Assert.Contains ("The skeleton is blasted", text);
            Assert.Contains ("The orc attacks", text);
            Assert.Contains ("The gnoll attacks", text);
        }
    }
}
