/*
 * Holds the template stats for one kind of monster as public fields. The single constructor copies
 * each argument into its matching field with no validation. Besides numbers and enums, the entry
 * carries Monster delegate hooks for special attacks, pre-attack actions and taking damage, plus
 * the values used for experience and treasure.
 */
namespace HUtMSiTaPOttNR
{
    public class MonsterCatalogEntry
    {
        public string name;
        public int AC;
        public HitDieType hitdice;
        public int fixedMaxHitPoints;
        public int attacksPerRound;
        /// <summary>
        /// Holds the caller's array reference, not a copy, so later changes to that array show
        /// through this entry.
        /// </summary>
        public DieType[] damage;
        public DamageType damageType;
        public Alignment alignment;
        public int intelligence;
        public MonsterSize size;
        public MonsterCategory category;
        public MonsterInitiativeType initiativeType;
        public UndeadTurningType turningType;
        public int weaponPlusRequiredToHit;
        public int magicResistance;  // 0..100
        /// <summary>
        /// Delegate references are stored as given, so every holder of this entry shares the same
        /// hook instances.
        /// </summary>
        public Monster.SpecialAttack specialAttackDelegate;
        public Monster.SpecialAttackVsMonster specialAttackVsMonsterDelegate;
        public Monster.PreAttacksSpecialAction preAttacksSpecialActionDelegate;
        public Monster.PreAttacksSpecialActionVsMonster preAttacksSpecialActionVsMonsterDelegate;
        public Monster.SpecialTakeDamage specialTakeDamageDelegate;
        public bool canCastDetectInvisible;
        public bool canCastDispelMagic;
        public int baseXPvalue;
        public int xpPerHP;
        public TreasureType treasure;
        /// <summary>
        /// Parameter order differs from field order; for example, hit dice and fixed max hit points
        /// come before AC. Positional calls must follow this signature.
        /// </summary>
        public MonsterCatalogEntry(string theName, HitDieType theHitdice, int theFixedMaxHitPoints, int theAC, int numAttacksPerRound, DieType[] theDamage, DamageType theDamageType, Alignment theAlignment, int intellect, MonsterSize theSize, MonsterCategory theCategory, MonsterInitiativeType initiative, UndeadTurningType undeadTurningType, int plusRequiredToHit, int theMagicResistance, Monster.SpecialAttack theAttackDelegate, Monster.SpecialAttackVsMonster theAttackVsMonsterDelegate, Monster.PreAttacksSpecialAction thePreAttacksDelegate, Monster.PreAttacksSpecialActionVsMonster thePreAttacksVsMonsterDelegate, Monster.SpecialTakeDamage theTakeDamageDelegate, bool detectInvisible, bool dispelMagic, int baseXP, int xpPerHitPoint, TreasureType theTreasure)
        {
            name = theName;
            AC = theAC;
            hitdice = theHitdice;
            fixedMaxHitPoints = theFixedMaxHitPoints;
            attacksPerRound = numAttacksPerRound;
            damage = theDamage;
            damageType = theDamageType;
            alignment = theAlignment;
            intelligence = intellect;
            size = theSize;
            category = theCategory;
            initiativeType = initiative;
            turningType = undeadTurningType;
            weaponPlusRequiredToHit = plusRequiredToHit;
            magicResistance = theMagicResistance;
            specialAttackDelegate = theAttackDelegate;
            specialAttackVsMonsterDelegate = theAttackVsMonsterDelegate;
            preAttacksSpecialActionDelegate = thePreAttacksDelegate;
            preAttacksSpecialActionVsMonsterDelegate = thePreAttacksVsMonsterDelegate;
            specialTakeDamageDelegate = theTakeDamageDelegate;
            canCastDetectInvisible = detectInvisible;
            canCastDispelMagic = dispelMagic;
            baseXPvalue = baseXP;
            xpPerHP = xpPerHitPoint;
            treasure = theTreasure;
        }
    }
}
