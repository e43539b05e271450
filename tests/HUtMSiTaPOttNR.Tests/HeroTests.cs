/*
 * Tests for hero creation, the save file, the main-hand and off-hand choice, armour buying,
 * alignment and the character sheet. They drive the MasterGame.Instance singleton directly and
 * feed its console through a StringReader or a prompt-reading Answers reader while capturing what
 * it prints in a StringWriter. Where rolls matter, MasterGame.rnd is swapped for a ScriptedRandom,
 * and a finally block always sets it back to a fresh Random. Because every test changes the same
 * shared game and the process-wide Console, each test resets the fields it later reads, using
 * ClearHero plus explicit assignments. One test instead starts the built game in its own process
 * through GameRun.Play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests and the other
    /// "game" classes never change the shared singleton or Console at the same moment.
    /// </summary>
    [Collection ("game")]
    public class HeroTests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>
        /// Answers each ReadLine from the prompt the game has just printed; an unknown prompt or
        /// an answer asked for over and over fails the test instead of hanging it.
        /// </summary>
        class Answers : TextReader
        {
            /// <summary>
            /// This is the same writer the game prints to, so each read sees every prompt printed
            /// so far.
            /// </summary>
            readonly StringWriter output;
            readonly Func<string, string> answer;
            /// <summary>
            /// Counts reads over the whole life of the reader, not per prompt.
            /// </summary>
            int asked;

            public Answers (StringWriter theOutput, Func<string, string> theAnswer) { output = theOutput; answer = theAnswer; }

            public override string ReadLine ()
            {
                // The 31st read throws, so a prompt that keeps coming back ends the test with the
                // recent output instead of blocking forever.
                if (++asked > 30)
                    throw new InvalidOperationException ("The game keeps asking: " + Tail ());
                // The answer function gets the full output and decides only from how it ends, so
                // it must return null for any prompt it does not know.
                string reply = answer (output.ToString ());
                if (reply == null)
                    throw new InvalidOperationException ("Unexpected prompt: " + Tail ());
                return reply;
            }

            string Tail ()
            {
                string s = output.ToString ();
                // Math.Max keeps the start index at 0 when less than 200 characters have been
                // printed.
                return s.Substring (Math.Max (0, s.Length - 200));
            }
        }

        /// <summary>The number the game shows beside an option, e.g. "[20] cleric/thief".</summary>
        static string Number (string output, string option)
        {
            // The option must fill the rest of its line, so "thief" does not match "[20]
            // cleric/thief", and Regex.Escape keeps the "/" and "-" in class names literal. When
            // no option matches, "-1" is typed as the answer.
            Match m = Regex.Match (output, @"\[(\d+)\] " + Regex.Escape (option) + @"\r?\n");
            return m.Success ? m.Groups[1].Value : "-1";
        }

        /// <summary>Four dice per ability, three of them making the score and a 1 to drop.</summary>
        static List<int> AbilityRolls (int[] scores, int comeliness3d6, params int[] more)
        {
            var rolls = new List<int> ();
            foreach (int s in scores)
            {
                // The dice are built so the three highest sum to s and the fourth die, a 1, is the
                // one dropped. For 17 this gives 6, 6, 5, 1; for 8 it gives 6, 1, 1, 1. Any score
                // from 3 to 18 keeps every die between 1 and 6.
                int a = Math.Min (6, s - 2), b = Math.Min (6, s - a - 1);
                rolls.AddRange (new[] { a, b, s - a - b, 1 });
            }
            // Comeliness has three dice and nothing dropped: 10 gives 6, 3, 1.
            int c = Math.Min (6, comeliness3d6 - 2), d = Math.Min (6, comeliness3d6 - c - 1);
            rolls.AddRange (new[] { c, d, comeliness3d6 - c - d });
            // Extra rolls, such as a percentile for 18 strength, are queued after the comeliness
            // dice. Once the queue runs out, ScriptedRandom falls back to a Random seeded with 1,
            // so the later rolls repeat from run to run but are not chosen here.
            rolls.AddRange (more);
            return rolls;
        }

        /// <summary>
        /// Resets only the name, the item lists and what is worn or wielded. Classes, stats, gold
        /// and alignment keep their last values unless a test sets them.
        /// </summary>
        static void ClearHero ()
        {
            Game.name = "Tester";
            Game.weapons.Clear ();
            Game.shields.Clear ();
            Game.magicItems.Clear ();
            Game.poisons.Clear ();
            Game.armor = null;
            Game.wielded = null;
            Game.wieldedInOffHand = null;
            Game.shieldWorn = null;
        }

        /// <summary>
        /// Creates a hero in-process from the given rolls, taking the race and class shown with
        /// the given names and the first alignment; returns what the game printed.
        /// </summary>
        static string Create (List<int> rolls, string raceName, string classNames)
        {
            ClearHero ();
            var output = new StringWriter ();
            // The scripted rolls are handed out strictly in queue order, so the list must follow
            // the order in which the generation code draws them.
            MasterGame.rnd = new ScriptedRandom (rolls.ToArray ());
            Console.SetOut (output);
            // Race and class are answered with the number the game printed beside the wanted name.
            // Every "Your choice? " prompt gets "1", which picks the first alignment offered.
            Console.SetIn (new Answers (output, o =>
                o.EndsWith ("Your race? ") ? Number (o, raceName) :
                o.EndsWith ("Your class? ") ? Number (o, classNames) :
                o.EndsWith ("Your choice? ") ? "1" : null));
            try
            {
                Game.GenerateNewPlayerCharacter ();
            }
            finally
            {
                // Put back even when generation throws, so no leftover scripted rolls reach a
                // later test.
                MasterGame.rnd = new Random ();
            }
            return output.ToString ();
        }

        [Fact]
        public void ANewHeroFromTheStartReachesRoomOne ()
        {
            // New hero Thog, human (1), fighter (5), no specialization, lawful good, a long sword
            // (3), no armour, no shield, the long sword in the main hand, a key for --More--,
            // dungeon level 1. A fighter's number is fixed, but a roll may deny the class: then
            // the game asks again and the run is tried anew.
            string output = "";
            // The loop stops at the first run whose class list offers "[5] fighter", or after five
            // runs. The assertions below then check the last run's output.
            for (int attempt = 0; attempt < 5 && !output.Contains ("[5] fighter"); attempt++)
                output = GameRun.Play ("nThog\n1\n5\n0\ny1\n3\nn0\n0\n1\nx1\n", "welcome to level 1 of the dungeons of dragons!", 1, 30);

            // Captures the seven "Name: number" lines that follow the heading.
            Match abilities = Regex.Match (output, @"Your abilities are:\r?\n((?:[A-Za-z]+: \d+.*\r?\n){7})");
            Assert.True (abilities.Success, output);
            // Comeliness is 3d6 plus a charisma adjustment (Unearthed Arcana), so it may pass 18.
            foreach (Match score in Regex.Matches (abilities.Groups[1].Value, @"(?<!Comeliness): (\d+)"))
                Assert.InRange (int.Parse (score.Groups[1].Value), 3, 18);
            // The first group is the hit points, the second the gold, and the second is checked
            // below.
            Match hero = Regex.Match (output, @"You are Thog, a human 1st level fighter,\r?\nwith (\d+) hit points and (\d+) gold pieces to spend\.");
            Assert.True (hero.Success, output);
            // A starting gold of 50 to 200 matches five four-sided dice times ten (5×1×10 to
            // 5×4×10).
            Assert.InRange (int.Parse (hero.Groups[2].Value), 50, 200);
            Assert.Contains ("Done!  You now have a long sword.", output);
            Assert.Contains ("You are now wielding your long sword.", output);
            Assert.Contains ("Main hand: long sword", output);
            Assert.Contains ("Hello, Thog, welcome to level 1 of the dungeons of dragons!", output);
        }

        [Fact]
        public void ASavedHeroIsRestoredWhole ()
        {
            ClearHero ();
            Game.name = "Gorbash";
            Game.alignment = Alignment.ChaoticNeutral;
            Game.race = CharRace.Elf;
            Game.socialClass = SocialClass.LowerUpperClass;
            // The multi-class pair gives the save file hit die rolls, a specialization and a spell
            // book to carry for each class.
            var fighter = new CharClassInfo (CharClass.Fighter, 2, 2500, false, true, true, false);
            fighter.hitDieRolls.AddRange (new[] { 7, 4 });
            fighter.fighterWeaponSpecialization = "long sword";
            var mage = new CharClassInfo (CharClass.MagicUser, 2, 3000, false, true, true, false);
            mage.hitDieRolls.AddRange (new[] { 3, 2 });
            mage.spellBook = new[] { new List<string> { "read magic", "sleep" } };
            Game.classes = new[] { fighter, mage };
            Game.stats = new[] { 18, 17, 9, 16, 12, 11, 14 };
            Game.exceptionalStats = new[] { 42, 0, 0, 0, 0, 0, 0 };
            // A gold value with a fraction checks that the amount comes back exactly as saved.
            Game.gold = 123.455;
            Game.armor = new Armor (Game.armorCatalog[5], 1, ArmorSize.ElfSized, false);
            Game.shields.Add (new Shield (Game.shieldCatalog[2], 0, 0, false));
            Game.weapons.Add (new Weapon (Game.weaponCatalog[2], 2, 2, Weapon.SpecialPower.FlameTongue, false));
            Game.weapons.Add (new Weapon (Game.weaponCatalog[0], 0, 0, Weapon.SpecialPower.None, false));
            Game.magicItems.Add (new GeneralMagicItem ("ring of warmth", 5000, 1000, new List<MagicItemWearSlot> { MagicItemWearSlot.MainHandRing }, CharClass.Fighter, CharClass.MagicUser));
            Game.poisons[WeaponPoison.B] = 2;
            string path = Path.GetTempFileName ();
            var output = new StringWriter ();
            Console.SetOut (output);
            // The first SaveFile reads the temp path, and the second reads a path in a missing
            // directory, whose failure message is checked below.
            Console.SetIn (new StringReader (path + "\n/no/such/dir/hero.sav\n"));

            Game.SaveFile ();
            Game.SaveFile ();
            ClearHero ();
            // Clearing classes, stats and gold before the load means the values asserted
            // afterwards came from the file.
            Game.classes = null;
            Game.stats = new int[7];
            Game.gold = 0;
            // A new reader is needed because the first one has already handed out both paths.
            Console.SetIn (new StringReader (path + "\n"));
            Assert.True (Game.LoadFile ());

            Assert.Contains ("Could not create \"/no/such/dir/hero.sav\"", output.ToString ());
            Assert.Equal ("Gorbash", Game.name);
            Assert.Equal (Alignment.ChaoticNeutral, Game.alignment);
            Assert.Equal (CharRace.Elf, Game.race);
            Assert.Equal (SocialClass.LowerUpperClass, Game.socialClass);
            Assert.Equal (new[] { CharClass.Fighter, CharClass.MagicUser }, Array.ConvertAll (Game.classes, c => c.char_class));
            Assert.Equal (new[] { 7, 4 }, Game.classes[0].hitDieRolls);
            Assert.Equal ("long sword", Game.classes[0].fighterWeaponSpecialization);
            Assert.Equal (new[] { "read magic", "sleep" }, Assert.Single (Game.classes[1].spellBook));
            Assert.Equal (new[] { 18, 17, 9, 16, 12, 11, 14 }, Game.stats);
            Assert.Equal (42, Game.exceptionalStats[0]);
            Assert.Equal (123.455, Game.gold);
            // armorCatalog[5] with +1 and the elf size reads back as "+1 elfin chain mail", and
            // shieldCatalog[2] as "small".
            Assert.Equal ("+1 elfin chain mail", Game.armor.FullName);
            Assert.Equal ("small", Assert.Single (Game.shields).Name);
            // The order of the weapons list survives the round trip.
            Assert.Equal (new[] { "+2 flame tongue long sword", "dagger" }, Game.weapons.ConvertAll (w => w.FullName));
            Assert.Equal ("ring of warmth", Assert.Single (Game.magicItems).Name);
            Assert.Equal (2, Assert.Single (Game.poisons).Value);
        }

        [Fact]
        public void OnlyTheRacesAndClassesTheAbilitiesAllowAreOffered ()
        {
            // Strength 8 bars the fighter; constitution 10 bars the dwarf and the half-orc.
            string output = Create (AbilityRolls (new[] { 8, 9, 9, 12, 10, 10 }, 10), "human", "thief");

            // With strength 8, each dropped die is the 1: the rolls are 6, 1, 1, 1.
            Assert.Contains ("[1] human", output);
            Assert.DoesNotContain ("dwarf", output);
            Assert.DoesNotContain ("half-orc", output);
            Assert.DoesNotContain ("fighter", output);
            Assert.Contains ("[3] cleric", output);
            Assert.Contains ("[8] magic-user", output);
            // The class prompt was answered with the number beside "thief", and Single also proves
            // no second class was added.
            Assert.Equal (CharClass.Thief, Assert.Single (Game.classes).char_class);

            // A gnome is never offered the magic-user or the druid, but may take two classes.
            output = Create (AbilityRolls (new[] { 12, 15, 9, 16, 10, 10 }, 10), "gnome", "cleric/thief");

            // Searching only from the class list on keeps earlier text, such as the race list,
            // from deciding the checks.
            string classList = output.Substring (output.IndexOf ("You may become:"));
            Assert.DoesNotContain ("magic-user", classList);
            Assert.DoesNotContain ("druid", classList);
            // The leading "] " matches any option number while still requiring a whole option.
            Assert.Contains ("] fighter/illusionist", classList);
            Assert.Equal (CharRace.Gnome, Game.race);
            Assert.Equal (new[] { CharClass.Cleric, CharClass.Thief }, Array.ConvertAll (Game.classes, c => c.char_class));
        }

        [Fact]
        public void TheRaceAdjustsTheAbilitiesAndOnlyWarriorsKeepExceptionalStrength ()
        {
            // Half-orc: strength +1 (to 18), constitution +1, charisma -2, comeliness -3, and the
            // comeliness follows the charisma adjustment (13 gives +1, 11 gives 0).
            Create (AbilityRolls (new[] { 17, 10, 10, 10, 14, 13 }, 12), "half-orc", "thief");

            // Comeliness ends at 9: the rolled 12, plus 0 for the charisma of 11 left after the
            // race's -2, minus 3. Using the rolled charisma of 13 would give 12 + 1 - 3 = 10
            // instead.
            Assert.Equal (new[] { 18, 10, 10, 10, 15, 11, 9 }, Game.stats);
            // A thief ends with no percentile strength even though the race raised strength to 18.
            Assert.Equal (0, Game.exceptionalStats[0]);

            // A paladin with 18 strength keeps the percentile roll (76).
            Create (AbilityRolls (new[] { 18, 10, 13, 15, 15, 17 }, 10, 76), "human", "paladin");

            // The 76 is queued after the comeliness dice, so it is the roll used for the
            // exceptional strength.
            Assert.Equal (18, Game.stats[0]);
            Assert.Equal (76, Game.exceptionalStats[0]);
            // The "1" typed at the alignment prompt gave lawful good, so it is the first alignment
            // offered to a paladin.
            Assert.Equal (Alignment.LawfulGood, Game.alignment);
        }

        [Fact]
        public void FirstLevelHitDiceAndStartingGoldFollowTheClasses ()
        {
            // A monk rolls two four-sided hit dice and has only 5d4 gold pieces.
            Create (AbilityRolls (new[] { 15, 10, 15, 15, 11, 10 }, 10), "human", "monk");

            // Dice past the scripted ones come from the seeded fallback, so only their count and
            // range are checked.
            Assert.Equal (2, Game.classes[0].hitDieRolls.Count);
            Assert.All (Game.classes[0].hitDieRolls, roll => Assert.InRange (roll, 1, 4));
            Assert.InRange (Game.gold, 5, 20);

            // A fighter/thief rolls a hit die for each class and has the better of the two golds.
            Create (AbilityRolls (new[] { 12, 10, 10, 12, 12, 10 }, 10), "half-elf", "fighter/thief");

            Assert.InRange (Assert.Single (Game.classes[0].hitDieRolls), 1, 10);
            Assert.InRange (Assert.Single (Game.classes[1].hitDieRolls), 1, 6);
            Assert.InRange (Game.gold, 50, 200);
            // A zero remainder shows the gold was counted in tens.
            Assert.Equal (0, Game.gold % 10);
        }

        [Fact]
        public void TheOffHandTakesAShieldOrADaggerButNotBesideATwoHandedSword ()
        {
            ClearHero ();
            Game.classes = new[] { new CharClassInfo (CharClass.Fighter, 1, 0, false, true, true, false) };
            var twoHanded = new Weapon (Game.FindWeaponTypeByName ("two handed sword"), 0, 0, Weapon.SpecialPower.None, false);
            var longSword = new Weapon (Game.FindWeaponTypeByName ("long sword"), 0, 0, Weapon.SpecialPower.None, false);
            var dagger = new Weapon (Game.FindWeaponTypeByName ("dagger"), 0, 0, Weapon.SpecialPower.None, false);
            Game.weapons.AddRange (new[] { twoHanded, longSword, dagger });
            // The large shield starts out worn, so the first test step shows that taking up the
            // two-handed sword removes it.
            Game.shields.Add (new Shield (Game.shieldCatalog[4], 0, 0, false));
            Game.shieldWorn = Game.shields[0];
            var output = new StringWriter ();
            Console.SetOut (output);
            // Three lines cover two main-hand picks and one off-hand pick. The off-hand call made
            // beside the two-handed sword therefore reads no line.
            Console.SetIn (new StringReader ("1\n2\n2\n"));

            Game.ChooseWeaponToWieldInMainHand ();
            Assert.Same (twoHanded, Game.wielded);
            Assert.Null (Game.shieldWorn);
            Game.ChooseWeaponOrShieldForOffHand ();
            Assert.Contains ("takes both hands", output.ToString ());

            Game.ChooseWeaponToWieldInMainHand ();
            Game.ChooseWeaponOrShieldForOffHand ();
            // Taking the text from the last off-hand prompt checks only the list from the second
            // call.
            string offHand = output.ToString ().Substring (output.ToString ().LastIndexOf ("What do you want to use in your off hand?"));
            Assert.Contains ("[1] large shield", offHand);
            Assert.Contains ("[2] dagger", offHand);
            // No sword is offered: neither the long sword already in the main hand nor the
            // two-handed sword.
            Assert.DoesNotContain ("sword", offHand);
            Assert.Same (longSword, Game.wielded);
            Assert.Same (dagger, Game.wieldedInOffHand);

            // A thief cannot take up the shield.
            Game.classes = new[] { new CharClassInfo (CharClass.Thief, 1, 0, false, true, true, false) };
            // A 0 takes nothing into the off hand, so the call ends after the list is printed.
            Console.SetIn (new StringReader ("0\n"));
            Game.ChooseWeaponOrShieldForOffHand ();
            // LastIndexOf restricts the check to the thief's list.
            Assert.DoesNotContain ("shield", output.ToString ().Substring (output.ToString ().LastIndexOf ("What do you want")));
        }

        [Fact]
        public void ArmourOutOfReachIsNotBoughtWhenTheBuyerGivesUp ()
        {
            // Leather (1) costs 5 and studded leather (2) 15: with 10 gp, ask for the studded,
            // then for none.
            ClearHero ();
            Game.classes = new[] { new CharClassInfo (CharClass.Fighter, 1, 0, false, true, true, false) };
            Game.gold = 10;
            var output = new StringWriter ();
            Console.SetOut (output);
            Console.SetIn (new StringReader ("2\n0\n"));

            // BuyArmor is not public, so it is called through reflection, and the input asks for
            // studded leather, then for nothing.
            typeof (MasterGame).GetMethod ("BuyArmor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke (Game, null);

            Assert.Contains ("Sorry, that's out of your price range of 10 gp.", output.ToString ());
            Assert.Null (Game.armor);
            // Gold is unchanged, so the refused purchase took nothing.
            Assert.Equal (10, Game.gold);
        }

        [Fact]
        public void AlignmentsAreThoseAllTheClassesShareAndZeroKeepsTheOldOneOnlyWhereOffered ()
        {
            // A paladin and a thief share no alignment at creation, and a fighter after them
            // brings none back.
            ClearHero ();
            Game.classes = new[] { CharClass.Paladin, CharClass.Thief, CharClass.Fighter }.Select (c => new CharClassInfo (c, 1, 0, false, true, true, false)).ToArray ();
            // The allowed alignments are those every class accepts, so one class with no shared
            // alignment leaves the set empty for good.
            Assert.Empty (Game.GetAllowedAlignments (true));

            // A change of alignment offers 0 and takes it; a choice that must be made does not.
            Game.classes = new[] { new CharClassInfo (CharClass.Fighter, 1, 0, false, true, true, false) };
            Game.alignment = Alignment.ChaoticGood;
            var output = new StringWriter ();
            Console.SetOut (output);
            // The first 0 goes to the optional change. The second 0 and the 1 go to the required
            // choice, which rejects the 0 and takes the 1.
            Console.SetIn (new StringReader ("0\n0\n1\n"));
            Assert.False (Game.ChooseAlignment (false));
            Assert.Contains ("Your choice (0 for none)? ", output.ToString ());
            Assert.Equal (Alignment.ChaoticGood, Game.alignment);

            // Clearing the buffer means the checks below only see the second call.
            output.GetStringBuilder ().Clear ();
            Assert.True (Game.ChooseAlignment (true));
            Assert.DoesNotContain ("0 for none", output.ToString ());
            Assert.Contains ("That's not a choice", output.ToString ());
            Assert.Equal (Alignment.LawfulGood, Game.alignment);
        }

        [Fact]
        public void TheCharacterSheetFromARoomShowsTheHeroWithoutWaiting ()
        {
            ClearHero ();
            Game.name = "Gorbash";
            Game.race = CharRace.Dwarf;
            Game.alignment = Alignment.LawfulGood;
            var fighter = new CharClassInfo (CharClass.Fighter, 1, 0, false, true, true, false);
            fighter.hitDieRolls.Add (8);
            Game.classes = new[] { fighter };
            Game.stats = new[] { 18, 10, 10, 10, 16, 8, 7 };
            Game.exceptionalStats = new[] { 50, 0, 0, 0, 0, 0, 0 };
            Game.gold = 12;
            Game.wielded = new Weapon (Game.FindWeaponTypeByName ("battle axe"), 0, 0, Weapon.SpecialPower.None, false);
            // A +2 ring and a +1 cloak of protection take 3 off the armour class of 10.
            var ring = new GeneralMagicItem ("+2 ring of protection", 20000, 4000, new List<MagicItemWearSlot> { MagicItemWearSlot.MainHandRing }, CharClass.Fighter);
            var cloak = new GeneralMagicItem ("+1 cloak of protection", 10000, 1000, new List<MagicItemWearSlot> { MagicItemWearSlot.Cloak }, CharClass.Fighter);
            // whereWorn marks both items as worn, and the armour class of 7 checked below depends
            // on that.
            ring.whereWorn = MagicItemWearSlot.MainHandRing;
            cloak.whereWorn = MagicItemWearSlot.Cloak;
            Game.magicItems.AddRange (new[] { ring, cloak });
            var output = new StringWriter ();
            Console.SetOut (output);

            // false is expected to show the sheet without the --More-- pause, as the last
            // assertion checks.
            Game.DisplayChar (false);

            string sheet = output.ToString ();
            Assert.Contains ("Gorbash, lawful good dwarf 1st level fighter", sheet);
            // The exceptional strength of 50 is printed after the 18 with a slash.
            Assert.Contains ("18/50 Strength", sheet);
            Assert.Contains ("7 Comeliness", sheet);
            Assert.Contains ("Hit points: 10 of 10    Armor class: 7", sheet);
            Assert.Contains ("Main hand: battle axe", sheet);
            Assert.Contains ("Gold: 12", sheet);
            Assert.DoesNotContain ("--More--", sheet);
        }
    }
}
