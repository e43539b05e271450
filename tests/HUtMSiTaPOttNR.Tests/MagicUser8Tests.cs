using System;
using System.IO;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// The 8th-level magic-user spells, in-process: one cast from combat through the spell
    /// catalog, then the rules their branches rest on.
    /// </summary>
    [Collection ("game")]
    public class MagicUser8Tests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>A magic-user of the given level facing the named monsters.</summary>
        static Monster[] SetUp (int level, bool highRolls, params string[] monsterNames)
        {
            MasterGame.rnd = new FixedRandom (highRolls);
            Game.classes = new[] { new CharClassInfo (CharClass.MagicUser, level, 0, false, true, true, false) };
            Game.stats = new[] { 12, 18, 12, 12, 12, 12, 12 };
            Game.monsters.Clear ();
            Game.lastingEffects.Clear ();
            Game.antiMagicFieldActive = false;
            Game.employedResurrectionOrDestruction = false;
            foreach (string name in monsterNames)
                Game.monsters.Add (new Monster (Game.FindMonsterTypeByName (name)));
            return Game.monsters.ToArray ();
        }

        /// <summary>The spell as the catalog makes it for the hero's magic-user class.</summary>
        static Spell Spell (string name)
        {
            SpellCatalogEntry entry = Array.Find (Game.spellCatalogMagicUser[7], e => e.name == name);
            return new Spell (entry, CharClass.MagicUser, 8, Game.classes[0].level, false, Game.classes[0]);
        }

        static string Cast (string name)
        {
            var output = new StringWriter ();
            Console.SetOut (output);
            Assert.True (Spell (name).CastDelegate (Spell (name)));
            return output.ToString ();
        }

        static void SetHitPoints (Monster monster, int hitPoints)
        {
            monster.MaxHP = hitPoints;
            monster.HitPoints = hitPoints;
        }

        [Fact]
        public void TheClenchedFistCastInCombatStrikesAndBarsOtherSpells ()
        {
            Monster ogre = SetUp (16, true, "ogre")[0];
            var output = new StringWriter ();
            Console.SetOut (output);

            Assert.True (Game.CastSpellInCombat (Spell ("Bigby's clenched fist"), true));

            Monster fist = Game.monsters.Find (m => m.Name == "Bigby's clenched fist");
            Assert.NotNull (fist);
            Assert.Equal (16, fist.playerCharacterFriendlyRoundsRemaining);
            Assert.Same (ogre, fist.aggroTarget);

            // A 20 on the fist's d20 is a crushing blow: 4d6 and stunned for 3 rounds.
            int before = ogre.HitPoints;
            fist.PreAttacksSpecialActionVsMonsterDelegate (fist, ogre, out bool attacksToo);
            Assert.False (attacksToo);
            Assert.Equal (before - 24, ogre.HitPoints);
            Assert.Equal (3, ogre.roundsUnableToAct);
            Assert.Contains ("a crushing blow for 24 damage!", output.ToString ());

            // While the fist lasts, no other spell may be cast.
            Game.spells.Clear ();
            Game.spells.Add (Spell ("mind blank"));
            Assert.Null (Game.GetSpellToCastInCombat ());
            Assert.Contains ("for the duration", output.ToString ());
        }

        [Fact]
        public void PowerWordBlindTakesUpTo100HitPointsAndTheirTotalSetsTheTime ()
        {
            Monster[] ogres = SetUp (16, false, "ogre", "ogre", "ogre");
            SetHitPoints (ogres[0], 60);
            SetHitPoints (ogres[1], 50);
            SetHitPoints (ogres[2], 30);

            // 60 fits, 50 is then too many and is skipped, 30 still fits: 90 in all, 1d4+1 rounds.
            string text = Cast ("power word, blind");
            Assert.NotNull (ogres[0].GetNamedAdjustment ("blindness"));
            Assert.Null (ogres[1].GetNamedAdjustment ("blindness"));
            Assert.NotNull (ogres[2].GetNamedAdjustment ("blindness"));
            Assert.Contains ("The first ogre is blinded for 2 rounds!", text);
            Assert.Contains ("The third ogre is blinded for 2 rounds!", text);

            // 50 or fewer in all: 1d4+1 turns.
            SetHitPoints (SetUp (16, false, "ogre")[0], 30);
            Assert.Contains ("is blinded for 20 rounds!", Cast ("power word, blind"));

            // Nobody with few enough hit points: nothing happens.
            SetHitPoints (SetUp (16, false, "ogre")[0], 101);
            Assert.Contains ("nobody here is weak enough", Cast ("power word, blind"));
        }

        [Fact]
        public void AMonsterBlindedByTheWordAttacksAgainOnceTheBlindnessWearsOff ()
        {
            SetHitPoints (SetUp (16, false, "ogre")[0], 60);
            Game.classes[0].hitDieRolls.Add (4);
            Game.HealDamage (int.MaxValue);
            Game.wielded = new Weapon (Game.FindWeaponTypeByName ("dagger"), 0, 0, Weapon.SpecialPower.None, false);
            Cast ("power word, blind");

            // Parry while the 2 rounds of blindness run out, then flee.
            string text = GameRun.Fight ("m\nm\nm\na\n");

            int wornOff = text.IndexOf ("The blindness on the ogre wears off.");
            Assert.True (wornOff > 0);
            Assert.Contains ("The ogre attacks", text.Substring (wornOff));
        }

        [Fact]
        public void MassCharmTakesUpToTwiceTheCasterLevelInHitDice ()
        {
            // A 5th-level caster charms 10 hit dice. The gray ooze is immune and costs nothing,
            // two 4-HD ogres take 8, the third is then too many, and a kobold of less than a hit
            // die still counts one and fits.
            Monster[] monsters = SetUp (5, false, "gray ooze", "ogre", "ogre", "ogre", "kobold");

            string text = Cast ("mass charm");

            Assert.True (monsters[0].playerCharacterFriendlyRoundsRemaining <= 0);
            Assert.True (monsters[1].playerCharacterFriendlyRoundsRemaining > 0);
            Assert.True (monsters[2].playerCharacterFriendlyRoundsRemaining > 0);
            Assert.True (monsters[3].playerCharacterFriendlyRoundsRemaining <= 0);
            Assert.True (monsters[4].playerCharacterFriendlyRoundsRemaining > 0);
            Assert.Contains ("Spells do not harm gray ooze.", text);
            Assert.Contains ("The third ogre has too many hit dice for what's left of your charm.", text);
            // The charmed turn on a monster still hostile (the lowest roll picks the first).
            Assert.Same (monsters[0], monsters[1].aggroTarget);
            Assert.Same (monsters[0], monsters[4].aggroTarget);

            // A room charmed whole has nobody left to fight, so the charmed wander off. Both fail
            // their saves on a 1, and the ogre first turns on the kobold (the second monster).
            SetUp (5, false, "ogre", "kobold");
            MasterGame.rnd = new ScriptedRandom (1, 1, 1);
            text = Cast ("mass charm");
            Assert.Empty (Game.monsters);
            Assert.Equal (2, GameRun.Count (text, "wanders off."));
        }

        [Fact]
        public void GrayOozeIsImmuneButARakshasaIsNotTo8thLevelSpells ()
        {
            Monster ooze = SetUp (16, false, "gray ooze")[0];
            Assert.Contains ("Spells do not harm gray ooze.", Cast ("polymorph any object"));
            Assert.Contains (ooze, Game.monsters);

            // The lowest roll fails the rakshasa's saving throw.
            SetUp (16, false, "rakshasa");
            Assert.Contains ("seal it inside your gem", Cast ("binding"));
            Assert.Empty (Game.monsters);
        }
    }
}
