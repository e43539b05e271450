/*
 * Models a character's armor. ArmorCatalogEntry holds the template stats for one kind of armor. An
 * Armor is built from such an entry plus a magical plus and a size, or from raw values. From the
 * mundane stats and the plus it derives effective AC, weight, movement, sale value and keep-XP. It
 * also tracks a damage-absorption pool; once that pool is empty, AC worsens by one and the sale
 * value drops by the repair cost of the missing points. Serialize and Deserialize share one fixed
 * line order and must be changed together.
 */
using System;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// Public-field template for one armor kind. The Armor catalog constructor copies most of these
    /// fields and scales the absorption capacity by extraDamageAbsorptionPerPlus; classesAllowed
    /// and wearableByBardsIfMagic are not copied into Armor.
    /// </summary>
    public class ArmorCatalogEntry
    {
        public string name;
        public int AC;
        public int weightInGoldPieces;
        public double cost;
        public ArmorBulk bulk;
        public int baseMovement;
        public int mundaneDamageAbsorptionCapacity;
        public int extraDamageAbsorptionPerPlus;
        public int damageReductionPerDie;
        public double repairCostPerAbsorptionPoint;
        public CharClass[] classesAllowed;
        public bool wearableByBardsIfMagic;
        /// <summary>
        /// The two adjacent int parameters come as capacity then reduction per die, the reverse of
        /// the Armor raw constructor, so positional calls must follow each constructor's own order.
        /// </summary>
        public ArmorCatalogEntry(string theName, int theAC, int theWeight, double theCost, ArmorBulk theBulk, int theBaseMovement, int theDamageCapacity, int theDamageReductionPerDie, double theRepairCostPerPoint, int extraAbsorptionPerPlus, bool isWearableByBardsIfMagic, CharClass[] theClassesAllowed)
        {
            this.name = theName;
            this.AC = theAC;
            this.weightInGoldPieces = theWeight;
            this.cost = theCost;
            this.bulk = theBulk;
            this.baseMovement = theBaseMovement;
            this.mundaneDamageAbsorptionCapacity = theDamageCapacity;
            this.damageReductionPerDie = theDamageReductionPerDie;
            this.repairCostPerAbsorptionPoint = theRepairCostPerPoint;
            this.extraDamageAbsorptionPerPlus = extraAbsorptionPerPlus;
            this.classesAllowed = theClassesAllowed;
            this.wearableByBardsIfMagic = isWearableByBardsIfMagic;
        }
    }


    /// <summary>
    /// Keeps only mundane values plus the plus; AC, weight, movement and the value properties are
    /// recomputed on each read, so changing the plus changes all of them.
    /// </summary>
    public class Armor
    {
        string name;
        int mundaneAC;
        /// <summary>
        /// Zero means mundane; the value and XP tables only have rows for 1 through 5.
        /// </summary>
        int plus;
        int mundaneWeightInGoldPieces;
        ArmorBulk bulk;
        int mundaneBaseMovement;
        ArmorSize size;

        /// <summary>
        /// Not written by Serialize, so it is lost across a save and load.
        /// </summary>
        bool sellingGivesXP;

        int damageReductionPerDie;
        int damageAbsorptionCapacity; // Ex: bronze plate would be 40, so that the owner takes 1 fewer point of damage per die rolled each of the first 40 times it would take damage.
        /// <summary>
        /// Kept within 0..damageAbsorptionCapacity by the property setter, but the constructors and
        /// Deserialize assign this field directly without that clamp.
        /// </summary>
        int damageAbsorptionRemaining;
        double repairCostPerAbsorptionPoint;
        
        /// <summary>
        /// Used as the sale value whenever the plus and mundane AC pair has no row in
        /// UndamagedSaleValue.
        /// </summary>
        double mundaneCost;

        public string Name
        {
            get { return name; }
        }
        public int MundaneAC
        {
            get { return mundaneAC; }
        }
        /// <summary>
        /// Lower is better. Example: mundaneAC 5 with plus 2 gives 3; if the absorption pool is
        /// exhausted it gives 4; under an anti-magic field the plus is ignored, giving 5 or 6.
        /// </summary>
        public int AC
        {
            get
            {
                int acToReturn = mundaneAC;
                // Reads the game-wide singleton, so the same armor reports a different AC whenever
                // that flag changes.
                if (MasterGame.Instance.antiMagicFieldActive == false)
                    acToReturn -= Plus;
                // Armor with zero capacity, such as the default constructor's, never takes the
                // one-point penalty.
                if (this.damageAbsorptionCapacity > 0 && this.damageAbsorptionRemaining <= 0)
                    ++acToReturn;
                return acToReturn;
            }
        }
        public int Plus
        {
            get { return plus; }
        }
        public int WeightInGoldPieces  // magical armor weighs nothing...
        {
            get
            {
                // Only a positive plus zeroes the weight; zero or negative plus returns the stored
                // weight.
                if (plus > 0)
                    return 0;
                return mundaneWeightInGoldPieces;
            }
        }
        public ArmorBulk Bulk
        {
            get { return bulk; }
        }
        public int BaseMovement
        {
            get {
                // Any positive plus overrides the mundane movement with a flat 12.
                if (plus > 0)
                    return 12;
                return mundaneBaseMovement; 
            }
        }
        public ArmorSize Size
        {
            get { return size; }
        }
        public bool SellingGivesXP
        {
            get { return sellingGivesXP; }
            set { sellingGivesXP = value; }
        }
        public int DamageReductionPerDie
        {
            get
            {
                return damageReductionPerDie;
            }
        }
        public int DamageAbsorptionCapacity
        {
            get
            {
                return damageAbsorptionCapacity;
            }
        }
        public int DamageAbsorptionRemaining
        {
            get
            {
                return damageAbsorptionRemaining;
            }
            // Clamps the new value to 0..capacity. Example: capacity 40, setting 50 stores 40. The
            // warning prints only on the step from a positive value to 0. Setting 0 again when
            // already 0 stays silent, and so does a value that is clamped up from negative to 0
            // when the old value was already 0.
            set
            {
                int oldvalue = damageAbsorptionRemaining;
                damageAbsorptionRemaining = value;
                if (damageAbsorptionRemaining > DamageAbsorptionCapacity)
                    damageAbsorptionRemaining = DamageAbsorptionCapacity;
                if (damageAbsorptionRemaining < 0)
                    damageAbsorptionRemaining = 0;
                if (oldvalue > 0 && damageAbsorptionRemaining == 0)
                {
                    System.Console.WriteLine("Oh dear.  Your armor appears to have absorbed its limit in damage points.");
                    System.Console.WriteLine("Its Armor Class will be 1 point worse until you repair it.");
                }
            }
        }
        public double RepairCostPerAbsorptionPoint
        {
            get
            {
                return repairCostPerAbsorptionPoint;
            }
        }

        /// <summary>
        /// Subtracts the repair cost of the missing points from the undamaged value, floored at 0.
        /// Example: undamaged 7500, capacity 40, remaining 30, repair 2.5 per point gives 7500 - 10
        /// × 2.5 = 7475.
        /// </summary>
        public double Cost
        {
            get
            {
                double value = UndamagedSaleValue();
                if (DamageAbsorptionRemaining < DamageAbsorptionCapacity)
                {
                    value -= ((double)DamageAbsorptionCapacity - ((double)DamageAbsorptionRemaining)) * RepairCostPerAbsorptionPoint;
                    if (value < 0)
                        value = 0;
                }

                return value;
            }
        }

        /// <summary>
        /// Two-level lookup, first on plus and then on mundane AC. AC 5 splits on bulk (Non versus
        /// any other), and plus 2 with AC 7 splits on the name prefix. Any plus outside 1..5, or
        /// any AC without a case, falls back to mundaneCost.
        /// </summary>
        private double UndamagedSaleValue()
        {
                int plusIndex = this.plus;

                switch (plusIndex)
                {
                    case 1:  // regular
                        switch (this.mundaneAC)
                        {
                            case  4:
                            case  6:
                            case  7:
                            case  8:
                                // Example: AC 6 gives (12 - 6) × 500 = 3000, AC 4 gives 4000 and
                                // AC 8 gives 2000.
                                return (12d - (double)this.mundaneAC) * 500.0;
                            case  5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 7500;  // plate
                                else
                                    return 3500;  // brigad
                            case  3:
                                return 5000;
                            case  2:
                                return 15000;
                            case  1:
                                return 30000;
                            default:
                                return this.mundaneCost;
                        }
                    case 2:  // ox-skin 
                        switch (this.mundaneAC)
                        {
                            case  8:
                                return 7500;
                            case  7:
                                // The prefix test is case-sensitive, so a name starting with a
                                // capital letter takes the 6000 branch.
                                if (this.name.StartsWith("studded"))
                                    return 6500;
                                else // splint & banded
                                    return 6000;

                            case  6:
                                return 6750;
                            case  5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 12500;  // plate
                                else
                                    return 7500;  // brigad
                            case  4:
                                return 8500;
                            case  3:
                                return 10500;
                            case  2:
                                return 30000;
                            case  1:
                                return 50000;
                            default:
                                return this.mundaneCost;
                        }
                    case 3:  // shell over
                        switch (this.mundaneAC)
                        {
                            case 8:
                                return 12500;
                            case 6:
                                return 12500;
                            case 5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 20000;  // plate
                                else
                                    return 12500;  // brigad
                            case 4:
                                return 14500;
                            case 3:
                                return 15500;
                            case 2:
                                return 50000;
                            case 1:
                                return 80000;
                            default:
                                return this.mundaneCost;
                        }
                    case 4: // mithral-string
                        switch (this.mundaneAC)
                        {
                            case  5:
                                return 30000;
                            case  4:
                                return 19000;
                            case  3:
                                return 20500;
                            case  2:
                                return 80000;
                            case  1:
                                return 120000;
                            default:
                                return this.mundaneCost;
                        }
                    case 5:  // rainbow
                        switch(this.mundaneAC)
                        {
                            case  5:
                                return 50000;
                            case  3:
                                return 27500;
                            case  2:
                                return 120000;
                            default:
                                return this.mundaneCost;
                        }
                }
                // Reached for a plus of 0, a negative plus or a plus above 5.
                return this.mundaneCost;
            }

        /// <summary>
        /// Same plus-then-AC shape as UndamagedSaleValue, but unmatched combinations give 0 instead
        /// of a fallback. It differs from the sale table in places: plus 1 with AC 3 uses the
        /// formula here, and plus 4 with AC 5 also splits on bulk.
        /// </summary>
        public int XPForKeeping
        {
            get
            {
                int plusIndex = this.plus;

                switch (plusIndex)
                {
                    case 1:  // regular
                        switch (this.mundaneAC)
                        {
                            case 3:
                            case  4:
                            case  6:
                            case  7:
                            case  8:
                                // Example: AC 3 gives (11 - 3) × 100 = 800; AC 8 gives 300.
                                return (11 - (int)this.mundaneAC) * 100;
                            case  5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 1200;  // plate
                                else
                                    return 600;  // brigad
                            case  2:
                                return 1500;
                            case  1:
                                return 3000;
                            default:
                                return 0;
                        }
                    case 2:  // ox-skin 
                        switch (this.mundaneAC)
                        {
                            case  8:
                                return 1000;
                            case  7:
                                return 1250;
                            case  6:
                                return 1100;
                            case  5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 2000;  // plate
                                else
                                    return 1200;  // brigad
                            case  4:
                                return 1500;
                            case  3:
                                return 1750;
                            case  2:
                                return 3000;
                            case  1:
                                return 5000;
                            default:
                                return 0;
                        }
                    case 3:  // shell over
                        switch(this.mundaneAC)
                        {
                            case 8:
                                return 1750;
                            case 6:
                                return 2500;
                            case 5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 3000;  // plate
                                else
                                    return 2000;  // brigad
                            case 4:
                                return 2250;
                            case 3:
                                return 2750;
                            case 2:
                                return 5000;
                            case 1:
                                return 8000;
                            default:
                                return 0;
                        }
                    case 4: // mithral-string
                        switch (this.mundaneAC)
                        {
                            case  5:
                                if (this.bulk == ArmorBulk.Non)
                                    return 5000;  // plate
                                else
                                    return 4000;  // brigad
                            case  4:
                                return 3000;
                            case  3:
                                return 3500;
                            case  2:
                                return 8000;
                            case  1:
                                return 12000;
                            default:
                                return 0;                    
                        }
                    case 5:  // rainbow
                        switch (this.mundaneAC)
                        {
                            case  5:
                                return 7500;
                            case  3:
                                return 4500;
                            case  2:
                                return 12000;
                            default:
                                return 0;
                        }
                }
                return 0;
            }
        }

        /// <summary>
        /// Prefixes "+N " only for a positive plus; zero or negative plus shows the bare name.
        /// </summary>
        public string FullName
        {
            get
            {
                if (this.Plus > 0)
                    return "+" + this.Plus + " " + this.Name;
                return this.Name;
            }
        }

        /// <summary>
        /// Represents wearing nothing: AC 10, no weight or cost, and a zero absorption pool, so AC
        /// is never penalized.
        /// </summary>
        public Armor()
        {
            name = string.Empty;
            mundaneAC = 10;
            plus = 0;
            mundaneWeightInGoldPieces = 0;
            mundaneCost = 0;
            mundaneBaseMovement = 12;
            size = ArmorSize.ManSized;
            bulk = ArmorBulk.Non;
            damageReductionPerDie = 0;
            damageAbsorptionCapacity = 0;
            damageAbsorptionRemaining = 0;
            repairCostPerAbsorptionPoint = 0;

            sellingGivesXP = false;
        }
        /// <summary>
        /// Capacity is taken exactly as given, without any per-plus scaling, and the pool starts
        /// full.
        /// </summary>
        public Armor(string theName, int theMundaneAC, int thePlus, double theMundaneCost, ArmorBulk theBulk, int theBaseMovement, ArmorSize theSize, int theDamageReductionPerDie, int theDamageCapacity, double theRepairCostPerPoint, int mundaneWeightInGP, bool sellForXP)
        {
            name = theName;
            mundaneAC = theMundaneAC;
            plus = thePlus;
            mundaneWeightInGoldPieces = mundaneWeightInGP;
            mundaneCost = theMundaneCost;
            bulk = theBulk;
            mundaneBaseMovement = theBaseMovement;
            size = theSize;
            damageReductionPerDie = theDamageReductionPerDie;
            damageAbsorptionCapacity = theDamageCapacity;
            damageAbsorptionRemaining = damageAbsorptionCapacity;
            repairCostPerAbsorptionPoint = theRepairCostPerPoint;

            sellingGivesXP = sellForXP;
        }

        public Armor(ArmorCatalogEntry entry, int thePlus, ArmorSize theSize, bool sellForXP) 
        {
            name = entry.name;
            mundaneAC = entry.AC;
            plus = thePlus;
            mundaneWeightInGoldPieces = entry.weightInGoldPieces;
            mundaneCost = entry.cost;
            bulk = entry.bulk;
            mundaneBaseMovement = entry.baseMovement;
            size = theSize;
            damageReductionPerDie = entry.damageReductionPerDie;
            // Example: base capacity 40, extra 10 per plus, plus 2 gives 60; the pool then starts
            // full at 60.
            damageAbsorptionCapacity = entry.mundaneDamageAbsorptionCapacity + plus * entry.extraDamageAbsorptionPerPlus;
            damageAbsorptionRemaining = damageAbsorptionCapacity;
            repairCostPerAbsorptionPoint = entry.repairCostPerAbsorptionPoint;

            sellingGivesXP = sellForXP;
        }

        /// <summary>
        /// Writes twelve fields, one per line, in the order Deserialize reads them. Doubles and
        /// ints use current-culture ToString, so a file reloads correctly under the same culture
        /// settings. Any exception returns false, possibly after some lines are already written.
        /// </summary>
        public bool Serialize(System.IO.StreamWriter sw)
        {
            try
            {
                string sLine;

                sLine = this.name.ToString();
                sw.WriteLine(sLine);

                sLine = this.mundaneAC.ToString();
                sw.WriteLine(sLine);

                sLine = this.plus.ToString();
                sw.WriteLine(sLine);

                sLine = this.mundaneWeightInGoldPieces.ToString();
                sw.WriteLine(sLine);

                // Enums are stored as their integer values and cast back on load.
                sLine = ((int)this.bulk).ToString();
                sw.WriteLine(sLine);

                sLine = this.mundaneBaseMovement.ToString();
                sw.WriteLine(sLine);

                sLine = this.mundaneCost.ToString();
                sw.WriteLine(sLine);

                sLine = ((int)this.size).ToString();
                sw.WriteLine(sLine);

                sLine = this.damageReductionPerDie.ToString();
                sw.WriteLine(sLine);

                sLine = this.damageAbsorptionCapacity.ToString();
                sw.WriteLine(sLine);

                sLine = this.damageAbsorptionRemaining.ToString();
                sw.WriteLine(sLine);

                sLine = this.repairCostPerAbsorptionPoint.ToString();
                sw.WriteLine(sLine);

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Reads the twelve lines back in Serialize's order. A short file makes ReadLine return
        /// null, so Parse throws and the method returns false. Fields assigned before the failure
        /// keep their new values. The remaining-absorption value is stored raw, without clamping or
        /// the exhaustion warning.
        /// </summary>
        public bool Deserialize(System.IO.StreamReader sr)
        {
            try
            {
                name = sr.ReadLine();

                string sLine;

                sLine = sr.ReadLine();
                this.mundaneAC = Int32.Parse(sLine);
                
                sLine = sr.ReadLine();
                this.plus = Int32.Parse(sLine);
                
                sLine = sr.ReadLine();
                this.mundaneWeightInGoldPieces = Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.bulk = (ArmorBulk)Int32.Parse(sLine);
                
                sLine = sr.ReadLine();
                this.mundaneBaseMovement = Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.mundaneCost = Double.Parse(sLine);

                sLine = sr.ReadLine();
                this.size = (ArmorSize)Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.damageReductionPerDie = Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.damageAbsorptionCapacity = Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.damageAbsorptionRemaining = Int32.Parse(sLine);

                sLine = sr.ReadLine();
                this.repairCostPerAbsorptionPoint = Double.Parse(sLine);

                // Reset because Serialize never writes this flag.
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
