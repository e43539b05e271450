/*
 * Describes shields in two forms. ShieldCatalogEntry is template data with the classes allowed to
 * use it. Shield is a carried item that adds an enchantment plus, a plus against missiles and a
 * flag for whether selling it grants XP. Shield derives its price, XP value and display name from
 * the plus. Bucklers use a separate, shorter table, and pluses with no table entry fall back to
 * the mundane cost or to 0 XP. Serialize and Deserialize write and read seven lines in a fixed
 * order; the XP-on-sale flag is not stored.
 */
using System.IO;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// Template for one shield type. The Shield catalog constructor copies every field except
    /// classesAllowed.
    /// </summary>
    public class ShieldCatalogEntry
    {
        public string name;
        public int attacksPerRoundDeflected;
        public int weightInGoldPieces;
        public double cost;
        public ArmorBulk bulk;
        public CharClass[] classesAllowed;

        public ShieldCatalogEntry (string theName, int deflectionsPerRound, int theWeight, double theCost, ArmorBulk theBulk, CharClass[] theClassesAllowed)
        {
            name = theName;
            attacksPerRoundDeflected = deflectionsPerRound;
            weightInGoldPieces = theWeight;
            cost = theCost;
            bulk = theBulk;
            classesAllowed = theClassesAllowed;
        }
    }

    public class Shield
    {
        private string name;     // buckler, medium, large
        private int weightInGoldPieces;
        private ArmorBulk bulk;
        private int plus;
        /// <summary>
        /// Read by FullName and by the special +1 case in Cost and XPForKeeping.
        /// </summary>
        private int plusVsMissiles;
        private int attacksPerRoundDeflected;
        /// <summary>
        /// Not written by Serialize; Deserialize resets it to false.
        /// </summary>
        private bool sellingGivesXP;
        /// <summary>
        /// Base price, which Cost returns only when plus has no entry in its table.
        /// </summary>
        private double mundaneCost;

        // Getters

        public string Name
        { get { return name; }}

        public int WeightInGoldPieces
        { get { return weightInGoldPieces; }}

        public ArmorBulk Bulk
        { get { return bulk; }}

        public int Plus
        { get { return plus; }}

        public int PlusVsMissiles
        { get { return plusVsMissiles; }}

        public int AttacksPerRoundDeflected
        { get { return attacksPerRoundDeflected; }}

        public bool SellingGivesXP
        {
            get { return sellingGivesXP; }
            set { sellingGivesXP = value; }
        }

        /// <summary>
        /// Price by plus. For a buckler only +1 to +3 are listed; other shields list +1 to +5 and
        /// -1. For example, a non-buckler at -1 costs 750. A buckler at -1, or any shield at +0,
        /// costs mundaneCost.
        /// </summary>
        public double Cost
        { get {
                if (Name == "buckler") {
                    switch (plus) {
                        case 1: return 1_500.0;
                        case 2: return 3_500.0;
                        case 3: return 10_000.0;
                        default: return mundaneCost;
                    }
                } else {
                    switch (plus) {
                        // A +1 shield that deflects 3 attacks per round and is +4 vs. missiles
                        // costs 4,000; any other +1 non-buckler costs 2,500.
                        case 1: return (attacksPerRoundDeflected == 3 && plusVsMissiles == 4) ? 4_000.0 : 2_500.0;
                        case 2: return 5_000.0;
                        case 3: return 8_000.0;
                        case 4: return 12_000.0;
                        case 5: return 17_500.0;
                        case -1: return 750.0;
                        default: return mundaneCost;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same keys as Cost, but pluses with no entry, including 0 and -1, are worth 0
        /// XP. The +1 shield with 3 deflections and +4 vs. missiles is worth 400 instead of 250.
        /// </summary>
        public int XPForKeeping
        { get {
                if (Name == "buckler") {
                    switch (plus) {
                        case 1: return 150;
                        case 2: return 350;
                        case 3: return 1_000;
                        default: return 0;
                    }
                } else {
                    switch (plus) {
                        case 1: return (attacksPerRoundDeflected == 3 && plusVsMissiles == 4) ? 400 : 250;
                        case 2: return 500;
                        case 3: return 800;
                        case 4: return 1_200;
                        case 5: return 1_750;
                        default: return 0;
                    }
                }
            }
        }

        /// <summary>
        /// For Plus above 0 it builds "+N", then the name if there is one, then the missile bonus.
        /// For example, Plus 1, Name "large" and PlusVsMissiles 4 give "+1 large, +4 vs. missiles".
        /// A Plus of 0 or less returns Name unchanged.
        /// </summary>
        public string FullName
        { get {
                if (Plus > 0)
                {
                    string buf = $"+{Plus}";
                    if (!string.IsNullOrEmpty (Name))
                        buf += $" {Name}";

                    // When PlusVsMissiles is equal to or below Plus, no missile bonus is shown.
                    if (PlusVsMissiles > Plus)
                        buf += $", +{PlusVsMissiles} vs. missiles";
                    if (Plus == -1)
                        buf += ", missile attractor";

                    return buf;
                }
                else
                    return Name;
            }
        }

        // Constructors

        public Shield ()
        {
            name = string.Empty;
            weightInGoldPieces = 0;
            attacksPerRoundDeflected = 0;
            plus = 0;
            plusVsMissiles = 0;
            mundaneCost = 0.0;
            bulk = ArmorBulk.Non;
            sellingGivesXP = false;
        }

        public Shield (string theName, int deflectionsPerRound, int thePlus, int thePlusVsMissiles, int weightInGP, double theMundaneCost, ArmorBulk theBulk, bool sellForXP)
        {
            name = theName;
            weightInGoldPieces = weightInGP;
            attacksPerRoundDeflected = deflectionsPerRound;
            plus = thePlus;
            plusVsMissiles = thePlusVsMissiles;
            mundaneCost = theMundaneCost;
            bulk = theBulk;
            sellingGivesXP = sellForXP;
        }

        /// <summary>
        /// Name, weight, deflections, bulk and base cost come from the catalog entry; the
        /// enchantment values and XP flag come from the arguments.
        /// </summary>
        public Shield (ShieldCatalogEntry entry, int thePlus, int thePlusVsMissiles, bool sellForXP)
        {
            name = entry.name;
            weightInGoldPieces = entry.weightInGoldPieces;
            attacksPerRoundDeflected = entry.attacksPerRoundDeflected;
            plus = thePlus;
            plusVsMissiles = thePlusVsMissiles;
            mundaneCost = entry.cost;
            bulk = entry.bulk;
            sellingGivesXP = sellForXP;
        }

        // Serialization

        public bool Serialize (StreamWriter sw)
        {
            // Writes name, weight, bulk as its integer value, plus, plus vs. missiles, deflections
            // and base cost, one per line, in the order Deserialize reads them. Any exception, for
            // example from a null name, makes it return false, possibly after some lines have
            // already been written.
            try
            {
                string buf;

                buf = name.ToString ();
                sw.WriteLine (buf);
            
                buf = weightInGoldPieces.ToString ();
                sw.WriteLine (buf);

                buf = ((int) bulk).ToString ();
                sw.WriteLine (buf);

                buf = plus.ToString ();
                sw.WriteLine (buf);

                buf = plusVsMissiles.ToString ();
                sw.WriteLine (buf);

                buf = attacksPerRoundDeflected.ToString ();
                sw.WriteLine (buf);

                // double.ToString uses the current culture, and so does double.Parse in
                // Deserialize, so a file reads back correctly only under a culture with the same
                // number format.
                buf = mundaneCost.ToString ();
                sw.WriteLine (buf);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the seven lines in Serialize's order. If the stream ends early, ReadLine returns
        /// null and the next Parse throws. The method then returns false with the fields read so
        /// far already overwritten.
        /// </summary>
        public bool Deserialize (StreamReader sr)
        {
            try
            {
                name = sr.ReadLine ();

                string buf;

                buf = sr.ReadLine ();
                weightInGoldPieces = int.Parse (buf);

                buf = sr.ReadLine ();
                // The integer is cast without a range check, so the result is whatever ArmorBulk
                // value that number gives.
                bulk = (ArmorBulk) int.Parse (buf);

                buf = sr.ReadLine ();
                plus = int.Parse (buf);

                buf = sr.ReadLine ();
                plusVsMissiles = int.Parse (buf);

                buf = sr.ReadLine ();
                attacksPerRoundDeflected = int.Parse (buf);

                buf = sr.ReadLine ();
                mundaneCost = double.Parse (buf);

                // The flag is not in the file, so a loaded shield gives no XP on sale until the
                // flag is set again.
                sellingGivesXP = false;

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
