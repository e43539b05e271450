/*
 * Models a weapon: damage dice against small-or-medium and against large foes, an enchantment
 * plus, a separate plus for what it can hit, and one special power. It also keeps flags for blunt,
 * lance and sword types, a base cost, weight, poison and charges. GetSpecialPlusVs works out a
 * situational bonus against a given monster from the special power, the monster's name, category,
 * size or plane flags, and the wielder's gear in MasterGame.Instance. PlusVs and
 * PlusForDeterminingWhatItCanHitVs take the larger of that bonus and the matching base plus. Cost
 * and XPForKeeping check special powers first, then name tables keyed on plus, and otherwise fall
 * back to base cost or 0.
 */
using System;
using System.IO;

namespace HUtMSiTaPOttNR
{
    public class Weapon
    {
        private string name;
        private DieType dieTypeVsSmallOrMedium;
        private DieType dieTypeVsLarge;
        /// <summary>
        /// Enchantment bonus. It also serves as the key into the Cost, XP and name tables, and as
        /// the fallback returned by GetSpecialPlusVs.
        /// </summary>
        private int plus;
        /// <summary>
        /// Separate plus that PlusForDeterminingWhatItCanHitVs compares against the special bonus;
        /// it can differ from plus.
        /// </summary>
        private int plusForDeterminingWhatItCanHit;
        private SpecialPower specialPower;
        private bool blunt;
        private bool lance;
        private bool shortOrLongSword;
        private double mundaneCost;
        private bool sellingGivesXP;
        private int weight;    // stated in gp
        /// <summary>
        /// Public and not serialized; the constructors and Deserialize set it to None.
        /// </summary>
        public WeaponPoison poison;

