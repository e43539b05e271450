using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        #region Turning undead
        // Results of the turning matrix other than the d20 score needed. T turns the undead
        // automatically, D destroys them, and D* destroys them in greater number. A dash on the
        // matrix is a score no d20 can reach.
        public const int TURNING_RESULT_T = 0;
        public const int TURNING_RESULT_D = -1;
        public const int TURNING_RESULT_D_STAR = -2;
        public const int TURNING_RESULT_IMPOSSIBLE = 21;

        /// <summary>
        /// The 1st-edition matrix for clerics affecting undead. Rows follow UndeadTurningType from
        /// Skeleton (row 0) to Special (row 12); columns are cleric levels 1 to 8, then 9-13, then
        /// 14 and up.
        /// </summary>
        private static readonly int[,] undeadTurningMatrix =
        {
            // Skeleton
            { 10, 7, 4, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D, TURNING_RESULT_D, TURNING_RESULT_D_STAR, TURNING_RESULT_D_STAR, TURNING_RESULT_D_STAR },
            // Zombie
            { 13, 10, 7, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D, TURNING_RESULT_D, TURNING_RESULT_D_STAR, TURNING_RESULT_D_STAR, TURNING_RESULT_D_STAR },
            // Ghoul
            { 16, 13, 10, 4, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D, TURNING_RESULT_D, TURNING_RESULT_D_STAR, TURNING_RESULT_D_STAR },
            // Shadow
            { 19, 16, 13, 7, 4, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D, TURNING_RESULT_D, TURNING_RESULT_D_STAR },
            // Wight
            { 20, 19, 16, 10, 7, 4, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D, TURNING_RESULT_D },
            // Ghast
            { TURNING_RESULT_IMPOSSIBLE, 20, 19, 13, 10, 7, 4, TURNING_RESULT_T, TURNING_RESULT_T, TURNING_RESULT_D },
            // Wraith
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 16, 13, 10, 7, 4, TURNING_RESULT_T, TURNING_RESULT_D },
            // Mummy
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 16, 13, 10, 7, 4, TURNING_RESULT_T },
            // Spectre
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 16, 13, 10, 7, TURNING_RESULT_T },
            // Vampire
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 16, 13, 10, 4 },
            // Ghost
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 16, 13, 7 },
            // Lich
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 19, 16, 10 },
            // Special: evil special undead and lower-planes dwellers (demons, devils)
            { TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, TURNING_RESULT_IMPOSSIBLE, 20, 19, 13 },
        };

        /// <summary>
        /// Returns the d20 score a cleric of the given level needs to turn the type, or one of the
        /// TURNING_RESULT_ values, all of which are 0 or less except TURNING_RESULT_IMPOSSIBLE (21).
        /// A d20 roll at or above the result therefore always succeeds for T, D and D*, and never
        /// for a dash. Level 0 or less, or a type that is not turnable, gives the dash.
        /// </summary>
        public static int RollNeededToTurnUndead(int clericLevel, UndeadTurningType turningType)
        {
            if (clericLevel < 1 || turningType == UndeadTurningType.None)
                return TURNING_RESULT_IMPOSSIBLE;
            int column;
            if (clericLevel <= 8)
                column = clericLevel - 1;
            else if (clericLevel <= 13)
                column = 8;
            else
                column = 9;
            return undeadTurningMatrix[(int)turningType - 1, column];
        }

        /// <summary>
        /// The level at which the character turns undead: the highest usable cleric level, or a
        /// usable paladin level less 2 (paladins turn as clerics two levels lower), whichever is
        /// higher. 0 means the character cannot turn undead.
        /// </summary>
        public int ClericLevelForUndeadTurning()
        {
            int level = GetHighestActiveLevelAs(CharClass.Cleric);
            int paladinLevel = GetHighestActiveLevelAs(CharClass.Paladin) - 2;
            if (paladinLevel > level)
                level = paladinLevel;
            return level;
        }

        /// <summary>
        /// One turning attempt against the hostile monsters that have an undead turning type. A
        /// single d20 roll serves the whole group, which is worked through from the weakest type
        /// up. 2d6 creatures are affected, or 7-12 when the weakest type present gives D*. Turned
        /// creatures flee; destroyed ones are vanquished (and give experience). Friendly monsters
        /// are left alone.
        /// </summary>
        public void TurnUndead()
        {
            int clericLevel = ClericLevelForUndeadTurning();
            List<Monster> turnable = new List<Monster>();
            foreach (Monster m in monsters)
            {
                if (m.TurningType != UndeadTurningType.None && m.playerCharacterFriendlyRoundsRemaining <= 0)
                    turnable.Add(m);
            }
            if (turnable.Count < 1)
            {
                Console.WriteLine("There's nothing here that can be turned.");
                return;
            }
            // Grouped by type, weakest first, in the room's order within a type.
            List<Monster> weakestFirst = new List<Monster>();
            foreach (UndeadTurningType type in Enum.GetValues(typeof(UndeadTurningType)))
                foreach (Monster m in turnable)
                    if (m.TurningType == type)
                        weakestFirst.Add(m);

            Console.WriteLine("You brandish your holy symbol and command the unholy creatures to begone!");
            int roll = DieRoll(DieType.d20);
            int numberToAffect;
            if (RollNeededToTurnUndead(clericLevel, weakestFirst[0].TurningType) == TURNING_RESULT_D_STAR)
                numberToAffect = DieRoll(DieType.d6_6);
            else
                numberToAffect = DieRoll(DieType.d6x2);

            List<Monster> affected = new List<Monster>();
            foreach (Monster m in weakestFirst)
            {
                if (affected.Count >= numberToAffect)
                    break;
                // The types are in order of the matrix rows, so once one resists, so do the rest.
                if (roll < RollNeededToTurnUndead(clericLevel, m.TurningType))
                    break;
                affected.Add(m);
            }
            if (affected.Count < 1)
            {
                Console.WriteLine("Unfortunately, your deity doesn't seem to be paying attention right now.");
                return;
            }
            // The names are taken while every monster is still there, so the ordinals hold as
            // the monsters leave one by one.
            List<string> names = new List<string>();
            foreach (Monster m in affected)
                names.Add(MonsterFullNameWithOrdinal(m, true));
            for (int i = 0; i < affected.Count; i++)
            {
                int needed = RollNeededToTurnUndead(clericLevel, affected[i].TurningType);
                if (needed == TURNING_RESULT_D || needed == TURNING_RESULT_D_STAR)
                {
                    Console.WriteLine(names[i] + " is blasted by the power of your deity and crumbles to dust!");
                    affected[i].Vanquished();
                }
                else
                {
                    Console.WriteLine(names[i] + " is turned, and flees from your holy presence!");
                    affected[i].Flee();
                }
            }
        }
        #endregion
    }
}
