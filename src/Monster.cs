/*
 * Models one creature in a turn-based fight: catalog stats copied in at construction,
 * per-encounter state such as hit points and timed conditions, and the rules that turn its hit-die
 * type into to-hit numbers, saving throws and hit dice. Player melee runs from
 * GetAttackedWithWeapon, which rolls to hit, into GetHitWithWeapon, which sends weapon,
 * spell-rider and poison damage through TakeDamage; TakeDamage calls Vanquished once hit points
 * reach zero. Outgoing attacks run from PerformAttackRoutine through AttackAggroTargetOnce, aimed
 * at the aggroTarget monster or, when that is null, at the player. All of this reads and changes
 * the shared MasterGame.Instance state (monster list, lasting effects, gold, player hit points),
 * and being removed from that monster list is how a creature leaves the fight. The static
 * MonsterLevelI to MonsterLevelX tables pick a random creature name and a number-appearing die for
 * an encounter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// Catalog values are copied into private fields by one of the two constructors, while the
    /// public fields further down hold conditions that combat code sets, extends or reads during a
    /// fight.
    /// </summary>
    public class Monster
    {
        /// <summary>
        /// This field is not fixed after construction: GetDecapitated renames hydras and
        /// pyrohydras. Many rules below compare this exact string or one of its suffixes, so a
        /// rename changes which special cases apply to the creature.
        /// </summary>
        string name;	// e.g. "fire beetle"..."ancient black dragon"
        /// <summary>
        /// Write this through the HitPoints property so that healing is clamped at maxHP. It can go
        /// negative, because TakeDamage subtracts without a floor; later checks test it with &lt;=
        /// 0 or &lt; 0.
        /// </summary>
        int HP;		// current hit points
        /// <summary>
        /// When positive it replaces the dice: GenerateHP and MaxRollableHP both return it
        /// directly, and for dragons it can raise the hit dice used for saving throws.
        /// </summary>
        int fixedMaxHitPoints;
        /// <summary>
        /// Also caps HitPoints and scales TotalXPValue. The public MaxHP setter can change it after
        /// generation, but it is not rolled again.
        /// </summary>
        int maxHP;	// hit points assigned upon initial generation
        /// <summary>
        /// Drives THAC0, Level, the saving-throw level, hit point generation and
        /// PlusForDeterminingWhatKindsOfCreaturesItCanHit. The energy-drain rider in
        /// GetHitWithWeapon overwrites it with a plain d8 multiple.
        /// </summary>
        HitDieType hitDieType;	// monster's hit dice
        int armorClass;
        Alignment alignment;
        /// <summary>
        /// An intelligence below 1 halves the saving-throw level. Together with Level, it sets the
        /// chance in DetectInvisible.
        /// </summary>
        int intelligence;	// 1 to 20
        MonsterCategory category;
        MonsterInitiativeType initiativeType;
        UndeadTurningType turningType;
        MonsterSize size;
        /// <summary>
        /// Upper ordinal used each round by CalculateAttacksThisRound. GetDecapitated lowers it for
        /// hydras, the giant amphisbaena and the chromatic dragon, where it stands for the number
        /// of heads.
        /// </summary>
        int attacksPerRound;
        /// <summary>
        /// Minimum effective weapon plus the player needs in GetAttackedWithWeapon. The
        /// crystalbrittle rider also uses it as the roll that resists the effect, and sets it to 0
        /// when the effect takes hold.
        /// </summary>
        int weaponPlusRequiredToHit;
        /// <summary>
        /// Flat percentage returned by MagicResistance for every creature except the mezzodaemon,
        /// whose value is computed from the spell level.
        /// </summary>
        int magicResistance;
        bool canCastDetectInvisible;
        bool canCastDispelMagic;
        int baseXPvalue;	// HD-independent part of XP award
        /// <summary>
        /// Worked example for TotalXPValue: a base of 20 and 2 per hit point give 20 + 2 * 9 = 38
        /// XP for a monster generated with 9 maximum hit points.
        /// </summary>
        int xpPerHP;		// increment to base award, per hit point
        TreasureType treasure;
        /// <summary>
        /// One die type per attack, indexed from ordinal 1 at element 0. The constructors store the
        /// array they receive, not a copy, and GetDecapitated writes new die types into its
        /// elements.
        /// </summary>
        DieType[] damageDieType;
        /// <summary>
        /// A single damage type shared by all attacks; GetDamageType returns it for every ordinal
        /// of 1 or more.
        /// </summary>
        DamageType damageType;
        /// <summary>
        /// Optional behavior hooks supplied by the catalog. Each one is checked for null before it
        /// is called, so a creature without special behavior just leaves it null.
        /// </summary>
        SpecialAttack specialAttackDelegate;
        SpecialAttackVsMonster specialAttackVsMonsterDelegate;
        PreAttacksSpecialAction preAttacksSpecialActionDelegate;
        PreAttacksSpecialActionVsMonster preAttacksSpecialActionVsMonsterDelegate;
        /// <summary>
        /// Runs before anything else in TakeDamage and can cancel the hit, replace the amount, or
        /// stop processing early.
        /// </summary>
        SpecialTakeDamage specialTakingDamageDelegate;

        /// <summary>
        /// Both constructors reset it to 0. The to-hit code treats a ghast whose value is 2 as
        /// harder to hit, adding 2 to the score needed for the player and for friendly attackers.
        /// </summary>
        public int stateVariable;	// for monsters with unique characteristics
        /// <summary>
        /// When this monster's aggroTarget is removed by Vanquished or Disappear, the flag is
        /// cleared. While it is set, Flee lets the target not get away, and a player who misses
        /// this monster may hit themselves.
        /// </summary>
        public bool latchedOntoTarget;
        /// <summary>
        /// Active timed modifiers. CurrentAC, CurrentToHitAdjustment and
        /// CurrentSavingThrowAdjustment add them up, and GetDamage multiplies their damage
        /// multipliers. Callers look entries up by name so the same effect is not stacked twice.
        /// </summary>
        public List<TemporaryAdjustment> temporaryAdjustments = new List<TemporaryAdjustment>();
        /// <summary>
        /// Each stun, paralysis, dance or sequester effect only raises this count, never lowers it,
        /// so the longer effect wins. A positive value makes the creature easier to hit and makes
        /// DispelMagic fail.
        /// </summary>
        public int roundsUnableToAct;
        /// <summary>
        /// While positive, player hits land automatically for the high end of the damage die, and
        /// monster attackers hit automatically twice per attack for maximum damage.
        /// </summary>
        public int roundsHelpless;
        /// <summary>
        /// While positive, CalculateAttacksThisRound halves the creature's attacks and the player's
        /// melee to-hit number improves by 4.
        /// </summary>
        public int roundsSlowed;
        public int roundsHasted;
        public int dolorPenalty;
        /// <summary>
        /// Shown as a prefix in FullName. It makes the creature harder to hit (by 2 for a stalker,
        /// 4 otherwise) unless the attacker can see invisible. A hostile invisible creature also
        /// gets 4 off its save targets.
        /// </summary>
        public bool invisible;
        /// <summary>
        /// Set by the cause-blindness rider. The next player attack clears it and prints a message.
        /// </summary>
        public bool cantAttackUnlessAttacked;
        /// <summary>
        /// GetHitWithWeapon adds an entry here when weapon poison has a nonzero delay, instead of
        /// dealing the damage at once.
        /// </summary>
        public List<DelayedPoison> delayedPoisons = new List<DelayedPoison>();
        /// <summary>
        /// Null means this monster attacks the player. Otherwise AttackAggroTargetOnce strikes this
        /// monster and asks for a new target once it leaves the monster list.
        /// </summary>
        public Monster aggroTarget;
        /// <summary>
        /// A positive value marks the creature as friendly to the player: FullName shows it,
        /// prayer's effect on its saves and to-hit is reversed, and scroll-of-protection immunities
        /// apply in TakeDamage.
        /// </summary>
        public int playerCharacterFriendlyRoundsRemaining;	// negative numbers imply permanence
        /// <summary>
        /// Set from the optional constructor argument. It counts toward being hedged by protection
        /// from good or evil and toward being affected by dispel good or evil.
        /// </summary>
        public bool summoned;
        public bool isJustASpell;	// magic jaw, magic mouth, project image
        public Spell summoningSpell;

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Prefixes are added in a fixed order, so a friendly invisible orc prints as "friendly
        /// invisible orc". Most combat messages use this form rather than Name.
        /// </summary>
        public string FullName
        {
            get
            {
                string prefix = string.Empty;
                if (playerCharacterFriendlyRoundsRemaining > 0)
                    prefix += "friendly ";
                if (invisible)
                    prefix += "invisible ";
                return prefix + name;
            }
        }

        /// <summary>
        /// The setter clamps only the top end. Healing past maxHP stops at maxHP, but damage can
        /// drive the value below zero.
        /// </summary>
        public int HitPoints
        {
            get { return HP; }
            set
            {
                HP = value;
                // Example: with maxHP 20 and 15 current hit points, adding 10 sets 25, which is
                // clamped back to 20.
                if (HP > maxHP)
                    HP = maxHP;
            }
        }

        public int FixedMaxHitPoints
        {
            get { return fixedMaxHitPoints; }
        }

        /// <summary>
        /// The setter does not re-clamp current hit points. A lowered maximum only takes effect the
        /// next time HitPoints is written.
        /// </summary>
        public int MaxHP
        {
            get { return maxHP; }
            set { maxHP = value; }
        }

        /// <summary>
        /// Changing it alters Level, THAC0 and saving throws at once, but leaves maximum and
        /// current hit points as they are.
        /// </summary>
        public HitDieType HDType
        {
            get { return hitDieType; }
            set { hitDieType = value; }
        }

        /// <summary>
        /// Base armor class from the catalog. In every to-hit formula below the needed roll is a
        /// score minus AC, so a lower AC needs a higher roll.
        /// </summary>
        public int AC
        {
            get { return armorClass; }
        }

        /// <summary>
        /// Adds each active adjustment's ACadjustment to the base. For example, AC 5 with
        /// adjustments of -2 and +1 gives 4.
        /// </summary>
        public int CurrentAC
        {
            get
            {
                int currentAC = AC;
                foreach (TemporaryAdjustment ta in temporaryAdjustments)
                    currentAC += ta.ACadjustment;
                return currentAC;
            }
        }

        /// <summary>
        /// Sum of all adjustments' to-hit values. AttackAggroTargetOnce subtracts it from THAC0, so
        /// a positive total helps this monster hit. Blindness and bestow curse each add -4.
        /// </summary>
        public int CurrentToHitAdjustment
        {
            get
            {
                int currentAdjustment = 0;
                foreach (TemporaryAdjustment ta in temporaryAdjustments)
                    currentAdjustment += ta.toHitAdjustment;
                return currentAdjustment;
            }
        }

        /// <summary>
        /// Each save method subtracts this from its target number, so +2 here lowers the needed
        /// roll by 2. Otto's irresistible dance adds -20, which pushes every save target above 20
        /// in practice.
        /// </summary>
        public int CurrentSavingThrowAdjustment
        {
            get
            {
                int currentAdjustment = 0;
                foreach (TemporaryAdjustment ta in temporaryAdjustments)
                    currentAdjustment += ta.savingThrowAdjustment;
                return currentAdjustment;
            }
        }

        /// <summary>
        /// Linear search for the first adjustment whose name matches exactly, returning null if
        /// none does. The parameter hides the name field inside this method. Callers use it to
        /// extend or skip an effect instead of adding a second copy.
        /// </summary>
        public TemporaryAdjustment GetNamedAdjustment(string name)
        {
            foreach (TemporaryAdjustment ta in temporaryAdjustments)
                if (ta.name == name)
                    return ta;
            return null;
        }

        public Alignment Align
        {
            get { return alignment; }
        }

        /// <summary>
        /// Only the three evil alignments count. Neutral alignments return false from both IsEvil
        /// and IsGood, so they are not affected by dispel evil or dispel good.
        /// </summary>
        public bool IsEvil()
        {
            return alignment == Alignment.LawfulEvil || alignment == Alignment.NeutralEvil || alignment == Alignment.ChaoticEvil;
        }

        public bool IsGood()
        {
            return alignment == Alignment.LawfulGood || alignment==Alignment.NeutralGood || alignment == Alignment.ChaoticGood;
        }
        
        public int Intelligence
        {
            get { return intelligence; }
        }

        public MonsterCategory Category
        {
            get { return category; }
        }

        public MonsterInitiativeType InitiativeType
        {
            get { return initiativeType; }
        }

        public UndeadTurningType TurningType
        {
            get { return turningType; }
        }

        public MonsterSize Size
        {
            get { return size; }
        }

        public int AttacksPerRound
        {
            get { return attacksPerRound; }
            set { attacksPerRound = value; }
        }

        public int WeaponPlusRequiredToHit
        {
            get { return weaponPlusRequiredToHit; }
        }

        /// <summary>
        /// The mezzodaemon's resistance falls by 5 points per spell level: a level 3 spell faces
        /// 100 - 15 = 85. Every other creature returns its flat catalog value whatever the spell
        /// level.
        /// </summary>
        public int MagicResistance(int spellLevel)
        {
            if (name == "mezzodaemon")
                return 100 - spellLevel * 5;
            return magicResistance;
        }

        public bool CanCastDetectInvisible
        {
            get { return canCastDetectInvisible; }
        }

        public bool CanCastDispelMagic
        {
            get { return canCastDispelMagic; }
        }

        public int BaseXPValue
        {
            get { return baseXPvalue; }
        }

        public int XPperHP
        {
            get { return xpPerHP; }
        }

        /// <summary>
        /// Uses maximum, not current, hit points, so damage dealt before the kill does not change
        /// the award.
        /// </summary>
        public int TotalXPValue
        {
            get { return baseXPvalue + xpPerHP * maxHP; }
        }

        public TreasureType Treasure
        {
            get { return treasure; }
        }

        public DieType[] DamageDieTypes
        {
            get { return damageDieType; }
        }

        /// <summary>
        /// Ordinals are 1-based, so ordinal 1 reads element 0. Out-of-range ordinals return
        /// DieType.None instead of throwing.
        /// </summary>
        public DieType GetDamageDieType(int attackOrdinal)
        {
            if (attackOrdinal < 1 || attackOrdinal > damageDieType.Length) return DieType.None;
            return damageDieType[attackOrdinal - 1];
        }

        /// <summary>
        /// Rolls one attack's damage, then applies the earth-elemental floating rule and the
        /// product of all damage multipliers. A null target means the player is being attacked.
        /// Out-of-range ordinals give 0, which callers treat as no damage.
        /// </summary>
        public int GetDamage(int attackOrdinal, Monster target)
        {
            if (attackOrdinal < 1 || attackOrdinal > damageDieType.Length)
                return 0;
            int damage = MasterGame.DieRoll(damageDieType[attackOrdinal - 1]);
            // Earth elementals do less damage against a flying player character.
            if (target == null)
                if (MasterGame.Instance.IsFloating)
                    if (Name.EndsWith("earth elemental"))
                    {
                        // The cut is 2 per die with a floor of 1 per die. Example: 4 dice rolling
                        // 9 lose 8, leaving 1, which the floor raises to 4.
                        int numDice = MasterGame.DieRollNumberOfDice(damageDieType[attackOrdinal - 1]);
                        damage -= 2 * numDice;
                        if (damage < numDice)
                            damage = numDice;
                    }
            // Damage of 0 or 1 skips the multipliers, so a single point cannot be scaled away.
            // When the product is not exactly 1.0, the scaled result is truncated and then floored
            // at 1.
            if (damage > 1)
            {
                double mult = 1.0;
                foreach (TemporaryAdjustment ta in temporaryAdjustments)
                    mult *= ta.damageMultiplier;
                if (mult != 1.0)
                {
                    // The cast truncates: 7 * 0.5 = 3.5 becomes 3, and 3 * 0.25 = 0.75 becomes 0
                    // before the floor raises it to 1.
                    damage = (int) (damage * mult);
                    if (damage < 1)
                        damage = 1;
                }
            }
            return damage;
        }

        /// <summary>
        /// Beyond rejecting ordinals below 1, the ordinal is ignored. Every attack shares one
        /// damage type, even ordinals past the end of the die array.
        /// </summary>
        public DamageType GetDamageType(int attackOrdinal)
        {
            if (attackOrdinal < 1) return DamageType.Normal;
            return damageType;
        }

        /// <summary>
        /// Read-only access to the catalog hooks. Callers in this class check each one for null
        /// before calling it.
        /// </summary>
        public SpecialAttack SpecialAttackDelegate
        {
            get { return specialAttackDelegate; }
        }

        public SpecialAttackVsMonster SpecialAttackVsMonsterDelegate
        {
            get { return specialAttackVsMonsterDelegate; }
        }

        public PreAttacksSpecialAction PreAttacksSpecialActionDelegate
        {
            get { return preAttacksSpecialActionDelegate; }
        }

        public PreAttacksSpecialActionVsMonster PreAttacksSpecialActionVsMonsterDelegate
        {
            get { return preAttacksSpecialActionVsMonsterDelegate; }
        }

        public SpecialTakeDamage SpecialTakingDamageDelegate
        {
            get { return specialTakingDamageDelegate; }
        }

        // Constructor for scon, pseudo dragons, & assassin vine (regular monster construct, in essence)
        public Monster(string theName, HitDieType theHDType, int fixedMaxHP, int theAC,
            int numAttacksPerRound, DieType[] theDamageDieType, DamageType theDamageType,
            Alignment theAlignment, int intellect, MonsterSize theSize, MonsterCategory theCategory,
            MonsterInitiativeType initiative, UndeadTurningType undeadTurningType,
            int plusRequiredToHit, int theMagicResistance,
            SpecialAttack theAttackDelegate, SpecialAttackVsMonster theAttackVsMonsterDelegate,
            PreAttacksSpecialAction thePreAttacksDelegate, PreAttacksSpecialActionVsMonster thePreAttacksVsMonsterDelegate,
            SpecialTakeDamage theTakeDamageDelegate, bool detectInvisible, bool dispelMagic,
            int baseXP, int xpPerHitPoint, TreasureType theTreasure)
        {
            // Assignment order matters below: GenerateHP reads hitDieType and fixedMaxHitPoints,
            // so both must be set before maxHP is computed.
            name = theName;
            hitDieType = theHDType;
            fixedMaxHitPoints = fixedMaxHP;
            armorClass = theAC;
            alignment = theAlignment;
            intelligence = intellect;
            size = theSize;
            category = theCategory;
            initiativeType = initiative;
            turningType = undeadTurningType;
            attacksPerRound = numAttacksPerRound;
            damageDieType = theDamageDieType;
            damageType = theDamageType;
            weaponPlusRequiredToHit = plusRequiredToHit;
            magicResistance = theMagicResistance;
            specialAttackDelegate = theAttackDelegate;
            specialAttackVsMonsterDelegate = theAttackVsMonsterDelegate;
            preAttacksSpecialActionDelegate = thePreAttacksDelegate;
            preAttacksSpecialActionVsMonsterDelegate = thePreAttacksVsMonsterDelegate;
            specialTakingDamageDelegate = theTakeDamageDelegate;
            canCastDetectInvisible = detectInvisible;
            canCastDispelMagic = dispelMagic;
            baseXPvalue = baseXP;
            xpPerHP = xpPerHitPoint;
            treasure = theTreasure;
            // Hit points are rolled once here, and the creature starts at full health.
            maxHP = GenerateHP();
            HP = maxHP;
            // Unlike the catalog constructor, this one never makes the creature invisible by name,
            // and summoned keeps its default of false.
            stateVariable = 0;
            roundsUnableToAct = 0;
            roundsHelpless = 0;
            invisible = false;
            aggroTarget = null;
            playerCharacterFriendlyRoundsRemaining = 0;
        }

        // Constructor usable for (nearly) any monster (not scon or pseudos or assassin vine).
        public Monster(MonsterCatalogEntry entry, bool isSummoned = false)
        {
            // Copies each catalog field. The damage array and the delegates are the same objects
            // the entry holds, not copies.
            name = entry.name;
            hitDieType = entry.hitdice;
            fixedMaxHitPoints = entry.fixedMaxHitPoints;
            armorClass = entry.AC;
            alignment = entry.alignment;
            intelligence = entry.intelligence;
            size = entry.size;
            category = entry.category;
            initiativeType = entry.initiativeType;
            turningType = entry.turningType;
            attacksPerRound = entry.attacksPerRound;
            damageDieType = entry.damage;
            damageType = entry.damageType;
            weaponPlusRequiredToHit = entry.weaponPlusRequiredToHit;
            magicResistance = entry.magicResistance;
            specialAttackDelegate = entry.specialAttackDelegate;
            specialAttackVsMonsterDelegate = entry.specialAttackVsMonsterDelegate;
            preAttacksSpecialActionDelegate = entry.preAttacksSpecialActionDelegate;
            preAttacksSpecialActionVsMonsterDelegate = entry.preAttacksSpecialActionVsMonsterDelegate;
            specialTakingDamageDelegate = entry.specialTakeDamageDelegate;
            canCastDetectInvisible = entry.canCastDetectInvisible;
            canCastDispelMagic = entry.canCastDispelMagic;
            baseXPvalue = entry.baseXPvalue;
            xpPerHP = entry.xpPerHP;
            treasure = entry.treasure;
            // Must come after the hitdice and fixedMaxHitPoints assignments, because GenerateHP
            // reads both.
            maxHP = GenerateHP();
            HP = maxHP;
            stateVariable = 0;
            roundsUnableToAct = 0;
            roundsHelpless = 0;
            // Stalkers start invisible; every other name starts visible.
            invisible = (name == "stalker");
            aggroTarget=null;
            playerCharacterFriendlyRoundsRemaining=0;
            // Summoned creatures count as hedged by protection spells and can be affected by
            // dispel good or evil.
            summoned = isSummoned;
        }

        /// <summary>
        /// Maps the hit-die type to this monster's base to-hit number in bands; lower is better.
        /// AttackAggroTargetOnce compares its d20 roll with THAC0 minus the target's adjusted AC.
        /// Examples: d8x4 gives 15, d8x8 gives 12, d8x20 gives 7. Unlisted types return 0.
        /// </summary>
        public int THAC0
        {
            get
            {
                // The name check comes before the switch, so a stirge uses 15 whatever its hit-die
                // band.
                if (Name == "stirge")
                    return 15;
                switch (HDType)
                {
                    case HitDieType.d1:
                    case HitDieType.d2:
                    case HitDieType.d4:
                    case HitDieType.d6:
                        return 21;
                    case HitDieType.d6_1:
                    case HitDieType.d8_minus_1:
                        return 20;
                    case HitDieType.d8:
                        return 19;
                    case HitDieType.d8_1:
                    case HitDieType.d8_2:
                        return 18;
                    case HitDieType.d8x2:
                    case HitDieType.d8x2_2:
                    case HitDieType.d8x2_4:
                    case HitDieType.d8x3:
                    case HitDieType.d8x3_1:
                    case HitDieType.d8x3_3:
                        return 16;
                    case HitDieType.d8x3_6:
                    case HitDieType.d8x4:
                    case HitDieType.d8x4_1:
                    case HitDieType.d8x4_2:
                    case HitDieType.d8x4_3:
                    case HitDieType.d8x4_4:
                    case HitDieType.d8x5_2:
                    case HitDieType.d8x5_3:
                    case HitDieType.d8x5:
                        return 15;
                    case HitDieType.d8x4_8:
                    case HitDieType.d8x5_5:
                    case HitDieType.d8x6_1:
                    case HitDieType.d8x6_2:
                    case HitDieType.d8x6_3:
                    case HitDieType.d8x6_6:
                    case HitDieType.d8x7_3:
                    case HitDieType.d8x6:
                    case HitDieType.d8x7:
                        return 13;
                    case HitDieType.d8x7_7:
                    case HitDieType.d8x8_1_to_2:
                    case HitDieType.d8x8_3:
                    case HitDieType.d8x8_4:
                    case HitDieType.d8x9_1_to_3:
                    case HitDieType.d8x8:
                    case HitDieType.d8x9:
                        return 12;
                    case HitDieType.d8x8_8:
                    case HitDieType.d8x9_9:
                    case HitDieType.d8x10_1_to_4:
                    case HitDieType.d8x10:
                    case HitDieType.d8x11:
                        return 10;
                    case HitDieType.d8x11_2_to_5:
                    case HitDieType.d8x12_2_to_7:
                    case HitDieType.d8x12:
                    case HitDieType.d8x13:
                        return 9;
                    case HitDieType.d8x14:
                    case HitDieType.d8x15:
                        return 9;
                    case HitDieType.d8x10_40:
                    case HitDieType.d8x15_2_to_7:
                    case HitDieType.d8x16:
                    case HitDieType.d8x17:
                    case HitDieType.d8x18:
                    case HitDieType.d8x19:
                    case HitDieType.d8x20:
                    case HitDieType.d8x21:
                    case HitDieType.d8x22:
                    case HitDieType.d8x23:
                    case HitDieType.d8x24:
                    case HitDieType.d8x25:
                    case HitDieType.TiamatsBody:
                        return 7;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// The highest hit points the hit-die type can produce, matching GenerateHP case by case:
        /// dice times 8 plus the flat bonus. Ranged bonuses use their top value, so d8x4_3 gives 35
        /// and d8x9_1_to_3 gives 75. A positive fixed value wins outright.
        /// </summary>
        public int MaxRollableHP
        {
            get
            {
                if (fixedMaxHitPoints > 0) return fixedMaxHitPoints;
                switch (HDType)
                {
                    case HitDieType.d1: return 1;
                    case HitDieType.d2: return 2;
                    case HitDieType.d4: return 4;
                    case HitDieType.d6: return 6;
                    case HitDieType.d6_1:
                    case HitDieType.d8_minus_1: return 7;
                    case HitDieType.d8_1: return 9;
                    case HitDieType.d8_2: return 10;
                    case HitDieType.d8x2_2: return 2 * 8 + 2;
                    case HitDieType.d8x2_4: return 2 * 8 + 4;
                    case HitDieType.d8x3_1: return 3 * 8 + 1;
                    case HitDieType.d8x3_3: return 3 * 8 + 3;
                    case HitDieType.d8x3_6: return 3 * 8 + 6;
                    case HitDieType.d8x4_1: return 4 * 8 + 1;
                    case HitDieType.d8x4_2: return 4 * 8 + 2;
                    case HitDieType.d8x4_3: return 4 * 8 + 3;
                    case HitDieType.d8x4_4: return 4 * 8 + 4;
                    case HitDieType.d8x4_8: return 4 * 8 + 8;
                    case HitDieType.d8x5_2: return 5 * 8 + 2;
                    case HitDieType.d8x5_3: return 5 * 8 + 3;
                    case HitDieType.d8x5_5: return 5 * 8 + 5;
                    case HitDieType.d8x6_1: return 6 * 8 + 1;
                    case HitDieType.d8x6_2: return 6 * 8 + 2;
                    case HitDieType.d8x6_3: return 6 * 8 + 3;
                    case HitDieType.d8x6_6: return 6 * 8 + 6;
                    case HitDieType.d8x7_3: return 7 * 8 + 3;
                    case HitDieType.d8x7_7: return 7 * 8 + 7;
                    case HitDieType.d8x8_1_to_2: return 8 * 8 + 2;
                    case HitDieType.d8x8_3: return 8 * 8 + 3;
                    case HitDieType.d8x8_4: return 8 * 8 + 4;
                    case HitDieType.d8x8_8: return 8 * 8 + 8;
                    case HitDieType.d8x9_1_to_3: return 9 * 8 + 3;
                    case HitDieType.d8x9_9: return 9 * 8 + 9;
                    case HitDieType.d8x10_1_to_4: return 10 * 8 + 4;
                    case HitDieType.d8x11_2_to_5: return 11 * 8 + 5;
                    case HitDieType.d8x12_2_to_7: return 12 * 8 + 7;
                    case HitDieType.d8x10_40: return 10 * 8 + 40;
                    case HitDieType.d8x15_2_to_7: return 15 * 8 + 7;
                    case HitDieType.d8:
                    case HitDieType.d8x2:
                    case HitDieType.d8x3:
                    case HitDieType.d8x4:
                    case HitDieType.d8x5:
                    case HitDieType.d8x6:
                    case HitDieType.d8x7:
                    case HitDieType.d8x8:
                    case HitDieType.d8x9:
                    case HitDieType.d8x10:
                    case HitDieType.d8x11:
                    case HitDieType.d8x12:
                    case HitDieType.d8x13:
                    case HitDieType.d8x14:
                    case HitDieType.d8x15:
                    case HitDieType.d8x16:
                    case HitDieType.d8x17:
                    case HitDieType.d8x18:
                    case HitDieType.d8x19:
                    case HitDieType.d8x20:
                    case HitDieType.d8x21:
                    case HitDieType.d8x22:
                    case HitDieType.d8x23:
                    case HitDieType.d8x24:
                    case HitDieType.d8x25:
                        // For plain d8 multiples Level equals the dice count, so d8x12 gives 96.
                        return 8 * Level;
                    // TiamatsBody is a flat 48 here and in GenerateHP.
                    case HitDieType.TiamatsBody:
                        return 6 * 8;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Rolls starting hit points once per construction. A positive fixed value wins; otherwise
        /// each d8 is Next(1, 9), which gives 1 to 8, and the results are summed before the type's
        /// bonus is added. Unlisted types yield 0.
        /// </summary>
        int GenerateHP()
        {
            if (fixedMaxHitPoints > 0)
                return fixedMaxHitPoints;
            HitDieType dieType = this.HDType;
            switch (dieType)
            {
                case HitDieType.d1:
                    return 1;
                case HitDieType.d2:
                    // Next(1, 3) gives 1 or 2; the upper bound is exclusive.
                    return MasterGame.rnd.Next(1, 3);
                case HitDieType.d4:
                    return MasterGame.rnd.Next(1, 5);
                case HitDieType.d6:
                    return MasterGame.rnd.Next(1, 7);
                case HitDieType.d6_1:
                    return MasterGame.rnd.Next(1, 7) + 1;
                case HitDieType.d8_minus_1:
                    // Subtracting 1 and then flooring at 1 means rolls of 1 and 2 both give 1, so
                    // the range is 1 to 7.
                    int rlm1 = MasterGame.rnd.Next(1, 9) - 1;
                    return rlm1 < 1 ? 1 : rlm1;
                case HitDieType.d8_1:
                    return MasterGame.rnd.Next(1, 9) + 1;
                case HitDieType.d8_2:
                    return MasterGame.rnd.Next(1, 9) + 2;
                case HitDieType.d8x2_2:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 2;
                case HitDieType.d8x2_4:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 4;
                case HitDieType.d8x3_1:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 1;
                case HitDieType.d8x3_3:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 3;
                case HitDieType.d8x3_6:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 6;
                case HitDieType.d8x4_1:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 1;
                case HitDieType.d8x4_2:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 2;
                case HitDieType.d8x4_3:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 3;
                case HitDieType.d8x4_4:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 4;
                case HitDieType.d8x4_8:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 8;
                case HitDieType.d8x5_2:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 2;
                case HitDieType.d8x5_3:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 3;
                case HitDieType.d8x5_5:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 5;
                case HitDieType.d8x6_1:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 1;
                case HitDieType.d8x6_2:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 2;
                case HitDieType.d8x6_3:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 3;
                case HitDieType.d8x6_6:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + 6;
                case HitDieType.d8x7_3:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 3;
                case HitDieType.d8x7_7:
                    return MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9)
                        + MasterGame.rnd.Next(1, 9) + 7;
                // Eight or more dice use loops. This case sums 8d8 and then adds a random 1 or 2
                // from Next(1, 3), for 9 to 66.
                case HitDieType.d8x8_1_to_2:
                    int sum812 = 0;
                    for (int i = 0; i < 8; i++)
                        sum812 += MasterGame.rnd.Next(1, 9);
                    return sum812 + MasterGame.rnd.Next(1, 3);
                case HitDieType.d8x8_3:
                    int sum83 = 0;
                    for (int i = 0; i < 8; i++)
                        sum83 += MasterGame.rnd.Next(1, 9);
                    return sum83 + 3;
                case HitDieType.d8x8_4:
                    int sum84 = 0;
                    for (int i = 0; i < 8; i++)
                        sum84 += MasterGame.rnd.Next(1, 9);
                    return sum84 + 4;
                case HitDieType.d8x8_8:
                    int sum88 = 0;
                    for (int i = 0; i < 8; i++)
                        sum88 += MasterGame.rnd.Next(1, 9);
                    return sum88 + 8;
                case HitDieType.d8x9_1_to_3:
                    int sum913 = 0;
                    for (int i = 0; i < 9; i++)
                        sum913 += MasterGame.rnd.Next(1, 9);
                    // Next(1, 4) adds 1 to 3, matching the type's 1-to-3 bonus.
                    return sum913 + MasterGame.rnd.Next(1, 4);
                case HitDieType.d8x9_9:
                    int sum99 = 0;
                    for (int i = 0; i < 9; i++)
                        sum99 += MasterGame.rnd.Next(1, 9);
                    return sum99 + 9;
                case HitDieType.d8x10_1_to_4:
                    int sum104 = 0;
                    for (int i = 0; i < 10; i++)
                        sum104 += MasterGame.rnd.Next(1, 9);
                    // Next(1, 5) adds 1 to 4.
                    return sum104 + MasterGame.rnd.Next(1, 5);
                case HitDieType.d8x10_40:
                    int sum1040 = 0;
                    for (int i = 0; i < 10; i++)
                        sum1040 += MasterGame.rnd.Next(1, 9);
                    return sum1040 + 40;
                case HitDieType.d8x11_2_to_5:
                    int sum115 = 0;
                    for (int i = 0; i < 11; i++)
                        sum115 += MasterGame.rnd.Next(1, 9);
                    // Next(2, 6) adds 2 to 5, so the total spans 13 to 93.
                    return sum115 + MasterGame.rnd.Next(2, 6);
                case HitDieType.d8x12_2_to_7:
                    int sum127 = 0;
                    for (int i = 0; i < 12; i++)
                        sum127 += MasterGame.rnd.Next(1, 9);
                    // Next(2, 8) adds 2 to 7.
                    return sum127 + MasterGame.rnd.Next(2, 8);
                case HitDieType.d8x15_2_to_7:
                    int sum157 = 0;
                    for (int i = 0; i < 15; i++)
                        sum157 += MasterGame.rnd.Next(1, 9);
                    return sum157 + MasterGame.rnd.Next(2, 8);
                case HitDieType.d8:
                case HitDieType.d8x2:
                case HitDieType.d8x3:
                case HitDieType.d8x4:
                case HitDieType.d8x5:
                case HitDieType.d8x6:
                case HitDieType.d8x7:
                case HitDieType.d8x8:
                case HitDieType.d8x9:
                case HitDieType.d8x10:
                case HitDieType.d8x11:
                case HitDieType.d8x12:
                case HitDieType.d8x13:
                case HitDieType.d8x14:
                case HitDieType.d8x15:
                case HitDieType.d8x16:
                case HitDieType.d8x17:
                case HitDieType.d8x18:
                case HitDieType.d8x19:
                case HitDieType.d8x20:
                case HitDieType.d8x21:
                case HitDieType.d8x22:
                case HitDieType.d8x23:
                case HitDieType.d8x24:
                case HitDieType.d8x25:
                    // The dice count comes from Level, so d8x5 rolls five d8 for 5 to 40.
                    int level = Level;
                    int sum = 0;
                    for (int i = 0; i < level; i++)
                        sum += MasterGame.rnd.Next(1, 9);
                    return sum;
                // A fixed 48, with no roll.
                case HitDieType.TiamatsBody:
                    return 6 * 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Kill path: sets hit points to 0, prints, awards TotalXPValue, adds treasure to the
        /// player's gold, removes the creature from the shared monster list and frees any monster
        /// latched onto it. Callers that touch the creature afterwards check list membership to see
        /// whether it is gone.
        /// </summary>
        public void Vanquished()
        {
            HitPoints = 0;
            Console.WriteLine("The " + FullName + " is dead!!");
            MasterGame.Instance.EarnXP(TotalXPValue);
            if (Treasure != TreasureType.Nothing)
            {
                Console.WriteLine("In the pockets of the " + FullName + ", you found:");
                // One variable is reused for every coin roll. Each denomination is converted to
                // gold by dividing or multiplying before it is added.
                int coppers;
                switch (Treasure)
                {
                    case TreasureType.hoard:
                        // 10000 plus 5 times a value from 1 to 10000, so between 10005 and 60000
                        // gold.
                        int moneys = 10000 + 5 * MasterGame.rnd.Next(1, 10001);
                        Console.WriteLine(moneys + " gold pieces in various coins,");
                        MasterGame.Instance.gold += moneys;
                        // 1 to 1000 times 10, so 10 to 10000 gold in gems.
                        moneys = MasterGame.rnd.Next(1, 1001) * 10;
                        Console.WriteLine(moneys + " gold pieces worth of gems, and");
                        MasterGame.Instance.gold += moneys;
                        Console.WriteLine("1 illuminated scrap of vellum which reads:");
                        Console.WriteLine("\"Congratulations!  You have just slain "
                            + "the evil five-headed chromatic dragon!");
                        Console.WriteLine("Present this coupon at any participating White Castle fast-food"
                            + " hamburger place");
                        Console.WriteLine("for a free order of fries.\"");
                        break;
                    case TreasureType.J:
                        // 3d8 copper converted at 200 copper to the gold piece; 12 coppers add
                        // 0.06 gold.
                        coppers = MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9) + MasterGame.rnd.Next(1, 9);
                        Console.WriteLine(coppers + " copper pieces.");
                        MasterGame.Instance.gold += (double) coppers / 200.0;
                        break;
                    case TreasureType.K:
                        // 3d6 silver converted at 20 to the gold piece; 10 silver add 0.5.
                        coppers = MasterGame.rnd.Next(1, 7) + MasterGame.rnd.Next(1, 7) + MasterGame.rnd.Next(1, 7);
                        Console.WriteLine(coppers + " silver pieces.");
                        MasterGame.Instance.gold += (double)coppers / 20.0;
                        break;
                    case TreasureType.L:
                        // 2d6 electrum at 2 to the gold piece; 7 electrum add 3.5.
                        coppers = MasterGame.rnd.Next(1, 7) + MasterGame.rnd.Next(1, 7);
                        Console.WriteLine(coppers + " electrum pieces.");
                        MasterGame.Instance.gold += (double) coppers / 2.0;
                        break;
                    case TreasureType.M:
                        // 2d4 gold pieces, added as they are.
                        coppers = MasterGame.rnd.Next(1, 5) + MasterGame.rnd.Next(1, 5);
                        Console.WriteLine(coppers + " gold pieces.");
                        MasterGame.Instance.gold += coppers;
                        break;
                    case TreasureType.L_and_M:
                        coppers = MasterGame.rnd.Next(1, 7) + MasterGame.rnd.Next(1, 7);
                        // Write instead of WriteLine keeps both coin amounts on one line.
                        Console.Write(coppers + " electrum pieces and ");
                        MasterGame.Instance.gold += (double) coppers / 2.0;
                        coppers = MasterGame.rnd.Next(1, 5) + MasterGame.rnd.Next(1, 5);
                        Console.WriteLine(coppers + " gold pieces.");
                        MasterGame.Instance.gold += coppers;
                        break;
                    case TreasureType.Mx3:
                        // 2d4 times 3, so 6 to 24 gold.
                        coppers = MasterGame.rnd.Next(1, 5) + MasterGame.rnd.Next(1, 5);
                        coppers *= 3;
                        Console.WriteLine(coppers + " gold pieces.");
                        MasterGame.Instance.gold += coppers;
                        break;
                    case TreasureType.Mx5:
                        // 2d4 times 5, so 10 to 40 gold.
                        coppers = MasterGame.rnd.Next(1, 5) + MasterGame.rnd.Next(1, 5);
                        coppers *= 5;
                        Console.WriteLine(coppers + " gold pieces.");
                        MasterGame.Instance.gold += coppers;
                        break;
                    case TreasureType.Mx10:
                        // 2d4 times 10, so 20 to 80 gold.
                        coppers = MasterGame.rnd.Next(1, 5) + MasterGame.rnd.Next(1, 5);
                        coppers *= 10;
                        Console.WriteLine(coppers + " gold pieces.");
                        MasterGame.Instance.gold += coppers;
                        break;
                    case TreasureType.N:
                        // 1d6 platinum worth 5 gold each.
                        coppers = MasterGame.rnd.Next(1, 7);
                        Console.WriteLine(coppers + " platinum pieces.");
                        MasterGame.Instance.gold += coppers * 5;
                        break;
                    case TreasureType.O:
                        // Two independent chances: copper on 1 in 4 and silver on 1 in 5. When
                        // neither comes up, only the "Nothing" message prints.
                        bool nada = (MasterGame.rnd.Next(1, 5)==1);
                        bool silver = (MasterGame.rnd.Next(1, 6)==1);
                        if ((!nada) && (!silver))
                        {
                            Console.WriteLine("Nothing at all.  Bummer.");
                            break;
                        }
                        if (nada)
                        {
                            // The printed coin amounts are text only. The gold actually added
                            // below is a fixed 10 when silver was found and 1 otherwise, whatever
                            // amounts were printed.
                            Console.Write((MasterGame.rnd.Next(1, 5) * 1000) + " copper pieces");
                            if (silver) Console.Write(" and");
                        }
                        if (silver)
                        {
                            if (nada) Console.Write(" ");
                            Console.Write((MasterGame.rnd.Next(1, 4) * 1000) + " silver pieces");
                        }
                        Console.WriteLine(", only 200 of which you can carry.");
                        if (silver)
                            MasterGame.Instance.gold += 10;
                        else MasterGame.Instance.gold += 1;
                        break;
                    case TreasureType.Qx5:
                        // An even chance of 5 to 20 gems, each valued separately by GenerateGem
                        // and summed.
                        if (MasterGame.rnd.Next(1, 3) == 1)
                        {
                            double theseGemsAreWorth = 0;
                            int numGems = MasterGame.DieRoll(DieType.d4) * 5;
                            for (int i = 0; i < numGems; i++)
                                theseGemsAreWorth += MasterGame.GenerateGem();
                            Console.WriteLine(numGems + " gems worth a total of " + theseGemsAreWorth + " gold pieces.");
                            MasterGame.Instance.gold += theseGemsAreWorth;
                        }
                        else
                            Console.WriteLine("a hole that all the gems it was carrying must've fallen through.");
                        break;
                    case TreasureType.WeaselPelt:
                        // A pelt worth 1000 to 6000 gold.
                        int peltWorth = MasterGame.rnd.Next(1, 7) * 1000;
                        Console.WriteLine("a giant weasel pelt worth " + peltWorth + " gold pieces.");
                        MasterGame.Instance.gold += peltWorth;
                        break;
                    case TreasureType.DogTreat:
                        Console.WriteLine("yesterday's newspaper and a partially eaten doggie treat.");
                        break;
                    case TreasureType.Roper:
                        // 3d6 platinum at 5 gold each, plus a 35% chance of a batch of gems valued
                        // one by one.
                        int platinum = MasterGame.DieRoll(DieType.d6x3);
                        Console.Write(platinum + "platinum pieces");
                        MasterGame.Instance.gold += platinum * 5;
                        if (MasterGame.rnd.Next(1, 101) <= 35)
                        {
                            double theseGemsAreWorth = 0;
                            int numGems = MasterGame.DieRoll(DieType.d4x5);
                            for (int i = 0; i < numGems; i++)
                                theseGemsAreWorth += MasterGame.GenerateGem();
                            Console.Write(" and " + numGems + " gems worth a grand total of "
                                + theseGemsAreWorth + " g.p.");
                            MasterGame.Instance.gold += theseGemsAreWorth;
                        }
                        Console.WriteLine(".");
                        break;
                    case TreasureType.Orcus:
                        Console.WriteLine("A wand of Orcus!");
                        // The wand becomes a player weapon of the club type with the WandOfOrcus
                        // power, which GetHitWithWeapon checks for its kill-on-failed-save effect.
                        Weapon wand = new Weapon(
                            MasterGame.Instance.FindWeaponTypeByName("club"),
                            0, 2, Weapon.SpecialPower.WandOfOrcus, true);
                        MasterGame.Instance.weapons.Add(wand);
                        break;
                }
            }
            // Removal takes the creature out of the fight. Latch flags on monsters aimed at it are
            // cleared, but their aggroTarget references are left for AttackAggroTargetOnce to
            // replace.
            MasterGame.Instance.monsters.Remove(this);
            foreach (Monster monst in MasterGame.Instance.monsters)
                if (monst.aggroTarget == this)
                    if (monst.latchedOntoTarget)
                        monst.latchedOntoTarget = false;
            // "All clear." prints only when this removal empties the list.
            if (MasterGame.Instance.monsters.Count == 0)
                Console.WriteLine("All clear.");
        }

        /// <summary>
        /// Leaves the fight without awarding XP or treasure, unless a monster targeting it is
        /// latched on; then nothing is removed and the method returns after a message. Monsters
        /// that targeted it keep their aggroTarget reference.
        /// </summary>
        public void Flee()
        {
            foreach (Monster monst in MasterGame.Instance.monsters)
                if (monst.aggroTarget == this)
                    if (monst.latchedOntoTarget)
                    {
                        Console.WriteLine("But the " + FullName + " couldn't get away, because ");
                        Console.WriteLine(MasterGame.Instance.MonsterFullNameWithOrdinal(monst, false)
                            + " is latched on to it!");
                        return;
                    }
            MasterGame.Instance.monsters.Remove(this);
            if (MasterGame.Instance.monsters.Count == 0)
                Console.WriteLine("All clear.");
        }

        /// <summary>
        /// The removal half of Vanquished without XP, treasure or a death message. Unlike Flee, a
        /// latch does not stop it, and latches onto the creature are released.
        /// </summary>
        public void Disappear()
        {
            MasterGame.Instance.monsters.Remove(this);
            foreach (Monster monst in MasterGame.Instance.monsters)
                if (monst.aggroTarget == this)
                    if (monst.latchedOntoTarget)
                    {
                        monst.latchedOntoTarget = false;
                    }
            if (MasterGame.Instance.monsters.Count == 0)
                Console.WriteLine("All clear.");
        }

        /// <summary>
        /// Central damage path, in this order: special hook, scroll immunities for friendly
        /// creatures, category resistances, subtraction, weapon-power riders, then the death check.
        /// Returns false only when the hook or a vorpal decapitation returns false, which callers
        /// pass straight upward; otherwise true, even when the damage was fully negated.
        /// </summary>
        public bool TakeDamage(int amt, DamageType damageType, int damageDice, Weapon w = null, int roll = 10, Spell spell = null,
            Monster attacker = null)
        {
            // Special-case condition applies first
            if (specialTakingDamageDelegate != null)
            {
                int damageToContinueTaking;
                if (!specialTakingDamageDelegate(this, amt, damageType, damageDice, w, roll, spell,
                    out damageToContinueTaking, attacker))
                    return false;
                else
                    if (damageToContinueTaking == 0)
                        return true;
                    else
                        amt = damageToContinueTaking;
            }

            // Check scroll-of-protection effects next
            if (!MasterGame.Instance.antiMagicFieldActive && playerCharacterFriendlyRoundsRemaining > 0)
            {
                // Only friendly creatures get the player's scroll protection, and not inside an
                // anti-magic field. Electricity, fire and gas scrolls grant full immunity and
                // return early; the cold scroll cuts damage to a quarter and lets processing
                // continue.
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                {
                    if (le.name == "scroll of protection -- electricity" && damageType == DamageType.Electricity)
                    {
                        Console.WriteLine("Your scroll of protection makes " + MasterGame.Instance.MonsterFullNameWithOrdinal(this,false)
                            + " immune.");
                        return true;
                    }
                    if (le.name == "scroll of protection -- fire" && damageType == DamageType.Heat)
                    {
                        Console.WriteLine("Your scroll of protection makes " + MasterGame.Instance.MonsterFullNameWithOrdinal(this,false)
                            + " immune.");
                        return true;
                    }
                    if (le.name == "scroll of protection -- gas" && damageType == DamageType.PoisonGas)
                    {
                        Console.WriteLine("Your scroll of protection makes " + MasterGame.Instance.MonsterFullNameWithOrdinal(this,false)
                            + " immune.");
                        return true;
                    }
                    if (le.name == "scroll of protection -- cold" && damageType == DamageType.Cold)
                    {
                        Console.WriteLine("Your scroll of protection makes " + MasterGame.Instance.MonsterFullNameWithOrdinal(this,false)
                            + " only take one-quarter damage.");
                        // Rounds half up: 10 cold becomes 2.5 + 0.5, giving 3, and 5 cold becomes
                        // 1.
                        amt = (int)((amt / 4.0) + 0.5);
                    }
                }
            }

            // Semi-immunities next:
            switch (damageType)
            {
                // Devils ignore heat entirely, returning before hit points change. Demons halve it
                // with integer division, so 7 becomes 3.
                case DamageType.Heat:
                    if (Category == MonsterCategory.Devil)
                    {
                        Console.WriteLine("Unfortunately, devils are immune to fire damage.");
                        return true;
                    }
                    if (Category == MonsterCategory.Demon)
                    {
                        Console.WriteLine("Unfortunately, demons only take half damage from fire.");
                        amt /= 2;
                    }
                    break;
                // Both demons and devils halve cold; the two checks are by category, so only one
                // of them applies to a given creature.
                case DamageType.Cold:
                    if (Category == MonsterCategory.Devil)
                    {
                        Console.WriteLine("Unfortunately, demons & devils only take half damage from cold.");
                        amt /= 2;
                    }
                    if (Category == MonsterCategory.Demon)
                    {
                        Console.WriteLine("Unfortunately, demons & devils only take half damage from cold.");
                        amt /= 2;
                    }
                    break;
                // Demons halve electricity; no other category is reduced here.
                case DamageType.Electricity:
                    if (Category == MonsterCategory.Demon)
                    {
                        Console.WriteLine("Unfortunately, demons only take half damage from lightning.");
                        amt /= 2;
                    }
                    break;
            }

            // Hit point reductions:

            HitPoints -= amt;

            // Weapon riders apply only to player weapon hits (no attacker monster), outside an
            // anti-magic field, and only after the base damage has been subtracted.
            if (attacker == null && w != null && !MasterGame.Instance.antiMagicFieldActive)
            {
                if (w.UnusualPower == Weapon.SpecialPower.Vorpal)
                {
                    // Vorpal decapitates on a d20 roll of 18 or more; the roll is the one the
                    // caller passed in.
                    if (roll > 17)
                    {
                        if (!GetDecapitated())
                            return false;
                    }
                }
                else if (w.UnusualPower == Weapon.SpecialPower.Sharpness)
                {
                    // Sharpness on a 19 or 20 only prints two lines; it changes nothing else.
                    if (roll > 18)
                    {
                        Console.WriteLine("One of its limbs just got lopped off!");
                        Console.WriteLine("Good thing it has more.");
                    }
                }
                else if (w.UnusualPower == Weapon.SpecialPower.Venom
                    && w.stateVariable < 6 && roll == 20)
                {
                    // Venom works on a 20 while the weapon's stateVariable counts fewer than 6
                    // doses. A failed poison save sets hit points to 0, and the death check below
                    // then calls Vanquished.
                    w.stateVariable++;
                    Console.WriteLine("Your " + w.FullName + " injects a dose of poison into the target!");
                    if (SaveVsPoison(0))
                        Console.WriteLine("... who, unfortunately, made its saving throw.");
                    else
                        HitPoints = 0;
                }
                else if (w.UnusualPower == Weapon.SpecialPower.Disruption)
                {
                    // Disruption only affects creatures with a turning type. It adds another
                    // weapon die and the weapon's plus, then a turning roll at level 12 can drop
                    // hit points to 0.
                    if (TurningType != UndeadTurningType.None)
                    {
                        if (this.Size == MonsterSize.Large)
                            HitPoints -= MasterGame.DieRoll(w.DieTypeVsLarge);
                        else
                            HitPoints -= MasterGame.DieRoll(w.DieTypeVsSmallOrMedium);
                        HitPoints -= w.PlusVs(this);
                        if (MasterGame.DieRoll(DieType.d20) >= MasterGame.RollNeededToTurnUndead(12, TurningType))
                        {
                            Console.WriteLine("Your mace disrupted the evil creature and turned it to dust!");
                            HitPoints = 0;
                        }
                    }
                }
            }

            // One death check covers everything above; the riders only set hit points and rely on
            // this line to call Vanquished.
            if (HitPoints <= 0)
            {
                Vanquished();
            }
            return true;
        }

        /// <summary>
        /// Name-based list used by the hammer of thunderbolts: any name ending in " giant" counts,
        /// plus each exact name listed.
        /// </summary>
        public bool IsGiantClass
        {
            get
            {
                return Name == "bugbear" || Name == "cyclopskin" || Name=="dunestalker" || Name == "ettin" || Name == "flind"
                    || Name.EndsWith(" giant") || Name == "gibberling"
                    || Name == "gnoll" || Name == "goblin" || Name=="grimlock" || Name == "hobgoblin"
                    || Name == "kobold" || Name == "meazel" || Name == "norker" || Name == "ogre" || Name == "ogre mage"
                    || Name == "ogrillon" || Name == "orc" || Name == "quaggoth" || Name == "tasloi" || Name == "troll"
                    || Name == "xvart";
            }
        }

        /// <summary>
        /// Splits a hit-die type into a whole number of d8s (the return value) and a flat bonus
        /// (the out value). Types smaller than a d8 report 0 dice. Ranged bonuses report one fixed
        /// value from their range, so d8x9_1_to_3 gives 9 dice plus 2.
        /// </summary>
        public static int HitDiceAndPlusForHitDieType(HitDieType hdType, out int plus)
        {
            switch (hdType)
            {
                case HitDieType.d1:
                case HitDieType.d2:
                case HitDieType.d4:
                case HitDieType.d6:
                case HitDieType.d6_1:
                    plus = 0;
                    return 0;
                case HitDieType.d8_minus_1:
                    plus = -1;
                    return 1;
                case HitDieType.d8:
                    plus = 0;
                    return 1;
                case HitDieType.d8_1:
                    plus = 1;
                    return 1;
                case HitDieType.d8_2:
                    plus = 2;
                    return 1;
                case HitDieType.d8x2:
                    plus = 0;
                    return 2;
                case HitDieType.d8x2_2:
                    plus = 2;
                    return 2;
                case HitDieType.d8x2_4:
                    plus = 4;
                    return 2;
                case HitDieType.d8x3:
                    plus = 0;
                    return 3;
                case HitDieType.d8x3_1:
                    plus = 1;
                    return 3;
                case HitDieType.d8x3_3:
                    plus = 3;
                    return 3;
                case HitDieType.d8x3_6:
                    plus = 6;
                    return 3;
                case HitDieType.d8x4:
                    plus = 0;
                    return 4;
                case HitDieType.d8x4_1:
                    plus = 1;
                    return 4;
                case HitDieType.d8x4_2:
                    plus = 2;
                    return 4;
                case HitDieType.d8x4_3:
                    plus = 3;
                    return 4;
                case HitDieType.d8x4_4:
                    plus = 4;
                    return 4;
                case HitDieType.d8x4_8:
                    plus = 8;
                    return 4;
                case HitDieType.d8x5:
                    plus = 0;
                    return 5;
                case HitDieType.d8x5_2:
                    plus = 2;
                    return 5;
                case HitDieType.d8x5_3:
                    plus = 3;
                    return 5;
                case HitDieType.d8x5_5:
                    plus = 5;
                    return 5;
                case HitDieType.d8x6:
                    plus = 0;
                    return 6;
                case HitDieType.d8x6_1:
                    plus = 1;
                    return 6;
                case HitDieType.d8x6_2:
                    plus = 2;
                    return 6;
                case HitDieType.d8x6_3:
                    plus = 3;
                    return 6;
                case HitDieType.d8x6_6:
                    plus = 6;
                    return 6;
                case HitDieType.d8x7:
                    plus = 0;
                    return 7;
                case HitDieType.d8x7_3:
                    plus = 3;
                    return 7;
                case HitDieType.d8x7_7:
                    plus = 6;
                    return 7;
                case HitDieType.d8x8:
                    plus = 0;
                    return 8;
                case HitDieType.d8x8_1_to_2:
                    plus = 2;
                    return 8;
                case HitDieType.d8x8_3:
                    plus = 3;
                    return 8;
                case HitDieType.d8x8_4:
                    plus = 4;
                    return 8;
                case HitDieType.d8x8_8:
                    plus = 8;
                    return 8;
                case HitDieType.d8x9:
                    plus = 0;
                    return 9;
                case HitDieType.d8x9_1_to_3:
                    plus = 2;
                    return 9;
                case HitDieType.d8x9_9:
                    plus = 9;
                    return 9;
                case HitDieType.d8x10:
                    plus = 0;
                    return 10;
                case HitDieType.d8x10_40:
                    plus = 40;
                    return 10;
                case HitDieType.d8x10_1_to_4:
                    plus = 3;
                    return 10;
                case HitDieType.d8x11:
                    plus = 0;
                    return 11;
                case HitDieType.d8x11_2_to_5:
                    plus = 4;
                    return 11;
                case HitDieType.d8x12:
                    plus = 0;
                    return 12;
                case HitDieType.d8x12_2_to_7:
                    plus = 5;
                    return 12;
                case HitDieType.d8x13:
                    plus = 0;
                    return 13;
                case HitDieType.d8x14:
                    plus = 0;
                    return 14;
                case HitDieType.d8x15:
                    plus = 0;
                    return 15;
                case HitDieType.d8x15_2_to_7:
                    plus = 5;
                    return 15;
                case HitDieType.d8x16:
                // TiamatsBody counts as 16 dice with no bonus here.
                case HitDieType.TiamatsBody:
                    plus = 0;
                    return 16;
                case HitDieType.d8x17:
                    plus = 0;
                    return 17;
                case HitDieType.d8x18:
                    plus = 0;
                    return 18;
                case HitDieType.d8x19:
                    plus = 0;
                    return 19;
                case HitDieType.d8x20:
                    plus = 0;
                    return 20;
                case HitDieType.d8x21:
                    plus = 0;
                    return 21;
                case HitDieType.d8x22:
                    plus = 0;
                    return 22;
                case HitDieType.d8x23:
                    plus = 0;
                    return 23;
                case HitDieType.d8x24:
                    plus = 0;
                    return 24;
                case HitDieType.d8x25:
                    plus = 0;
                    return 25;
                default:
                    plus = 0;
                    return 0;
            }
        }

        /// <summary>
        /// d1 and d2 creatures save as 0 dice, and every type up to a plain d8 saves as 1. Beyond
        /// that, each started block of 4 bonus points adds a die: d8x4_1 saves as 5 dice and
        /// d8x10_40 as 20.
        /// </summary>
        public int GetNumberOfHitDiceForSavingThrow()
        {
            HitDieType dieType = this.HDType;
            switch (dieType)
            {
                case HitDieType.d1:
                case HitDieType.d2:
                    return 0;
                case HitDieType.d4:
                case HitDieType.d6:
                case HitDieType.d6_1:
                case HitDieType.d8_minus_1:
                case HitDieType.d8:
                    return 1;
                default:
                    int plus;
                    int hitDice = Monster.HitDiceAndPlusForHitDieType(this.HDType, out plus);
                    // Loops while any bonus is left, so even +1 adds a whole die, unlike
                    // LevelForHitDieType.
                    while (plus > 0)
                    {
                        hitDice++;
                        plus -= 4;
                    }
                    // Dragons with a fixed hit point total use a quarter of it when that is
                    // larger: 88 fixed hit points on 6 dice give 22.
                    if (Name.EndsWith(" dragon"))
                        if ((fixedMaxHitPoints > 0) && (4 * hitDice < fixedMaxHitPoints))
                            hitDice = (int)(((double)fixedMaxHitPoints) / 4.0);
                    return hitDice;
            }
        }
    
        /// <summary>
        /// Only whole 4-point blocks of bonus add a level: d8x4_3 is level 4, d8x4_4 is level 5 and
        /// d8x3_6 is level 4. Everything smaller than a full d8, including d8_minus_1, is level 0.
        /// </summary>
        public static int LevelForHitDieType(HitDieType hdType)
        {
            switch (hdType)
            {
                case HitDieType.d1:
                case HitDieType.d2:
                case HitDieType.d4:
                case HitDieType.d6:
                case HitDieType.d6_1:
                case HitDieType.d8_minus_1:
                    return 0;
                default:
                    int plus;
                    int hitDice = Monster.HitDiceAndPlusForHitDieType(hdType, out plus);
                    // A remainder under 4 is dropped, so d8x10_40 reaches level 20 exactly.
                    while (plus >= 4)
                    {
                        hitDice++;
                        plus -= 4;
                    }
                    return hitDice;
            }
        }

        /// <summary>
        /// Reverse mapping used by energy drain: a level becomes a plain d8 multiple with no bonus.
        /// 0 gives Null, and anything above 24, or any negative value, falls to d8x25.
        /// </summary>
        public static HitDieType HitDieTypeForLevel(int level)
        {
            switch (level)
            {
                case 0: return HitDieType.Null;
                case 1: return HitDieType.d8;
                case 2: return HitDieType.d8x2;
                case 3: return HitDieType.d8x3;
                case 4: return HitDieType.d8x4;
                case 5: return HitDieType.d8x5;
                case 6: return HitDieType.d8x6;
                case 7: return HitDieType.d8x7;
                case 8: return HitDieType.d8x8;
                case 9: return HitDieType.d8x9;
                case 10: return HitDieType.d8x10;
                case 11: return HitDieType.d8x11;
                case 12: return HitDieType.d8x12;
                case 13: return HitDieType.d8x13;
                case 14: return HitDieType.d8x14;
                case 15: return HitDieType.d8x15;
                case 16: return HitDieType.d8x16;
                case 17: return HitDieType.d8x17;
                case 18: return HitDieType.d8x18;
                case 19: return HitDieType.d8x19;
                case 20: return HitDieType.d8x20;
                case 21: return HitDieType.d8x21;
                case 22: return HitDieType.d8x22;
                case 23: return HitDieType.d8x23;
                case 24: return HitDieType.d8x24;
                default: return HitDieType.d8x25;
            }
        }

        /// <summary>
        /// Recomputed from the current hit-die type on each read, so energy drain lowers it at
        /// once.
        /// </summary>
        public int Level
        {
            get { return LevelForHitDieType(HDType); }
        }

        /// <summary>
        /// Maps hit dice to an equivalent weapon plus in bands from 0 to 4. Types above the listed
        /// bands, such as d8x11 and higher, get 4.
        /// </summary>
        public int PlusForDeterminingWhatKindsOfCreaturesItCanHit
        {
            get
            {
                switch (HDType)
                {
                    case HitDieType.d1:
                    case HitDieType.d2:
                    case HitDieType.d4:
                    case HitDieType.d6:
                    case HitDieType.d6_1:
                    case HitDieType.d8_minus_1:
                    case HitDieType.d8:
                    case HitDieType.d8_1:
                    case HitDieType.d8_2:
                    case HitDieType.d8x2:
                    case HitDieType.d8x2_2:
                    case HitDieType.d8x2_4:
                    case HitDieType.d8x3:
                    case HitDieType.d8x3_1:
                    case HitDieType.d8x3_3:
                    case HitDieType.d8x3_6:
                    case HitDieType.d8x4:
                        return 0;
                    case HitDieType.d8x4_1:
                    case HitDieType.d8x4_2:
                    case HitDieType.d8x4_3:
                    case HitDieType.d8x4_4:
                    case HitDieType.d8x4_8:
                    case HitDieType.d8x5_2:
                    case HitDieType.d8x5_3:
                    case HitDieType.d8x5:
                    case HitDieType.d8x6:
                        return 1;
                    case HitDieType.d8x5_5:
                    case HitDieType.d8x6_1:
                    case HitDieType.d8x6_2:
                    case HitDieType.d8x6_3:
                    case HitDieType.d8x6_6:
                    case HitDieType.d8x7_3:
                    case HitDieType.d8x8_1_to_2:
                    case HitDieType.d8x7:
                    case HitDieType.d8x8:
                        return 2;
                    case HitDieType.d8x7_7:
                    case HitDieType.d8x8_3:
                    case HitDieType.d8x8_4:
                    case HitDieType.d8x8_8:
                    case HitDieType.d8x9_1_to_3:
                    case HitDieType.d8x10_1_to_4:
                    case HitDieType.d8x9:
                    case HitDieType.d8x10:
                        return 3;
                    default:
                        return 4;
                }
            }
        }

        // only used to determine level for saving throws
        int GetFighterLevelForSavingThrow()
        {
            if (Name == "displacer beast")
                return 13;
            if (Name == "doppleganger")
                return 10;
            if (Name == "imp" || Name == "quasit")
                return 7;
            int hdForSaving = GetNumberOfHitDiceForSavingThrow();
            // Adding 0.5 before the cast rounds halves up, so 3 dice give 2 and 4 dice give 2.
            if (Intelligence < 1)
                hdForSaving = (int)((hdForSaving / 2.0) + 0.5);
            if (Name == "dwarf" || Name == "gnome")
                hdForSaving += 4;
            if (HDType == HitDieType.TiamatsBody)
                hdForSaving += 1;
            return hdForSaving;
        }

        /// <summary>
        /// Finds the base target by saving level in pairs (level 7 or 8 needs 13), then lowers it
        /// by the caller's adjustment and active adjustments and raises it for centipedes and for
        /// heat on treants. Returns whether a d20 meets it. Example: level 7, adjustment 2, no
        /// effects: 13 - 2 = 11, so 11 to 20 save.
        /// </summary>
        public bool SaveVsMagic(int adjustment, DamageType damageType=DamageType.Normal)
        {
            int sav = 20;
            switch (GetFighterLevelForSavingThrow())
            {
                case 0: sav = 19; break;
                case 1: case 2: sav = 17; break;
                case 3: case 4: sav = 16; break;
                case 5: case 6: sav = 14; break;
                case 7: case 8: sav = 13; break;
                case 9: case 10: sav = 11; break;
                case 11: case 12: sav = 10; break;
                case 13: case 14: sav = 8; break;
                case 15: case 16: sav = 7; break;
                default: sav = 6; break;
            }
            sav -= adjustment;
            sav -= CurrentSavingThrowAdjustment;
            // Giant centipedes save 1 worse in every table.
            if (Name == "giant centipede") sav += 1;
            // The suffix test covers every name ending in "treant"; heat raises their target by 4.
            if (Name.EndsWith("treant"))
                if (damageType == DamageType.Heat)
                    sav += 4;
            // A hostile invisible creature saves 4 more easily unless the player can see
            // invisible; friendly invisible creatures get nothing.
            if (invisible)
                if (playerCharacterFriendlyRoundsRemaining <= 0)
                    if (!MasterGame.Instance.CanSeeInvisible)
                        sav -= 4;
            // Each active prayer moves the target by one: friendly creatures save more easily,
            // hostile ones less easily, and two prayers count twice.
            if (!MasterGame.Instance.antiMagicFieldActive)
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                    {
                        if (playerCharacterFriendlyRoundsRemaining > 0)
                            sav--;
                        else
                            sav++;
                    }
            // No automatic result on the die: a target above 20 never saves and a target of 1 or
            // less always does.
            return MasterGame.rnd.Next(1, 21) >= sav;
        }

        /// <summary>
        /// Same steps as SaveVsMagic with the poison table (level 0 needs 16, level 17 and up needs
        /// 3) and no treant heat rule. Also used for paralysis and for the venom and wand-of-Orcus
        /// effects.
        /// </summary>
        public bool SaveVsPoison(int adjustment = 0)
        {
            int sav = 20;
            switch (GetFighterLevelForSavingThrow())
            {
                case 0: sav = 16; break;
                case 1: case 2: sav = 14; break;
                case 3: case 4: sav = 13; break;
                case 5: case 6: sav = 11; break;
                case 7: case 8: sav = 10; break;
                case 9: case 10: sav = 8; break;
                case 11: case 12: sav = 7; break;
                case 13: case 14: sav = 5; break;
                case 15: case 16: sav = 4; break;
                default: sav = 3; break;
            }
            sav -= adjustment;
            sav -= CurrentSavingThrowAdjustment;
            if (Name == "giant centipede") sav += 1;
            if (invisible)
                if (playerCharacterFriendlyRoundsRemaining <= 0)
                    if (!MasterGame.Instance.CanSeeInvisible)
                        sav -= 4;
            if (!MasterGame.Instance.antiMagicFieldActive)
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                    {
                        if (playerCharacterFriendlyRoundsRemaining > 0)
                            sav--;
                        else
                            sav++;
                    }
            return MasterGame.rnd.Next(1, 21) >= sav;
        }

        /// <summary>
        /// Takes no caller adjustment; only active adjustments, the centipede rule, invisibility
        /// and prayer change the petrification target.
        /// </summary>
        public bool SaveVsPetrification()
        {
            int sav = 20;
            switch (GetFighterLevelForSavingThrow())
            {
                case 0: sav = 17; break;
                case 1: case 2: sav = 15; break;
                case 3: case 4: sav = 14; break;
                case 5: case 6: sav = 12; break;
                case 7: case 8: sav = 11; break;
                case 9: case 10: sav = 9; break;
                case 11: case 12: sav = 8; break;
                case 13: case 14: sav = 6; break;
                case 15: case 16: sav = 5; break;
                default: sav = 4; break;
            }
            sav -= CurrentSavingThrowAdjustment;
            if (Name == "giant centipede") sav += 1;
            if (invisible)
                if (playerCharacterFriendlyRoundsRemaining <= 0)
                    if (!MasterGame.Instance.CanSeeInvisible)
                        sav -= 4;
            if (!MasterGame.Instance.antiMagicFieldActive)
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                    {
                        if (playerCharacterFriendlyRoundsRemaining > 0)
                            sav--;
                        else
                            sav++;
                    }
            return MasterGame.rnd.Next(1, 21) >= sav;
        }

        /// <summary>
        /// Wand table with the same modifiers as SaveVsMagic, including the treant heat penalty.
        /// </summary>
        public bool SaveVsWand(int adjustment, DamageType damageType)
        {
            int sav = 20;
            switch (GetFighterLevelForSavingThrow())
            {
                case 0: sav = 18; break;
                case 1: case 2: sav = 16; break;
                case 3: case 4: sav = 15; break;
                case 5: case 6: sav = 13; break;
                case 7: case 8: sav = 12; break;
                case 9: case 10: sav = 10; break;
                case 11: case 12: sav = 9; break;
                case 13: case 14: sav = 7; break;
                case 15: case 16: sav = 6; break;
                default: sav = 5; break;
            }
            sav -= adjustment;
            sav -= CurrentSavingThrowAdjustment;
            if (Name == "giant centipede") sav += 1;
            if (Name.EndsWith("treant"))
                if (damageType == DamageType.Heat)
                    sav += 4;
            if (invisible)
                if (playerCharacterFriendlyRoundsRemaining <= 0)
                    if (!MasterGame.Instance.CanSeeInvisible)
                        sav -= 4;
            if (!MasterGame.Instance.antiMagicFieldActive)
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                    {
                        if (playerCharacterFriendlyRoundsRemaining > 0)
                            sav--;
                        else
                            sav++;
                    }
            return MasterGame.rnd.Next(1, 21) >= sav;
        }

        /// <summary>
        /// Breath table: level 0 needs 20, and because there is no 15-16 row, every level from 15
        /// up shares the default of 4.
        /// </summary>
        public bool SaveVsBreathWeapon(int adjustment, DamageType damageType=DamageType.Normal)
        {
            int sav = 20;
            switch (GetFighterLevelForSavingThrow())
            {
                case 0: sav = 20; break;
                case 1: case 2: sav = 17; break;
                case 3: case 4: sav = 16; break;
                case 5: case 6: sav = 13; break;
                case 7: case 8: sav = 12; break;
                case 9: case 10: sav = 9; break;
                case 11: case 12: sav = 8; break;
                case 13: case 14: sav = 5; break;
                default: sav = 4; break;
            }
            sav -= adjustment;
            sav -= CurrentSavingThrowAdjustment;
            if (Name == "giant centipede") sav += 1;
            if (Name.EndsWith("treant"))
                if (damageType == DamageType.Heat)
                    sav += 4;
            if (invisible)
                if (playerCharacterFriendlyRoundsRemaining <= 0)
                    if (!MasterGame.Instance.CanSeeInvisible)
                        sav -= 4;
            if (!MasterGame.Instance.antiMagicFieldActive)
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                    {
                        if (playerCharacterFriendlyRoundsRemaining > 0)
                            sav--;
                        else
                            sav++;
                    }
            return MasterGame.rnd.Next(1, 21) >= sav;
        }

        /// <summary>
        /// Decides whether this creature notices the invisible player. Innate casters always
        /// succeed and set negatePenalties to true. Otherwise a percentage from a
        /// level-by-intelligence table applies, and success leaves negatePenalties false. Example:
        /// level 10 with intelligence 14 gives 15%.
        /// </summary>
        public bool DetectInvisible(out bool negatePenalties)
        {
            if (canCastDetectInvisible)
            {
                Console.WriteLine("The " + FullName + " casts its own detect invisibility spell and sees you!");
                negatePenalties = true;
                return true;
            }
            negatePenalties = false;
            int level = Level;
            int percentChance;
            // Creatures below level 7 never notice by this roll.
            if (level < 7) percentChance = 0;
            else if (level == 7)
            {
                if (Intelligence >= 17) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 8)
            {
                if (Intelligence >= 17) percentChance = 10;
                else if (Intelligence >= 15) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 9)
            {
                if (Intelligence >= 17) percentChance = 15;
                else if (Intelligence >= 15) percentChance = 10;
                else if (Intelligence >= 13) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 10)
            {
                if (Intelligence >= 17) percentChance = 25;
                else if (Intelligence >= 15) percentChance = 20;
                else if (Intelligence >= 13) percentChance = 15;
                else if (Intelligence >= 11) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 11)
            {
                if (Intelligence >= 17) percentChance = 35;
                else if (Intelligence >= 15) percentChance = 30;
                else if (Intelligence >= 13) percentChance = 25;
                else if (Intelligence >= 11) percentChance = 15;
                else if (Intelligence >= 8) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 12)
            {
                if (Intelligence >= 17) percentChance = 45;
                else if (Intelligence >= 15) percentChance = 40;
                else if (Intelligence >= 13) percentChance = 35;
                else if (Intelligence >= 11) percentChance = 25;
                else if (Intelligence >= 8) percentChance = 15;
                else if (Intelligence >= 5) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 13)
            {
                if (Intelligence >= 17) percentChance = 55;
                else if (Intelligence >= 15) percentChance = 50;
                else if (Intelligence >= 13) percentChance = 45;
                else if (Intelligence >= 11) percentChance = 35;
                else if (Intelligence >= 8) percentChance = 25;
                else if (Intelligence >= 5) percentChance = 10;
                else if (Intelligence >= 2) percentChance = 5;
                else percentChance = 0;
            }
            else if (level == 14)
            {
                if (Intelligence >= 17) percentChance = 75;
                else if (Intelligence >= 15) percentChance = 65;
                else if (Intelligence >= 13) percentChance = 55;
                else if (Intelligence >= 11) percentChance = 45;
                else if (Intelligence >= 8) percentChance = 35;
                else if (Intelligence >= 5) percentChance = 15;
                else if (Intelligence >= 2) percentChance = 10;
                else percentChance = 5;
            }
            else
            {
                // Every level above 14 uses this row; even intelligence 0 has a 10% chance.
                if (Intelligence >= 17) percentChance = 95;
                else if (Intelligence >= 15) percentChance = 80;
                else if (Intelligence >= 13) percentChance = 65;
                else if (Intelligence >= 11) percentChance = 55;
                else if (Intelligence >= 8) percentChance = 45;
                else if (Intelligence >= 5) percentChance = 20;
                else if (Intelligence >= 2) percentChance = 15;
                else percentChance = 10;
            }
            // d100 from 1 to 100, so a 15% chance succeeds on 1 to 15.
            if (MasterGame.rnd.Next(1, 101) <= percentChance)
            {
                Console.WriteLine("The " + FullName + " was not taken in by your transparent attempt at evasion.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether this monster's own dispel attempt succeeds against a caster of the given level.
        /// It fails at once if the creature cannot cast, cannot act, is in an anti-magic field, or
        /// OvercamePlayerCharacterMagicResistance returns false.
        /// </summary>
        public bool DispelMagic(int casterLevel)
        {
            if (!CanCastDispelMagic) return false;
            if (roundsUnableToAct > 0) return false;
            if (MasterGame.Instance.antiMagicFieldActive) return false;
            if (!MasterGame.Instance.OvercamePlayerCharacterMagicResistance(this,false)) return false;
            // Dispel effect:
            int level = Level;
            // Starts at 50% and moves 5 points per level above the caster or 2 per level below:
            // level 12 against a level 9 caster gives 65%, level 6 against a level 10 caster gives
            // 42%.
            int percentChance = 50;
            if (level > casterLevel)
                percentChance += 5 * (level - casterLevel);
            else
                percentChance -= 2 * (casterLevel - level);
            return MasterGame.rnd.Next(1, 101) <= percentChance;
        }

        /// <summary>
        /// Name-based: anything ending in " elemental" plus the exact names listed.
        /// </summary>
        public bool FromInnerPlane
        {
            get 
            {
                return Name.EndsWith(" elemental")
                    || Name == "aerial servant"
                    || Name == "djinni"
                    || Name == "efreeti"
                    || Name == "stalker"
                    || Name == "salamander"
                    || Name == "water weird"
                    || Name == "wind walker"
                    || Name == "xorn";
            }
        }

        /// <summary>
        /// Demon and devil categories plus four named creatures.
        /// </summary>
        public bool FromLowerPlane
        {
            get
            {
                return Category == MonsterCategory.Demon
                    || Category == MonsterCategory.Devil
                    || Name == "imp"
                    || Name == "night hag"
                    || Name == "quasit"
                    || Name == "hell hound";
            }
        }

        /// <summary>
        /// Returns the same set as FromLowerPlane; FromAnotherPlane combines it with the
        /// inner-plane list.
        /// </summary>
        public bool FromOuterPlane
        {
            get
            {
                return FromLowerPlane;
            }
        }

        public bool FromAnotherPlane
        {
            get { return FromInnerPlane || FromOuterPlane; }
        }

        /// <summary>
        /// Rakshasas are excluded first. Otherwise any creature from another plane, summoned, or
        /// made by a spell is hedged, whatever its alignment.
        /// </summary>
        public bool HedgedByProtectionFromGood
        {
            get
            {
                if (Name == "rakshasa")
                    return false;
                return FromAnotherPlane || summoned || isJustASpell;
            }
        }

        /// <summary>
        /// The same set as protection from good, plus intellect devourers and ghouls by name.
        /// </summary>
        public bool HedgedByProtectionFromEvil
        {
            get
            {
                if (Name == "rakshasa")
                    return false;
                return FromAnotherPlane || summoned || isJustASpell
                    || Name == "intellect devourer" || Name == "ghoul";
            }
        }

        /// <summary>
        /// Whether a protective effect stops this creature from attacking a player-friendly
        /// monster. Checks run in order and the first match returns true. Scrolls with a limited
        /// capacity use the ref counters, which hold the hit dice already hedged, so passing the
        /// same variables for every attacker in a round shares one budget.
        /// </summary>
        public bool HedgedWhenAttackingPlayerFriendlyMonster(
            ref int undeadHitDiceHedgedSoFarThisRound,
            ref int airElementalHitDiceHedgedSoFarThisRound,
            ref int earthElementalHitDiceHedgedSoFarThisRound,
            ref int fireElementalHitDiceHedgedSoFarThisRound,
            ref int waterElementalHitDiceHedgedSoFarThisRound,
            ref int generalElementalHitDiceHedgedSoFarThisRound)
        {
            if (!MasterGame.Instance.antiMagicFieldActive)
            {
                // The 10' radius protections block every creature the matching Hedged property
                // accepts; no alignment test is made.
                if (HedgedByProtectionFromEvil)
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "protection from evil 10' radius")
                            return true;
                if (HedgedByProtectionFromGood)
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "protection from good 10' radius")
                            return true;
                if (Category == MonsterCategory.Demon)
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- demons")
                            return true;
                if (Category == MonsterCategory.Devil)
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- devils")
                            return true;
                if (Category == MonsterCategory.Plant)
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- plants")
                            return true;
                // Each lycanthrope is blocked by its own scroll, the all-lycanthropes scroll, or
                // the shape-changers scroll.
                if (Name == "werebear")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- werebears" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Name == "wereboar")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- wereboars" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Name == "wererat")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- wererats" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Name == "weretiger")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- weretigers" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Name == "werewolf")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- werewolves" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Name == "werebeaver")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- werebeavers" || le.name == "scroll of protection -- all lycanthropes"
                            || le.name == "scroll of protection -- shape-changers")
                            return true;
                // Dopplegangers and jackalweres are blocked only by the shape-changers scroll.
                if (Name == "doppleganger" || Name == "jackalwere")
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- shape-changers")
                            return true;
                if (Category == MonsterCategory.Undead)
                {
                    // Each scroll of protection from undead hedges 35 HD
                    int maxHDhedged = 0;
                    // The budget is 35 hit dice per active undead scroll, used up by each
                    // creature's Level. Example with one scroll and 17 already hedged: a level 9
                    // undead brings the total to 26 and is hedged; a level 10 would need 36 and is
                    // not.
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- undead")
                            maxHDhedged += 35;
                    // The test comes before the counter is updated, so a creature that would
                    // overflow the budget is not hedged at all rather than in part.
                    if ((Level + undeadHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        undeadHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
                if (Name.EndsWith("water elemental"))
                {
                    // Water elementals are blocked outright by the water scroll before the
                    // 24-dice-per-scroll water-elemental budget is tried.
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- water")
                            return true;
                    // Each scroll of protection from water elemental hedges 24 HD
                    int maxHDhedged = 0;
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- water elementals")
                            maxHDhedged += 24;
                    if ((Level + waterElementalHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        waterElementalHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
                if (Name.EndsWith("air elemental"))
                {
                    // Each scroll of protection from air elemental hedges 24 HD
                    int maxHDhedged = 0;
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- air elementals")
                            maxHDhedged += 24;
                    if ((Level + airElementalHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        airElementalHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
                if (Name.EndsWith("earth elemental"))
                {
                    // Each scroll of protection from earth elemental hedges 24 HD
                    int maxHDhedged = 0;
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- earth elementals")
                            maxHDhedged += 24;
                    if ((Level + earthElementalHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        earthElementalHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
                if (Name.EndsWith("fire elemental"))
                {
                    // Each scroll of protection from fire elemental hedges 24 HD
                    int maxHDhedged = 0;
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- fire elementals")
                            maxHDhedged += 24;
                    if ((Level + fireElementalHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        fireElementalHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
                // An elemental that did not fit its own type's budget can still be hedged by the
                // all-elementals scroll, which has its own 16-dice-per-scroll budget and counter.
                if (Name.EndsWith(" elemental"))
                {
                    // Each scroll of protection from all elementals hedges 16 HD
                    int maxHDhedged = 0;
                    foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                        if (le.name == "scroll of protection -- all elementals")
                            maxHDhedged += 16;
                    if ((Level + generalElementalHitDiceHedgedSoFarThisRound) <= maxHDhedged)
                    {
                        generalElementalHitDiceHedgedSoFarThisRound += Level;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only evil creatures that are from another plane, summoned or made by a spell, and never
        /// a rakshasa.
        /// </summary>
        public bool AffectedByDispelEvil
        {
            get
            {
                if (! IsEvil())
                    return false;
                if (Name == "rakshasa")
                    return false;
                return FromAnotherPlane || summoned || isJustASpell;
            }
        }

        /// <summary>
        /// The good counterpart; it has no rakshasa exclusion.
        /// </summary>
        public bool AffectedByDispelGood
        {
            get
            {
                if (!IsGood())
                    return false;
                return FromAnotherPlane || summoned || isJustASpell;
            }
        }

        /// <summary>
        /// Sets the duration whether or not the creature was already friendly. Returns the result
        /// of AssignNewAggroTarget for this creature, or false when no reassignment happens.
        /// </summary>
        public bool MakeFriendly(int numRounds)
        {
            bool notPrevFriendly = playerCharacterFriendlyRoundsRemaining <= 0;
            playerCharacterFriendlyRoundsRemaining = numRounds;
            // Reassigning targets happens only when this monster was not already friendly and is
            // still present. Friendly monsters aimed at it pick new targets, and it picks one itself.
            if (notPrevFriendly && MasterGame.Instance.monsters.Contains(this))
            {
                // If things were already aggroed against it, choose a new aggro target:
                foreach (Monster occupant in new List<Monster>(MasterGame.Instance.monsters))
                    if (occupant.playerCharacterFriendlyRoundsRemaining > 0)
                        if (occupant.aggroTarget == this)
                            MasterGame.Instance.AssignNewAggroTarget(occupant);
                // And have it choose an aggro target as well:
                return MasterGame.Instance.AssignNewAggroTarget(this);
            }
            return false;
        }

        /// <summary>
        /// One timed modifier to AC, to-hit and saves, with a damage multiplier. The name lets
        /// GetNamedAdjustment find it so a repeated effect can be extended instead of duplicated.
        /// </summary>
        public class TemporaryAdjustment
        {
            public int toHitAdjustment;
            public int savingThrowAdjustment;
            public int ACadjustment;
            public int roundsRemaining;
            /// <summary>
            /// 1.0 means no change. GetDamage multiplies these together across all active
            /// adjustments.
            /// </summary>
            public double damageMultiplier;
            public string name;

            public TemporaryAdjustment(int toHitAdj, int savingThrowAdj, int ACadj, double dmgMultiplier, int rounds,
                string reason)
            {
                toHitAdjustment = toHitAdj;
                savingThrowAdjustment = savingThrowAdj;
                ACadjustment = ACadj;
                damageMultiplier = dmgMultiplier;
                // Durations of int.MaxValue skip the increment below, which would otherwise
                // overflow to a negative value; such effects, like blindness, last indefinitely.
                roundsRemaining = rounds;
                // a little hacky: add 1 to num rounds, because you're going to reflexively
                // call AdjustmentsPerRound() when it's added, but if it's to last, say, 4 rounds
                // after now, that'll have already taken one off its remaining life.
                if (roundsRemaining < int.MaxValue)
                    roundsRemaining++;
                name = reason;
            }
        }

        /// <summary>
        /// Poison waiting to take effect: delayRemaining rounds until damage applies. Created from
        /// a weapon poison's rolled delay.
        /// </summary>
        public class DelayedPoison
        {
            public int delayRemaining;
            public int damage;

            public DelayedPoison(int delay, int damageAtEnd)
            {
                delayRemaining = delay;
                damage = damageAtEnd;
            }
        }

        /// <summary>
        /// Encounter table for level I: one d100 roll walks cumulative thresholds, so each branch
        /// covers the range above the previous threshold (fire beetle is 15 to 14 minus 4, i.e. 5
        /// to 14, or 10%). Returns a catalog name, and through the out parameter the die for how
        /// many appear.
        /// </summary>
        public static string MonsterLevelI(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 2)
            {
                nominalNumberAppearing = DieType.d4;
                return "giant ant";
            }
            if (percentile <= 4)
            {
                // Dungeon depth can swap the result: at dungeon level 3 or deeper this slot gives
                // hobgoblins instead of badgers.
                if (MasterGame.Instance.dungeonLevel >= 3)
                {
                    nominalNumberAppearing = DieType.d4x2;
                    return "hobgoblin";
                }
                nominalNumberAppearing = DieType.d4;
                return "badger";
            }
            if (percentile <= 14)
            {
                nominalNumberAppearing = DieType.d4;
                return "fire beetle";
            }
            if (percentile <= 15)
            {
                nominalNumberAppearing = DieType.d4;
                return "manes";
            }
            if (percentile <= 17)
            {
                nominalNumberAppearing = DieType.d6x2_2;
                return "dwarf";
            }
            if (percentile <= 18)
            {
                nominalNumberAppearing = DieType.d1;
                return "ear seeker";
            }
            if (percentile <= 19)
            {
                nominalNumberAppearing = DieType.d6d4_1;
                return "elf";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d6x2_3;
                return "gnome";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d12_3;
                return "goblin";
            }
            if (percentile <= 28)
            {
                // From dungeon level 5 this slot gives giant rats instead of halflings.
                if (MasterGame.Instance.dungeonLevel >= 5)
                {
                    nominalNumberAppearing = DieType.d4x5;
                    return "giant rat";
                }
                nominalNumberAppearing = DieType.d8_8;
                return "halfling";
            }
            if (percentile <= 33)
            {
                nominalNumberAppearing = DieType.d4x2;
                return "hobgoblin";
            }
            if (percentile <= 37)
            {
                nominalNumberAppearing = DieType.d6x2_3;
                return "bandit";
            }
            if (percentile <= 38)
            {
                nominalNumberAppearing = DieType.d4x2_1;
                return "berserker";
            }
            if (percentile <= 40)
            {
                nominalNumberAppearing = DieType.d6x2_3;
                return "brigand";
            }
            if (percentile <= 44)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 47)
            {
                nominalNumberAppearing = DieType.d1;
                return "pair of pants";
            }
            if (percentile <= 48)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 54)
            {
                nominalNumberAppearing = DieType.d3x6;
                return "kobold";
            }
            if (percentile <= 66)
            {
                nominalNumberAppearing = DieType.d12;
                return "orc";
            }
            if (percentile <= 70)
            {
                nominalNumberAppearing = DieType.d3;
                return "piercer";
            }
            if (percentile <= 83)
            {
                nominalNumberAppearing = DieType.d4x5;
                return "giant rat";
            }
            if (percentile <= 85)
            {
                nominalNumberAppearing = DieType.d3;
                return "rot grub";
            }
            if (percentile <= 96)
            {
                nominalNumberAppearing = DieType.d2;
                return "shrieker";
            }
            if (percentile <= 98)
            {
                nominalNumberAppearing = DieType.d4;
                return "skeleton";
            }
            nominalNumberAppearing = DieType.d3;
            return "zombie";
        }

        /// <summary>
        /// Same cumulative d100 scheme; troglodytes take everything from 88 to 100.
        /// </summary>
        public static string MonsterLevelII(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 1)
            {
                if (MasterGame.Instance.dungeonLevel >= 4)
                {
                    nominalNumberAppearing = DieType.d4x2_2;
                    return "gnoll";
                }
                nominalNumberAppearing = DieType.d4;
                return "giant badger";
            }
            if (percentile <= 16)
            {
                nominalNumberAppearing = DieType.d6x2_1;
                return "giant centipede";
            }
            if (percentile <= 22)
            {
                nominalNumberAppearing = DieType.d4x2;
                return "werebeaver";
            }
            if (percentile <= 24)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d6;
                return "pair of pants";
            }
            if (percentile <= 27)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 29)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "lemure";
            }
            if (percentile <= 31)
            {
                nominalNumberAppearing = DieType.d2;
                return "gas spore";
            }
            if (percentile <= 38)
            {
                nominalNumberAppearing = DieType.d4x2_2;
                return "gnoll";
            }
            if (percentile <= 46)
            {
                nominalNumberAppearing = DieType.d4;
                return "piercer";
            }
            if (percentile <= 58)
            {
                nominalNumberAppearing = DieType.d6x4;
                return "giant rat";
            }
            if (percentile <= 60)
            {
                nominalNumberAppearing = DieType.d4;
                return "rot grub";
            }
            if (percentile <= 72)
            {
                nominalNumberAppearing = DieType.d3;
                return "shrieker";
            }
            if (percentile <= 77)
            {
                nominalNumberAppearing = DieType.d6x2_3;
                return "stirge";
            }
            if (percentile <= 87)
            {
                nominalNumberAppearing = DieType.d4;
                return "giant toad";
            }
            nominalNumberAppearing = DieType.d4x2;
            return "troglodyte";
        }

        /// <summary>
        /// Level III table; giant weasels take 96 to 100.
        /// </summary>
        public static string MonsterLevelIII(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 10)
            {
                nominalNumberAppearing = DieType.d3;
                return "boring beetle";
            }
            if (percentile <= 20)
            {
                nominalNumberAppearing = DieType.d6_1;
                return "bugbear";
            }
            if (percentile <= 23)
            {
                nominalNumberAppearing = DieType.d6x2_1;
                return "werebeaver";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 28)
            {
                nominalNumberAppearing = DieType.d4x2;
                return "pair of pants";
            }
            if (percentile <= 29)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 30)
            {
                nominalNumberAppearing = DieType.d1;
                return "very young black dragon";
            }
            if (percentile <= 31)
            {
                nominalNumberAppearing = DieType.d1;
                return "very young brass dragon";
            }
            if (percentile <= 32)
            {
                nominalNumberAppearing = DieType.d1;
                return "very young white dragon";
            }
            if (percentile <= 34)
            {
                nominalNumberAppearing = DieType.d3;
                return "violet fungi";
            }
            if (percentile <= 40)
            {
                nominalNumberAppearing = DieType.d1;
                return "gelatinous cube";
            }
            if (percentile <= 45)
            {
                nominalNumberAppearing = DieType.d4;
                return "ghoul";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d3;
                return "giant lizard";
            }
            if (percentile <= 54)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "wererat";
            }
            if (percentile <= 60)
            {
                nominalNumberAppearing = DieType.d1;
                return "ochre jelly";
            }
            if (percentile <= 72)
            {
                nominalNumberAppearing = DieType.d3;
                return "ogre";
            }
            if (percentile <= 74)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "piercer";
            }
            if (percentile <= 75)
            {
                nominalNumberAppearing = DieType.d4;
                return "rot grub";
            }
            if (percentile <= 77)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "shrieker";
            }
            if (percentile <= 84)
            {
                nominalNumberAppearing = DieType.d3;
                return "huge spider";
            }
            if (percentile <= 93)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "large spider";
            }
            if (percentile <= 95)
            {
                nominalNumberAppearing = DieType.d3;
                return "giant tick";
            }
            nominalNumberAppearing = DieType.d4;
            return "giant weasel";
        }

        /// <summary>
        /// Level IV table; the dragon band rolls a second d100 to pick the color, and its number
        /// appearing is always one.
        /// </summary>
        public static string MonsterLevelIV(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 8)
            {
                nominalNumberAppearing = DieType.d3;
                return "carnivorous ape";
            }
            if (percentile <= 14)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "blink dog";
            }
            if (percentile <= 17)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d6x2;
                return "pair of pants";
            }
            if (percentile <= 22)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 24)
            {
                nominalNumberAppearing = DieType.d1;
                // Reuses percentile for the color roll; the outer threshold chain is not checked
                // again after this branch returns.
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 9)
                    return "young black dragon";
                if (percentile <= 20)
                    return "young blue dragon";
                if (percentile <= 30)
                    return "young brass dragon";
                if (percentile <= 37)
                    return "young bronze dragon";
                if (percentile <= 50)
                    return "young copper dragon";
                if (percentile <= 54)
                    return "young gold dragon";
                if (percentile <= 70)
                    return "young green dragon";
                if (percentile <= 80)
                    return "young red dragon";
                if (percentile <= 88)
                    return "young silver dragon";
                return "young white dragon";
            }
            if (percentile <= 30)
            {
                nominalNumberAppearing = DieType.d2;
                return "gargoyle";
            }
            if (percentile <= 36)
            {
                nominalNumberAppearing = DieType.d4;
                return "ghast";
            }
            if (percentile <= 40)
            {
                nominalNumberAppearing = DieType.d1;
                return "gray ooze";
            }
            if (percentile <= 44)
            {
                nominalNumberAppearing = DieType.d2;
                return "hell hound";
            }
            if (percentile <= 47)
            {
                nominalNumberAppearing = DieType.d1;
                return "5 headed hydra";
            }
            if (percentile <= 48)
            {
                nominalNumberAppearing = DieType.d1;
                return "5 headed pyrohydra";
            }
            if (percentile <= 62) {
                nominalNumberAppearing = DieType.d2;
                return "werewolf";
            }
            if (percentile <= 75)
            {
                nominalNumberAppearing = DieType.d1;
                return "yellow mold";
            }
            if (percentile <= 78)
            {
                nominalNumberAppearing = DieType.d2;
                return "owlbear";
            }
            if (percentile <= 79)
            {
                nominalNumberAppearing = DieType.d1;
                return "rust monster";
            }
            if (percentile <= 82)
            {
                nominalNumberAppearing = DieType.d3;
                return "shadow";
            }
            if (percentile <= 90)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant constrictor snake";
            }
            if (percentile <= 94)
            {
                nominalNumberAppearing = DieType.d2;
                return "su-monster";
            }
            if (percentile <= 96)
            {
                nominalNumberAppearing = DieType.d1;
                return "ice toad";
            }
            nominalNumberAppearing = DieType.d3;
            return "poisonous toad";
        }

        /// <summary>
        /// Level V table, with a second d100 for the dragon's color and age.
        /// </summary>
        public static string MonsterLevelV(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 4)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 7)
            {
                nominalNumberAppearing = DieType.d8x2;
                return "pair of pants";
            }
            if (percentile <= 8)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 15)
            {
                nominalNumberAppearing = DieType.d2;
                return "cockatrice";
            }
            if (percentile <= 18)
            {
                nominalNumberAppearing = DieType.d3;
                return "displacer beast";
            }
            if (percentile <= 22)
            {
                nominalNumberAppearing = DieType.d1;
                return "doppleganger";
            }
            if (percentile <= 24)
            {
                nominalNumberAppearing = DieType.d1;
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 9)
                    return "young adult black dragon";
                if (percentile <= 20)
                    return "sub-adult blue dragon";
                if (percentile <= 30)
                    return "young adult brass dragon";
                if (percentile <= 37)
                    return "sub-adult bronze dragon";
                if (percentile <= 50)
                    return "sub-adult copper dragon";
                if (percentile <= 54)
                    return "sub-adult gold dragon";
                if (percentile <= 70)
                    return "sub-adult green dragon";
                if (percentile <= 80)
                    return "sub-adult red dragon";
                if (percentile <= 88)
                    return "sub-adult silver dragon";
                return "young adult white dragon";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d1;
                return "7 headed hydra";
            }
            if (percentile <= 27)
            {
                nominalNumberAppearing = DieType.d1;
                return "6 headed pyrohydra";
            }
            if (percentile <= 28)
            {
                nominalNumberAppearing = DieType.d2;
                return "imp";
            }
            if (percentile <= 31)
            {
                nominalNumberAppearing = DieType.d2;
                return "leucrotta";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d3;
                return "subterranean lizard";
            }
            if (percentile <= 52)
            {
                nominalNumberAppearing = DieType.d3;
                return "werebear";
            }
            if (percentile <= 60)
            {
                nominalNumberAppearing = DieType.d3;
                return "minotaur";
            }
            if (percentile <= 64)
            {
                nominalNumberAppearing = DieType.d1;
                return "yellow mold";
            }
            if (percentile <= 65)
            {
                nominalNumberAppearing = DieType.d1;
                return "quasit";
            }
            if (percentile <= 67)
            {
                nominalNumberAppearing = DieType.d1;
                return "rust monster";
            }
            if (percentile <= 70)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "shrieker";
            }
            if (percentile <= 72)
            {
                nominalNumberAppearing = DieType.d1;
                return "slithering tracker";
            }
            if (percentile <= 74)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant amphisbaena";
            }
            if (percentile <= 82)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant poisonous snake";
            }
            if (percentile <= 86)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant spitting snake";
            }
            nominalNumberAppearing = DieType.d2;
            return "giant spider";
        }

        /// <summary>
        /// Level VI table; the two dragon bands use different age tables.
        /// </summary>
        public static string MonsterLevelVI(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 3)
            {
                nominalNumberAppearing = DieType.d1;
                return "basilisk";
            }
            if (percentile <= 10)
            {
                nominalNumberAppearing = DieType.d2;
                return "carrion crawler";
            }
            if (percentile <= 15)
            {
                nominalNumberAppearing = DieType.d1;
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 9)
                    return "adult black dragon";
                if (percentile <= 20)
                    return "young adult blue dragon";
                if (percentile <= 30)
                    return "adult brass dragon";
                if (percentile <= 37)
                    return "young adult bronze dragon";
                if (percentile <= 50)
                    return "young adult copper dragon";
                if (percentile <= 54)
                    return "young adult gold dragon";
                if (percentile <= 70)
                    return "young adult green dragon";
                if (percentile <= 80)
                    return "young adult red dragon";
                if (percentile <= 88)
                    return "young adult silver dragon";
                return "adult white dragon";
            }
            if (percentile <= 16)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 17)
            {
                nominalNumberAppearing = DieType.d2;
                return "erinyes";
            }
            if (percentile <= 19)
            {
                nominalNumberAppearing = DieType.d1;
                return "djinni";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d1;
                // The second dragon band picks mostly adult and old ages.
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 8)
                    return "old black dragon";
                if (percentile <= 19)
                    return "adult blue dragon";
                if (percentile <= 29)
                    return "old brass dragon";
                if (percentile <= 36)
                    return "adult bronze dragon";
                if (percentile <= 48)
                    return "adult copper dragon";
                if (percentile <= 52)
                    return "adult gold dragon";
                if (percentile <= 65)
                    return "adult green dragon";
                if (percentile <= 78)
                    return "adult red dragon";
                if (percentile <= 87)
                    return "adult silver dragon";
                return "old white dragon";
            }
            if (percentile <= 25)
            {
                nominalNumberAppearing = DieType.d1;
                return "green slime";
            }
            if (percentile <= 28)
            {
                nominalNumberAppearing = DieType.d1;
                return "8 headed hydra";
            }
            if (percentile <= 32)
            {
                nominalNumberAppearing = DieType.d2;
                return "jackalwere";
            }
            if (percentile <= 36)
            {
                nominalNumberAppearing = DieType.d3;
                return "lammasu";
            }
            if (percentile <= 38)
            {
                nominalNumberAppearing = DieType.d1;
                return "werebear";
            }
            if (percentile <= 41)
            {
                nominalNumberAppearing = DieType.d2;
                return "weretiger";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d2;
                return "manticore";
            }
            if (percentile <= 55)
            {
                nominalNumberAppearing = DieType.d1;
                return "medusa";
            }
            if (percentile <= 56)
            {
                nominalNumberAppearing = DieType.d1;
                return "brown mold";
            }
            if (percentile <= 58)
            {
                nominalNumberAppearing = DieType.d1;
                return "yellow mold";
            }
            if (percentile <= 60)
            {
                nominalNumberAppearing = DieType.d2;
                return "ogre mage";
            }
            if (percentile <= 68)
            {
                nominalNumberAppearing = DieType.d1;
                return "otyugh";
            }
            if (percentile <= 70)
            {
                nominalNumberAppearing = DieType.d1;
                return "rakshasa";
            }
            if (percentile <= 73)
            {
                nominalNumberAppearing = DieType.d2;
                return "salamander";
            }
            if (percentile <= 77)
            {
                nominalNumberAppearing = DieType.d3;
                return "phase spider";
            }
            if (percentile <= 88)
            {
                nominalNumberAppearing = DieType.d3;
                return "troll";
            }
            if (percentile <= 93)
            {
                nominalNumberAppearing = DieType.d4;
                return "wight";
            }
            if (percentile <= 95)
            {
                nominalNumberAppearing = DieType.d2;
                return "wind walker";
            }
            if (percentile <= 98)
            {
                nominalNumberAppearing = DieType.d2;
                return "wraith";
            }
            nominalNumberAppearing = DieType.d1;
            return "wyvern";
        }

        /// <summary>
        /// Level VII table, including name-built hydras and random elemental types.
        /// </summary>
        public static string MonsterLevelVII(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 5)
            {
                nominalNumberAppearing = DieType.d1;
                return "black pudding";
            }
            if (percentile <= 9)
            {
                nominalNumberAppearing = DieType.d1;
                return "xeroc";
            }
            if (percentile <= 10)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 14)
            {
                nominalNumberAppearing = DieType.d2;
                return "chimera";
            }
            if (percentile <= 15)
            {
                nominalNumberAppearing = DieType.d1;
                return "succubus";
            }
            if (percentile <= 16)
            {
                nominalNumberAppearing = DieType.d1;
                return "vrock";
            }
            if (percentile <= 17)
            {
                nominalNumberAppearing = DieType.d1;
                return "hezrou";
            }
            if (percentile <= 18)
            {
                nominalNumberAppearing = DieType.d1;
                return "glabrezu";
            }
            if (percentile <= 19)
            {
                nominalNumberAppearing = DieType.d1;
                return "barbed devil";
            }
            if (percentile <= 20)
            {
                nominalNumberAppearing = DieType.d1;
                return "bone devil";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d1;
                return "horned devil";
            }
            if (percentile <= 23)
            {
                nominalNumberAppearing = DieType.d1;
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 10)
                    return "very old black dragon";
                if (percentile <= 21)
                    return "old blue dragon";
                if (percentile <= 29)
                    return "very old brass dragon";
                if (percentile <= 36)
                    return "old bronze dragon";
                if (percentile <= 48)
                    return "old copper dragon";
                if (percentile <= 52)
                    return "old gold dragon";
                if (percentile <= 66)
                    return "old green dragon";
                if (percentile <= 80)
                    return "old red dragon";
                if (percentile <= 87)
                    return "old silver dragon";
                return "very old white dragon";
            }
            if (percentile <= 24)
            {
                nominalNumberAppearing = DieType.d1;
                return "efreeti";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d1;
                // Next(1, 5) gives 1 to 4, so each elemental type has a 25% share.
                switch (MasterGame.rnd.Next(1, 5))
                {
                    case 1: return "air elemental";
                    case 2: return "earth elemental";
                    case 3: return "fire elemental";
                    default: return "water elemental";
                }
            }
            if (percentile <= 30)
            {
                nominalNumberAppearing = DieType.d2;
                return "ettin";
            }
            if (percentile <= 35)
            {
                nominalNumberAppearing = DieType.d3;
                if (MasterGame.rnd.Next(1, 3) == 1)
                    return "hill giant";
                return "stone giant";
            }
            if (percentile <= 38)
            {
                nominalNumberAppearing = DieType.d2;
                if (MasterGame.rnd.Next(1, 3) == 1)
                    return "fire giant";
                return "frost giant";
            }
            if (percentile <= 39)
            {
                nominalNumberAppearing = DieType.d1;
                return "flesh golem";
            }
            if (percentile <= 41)
            {
                nominalNumberAppearing = DieType.d1;
                return "gorgon";
            }
            if (percentile <= 43)
            {
                nominalNumberAppearing = DieType.d1;
                return "banshee";
            }
            if (percentile <= 44)
            {
                nominalNumberAppearing = DieType.d1;
                return "10 headed hydra";
            }
            if (percentile <= 45)
            {
                nominalNumberAppearing = DieType.d1;
                return "11 headed hydra";
            }
            if (percentile <= 46)
            {
                nominalNumberAppearing = DieType.d1;
                return "12 headed hydra";
            }
            if (percentile <= 47)
            {
                nominalNumberAppearing = DieType.d1;
                // The name is built from Next(7, 10), giving a 7, 8 or 9 headed pyrohydra;
                // GetDecapitated later reads the head count back from the start of such names.
                return MasterGame.rnd.Next(7, 10) + " headed pyrohydra";
            }
            if (percentile <= 49)
            {
                nominalNumberAppearing = DieType.d1;
                return "intellect devourer";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d1;
                return "stalker";
            }
            if (percentile <= 52)
            {
                nominalNumberAppearing = DieType.d2;
                return "lamia";
            }
            if (percentile <= 56)
            {
                nominalNumberAppearing = DieType.d3;
                return "fire lizard";
            }
            if (percentile <= 59)
            {
                nominalNumberAppearing = DieType.d1;
                return "lurker above";
            }
            if (percentile <= 60)
            {
                nominalNumberAppearing = DieType.d1;
                return "mezzodaemon";
            }
            if (percentile <= 63)
            {
                nominalNumberAppearing = DieType.d1;
                return "mimic";
            }
            if (percentile <= 65)
            {
                nominalNumberAppearing = DieType.d2;
                return "mind flayer";
            }
            if (percentile <= 69)
            {
                nominalNumberAppearing = DieType.d2;
                return "mummy";
            }
            if (percentile <= 70)
            {
                nominalNumberAppearing = DieType.d2;
                return "spirit naga";
            }
            if (percentile <= 73)
            {
                nominalNumberAppearing = DieType.d1;
                return "neo-otyugh";
            }
            if (percentile <= 74)
            {
                nominalNumberAppearing = DieType.d2;
                return "night hag";
            }
            if (percentile <= 78)
            {
                nominalNumberAppearing = DieType.d2;
                return "roper";
            }
            if (percentile <= 82)
            {
                nominalNumberAppearing = DieType.d2;
                return "shambling mound";
            }
            if (percentile <= 86)
            {
                nominalNumberAppearing = DieType.d2;
                return "shedu";
            }
            if (percentile <= 87)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant slug";
            }
            if (percentile <= 91)
            {
                nominalNumberAppearing = DieType.d1;
                return "spectre";
            }
            if (percentile <= 93)
            {
                nominalNumberAppearing = DieType.d1;
                return "trapper";
            }
            if (percentile <= 95)
            {
                nominalNumberAppearing = DieType.d1;
                return "umber hulk";
            }
            if (percentile <= 97)
            {
                nominalNumberAppearing = DieType.d3;
                return "will-o-wisp";
            }
            nominalNumberAppearing = DieType.d3;
            return "xorn";
        }

        /// <summary>
        /// Level VIII table; aerial servants take only a roll of 1.
        /// </summary>
        public static string MonsterLevelVIII(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 1)
            {
                nominalNumberAppearing = DieType.d1;
                return "aerial servant";
            }
            if (percentile <= 5)
            {
                nominalNumberAppearing = DieType.d6x3;
                return "pair of pants";
            }
            if (percentile <= 6)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 7)
            {
                nominalNumberAppearing = DieType.d1;
                return "nalfeshnee";
            }
            if (percentile <= 8)
            {
                nominalNumberAppearing = DieType.d1;
                return "marilith";
            }
            if (percentile <= 9)
            {
                nominalNumberAppearing = DieType.d1;
                return "balor";
            }
            if (percentile <= 10)
            {
                nominalNumberAppearing = DieType.d1;
                return "ice devil";
            }
            if (percentile <= 12)
            {
                nominalNumberAppearing = DieType.d1;
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 13)
                    return "ancient black dragon";
                if (percentile <= 24)
                    return "very old blue dragon";
                if (percentile <= 31)
                    return "ancient brass dragon";
                if (percentile <= 35)
                    return "very old bronze dragon";
                if (percentile <= 43)
                    return "very old copper dragon";
                if (percentile <= 47)
                    return "very old gold dragon";
                if (percentile <= 62)
                    return "very old green dragon";
                if (percentile <= 78)
                    return "very old red dragon";
                if (percentile <= 82)
                    return "very old silver dragon";
                return "ancient white dragon";
            }
            if (percentile <= 17)
            {
                nominalNumberAppearing = DieType.d1;
                return "ghost";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d2;
                return "cloud giant";
            }
            if (percentile <= 23)
            {
                nominalNumberAppearing = DieType.d1;
                return "clay golem";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d1;
                // Next(13, 17) gives a 13 to 16 headed hydra.
                return MasterGame.rnd.Next(13, 17) + " headed hydra";
            }
            if (percentile <= 27)
            {
                nominalNumberAppearing = DieType.d1;
                return "12 headed pyrohydra";
            }
            if (percentile <= 29)
            {
                nominalNumberAppearing = DieType.d2;
                return "intellect devourer";
            }
            if (percentile <= 35)
            {
                nominalNumberAppearing = DieType.d1;
                return "lurker above";
            }
            if (percentile <= 41)
            {
                nominalNumberAppearing = DieType.d1;
                return "brown mold";
            }
            if (percentile <= 43)
            {
                nominalNumberAppearing = DieType.d1;
                return "yellow mold";
            }
            if (percentile <= 47)
            {
                nominalNumberAppearing = DieType.d4;
                return "mind flayer";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d2;
                return "guardian naga";
            }
            if (percentile <= 56)
            {
                nominalNumberAppearing = DieType.d1;
                return "neo-otyugh";
            }
            if (percentile <= 64)
            {
                nominalNumberAppearing = DieType.d1;
                return "purple worm";
            }
            if (percentile <= 69)
            {
                nominalNumberAppearing = DieType.d1;
                return "rust monster";
            }
            if (percentile <= 73)
            {
                nominalNumberAppearing = DieType.d1;
                return "giant slug";
            }
            if (percentile <= 78)
            {
                nominalNumberAppearing = DieType.d1;
                return "trapper";
            }
            if (percentile <= 86)
            {
                nominalNumberAppearing = DieType.d1;
                return "vampire";
            }
            if (percentile <= 92)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "will-o-wisp";
            }
            nominalNumberAppearing = DieType.d4_1;
            return "xorn";
        }

        /// <summary>
        /// Level IX table.
        /// </summary>
        public static string MonsterLevelIX(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 8)
            {
                nominalNumberAppearing = DieType.d1;
                return "";
            }
            if (percentile <= 9)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <= 12)
            {
                nominalNumberAppearing = DieType.d1;
                return "pit fiend";
            }
            if (percentile <= 15)
            {
                // Inside this dragon band the number appearing depends on the color rolled.
                percentile = MasterGame.rnd.Next(1, 101);
                if (percentile <= 13)
                {
                    nominalNumberAppearing = DieType.d2;
                    return "ancient black dragon";
                }
                if (percentile <= 24)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient blue dragon";
                }
                if (percentile <= 31)
                {
                    nominalNumberAppearing = DieType.d2;
                    return "ancient brass dragon";
                }
                if (percentile <= 35)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient bronze dragon";
                }
                if (percentile <= 43)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient copper dragon";
                }
                if (percentile <= 47)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient gold dragon";
                }
                if (percentile <= 62)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient green dragon";
                }
                if (percentile <= 78)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient red dragon";
                }
                if (percentile <= 82)
                {
                    nominalNumberAppearing = DieType.d1;
                    return "ancient silver dragon";
                }
                nominalNumberAppearing = DieType.d2;
                return "ancient white dragon";
            }
            if (percentile <= 21)
            {
                nominalNumberAppearing = DieType.d2;
                return "storm giant";
            }
            if (percentile <= 23)
            {
                nominalNumberAppearing = DieType.d1;
                return "stone golem";
            }
            if (percentile <= 23)
            {
                nominalNumberAppearing = DieType.d1;
                return "stone golem";
            }
            if (percentile <= 25)
            {
                nominalNumberAppearing = DieType.d1;
                return "17 headed hydra";
            }
            if (percentile <= 27)
            {
                nominalNumberAppearing = DieType.d1;
                return "18 headed hydra";
            }
            if (percentile <= 29)
            {
                nominalNumberAppearing = DieType.d1;
                return "19 headed hydra";
            }
            if (percentile <= 30)
            {
                nominalNumberAppearing = DieType.d1;
                return "20 headed hydra";
            }
            if (percentile <= 33)
            {
                nominalNumberAppearing = DieType.d1;
                return "12 headed pyrohydra";
            }
            if (percentile <= 40)
            {
                nominalNumberAppearing = DieType.d1;
                return "brown mold";
            }
            if (percentile <= 50)
            {
                nominalNumberAppearing = DieType.d1;
                return "yellow mold";
            }
            if (percentile <= 52)
            {
                nominalNumberAppearing = DieType.d1;
                return "nycadaemon";
            }
            if (percentile <= 64)
            {
                nominalNumberAppearing = DieType.d1;
                return "purple worm";
            }
            if (percentile <= 67)
            {
                nominalNumberAppearing = DieType.d1;
                return "rust monster";
            }
            if (percentile <= 69)
            {
                nominalNumberAppearing = DieType.d1;
                return "lesser titan";
            }
            if (percentile <= 73)
            {
                nominalNumberAppearing = DieType.d1;
                return "minor (or major) titan";
            }
            if (percentile <= 80)
            {
                nominalNumberAppearing = DieType.d4;
                return "umber hulk";
            }
            if (percentile <= 83)
            {
                nominalNumberAppearing = DieType.d1;
                return "vampire";
            }
            if (percentile <= 93)
            {
                nominalNumberAppearing = DieType.d4_1;
                return "will-o-wisp";
            }
            nominalNumberAppearing = DieType.d8_1;
            return "xorn";
        }

        /// <summary>
        /// Level X table.
        /// </summary>
        public static string MonsterLevelX(out DieType nominalNumberAppearing)
        {
            int percentile = MasterGame.rnd.Next(1, 101);
            if (percentile <= 12)
            {
                nominalNumberAppearing = DieType.d1;
                return "beholder";
            }
            if (percentile <= 18)
            {
                nominalNumberAppearing = DieType.d1;
                return "";
            }
            if (percentile <= 19)
            {
                nominalNumberAppearing = DieType.d1;
                return "dispater";
            }
            if (percentile <= 20)
            {
                nominalNumberAppearing = DieType.d1;
                return "geryon";
            }
            if (percentile <= 22)
            {
                nominalNumberAppearing = DieType.d1;
                return "demogorgon";
            }
            if (percentile <=24)
            {
                nominalNumberAppearing = DieType.d1;
                return "juiblex";
            }
            if (percentile <= 26)
            {
                nominalNumberAppearing = DieType.d1;
                return "orcus";
            }
            if (percentile <= 28)
            {
                nominalNumberAppearing = DieType.d1;
                return "yeenoghu";
            }
            if (percentile <= 29)
            {
                nominalNumberAppearing = DieType.d1;
                return "asmodeus";
            }
            if (percentile <=30)
            {
                nominalNumberAppearing = DieType.d1;
                return "baalzebul";
            }
            if (percentile <= 31)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient blue dragon";
            }
            if (percentile <= 32)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient bronze dragon";
            }
            if (percentile <= 33)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient copper dragon";
            }
            if (percentile <= 35)
            {
                nominalNumberAppearing = DieType.d1;
                return "chromatic dragon";
            }
            if (percentile <=36)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient gold dragon";
            }
            if (percentile <=37)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient green dragon";
            }
            if (percentile <= 38)
            {
                nominalNumberAppearing = DieType.d1;
                return "platinum dragon";
            }
            if (percentile <=39)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient red dragon";
            }
            if (percentile <=40)
            {
                nominalNumberAppearing = DieType.d2;
                return "huge ancient silver dragon";
            }
            if (percentile <=50)
            {
                nominalNumberAppearing = DieType.d1;
                return "iron golem";
            }
            if (percentile <=60)
            {
                nominalNumberAppearing = DieType.d1;
                return "lich";
            }
            if (percentile <=70)
            {
                nominalNumberAppearing = DieType.d1;
                return "elder titan";
            }
            if (percentile <=80)
            {
                nominalNumberAppearing = DieType.d1;
                return "vampire";
            }
            nominalNumberAppearing = DieType.d1;
            return "";
        }

        /// <summary>
        /// Hooks run before a monster's attacks; the player-targeted form returns a bool and the
        /// monster-targeted form returns void.
        /// </summary>
        public delegate bool PreAttacksSpecialAction(Monster monster, out bool continueAttacks);
        public delegate void PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks);
        /// <summary>
        /// Called after a hit on the player, with the effective AC level from the hit check as the
        /// last argument. Returning false makes AttackAggroTargetOnce return false.
        /// </summary>
        public delegate bool SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll);
        /// <summary>
        /// Called after each hit on a monster target, and only while that target is still in the
        /// monster list.
        /// </summary>
        public delegate void SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll);
        // Returning false makes TakeDamage return false.
        // damageToContinueTaking of 0 means no further damage is taken; otherwise it replaces the damage amount.
        public delegate bool SpecialTakeDamage(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w,
            int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker);

        /// <summary>
        /// Resolves a player hit that has already landed. It rolls weapon or bare-hand damage (the
        /// high end if helpless), adds bonuses and charged-item extras, applies it through
        /// TakeDamage, then processes rings, touch-spell riders, quivering palm, monk stun, weapon
        /// powers and weapon poison. Any nested false is returned at once.
        /// </summary>
        public bool GetHitWithWeapon(Weapon w, int roll, int rollNeededToHit)
        {
            int dmg;
            DieType damageDie;
            // A null weapon means bare hands; Large targets use the weapon's large-creature die.
            if (w == null)
                damageDie = MasterGame.Instance.BareHandsDamageDice;
            else if (size == MonsterSize.Large)
                damageDie = w.DieTypeVsLarge;
            else
                damageDie= w.DieTypeVsSmallOrMedium;
            // Helpless targets take the high end of the die instead of a roll.
            if (roundsHelpless > 0) 
                dmg = MasterGame.DieRollHighEnd(damageDie);
            else
                dmg = MasterGame.DieRoll(damageDie);
            dmg += MasterGame.Instance.DmgBonus(w, this);
            DamageType damageType = DamageType.Normal;
            if (w != null)
            {
                switch (w.UnusualPower)
                {
                    // Flame blades turn the damage into heat, which later meets devil immunity and
                    // demon halving, and add 2 against undead.
                    case Weapon.SpecialPower.FlameBlade:
                        damageType = DamageType.Heat;
                        if (Category == MonsterCategory.Undead)
                            dmg += 2;
                        break;
                    case Weapon.SpecialPower.Striking:
                        // Finds the magic item whose weapon mode is this weapon. It offers triple
                        // (3 charges, adding 6) before double (2 charges, adding 3). Declining
                        // both spends 1 charge for the normal hit; with no charges, 3 is taken
                        // back off the damage. With exactly 2 charges only the double prompt
                        // appears.
                        foreach (GeneralMagicItem gmi in MasterGame.Instance.magicItems)
                            if (gmi.WeaponMode == w)
                            {
                                bool treble = false;
                                bool doubled = false;
                                if (gmi.charges >= 3)
                                {
                                    Console.Write("Expend 3 charges to triple the staff's +3 damage bonus");
                                    if (Program.YesNo())
                                    {
                                        treble = true;
                                        dmg += 6;
                                        gmi.charges -= 3;
                                    }
                                }
                                if (!treble)
                                    if (gmi.charges >= 2)
                                    {
                                        Console.Write("Expend 2 charges to double the staff's +3 damage bonus");
                                        if (Program.YesNo())
                                        {
                                            doubled = true;
                                            dmg += 3;
                                            gmi.charges -= 2;
                                        }
                                    }
                                // This break leaves the foreach loop, so the single-charge step is
                                // skipped; the break after the loop then leaves the switch.
                                if (treble || doubled)
                                    break;
                                // Reached only when neither boost was taken.
                                if (gmi.charges >= 1)
                                {
                                    Console.Write("A normal hit with a staff of striking expends 1 charge.");
                                    gmi.charges--;
                                }
                                else
                                {
                                    Console.Write("There are no charges left in the staff of striking, so no +3 damage bonus.");
                                    dmg -= 3;
                                }
                                break;
                            }
                        break;
                    // Needs a charge. Each golem hit spends one: a roll at or above 20 minus the
                    // weapon's plus sets damage to int.MaxValue, otherwise another die and plus
                    // are added. Demons, devils and night hags take triple damage only on such
                    // rolls, which also spend a charge. With a +2 rod that means 18 or higher.
                    case Weapon.SpecialPower.Smiting:
                        foreach (GeneralMagicItem gmi in MasterGame.Instance.magicItems)
                            if (gmi.WeaponMode == w)
                            {
                                if (gmi.charges <= 0) break;
                                if (Name.EndsWith(" golem"))
                                {
                                    Console.Write("The rod loses 1 charge, but inflicts extra damage on the golem.");
                                    gmi.charges--;
                                    if (roll >= 20 - w.PlusVs(this))
                                        dmg = int.MaxValue;
                                    else dmg += MasterGame.DieRoll(damageDie) + w.PlusVs(this);
                                }
                                else if (Category == MonsterCategory.Demon
                                    || Category == MonsterCategory.Devil
                                    || Name == "night hag")
                                    if (roll >= 20 - w.PlusVs(this))
                                    {
                                        Console.Write("The rod loses 1 charge, but inflicts triple damage on the"
                                            + " outer-planar creature.");
                                        gmi.charges--;
                                        dmg += 2 * (MasterGame.DieRoll(damageDie) + w.PlusVs(this));
                                    }
                                break;
                            }
                        break;
                }
            }

            // Saved before damage so the vampiric healing below can measure what was removed.
            int oldHitPoints = HitPoints;
            // Passes the weapon's die count for damage hooks and the d20 roll for the vorpal,
            // sharpness and venom checks.
            if (!TakeDamage(dmg, damageType, MasterGame.DieRollNumberOfDice(damageDie), w, roll, null, null))
                return false;

            // All of the post-hit magic below is skipped in an anti-magic field; quivering palm,
            // monk stun, weapon powers and poison later still run.
            if (!MasterGame.Instance.antiMagicFieldActive)
            {
                bool vampiricRegen = false;
                GeneralMagicItem shockingRing = null;
                // which hand's ring of shocking grasp can touch the target:
                bool shockingRingInMainHand = true;
                // An off-hand weapon hit only lets the off-hand ring touch the target. A main-hand
                // hit allows the main-hand ring, plus the off-hand ring when that hand is empty
                // and no shield is worn.
                bool shockingRingInOffHand = false;
                if (MasterGame.Instance.wieldedInOffHand == w)
                {
                    shockingRingInMainHand = false;
                    shockingRingInOffHand = true;
                }
                else if ((MasterGame.Instance.wieldedInOffHand == null)
                    && (MasterGame.Instance.shieldWorn == null))
                    shockingRingInOffHand = true;
                foreach (GeneralMagicItem gmi in MasterGame.Instance.magicItems)
                {
                    // A shocking-grasp ring is usable while its use count is below 3, and the
                    // first usable one found is kept. Every other ring on either hand is checked
                    // for vampiric regeneration.
                    if ((shockingRing == null) && (gmi.Name == "ring of shocking grasp") && (gmi.stateVariable < 3))
                    {
                        if ((gmi.whereWorn == MagicItemWearSlot.MainHandRing && shockingRingInMainHand)
                            || (gmi.whereWorn == MagicItemWearSlot.OffHandRing && shockingRingInOffHand))
                            shockingRing = gmi;
                    }
                    else if (gmi.whereWorn == MagicItemWearSlot.MainHandRing
                        || gmi.whereWorn == MagicItemWearSlot.OffHandRing)
                    {
                        if (gmi.Name == "vampiric regeneration ring")
                            vampiricRegen = true;
                    }
                }
                // Heals half the damage actually removed, limited to the hit points the target
                // had. Example: a 10 hit point target taking 15 counts as 10 inflicted, healing 5.
                if (vampiricRegen)
                    if (MasterGame.Instance.HP < MasterGame.Instance.MaxHP)
                    {
                        Console.WriteLine("You vampirically heal half the damage you just inflicted.");
                        int damageInflicted;
                        if (HitPoints < 0) // too much damage to get full benefit
                            damageInflicted = oldHitPoints;
                        else
                            damageInflicted = oldHitPoints - HitPoints;
                        MasterGame.Instance.HealDamage(damageInflicted / 2);
                    }
                MasterGame.LastingEffect shockingGrasp = null;
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "shocking grasp")
                    {
                        shockingGrasp = le;
                        break;
                    }
                // The spell and the ring do not stack. The spell's caster level competes with the
                // ring's d8+6; the spell is used when larger or when the ring deals nothing,
                // otherwise the ring. Only the chosen source is spent: the spell effect is
                // removed, or the ring's count goes up.
                if ((shockingGrasp != null) || (shockingRing != null))
                {
                    int shockingGraspDamage;
                    if ((shockingGrasp == null) || Name == "gray ooze" || Name == "rakshasa")
                        shockingGraspDamage = 0; // gray ooze & rakshasas: spells below 8th level don't affect
                    else
                        shockingGraspDamage = shockingGrasp.spell.CasterLevel;
                    int shockingRingDamage;
                    if (shockingRing == null)
                        shockingRingDamage = 0;
                    else
                        shockingRingDamage = MasterGame.DieRoll(DieType.d8) + 6;
                    int shockingDamage;
                    // A tie with a nonzero ring result goes to the ring.
                    if ((shockingGraspDamage > shockingRingDamage) || (shockingRingDamage == 0))
                    {
                        shockingDamage = shockingGraspDamage;
                        if (shockingGrasp != null)
                        {
                            Console.WriteLine("Your shocking grasp spell discharges into your target.");
                            MasterGame.Instance.lastingEffects.Remove(shockingGrasp);
                            if (shockingDamage == 0)
                                Console.WriteLine("Too bad your target is immune to first level spells.");
                        }
                    }
                    else
                    {
                        shockingDamage = shockingRingDamage;
                        Console.WriteLine("Your ring of shocking grasp jolts your target.");
                        shockingRing.stateVariable++;
                        // The inert message prints exactly at the third use; the selection above
                        // skips rings at 3 or more.
                        if (shockingRing.stateVariable == 3)
                            Console.WriteLine("(This makes 3 jolts today.  The ring now goes inert for 10 rounds.)");
                    }
                    // Skipped when the target is already at 0 or below.
                    if ((shockingDamage > 0) && (HitPoints > 0))
                        if (!TakeDamage(shockingDamage, DamageType.Electricity, 1, null, roll, null, null))
                            return false;
                }
                // "cause light wounds"
                foreach (MasterGame.LastingEffect le in new List<MasterGame.LastingEffect>(MasterGame.Instance.lastingEffects))
                {
                    // The loop runs over a copy because matched effects are removed from the
                    // shared list inside it. Each matched effect is used up whether it worked or
                    // not. Gray oozes and rakshasas block most of them, and a target no longer in
                    // the monster list only gets a message.
                    if (le.name == "cause light wounds")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've caused an additional light wound, had spells been able to harm");
                            Console.WriteLine("a gray ooze.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've caused an additional light wound, had spells below 8th level");
                            Console.WriteLine("been able to affect a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've caused an additional light wound, were it still around.");
                        else
                        {
                            int dam = MasterGame.DieRoll(DieType.d8);
                            Console.WriteLine("And you caused an additional light wound of " + dam + " damage to it.");
                            if (!TakeDamage(dam, DamageType.Normal, 1, null, roll, null, null))
                                return false;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "cause serious wounds"
                    else if (le.name == "cause serious wounds")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've caused an additional serious wound, had spells been able to");
                            Console.WriteLine("harm a gray ooze.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've caused an additional serious wound, had spells below 8th level");
                            Console.WriteLine("been able to affect a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've caused another serious wound, were it still around.");
                        else
                        {
                            int dam = MasterGame.DieRoll(DieType.d8x2) + 1;
                            Console.WriteLine("And you caused an additional serious wound of " + dam + " damage to it.");
                            if (!TakeDamage(dam, DamageType.Normal, 2, null, roll, null, null))
                                return false;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "cause critical wounds"
                    else if (le.name == "cause critical wounds")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've caused an additional critical wound, had spells been able to");
                            Console.WriteLine("harm a gray ooze.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've caused an additional critical wound, had spells below 8th level");
                            Console.WriteLine("been able to affect a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've caused another critical wound, were it still around.");
                        else
                        {
                            int dam = MasterGame.DieRoll(DieType.d8x3) + 3;
                            Console.WriteLine("And you caused an additional critical wound of " + dam + " damage to it.");
                            if (!TakeDamage(dam, DamageType.Normal, 3, null, roll, null, null))
                                return false;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "harm"
                    else if (le.name == "harm")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Unfortunately, spells don't HARM gray ooze.");
                            Console.WriteLine("(Get it?  'Cause you cast a \"harm\" spell, and ... aw, forget it.)");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've caused additional harm, had spells below 8th level");
                            Console.WriteLine("been able to affect a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've caused additional harm, were it still around.");
                        else
                        {
                            // Harm leaves 1 to 4 hit points but never raises them: a target with 2
                            // stays at 2.
                            int hpFinal = MasterGame.DieRoll(DieType.d4);
                            if (hpFinal > HitPoints)
                                hpFinal = HitPoints;
                            Console.WriteLine("And you reduced its hit points to " + hpFinal + " !");
                            HitPoints = hpFinal;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "lose the path"
                    else if (le.name == "lose the path")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've caused it to become lost, had spells been able to");
                            Console.WriteLine("harm a gray ooze.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've caused it to become lost, had spells below 8th level");
                            Console.WriteLine("been able to affect a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've caused it to become lost, were it still around.");
                        else
                        {
                            Console.WriteLine("It suddenly becomes hopelessly lost.  \"Where am I?\" you hear it");
                            Console.WriteLine("groan in bewilderment.  It wanders out of the room never to be seen again.");
                            Flee();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "dispel good"
                    else if (le.name == "dispel good")
                    {
                        if (!AffectedByDispelGood)
                            Console.WriteLine("Your dispel good discharges harmlessly into it.");
                            else if (!MasterGame.Instance.monsters.Contains(this))
                                Console.WriteLine("And you would've banished it, were it still around.");
                            else
                            {
                                Console.WriteLine("Your touch banishes it to its home!");
                                Disappear();
                            }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "dispel evil"
                    else if (le.name == "dispel evil")
                    {
                        if (!AffectedByDispelEvil)
                            Console.WriteLine("Your dispel evil discharges harmlessly into it.");
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've banished it, were it still around.");
                        else
                        {
                            Console.WriteLine("Your touch banishes it to its home!");
                            Disappear();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "destruction"
                    else if (le.name == "destruction")
                    {
                        if (Name == "gray ooze")
                            Console.WriteLine("And you would've destroyed it, had spells been able to harm a gray ooze.");
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've destroyed it, had spells below 8th level been able to affect");
                            Console.WriteLine("a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've destroyed it, were it still around.");
                        else
                        {
                            Console.WriteLine("And your touch destroyed it, turning it to dust!");
                            // Vanquished runs first. If the spell came from a character class
                            // rather than an item, the player is then flagged as having used
                            // destruction.
                            Vanquished();
                            if (le.spell.CastingClass != null)
                            {
                                Console.WriteLine("Unfortunately, now that you've employed a destruction spell, you can no longer");
                                Console.WriteLine("cast spells or engage in combat until you've rested for " + Level + " days.");
                                MasterGame.Instance.employedResurrectionOrDestruction = true;
                            }
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "sequester"
                    else if (le.name == "sequester")
                    {
                        if (Name == "gray ooze")
                            Console.WriteLine("And you would've sequestered it, had spells been able to harm a gray ooze.");
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("And you would've sequestered it, had spells below 8th level been able to affect");
                            Console.WriteLine("a rakshasa.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've sequestered it, were it still around.");
                        else if (SaveVsMagic(0))
                            Console.WriteLine("And you would've sequestered it, had to not made its saving throw.");
                        else
                        {
                            Console.WriteLine("And your touch sequestered it, putting it in a comatose state of suspended");
                            Console.WriteLine("animation.  Thus helpless, you can now move in for the kill....");
                            // The coma lasts 9800 plus 1440 rounds per caster level, so level 10
                            // gives 24200 rounds; like the other holds it only extends the
                            // existing counts.
                            int comatoseRoundsRemaining = 9800 + 1440 * le.spell.CasterLevel;
                            if (roundsUnableToAct < comatoseRoundsRemaining)
                                roundsUnableToAct = comatoseRoundsRemaining;
                            if (roundsHelpless < comatoseRoundsRemaining)
                                roundsHelpless = comatoseRoundsRemaining;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "cause fear"
                    else if (le.name == "cause fear")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Your touch doesn't cause fear, though, 'cause gray ooze isn't harmed by spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("Your touch doesn't cause fear, though, 'cause rakshasas aren't affected by");
                            Console.WriteLine("spells below 8th level.");
                        }
                        else if (Name == "night hag")
                        {
                            Console.WriteLine("Your touch doesn't cause fear, though, 'cause night hags are immune to sleep,");
                            Console.WriteLine("charm, and fear spells.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't cause fear, though, 'cause it's not around any more.");
                        else
                        {
                            Console.WriteLine("Your touch caused it to turn around and flee in fear!");
                            Flee();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "cause paralysis"
                    else if (le.name == "cause paralysis")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Your touch doesn't paralyze, though, 'cause gray ooze isn't harmed by spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("Your touch doesn't cause paralysis, though, 'cause rakshasas aren't affected");
                            Console.WriteLine("by spells below 8th level.");
                        }
                        else if (Category == MonsterCategory.Undead)
                        {
                            Console.WriteLine("Your touch doesn't cause paralysis, though, 'cause undead can't be paralyzed.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't cause paralysis, though, 'cause it's not around any more.");
                        else if (SaveVsPoison(0))
                            Console.WriteLine("It saved vs. paralysis, though, making your cause paralysis spell ineffective.");
                        else
                        {
                            Console.WriteLine("Your touch paralyzes it!  You can hack it to bits!");
                            // Paralysis lasts 1d6 plus the caster level in rounds, making the
                            // creature both unable to act and helpless.
                            int paraRoundsRemaining = MasterGame.DieRoll(DieType.d6) + le.spell.CasterLevel;
                            if (roundsUnableToAct < paraRoundsRemaining)
                                roundsUnableToAct = paraRoundsRemaining;
                            if (roundsHelpless < paraRoundsRemaining)
                                roundsHelpless = paraRoundsRemaining;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "rod of lordly might paralysis"
                    else if (le.name == "rod of lordly might paralysis")
                    {
                        if (Category == MonsterCategory.Undead)
                            Console.WriteLine("Your touch doesn't cause paralysis, though, 'cause undead can't be paralyzed.");
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't cause paralysis, though, 'cause it's not around any more.");
                        else if (SaveVsMagic(0))
                        {
                            Console.WriteLine("It made its save, though, wasting the charge you expended from your rod.");
                            Console.WriteLine("Wait ... that sounded wrong, too.)");
                        }
                        else
                        {
                            Console.WriteLine("Your touch paralyzes it!  You can hack it to bits now!");
                            // The rod's paralysis lasts indefinitely, at int.MaxValue rounds.
                            roundsUnableToAct = int.MaxValue;
                            roundsHelpless = int.MaxValue;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    else if (le.name == "rod of lordly might hit point transfer")
                    {
                        if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't drain any hit points, though, 'cause it's not around any more.");
                        else if (SaveVsMagic(0))
                            Console.WriteLine("It made its saving throw, though, and doesn't get extra hit points drained.");
                        else
                        {
                            // 2d4 hit points are drained through TakeDamage and then healed to the
                            // player, only if TakeDamage did not return false.
                            int hitPointsDrained = MasterGame.DieRoll(DieType.d4x2);
                            Console.WriteLine("Your touch drains " + hitPointsDrained + " hit points from it!  And gives them to you.");
                            if (!TakeDamage(hitPointsDrained, DamageType.Normal, 2, w, roll, null, null))
                                return false;
                            MasterGame.Instance.HealDamage(hitPointsDrained);
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "cause blindness"
                    else if (le.name == "cause blindness")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Your touch doesn't blind, though, 'cause gray ooze isn't harmed by spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("Your touch doesn't cause blindness, though, 'cause rakshasas aren't affected");
                            Console.WriteLine("by spells below 8th level.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't cause blindness, though, 'cause it's not around any more.");
                        else if (SaveVsMagic(0))
                            Console.WriteLine("It saved vs. magic, though, making your cause blindness spell ineffective.");
                        else
                        {
                            Console.WriteLine("Your touch blinds it!  It loses track of you!");
                            this.cantAttackUnlessAttacked = true;
                            // Blindness adds a lasting -4 to-hit adjustment only once, though the
                            // untouchable flag is set again on every cast.
                            if (GetNamedAdjustment("blindness") == null)
                                this.temporaryAdjustments.Add(new TemporaryAdjustment(-4, 0, 0, 1.0, int.MaxValue, "blindness"));
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "bestow curse"
                    else if (le.name == "bestow curse")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Your touch doesn't curse, though, 'cause gray ooze isn't harmed by spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("Your touch doesn't curse it, though, 'cause rakshasas aren't affected");
                            Console.WriteLine("by spells below 8th level.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't curse it, though, 'cause it's not around any more.");
                        else
                        {
                            Console.WriteLine("Your touch curses it!  It loses accuracy and saving-throw odds!");
                            // The curse gives -4 to hit and to saves for 10 rounds per caster
                            // level, and is not added again while one is active.
                            if (GetNamedAdjustment("bestow curse") == null)
                                temporaryAdjustments.Add(new TemporaryAdjustment(-4, -4, 0, 1.0,
                                    10 * le.spell.CasterLevel, "bestow curse"));
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "plane shift"
                    else if (le.name == "plane shift")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("You don't send it to another plane, though, 'cause gray ooze isn't harmed by");
                            Console.WriteLine("spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("You don't send it to another plane, though, 'cause rakshasas aren't affected by");
                            Console.WriteLine("spells below 8th level.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("You don't send it to another plane, though, 'cause it's not around any more.");
                        else if (SaveVsMagic(0))
                            Console.WriteLine("It made its saving throw, though, so you don't send it to another plane.");
                        else
                        {
                            Console.WriteLine("You send it to the Elemental Plane of Burnt Marshmallow Peeps!");
                            Disappear();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "Otto's irresistible dance"
                    else if (le.name == "Otto's irresistible dance")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("You can't make gray ooze dance, though.  It doesn't have feet.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't make it dance, though, 'cause it's not around any more.");
                        else
                        {
                            Console.WriteLine("It starts dancing like a madman!  I think it's doing the cha-cha....");
                            Program.PlayAudioFile("OttosIrresistibleDance.mid", true);
                            // The dance makes the creature unable to act for 1d4+1 rounds with -20
                            // to saves; an existing dance adjustment is extended, never shortened.
                            int numRounds = MasterGame.DieRoll(DieType.d4_1);
                            if (roundsUnableToAct < numRounds)
                                roundsUnableToAct = numRounds;
                            TemporaryAdjustment ta = GetNamedAdjustment(le.name);
                            if (ta != null)
                            {
                                if (ta.roundsRemaining < numRounds)
                                    ta.roundsRemaining = numRounds;
                            }
                            else
                                temporaryAdjustments.Add(new TemporaryAdjustment(0, -20, 0, 1, numRounds,
                                le.name));
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "crystalbrittle"
                    else if (le.name == "crystalbrittle")
                    {
                        // Only iron golems can be affected.
                        if (Name != "iron golem")
                        {
                            Console.WriteLine("And you would've turned it into brittle crystal, too, if it were made of metal.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've turned it into brittle crystal, too, if it were still around.");
                        else if (MasterGame.DieRoll(DieType.d20) <= this.weaponPlusRequiredToHit)
                        {
                            Console.WriteLine("And you would've turned it into brittle crystal, too, had it not made its");
                            Console.WriteLine("saving throw.");
                        }
                        else
                        {
                            Console.WriteLine("And you turned it into brittle crystal, which can be easily shattered!");
                            if (HitPoints > 1)
                                HitPoints = 1;
                            this.weaponPlusRequiredToHit = 0;
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "energy drain"
                    else if (le.name == "energy drain")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've energy-drained it, except that gray ooze isn't harmed by");
                            Console.WriteLine("spells.");
                        }
                        else if (Name == "rakshasa" && le.spell != null && le.spell.SpellLevel < 8)
                        {
                            Console.WriteLine("And you would've energy-drained it, except that rakshasas aren't affected by");
                            Console.WriteLine("spells below 8th level.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've energy-drained it, if it were still around.");
                        else
                        {
                            // Magic-user spells drain 2 levels and others 1. The rakshasa check
                            // above applies only when the spell is known and below 8th level. A
                            // remaining level of 0 or less kills at once; otherwise the hit-die
                            // type becomes a plain d8 multiple of the new level and one d8 of hit
                            // points is lost per level drained.
                            int loss = (le.spell != null && le.spell.SpellClass == CharClass.MagicUser) ? 2 : 1;
                            Console.WriteLine("And you drain " + loss + " energy levels from it!");
                            int level2 = Level - loss;
                            if (level2 <= 0)
                                Vanquished();
                            else
                            {
                                hitDieType = Monster.HitDieTypeForLevel(level2);
                                HitPoints -= loss * MasterGame.DieRoll(DieType.d8);
                                if (HitPoints < 1)
                                    Vanquished();
                            }
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    } // energy drain lasting effect
                    else if (le.name == "imprisonment")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("And you would've imprisoned it, except that gray ooze isn't harmed by");
                            Console.WriteLine("spells.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("And you would've imprisoned it, if it were still around.");
                        else
                        {
                            Console.WriteLine("And you imprison it in suspended animation far below the earth!");
                            Disappear();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                    // "poison"
                    else if (le.name == "poison")
                    {
                        if (Name == "gray ooze")
                        {
                            Console.WriteLine("Your touch doesn't poison it, though, 'cause gray ooze isn't harmed by spells.");
                        }
                        else if (Name == "rakshasa")
                        {
                            Console.WriteLine("Your touch doesn't poison it, though, 'cause rakshasas aren't affected by");
                            Console.WriteLine("spells below 8th level.");
                        }
                        else if (!MasterGame.Instance.monsters.Contains(this))
                            Console.WriteLine("Your touch doesn't poison it, though, 'cause it's not around any more.");
                        else if (SaveVsPoison(0))
                            Console.WriteLine("It saved vs. poison, though, making your poison spell ineffective.");
                        else
                        {
                            Console.WriteLine("Your touch poisons it!");
                            Vanquished();
                        }
                        MasterGame.Instance.lastingEffects.Remove(le);
                    }
                } // magical effects
            } // outside anti-magic field
            // Any hit spends a pending quivering palm, even when it fails. It kills only a living,
            // non-undead target that normal weapons can hit, whose level is no higher than the
            // highest active monk's hit dice, and whose maximum hit points are at most twice the
            // player's.
            if (MasterGame.Instance.quiveringPalmRoundsRemaining > 0)
            {
                MasterGame.Instance.quiveringPalmRoundsRemaining = 0;
                if (HitPoints <= 0)
                    Console.WriteLine("Your quivering palm dissipates into its dead body.");
                else if (Category == MonsterCategory.Undead)
                    Console.WriteLine("Sadly, the quivering palm has no effect on the undead.");
                else if (this.WeaponPlusRequiredToHit > 0)
                {
                    Console.WriteLine("Sadly, the quivering palm has no effect on creatures that require magic weapons");
                    Console.WriteLine("to hit.");
                }
                else
                {
                    // Picks the highest-level active monk class entry.
                    CharClassInfo monkClass = null;
                    foreach (CharClassInfo cci in MasterGame.Instance.classes)
                        if (cci.abilitiesUsableThisGame && (cci.char_class == CharClass.Monk))
                        {
                            if (monkClass == null)
                              monkClass = cci;
                            else if (cci.level > monkClass.level)
                                monkClass = cci;
                        }
                    if (monkClass == null)
                    {
                        Console.WriteLine("Well, this is odd.  You somehow managed to use a quivering palm even though");
                        Console.WriteLine("you're not a monk!  I call foul.");
                    }
                    else if (monkClass.HitDice < this.Level)
                        Console.WriteLine("Sadly, the victim of a quivering palm cannot have more hit dice than the monk.");
                    else if (this.MaxHP > (2 * MasterGame.Instance.MaxHP))
                    {
                        Console.WriteLine("Sadly, the victim of a quivering palm cannot have more than twice as many hit");
                        Console.WriteLine("points as you.");
                    }
                    else
                    {
                        Console.WriteLine("Your quivering palm sets up deadly vibrations in its body!");
                        Console.WriteLine("You issue the command to DIE!  DIE!  DIE, DIE, DIE, DIE, DIE!!!");
                        Vanquished();
                    }
                }
            }
            // Bare-hand hits end here. An active monk who beats the needed roll by more than 5
            // stuns a target that is not Large, undead, a golem or a doppleganger for 1d6 rounds,
            // then has a percent chance of killing it, as described below.
            if (w == null)
            {
                if (MasterGame.Instance.monsters.Contains(this)
                    && (MasterGame.Instance.ActiveClassesInclude(CharClass.Monk))
                    && (roll > (rollNeededToHit + 5)) && (Size != MonsterSize.Large)
                    && (Category != MonsterCategory.Undead) && !Name.EndsWith(" golem")
                    && (Name != "doppleganger"))
                {
                    int numRounds = MasterGame.DieRoll(DieType.d6);
                    Console.WriteLine("Your open-hand attack stunned it for " + numRounds + " rounds!");
                    if (roundsUnableToAct < numRounds)
                        roundsUnableToAct = numRounds;
                    // The kill chance equals the target's current AC, plus one per monk level
                    // above 7; AC 5 with a level 10 monk gives 8%.
                    int effectiveAC = CurrentAC;
                    int hlam = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Monk);
                    if (hlam > 7)
                        effectiveAC += hlam - 7;
                    if (MasterGame.rnd.Next(1, 101) <= effectiveAC)
                    {
                        Console.WriteLine("And then killed it.");
                        Vanquished();
                    }
                }
                return true;
            }
            // Weapon powers apply only while the target is still in the monster list.
            if (MasterGame.Instance.monsters.Contains(this))
            {
                // The wand of Orcus kills on a failed poison save.
                if (w.UnusualPower == Weapon.SpecialPower.WandOfOrcus)
                {
                    if (!SaveVsPoison(0))
                    {
                        Console.WriteLine("The touch of Orcus's terrible wand kills it!");
                        Vanquished();
                    }
                }
                else if (w.UnusualPower == Weapon.SpecialPower.WhipSpell && !MasterGame.Instance.antiMagicFieldActive)
                    if (Category == MonsterCategory.NonMammalAnimal || Category == MonsterCategory.NonPersonMammal)
                        if (Intelligence <= 3)
                            if (size != MonsterSize.Large)
                                if (!SaveVsMagic(-1))
                                {
                                    // Reached only for animals that are not Large, with
                                    // intelligence 3 or less, that fail a save made 1 harder by
                                    // the -1 adjustment.
                                    Console.WriteLine("The whip drives the " + FullName + " away!");
                                    Flee();
                                }
                                else Console.WriteLine("The " + FullName + " made its saving throw and stands up to you.");
                            else Console.WriteLine("The whip doesn't work on animals bigger than bears.");
                        else Console.WriteLine("The whip only works on dumb animals.");
                    else Console.WriteLine("The whip only works on animals.");
                else if (w.UnusualPower == Weapon.SpecialPower.Thunderbolts
                    && !MasterGame.Instance.antiMagicFieldActive && IsGiantClass)
                {
                    // Every IsGiantClass creature is killed outright.
                    Console.WriteLine("The hammer of thunderbolts strikes dead any giant it hits.");
                    Console.WriteLine("And a " + Name + " counts as a giant.");
                    Vanquished();
                }
            }
            // Runs even if the target died. The coating is first stepped down to its after-use
            // state; a save or damage follows only if the target is still present. Immediate
            // poison deals damage through TakeDamage, and delayed poison is queued on
            // delayedPoisons with a rolled delay.
            if (w.poison != WeaponPoison.None)
            {
                WeaponPoisonCatalogEntry entry = MasterGame.Instance.FindWeaponPoisonEntryByType(w.poison);
                w.poison = entry.poisonOnWeaponAfterUse; // will be WeaponPoison.None if there's nothing more on the weapon
                if (w.poison == WeaponPoison.None)
                    Console.Write("The remaining");
                else
                    Console.Write("Some of the");
                Console.WriteLine(" poison on your weapon got transferred to the wound.");
                if (MasterGame.Instance.monsters.Contains(this))
                {
                    if (SaveVsPoison(entry.saveBonus))
                        Console.WriteLine("Unfortunately, it made its save against your weapon's poison.");
                    else if (entry.delay == 0)
                    {
                        if (!TakeDamage(entry.damage, DamageType.Normal, 1, null, 10, null, null))
                            return false;
                    }
                    else
                        delayedPoisons.Add(new DelayedPoison(MasterGame.DieRoll(entry.delay), entry.damage));
                }
            }
            return true;
        }

        /// <summary>
        /// Entry point for one player melee attack. It breaks blindness-style untouchability, turns
        /// the attack away when the effective weapon plus is too low, hits helpless targets
        /// automatically, and otherwise rolls a d20 against RollNeededByPlayerToHit. Returns false
        /// only when a nested call does.
        /// </summary>
        public bool GetAttackedWithWeapon(Weapon w)
        {
            if (cantAttackUnlessAttacked)
            {
                Console.WriteLine("Well, so much for your untouchability against the " + FullName + "!");
                cantAttackUnlessAttacked = false;
            }
            // A refused attack still returns true, since nothing fatal happened; the caller's
            // round goes on.
            if (WeaponPlusRequiredToHit > 0)
            {
                int effectivePlus = 0;
                if (w != null && !MasterGame.Instance.antiMagicFieldActive)
                    effectivePlus = w.PlusForDeterminingWhatItCanHitVs(this);
                // Active barbarian levels set a minimum effective plus, from +1 at level 4 up to
                // +5 at level 12. This never lowers a weapon's own plus and also works bare-handed
                // or inside an anti-magic field.
                foreach (CharClassInfo cci in MasterGame.Instance.classes)
                    if (cci.abilitiesUsableThisGame && (cci.char_class == CharClass.Barbarian))
                    {
                        if (cci.level >= 12)
                        { if (effectivePlus < 5) effectivePlus = 5; }
                        else if (cci.level >= 10)
                        { if (effectivePlus < 4) effectivePlus = 4; }
                        else if (cci.level >= 8)
                        { if (effectivePlus < 3) effectivePlus = 3; }
                        else if (cci.level >= 6)
                        { if (effectivePlus < 2) effectivePlus = 2; }
                        else if (cci.level >= 4)
                        { if (effectivePlus < 1) effectivePlus = 1; }
                    } 
                if (effectivePlus < WeaponPlusRequiredToHit)
                {
                    Console.WriteLine("Unfortunately, " + this.Name + "s require a +" + WeaponPlusRequiredToHit + " or better magic weapon to hit.");
                    if (MasterGame.Instance.antiMagicFieldActive)
                    {
                        Console.WriteLine("Since you're in an anti-magic field, none of your weapons are magic.");
                        Console.WriteLine("Better beat a hasty retreat!");
                    }
                    else
                    {
                        Console.WriteLine("You'd better find yourself a magic weapon at least that powerful,");
                        Console.WriteLine("have a spell handy, or beat a hasty retreat!");
                    }
                    return true;
                }
            }
            // Helpless targets are hit with roll 10 and a needed roll of 0, so the vorpal,
            // sharpness and venom riders do not fire, while high-end damage comes from
            // roundsHelpless inside GetHitWithWeapon.
            if (roundsHelpless > 0)
            {
                Console.WriteLine("You automatically hit " + MasterGame.Instance.MonsterFullNameWithOrdinal(this, false)
                    + " for max damage!");
                if (!GetHitWithWeapon(w, 10, 0))
                    return false;
                return true;
            }
            // The d20 roll is passed on so GetHitWithWeapon can use it for roll-based riders.
            int rollNeededToHit = RollNeededByPlayerToHit(w);
            int roll = MasterGame.rnd.Next(1, 21);
            if (roll < rollNeededToHit)
            {
                Console.WriteLine("You missed " + MasterGame.Instance.MonsterFullNameWithOrdinal(this, false) + ".  Dog gone it.");
                // Missing a latched monster other than a lurker above can hit the player instead:
                // a d20 above 20 minus the player's AC, so for AC 5 a roll of 16 to 20.
                if (this.latchedOntoTarget)
                    if (this.Name != "lurker above")
                        if (MasterGame.DieRoll(DieType.d20) > (20 - MasterGame.Instance.AC(false, false)))
                        {
                            Console.WriteLine("...and you hit yourself instead!");
                            if (!MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d3), 1,
                                DamageType.Normal, false))
                                return false;
                        }
                return true;
            }
            Console.WriteLine("You hit " + MasterGame.Instance.MonsterFullNameWithOrdinal(this, false) + "!");
            if (!GetHitWithWeapon(w, roll, rollNeededToHit))
                return false;
            return true;
        }

        /// <summary>
        /// Vorpal result. Hydras and pyrohydras lose a head; the giant amphisbaena dies only once
        /// both heads are gone; trolls ignore it; the chromatic dragon strikes back when left with
        /// four heads; Demogorgon's case returns false after its message. Anything else has hit
        /// points set to 0, which TakeDamage's death check turns into a kill.
        /// </summary>
        bool GetDecapitated()
        {
            Console.WriteLine("Its head toppled off and rolled to the ground!");
            if (this.Name.EndsWith(" headed hydra"))
            {
                int numHeadsRemaining;
                // Reads the first two characters, which covers one- and two-digit counts such as
                // "7 " and "12". If parsing fails, name and stats stay unchanged but true is still
                // returned.
                if (int.TryParse(this.Name.Substring(0, 2), out numHeadsRemaining))
                {
                    numHeadsRemaining--;
                    name = numHeadsRemaining + " headed hydra";
                    Console.WriteLine("It is now a " + FullName + ".");
                    this.attacksPerRound = numHeadsRemaining;
                    if (this.attacksPerRound > 4)
                        this.attacksPerRound = 4;
                    DieType damDie = DieType.d6;
                    // Example: a 12-headed hydra is left with 11, so it attacks 4 times with d10
                    // damage each.
                    if (numHeadsRemaining >= 16)
                        damDie = DieType.d6x2;
                    else if (numHeadsRemaining >= 14)
                        damDie = DieType.d12; // they're usually modeled as damage 12
                    else if (numHeadsRemaining >= 11)
                        damDie = DieType.d10;
                    else if (numHeadsRemaining >= 7)
                        damDie = DieType.d8;
                    for (int i = 0; i < damageDieType.Length; i++)
                        damageDieType[i] = damDie;
                    HitPoints -= MasterGame.DieRoll(DieType.d8); // Decapitation damage to the body of a hydra.
                    // Floored at 0 instead of calling Vanquished; TakeDamage's later death check
                    // kills it at 0.
                    if (HitPoints < 0)
                        HitPoints = 0;
                }
                return true;
            }
            else if (this.Name.EndsWith(" headed pyrohydra"))
            {
                int numHeadsRemaining;
                if (int.TryParse(this.Name.Substring(0, 2), out numHeadsRemaining))
                {
                    numHeadsRemaining--;
                    name = numHeadsRemaining + " headed pyrohydra";
                    Console.WriteLine("It is now a " + FullName + ".");
                    this.attacksPerRound = numHeadsRemaining;
                    if (this.attacksPerRound > 4)
                        this.attacksPerRound = 4;
                    DieType damDie = DieType.d6;
                    if (numHeadsRemaining >= 16)
                        damDie = DieType.d6x2;
                    else if (numHeadsRemaining >= 14)
                        damDie = DieType.d12; // they're usually modeled as damage 12
                    else if (numHeadsRemaining >= 11)
                        damDie = DieType.d10;
                    else if (numHeadsRemaining >= 7)
                        damDie = DieType.d8;
                    for (int i = 0; i < damageDieType.Length; i++)
                        damageDieType[i] = damDie;
                    HitPoints -= MasterGame.DieRoll(DieType.d8); // Decapitation damage to the body of a hydra.
                    if (HitPoints < 0)
                        HitPoints = 0;
                }
                return true;
            }
            else if (this.Name == "giant amphisbaena")
            {
                this.attacksPerRound--;
                if (this.attacksPerRound > 0)
                {
                    Console.WriteLine("Its other head is still good to go, however.");
                    return true;
                }
            }
            else if (Name == "troll")
            {
                Console.WriteLine("Too bad its head and body can fight even while separated.");
                return true;
            }
            else if (this.Name == "chromatic dragon")
            {
                // attacksPerRound counts her heads, so the barrage happens only on the cut that
                // leaves four.
                attacksPerRound--;
                if (attacksPerRound == 4)
                {
                    Console.WriteLine();
                    Console.WriteLine("The chromatic dragon got so pissed at you for lopping off one of her heads");
                    Console.WriteLine("that her other four heads breathe fire, frost, acid, and lightning at you");
                    Console.WriteLine("all at the same time.  You are flambéed, flash-frozen, dissolved, and");
                    Console.WriteLine("blasted to pieces.  Then her tail whips around and stings your remains");
                    Console.WriteLine("with fatal poison.");
                    Console.WriteLine();
                    // Each breath is a fixed amount. A successful save halves it, or cancels it
                    // for a monk; improved evasion halves a failed save. Example: a non-monk who
                    // saves against the 88 heat damage takes 44. Any false from player damage
                    // returns at once.
                    int brScore = 88;
                    if (MasterGame.Instance.SaveVsBreathWeapon(this, true, true, 0, DamageType.Heat))
                    {
                        if (MasterGame.Instance.ActiveClassesInclude(CharClass.Monk))
                            brScore = 0;
                        else
                            brScore /= 2;
                    }
                    else if (MasterGame.Instance.HasImprovedEvasion)
                        brScore /= 2;
                    if (!MasterGame.Instance.PlayerTakeDamage(brScore, 1, DamageType.Heat, false))
                        return false;
                    brScore = 56;
                    if (MasterGame.Instance.SaveVsBreathWeapon(this, true, true, 0, DamageType.Cold))
                    {
                        if (MasterGame.Instance.ActiveClassesInclude(CharClass.Monk))
                            brScore = 0;
                        else
                            brScore /= 2;
                    }
                    else if (MasterGame.Instance.HasImprovedEvasion)
                        brScore /= 2;
                    if (!MasterGame.Instance.PlayerTakeDamage(brScore, 1, DamageType.Cold, false))
                        return false;
                    brScore = 64;
                    if (MasterGame.Instance.SaveVsBreathWeapon(this, true, true, 0, DamageType.Acid))
                    {
                        if (MasterGame.Instance.ActiveClassesInclude(CharClass.Monk))
                            brScore = 0;
                        else
                            brScore /= 2;
                    }
                    else if (MasterGame.Instance.HasImprovedEvasion)
                        brScore /= 2;
                    if (!MasterGame.Instance.PlayerTakeDamage(brScore, 1, DamageType.Acid, false))
                        return false;
                    brScore = 80;
                    if (MasterGame.Instance.SaveVsBreathWeapon(this, true, true, 0, DamageType.Electricity))
                    {
                        if (MasterGame.Instance.ActiveClassesInclude(CharClass.Monk))
                            brScore = 0;
                        else
                            brScore /= 2;
                    }
                    else if (MasterGame.Instance.HasImprovedEvasion)
                        brScore /= 2;
                    if (!MasterGame.Instance.PlayerTakeDamage(brScore, 1, DamageType.Electricity, false))
                        return false;
                    // The tail sting:
                    int theScore = 1;
                    // The tail sting uses the shared melee to-hit routine; a hit deals 1d6, and
                    // unless the player is immune, a failed poison save returns false.
                    bool shieldParrying;
                    int AClevel;
                    bool hit = MasterGame.Instance.MonsterMeleeHitsPlayer(this, ref theScore, false,
                        out shieldParrying, out AClevel);
                    if (shieldParrying)
                        MasterGame.Instance.isParrying = false;
                    if (hit)
                    {
                        if (!MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d6), 1, DamageType.Normal, false))
                            return false;
                        if (!MasterGame.Instance.ImmuneToNonGaseousPoison)
                        {
                            int saveBonus = MasterGame.Instance.PoisonSavingThrowBonus
                                + MasterGame.Instance.PeriaptOfProofAgainstPoisonBonus;
                            if (!MasterGame.Instance.SaveVsPoison(this, false, saveBonus))
                            {
                                return false;
                            }
                        }
                    }
                    Console.WriteLine("Incredibly, you survive the entire ordeal.");
                }
                else
                    Console.WriteLine("She now only has " + this.AttacksPerRound + " heads to bite you with.");
                return true;
            }
            else if (this.Name == "demogorgon")
            {
                Console.WriteLine();
                Console.WriteLine("This makes Demogorgon's OTHER head really, really mad at you.");
                Console.WriteLine("He uses his telekinesis ability to grab you, pull you into the air, and rip");
                Console.WriteLine("you apart.  (He doesn't CARE that telekinesis can't actually rip anything");
                Console.WriteLine("apart.  He does it anyway.  That's how pissed at you he is.)");
                Console.WriteLine();
                // Returns false unconditionally after the message, which TakeDamage passes upward.
                return false;
            }
            // Any creature not handled above loses all its hit points.
            HitPoints = 0;
            return true;
        }

        /// <summary>
        /// Builds the player's to-hit number against this monster; lower is better and callers
        /// subtract the target's adjusted AC. It starts from strength-adjusted THAC0, adds
        /// two-weapon penalties, subtracts magic pluses and blessings, and adds penalties for being
        /// flashed, invisibility and the ghast's state.
        /// </summary>
        public int GetPlayerTHAC0WhenAttacking(Weapon w, out int ACForSecond20)
        {
            int score = MasterGame.Instance.StrengthAdjustedTHAC0(w, out ACForSecond20);
            // Two-weapon fighting costs 4 with the off-hand weapon and 2 with the main weapon,
            // less the dexterity reaction adjustment and never below zero. An adjustment of 1
            // makes the off-hand penalty 3.
            if (MasterGame.Instance.wieldedInOffHand != null)
            {
                // penalty for using off-hand weapon, or main-hand weapon while off-handing another:
                int penalty = (MasterGame.Instance.wieldedInOffHand == w) ? 4 : 2;
                penalty -= MasterGame.Instance.ReactionAdjustmentForDexterity;
                if (penalty > 0)
                    score += penalty;
            }
            // Weapon pluses are ignored in an anti-magic field, but the elven sword bonus still
            // applies.
            if (w != null)
            {
                if (!MasterGame.Instance.antiMagicFieldActive)
                {
                    if (w == MasterGame.Instance.wielded)
                        score -= (w.PlusVs(this) - MasterGame.Instance.defenderACBonus);
                    else
                        score -= w.PlusVs(this);
                    if ((w.UnusualPower == Weapon.SpecialPower.Thunderbolts) &&
                        (MasterGame.Instance.IsWearingGauntletsOfOgrePower)
                        && MasterGame.Instance.IsWearingAGirdleOfGiantStrength)
                        score -=3;
                }
                // Elves get 1 better with short or long swords.
                if (w.ShortOrLongSword && (MasterGame.Instance.race == CharRace.Elf))
                    score--;
            }
            // Prayer, bless and aid each improve the number by 1 per active effect, and a flame
            // blade is 4 better against treants.
            if (!MasterGame.Instance.antiMagicFieldActive)
            {
                foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                    if (le.name == "prayer")
                        score--;
                    else if ((le.name == "bless") || (le.name == "aid"))
                        score--;
                if (w != null && w.UnusualPower == Weapon.SpecialPower.FlameBlade && Name.EndsWith("treant"))
                    score -= 4;
            }
            // Being flashed makes hitting 4 harder.
            if (MasterGame.Instance.roundsFlashed > 0)
                score += 4;
            if (MasterGame.Instance.roundsInspiredByBardicPoetry > 0)
                score--;
            if (MasterGame.Instance.race == CharRace.Dwarf)
            {
                if (this.Name == "goblin" || this.Name == "hobgoblin" || this.Name == "orc")
                    score--;
            }
            // A ghast whose stateVariable is 2 is 2 harder to hit.
            if (Name == "ghast" && stateVariable == 2)
                score += 2;
            // An unseen stalker costs 2 and any other unseen invisible creature 4.
            if (invisible && !MasterGame.Instance.CanSeeInvisible)
            {
                if (Name == "stalker")
                    score += 2;
                else
                    score += 4;
            }
            // Slowed or incapacitated monsters are 4 easier to hit.
            if ((roundsSlowed > 0) || (roundsUnableToAct > 0))
                score -= 4;
            return score;
        }

        /// <summary>
        /// Returns the player's to-hit number minus an adjusted AC. The adjustment flattens a band
        /// around ACForSecond20: with that level at 0, ACs from -4 to 0 all count as 1, AC -5
        /// counts as 0 and AC -6 as -1, so five consecutive ACs need the same roll.
        /// </summary>
        public int RollNeededByPlayerToHit(Weapon w = null)
        {
            int ACOf20level;
            int score = GetPlayerTHAC0WhenAttacking(w, out ACOf20level);
            int effectiveAC = CurrentAC;
            // ACs at least 5 below the band shift up by 5; ACs inside the band are raised to one
            // above its top.
            if (effectiveAC <= (ACOf20level - 5))
                effectiveAC += 5;
            else if (effectiveAC <= ACOf20level)
                effectiveAC += ACOf20level - effectiveAC + 1;
            return score - effectiveAC;
        }

        /// <summary>
        /// Missile counterpart: dexterity-adjusted THAC0 less the caller's bonus, the same AC band
        /// shift, and a d20 returned through roll. Flash and invisibility do not stack here, since
        /// being flashed takes precedence.
        /// </summary>
        public bool HitWhenPlayerCharacterAttacksWithMissileWeapon(int bonus, out int roll, CharClass overrideClass=CharClass.None,
            int overrideLevel=0)
        {
            int ACOf20level;
            int score = MasterGame.Instance.DexterityAdjustedMissileTHAC0(out ACOf20level, overrideClass, overrideLevel);
            score -= bonus;
            int effectiveAC = CurrentAC;
            // A creature unable to act is 4 easier to hit; unlike melee, being slowed gives no
            // bonus here.
            if (roundsUnableToAct > 0)
                score -= 4;
            foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                if (le.name == "prayer")
                    score--;
                else if ((le.name == "bless") || (le.name == "aid"))
                    score--;
            // Prayer, bless and aid above count once per active effect, as in melee.
            if (MasterGame.Instance.roundsFlashed > 0)
                score += 4;
            else if (invisible && !MasterGame.Instance.CanSeeInvisible )
            {
                if (Name == "stalker")
                    score += 2;
                else
                    score += 4;
            }
            if (MasterGame.Instance.roundsInspiredByBardicPoetry > 0)
                score--;
            if (MasterGame.Instance.race == CharRace.Dwarf)
            {
                if ((this.Name == "goblin") || (this.Name == "hobgoblin") || (this.Name == "orc"))
                    score--;
            }
            if (Name == "ghast" && stateVariable == 2)
                score += 2;
            int adjustedAC = effectiveAC;
            if (adjustedAC <= (ACOf20level - 5))
                adjustedAC += 5;
            else if (adjustedAC <= ACOf20level)
                adjustedAC += ACOf20level - adjustedAC + 1;
            roll = MasterGame.DieRoll(DieType.d20);
            return roll >= (score - adjustedAC);
        }

        /// <summary>
        /// Slowed creatures alternate halves by round parity: with 5 attacks, odd rounds use
        /// ordinals 1 to 2 and even rounds 3 to 5. A slowed creature with 1 attack makes none on
        /// odd rounds.
        /// </summary>
        public void CalculateAttacksThisRound(int round, out int startingAttackOrdinal,
            out int endingAttackOrdinal)
        {
            if (roundsSlowed <= 0)
            {
                startingAttackOrdinal = 1;
                endingAttackOrdinal = AttacksPerRound;
                return;
            }
            // slowed: half the attacks, alternating halves by round
            if ((round % 2) == 0)
            {
                // Integer division puts the odd extra attack into the even-round half.
                startingAttackOrdinal = (AttacksPerRound / 2) + 1;
                endingAttackOrdinal = AttacksPerRound;
                return;
            }
            startingAttackOrdinal = 1;
            endingAttackOrdinal = AttacksPerRound / 2;
        }

        /// <summary>
        /// One attack, by ordinal, against aggroTarget, or against the player when that is null.
        /// parryUsed reports whether the player's parry was used. Returns false only when player
        /// damage or the special attack hook returns false; results of TakeDamage on monster
        /// targets are not checked.
        /// </summary>
        public bool AttackAggroTargetOnce(int round, int attackOrdinal, ref int attacksMadeVsShieldThisRound,
            bool playerCharacterIsRunningAway, out bool parryUsed)
        {
            if (aggroTarget != null)
            {
                parryUsed = false;
                // Attacking a monster ...
                Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(this, true) + " attacks "
                    + MasterGame.Instance.MonsterFullNameWithOrdinal(aggroTarget, false) + " and ");
                // A helpless monster target takes maximum damage twice, each hit followed by the
                // special hook while the target remains. Nothing happens when the high-end roll is
                // 0.
                if (aggroTarget.roundsHelpless > 0)
                    // ... that's helpless.
                {
                    Console.WriteLine("automatically hits for max damage.  Twice.");
                    DieType damDie = this.GetDamageDieType(attackOrdinal);
                    int dam = MasterGame.DieRollHighEnd(damDie);
                    if (dam > 0)
                    {
                        DamageType dt = this.GetDamageType(attackOrdinal);
                        int dice = MasterGame.DieRollNumberOfDice(damDie);
                        aggroTarget.TakeDamage(dam, dt, dice, null, 10, null, this);
                        if (SpecialAttackVsMonsterDelegate != null)
                            if (MasterGame.Instance.monsters.Contains(aggroTarget))
                                SpecialAttackVsMonsterDelegate(this, aggroTarget, attackOrdinal, 10);
                        if (MasterGame.Instance.monsters.Contains(aggroTarget))
                        {
                            aggroTarget.TakeDamage(dam, dt, dice, null, 10, null, this);
                            if (SpecialAttackVsMonsterDelegate != null)
                                if (MasterGame.Instance.monsters.Contains(aggroTarget))
                                    SpecialAttackVsMonsterDelegate(this, aggroTarget, attackOrdinal, 10);
                        }
                    }
                }
                else // target is not helpless
                {
                    int effectiveAC = aggroTarget.CurrentAC;
                    // The band level comes from THAC0 itself, ACOf20level = THAC0 - 21, so THAC0
                    // 15 puts the band top at -6.
                    int score = THAC0;
                    int ACOf20level = score - 21;
                    score -= CurrentToHitAdjustment;
                    // A target unable to act is 4 easier to hit.
                    if (aggroTarget.roundsUnableToAct > 0)
                        score -= 4;
                    // Dwarves are 4 harder to hit for trolls, ogres, ogre magi, titans and giants.
                    if (aggroTarget.Name == "dwarf")
                    {
                        string mName = this.Name;
                        if ((mName == "troll") || (mName == "ogre") || (mName == "ogre mage")
                            || mName.EndsWith(" titan") || mName.EndsWith(" giant"))
                            score += 4;
                    }
                    // Dwarf attackers are 1 better against goblins, hobgoblins and orcs.
                    if (Name == "dwarf")
                    {
                        if ((aggroTarget.Name == "goblin") || (aggroTarget.Name == "hobgoblin")
                            || (aggroTarget.Name == "orc"))
                            score--;
                    }
                    if ((playerCharacterFriendlyRoundsRemaining > 0) && MasterGame.Instance.roundsInspiredByBardicPoetry > 0)
                        score--;
                    if ((playerCharacterFriendlyRoundsRemaining > 0) && (Name != "ghoul")
                        && (Name != "ghast") && (aggroTarget.Name == "ghast") && (aggroTarget.stateVariable == 2))
                        score += 2;
                    // Invisible targets are harder to hit unless this monster can cast detect
                    // invisible; a stalker costs 2, others 4.
                    if (aggroTarget.invisible && !CanCastDetectInvisible)
                        if (aggroTarget.Name == "stalker")
                            score += 2;
                        else
                            score += 4;
                    // Only the first prayer counts, because of the break. Friendly attackers gain
                    // 1 to hit; for hostile attackers the target's AC drops by 1, which makes it
                    // harder to hit.
                    if (!MasterGame.Instance.antiMagicFieldActive)
                        foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                            if (le.name == "prayer")
                            {
                                if (playerCharacterFriendlyRoundsRemaining > 0)
                                    score--;
                                else
                                    effectiveAC--;
                                break;
                            }
                    // Same band adjustment as RollNeededByPlayerToHit, applied to the target's AC.
                    int ACof20 = effectiveAC;
                    if (ACof20 <= (ACOf20level - 5))
                        ACof20 += 5;
                    else if (ACof20 <= ACOf20level)
                        ACof20 += ACOf20level - ACof20 + 1;
                    int roll = MasterGame.DieRoll(DieType.d20);
                    if (roll >= (score - ACof20))
                    {
                        Console.WriteLine("hits!");
                        int dam = GetDamage(attackOrdinal, aggroTarget);
                        if (dam > 0)
                            aggroTarget.TakeDamage(dam, GetDamageType(attackOrdinal),
                                MasterGame.DieRollNumberOfDice(GetDamageDieType(attackOrdinal)), null, roll, null, this);
                        if (SpecialAttackVsMonsterDelegate != null)
                            if (MasterGame.Instance.monsters.Contains(aggroTarget))
                                SpecialAttackVsMonsterDelegate(this, aggroTarget, attackOrdinal, roll);
                    }
                    else Console.WriteLine("misses.");
                }
                // Checked after every attack, so the next ordinal goes at a new target once this
                // one has been removed.
                if (!MasterGame.Instance.monsters.Contains(aggroTarget))
                    MasterGame.Instance.AssignNewAggroTarget(this);
            } // attacking a monster
            else // attacking the player
            {
                Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(this, true) + " attacks and ");
                // Tumbling evades the attack outright on a d100 at or below the chance.
                if (MasterGame.rnd.Next(1, 101) <= MasterGame.Instance.tumblingEvadeChance)
                {
                    Console.WriteLine("is totally evaded by your tumbling.");
                    parryUsed = false;
                }
                else
                {
                    int effectiveAClevel;
                    // The shared routine decides the hit, counts attacks against the shield
                    // through the ref argument, and reports parry use and the effective AC level.
                    if (MasterGame.Instance.MonsterMeleeHitsPlayer(this, ref attacksMadeVsShieldThisRound,
                        playerCharacterIsRunningAway, out parryUsed, out effectiveAClevel))
                    {
                        Console.WriteLine("hits!");
                        int dam = GetDamage(attackOrdinal, null);
                        DamageType dType = GetDamageType(attackOrdinal);
                        int damDice = MasterGame.DieRollNumberOfDice(GetDamageDieType(attackOrdinal));
                        if (dam > 0)
                            if (!MasterGame.Instance.PlayerTakeDamage(dam, damDice, dType, false))
                                return false;
                        // The special attack hook runs after the damage, even when the damage was
                        // 0.
                        if (this.SpecialAttackDelegate != null)
                            if (!this.SpecialAttackDelegate(this, attackOrdinal, effectiveAClevel))
                                return false;
                        // reflect damage of fire shield:
                        if (!MasterGame.Instance.antiMagicFieldActive)
                        {
                            // The first fire shield or cold fire shield found reflects double the
                            // rolled damage with the same damage type; its result is not checked.
                            foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
                                if (le.name == "fire shield" || le.name == "cold fire shield")
                                {
                                    Console.WriteLine("Your fire shield reflects back twice the damage to it!");
                                    this.TakeDamage(dam * 2, dType, damDice, null, effectiveAClevel, null, null);
                                    break;
                                }
                        }
                    }
                    else Console.WriteLine("misses.");
                }
            }
            return true;
        }

        /// <summary>
        /// Runs this round's attack ordinals in order. It stops early if the monster leaves the
        /// list, for example when killed by a fire shield, and returns false at once when an attack
        /// does. A parry used on any attack clears the player's isParrying flag once, at the end.
        /// </summary>
        public bool PerformAttackRoutine(int round, ref int attacksMadeVsShieldThisRound, bool playerCharacterIsRunningAway)
        {
            int startingAttackOrdinal, endingAttackOrdinal;
            CalculateAttacksThisRound(round, out startingAttackOrdinal, out endingAttackOrdinal);
            bool parryUsed = false;
            for (int attackOrdinal = startingAttackOrdinal; attackOrdinal <= endingAttackOrdinal; attackOrdinal++)
            {
                bool parry;
                if (!AttackAggroTargetOnce(round, attackOrdinal, ref attacksMadeVsShieldThisRound,
                    playerCharacterIsRunningAway, out parry))
                        return false;
                // The flag collects parry use across all attacks so it is cleared only once after
                // the loop.
                if (parry)
                    parryUsed = true;
                if (!MasterGame.Instance.monsters.Contains(this))
                    break;
            }
            // Clearing here, not inside the loop, lets one parry apply to every attack this round.
            if (parryUsed)
                MasterGame.Instance.isParrying = false;
            return true;
        }
    }
}
