/*
 * Builds the table of monster definitions that the game draws on, as one fixed array of
 * MonsterCatalogEntry values stored on the MasterGame instance. Each entry is created with
 * positional constructor arguments: a display name, hit dice, numeric stats, an attack count with
 * one DieType per attack, damage type, alignment, size, category, initiative and undead-turning
 * kinds, optional handler delegates, two flags and a treasure type. Handlers are bound to this
 * instance's methods, so the table belongs to the MasterGame object that built it. Code that reads
 * monsterCatalog depends on PopulateMonsterCatalog having run first.
 */
namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		/// <summary>
		/// Replaces monsterCatalog with a new array each time it runs, so a second call drops the
		/// earlier array and any changes made to its entries. Handler arguments such as
		/// this.Xeroc_PreAttacksSpecialAction are method groups on this instance, so every delegate
		/// stored in an entry calls back into the MasterGame that built the table. The Skeleton
		/// entry wraps its handler in new Monster.SpecialTakeDamage explicitly, which shows that
		/// the last delegate slot has that type. Some handlers are shared by several rows, for
		/// example Lycanthrope_SpecialAttack, Spider_SpecialAttack and
		/// Pyrohydra_PreAttacksSpecialAction.
		/// </summary>
		private void PopulateMonsterCatalog()
		{
			// An entry's position in this array is its index, so inserting or removing a row moves
			// every later monster to a new index. In every row the count just before the DieType
			// array equals that array's length, for example badger 3 with three dice, carrion
			// crawler 8 with new DieType[8], and brown mold 0 with an empty array. Rows built with
			// new DieType[n] hold the enum's zero value in each slot. In the hydra rows the third
			// argument is 8 per head, so 5 heads gives 40 and 20 heads gives 160. Dragon age steps
			// change only that value, for example 7 versus 14 for the black dragons.
			this.monsterCatalog = new MonsterCatalogEntry[]
			{
				// wandering monster
				new MonsterCatalogEntry("wandering monster", HitDieType.d8_1, 0, 6, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.K),
				// wandering monster mark II
				new MonsterCatalogEntry("wandering monster mark II", HitDieType.d8x2, 0, 5, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.K),
				// wandering monster mark III
				new MonsterCatalogEntry("wandering monster mark III", HitDieType.d8x3, 0, 4, 1, new DieType[]
				{
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 35, 3, TreasureType.L),
				// wandering monster mark IV
				new MonsterCatalogEntry("wandering monster mark IV", HitDieType.d8x4, 0, 3, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 60, 4, TreasureType.L),
				// wandering monster mark V
				new MonsterCatalogEntry("wandering monster mark V", HitDieType.d8x5, 0, 2, 1, new DieType[]
				{
					DieType.d8x2
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 90, 5, TreasureType.M),
				// wandering monster mark VI
				new MonsterCatalogEntry("wandering monster mark VI", HitDieType.d8x6, 0, 1, 1, new DieType[]
				{
					DieType.d6x3
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 150, 6, TreasureType.M),
				// wandering monster mark VII
				new MonsterCatalogEntry("wandering monster mark VII", HitDieType.d8x7, 0, 0, 1, new DieType[]
				{
					DieType.d4x5
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 350, 8, TreasureType.Mx3),
				// wandering monster mark VIII
				new MonsterCatalogEntry("wandering monster mark VIII", HitDieType.d8x8, 0, -1, 1, new DieType[]
				{
					DieType.d6x4
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, null, false, false, 725, 10, TreasureType.Mx3),
				// wandering monster mark IX
				new MonsterCatalogEntry("wandering monster mark IX", HitDieType.d8x9, 0, -2, 1, new DieType[]
				{
					DieType.d8x4
				}, DamageType.Normal, Alignment.Neutral, 8, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, null, false, false, 1600, 12, TreasureType.N),
				// wandering monster mark X
				new MonsterCatalogEntry("wandering monster mark X", HitDieType.d8x10, 0, -3, 1, new DieType[]
				{
					DieType.d10x4
				}, DamageType.Normal, Alignment.Neutral, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 30, null, null, null, null, null, false, false, 3000, 14, TreasureType.N),
				// kobold
				new MonsterCatalogEntry("kobold", HitDieType.d4, 0, 7, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.LawfulEvil, 8, MonsterSize.Small, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 5, 1, TreasureType.J),
				// orc
				new MonsterCatalogEntry("orc", HitDieType.d8, 0, 6, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulEvil, 8, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 10, 1, TreasureType.L),
				// goblin
				new MonsterCatalogEntry("goblin", HitDieType.d8_minus_1, 0, 6, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulEvil, 8, MonsterSize.Small, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 10, 1, TreasureType.K),
				// hobgoblin
				new MonsterCatalogEntry("hobgoblin", HitDieType.d8_1, 0, 5, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulEvil, 9, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.M),
				// skeleton
				new MonsterCatalogEntry("skeleton", HitDieType.d8, 0, 7, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Skeleton, 0, 0, null, null, null, null, new Monster.SpecialTakeDamage(this.Skeleton_TakeDamageDelegate), false, false, 14, 1, TreasureType.Nothing),
				// zombie
				new MonsterCatalogEntry("zombie", HitDieType.d8x2, 0, 8, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Zombie, UndeadTurningType.Zombie, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// xeroc
				new MonsterCatalogEntry("xeroc", HitDieType.d8x2, 0, 7, 1, new DieType[]
				{
					DieType.d4x3
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.Mimic, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.Xeroc_PreAttacksSpecialAction, null, null, false, false, 38, 2, TreasureType.K),
				// pair of pants
				new MonsterCatalogEntry("pair of pants", HitDieType.d8, 0, 7, 1, new DieType[1], DamageType.Normal, Alignment.Neutral, 11, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.PairOfPants_SpecialAttack, this.PairOfPants_SpecialAttackVsMonster, this.PairOfPants_PreAttacksSpecialAction, this.PairOfPants_PreAttacksSpecialActionVsMonster, null, false, false, 14, 1, TreasureType.N),
				// giant rat
				new MonsterCatalogEntry("giant rat", HitDieType.d4, 0, 7, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.NeutralEvil, 3, MonsterSize.Small, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantRat_SpecialAttack, null, null, null, null, false, false, 7, 1, TreasureType.Nothing),
				// giant centipede
				new MonsterCatalogEntry("giant centipede", HitDieType.d2, 0, 9, 1, new DieType[1], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantCentipede_SpecialAttack, this.GiantCentipede_SpecialAttackVsMonster, null, null, null, false, false, 30, 1, TreasureType.Nothing),
				// werebeaver
				new MonsterCatalogEntry("werebeaver", HitDieType.d8x2, 0, 6, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 11, MonsterSize.Medium, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, this.Lycanthrope_SpecialAttack, null, null, null, null, false, false, 73, 2, TreasureType.J),
				// giant ant
				new MonsterCatalogEntry("giant ant", HitDieType.d8x2, 0, 3, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// badger
				new MonsterCatalogEntry("badger", HitDieType.d8_2, 0, 4, 3, new DieType[]
				{
					DieType.d2,
					DieType.d2,
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Small, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// fire beetle
				new MonsterCatalogEntry("fire beetle", HitDieType.d8_2, 0, 4, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// manes
				new MonsterCatalogEntry("manes", HitDieType.d8, 0, 7, 3, new DieType[]
				{
					DieType.d2,
					DieType.d2,
					DieType.d4
				}, DamageType.Normal, Alignment.ChaoticEvil, 3, MonsterSize.Small, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.Special, 1, 0, null, null, null, null, null, false, false, 18, 1, TreasureType.Nothing),
				// dwarf
				new MonsterCatalogEntry("dwarf", HitDieType.d8, 0, 4, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulGood, 11, MonsterSize.Small, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 10, 1, TreasureType.Mx5),
				// elf
				new MonsterCatalogEntry("elf", HitDieType.d8_1, 0, 5, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Normal, Alignment.ChaoticGood, 14, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.N),
				// gnome
				new MonsterCatalogEntry("gnome", HitDieType.d8, 0, 5, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.NeutralGood, 11, MonsterSize.Small, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 10, 1, TreasureType.Mx3),
				// halfling
				new MonsterCatalogEntry("halfling", HitDieType.d6, 0, 7, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulGood, 11, MonsterSize.Small, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 5, 1, TreasureType.K),
				// bandit
				new MonsterCatalogEntry("bandit", HitDieType.d6, 0, 7, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 10, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 5, 1, TreasureType.M),
				// berserker
				new MonsterCatalogEntry("berserker", HitDieType.d6_1, 0, 7, 2, new DieType[]
				{
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 10, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 10, 1, TreasureType.K),
				// brigand
				new MonsterCatalogEntry("brigand", HitDieType.d6, 0, 7, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.ChaoticEvil, 10, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 5, 1, TreasureType.M),
				// piercer
				new MonsterCatalogEntry("piercer", HitDieType.d8x2, 0, 3, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Surprise95Percent, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// shrieker
				new MonsterCatalogEntry("shrieker", HitDieType.d8x3, 0, 7, 1, new DieType[1], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.Plant, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Shrieker_PreAttacksSpecialAction, null, null, false, false, 5, 1, TreasureType.Nothing),
				// giant badger
				new MonsterCatalogEntry("giant badger", HitDieType.d8x3, 0, 4, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Medium, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 35, 3, TreasureType.Nothing),
				// gnoll
				new MonsterCatalogEntry("gnoll", HitDieType.d8x2, 0, 5, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 7, MonsterSize.Large, MonsterCategory.Person, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 28, 2, TreasureType.L_and_M),
				// lemure
				new MonsterCatalogEntry("lemure", HitDieType.d8x3, 0, 7, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.LawfulEvil, 3, MonsterSize.Medium, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 0, null, null, this.Lemure_PreAttacksSpecialAction, null, null, false, false, 65, 3, TreasureType.Nothing),
				// stirge
				new MonsterCatalogEntry("stirge", HitDieType.d8_1, 0, 8, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Stirge_SpecialAttack, this.Stirge_SpecialAttackVsMonster, this.Stirge_PreAttacksSpecialAction, this.Stirge_PreAttacksSpecialActionVsMonster, null, false, false, 36, 2, TreasureType.Nothing),
				// giant toad
				new MonsterCatalogEntry("giant toad", HitDieType.d8x2_4, 0, 6, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 50, 3, TreasureType.Nothing),
				// troglodyte
				new MonsterCatalogEntry("troglodyte", HitDieType.d8x2, 0, 5, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d4_1
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Medium, MonsterCategory.Person, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 36, 2, TreasureType.Nothing),
				// boring beetle
				new MonsterCatalogEntry("boring beetle", HitDieType.d8x5, 0, 3, 1, new DieType[]
				{
					DieType.d4x5
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 90, 5, TreasureType.Nothing),
				// bugbear
				new MonsterCatalogEntry("bugbear", HitDieType.d8x3_1, 0, 5, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 7, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through3, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 135, 4, TreasureType.M),
				// very young black dragon (weakened version, 5 HP/HD)
				new MonsterCatalogEntry("very young black dragon", HitDieType.d8x7, 7, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very young brass dragon (weakened version, 5 HP/HD)
				new MonsterCatalogEntry("very young brass dragon", HitDieType.d8x7, 7, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very young white dragon (weakened version, 5 HP/HD)
				new MonsterCatalogEntry("very young white dragon", HitDieType.d8x6, 7, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// violet fungi
				new MonsterCatalogEntry("violet fungi", HitDieType.d8x3, 0, 7, 2, new DieType[2], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.Plant, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.VioletFungi_SpecialAttack, null, null, null, null, false, false, 135, 4, TreasureType.Nothing),
				// gelatinous cube
				new MonsterCatalogEntry("gelatinous cube", HitDieType.d8x4, 0, 8, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Acid, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through3, UndeadTurningType.None, 0, 0, this.GelatinousCube_SpecialAttack, this.GelatinousCube_SpecialAttackVsMonster, null, null, null, false, false, 150, 4, TreasureType.N),
				// ghoul
				new MonsterCatalogEntry("ghoul", HitDieType.d8x2, 0, 6, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d6
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Ghoul, 0, 0, this.Ghoul_SpecialAttack, this.Ghoul_SpecialAttackVsMonster, null, null, null, false, false, 65, 2, TreasureType.Nothing),
				// giant lizard
				new MonsterCatalogEntry("giant lizard", HitDieType.d8x3_1, 0, 5, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantLizard_SpecialAttack, null, null, null, null, false, false, 125, 4, TreasureType.Nothing),
				// wererat
				new MonsterCatalogEntry("wererat", HitDieType.d8x3_1, 0, 6, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 1, 0, this.Lycanthrope_SpecialAttack, null, null, null, null, false, false, 150, 4, TreasureType.Nothing),
				// ochre jelly
				new MonsterCatalogEntry("ochre jelly", HitDieType.d8x6, 0, 8, 1, new DieType[]
				{
					DieType.d4x3
				}, DamageType.Acid, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 150, 6, TreasureType.Nothing),
				// ogre
				new MonsterCatalogEntry("ogre", HitDieType.d8x4_1, 0, 5, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 90, 5, TreasureType.Mx10),
				// huge spider
				new MonsterCatalogEntry("huge spider", HitDieType.d8x2_2, 0, 6, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.SurpriseOn1Through5, UndeadTurningType.None, 0, 0, this.Spider_SpecialAttack, this.Spider_SpecialAttackVsMonster, null, null, null, false, false, 145, 3, TreasureType.Nothing),
				// large spider
				new MonsterCatalogEntry("large spider", HitDieType.d8_1, 0, 8, 1, new DieType[]
				{
					DieType.d1
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Spider_SpecialAttack, this.Spider_SpecialAttackVsMonster, null, null, null, false, false, 65, 2, TreasureType.Nothing),
				// giant tick
				new MonsterCatalogEntry("giant tick", HitDieType.d8x3, 0, 3, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantTick_SpecialAttack, this.GiantTick_SpecialAttackVsMonster, this.GiantTick_PreAttacksSpecialAction, this.GiantTick_PreAttacksSpecialActionVsMonster, null, false, false, 105, 2, TreasureType.Nothing),
				// giant weasel
				new MonsterCatalogEntry("giant weasel", HitDieType.d8x3_3, 0, 6, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantWeasel_SpecialAttack, this.GiantWeasel_SpecialAttackVsMonster, this.GiantWeasel_PreAttacksSpecialAction, this.GiantWeasel_PreAttacksSpecialActionVsMonster, null, false, false, 125, 4, TreasureType.WeaselPelt),
				// carnivorous ape
				new MonsterCatalogEntry("carnivorous ape", HitDieType.d8x5, 0, 6, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 7, MonsterSize.Large, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.CarnivorousApe_SpecialAttack, this.CarnivorousApe_SpecialAttackVsMonster, this.CarnivorousApe_PreAttacksSpecialAction, this.CarnivorousApe_PreAttacksSpecialActionVsMonster, null, false, false, 170, 5, TreasureType.Nothing),
				// blink dog
				new MonsterCatalogEntry("blink dog", HitDieType.d8x4, 0, 5, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulGood, 9, MonsterSize.Medium, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 170, 5, TreasureType.Nothing),
				// young black dragon
				new MonsterCatalogEntry("young black dragon", HitDieType.d8x7, 14, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young blue dragon
				new MonsterCatalogEntry("young blue dragon", HitDieType.d8x7, 14, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young brass dragon
				new MonsterCatalogEntry("young brass dragon", HitDieType.d8x7, 14, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young bronze dragon
				new MonsterCatalogEntry("young bronze dragon", HitDieType.d8x9, 18, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young copper dragon
				new MonsterCatalogEntry("young copper dragon", HitDieType.d8x8, 16, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young gold dragon
				new MonsterCatalogEntry("young gold dragon", HitDieType.d8x11, 22, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young green dragon
				new MonsterCatalogEntry("young green dragon", HitDieType.d8x8, 16, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young red dragon
				new MonsterCatalogEntry("young red dragon", HitDieType.d8x10, 20, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young silver dragon
				new MonsterCatalogEntry("young silver dragon", HitDieType.d8x10, 20, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young white dragon
				new MonsterCatalogEntry("young white dragon", HitDieType.d8x6, 12, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// gargoyle
				new MonsterCatalogEntry("gargoyle", HitDieType.d8x4_4, 0, 5, 4, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d6,
					DieType.d4
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, null, false, false, 165, 5, TreasureType.Mx10),
				// ghast
				new MonsterCatalogEntry("ghast", HitDieType.d8x4, 0, 4, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Ghast, 0, 0, this.Ghast_SpecialAttack, this.Ghast_SpecialAttackVsMonster, this.Ghast_PreAttacksSpecialAction, null, null, false, false, 190, 4, TreasureType.Nothing),
				// gray ooze
				new MonsterCatalogEntry("gray ooze", HitDieType.d8x3_3, 0, 8, 1, new DieType[]
				{
					DieType.d8x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, this.GrayOoze_TakeDamageDelegate, false, false, 200, 5, TreasureType.Nothing),
				// hell hound
				new MonsterCatalogEntry("hell hound", HitDieType.d8x5, 0, 4, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Normal, Alignment.LawfulEvil, 6, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 0, 0, null, null, this.HellHound_PreAttacksSpecialAction, null, null, false, false, 250, 8, TreasureType.DogTreat),
				// 5 headed hydra
				new MonsterCatalogEntry("5 headed hydra", HitDieType.d8x5, 40, 5, 4, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6,
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 165, 5, TreasureType.Nothing),
				// 5 headed pyrohydra
				new MonsterCatalogEntry("5 headed pyrohydra", HitDieType.d8x5, 40, 5, 4, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6,
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 665, 5, TreasureType.Nothing),
				// werewolf
				new MonsterCatalogEntry("werewolf", HitDieType.d8x4_3, 0, 5, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through3, UndeadTurningType.None, 1, 0, this.Lycanthrope_SpecialAttack, null, null, null, null, false, false, 205, 5, TreasureType.Nothing),
				// yellow mold
				new MonsterCatalogEntry("yellow mold", HitDieType.d1, 0, 9, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, this.YellowMold_TakeDamageDelegate, false, false, 0, 0, TreasureType.L),
				// owlbear
				new MonsterCatalogEntry("owlbear", HitDieType.d8x5_2, 0, 5, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Owlbear_SpecialAttack, this.Owlbear_SpecialAttackVsMonster, this.Owlbear_PreAttacksSpecialAction, this.Owlbear_PreAttacksSpecialActionVsMonster, null, false, false, 225, 8, TreasureType.K),
				// rust monster
				new MonsterCatalogEntry("rust monster", HitDieType.d8x5, 0, 2, 2, new DieType[2], DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.RustMonster_SpecialAttack, null, null, null, this.RustMonster_TakeDamageDelegate, false, false, 185, 4, TreasureType.Nothing),
				// shadow
				new MonsterCatalogEntry("shadow", HitDieType.d8x3_3, 0, 7, 1, new DieType[]
				{
					DieType.d4_1
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Shadow, 1, 0, this.Shadow_SpecialAttack, null, null, null, this.Shadow_TakeDamageDelegate, false, false, 255, 4, TreasureType.Nothing),
				// snake
				new MonsterCatalogEntry("snake", HitDieType.d8x2, 0, 6, 1, new DieType[]
				{
					DieType.d4_1
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// poisonous snake
				new MonsterCatalogEntry("poisonous snake", HitDieType.d8x2, 0, 6, 1, new DieType[]
				{
					DieType.d1
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.PoisonousSnake_SpecialAttack, this.PoisonousSnake_SpecialAttackVsMonster, null, null, null, false, false, 20, 2, TreasureType.Nothing),
				// giant constrictor snake
				new MonsterCatalogEntry("giant constrictor snake", HitDieType.d8x6_1, 0, 5, 2, new DieType[]
				{
					DieType.d4,
					DieType.None
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantConstrictorSnake_SpecialAttack, this.GiantConstrictorSnake_SpecialAttackVsMonster, this.GiantConstrictorSnake_PreAttacksSpecialAction, this.GiantConstrictorSnake_PreAttacksSpecialActionVsMonster, null, false, false, 225, 8, TreasureType.Nothing),
				// su-monster
				new MonsterCatalogEntry("su-monster", HitDieType.d8x5_5, 0, 6, 5, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4,
					DieType.d4,
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticNeutral, 9, MonsterSize.Medium, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 225, 6, TreasureType.Nothing),
				// ice toad
				new MonsterCatalogEntry("ice toad", HitDieType.d8x5, 0, 4, 1, new DieType[]
				{
					DieType.d4x3
				}, DamageType.Normal, Alignment.Neutral, 9, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.IceToad_PreAttacksSpecialAction, null, null, false, false, 205, 5, TreasureType.Nothing),
				// poisonous toad (from Special Bestiary, and weakened to 1 ability per round as per wandering monster table)
				new MonsterCatalogEntry("poisonous toad", HitDieType.d8x2, 0, 7, 1, new DieType[]
				{
					DieType.d4_1
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.PoisonousToad_SpecialAttack, this.PoisonousToad_SpecialAttackVsMonster, null, null, null, false, false, 155, 2, TreasureType.Nothing),
				// cockatrice
				new MonsterCatalogEntry("cockatrice", HitDieType.d8x5, 0, 6, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Cockatrice_SpecialAttack, null, null, null, null, false, false, 315, 5, TreasureType.Nothing),
				// displacer beast
				new MonsterCatalogEntry("displacer beast", HitDieType.d8x6, 0, 2, 2, new DieType[]
				{
					DieType.d4x2,
					DieType.d4x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 475, 8, TreasureType.Nothing),
				// doppleganger
				new MonsterCatalogEntry("doppleganger", HitDieType.d8x4, 0, 5, 1, new DieType[]
				{
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 330, 4, TreasureType.Nothing),
				// young adult black dragon
				new MonsterCatalogEntry("young adult black dragon", HitDieType.d8x7, 28, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult blue dragon
				new MonsterCatalogEntry("sub-adult blue dragon", HitDieType.d8x7, 21, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult brass dragon
				new MonsterCatalogEntry("young adult brass dragon", HitDieType.d8x7, 21, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult bronze dragon
				new MonsterCatalogEntry("sub-adult bronze dragon", HitDieType.d8x9, 27, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult copper dragon
				new MonsterCatalogEntry("sub-adult copper dragon", HitDieType.d8x8, 24, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult gold dragon
				new MonsterCatalogEntry("sub-adult gold dragon", HitDieType.d8x11, 33, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult green dragon
				new MonsterCatalogEntry("sub-adult green dragon", HitDieType.d8x8, 24, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult red dragon
				new MonsterCatalogEntry("sub-adult red dragon", HitDieType.d8x10, 30, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// sub-adult silver dragon
				new MonsterCatalogEntry("sub-adult silver dragon", HitDieType.d8x10, 30, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult white dragon
				new MonsterCatalogEntry("young adult white dragon", HitDieType.d8x6, 24, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// 7 headed hydra
				new MonsterCatalogEntry("7 headed hydra", HitDieType.d8x7, 56, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 400, 8, TreasureType.Nothing),
				// 6 headed pyrohydra
				new MonsterCatalogEntry("6 headed pyrohydra", HitDieType.d8x6, 48, 5, 4, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6,
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 950, 6, TreasureType.Nothing),
				// imp
				new MonsterCatalogEntry("imp", HitDieType.d8x2_2, 0, 2, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.LawfulEvil, 9, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 25, this.Imp_SpecialAttack, this.Imp_SpecialAttackVsMonster, this.Imp_PreAttacksSpecialAction, null, this.Imp_TakeDamageDelegate, false, false, 275, 3, TreasureType.Nothing),
				// leucrotta
				new MonsterCatalogEntry("leucrotta", HitDieType.d8x6_1, 0, 4, 1, new DieType[]
				{
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 475, 8, TreasureType.Nothing),
				// subterranean lizard
				new MonsterCatalogEntry("subterranean lizard", HitDieType.d8x6, 0, 5, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.SubterraneanLizard_SpecialAttack, null, null, null, null, false, false, 350, 6, TreasureType.Nothing),
				// werebear
				new MonsterCatalogEntry("werebear", HitDieType.d8x7_3, 0, 2, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, this.Lycanthrope_SpecialAttack, null, null, null, null, false, false, 825, 10, TreasureType.Nothing),
				// minotaur
				new MonsterCatalogEntry("minotaur", HitDieType.d8x6_3, 0, 6, 2, new DieType[]
				{
					DieType.d4,
					DieType.d10
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Minotaur_SpecialAttack, null, null, null, null, false, false, 400, 8, TreasureType.Nothing),
				// quasit
				new MonsterCatalogEntry("quasit", HitDieType.d8x3, 0, 2, 3, new DieType[]
				{
					DieType.d2,
					DieType.d2,
					DieType.d4
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 25, null, null, this.Quasit_PreAttacksSpecialAction, null, this.Quasit_TakeDamageDelegate, false, false, 325, 3, TreasureType.Nothing),
				// slithering tracker
				new MonsterCatalogEntry("slithering tracker", HitDieType.d8x5, 0, 5, 1, new DieType[1], DamageType.Normal, Alignment.Neutral, 9, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.SlitheringTracker_SpecialAttack, this.SlitheringTracker_SpecialAttackVsMonster, null, null, null, false, false, 280, 5, TreasureType.Nothing),
				// giant amphisbaena
				new MonsterCatalogEntry("giant amphisbaena", HitDieType.d8x6, 0, 3, 2, new DieType[]
				{
					DieType.d3,
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantAmphisbaena_SpecialAttack, this.GiantAmphisbaena_SpecialAttackVsMonster, null, null, this.GiantAmphisbaena_TakeDamageDelegate, false, false, 475, 6, TreasureType.Nothing),
				// giant poisonous snake
				new MonsterCatalogEntry("giant poisonous snake", HitDieType.d8x4_2, 0, 5, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GiantPoisonousSnake_SpecialAttack, this.GiantPoisonousSnake_SpecialAttackVsMonster, null, null, null, false, false, 390, 5, TreasureType.Nothing),
				// giant spitting snake
				new MonsterCatalogEntry("giant spitting snake", HitDieType.d8x4_2, 0, 5, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, this.GiantSpittingSnake_SpecialAttack, this.GiantSpittingSnake_SpecialAttackVsMonster, this.GiantSpittingSnake_PreAttacksSpecialAction, null, null, false, false, 390, 5, TreasureType.Nothing),
				// giant spider
				new MonsterCatalogEntry("giant spider", HitDieType.d8x4_4, 0, 4, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Spider_SpecialAttack, this.Spider_SpecialAttackVsMonster, null, null, null, false, false, 315, 5, TreasureType.Nothing),
				// basilisk
				new MonsterCatalogEntry("basilisk", HitDieType.d8x6_1, 0, 4, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Medium, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Basilisk_PreAttacksSpecialAction, null, null, false, false, 1000, 8, TreasureType.Nothing),
				// carrion crawler (M&P) (okay since we don't use anything from the Masters book) (with two front legs making a combined attack)
				new MonsterCatalogEntry("carrion crawler", HitDieType.d8x3_1, 0, 3, 8, new DieType[8], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.CarrionCrawler_SpecialAttack, this.CarrionCrawler_SpecialAttackVsMonster, null, null, null, false, false, 580, 4, TreasureType.Nothing),
				// adult black dragon
				new MonsterCatalogEntry("adult black dragon", HitDieType.d8x7, 35, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult blue dragon
				new MonsterCatalogEntry("young adult blue dragon", HitDieType.d8x7, 28, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult brass dragon
				new MonsterCatalogEntry("adult brass dragon", HitDieType.d8x7, 35, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult bronze dragon
				new MonsterCatalogEntry("young adult bronze dragon", HitDieType.d8x9, 36, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult copper dragon
				new MonsterCatalogEntry("young adult copper dragon", HitDieType.d8x8, 32, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult gold dragon
				new MonsterCatalogEntry("young adult gold dragon", HitDieType.d8x11, 44, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult green dragon
				new MonsterCatalogEntry("young adult green dragon", HitDieType.d8x8, 32, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult red dragon
				new MonsterCatalogEntry("young adult red dragon", HitDieType.d8x10, 40, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// young adult silver dragon
				new MonsterCatalogEntry("young adult silver dragon", HitDieType.d8x10, 40, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult white dragon
				new MonsterCatalogEntry("adult white dragon", HitDieType.d8x6, 30, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// erinyes
				new MonsterCatalogEntry("erinyes", HitDieType.d8x6_6, 0, 2, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.LawfulEvil, 9, MonsterSize.Medium, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 30, this.Erinyes_SpecialAttack, this.Erinyes_SpecialAttackVsMonster, this.Erinyes_PreAttackSpecialAction, null, null, false, false, 875, 8, TreasureType.Nothing),
				// djinni
				new MonsterCatalogEntry("djinni", HitDieType.d8x7_3, 0, 4, 1, new DieType[]
				{
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticGood, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Djinni_PreAttacksSpecialAction, null, null, false, false, 725, 5, TreasureType.Nothing),
				// old black dragon
				new MonsterCatalogEntry("old black dragon", HitDieType.d8x7, 42, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult blue dragon
				new MonsterCatalogEntry("adult blue dragon", HitDieType.d8x7, 35, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old brass dragon
				new MonsterCatalogEntry("old brass dragon", HitDieType.d8x7, 42, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult bronze dragon
				new MonsterCatalogEntry("adult bronze dragon", HitDieType.d8x9, 45, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult copper dragon
				new MonsterCatalogEntry("adult copper dragon", HitDieType.d8x8, 40, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult gold dragon
				new MonsterCatalogEntry("adult gold dragon", HitDieType.d8x11, 55, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult green dragon
				new MonsterCatalogEntry("adult green dragon", HitDieType.d8x8, 40, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult red dragon
				new MonsterCatalogEntry("adult red dragon", HitDieType.d8x10, 50, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// adult silver dragon
				new MonsterCatalogEntry("adult silver dragon", HitDieType.d8x10, 50, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old white dragon
				new MonsterCatalogEntry("old white dragon", HitDieType.d8x6, 36, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// green slime
				new MonsterCatalogEntry("green slime", HitDieType.d8x2, 0, 9, 1, new DieType[1], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GreenSlime_SpecialAttack, this.GreenSlime_SpecialAttackVsMonster, this.GreenSlime_PreAttacksSpecialAction, this.GreenSlime_PreAttacksSpecialActionVsMonster, this.GreenSlime_TakeDamageDelegate, false, false, 610, 2, TreasureType.Nothing),
				// 8 headed hydra
				new MonsterCatalogEntry("8 headed hydra", HitDieType.d8x8, 64, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 650, 10, TreasureType.Nothing),
				// jackalwere
				new MonsterCatalogEntry("jackalwere", HitDieType.d8x4, 0, 4, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, null, false, false, 800, 4, TreasureType.J),
				// lammasu
				new MonsterCatalogEntry("lammasu", HitDieType.d8x7_7, 0, 6, 2, new DieType[]
				{
					DieType.d6,
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 30, null, null, this.Lammasu_PreAttacksSpecialAction, null, null, false, false, 850, 10, TreasureType.Nothing),
				// weretiger
				new MonsterCatalogEntry("weretiger", HitDieType.d8x6_2, 0, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, this.Lycanthrope_SpecialAttack, null, null, null, null, false, false, 525, 8, TreasureType.Nothing),
				// manticore
				new MonsterCatalogEntry("manticore", HitDieType.d8x6_3, 0, 4, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.Manticore_PreAttacksSpecialAction, null, null, false, false, 525, 8, TreasureType.Nothing),
				// medusa
				new MonsterCatalogEntry("medusa", HitDieType.d8x6, 0, 5, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Medusa_SpecialAttack, this.Medusa_SpecialAttackVsMonster, this.Medusa_PreAttacksSpecialAction, null, null, false, false, 725, 6, TreasureType.Nothing),
				// brown mold
				new MonsterCatalogEntry("brown mold", HitDieType.d1, 0, 9, 0, new DieType[0], DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrownMold_PreAttacksSpecialAction, null, this.BrownMold_TakeDamageDelegate, false, false, 0, 0, TreasureType.K),
				// ogre mage
				new MonsterCatalogEntry("ogre mage", HitDieType.d8x5_2, 0, 4, 1, new DieType[]
				{
					DieType.d12
				}, DamageType.Normal, Alignment.LawfulEvil, 12, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.OgreMage_PreAttacksSpecialAction, null, null, false, false, 900, 6, TreasureType.Nothing),
				// otyugh
				new MonsterCatalogEntry("otyugh", HitDieType.d8x7, 0, 3, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d4_1
				}, DamageType.Normal, Alignment.Neutral, 7, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Otyugh_SpecialAttack, null, null, null, null, false, false, 700, 8, TreasureType.Nothing),
				// rakshasa
				new MonsterCatalogEntry("rakshasa", HitDieType.d8x7, 0, -4, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d4_1
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 1, 0, null, null, this.Rakshasa_PreAttacksSpecialAction, null, this.Rakshasa_TakeDamageDelegate, false, false, 925, 8, TreasureType.N),
				// salamander
				new MonsterCatalogEntry("salamander", HitDieType.d8x7_7, 0, 5, 2, new DieType[]
				{
					DieType.d6,
					DieType.d6x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 13, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, this.Salamander_SpecialAttack, null, null, null, this.Salamander_TakeDamageDelegate, false, false, 825, 10, TreasureType.Nothing),
				// phase spider
				new MonsterCatalogEntry("phase spider", HitDieType.d8x5_5, 0, 7, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, this.Spider_SpecialAttack, this.Spider_SpecialAttackVsMonster, null, null, null, false, false, 700, 6, TreasureType.Nothing),
				// troll
				new MonsterCatalogEntry("troll", HitDieType.d8x6_6, 0, 4, 3, new DieType[]
				{
					DieType.d4_4,
					DieType.d4_4,
					DieType.d6x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Troll_PreAttacksSpecialAction, null, null, false, false, 525, 8, TreasureType.Nothing),
				// wight
				new MonsterCatalogEntry("wight", HitDieType.d8x4_3, 0, 5, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.LawfulEvil, 9, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Wight, 1, 0, this.Wight_SpecialAttack, null, null, null, this.Wight_TakeDamageDelegate, false, false, 540, 5, TreasureType.J),
				// wind walker
				new MonsterCatalogEntry("wind walker", HitDieType.d8x6_3, 0, 7, 1, new DieType[]
				{
					DieType.d6x3
				}, DamageType.Normal, Alignment.Neutral, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, null, null, this.WindWalker_TakeDamageDelegate, false, false, 575, 8, TreasureType.Nothing),
				// wraith
				new MonsterCatalogEntry("wraith", HitDieType.d8x5_3, 0, 4, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulEvil, 9, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Wraith, 1, 0, this.Wight_SpecialAttack, null, null, null, null, false, false, 575, 6, TreasureType.Nothing),
				// wyvern
				new MonsterCatalogEntry("wyvern", HitDieType.d8x7_7, 0, 3, 2, new DieType[]
				{
					DieType.d8x2,
					DieType.d6
				}, DamageType.Normal, Alignment.NeutralEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Wyvern_SpecialAttack, this.Wyvern_SpecialAttackVsMonster, null, null, null, false, false, 925, 10, TreasureType.Nothing),
				// black pudding
				new MonsterCatalogEntry("black pudding", HitDieType.d8x10, 0, 6, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, this.BlackPudding_TakeDamageDelegate, false, false, 1350, 14, TreasureType.Nothing),
				// chimera
				new MonsterCatalogEntry("chimera", HitDieType.d8x9, 0, 6, 6, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d4,
					DieType.d4,
					DieType.d4x2,
					DieType.d4x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Chimera_PreAttacksSpecialAction, null, null, false, false, 1000, 12, TreasureType.Nothing),
				// succubus (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("succubus", HitDieType.d8x6, 0, 0, 2, new DieType[]
				{
					DieType.d3,
					DieType.d3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Medium, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.Special, 1, 70, this.Succubus_SpecialAttack, null, this.Succubus_PreAttacksSpecialAction, null, null, false, false, 2100, 6, TreasureType.Nothing),
				// vrock (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("vrock", HitDieType.d8x8, 0, 0, 5, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8,
					DieType.d8,
					DieType.d6
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 50, null, null, this.Vrock_PreAttacksSpecialAction, null, null, true, false, 1275, 10, TreasureType.Nothing),
				// hezrou (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("hezrou", HitDieType.d8x9, 0, -2, 3, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 55, null, null, this.Hezrou_PreAttacksSpecialAction, null, null, true, false, 2000, 12, TreasureType.Nothing),
				// glabrezu (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("glabrezu", HitDieType.d8x10, 0, -4, 5, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d3,
					DieType.d3,
					DieType.d4_1
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 60, null, null, this.Glabrezu_PreAttacksSpecialAction, null, null, true, false, 2400, 12, TreasureType.Nothing),
				// barbed devil (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("barbed devil", HitDieType.d8x8, 0, 0, 3, new DieType[]
				{
					DieType.d4x2,
					DieType.d4x2,
					DieType.d4x3
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Medium, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 35, this.BarbedDevil_SpecialAttack, null, this.BarbedDevil_PreAttacksSpecialAction, null, null, false, false, 1425, 10, TreasureType.Nothing),
				// bone devil (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("bone devil", HitDieType.d8x9, 0, -1, 1, new DieType[]
				{
					DieType.d4x3
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.Special, 0, 40, this.BoneDevil_SpecialAttack, this.BoneDevil_SpecialAttackVsMonster, this.BoneDevil_PreAttacksSpecialAction, null, null, true, false, 2800, 12, TreasureType.Nothing),
				// horned devil (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("horned devil", HitDieType.d8x5_5, 0, -5, 4, new DieType[]
				{ // 5d4 normally
					DieType.d4,
					DieType.d4,
					DieType.d4_1,
					DieType.d3
				}, DamageType.Normal, Alignment.LawfulEvil, 13, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.Special, 1, 50, this.HornedDevil_SpecialAttack, null, this.HornedDevil_PreAttacksSpecialAction, null, null, false, false, 1320, 5, TreasureType.Nothing),
				// very old black dragon
				new MonsterCatalogEntry("very old black dragon", HitDieType.d8x7, 49, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old blue dragon
				new MonsterCatalogEntry("old blue dragon", HitDieType.d8x7, 42, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old brass dragon
				new MonsterCatalogEntry("very old brass dragon", HitDieType.d8x7, 49, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old bronze dragon
				new MonsterCatalogEntry("old bronze dragon", HitDieType.d8x9, 54, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old copper dragon
				new MonsterCatalogEntry("old copper dragon", HitDieType.d8x8, 48, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old gold dragon
				new MonsterCatalogEntry("old gold dragon", HitDieType.d8x11, 66, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old green dragon
				new MonsterCatalogEntry("old green dragon", HitDieType.d8x8, 48, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old red dragon
				new MonsterCatalogEntry("old red dragon", HitDieType.d8x10, 60, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// old silver dragon
				new MonsterCatalogEntry("old silver dragon", HitDieType.d8x10, 60, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old white dragon
				new MonsterCatalogEntry("very old white dragon", HitDieType.d8x6, 42, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// efreeti
				new MonsterCatalogEntry("efreeti", HitDieType.d8x10, 0, 2, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Normal, Alignment.LawfulEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Efreeti_PreAttacksSpecialAction, null, this.Efreeti_TakeDamageDelegate, false, false, 1950, 14, TreasureType.Nothing),
				// 8 HD air elemental
				new MonsterCatalogEntry("8 HD air elemental", HitDieType.d8x8, 0, 2, 1, new DieType[]
				{
					DieType.d10x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, this.AirElemental_PreAttacksSpecialAction, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 8 HD earth elemental
				new MonsterCatalogEntry("8 HD earth elemental", HitDieType.d8x8, 0, 2, 1, new DieType[]
				{
					DieType.d8x4
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 8 HD fire elemental
				new MonsterCatalogEntry("8 HD fire elemental", HitDieType.d8x8, 0, 2, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Heat, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 8 HD water elemental
				new MonsterCatalogEntry("8 HD water elemental", HitDieType.d8x8, 0, 2, 1, new DieType[]
				{
					DieType.d6x5
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// air elemental
				new MonsterCatalogEntry("air elemental", HitDieType.d8x12, 0, 2, 1, new DieType[]
				{
					DieType.d10x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, this.AirElemental_PreAttacksSpecialAction, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// earth elemental
				new MonsterCatalogEntry("earth elemental", HitDieType.d8x12, 0, 2, 1, new DieType[]
				{
					DieType.d8x4
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// fire elemental
				new MonsterCatalogEntry("fire elemental", HitDieType.d8x12, 0, 2, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Heat, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// water elemental
				new MonsterCatalogEntry("water elemental", HitDieType.d8x12, 0, 2, 1, new DieType[]
				{
					DieType.d6x5
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 16 HD air elemental
				new MonsterCatalogEntry("16 HD air elemental", HitDieType.d8x16, 0, 2, 1, new DieType[]
				{
					DieType.d10x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, this.AirElemental_PreAttacksSpecialAction, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 16 HD earth elemental
				new MonsterCatalogEntry("16 HD earth elemental", HitDieType.d8x16, 0, 2, 1, new DieType[]
				{
					DieType.d8x4
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 16 HD fire elemental
				new MonsterCatalogEntry("16 HD fire elemental", HitDieType.d8x16, 0, 2, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Heat, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// 16 HD water elemental
				new MonsterCatalogEntry("16 HD water elemental", HitDieType.d8x16, 0, 2, 1, new DieType[]
				{
					DieType.d6x5
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, null, null, null, false, false, 2850, 15, TreasureType.Nothing),
				// ettin
				new MonsterCatalogEntry("ettin", HitDieType.d8x10, 0, 3, 2, new DieType[]
				{
					DieType.d8x2,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 1950, 14, TreasureType.O),
				// hill giant
				new MonsterCatalogEntry("hill giant", HitDieType.d8x8_1_to_2, 0, 4, 1, new DieType[]
				{
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.HillGiant_PreAttacksSpecialAction, null, null, false, false, 1400, 12, TreasureType.Nothing),
				// stone giant
				new MonsterCatalogEntry("stone giant", HitDieType.d8x9_1_to_3, 0, 4, 1, new DieType[]
				{
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.StoneGiant_PreAttacksSpecialAction, null, null, false, false, 1800, 14, TreasureType.Nothing),
				// frost giant
				new MonsterCatalogEntry("frost giant", HitDieType.d8x10_1_to_4, 0, 4, 1, new DieType[]
				{
					DieType.d6x4
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.FrostGiant_PreAttacksSpecialAction, null, this.FrostGiant_TakeDamageDelegate, false, false, 2250, 14, TreasureType.Nothing),
				// fire giant
				new MonsterCatalogEntry("fire giant", HitDieType.d8x11_2_to_5, 0, 4, 1, new DieType[]
				{
					DieType.d6x5
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.FireGiant_PreAttacksSpecialAction, null, this.FireGiant_TakeDamageDelegate, false, false, 2700, 16, TreasureType.Nothing),
				// flesh golem
				new MonsterCatalogEntry("flesh golem", HitDieType.d8x9, 40, 9, 2, new DieType[]
				{
					DieType.d8x2,
					DieType.d8x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, this.FleshGolem_TakeDamageDelegate, false, false, 2380, 0, TreasureType.Nothing),
				// gorgon
				new MonsterCatalogEntry("gorgon", HitDieType.d8x8, 0, 2, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Gorgon_PreAttacksSpecialAction, null, null, false, false, 1750, 10, TreasureType.Nothing),
				// banshee
				new MonsterCatalogEntry("banshee", HitDieType.d8x7, 0, 0, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 50, null, null, this.Banshee_PreAttacksSpecialAction, null, this.Banshee_TakeDamageDelegate, false, false, 2450, 10, TreasureType.Nothing),
				// 10 headed hydra
				new MonsterCatalogEntry("10 headed hydra", HitDieType.d8x10, 80, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 1500, 15, TreasureType.Nothing),
				// 11 headed hydra
				new MonsterCatalogEntry("11 headed hydra", HitDieType.d8x11, 88, 5, 4, new DieType[]
				{
					DieType.d10,
					DieType.d10,
					DieType.d10,
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 2150, 16, TreasureType.Nothing),
				// 12 headed hydra
				new MonsterCatalogEntry("12 headed hydra", HitDieType.d8x12, 96, 5, 4, new DieType[]
				{
					DieType.d10,
					DieType.d10,
					DieType.d10,
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 2850, 16, TreasureType.Nothing),
				// 7 headed pyrohydra
				new MonsterCatalogEntry("7 headed pyrohydra", HitDieType.d8x7, 56, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 1225, 8, TreasureType.Nothing),
				// 8 headed pyrohydra
				new MonsterCatalogEntry("8 headed pyrohydra", HitDieType.d8x8, 64, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 1850, 10, TreasureType.Nothing),
				// 9 headed pyrohydra
				new MonsterCatalogEntry("9 headed pyrohydra", HitDieType.d8x9, 72, 5, 4, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 2600, 12, TreasureType.Nothing),
				// intellect devourer
				new MonsterCatalogEntry("intellect devourer", HitDieType.d8x6_6, 0, 4, 4, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4,
					DieType.d4
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 3, 0, null, null, null, null, this.IntellectDevourer_TakeDamageDelegate, false, false, 1510, 8, TreasureType.Nothing),
				// stalker (from 3.5 MM)
				new MonsterCatalogEntry("stalker", HitDieType.d8x8, 0, 3, 1, new DieType[]
				{
					DieType.d4x4
				}, DamageType.Normal, Alignment.Neutral, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through5, UndeadTurningType.None, 0, 30, null, null, null, null, null, false, false, 1090, 10, TreasureType.Nothing),
				// lamia
				new MonsterCatalogEntry("lamia", HitDieType.d8x9, 0, 3, 1, new DieType[]
				{
					DieType.d4
				}, DamageType.Normal, Alignment.ChaoticEvil, 13, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Lamia_SpecialAttack, null, this.Lamia_PreAttacksSpecialAction, null, null, false, false, 1700, 12, TreasureType.Nothing),
				// fire lizard
				new MonsterCatalogEntry("fire lizard", HitDieType.d8x10, 0, 3, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d8x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.FireLizard_PreAttacksSpecialAction, null, this.FireLizard_TakeDamageDelegate, false, false, 1350, 14, TreasureType.Nothing),
				// lurker above
				new MonsterCatalogEntry("lurker above", HitDieType.d8x10, 0, 6, 1, new DieType[]
				{
					DieType.d6
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 0, 0, this.LurkerAbove_SpecialAttack, this.LurkerAbove_SpecialAttackVsMonster, this.LurkerAbove_PreAttacksSpecialAction, this.LurkerAbove_PreAttacksSpecialActionVsMonster, null, false, false, 1500, 14, TreasureType.Nothing),
				// mezzodaemon
				new MonsterCatalogEntry("mezzodaemon", HitDieType.d8x10_40, 0, -3, 2, new DieType[]
				{
					DieType.d6_6,
					DieType.d6_6
				}, DamageType.Normal, Alignment.NeutralEvil, 14, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.Special, 1, 0, null, null, this.Mezzodaemon_PreAttacksSpecialAction, this.Mezzodaemon_PreAttacksSpecialActionVsMonster, this.Mezzodaemon_TakeDamageDelegate, true, false, 2700, 14, TreasureType.Qx5),
				// mimic
				new MonsterCatalogEntry("mimic", HitDieType.d8x9, 0, 7, 1, new DieType[]
				{
					DieType.d4x3
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.Mimic, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.Mimic_PreAttacksSpecialAction, null, null, false, false, 1300, 12, TreasureType.K),
				// mind flayer
				new MonsterCatalogEntry("mind flayer", HitDieType.d8x8_4, 0, 5, 4, new DieType[]
				{
					DieType.d1_1,
					DieType.d1_1,
					DieType.d1_1,
					DieType.d1_1
				}, DamageType.Normal, Alignment.LawfulEvil, 17, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 90, this.MindFlayer_SpecialAttack, this.MindFlayer_SpecialAttackVsMonster, this.MindFlayer_PreAttacksSpecialAction, this.MindFlayer_PreAttacksSpecialActionVsMonster, null, false, false, 1800, 12, TreasureType.N),
				// mummy
				new MonsterCatalogEntry("mummy", HitDieType.d8x6_3, 0, 3, 1, new DieType[]
				{
					DieType.d12
				}, DamageType.Normal, Alignment.LawfulEvil, 6, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.Mummy, 1, 0, this.Mummy_SpecialAttack, null, this.Mummy_PreAttacksSpecialAction, null, this.Mummy_TakeDamageDelegate, false, false, 1150, 8, TreasureType.Nothing),
				// spirit naga
				new MonsterCatalogEntry("spirit naga", HitDieType.d8x9, 0, 4, 1, new DieType[]
				{
					DieType.d3
				}, DamageType.Normal, Alignment.ChaoticEvil, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.SpiritNaga_SpecialAttack, this.SpiritNaga_SpecialAttackVsMonster, this.SpiritNaga_PreAttacksSpecialAction, null, null, false, false, 2700, 14, TreasureType.Nothing),
				// neo-otyugh (from 1E Dragon Magazine #197)
				new MonsterCatalogEntry("neo-otyugh", HitDieType.d8x10, 0, 0, 3, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d3
				}, DamageType.Normal, Alignment.Neutral, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.Otyugh_SpecialAttack, null, null, null, null, false, false, 1500, 15, TreasureType.Nothing),
				// night hag
				new MonsterCatalogEntry("night hag", HitDieType.d8x8, 0, 9, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.NeutralEvil, 15, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.Special, 3, 65, null, null, this.NightHag_PreAttacksSpecialAction, null, this.NightHag_TakeDamageDelegate, false, false, 1750, 10, TreasureType.Nothing),
				// roper
				new MonsterCatalogEntry("roper", HitDieType.d8x11, 0, 0, 1, new DieType[]
				{
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 80, this.Roper_SpecialAttack, this.Roper_SpecialAttackVsMonster, this.Roper_PreAttacksSpecialAction, this.Roper_PreAttacksSpecialActionVsMonster, this.Roper_TakeDamageDelegate, false, false, 2750, 16, TreasureType.Roper),
				// shambling mound
				new MonsterCatalogEntry("shambling mound", HitDieType.d8x9, 0, 0, 2, new DieType[]
				{
					DieType.d8x2,
					DieType.d8x2
				}, DamageType.Normal, Alignment.Neutral, 6, MonsterSize.Large, MonsterCategory.Plant, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.ShamblingMound_SpecialAttack, this.ShamblingMound_SpecialAttackVsMonster, this.ShamblingMound_PreAttacksSpecialAction, this.ShamblingMound_PreAttacksSpecialActionVsMonster, this.ShamblingMound_TakeDamageDelegate, false, false, 1800, 10, TreasureType.Nothing),
				// shedu
				new MonsterCatalogEntry("shedu", HitDieType.d8x9_9, 0, 4, 2, new DieType[]
				{
					DieType.d6,
					DieType.d6
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 25, null, null, this.Shedu_PreAttacksSpecialAction, null, null, false, false, 1950, 14, TreasureType.Nothing),
				// giant slug
				new MonsterCatalogEntry("giant slug", HitDieType.d8x12, 0, 8, 1, new DieType[]
				{
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.NonMammalAnimal, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.GiantSlug_PreAttacksSpecialAction, null, this.GiantSlug_TakeDamageDelegate, false, false, 2000, 16, TreasureType.Nothing),
				// spectre
				new MonsterCatalogEntry("spectre", HitDieType.d8x7_3, 0, 2, 1, new DieType[]
				{
					DieType.d8
				}, DamageType.Normal, Alignment.LawfulEvil, 13, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Spectre, 1, 0, this.Spectre_SpecialAttack, null, null, null, this.Spectre_TakeDamageDelegate, false, false, 1650, 10, TreasureType.Nothing),
				// hieracosphinx
				new MonsterCatalogEntry("hieracosphinx", HitDieType.d8x9, 0, 1, 3, new DieType[]
				{
					DieType.d4x2,
					DieType.d4x2,
					DieType.d10
				}, DamageType.Normal, Alignment.ChaoticEvil, 6, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 600, 12, TreasureType.Nothing),
				// trapper
				new MonsterCatalogEntry("trapper", HitDieType.d8x12, 0, 3, 1, new DieType[]
				{
					DieType.d1
				}, DamageType.Normal, Alignment.Neutral, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Surprise95Percent, UndeadTurningType.None, 0, 0, this.Trapper_SpecialAttack, this.Trapper_SpecialAttackVsMonster, this.Trapper_PreAttacksSpecialAction, this.Trapper_PreAttacksSpecialActionVsMonster, this.Trapper_TakeDamageDelegate, false, false, 2850, 16, TreasureType.Nothing),
				// umber hulk
				new MonsterCatalogEntry("umber hulk", HitDieType.d8x8_8, 0, 2, 3, new DieType[]
				{
					DieType.d4x3,
					DieType.d4x3,
					DieType.d5x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.UmberHulk_PreAttacksSpecialAction, null, null, false, false, 1300, 12, TreasureType.Nothing),
				// will-o-wisp
				new MonsterCatalogEntry("will-o-wisp", HitDieType.d8x9, 0, -8, 1, new DieType[]
				{
					DieType.d8x2
				}, DamageType.Electricity, Alignment.ChaoticEvil, 15, MonsterSize.Small, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WillOWisp_PreAttacksSpecialAction, null, this.WillOWisp_TakeDamageDelegate, false, false, 1200, 12, TreasureType.Nothing),
				// xorn (from 1E Dragon Magazine #166)
				new MonsterCatalogEntry("xorn", HitDieType.d8x7_7, 0, -2, 4, new DieType[]
				{
					DieType.d3,
					DieType.d3,
					DieType.d3,
					DieType.d6x4
				}, DamageType.Normal, Alignment.Neutral, 9, MonsterSize.Medium, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through5, UndeadTurningType.None, 0, 0, null, null, this.Xorn_PreAttacksSpecialAction, null, this.Xorn_TakeDamageDelegate, false, false, 1275, 10, TreasureType.Nothing),
				// aerial servant
				new MonsterCatalogEntry("aerial servant", HitDieType.d8x16, 0, 3, 1, new DieType[]
				{
					DieType.d4x8
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.SurpriseOn1Through4, UndeadTurningType.None, 1, 0, this.AerialServant_SpecialAttack, this.AerialServant_SpecialAttackVsMonster, null, null, null, false, false, 5250, 20, TreasureType.Nothing),
				// nalfeshnee
				new MonsterCatalogEntry("nalfeshnee", HitDieType.d8x11, 0, -1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 65, null, null, this.Nalfeshnee_PreAttacksSpecialAction, null, null, false, true, 3000, 16, TreasureType.Nothing),
				// marilith
				new MonsterCatalogEntry("marilith", HitDieType.d8x7_7, 0, -7, 7, new DieType[]
				{
					DieType.d4x2,
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8,
					DieType.d8
				}, DamageType.Normal, Alignment.ChaoticEvil, 13, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 80, this.Marilith_SpecialAttack, this.Marilith_SpecialAttackVsMonster, this.Marilith_PreAttacksSpecialAction, null, null, true, false, 3000, 12, TreasureType.Nothing),
				// balor
				new MonsterCatalogEntry("balor", HitDieType.d8x8_8, 0, -2, 1, new DieType[]
				{
					DieType.d12_1
				}, DamageType.Normal, Alignment.ChaoticEvil, 13, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 75, this.Balor_SpecialAttack, null, this.Balor_PreAttacksSpecialAction, null, null, true, true, 3600, 12, TreasureType.Nothing),
				// ice devil
				new MonsterCatalogEntry("ice devil", HitDieType.d8x11, 0, -4, 4, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x2,
					DieType.d4x3
				}, DamageType.Normal, Alignment.LawfulEvil, 13, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 55, this.IceDevil_SpecialAttack, this.IceDevil_SpecialAttackVsMonster, this.IceDevil_PreAttacksSpecialAction, null, null, true, false, 4400, 16, TreasureType.Nothing),
				// ancient black dragon
				new MonsterCatalogEntry("ancient black dragon", HitDieType.d8x7, 56, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 9, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlackDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old blue dragon
				new MonsterCatalogEntry("very old blue dragon", HitDieType.d8x7, 49, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient brass dragon
				new MonsterCatalogEntry("ancient brass dragon", HitDieType.d8x7, 56, 2, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x4
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BrassDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old bronze dragon
				new MonsterCatalogEntry("very old bronze dragon", HitDieType.d8x9, 63, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old copper dragon
				new MonsterCatalogEntry("very old copper dragon", HitDieType.d8x8, 56, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old gold dragon
				new MonsterCatalogEntry("very old gold dragon", HitDieType.d8x11, 77, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old green dragon
				new MonsterCatalogEntry("very old green dragon", HitDieType.d8x8, 56, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old red dragon
				new MonsterCatalogEntry("very old red dragon", HitDieType.d8x10, 70, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// very old silver dragon
				new MonsterCatalogEntry("very old silver dragon", HitDieType.d8x10, 70, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient white dragon
				new MonsterCatalogEntry("ancient white dragon", HitDieType.d8x6, 48, 0, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d8x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 8, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.WhiteDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ghost
				new MonsterCatalogEntry("ghost", HitDieType.d8x10, 0, 0, 1, new DieType[1], DamageType.Normal, Alignment.LawfulEvil, 13, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.Ghost, 1, 0, this.Ghost_SpecialAttack, null, this.Ghost_PreAttacksSpecialAction, null, this.Ghost_TakeDamageDelegate, false, false, 4050, 14, TreasureType.Nothing),
				// cloud giant
				new MonsterCatalogEntry("cloud giant", HitDieType.d8x11_2_to_5, 0, 2, 1, new DieType[]
				{
					DieType.d6x6
				}, DamageType.Normal, Alignment.Neutral, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.CloudGiant_PreAttacksSpecialAction, null, null, false, false, 4250, 16, TreasureType.Nothing),
				// clay golem
				new MonsterCatalogEntry("clay golem", HitDieType.d8x11, 44, 7, 1, new DieType[]
				{
					DieType.d10x3
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, this.ClayGolem_SpecialAttack, null, this.ClayGolem_PreAttacksSpecialAction, null, this.ClayGolem_TakeDamageDelegate, false, false, 3600, 0, TreasureType.Nothing),
				// 13 headed hydra
				new MonsterCatalogEntry("13 headed hydra", HitDieType.d8x13, 104, 5, 4, new DieType[]
				{
					DieType.d10,
					DieType.d10,
					DieType.d10,
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 3000, 18, TreasureType.Nothing),
				// 14 headed hydra
				new MonsterCatalogEntry("14 headed hydra", HitDieType.d8x14, 112, 5, 4, new DieType[]
				{
					DieType.d12,
					DieType.d12,
					DieType.d12,
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 3950, 18, TreasureType.Nothing),
				// 15 headed hydra
				new MonsterCatalogEntry("15 headed hydra", HitDieType.d8x15, 120, 5, 4, new DieType[]
				{
					DieType.d12,
					DieType.d12,
					DieType.d12,
					DieType.d12
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 4000, 20, TreasureType.Nothing),
				// 16 headed hydra
				new MonsterCatalogEntry("16 headed hydra", HitDieType.d8x16, 128, 5, 4, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 5250, 20, TreasureType.Nothing),
				// 12 headed pyrohydra
				new MonsterCatalogEntry("12 headed pyrohydra", HitDieType.d8x12, 96, 5, 4, new DieType[]
				{
					DieType.d10,
					DieType.d10,
					DieType.d10,
					DieType.d10
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Pyrohydra_PreAttacksSpecialAction, null, null, false, false, 6250, 16, TreasureType.Nothing),
				// guardian naga
				new MonsterCatalogEntry("guardian naga", HitDieType.d8x11, 0, 3, 2, new DieType[]
				{
					DieType.d6,
					DieType.d4x2
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, this.GuardianNaga_SpecialAttack, this.GuardianNaga_SpecialAttackVsMonster, this.GuardianNaga_PreAttacksSpecialAction, null, null, false, false, 3550, 16, TreasureType.Nothing),
				// purple worm
				new MonsterCatalogEntry("purple worm", HitDieType.d8x15, 0, 6, 1, new DieType[]
				{
					DieType.d12x2
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 4900, 20, TreasureType.Nothing),
				// vampire
				new MonsterCatalogEntry("vampire", HitDieType.d8x8_3, 0, 1, 1, new DieType[]
				{
					DieType.d6_4
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.Normal, UndeadTurningType.Vampire, 1, 0, this.Vampire_SpecialAttack, null, this.Vampire_PreAttacksSpecialAction, null, this.Vampire_TakeDamageDelegate, false, false, 3800, 12, TreasureType.Nothing),
				// pit fiend
				new MonsterCatalogEntry("pit fiend", HitDieType.d8x13, 0, -3, 2, new DieType[]
				{
					DieType.d4_4,
					DieType.d6_6
				}, DamageType.Normal, Alignment.LawfulEvil, 15, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 65, null, null, this.PitFiend_PreAttacksSpecialAction, null, null, true, false, 7900, 18, TreasureType.Nothing),
				// ancient blue dragon
				new MonsterCatalogEntry("ancient blue dragon", HitDieType.d8x7, 56, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient bronze dragon
				new MonsterCatalogEntry("ancient bronze dragon", HitDieType.d8x9, 72, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient copper dragon
				new MonsterCatalogEntry("ancient copper dragon", HitDieType.d8x8, 64, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient gold dragon
				new MonsterCatalogEntry("ancient gold dragon", HitDieType.d8x11, 88, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient green dragon
				new MonsterCatalogEntry("ancient green dragon", HitDieType.d8x8, 64, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient red dragon
				new MonsterCatalogEntry("ancient red dragon", HitDieType.d8x10, 80, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// ancient silver dragon
				new MonsterCatalogEntry("ancient silver dragon", HitDieType.d8x10, 80, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// storm giant
				new MonsterCatalogEntry("storm giant", HitDieType.d8x15_2_to_7, 0, 1, 1, new DieType[]
				{
					DieType.d6x7
				}, DamageType.Normal, Alignment.Neutral, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 0, 0, null, null, this.StormGiant_PreAttacksSpecialAction, null, this.StormGiant_TakeDamageDelegate, false, false, 5850, 20, TreasureType.Nothing),
				// stone golem
				new MonsterCatalogEntry("stone golem", HitDieType.d8x12, 60, 5, 1, new DieType[]
				{
					DieType.d8x3
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 0, null, null, this.StoneGolem_PreAttacksSpecialAction, null, this.StoneGolem_TakeDamageDelegate, false, false, 8950, 0, TreasureType.Nothing),
				// 17 headed hydra
				new MonsterCatalogEntry("17 headed hydra", HitDieType.d8x17, 136, 5, 4, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 6550, 25, TreasureType.Nothing),
				// 18 headed hydra
				new MonsterCatalogEntry("18 headed hydra", HitDieType.d8x18, 144, 5, 4, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 6550, 25, TreasureType.Nothing),
				// 19 headed hydra
				new MonsterCatalogEntry("19 headed hydra", HitDieType.d8x19, 152, 5, 4, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 8600, 30, TreasureType.Nothing),
				// 20 headed hydra
				new MonsterCatalogEntry("20 headed hydra", HitDieType.d8x20, 160, 5, 4, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 3, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 8600, 30, TreasureType.Nothing),
				// lesser titan
				new MonsterCatalogEntry("lesser titan", HitDieType.d8x17, 0, 2, 1, new DieType[]
				{
					DieType.d6x7
				}, DamageType.Normal, Alignment.ChaoticGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 60, null, null, this.Titan_PreAttacksSpecialAction, null, null, true, false, 7000, 25, TreasureType.Nothing),
				// minor (or major) titan
				new MonsterCatalogEntry("minor (or major) titan", HitDieType.d8x20, 0, -1, 1, new DieType[]
				{
					DieType.d6x7
				}, DamageType.Normal, Alignment.ChaoticGood, 18, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 60, null, null, this.Titan_PreAttacksSpecialAction, null, null, true, false, 9000, 30, TreasureType.Nothing),
				// beholder
				new MonsterCatalogEntry("beholder", HitDieType.d8x16, 55, 0, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.LawfulEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.Beholder_PreAttacksSpecialAction, null, null, false, false, 12900, 20, TreasureType.J),
				// dispater
				new MonsterCatalogEntry("dispater", HitDieType.d8x18, 144, -2, 1, new DieType[]
				{
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulEvil, 17, MonsterSize.Medium, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 80, null, null, this.Dispater_PreAttacksSpecialAction, null, null, true, false, 48040, 0, TreasureType.Nothing),
				// geryon (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("geryon", HitDieType.d8x19, 133, -3, 3, new DieType[]
				{
					DieType.d6x3,
					DieType.d6x3,
					DieType.d4x2
				}, DamageType.Normal, Alignment.LawfulEvil, 15, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 75, this.Geryon_SpecialAttack, this.Geryon_SpecialAttackVsMonster, this.Geryon_PreAttacksSpecialAction, null, null, true, true, 47975, 0, TreasureType.Nothing),
				// demogorgon (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("demogorgon", HitDieType.d8x21, 200, -8, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.None
				}, DamageType.Normal, Alignment.ChaoticEvil, 19, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 2, 95, this.Demogorgon_SpecialAttack, this.Demogorgon_SpecialAttackVsMonster, this.Demogorgon_PreAttacksSpecialAction, null, null, true, true, 74000, 0, TreasureType.Nothing),
				// juiblex (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("juiblex", HitDieType.d8x17, 88, -7, 1, new DieType[]
				{
					DieType.d10x4
				}, DamageType.Acid, Alignment.ChaoticEvil, 17, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 2, 65, null, null, this.Juiblex_PreAttacksSpecialAction, null, null, true, true, 47280, 0, TreasureType.Nothing),
				// orcus (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("orcus", HitDieType.d8x20, 120, -6, 2, new DieType[]
				{
					DieType.d6x2_2,
					DieType.d4x2
				}, DamageType.Normal, Alignment.ChaoticEvil, 19, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 3, 85, this.Orcus_SpecialAttack, this.Orcus_SpecialAttackVsMonster, this.Orcus_PreAttacksSpecialAction, null, null, true, true, 63900, 0, TreasureType.Orcus),
				// yeenoghu (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("yeenoghu", HitDieType.d8x20, 100, -5, 3, new DieType[]
				{
					DieType.d6x3,
					DieType.None,
					DieType.None
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.Demon, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 80, this.Yeenoghu_SpecialAttack, this.Yeenoghu_SpecialAttackVsMonster, this.Yeenoghu_PreAttacksSpecialAction, null, null, true, true, 54500, 0, TreasureType.Nothing),
				// asmodeus (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("asmodeus", HitDieType.d8x20, 199, -7, 1, new DieType[]
				{ // 5d6 normally
					DieType.d6x2_2
				}, DamageType.Normal, Alignment.LawfulEvil, 19, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 3, 90, this.Asmodeus_SpecialAttack, this.Asmodeus_SpecialAttackVsMonster, this.Asmodeus_PreAttacksSpecialAction, null, null, true, false, 70965, 0, TreasureType.Nothing),
				// baalzebul (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("baalzebul", HitDieType.d8x20, 166, -5, 1, new DieType[]
				{
					DieType.d6x2
				}, DamageType.Normal, Alignment.LawfulEvil, 17, MonsterSize.Large, MonsterCategory.Devil, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.None, 3, 85, this.Baalzebul_SpecialAttack, this.Baalzebul_SpecialAttackVsMonster, this.Baalzebul_PreAttacksSpecialAction, null, null, true, true, 61410, 0, TreasureType.Nothing),
				// huge ancient blue dragon
				new MonsterCatalogEntry("huge ancient blue dragon", HitDieType.d8x8, 64, 3, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d6x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 11, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BlueDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient bronze dragon
				new MonsterCatalogEntry("huge ancient bronze dragon", HitDieType.d8x10, 80, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x4
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.BronzeDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient copper dragon
				new MonsterCatalogEntry("huge ancient copper dragon", HitDieType.d8x9, 72, 1, 3, new DieType[]
				{
					DieType.d4,
					DieType.d4,
					DieType.d4x5
				}, DamageType.Normal, Alignment.ChaoticGood, 13, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.CopperDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient gold dragon
				new MonsterCatalogEntry("huge ancient gold dragon", HitDieType.d8x12, 96, -2, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d6x6
				}, DamageType.Normal, Alignment.LawfulGood, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GoldDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient green dragon
				new MonsterCatalogEntry("huge ancient green dragon", HitDieType.d8x9, 72, 2, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d10x2
				}, DamageType.Normal, Alignment.LawfulEvil, 10, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.GreenDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient red dragon
				new MonsterCatalogEntry("huge ancient red dragon", HitDieType.d8x11, 88, -1, 3, new DieType[]
				{
					DieType.d8,
					DieType.d8,
					DieType.d10x3
				}, DamageType.Normal, Alignment.ChaoticEvil, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.RedDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// huge ancient silver dragon
				new MonsterCatalogEntry("huge ancient silver dragon", HitDieType.d8x11, 88, -1, 3, new DieType[]
				{
					DieType.d6,
					DieType.d6,
					DieType.d6x5
				}, DamageType.Normal, Alignment.LawfulGood, 15, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.SilverDragon_PreAttacksSpecialAction, null, null, false, false, 0, 0, TreasureType.Nothing),
				// platinum dragon -- The Masters' Challenge includes data for this creature
				new MonsterCatalogEntry("platinum dragon", HitDieType.d8x21, 168, -3, 3, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d8x6
				}, DamageType.Normal, Alignment.LawfulGood, 19, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, this.PlatinumDragon_PreAttacksSpecialAction, null, null, true, false, 58080, 0, TreasureType.Nothing),
				// chromatic dragon (Tiamat's body from The Legend of Dragonlance)
				new MonsterCatalogEntry("chromatic dragon", HitDieType.TiamatsBody, 0, 0, 5, new DieType[]
				{
					DieType.d8x2,
					DieType.d6x3,
					DieType.d10x2,
					DieType.d8x3,
					DieType.d10x3
				}, DamageType.Normal, Alignment.LawfulEvil, 17, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, true, false, 63580, 0, TreasureType.hoard),
				// iron golem
				new MonsterCatalogEntry("iron golem", HitDieType.d8x18, 80, 3, 1, new DieType[]
				{
					DieType.d10x4
				}, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 3, 0, null, null, this.IronGolem_PreAttacksSpecialAction, null, this.IronGolem_TakeDamageDelegate, false, false, 14550, 0, TreasureType.Nothing),
				// lich (from BX, cold touch is weakened to not include Constitution damage)
				new MonsterCatalogEntry("lich", HitDieType.d8x11, 0, 0, 1, new DieType[]
				{
					DieType.d10
				}, DamageType.Cold, Alignment.NeutralEvil, 19, MonsterSize.Medium, MonsterCategory.Undead, MonsterInitiativeType.AlwaysSurprise, UndeadTurningType.Lich, 1, 0, this.Lich_SpecialAttack, this.Lich_SpecialAttackVsMonster, this.Lich_PreAttacksSpecialAction, null, this.Lich_TakeDamageDelegate, true, false, 10500, 16, TreasureType.Nothing),
				// elder titan (M&P) (okay since we don't use anything from the Masters book)
				new MonsterCatalogEntry("elder titan", HitDieType.d8x22, 0, -3, 1, new DieType[]
				{
					DieType.d6x8
				}, DamageType.Normal, Alignment.ChaoticGood, 19, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 60, null, null, this.Titan_PreAttacksSpecialAction, null, null, true, false, 11000, 35, TreasureType.Nothing),
				// rhinoceros (from 1E Basic Fantasy Field Guide)
				new MonsterCatalogEntry("rhinoceros", HitDieType.d8x8, 0, 6, 1, new DieType[]
				{
					DieType.d4x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 900, 12, TreasureType.Nothing),
				// elephant (from 1E Basic Fantasy Field Guide)
				new MonsterCatalogEntry("elephant", HitDieType.d8x10, 0, 6, 5, new DieType[]
				{
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2,
					DieType.d6x2
				}, DamageType.Normal, Alignment.Neutral, 1, MonsterSize.Large, MonsterCategory.NonPersonMammal, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 1500, 14, TreasureType.Nothing)
			};
		}
	}
}
