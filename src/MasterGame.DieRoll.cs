/*
 * Simulated dice rolls for the game, held in static members of the partial MasterGame class.
 * DieRoll turns a DieType into one random total by drawing values from the shared rnd generator
 * and summing them. NumberOfd6es maps a fractional count of six-sided dice to the nearest DieType
 * it covers, and that result can be passed straight to DieRoll. Each call to DieRoll advances rnd
 * once per die rolled.
 */
namespace HUtMSiTaPOttNR {
    public partial class MasterGame {
        /// <summary>
        /// Each case reads rnd.Next(1, n + 1) as a roll of an n-sided die, so Next(1, 7) yields 1
        /// to 6. Fixed-modifier cases add a constant to one die. Multi-die cases add separate calls
        /// rather than multiplying one roll, which gives the usual bell-shaped spread of dice sums.
        /// </summary>
        public static int DieRoll(DieType d) {
            switch (d) {
                // d1 and d1_1 draw nothing from rnd and always return 1 and 2.
                case DieType.d1:
                    return 1;
                case DieType.d2:
                    return rnd.Next(1, 3);
                case DieType.d3:
                    return rnd.Next(1, 4);
                case DieType.d10:
                    return rnd.Next(1, 11);
                case DieType.d12:
                    return rnd.Next(1, 13);
                case DieType.d20:
                    return rnd.Next(1, 21);

                // A suffix after an underscore adds a flat bonus to a single die. For example,
                // d6_3 spans 4 to 9.
                case DieType.d1_1:
                    return 2;
                case DieType.d4_1:
                    return rnd.Next(1, 5) + 1;
                case DieType.d4_2:
                    return rnd.Next(1, 5) + 2;
                case DieType.d4_3:
                    return rnd.Next(1, 5) + 3;
                case DieType.d4_4:
                    return rnd.Next(1, 5) + 4;
                case DieType.d6_1:
                    return rnd.Next(1, 7) + 1;
                case DieType.d6_2:
                    return rnd.Next(1, 7) + 2;
                case DieType.d6_3:
                    return rnd.Next(1, 7) + 3;
                case DieType.d6_4:
                    return rnd.Next(1, 7) + 4;
                case DieType.d6_6:
                    return rnd.Next(1, 7) + 6;
                case DieType.d10_2:
                    return rnd.Next(1, 11) + 2;
                case DieType.d10_3:
                    return rnd.Next(1, 11) + 3;
                case DieType.d10_5:
                    return rnd.Next(1, 11) + 5;
                case DieType.d12_1:
                    return rnd.Next(1, 13) + 1;
                case DieType.d12_3:
                    return rnd.Next(1, 13) + 3;
                case DieType.d8_1:
                    return rnd.Next(1, 9) + 1;
                case DieType.d8_8:
                    return rnd.Next(1, 9) + 8;

                // In these cases the counts and bonuses are written out inline. For example,
                // d4x3_1 spans 4 to 13.
                case DieType.d5x2:
                    return rnd.Next(1, 6) + rnd.Next(1, 6);
                case DieType.d4x2_minus_1:
                    // This subtracts one after two d4, so the result spans 1 to 7 and never
                    // reaches zero.
                    return rnd.Next(1, 5) + rnd.Next(1, 5) - 1;
                case DieType.d4x2_1:
                    return rnd.Next(1, 5) + rnd.Next(1, 5) + 1;
                case DieType.d4x2_2:
                    return rnd.Next(1, 5) + rnd.Next(1, 5) + 2;
                case DieType.d4x3_1:
                    return rnd.Next(1, 5) + rnd.Next(1, 5) + rnd.Next(1, 5) + 1;
                case DieType.d4x4_1:
                    return rnd.Next(1, 5) + rnd.Next(1, 5) + rnd.Next(1, 5) + rnd.Next(1, 5) + 1;
                case DieType.d6d4_1:
                    return rnd.Next(1, 7) + rnd.Next(1, 5) + 1;
                case DieType.d6x2_2:
                    return rnd.Next(1, 7) + rnd.Next(1, 7) + 2;
                case DieType.d6x2_3:
                    return rnd.Next(1, 7) + rnd.Next(1, 7) + 3;
                case DieType.d6x2_4:
                    return rnd.Next(1, 7) + rnd.Next(1, 7) + 4;
                case DieType.d6x2_1:
                    return rnd.Next(1, 7) + rnd.Next(1, 7) + 1;
                case DieType.d10x2:
                    return rnd.Next(1, 11) + rnd.Next(1, 11);
                case DieType.d10x3:
                    return rnd.Next(1, 11) + rnd.Next(1, 11) + rnd.Next(1, 11);
                case DieType.d10x4:
                    return rnd.Next(1, 11) + rnd.Next(1, 11) + rnd.Next(1, 11) + rnd.Next(1, 11);
                case DieType.d12x2:
                    return rnd.Next(1, 13) + rnd.Next(1, 13);
                case DieType.d12x4:
                    return rnd.Next(1, 13) + rnd.Next(1, 13) + rnd.Next(1, 13) + rnd.Next(1, 13);
                case DieType.d3x6:
                    // Six three-sided dice give a range of 6 to 18.
                    return rnd.Next(1, 4) + rnd.Next(1, 4) + rnd.Next(1, 4) + rnd.Next(1, 4) + rnd.Next(1, 4) + rnd.Next(1, 4);

                // The d4, d6 and d8 cases share one loop per die size, with the number of dice
                // supplied by DieRollNumberOfDice. A plain d4 goes through this path as well.
                case DieType.d4:
                case DieType.d4x2:
                case DieType.d4x3:
                case DieType.d4x4:
                case DieType.d4x5:
                case DieType.d4x6:
                case DieType.d4x8:
                case DieType.d4x10:
                case DieType.d4x20:
                case DieType.d4x30:
                case DieType.d4x40:
                    // If DieRollNumberOfDice returns zero or a negative count, the loop does not
                    // run and the total is 0.
                    int num_d4s = DieRollNumberOfDice(d);
                    int d4tot = 0;
                    for (int i = 0; i < num_d4s; i++) {
                        d4tot += rnd.Next(1, 5); ;
                    }
                    return d4tot;
                // This covers 1 to 20 six-sided dice. For example, d6x3 sums three Next(1, 7)
                // draws, giving 3 to 18.
                case DieType.d6:
                case DieType.d6x2:
                case DieType.d6x3:
                case DieType.d6x4:
                case DieType.d6x5:
                case DieType.d6x6:
                case DieType.d6x7:
                case DieType.d6x8:
                case DieType.d6x9:
                case DieType.d6x10:
                case DieType.d6x12:
                case DieType.d6x20:
                    int num_d6s = DieRollNumberOfDice(d);
                    int d6tot = 0;
                    for (int i = 0; i < num_d6s; i++) {
                        d6tot += rnd.Next(1, 7); ;
                    }
                    return d6tot;
                // Each pass adds one eight-sided roll from Next(1, 9).
                case DieType.d8:
                case DieType.d8x2:
                case DieType.d8x3:
                case DieType.d8x4:
                case DieType.d8x5:
                case DieType.d8x6:
                case DieType.d8x8:
                case DieType.d8x10:
                    int num_d8s = DieRollNumberOfDice(d);
                    int d8tot = 0;
                    for (int i = 0; i < num_d8s; i++) {
                        d8tot += rnd.Next(1, 9); ;
                    }
                    return d8tot;
                // Any DieType without a case, such as None, returns 0 and leaves rnd untouched.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The thresholds are checked from low to high, and the first upper bound the value falls
        /// below decides the result. Each band is centred on a tenth or a whole number. For
        /// example, 1.4 is not below 1.3 but is below 1.5, so it returns d8. A value of 2.2 returns
        /// d6x2_1.
        /// </summary>
        public static DieType NumberOfd6es(double d6es) {
            // Values below 0.1, including negative ones, map to None, so DieRoll would give 0 for
            // them.
            if (d6es < 0.1) {
                return DieType.None;
            } else if (d6es < 0.3) {
                return DieType.d1;
            } else if (d6es < 0.5) {
                return DieType.d2;
            } else if (d6es < 0.7) {
                return DieType.d3;
            } else if (d6es < 0.9) {
                return DieType.d4;
            } else if (d6es < 1.1) {
                return DieType.d6;
            } else if (d6es < 1.3) {
                return DieType.d6_1;
            } else if (d6es < 1.5) {
                return DieType.d8;
            } else if (d6es < 1.7) {
                return DieType.d8_1;
            } else if (d6es < 1.9) {
                return DieType.d10;
            } else if (d6es < 2.1) {
                return DieType.d6x2;
            } else if (d6es < 2.3) {
                return DieType.d6x2_1;
            } else if (d6es < 3.1) {
                return DieType.d6x3;
            } else if (d6es < 4.1) {
                return DieType.d6x4;
            } else if (d6es < 5.1) {
                return DieType.d6x5;
            } else if (d6es < 6.1) {
                return DieType.d6x6;
            } else if (d6es < 7.1) {
                return DieType.d6x7;
            } else if (d6es < 8.1) {
                return DieType.d6x8;
            } else if (d6es < 9.1) {
                return DieType.d6x9;
            } else if (d6es < 10.1) {
                return DieType.d6x10;
            } else if (d6es < 12.1) {
                return DieType.d6x12;
            } else {
                return DieType.None;
            }
        }
    }
}