        /// <summary>
        /// Only some members change bonuses, prices or XP below. FullName's default branch handles
        /// None, FlameBlade, WhipSpell and MordenkainensSword.
        /// </summary>
        public enum SpecialPower { None, Vorpal, Holy, WandOfOrcus, Thunderbolts, Speed, Defender, Plus2VsMagicUsingAndEnchantedCreatures, Plus3VsLycanthropesAndShapeChangers, Plus3VsRegeneratingCreatures, Plus4VsReptiles, FlameTongue, LuckBlade, Quickness, FrostBrand, ThePlanes, GiantSlayer, BlackDragonSlayer, BlueDragonSlayer, BrassDragonSlayer, BronzeDragonSlayer, CopperDragonSlayer, GoldDragonSlayer, GreenDragonSlayer, RedDragonSlayer, SilverDragonSlayer, WhiteDragonSlayer, SunBlade, Anything, FinalWord, Dancing, LifeStealing, NineLivesStealer, Sharpness, Wounding, Plus2VsCreaturesSmallerThanManSized, Plus3VsCreaturesLargerThanManSized, Venom, Disruption, Longtooth, FlameBlade, WhipSpell, MordenkainensSword, Striking, Smiting, LordlyMight }
        public string Name { get { return name; } }
        public DieType DieTypeVsSmallOrMedium { get { return dieTypeVsSmallOrMedium; } }
        public DieType DieTypeVsLarge { get { return dieTypeVsLarge; } }
        public int Plus { get { return plus; } }
        /// <summary>
        /// Returns the situational plus against m, or this.plus when no rule matches. Holy and
        /// Thunderbolts are checked before the null test, so they apply even with no monster. For
        /// any other power a null monster gives 0, and the callers then keep the base plus because
        /// they take the larger value.
        /// </summary>
        private int GetSpecialPlusVs(Monster m)
        {
            // These special powers give a bonus to hit and damage regardless of the monster who's fought
            if (this.UnusualPower == SpecialPower.Holy && !MasterGame.Instance.ActiveClassesInclude(CharClass.Paladin)) return 2;
            // Holy's 2 applies only when the active classes do not include Paladin. Thunderbolts
            // needs gauntlets of ogre power and a girdle of giant strength worn together.
            if (this.UnusualPower == SpecialPower.Thunderbolts && MasterGame.Instance.IsWearingGauntletsOfOgrePower && MasterGame.Instance.IsWearingAGirdleOfGiantStrength) return 5;

            // these special powers give hit+damage bonuses that do depend on the monster who's fought
            if (m == null) return 0;
            switch (this.UnusualPower)
            {
                case SpecialPower.Plus2VsMagicUsingAndEnchantedCreatures:
                    // Summoned monsters and monsters flagged as just a spell both count.
                    if (m.summoned || m.isJustASpell) return 2;
                    break;
                case SpecialPower.Plus3VsLycanthropesAndShapeChangers:
                    // StartsWith("were") matches any name that begins with that text, such as
                    // "werewolf"; the other two names must match exactly.
                    if (m.Name.StartsWith("were") || m.Name == "vampire" || m.Name == "doppleganger") return 3;
                    break;
                case SpecialPower.Plus3VsRegeneratingCreatures:
                    if (m.Name == "lemure" || m.Name == "imp" || m.Name == "quasit" || m.Name == "ogre mage" || m.Name == "troll" || m.Name == "ice devil" || m.Name == "vampire" || m.Name == "pit fiend" || m.Name == "juiblex") return 3;
                    break;
                case SpecialPower.Plus4VsReptiles:
                    // "snake" and "hydra" have no leading space, so longer words ending in them
                    // match. " lizard" and " dragon" need a word in front, so a monster named only
                    // "lizard" gets no bonus.
                    if (m.Name.EndsWith("snake") || m.Name.EndsWith(" lizard") || m.Name.EndsWith(" dragon") || m.Name.EndsWith("hydra") || m.Name == "wyvern") return 4;
                    break;
                // The checks run in order and the first match wins: undead get 4, the second list
                // 3 and the regenerating list 2. Names on two lists, such as "ogre mage" and
                // "juiblex", get 3.
                case SpecialPower.FlameTongue:
                    if (m.Category == MonsterCategory.Undead) return 4;
                    if (m.Name == "yellow mold" || m.Name.EndsWith(" white dragon") || m.Name == "platinum dragon" || m.Name.EndsWith(" silver dragon") || m.Name == "ice toad" || m.Name == "brown mold" || m.Name == "ogre mage" || m.Name == "juiblex" || m.Name == "asmodeus" || m.Name == "stirge") return 3;
                    if (m.Name == "lemure" || m.Name == "imp" || m.Name == "quasit" || m.Name == "ogre mage" || m.Name == "troll" || m.Name == "ice devil" || m.Name == "vampire" || m.Name == "pit fiend" || m.Name == "juiblex") return 2;
                    break;
                case SpecialPower.FrostBrand:
                    // Demons and devils match by category and the rest by name. The EndsWith
                    // checks also accept longer names with the same ending.
                    if (m.Category == MonsterCategory.Demon || m.Category == MonsterCategory.Devil || m.Name.EndsWith("fire elemental") || m.Name == "salamander" || m.Name.EndsWith("red dragon") || m.Name.EndsWith("gold dragon") || m.Name == "chimera" || m.Name == "fire lizard" || m.Name == "hell hound" || m.Name.EndsWith("pyrohydra")) return 6;
                    break;
                case SpecialPower.GiantSlayer:
                    if (m.Name.EndsWith(" giant") || m.Name == "ettin" || m.Name == "ogre mage" || m.Name.EndsWith(" titan")) return 3;
                    break;
                // Every dragon-slayer power returns 4 for any monster whose name ends in "
                // dragon", whatever color the power names.
                case SpecialPower.BlackDragonSlayer:
                case SpecialPower.BlueDragonSlayer:
                case SpecialPower.BrassDragonSlayer:
                case SpecialPower.BronzeDragonSlayer:
                case SpecialPower.CopperDragonSlayer:
                case SpecialPower.GoldDragonSlayer:
                case SpecialPower.GreenDragonSlayer:
                case SpecialPower.RedDragonSlayer:
                case SpecialPower.SilverDragonSlayer:
                case SpecialPower.WhiteDragonSlayer:
                    if (m.Name.EndsWith(" dragon")) return 4;
                    break;
                case SpecialPower.SunBlade:
                    if (m.IsEvil()) return 4;
                    break;
                case SpecialPower.ThePlanes:
                    // The inner-plane flag is tested first, so a monster flagged both ways gets 2.
                    if (m.FromInnerPlane) return 2;
                    if (m.FromOuterPlane) return 3;
                    break;
                case SpecialPower.Plus2VsCreaturesSmallerThanManSized:
                    // Only Small counts as smaller than man-sized, and only Large as larger; other
                    // sizes get the plain plus.
                    if (m.Size == MonsterSize.Small) return 2;
                    break;
                case SpecialPower.Plus3VsCreaturesLargerThanManSized:
                    if (m.Size == MonsterSize.Large) return 3;
                    break;
            }
            // When no rule matched, returning the base plus means the callers' strict comparison
            // keeps the base value.
            return this.plus;
        }
        /// <summary>
        /// Takes the larger of the situational plus and the base plus. For example, a +1 giant
        /// slayer sword gives 3 against a "hill giant" and 1 against anything else. A +5 holy
        /// weapon held by a non-paladin gets 2 from the special rule, so the result stays 5.
        /// </summary>
        public int PlusVs(Monster m)
        {
            int specialPlus = GetSpecialPlusVs(m);
            if (specialPlus > this.plus) return specialPlus;
            return this.plus;
        }
        public int PlusForDeterminingWhatItCanHit { get { return plusForDeterminingWhatItCanHit; } }
        /// <summary>
        /// Uses the same special bonus but compares it with the hit-determination plus instead. For
        /// example, with plusForDeterminingWhatItCanHit 0, a +4-vs-reptiles weapon against a
        /// "wyvern" gives 4.
        /// </summary>
        public int PlusForDeterminingWhatItCanHitVs(Monster m)
        {
            int specialPlus = GetSpecialPlusVs(m);
            if (specialPlus > this.plusForDeterminingWhatItCanHit) return specialPlus;
            return this.plusForDeterminingWhatItCanHit;
        }
        public SpecialPower UnusualPower { get { return specialPower; } }
        public bool Blunt { get { return blunt; } }
        public bool Lance { get { return lance; } }
        public bool ShortOrLongSword { get { return shortOrLongSword; } }
        /// <summary>
        /// Special powers are priced first, whatever the name; then the name tables keyed on plus
        /// are tried in order. A name that matches but whose plus has no case drops through to the
        /// later checks and, if none match, returns mundaneCost. Powers not listed here, such as
        /// FlameTongue, use the name tables, so a +1 flame tongue "long sword" costs 2000.
        /// </summary>
        public double Cost
        {
            get
            {
                if (this.UnusualPower == SpecialPower.Speed)
                {
                    switch(plus)
                    {
                        case 1: return 9000; 
                        case 2:
                        // Case 2 shares the default branch, so any plus other than 1, 3, 4 or 5
                        // costs 12000.
                        default: return 12000;
                        case 3: return 15000;
                        case 4: return 18000;
                        case 5: return 21000;
                    }
                }
                if (this.UnusualPower == SpecialPower.Vorpal) return 50000;
                if (this.UnusualPower == SpecialPower.Holy) 
                {
                    if (this.Plus == 6) return 40000;
                    return 20000;
                }
                if (this.UnusualPower == SpecialPower.WandOfOrcus) return 10000;
                if (this.UnusualPower == SpecialPower.Thunderbolts) return 25000;
                // A +5 defender costs 18000 and a +6 costs 30000; any other plus costs 15000.
                if (this.UnusualPower == SpecialPower.Defender)
                {
                    switch (Plus)
                    {
                        case 5: return 18000;
                        case 6: return 30000;
                    }
                    return 15000;
                }
                // The EndsWith calls below need a non-null name. "falchion" and every name ending
                // in " sword" share the last table.
                if (name == "knife") switch (plus) { case 1: return 350; case 2: return 1000; case 3: return 3000; case 4: return 4000; }
                if (name == "dagger") switch (plus) { case 1: return 500; case 2: return 1500; case 3: return 2500; }
                if (name.EndsWith(" flail")) switch (plus) { case 1: return 4000; case 2: return 9000; }
                if (name.EndsWith(" mace")) switch (plus) { case 1: return 3000; case 2: return 4500; case 3: return 10000; case 4: return 15000; }
                if  (name.EndsWith(" military pick")) switch (plus) { case 1: return 2500; }
                if (name == "hammer") switch (plus) { case 1: return 2500; case 2: return 6000; case 3: return 15000; case 4: return 10000; }
                if (name == "javelin") switch(plus) { case 1: return 2000; case 2: return 5000; case 3: return 7500; }
                if  (name == "spear") switch (plus) { case 1: return 3000; case 2: return 6000; case 3: return 15000; case 4: return 25000; case 5: return 30000; }
                if (name == "scimitar") switch (plus) { case 1: return 2000; case 2: return 6000; case 3: return 10000; }
                if (name.EndsWith(" lance")) switch (plus) { case 1: return 3500; }
                if (name == "quarterstaff") switch(plus) { case 1: return 1500; case 2: return 3000; case 3: return 4500; case 4: return 6000; case 5: return 7500; }
                if (name == "falchion" || name.EndsWith(" sword")) switch (plus) { case 1: return 2000; case 2: return 4000; case 3: return 7000; case 4: return 10000; case 5: return 15000; }
                return this.mundaneCost;
            }
        }
        public bool SellingGivesXP { get { return sellingGivesXP; } set { this.sellingGivesXP = value; } }
        /// <summary>
        /// Follows the same order and tables as Cost, but returns 0 wherever Cost would return
        /// mundaneCost. WandOfOrcus has no power entry here, so it goes on to the name tables.
        /// </summary>
        public int XPForKeeping
        {
            get
            {
                if (this.UnusualPower == SpecialPower.Speed)
                {
                    switch (plus)
                    {
                        case 1: return 2500;
                        case 2:
                        // As in Cost, case 2 shares the default branch, so any unlisted plus is
                        // worth 3000.
                        default: return 3000;
                        case 3: return 3500;
                        case 4: return 4000;
                        case 5: return 4500;
                    }
                }
                if (this.UnusualPower == SpecialPower.Vorpal) return 10000;
                if (this.UnusualPower == SpecialPower.Holy)
                {
                    if (this.Plus == 6) return 7000;
                    return 4000;
                }
                if (this.UnusualPower == SpecialPower.Thunderbolts) return 2500;
                if (this.UnusualPower == SpecialPower.Defender)
                {
                    switch (Plus)
                    {
                        case 5: return 3600;
                        case 6: return 5000;
                    }
                    return 3000;
                }

                if (name == "knife") switch (plus) { case 1: return 50; case 2: return 125; case 3: return 300; case 4: return 400; }
                if (name == "dagger") switch (plus) { case 1: return 75; case 2: return 200; case 3: return 350; }
                if (name.EndsWith(" flail")) switch (plus) { case 1: return 450; case 2: return 1000; }
                if (name.EndsWith(" mace")) switch (plus) { case 1: return 350; case 2: return 700; case 3: return 1000; case 4: return 1500; }
                if (name.EndsWith(" military pick")) switch (plus) { case 1: return 350; }
                if (name == "hammer") switch (plus) { case 1: return 300; case 2: return 650; case 3: return 1500; case 4: return 1500; }
                if (name == "javelin") switch (plus) { case 1: return 300; case 2: return 750; case 3: return 1250; }
                if (name == "spear") switch (plus) { case 1: return 500; case 2: return 1000; case 3: return 1750; case 4: return 2500; case 5: return 3000; }
                if (name == "scimitar") switch (plus) { case 1: return 300; case 2: return 750; case 3: return 1250; }
                if (name.EndsWith(" lance")) switch (plus) { case 1: return 600; }
                if (name == "quarterstaff") switch (plus) { case 1: return 250; case 2: return 500; case 3: return 750; case 4: return 1000; case 5: return 1250; }
                if (name == "falchion" || name.EndsWith(" sword")) switch (plus) { case 1: return 400; case 2: return 800; case 3: return 1400; case 4: return 2000; case 5: return 3000; }
                return 0;
            }
        }
        /// <summary>
        /// Builds the display name: "poisoned " comes first when any poison is applied, then a form
        /// chosen by the power. For example, a poisoned +2 dagger with no power gives "poisoned +2
        /// magic dagger". A plus of 0 or less with a default-branch power gives the bare name.
        /// </summary>
        public string FullName
        {
            get
            {
                string result = string.Empty;
                if (this.poison != WeaponPoison.None) result = "poisoned ";
                switch (this.UnusualPower)
                {
                    case SpecialPower.Holy: result += "+" + this.Plus + " holy avenger " + Name; break;
                    case SpecialPower.Vorpal: result += "+" + this.Plus + " vorpal " + Name; break;
                    // The wand of Orcus and thunderbolts forms leave out the plus.
                    case SpecialPower.WandOfOrcus: result += "wand of Orcus"; break;
                    case SpecialPower.Thunderbolts: result += this.Name + " of thunderbolts"; break;
                    case SpecialPower.Speed: result += "+" + this.Plus + " " + Name + " of speed"; break;

                    case SpecialPower.Plus2VsMagicUsingAndEnchantedCreatures: result += "+" + this.Plus + " " + Name + ", +2 vs. magic-using & enchanted creatures"; break;
                    case SpecialPower.Plus3VsLycanthropesAndShapeChangers: result += "+" + this.Plus + " " + Name + ", +3 vs. lycanthropes & shape changers"; break;
                    case SpecialPower.Plus3VsRegeneratingCreatures: result += "+" + this.Plus + " " + Name + ", +3 vs. regenerating creatures"; break;
                    case SpecialPower.Plus4VsReptiles: result += "+" + this.Plus + " " + Name + ", +4 vs. reptiles"; break;
                    case SpecialPower.FlameTongue: result += "+" + this.Plus + " flame tongue " + Name; break;
                    case SpecialPower.LuckBlade: result += "+" + this.Plus + " luck blade " + Name; break;
                    case SpecialPower.Quickness: result += "+" + this.Plus + " " + Name + " of quickness"; break;
                    case SpecialPower.FrostBrand: result += "+" + this.Plus + " frost brand " + Name; break;
                    case SpecialPower.ThePlanes: result += "+" + this.Plus + " " + Name + " of the planes"; break;
                    case SpecialPower.GiantSlayer: result += "+" + this.Plus + " giant slayer " + Name; break;
                    case SpecialPower.BlackDragonSlayer: result += "+" + this.Plus + " black dragon slayer " + Name; break;
                    case SpecialPower.BlueDragonSlayer: result += "+" + this.Plus + " blue dragon slayer " + Name; break;
                    case SpecialPower.BrassDragonSlayer: result += "+" + this.Plus + " brass dragon slayer " + Name; break;
                    case SpecialPower.BronzeDragonSlayer: result += "+" + this.Plus + " bronze dragon slayer " + Name; break;
                    case SpecialPower.CopperDragonSlayer: result += "+" + this.Plus + " copper dragon slayer " + Name; break;
                    case SpecialPower.GoldDragonSlayer: result += "+" + this.Plus + " gold dragon slayer " + Name; break;
                    case SpecialPower.GreenDragonSlayer: result += "+" + this.Plus + " green dragon slayer " + Name; break;
                    case SpecialPower.RedDragonSlayer: result += "+" + this.Plus + " red dragon slayer " + Name; break;
                    case SpecialPower.SilverDragonSlayer: result += "+" + this.Plus + " silver dragon slayer " + Name; break;
                    case SpecialPower.WhiteDragonSlayer: result += "+" + this.Plus + " white dragon slayer " + Name; break;
                    case SpecialPower.SunBlade: result += "+" + this.Plus + " sun blade " + Name; break;
                    case SpecialPower.Anything: result += "+" + this.Plus + " anything " + Name; break;
                    case SpecialPower.FinalWord: result += "+" + this.Plus + " " + Name + " of final word"; break;
                    case SpecialPower.Dancing: result += "+" + this.Plus + " " + Name + " of dancing"; break;
                    case SpecialPower.LifeStealing: result += "+" + this.Plus + " " + Name + " of life stealing"; break;
                    case SpecialPower.NineLivesStealer: result += "+" + this.Plus + " nine lives stealer " + Name; break;
                    case SpecialPower.Sharpness: result += "+" + this.Plus + " " + Name + " of sharpness"; break;
                    case SpecialPower.Wounding: result += "+" + this.Plus + " " + Name + " of wounding"; break;
                    case SpecialPower.Plus2VsCreaturesSmallerThanManSized: result += "+" + this.Plus + " " + Name + ", +2 vs. creatures smaller than man-sized"; break;
                    case SpecialPower.Plus3VsCreaturesLargerThanManSized: result += "+" + this.Plus + " " + Name + ", +3 vs. creatures larger than man-sized"; break;
                    case SpecialPower.Venom: result += "+" + this.Plus + " " + Name + " of venom"; break;
                    case SpecialPower.Disruption: result += "+" + this.Plus + " " + Name + " of disruption"; break;
                    case SpecialPower.Longtooth: result += "+" + this.Plus + " longtooth " + Name; break;
                    case SpecialPower.Striking: result += "+" + this.Plus + " " + Name + " of striking"; break;
                    case SpecialPower.Smiting: result += "+" + this.Plus + " " + Name + " of smiting"; break;
                    case SpecialPower.LordlyMight: result += "+" + this.Plus + " " + Name + " of lordly might"; break;
                    case SpecialPower.Defender: result += "+" + this.Plus + " defender " + Name; break;

                    default: if (Plus > 0) result += "+" + this.Plus + " magic " + Name; else result += Name; break;
                }
                return result;
            }
        }
        public int Weight { get { return weight; } }  // stated in gp

