/*
 * Declares plain enumerations for hit dice, magic item wear slots, monster category, initiative
 * and surprise, size, social class, treasure, undead turning and weapon poison. No member has an
 * explicit value, so each enum numbers its members from zero in declaration order.
 */
namespace HUtMSiTaPOttNR
{
	/// <summary>
	/// Null is 0 and so the default value. The numbers follow declaration order, not dice count, so
	/// d8x5 sits above d8x15_2_to_7.
	/// </summary>
	public enum HitDieType
	{
		Null,
		d1,
		d2,
		d4,
		d6,
		d6_1,
		d8_minus_1,
		d8,
		d8_1,
		d8_2,
		d8x2,
		d8x2_2,
		d8x2_4,
		d8x3,
		d8x3_1,
		d8x3_3,
		d8x3_6,
		d8x4,
		d8x4_1,
		d8x4_2,
		d8x4_3,
		d8x4_4,
		d8x4_8,
		d8x5_2,
		d8x5_3,
		d8x5_5,
		d8x6_1,
		d8x6_2,
		d8x6_3,
		d8x6_6,
		d8x7_3,
		d8x7_7,
		d8x8_1_to_2,
		d8x8_3,
		d8x8_4,
		d8x8_8,
		d8x9_1_to_3,
		d8x9_9,
		d8x10_40,
		d8x10_1_to_4,
		d8x11_2_to_5,
		d8x12_2_to_7,
		d8x15_2_to_7,
		d8x5,
		d8x6,
		d8x7,
		d8x8,
		d8x9,
		d8x10,
		d8x11,
		d8x12,
		d8x13,
		d8x14,
		d8x15,
		d8x16,
		d8x17,
		d8x18,
		d8x19,
		d8x20,
		d8x21,
		d8x22,
		d8x23,
		d8x24,
		d8x25,
		TiamatsBody,
	}

	public enum MagicItemWearSlot { None, Helm, MainHandRing, OffHandRing, Gauntlets, Girdle, Robe, Cloak, Bracer, Boots, Necklace }

	public enum MonsterCategory
	{
		None,
		Person,
		NonPersonMammal,
		NonMammalAnimal,
		Plant,
		Undead,
		Demon,
		Devil,
		Mimic,
	}

	/// <summary>
	/// Normal is 0, so an unset value means normal initiative.
	/// </summary>
	public enum MonsterInitiativeType
	{
		Normal,
		Zombie,
		Surprise95Percent,				// Surprised on 95% of rolls
		SurpriseOn1Through3,			// Surprised on a 1 thru 3
		SurpriseOn1Through4,			// Surprised on a 1 thru 4
		SurpriseOn1Through5,			// Surprised on a 1 thru 5
		AlwaysSurprise,					// Always surprised
	}

	public enum MonsterSize { Small, Medium, Large }

	/// <summary>
	/// Members run from LowerLowerClass at 0 to UpperUpperClass at 8, and numeric comparisons
	/// follow that order.
	/// </summary>
	public enum SocialClass 
	{
		LowerLowerClass,
		MiddleLowerClass,
		UpperLowerClass,
		LowerMiddleClass,
		MiddleMiddleClass,
		UpperMiddleClass,
		LowerUpperClass,
		MiddleUpperClass,
		UpperUpperClass,
	}

	public enum TreasureType
	{
		Nothing,
		J,
		K,
		L,
		M,
		L_and_M,
		Mx3,
		Mx5,
		Mx10,
		N,
		O,
		Qx5,
		WeaselPelt,
		DogTreat,
		Roper,
		Orcus,
		hoard,
	}

	public enum UndeadTurningType
	{
		None,
		Skeleton,
		Zombie,
		Ghoul,
		Shadow,
		Wight,
		Ghast,
		Wraith,
		Mummy,
		Spectre,
		Vampire,
		Ghost,
		Lich,
		Special,
	}

	/// <summary>
	/// Each lettered member is followed directly by its half-strength counterpart.
	/// </summary>
	public enum WeaponPoison
	{
		None,
		A,
		A_halfStrength,
		B,
		B_halfStrength,
		C,
		C_halfStrength,
		D,
		D_halfStrength,
	}
}
