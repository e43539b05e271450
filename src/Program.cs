/*
 * Starts a console game: it plays intro music, prints a title banner, then either restores a saved
 * character or creates a new one. All character and game state lives on the shared
 * MasterGame.Instance object. Both paths then pick spells, choose main-hand and then off-hand
 * weapons, and show the character before dungeon() runs. A true result from dungeon() leads to
 * resell(); a false one leads to DeathMsg. YesNo and PlayAudioFile are the console and sound
 * helpers used by the other methods.
 */
using System;

namespace HUtMSiTaPOttNR
{
    internal class Program
    {
        /// <summary>
        /// Reads single keys until one is y or n in either case, and returns true for yes. Any
        /// other key prints the prompt again. A lowercase letter is shifted by its distance from
        /// 'a', so 'y' becomes 'y' - 'a' + 'A' = 'Y'.
        /// </summary>
        public static bool YesNo ()
        {
            char answer;

            do
            {
                Console.Write (" [y/n]? ");
                ConsoleKeyInfo cki = Console.ReadKey ();
                // ReadKey shows the typed key, so this moves to a fresh line before the answer is
                // checked or the prompt is repeated.
                Console.WriteLine ();
                // upcase the character typed
                if (cki.KeyChar >= 'a' && cki.KeyChar <= 'z')
                    answer = (char) (cki.KeyChar - 'a' + 'A');
                else
                    answer = cki.KeyChar;
            }
            while (answer != 'Y' && answer != 'N');

            return answer == 'Y';
        }

        /// <summary>
        /// Starts playing filename through a Windows Media Player COM object. With blocking false
        /// it returns right after play(). With blocking true it polls until playback stops, waiting
        /// at most about five seconds. Any exception is caught and ignored, so a failure to play
        /// does not end the program.
        /// </summary>
        public static void PlayAudioFile (string filename, bool blocking)
        {
            try
            {
                var wmp = new WMPLib.WindowsMediaPlayer ();
                wmp.URL = filename;
                wmp.controls.play ();

                if (blocking)
                {
                    // If the player still reports Ready right after play(), the method returns
                    // without waiting at all.
                    if (wmp.playState == WMPLib.WMPPlayState.wmppsReady)
                        return;

                    var startTime = DateTime.Now;

                    while (wmp.playState != WMPLib.WMPPlayState.wmppsStopped)
                    {
                        // The wait ends after about 5 seconds of 50 ms polls, even if playback has
                        // not reached Stopped.
                        if ((DateTime.Now - startTime).TotalSeconds >= 5.0)
                            break;

                        System.Threading.Thread.Sleep (50);
                    }
                }
            }
            catch
            {
                // What the hay.
            }
        }

        /// <summary>
        /// Waits for any key at a "--More--" prompt, prints the death banner in white and restores
        /// the previous color. It then plays the death tune and blocks until that ends or about
        /// five seconds pass.
        /// </summary>
        public static void DeathMsg ()
        {
            Console.Write ("--More--");
            Console.ReadKey ();
            Console.WriteLine ();

            ConsoleColor origColor = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine ("Y O U ' R E   D E A D ! ! !");
            Console.ForegroundColor = origColor;
            Console.WriteLine ();

            PlayAudioFile ("VulcanNervePinch.mid", true);
        }

        static void Main (string[] args)
        {
            // Non-blocking, so the music keeps running while the banner text is printed.
            PlayAudioFile ("Tannhaeuser.mid", false);

            Console.WriteLine ();

            ConsoleColor origColor = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.White;
            Console.Write ("H U T M S I T A P O T T N R");
            Console.ForegroundColor = origColor;
            Console.WriteLine ("   2.0!");
            Console.WriteLine ();
            Console.WriteLine ("Yes, it's");
            Console.WriteLine (
                "Hack Up the Monster, Steal Its Treasure, and Proceed On to the Next Room!");
            Console.WriteLine (
                "The game where you control the actions of a daring adventurer finding his way");
            Console.WriteLine (
                "through the castle of a daaaark wizard who has enchanted it with treacherous");
            Console.WriteLine ("monsters and obstacles!");

            Console.WriteLine ();
            Console.WriteLine ("Seriously, though, this is basically 1st Edition AD&D with the Unearthed Arcana");
            Console.WriteLine ("supplement, The Text Game.");
            Console.WriteLine ();

            // Repeats only when loading a saved character fails; each successful branch ends with
            // break.
            while (true)
            {
                Console.Write ("Want to restore an old character");

                if (YesNo ())
                {
                    // A failed load goes back to the restore question instead of falling through
                    // to character creation.
                    if (!MasterGame.Instance.LoadFile ())
                        continue;

                    Console.Write ("Wish to do more buying");

                    if (YesNo ())
                    {
                        Console.WriteLine ($"You currently have {MasterGame.Instance.gold} gold krugerrands.");
                        MasterGame.Instance.buy ();
                    }

                    // A restored character skips the name entry, generation and disease reset
                    // below.
                    break;
                }

                Console.Write ("Enter thy name, rogue! : ");
                MasterGame.Instance.name = Console.ReadLine ();
                MasterGame.Instance.GenerateNewPlayerCharacter ();

                // Disease state is cleared after generation, so a new character starts with none.
                MasterGame.Instance.diseases = 0;
                MasterGame.Instance.mummyRottingDisease = false;

                MasterGame.Instance.buy ();
                break;
            }

            // The restored and the new character both reach this point, so spells and weapon
            // choices are made here on every run.
            MasterGame.Instance.PickSpells ();
            MasterGame.Instance.ChooseWeaponToWieldInMainHand ();
            MasterGame.Instance.ChooseWeaponOrShieldForOffHand ();
            MasterGame.Instance.DisplayChar (true);

            if (MasterGame.Instance.dungeon ())
                MasterGame.Instance.resell ();
            else
                DeathMsg ();
        }
    }
}
