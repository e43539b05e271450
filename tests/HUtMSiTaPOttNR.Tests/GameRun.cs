using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace HUtMSiTaPOttNR.Tests
{
    /// <summary>
    /// Runs the built game as the README starts it, under a terminal made by script(1), since
    /// Console.ReadKey reads no key from redirected input under Mono. The input is typed all at
    /// once; the game's output comes back once it has printed <c>until</c> that many times, or
    /// the game ends, or the time runs out.
    /// </summary>
    static class GameRun
    {
        public static string Play (string input, string until, int times = 1, int seconds = 60)
        {
            string exe = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "HUtMSiTaPOttNR.exe");
            var psi = new ProcessStartInfo ("script", "-qec \"mono '" + exe + "'\" /dev/null")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetTempPath (),
            };
            var output = new StringBuilder ();
            using (var p = Process.Start (psi))
            {
                var reader = new Thread (() =>
                {
                    int c;
                    while ((c = p.StandardOutput.Read ()) >= 0)
                        lock (output)
                            output.Append ((char)c);
                });
                reader.Start ();
                p.StandardInput.Write (input);
                p.StandardInput.Flush ();
                var deadline = DateTime.Now.AddSeconds (seconds);
                while (!p.HasExited && DateTime.Now < deadline && Count (output, until) < times)
                    Thread.Sleep (100);
                if (!p.HasExited)
                    p.Kill ();
                reader.Join (5000);
            }
            lock (output)
                return output.ToString ();
        }

        /// <summary>
        /// Fights the monsters already in the room, in-process, the way the room loop starts a
        /// fight (combat() is private), with the lines typed; returns what it printed.
        /// </summary>
        public static string Fight (string input)
        {
            Console.SetIn (new StringReader (input));
            var output = new StringWriter ();
            Console.SetOut (output);
            typeof (MasterGame).GetMethod ("combat", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (MasterGame.Instance, null);
            return output.ToString ();
        }

        static int Count (StringBuilder output, string text)
        {
            lock (output)
                return Count (output.ToString (), text);
        }

        /// <summary>How many times the text stands in what the game printed.</summary>
        public static int Count (string printed, string text)
        {
            int n = 0;
            for (int i = printed.IndexOf (text); i >= 0; i = printed.IndexOf (text, i + 1))
                n++;
            return n;
        }
    }

    /// <summary>Every roll comes out highest, or lowest, so each result is known.</summary>
    class FixedRandom : Random
    {
        readonly bool highest;
        public FixedRandom (bool highest) { this.highest = highest; }
        public override int Next (int minValue, int maxValue) => highest ? maxValue - 1 : minValue;
        public override int Next (int maxValue) => highest ? maxValue - 1 : 0;
        public override int Next () => 0;
        public override double NextDouble () => highest ? 0.999 : 0.0;
    }

    /// <summary>Hands out the rolls it is given, then those of a seeded Random.</summary>
    class ScriptedRandom : Random
    {
        readonly Queue<int> rolls;
        readonly Random rest = new Random (1);

        public ScriptedRandom (params int[] theRolls) { rolls = new Queue<int> (theRolls); }

        public override int Next (int minValue, int maxValue)
        {
            return rolls.Count > 0 ? rolls.Dequeue () : rest.Next (minValue, maxValue);
        }
    }
}