        /// <summary>
        /// Defaults: empty name, d4 against small or medium foes, d3 against large, no plus, no
        /// power, no poison, and zero cost, weight and charges.
        /// </summary>
        public Weapon()
        {
            this.name = string.Empty;
            this.dieTypeVsSmallOrMedium = DieType.d4;
            this.dieTypeVsLarge = DieType.d3;
            this.plus = 0;
            this.plusForDeterminingWhatItCanHit = 0;
            this.specialPower = SpecialPower.None;
            this.blunt = false;
            this.lance = false;
            this.shortOrLongSword = false;
            this.mundaneCost = 0;
            this.weight = 0;
            this.sellingGivesXP = false;
            this.poison = WeaponPoison.None;
            this.spellThatCreatedIt = null;
            this.stateVariable = 0;
            this.charges = 0;
        }
        /// <summary>
        /// Cost, weight and the XP flag are optional and default to 0, 0 and false. Poison, the
        /// creating spell, the fight state and charges always start empty.
        /// </summary>
        public Weapon(string theName, DieType theDieTypeVsSmallOrMedium, DieType theDieTypeVsLarge, int thePlus, int thePlusForDeterminingWhatItCanHit, SpecialPower unusualPower, bool isBlunt, bool isLance, bool isShortOrLongSword, double theMundaneCost = 0, int theWeight = 0, bool sellForXP = false)
        {
            this.name = theName;
            this.dieTypeVsSmallOrMedium = theDieTypeVsSmallOrMedium;
            this.dieTypeVsLarge = theDieTypeVsLarge;
            this.plus = thePlus;
            this.plusForDeterminingWhatItCanHit = thePlusForDeterminingWhatItCanHit;
            this.specialPower = unusualPower;
            this.blunt = isBlunt;
            this.lance = isLance;
            this.shortOrLongSword = isShortOrLongSword;
            this.mundaneCost = theMundaneCost;
            this.weight = theWeight;
            this.sellingGivesXP = sellForXP;
            this.poison = WeaponPoison.None;
            this.spellThatCreatedIt = null;
            this.stateVariable = 0;
            this.charges = 0;
        }
        /// <summary>
        /// Base stats come from the catalog entry, whose classesAllowed is not copied. The plus,
        /// hit plus, power and XP flag come from the arguments.
        /// </summary>
        public Weapon(WeaponCatalogEntry entry, int thePlus, int thePlusForDeterminingWhatItCanHit, SpecialPower unusualPower, bool sellForXP)
        {
            this.name = entry.name;
            this.dieTypeVsSmallOrMedium = entry.dieTypeVsSmallOrMedium;
            this.dieTypeVsLarge = entry.dieTypeVsLarge;
            this.plus = thePlus;
            this.plusForDeterminingWhatItCanHit = thePlusForDeterminingWhatItCanHit;
            this.specialPower = unusualPower;
            this.blunt = entry.blunt;
            this.lance = entry.lance;
            this.shortOrLongSword = entry.shortOrLongSword;
            this.mundaneCost = entry.cost;
            this.weight = entry.weight;
            this.sellingGivesXP = sellForXP;
            this.poison = WeaponPoison.None;
            this.spellThatCreatedIt = null;
            this.stateVariable = 0;
            this.charges = 0;
        }

