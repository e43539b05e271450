/*
 * Plain data templates. WeaponCatalogEntry holds a weapon type's base stats, which Weapon's
 * catalog constructor copies, all but classesAllowed. WeaponPoisonCatalogEntry describes one
 * poison: its damage, cost, delay die, save bonus and the WeaponPoison value recorded for after
 * use. Both constructors store their arguments as given, without checks.
 */
namespace HUtMSiTaPOttNR
{
    public class WeaponCatalogEntry
    {
        public string name;
        public DieType dieTypeVsSmallOrMedium;
        public DieType dieTypeVsLarge;
        public int weight;
        public double cost;
        public bool blunt;
        public bool lance;
        public bool shortOrLongSword;
        /// <summary>
        /// Weapon's catalog constructor does not copy this array.
        /// </summary>
        public CharClass[] classesAllowed;

        public WeaponCatalogEntry (string theName, DieType vsSmallOrMedium, DieType vsLarge, int theWeight, double theCost, bool isBlunt, bool isLance, bool isShortOrLongSword, CharClass[] theClassesAllowed)
        {
            name = theName;
            dieTypeVsSmallOrMedium = vsSmallOrMedium;
            dieTypeVsLarge = vsLarge;
            weight = theWeight;
            cost = theCost;
            blunt = isBlunt;
            lance = isLance;
            shortOrLongSword = isShortOrLongSword;
            classesAllowed = theClassesAllowed;
        }
    }

    public class WeaponPoisonCatalogEntry
    {
        public WeaponPoison poison;
        public string name;
        public int damage;
        public double cost;
        public DieType delay;
        public int saveBonus;
        /// <summary>
        /// Stored as given; like the other fields, it is public and can be changed after
        /// construction.
        /// </summary>
        public WeaponPoison poisonOnWeaponAfterUse;

        public WeaponPoisonCatalogEntry (WeaponPoison thePoison, string theName, int theDamage, double theCost, DieType theDelay, int theSaveBonus, WeaponPoison onWeaponAfterUse)
        {
            poison = thePoison;
            name = theName;
            damage = theDamage;
            cost = theCost;
            delay = theDelay;
            saveBonus = theSaveBonus;
            poisonOnWeaponAfterUse = onWeaponAfterUse;
        }

    }
}
