/*
 * Writes a save file line by line in the order LoadFile reads it, then checks that LoadFile
 * restores it field by field and refuses one whose schema number differs. MasterGame.Instance is a
 * single object shared by every test, so GameCollection puts all tests marked "game" in one
 * collection that runs one test at a time. Both tests replace Console input with the file's path,
 * because LoadFile asks for the name with ReadLine, and they catch Console output so the refusal
 * message can be checked.
 */
using System;
using System.IO;
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// MasterGame is one instance for the whole process, so the tests that touch it run one at a
    /// time.
    /// </summary>
    [CollectionDefinition ("game", DisableParallelization = true)]
    public class GameCollection { }

    [Collection ("game")]
    public class LoadFileTests
    {
        static MasterGame Game => MasterGame.Instance;

        /// <summary>Answers the file-name prompt that LoadFile reads with ReadLine.</summary>
        static bool Load (string path)
        {
            Console.SetIn (new StringReader (path + "\n"));
            Console.SetOut (new StringWriter ());
            return Game.LoadFile ();
        }

        /// <summary>Writes a save file in the order LoadFile reads it.</summary>
        static string WriteSave (int schema)
        {
            string path = Path.GetTempFileName ();
            using (var sw = new StreamWriter (path))
            {
                // The schema number comes first. The refusal test writes everything else the same
                // and changes only this number.
                sw.WriteLine (schema);
                sw.WriteLine ("Gorbash");
                sw.WriteLine ((int)Alignment.ChaoticGood);
                // This is the class count, and LoadFile reads that many serialized CharClassInfo
                // entries after it. The assertions expect Fighter then Thief, in this order.
                sw.WriteLine (2);
                new CharClassInfo (CharClass.Fighter, 3, 4500, false, true, true, false).Serialize (sw);
                new CharClassInfo (CharClass.Thief, 4, 2600, false, true, true, false).Serialize (sw);
                sw.WriteLine (false);
                sw.WriteLine ((int)CharRace.HalfElf);
                sw.WriteLine ((int)SocialClass.UpperMiddleClass);
                // Each of the seven stats is followed by a 0 as its exceptional value. Stats 10 to
                // 16 come back as the array asserted below.
                for (int i = 0; i < 7; i++)
                {
                    sw.WriteLine (10 + i);
                    sw.WriteLine (0);
                }
                sw.WriteLine (0);
                sw.WriteLine (false);
                sw.WriteLine (1050);
                sw.WriteLine (true);
                new Armor (Game.armorCatalog[0], 1, ArmorSize.ManSized, false).Serialize (sw);
                sw.WriteLine (1);
                new Shield (Game.shieldCatalog[0], 0, 0, false).Serialize (sw);
                sw.WriteLine (1);
                new Weapon (Game.weaponCatalog[0], 2, 2, Weapon.SpecialPower.None, false).Serialize (sw);
                sw.WriteLine (0);
                // This count of 1 is followed by one poison kind and its amount. They come back as
                // poisons[WeaponPoison.A] == 3.
                sw.WriteLine (1);
                sw.WriteLine ((int)WeaponPoison.A);
                sw.WriteLine (3);
            }
            return path;
        }

        [Fact]
        public void ASaveFileComesBackWhole ()
        {
            // The lists are emptied first so that Assert.Single sees only the one shield and one
            // weapon from the file, not ones left over from earlier tests.
            Game.shields.Clear ();
            Game.weapons.Clear ();
            Game.magicItems.Clear ();
            Game.poisons.Clear ();

            Assert.True (Load (WriteSave (MasterGame.CURRENT_SAVE_FILE_SCHEMA)));

            Assert.Equal ("Gorbash", Game.name);
            Assert.Equal (Alignment.ChaoticGood, Game.alignment);
            Assert.Equal (new[] { CharClass.Fighter, CharClass.Thief }, Array.ConvertAll (Game.classes, c => c.char_class));
            Assert.Equal (4, Game.classes[1].level);
            Assert.Equal (CharRace.HalfElf, Game.race);
            Assert.Equal (new[] { 10, 11, 12, 13, 14, 15, 16 }, Game.stats);
            Assert.Equal (5.25, Game.gold);
            Assert.Equal (Game.armorCatalog[0].name, Game.armor.Name);
            Assert.Equal (Game.shieldCatalog[0].name, Assert.Single (Game.shields).Name);
            Assert.Equal (Game.weaponCatalog[0].name, Assert.Single (Game.weapons).Name);
            Assert.Equal (3, Game.poisons[WeaponPoison.A]);
        }

        [Fact]
        public void ASaveFileOfAnotherSchemaIsRefused ()
        {
            var output = new StringWriter ();
            // The file is identical except that its schema is one below current, so the schema
            // check alone must cause the false result.
            Console.SetIn (new StringReader (WriteSave (MasterGame.CURRENT_SAVE_FILE_SCHEMA - 1) + "\n"));
            Console.SetOut (output);

            Assert.False (Game.LoadFile ());
            Assert.Contains ("This save file is out of date and cannot be read.", output.ToString ());
        }
    }
}
