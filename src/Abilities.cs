/*
 * Declares plain enumerations for character abilities, classes, races, alignments, damage types,
 * dice and armor, with no behaviour.
 */
namespace HUtMSiTaPOttNR
{
	public enum Abilities { Str, Int, Wis, Dex, Con, Cha, Com, None }
	public enum CharClass
	{
		None, Cavalier, Paladin, Cleric, Druid, Fighter, Barbarian, Ranger, MagicUser, Illusionist, Thief, ThiefAcrobat,
		/// <summary>
		/// NumCharClasses comes after the last class, so its value, 16, equals the number of
		/// classes before it.
		/// </summary>
		Assassin, Bard, Monk, ExRanger, NumCharClasses
	}
	/// <summary>
	/// NumCharRaces likewise counts the races, giving 7.
	/// </summary>
	public enum CharRace { Human, Dwarf, Elf, Gnome, HalfElf, Halfling, HalfOrc, NumCharRaces }
	public enum Alignment
	{
		/// <summary>
		/// Rows run good, neutral, evil; columns run lawful, neutral, chaotic; so NeutralEvil, 7,
		/// gives row 7 / 3 = 2 and column 7 % 3 = 1.
		/// </summary>
		LawfulGood, NeutralGood, ChaoticGood,
		LawfulNeutral, Neutral, ChaoticNeutral,
		LawfulEvil, NeutralEvil, ChaoticEvil
	}
	public enum DamageType { Normal, Heat, Cold, Electricity, PoisonGas, Acid }
	public enum DieType
	{
		None, d1, d2, d3, d4, d6, d8, d10, d12, d20, d1_1,
		d4_1, d4_2, d4_3, d4_4,
		d6_1, d6_2, d6_3, d6_4, d6_6,
		d8_1, d8_8,
		d10_2, d10_3, d10_5, d12_1, d12_3,
		d6d4_1, d4x2_minus_1, d4x2, d4x2_1, d4x2_2, d4x3_1, d4x4_1,
		d6x2, d6x2_1, d6x2_2, d6x2_3, d6x2_4,
		d10x2, d10x3, d10x4, d12x2, d12x4, d8x2, d8x3, d8x4, d8x5, d8x6, d8x8, d8x10, d5x2,
		d3x6, d6x3, d6x4, d6x5, d6x6, d6x7, d6x8, d6x9, d6x10, d6x12,
		d4x3, d4x4, d4x5, d4x6, d4x8, d4x10, d4x20, d4x30, d4x40,
		d6x20
	}
	public enum ArmorBulk { Non, Fairly, Bulky }
	public enum ArmorSize { ManSized, ElfSized, DwarfSized, GnomeOrHalflingSized }
}