        /// <summary>
        /// Set to null by every constructor, and neither written by Serialize nor read by
        /// Deserialize.
        /// </summary>
        public Spell spellThatCreatedIt;
        public int stateVariable; // lets a fight routine remember weapon state in the middle of a fight
        /// <summary>
        /// Serialized with the other fields, unlike stateVariable.
        /// </summary>
        public int charges;

        /// <summary>
        /// Writes twelve lines in this order: name; both die types and the special power as
        /// integers; the two pluses; three flags as "True"/"False"; base cost, weight and charges.
        /// Any exception, such as a null name, returns false, possibly after some lines have
        /// already been written.
        /// </summary>
        public bool Serialize(StreamWriter sw)
        {
            try
            {
                string line = name.ToString();
                sw.WriteLine(line);
                line = ((int)dieTypeVsSmallOrMedium).ToString();
                sw.WriteLine(line);
                line = ((int)dieTypeVsLarge).ToString();
                sw.WriteLine(line);
                line = plus.ToString();
                sw.WriteLine(line);
                line = plusForDeterminingWhatItCanHit.ToString();
                sw.WriteLine(line);
                line = ((int)specialPower).ToString();
                sw.WriteLine(line);
                line = blunt.ToString();
                sw.WriteLine(line);
                line = lance.ToString();
                sw.WriteLine(line);
                line = shortOrLongSword.ToString();
                sw.WriteLine(line);
                // Written with the current culture, and Deserialize parses with it too, so both
                // must agree on the decimal format.
                line = mundaneCost.ToString();
                sw.WriteLine(line);
                line = weight.ToString();
                sw.WriteLine(line);
                line = charges.ToString();
                sw.WriteLine(line);
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// Reads the twelve lines in Serialize's order. A short or malformed file makes Parse
        /// throw, so it returns false with the fields read so far already changed.
        /// spellThatCreatedIt and stateVariable are not touched and keep their earlier values.
        /// </summary>
        public bool Deserialize(StreamReader sr)
        {
            try
            {
                this.name = sr.ReadLine();
                string line = sr.ReadLine();
                this.dieTypeVsSmallOrMedium = (DieType)int.Parse(line);
                line = sr.ReadLine();
                this.dieTypeVsLarge = (DieType)int.Parse(line);
                line = sr.ReadLine();
                this.plus = int.Parse(line);
                line = sr.ReadLine();
                this.plusForDeterminingWhatItCanHit = int.Parse(line);
                line = sr.ReadLine();
                this.specialPower = (SpecialPower)int.Parse(line);
                line = sr.ReadLine();
                // bool.Parse accepts the "True"/"False" text that bool.ToString writes.
                this.blunt = bool.Parse(line);
                line = sr.ReadLine();
                this.lance = bool.Parse(line);
                line = sr.ReadLine();
                this.shortOrLongSword = bool.Parse(line);
                line = sr.ReadLine();
                this.mundaneCost = double.Parse(line);
                line = sr.ReadLine();
                this.weight = int.Parse(line);
                line = sr.ReadLine();
                this.charges = int.Parse(line);

                // Neither value is in the file, so a loaded weapon is unpoisoned and gives no XP
                // on sale.
                this.sellingGivesXP = false;
                this.poison = WeaponPoison.None;
            }
            catch { return false; }
            return true;
        }
    }
}
