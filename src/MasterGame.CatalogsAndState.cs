/*
 * Defines MasterGame's rule tables and its live character and encounter state as instance fields.
 * Field initializers build the class, multi-class, race, armor, shield, weapon and poison catalogs
 * inline. The four spell catalogs start as outer arrays whose level slots are null. Mutable fields
 * beside them hold the seven stats, alignment, gear, poisons, spells, injuries, monsters, lasting
 * effects and dungeon level. Tables refer to one another only through enum values such as
 * CharClass, CharRace and WeaponPoison, never through object references, and the private
 * constructor runs after every initializer and then calls three Populate methods in a fixed order.
 */
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Class rules as positional ClassCatalogEntry rows. The first row has an empty name, six
        /// zeros, d1 dice and null tables, so named classes begin at position 1, and inserting a
        /// row shifts every later one. In each named row the ascending int table is followed by one
        /// int. That int is either the table's last value minus one (cavalier: 300001, then 300000)
        /// or 0, and only the four rows with 0 (druid, assassin, bard, monk) have tables longer
        /// than 12. Fighter passes new Abilities[1], one default-valued element, while barbarian
        /// and bard pass empty arrays.
        /// </summary>
        public ClassCatalogEntry[] classCatalog = new ClassCatalogEntry[]
        {
            new ClassCatalogEntry("", new int[6], null, DieType.d1, DieType.d1, 0, 0, null, 0, null, null, null, 0, 0, 1),
            new ClassCatalogEntry("cavalier", new int[] { 15, 10, 10, 15, 15, 6 }, new Abilities[] { Abilities.Str, Abilities.Dex, Abilities.Con }, DieType.d10_3, DieType.d10, 10, 3, new int[] { -1500, 0, 2501, 5001, 10001, 18501, 37001, 85001, 140001, 220001, 300001 }, 300000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral }, new Alignment[] { Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null, 3, -3, 2),
            new ClassCatalogEntry("paladin", new int[] { 15, 10, 13, 15, 15, 17 }, new Abilities[] { Abilities.Str, Abilities.Wis }, DieType.d10_3, DieType.d10, 9, 3, new int[] { -1500, 0, 2751, 5501, 12001, 24001, 45001, 95001, 175001, 350001 }, 350000, new Alignment[] { Alignment.LawfulGood }, null,
                new SpellMemorizableEntry[][]{
                    null, null, null, null, null, null, null, null, null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4) },
                }, 3, -3, 2),
            new ClassCatalogEntry("cleric", new int[] { 6, 6, 9, 0, 6, 6 }, new Abilities[] { Abilities.Wis }, DieType.d8, DieType.d8, 9, 2, new int[] { 0, 0, 1501, 3001, 6001, 13001, 27501, 55001, 110001, 225001 }, 225000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null,
                new SpellMemorizableEntry[][]{
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5), new SpellMemorizableEntry(CharClass.Cleric, 6), new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5), new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 1), new SpellMemorizableEntry(CharClass.Cleric, 2), new SpellMemorizableEntry(CharClass.Cleric, 3), new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5), new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 4), new SpellMemorizableEntry(CharClass.Cleric, 5), new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 5), new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Cleric, 7) },
                }, 2, -3, 4),
            new ClassCatalogEntry("druid", new int[] { 6, 6, 12, 6, 6, 15 }, new Abilities[] { Abilities.Wis, Abilities.Cha }, DieType.d8, DieType.d8, 15, 1, new int[] { 0, 0, 2001, 4001, 7501, 12501, 20001, 35001, 60001, 90001, 125001, 201001, 300001, 750001, 1500001, 3000001, 3500001, 4000001, 4500001, 5000001, 5500001, 6000001, 6500001, 7000001 }, 0, new Alignment[] { Alignment.Neutral }, null,
                new SpellMemorizableEntry[][]{
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1), new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1), new SpellMemorizableEntry(CharClass.Druid, 2), new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2), new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1), new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4), new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2), new SpellMemorizableEntry(CharClass.Druid, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3), new SpellMemorizableEntry(CharClass.Druid, 4), new SpellMemorizableEntry(CharClass.Druid, 5), new SpellMemorizableEntry(CharClass.Druid, 6), new SpellMemorizableEntry(CharClass.Druid, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1), new SpellMemorizableEntry(CharClass.Druid, 3), new SpellMemorizableEntry(CharClass.Druid, 4), new SpellMemorizableEntry(CharClass.Druid, 5), new SpellMemorizableEntry(CharClass.Druid, 6), new SpellMemorizableEntry(CharClass.Druid, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2), new SpellMemorizableEntry(CharClass.Druid, 3), new SpellMemorizableEntry(CharClass.Druid, 4), new SpellMemorizableEntry(CharClass.Druid, 5), new SpellMemorizableEntry(CharClass.Druid, 6), new SpellMemorizableEntry(CharClass.Druid, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 5), new SpellMemorizableEntry(CharClass.Druid, 6), new SpellMemorizableEntry(CharClass.Druid, 6), new SpellMemorizableEntry(CharClass.Druid, 7), new SpellMemorizableEntry(CharClass.Druid, 7), new SpellMemorizableEntry(CharClass.Druid, 7) },
                }, 2, -4, 5),
            new ClassCatalogEntry("fighter", new int[] { 9, 0, 6, 6, 7, 6 }, new Abilities[1], DieType.d10, DieType.d10, 9, 3, new int[] { 0, 0, 2001, 4001, 8001, 18001, 35001, 70001, 125001, 250001 }, 250000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null, null, 4, -2, 3),
            new ClassCatalogEntry("barbarian", new int[] { 15, 6, 6, 14, 15, 6 }, new Abilities[] { }, DieType.d12, DieType.d12, 8, 4, new int[] { 0, 0, 6001, 12001, 24001, 48001, 80001, 150001, 275001, 500001 }, 500000, new Alignment[] { Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null, null, 6, -1, 2),
            new ClassCatalogEntry("ranger", new int[] { 13, 13, 14, 13, 14, 6 }, new Abilities[] { Abilities.Str, Abilities.Int, Abilities.Wis }, DieType.d8x2, DieType.d8, 11, 2, new int[] { 0, 0, 2251, 4501, 10001, 20001, 40001, 90001, 150001, 225001, 325001 }, 325000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.Neutral }, null,
                new SpellMemorizableEntry[][]{
                    null, null, null, null, null, null, null, null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                }, 3, -2, 3),
            new ClassCatalogEntry("magic-user", new int[] { 0, 9, 6, 6, 6, 6 }, new Abilities[] { Abilities.Int }, DieType.d4, DieType.d4, 11, 1, new int[] { 0, 0, 2501, 5001, 10001, 22501, 40001, 60001, 90001, 135001, 250001, 375001 }, 375000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null,
                new SpellMemorizableEntry[][]{
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1), new SpellMemorizableEntry(CharClass.MagicUser, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1), new SpellMemorizableEntry(CharClass.MagicUser, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 2), new SpellMemorizableEntry(CharClass.MagicUser, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 3), new SpellMemorizableEntry(CharClass.MagicUser, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 2), new SpellMemorizableEntry(CharClass.MagicUser, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 3), new SpellMemorizableEntry(CharClass.MagicUser, 4), new SpellMemorizableEntry(CharClass.MagicUser, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 4), new SpellMemorizableEntry(CharClass.MagicUser, 5), new SpellMemorizableEntry(CharClass.MagicUser, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1), new SpellMemorizableEntry(CharClass.MagicUser, 2), new SpellMemorizableEntry(CharClass.MagicUser, 3), new SpellMemorizableEntry(CharClass.MagicUser, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 4), new SpellMemorizableEntry(CharClass.MagicUser, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 6), new SpellMemorizableEntry(CharClass.MagicUser, 7), new SpellMemorizableEntry(CharClass.MagicUser, 8) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 7), new SpellMemorizableEntry(CharClass.MagicUser, 8) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 8) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 6), new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 7), new SpellMemorizableEntry(CharClass.MagicUser, 8) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 6), new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 7), new SpellMemorizableEntry(CharClass.MagicUser, 8) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1), new SpellMemorizableEntry(CharClass.MagicUser, 2), new SpellMemorizableEntry(CharClass.MagicUser, 3), new SpellMemorizableEntry(CharClass.MagicUser, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 5), new SpellMemorizableEntry(CharClass.MagicUser, 6), new SpellMemorizableEntry(CharClass.MagicUser, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 8), new SpellMemorizableEntry(CharClass.MagicUser, 9) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.MagicUser, 1), new SpellMemorizableEntry(CharClass.MagicUser, 2), new SpellMemorizableEntry(CharClass.MagicUser, 3), new SpellMemorizableEntry(CharClass.MagicUser, 4) },
                }, 1, -5, 6),
            new ClassCatalogEntry("illusionist", new int[] { 6, 15, 6, 16, 0, 6 }, new Abilities[] { Abilities.Int, Abilities.Dex }, DieType.d4, DieType.d4, 10, 1, new int[] { 0, 0, 2251, 4501, 9001, 18001, 35001, 60001, 95001, 145001, 220001 }, 220000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null,
                new SpellMemorizableEntry[][]{
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1), new SpellMemorizableEntry(CharClass.Illusionist, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1), new SpellMemorizableEntry(CharClass.Illusionist, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1), new SpellMemorizableEntry(CharClass.Illusionist, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 2), new SpellMemorizableEntry(CharClass.Illusionist, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 4), new SpellMemorizableEntry(CharClass.Illusionist, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 2), new SpellMemorizableEntry(CharClass.Illusionist, 3), new SpellMemorizableEntry(CharClass.Illusionist, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 4), new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 3), new SpellMemorizableEntry(CharClass.Illusionist, 5) },
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 4), new SpellMemorizableEntry(CharClass.Illusionist, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 5), new SpellMemorizableEntry(CharClass.Illusionist, 6) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 6), new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1), new SpellMemorizableEntry(CharClass.Illusionist, 2), new SpellMemorizableEntry(CharClass.Illusionist, 3), new SpellMemorizableEntry(CharClass.Illusionist, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 5), new SpellMemorizableEntry(CharClass.Illusionist, 6), new SpellMemorizableEntry(CharClass.Illusionist, 7) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Illusionist, 1), new SpellMemorizableEntry(CharClass.Illusionist, 2), new SpellMemorizableEntry(CharClass.Illusionist, 3), new SpellMemorizableEntry(CharClass.Illusionist, 4) },
                }, 1, -5, 6),
            new ClassCatalogEntry("thief", new int[] { 6, 6, 0, 9, 6, 6 }, new Abilities[] { Abilities.Dex }, DieType.d6, DieType.d6, 10, 2, new int[] { 0, 0, 1251, 2501, 5001, 10001, 20001, 42501, 70001, 110001, 160001, 220001 }, 220000, new Alignment[] { Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood }, null, 2, -3, 4),
            new ClassCatalogEntry("thief-acrobat", new int[] { 15, 6, 0, 16, 6, 6 }, new Abilities[] { Abilities.Dex, Abilities.Str }, DieType.d6, DieType.d6, 10, 2, new int[] { 0, 0, 1251, 2501, 5001, 10001, 20001, 45001, 75001, 125001, 180001, 250001 }, 250000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null, null, 2, -3, 4),
            new ClassCatalogEntry("assassin", new int[] { 12, 11, 6, 12, 6, 0 }, new Abilities[] { Abilities.Dex, Abilities.Str }, DieType.d6, DieType.d6, 15, 0, new int[] { 0, 0, 1501, 3001, 6001, 12001, 25001, 50001, 100001, 200001, 300001, 425001, 575001, 750001, 1000001, 1500001 }, 0, new Alignment[] { Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral }, null, 3, -2, 4),
            new ClassCatalogEntry("bard", new int[] { 15, 12, 15, 15, 10, 15 }, new Abilities[] { }, DieType.None, DieType.d6, 10, 1, new int[] { 0, 0, 2001, 4001, 8001, 16001, 25001, 40001, 60001, 85001, 110001, 150001, 200001, 400001, 600001, 800001, 1000001, 1200001, 1400001, 1600001, 1800001, 2000001, 2200001, 3000001 }, 0, new Alignment[] { Alignment.LawfulNeutral, Alignment.NeutralEvil, Alignment.ChaoticNeutral, Alignment.NeutralGood, Alignment.Neutral }, null,
                new SpellMemorizableEntry[][]{
                    null,
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 1), new SpellMemorizableEntry(CharClass.Druid, 4) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 5) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 2) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 3) },
                    new SpellMemorizableEntry[]{ new SpellMemorizableEntry(CharClass.Druid, 4), new SpellMemorizableEntry(CharClass.Druid, 5) },
                }, 5, -2, 4),
            new ClassCatalogEntry("monk", new int[] { 15, 6, 15, 15, 11, 6 }, new Abilities[] { Abilities.Dex, Abilities.Str, Abilities.Wis }, DieType.d4x2, DieType.d4, 18, 0, new int[] { 0, 0, 2251, 4751, 10001, 22501, 47501, 98001, 200001, 350001, 500001, 700001, 950001, 1250001, 1750001, 2250001, 2750001, 3250001 }, 0, new Alignment[] { Alignment.LawfulGood, Alignment.LawfulNeutral, Alignment.LawfulEvil }, null, null, 1, -3, 2),
            new ClassCatalogEntry("fighter (with 8-sided hit dice)", new int[] { 13, 13, 14, 13, 14, 6 }, new Abilities[] { Abilities.Str, Abilities.Int, Abilities.Wis }, DieType.d8x2, DieType.d8, 11, 2, new int[] { 0, 0, 2001, 4001, 8001, 18001, 35001, 70001, 125001, 250001 }, 250000, new Alignment[] { Alignment.LawfulGood, Alignment.NeutralGood, Alignment.ChaoticGood, Alignment.LawfulNeutral, Alignment.Neutral, Alignment.ChaoticNeutral, Alignment.LawfulEvil, Alignment.NeutralEvil, Alignment.ChaoticEvil }, null, null, 3, -2, 3),
        };

        /// <summary>
        /// Allowed class combinations, each pairing two or three CharClass values with the CharRace
        /// values that may take them: 18 pairs followed by 4 triples. Inside every entry the
        /// classes keep one order (Cleric, Druid, Fighter, Ranger, MagicUser, Illusionist, Thief,
        /// Assassin), so a new entry should follow it. No entry names Human, and Dwarf appears only
        /// for Fighter with Thief. Every race listed also names each of the entry's classes in its
        /// own races row; Gnome's row, for example, lists both Cleric and Illusionist. Only Gnome
        /// may take the three pairs that include Illusionist.
        /// </summary>
        public MultiClassCatalogEntry[] multiClassCatalog = new MultiClassCatalogEntry[]
        {
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Fighter }, new CharRace[] { CharRace.HalfElf, CharRace.HalfOrc }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Ranger }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.MagicUser }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Illusionist }, new CharRace[] { CharRace.Gnome }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf, CharRace.Gnome, CharRace.Halfling, CharRace.HalfOrc }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Assassin }, new CharRace[] { CharRace.Elf, CharRace.HalfElf, CharRace.HalfOrc }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Druid, CharClass.Fighter }, new CharRace[] { CharRace.Elf, CharRace.HalfElf, CharRace.Halfling }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Druid, CharClass.Ranger }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Druid, CharClass.MagicUser }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Druid, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf, CharRace.Halfling }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Fighter, CharClass.MagicUser }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Fighter, CharClass.Illusionist }, new CharRace[] { CharRace.Gnome }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Fighter, CharClass.Thief }, new CharRace[] { CharRace.Dwarf, CharRace.Elf, CharRace.Gnome, CharRace.HalfElf, CharRace.Halfling, CharRace.HalfOrc }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Fighter, CharClass.Assassin }, new CharRace[] { CharRace.Elf, CharRace.HalfElf, CharRace.HalfOrc }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Ranger, CharClass.MagicUser }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.MagicUser, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.MagicUser, CharClass.Assassin }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Illusionist, CharClass.Thief }, new CharRace[] { CharRace.Gnome }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Fighter, CharClass.MagicUser }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.Fighter, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Cleric, CharClass.MagicUser, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
            new MultiClassCatalogEntry(new CharClass[] { CharClass.Fighter, CharClass.MagicUser, CharClass.Thief }, new CharRace[] { CharRace.Elf, CharRace.HalfElf }),
        };

        /// <summary>
        /// Armor types as positional ArmorCatalogEntry rows: a name, an int that never rises down
        /// the list (8 for leather to 1 for full plate), a second int, a double, an ArmorBulk,
        /// another int, four values, a bool and the allowed classes. The four values are non-zero
        /// only for field plate (12, 1, 100.0, 10) and full plate (26, 2, 200.0, 16). No row lists
        /// MagicUser, Illusionist or Monk. Druid appears only under leather, and Paladin and
        /// Cavalier are absent from leather and studded leather.
        /// </summary>
        public ArmorCatalogEntry[] armorCatalog = new ArmorCatalogEntry[]
        {
            new ArmorCatalogEntry("leather", 8, 150, 5.0d, ArmorBulk.Non, 12, 0, 0, 0.0d, 0, true, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.ExRanger, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new ArmorCatalogEntry("studded leather", 7, 200, 15.0d, ArmorBulk.Fairly, 9, 0, 0, 0.0d, 0, true, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cleric, CharClass.Fighter, CharClass.Ranger, CharClass.ExRanger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new ArmorCatalogEntry("ring mail", 7, 250, 30.0d, ArmorBulk.Fairly, 9, 0, 0, 0.0d, 0, true, new CharClass[]{ CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("scale mail", 6, 400, 45.0d, ArmorBulk.Fairly, 6, 0, 0, 0.0d, 0, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("chain mail", 5, 300, 75.0d, ArmorBulk.Fairly, 9, 0, 0, 0.0d, 0, true, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("elfin chain mail", 5, 150, 0.0d, ArmorBulk.Non, 12, 0, 0, 0.0d, 0, true, new CharClass[]{ CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new ArmorCatalogEntry("splint mail", 4, 400, 80.0d, ArmorBulk.Bulky, 6, 0, 0, 0.0d, 0, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("bronze plate mail", 4, 450, 100.0d, ArmorBulk.Bulky, 6, 0, 0, 0.0d, 0, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("plate mail", 3, 450, 400.0d, ArmorBulk.Bulky, 6, 0, 0, 0.0d, 0, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("field plate", 2, 550, 2000.0d, ArmorBulk.Fairly, 6, 12, 1, 100.0d, 10, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ArmorCatalogEntry("full plate", 1, 650, 4000.0d, ArmorBulk.Fairly, 6, 26, 2, 200.0d, 16, false, new CharClass[]{ CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
        };

        /// <summary>
        /// Current stat values, seven slots indexed like StatName, so index 0 is Strength and index
        /// 6 is Comeliness. A new int array starts zeroed, so every stat reads 0 until other code
        /// writes it. The seven-value arrays in the race rows match this length. The six-value
        /// arrays in the class and race rows stop one short and have no slot at index 6.
        /// </summary>
        public int[] stats = new int[7];

        /// <summary>
        /// Display names for the stat slots, in the same order as stats and exceptionalStats. All
        /// three arrays have length 7, and one index picks a stat, its name and its
        /// exceptionalStats slot together. Adding or reordering a stat therefore means changing all
        /// three, plus the seven-value arrays in races. The field is public and not readonly, so
        /// other code can replace or edit it.
        /// </summary>
        public string[] StatName = new string[]{
            "Strength", "Intelligence", "Wisdom", "Dexterity", "Constitution", "Charisma", "Comeliness"
        };

        /// <summary>
        /// Parallel to stats: seven slots that start at 0 and are indexed the same way, so
        /// exceptionalStats[0] sits beside stats[0], Strength. Being a separate array, it keeps its
        /// values when stats is reassigned.
        /// </summary>
        public int[] exceptionalStats = new int[7];

        /// <summary>
        /// The character's alignment, Neutral until changed. Each class row lists the Alignment
        /// values it accepts: druid accepts only Neutral and paladin only LawfulGood, so this
        /// default fits a druid but not a paladin. Cavalier, thief and assassin also give a second
        /// list, which holds exactly the alignments missing from the first, so the two lists
        /// together cover all nine. Cavalier's second list is the three evil ones, thief's the
        /// three good ones and assassin's the six non-evil ones.
        /// </summary>
        public Alignment alignment = Alignment.Neutral;

        /// <summary>
        /// Weapons held, empty at construction. Items are Weapon objects, a different type from the
        /// WeaponCatalogEntry rows in weaponCatalog, so adding a catalog row does not add anything
        /// here. The list is public and mutable, and code reading it must cope with zero items.
        /// </summary>
        public List<Weapon> weapons = new List<Weapon>();

        /// <summary>
        /// Shields held, empty at construction. Items are Shield objects rather than
        /// ShieldCatalogEntry rows, mirroring how weapons relates to weaponCatalog, and code that
        /// reads the list must cope with zero entries.
        /// </summary>
        public List<Shield> shields = new List<Shield>();

        /// <summary>
        /// General magic items held, an empty list at construction. Unlike weapons and shields, it
        /// has no matching catalog array declared alongside it.
        /// </summary>
        public List<GeneralMagicItem> magicItems = new List<GeneralMagicItem>();

        /// <summary>
        /// Poisons held, mapping each WeaponPoison kind to an int. A Dictionary keeps one value per
        /// key, so Add on a kind already present throws ArgumentException and the indexer must be
        /// used to change that value. Reading a kind never added through the indexer throws
        /// KeyNotFoundException, which TryGetValue avoids. Full and half strength are separate keys
        /// (WeaponPoison.A versus WeaponPoison.A_halfStrength), so their values never merge.
        /// </summary>
        public Dictionary<WeaponPoison, int> poisons = new Dictionary<WeaponPoison, int>();

        /// <summary>
        /// Race rules as positional RaceCatalogEntry rows: a name, two six-value arrays, a
        /// seven-value array sized like stats, and the classes the race may take. In the six-value
        /// arrays the first never exceeds the second at any index (dwarf: 8 against 18 at index 0,
        /// 12 against 19 at index 4). Human's seven-value array is new int[7], all zeros, while the
        /// other races hold small signed values such as half-orc's -3 at index 6. Only the human
        /// row lists Monk or Barbarian, and only human and half-elf list Bard.
        /// </summary>
        public RaceCatalogEntry[] races = new RaceCatalogEntry[]
        {
            new RaceCatalogEntry("human", new int[] { 1, 1, 1, 1, 1, 1 }, new int[] { 18, 18, 18, 19, 19, 18 }, new int[7], new CharClass[] { CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Illusionist, CharClass.MagicUser, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat, CharClass.ExRanger }),
            new RaceCatalogEntry("dwarf", new int[] { 8, 3, 3, 3, 12, 3 }, new int[] { 18, 18, 18, 17, 19, 16 }, new int[] { 0, 0, 0, 0, 1, -1, -1 }, new CharClass[] { CharClass.Assassin, CharClass.Cleric, CharClass.Fighter, CharClass.Thief, CharClass.ThiefAcrobat }),
            new RaceCatalogEntry("elf", new int[] { 3, 8, 3, 7, 6, 8 }, new int[] { 18, 18, 18, 19, 18, 18 }, new int[] { 0, 0, 0, 1, -1, 0, 2 }, new CharClass[] { CharClass.Assassin, CharClass.Cavalier, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Ranger, CharClass.ExRanger, CharClass.MagicUser, CharClass.Thief, CharClass.ThiefAcrobat }),
            new RaceCatalogEntry("gnome", new int[] { 6, 7, 3, 3, 8, 3 }, new int[] { 18, 18, 18, 18, 18, 18 }, new int[] { 0, 0, 0, 0, 0, 0, -1 }, new CharClass[] { CharClass.Assassin, CharClass.Cleric, CharClass.Fighter, CharClass.Illusionist, CharClass.Thief, CharClass.ThiefAcrobat }),
            new RaceCatalogEntry("half-elf", new int[] { 3, 4, 3, 6, 6, 3 }, new int[] { 18, 18, 18, 18, 18, 18 }, new int[] { 0, 0, 0, 0, 0, 0, 1 }, new CharClass[] { CharClass.Assassin, CharClass.Bard, CharClass.Cavalier, CharClass.Paladin, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.MagicUser, CharClass.Ranger, CharClass.ExRanger, CharClass.Thief, CharClass.ThiefAcrobat }),
            new RaceCatalogEntry("halfling", new int[] { 6, 6, 3, 8, 10, 3 }, new int[] { 17, 18, 17, 18, 19, 18 }, new int[] { -1, 0, 0, 1, 0, 0, 0 }, new CharClass[] { CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Thief, CharClass.ThiefAcrobat }),
            new RaceCatalogEntry("half-orc", new int[] { 6, 3, 3, 3, 13, 3 }, new int[] { 18, 17, 14, 14, 19, 12 }, new int[] { 1, 0, 0, 0, 1, -2, -3 }, new CharClass[] { CharClass.Assassin, CharClass.Cleric, CharClass.Fighter, CharClass.Thief, CharClass.ThiefAcrobat }),
        };

        /// <summary>
        /// Injuries on the character, an empty list at construction. It has no access modifier, so
        /// it is private, unlike the public fields around it: only MasterGame's own code, in any of
        /// its partial declarations, can read or change it.
        /// </summary>
        List<Injury> injuries = new List<Injury>();

        /// <summary>
        /// Monsters list, starting empty. It is a distinct List from allMonstersThisCombat, so
        /// removing a monster here leaves it in that list, and clearing one does not clear the
        /// other.
        /// </summary>
        public List<Monster> monsters = new List<Monster>();

        /// <summary>
        /// Second, independent list of monsters, also starting empty. Nothing in these initializers
        /// ties it to monsters, so if the two are meant to agree, every add must go to both lists.
        /// A monster removed from monsters can still remain here.
        /// </summary>
        public List<Monster> allMonstersThisCombat = new List<Monster>();

        /// <summary>
        /// Lasting effects, an empty list at construction; each MasterGame gets its own list, so
        /// effects held by one instance are not seen by another.
        /// </summary>
        public List<LastingEffect> lastingEffects = new List<LastingEffect>();

        /// <summary>
        /// Dungeon level, starting at 1 rather than 0.
        /// </summary>
        public int dungeonLevel = 1;

        /// <summary>
        /// Cleric spells by level: seven outer slots, each null until a level array is assigned.
        /// The cleric and paladin spell tables in classCatalog name Cleric levels 1 to 7. Those fit
        /// these seven slots only when level L is read at index L - 1 (level 7 at index 6), and a
        /// level-8 entry would have no slot.
        /// </summary>
        public SpellCatalogEntry[][] spellCatalogCleric = new SpellCatalogEntry[7][];
        /// <summary>
        /// Druid spells by level, seven outer slots that start null. Druid entries come from the
        /// druid, ranger and bard spell tables, which reach levels 7, 3 and 5. The druid table
        /// lists Druid 1 twice at position 1, and level 6 twice and level 7 three times at position
        /// 15. A slot is therefore a list that can repeat the same class and level, and counting
        /// entries per level must include the duplicates.
        /// </summary>
        public SpellCatalogEntry[][] spellCatalogDruid = new SpellCatalogEntry[7][];
        /// <summary>
        /// Magic-user spells by level, nine outer slots rather than seven, all null until assigned.
        /// The magic-user table in classCatalog reaches level 9, the highest of any class, while
        /// the ranger's MagicUser entries stop at level 2. The ranger table alternates Druid and
        /// MagicUser entries from position 8 to 15 (Druid 1, MagicUser 1, Druid 1, MagicUser 1,
        /// then the same at level 2).
        /// </summary>
        public SpellCatalogEntry[][] spellCatalogMagicUser = new SpellCatalogEntry[9][];
        /// <summary>
        /// Illusionist spells by level, seven outer slots starting null; the illusionist table in
        /// classCatalog names levels 1 to 7. Nulls in the class spell tables are not only leading
        /// ones: paladin's table begins with nine and ranger's with eight. The illusionist table
        /// also has a null at position 17 between filled slots, so code walking any of these tables
        /// must check each slot for null.
        /// </summary>
        public SpellCatalogEntry[][] spellCatalogIllusionist = new SpellCatalogEntry[7][];

        /// <summary>
        /// Shield types as ShieldCatalogEntry rows: a name, an int that never falls down the list
        /// (1, 1, 1, 2, 3), a second int, a double, an ArmorBulk and the allowed classes. The
        /// ArmorBulk rises with that int: Non for the three rows with 1, Fairly for 2, Bulky for 3.
        /// The first row writes its double as 1.0 without the d suffix, which is still a double
        /// literal. Druid appears only in the first row, and no row lists Thief, ThiefAcrobat,
        /// Bard, MagicUser, Illusionist or Monk.
        /// </summary>
        public ShieldCatalogEntry[] shieldCatalog = new ShieldCatalogEntry[]
        {
            new ShieldCatalogEntry("small, wooden", 1, 30, 1.0, ArmorBulk.Non, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ShieldCatalogEntry("buckler", 1, 30, 5.0d, ArmorBulk.Non, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ShieldCatalogEntry("small", 1, 50, 10.0d, ArmorBulk.Non, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ShieldCatalogEntry("", 2, 80, 12.0d, ArmorBulk.Fairly, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new ShieldCatalogEntry("large", 3, 100, 15.0d, ArmorBulk.Bulky, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
        };

        /// <summary>
        /// List of Spell objects, empty at construction. It is a separate List from castSpells, so
        /// an item added to one does not appear in the other, and moving a spell across takes a
        /// remove and an add.
        /// </summary>
        public List<Spell> spells = new List<Spell>();
        /// <summary>
        /// Second list of Spell objects, kept apart from spells and also empty at construction. The
        /// same Spell object can be held in both lists at once.
        /// </summary>
        public List<Spell> castSpells = new List<Spell>();

        /// <summary>
        /// Weapon types as WeaponCatalogEntry rows: a name, two DieType values, an int, a double,
        /// three bools and the allowed classes. Quarterstaff and club give the double as 1.5d /
        /// 100.0d, which evaluates to 0.015. The second bool is true only for the heavy lance, and
        /// the third only for short and long sword. Every row listing Cleric has its first bool
        /// true, but the two military picks and the morning star also have it true without listing
        /// Cleric.
        /// </summary>
        public WeaponCatalogEntry[] weaponCatalog = new WeaponCatalogEntry[]
        {
            new WeaponCatalogEntry("dagger", DieType.d4, DieType.d3, 10, 2.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Druid, CharClass.Fighter, CharClass.ExRanger, CharClass.Illusionist, CharClass.MagicUser, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("short sword", DieType.d6, DieType.d8, 35, 8.0d, false, false, true, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("long sword", DieType.d8, DieType.d12, 60, 15.0d, false, false, true, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("two handed sword", DieType.d10, DieType.d6x3, 250, 30.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Paladin, CharClass.Ranger } ),
            new WeaponCatalogEntry("heavy lance", DieType.d4x2_1, DieType.d6x3, 150, 15.0d, false, true, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Paladin, CharClass.Ranger } ),
            new WeaponCatalogEntry("quarterstaff", DieType.d6, DieType.d6, 50, 1.5d / 100.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.ExRanger, CharClass.Illusionist, CharClass.MagicUser, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("horseman's mace", DieType.d6, DieType.d4, 50, 4.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("footman's mace", DieType.d6_1, DieType.d6, 100, 8.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("horseman's flail", DieType.d4_1, DieType.d4_1, 35, 3.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("footman's flail", DieType.d6_1, DieType.d4x2, 150, 8.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("horseman's military pick", DieType.d4_1, DieType.d4, 40, 5.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("footman's military pick", DieType.d6_1, DieType.d4x2, 60, 8.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("scimitar", DieType.d8, DieType.d8, 40, 15.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Druid, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("club", DieType.d6, DieType.d3, 30, 1.5d / 100.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cleric, CharClass.Cavalier, CharClass.Druid, CharClass.Fighter, CharClass.ExRanger, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("hammer", DieType.d4_1, DieType.d4, 50, 1.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Cavalier, CharClass.Cleric, CharClass.Druid, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("falchion", DieType.d6_1, DieType.d4x2, 70, 10.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("spear", DieType.d6, DieType.d8, 50, 1.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Druid, CharClass.Fighter, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("javelin", DieType.d6, DieType.d6, 20, 0.5d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("knife", DieType.d3, DieType.d2, 6, 1.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Illusionist, CharClass.MagicUser, CharClass.Monk, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("broad sword", DieType.d4x2, DieType.d6_1, 75, 10.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.ExRanger, CharClass.Paladin, CharClass.Ranger, CharClass.Thief, CharClass.ThiefAcrobat } ),
            new WeaponCatalogEntry("bastard sword", DieType.d4x2, DieType.d8x2, 100, 25.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("hand axe", DieType.d6, DieType.d4, 50, 1.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Monk, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("battle axe", DieType.d8, DieType.d4, 75, 5.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("morning star", DieType.d4x2, DieType.d6_1, 150, 5.0d, true, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
            new WeaponCatalogEntry("trident", DieType.d6_1, DieType.d4x3, 50, 4.0d, false, false, false, new CharClass[]{ CharClass.Assassin, CharClass.Barbarian, CharClass.Bard, CharClass.Cavalier, CharClass.Fighter, CharClass.Paladin, CharClass.Ranger, CharClass.ExRanger } ),
        };

        /// <summary>
        /// Weapon poisons keyed by WeaponPoison. Each full-strength row (A to D) names its
        /// half-strength kind in the last argument, and every half-strength row names
        /// WeaponPoison.None there, so following that link from any row stops after at most one
        /// step. The int after the name in a half row is the full row's value halved with integer
        /// division (15 / 2 = 7, 25 / 2 = 12, 35 / 2 = 17), while D keeps int.MaxValue in both
        /// rows. Half rows carry 0.0 in the double.
        /// </summary>
        public WeaponPoisonCatalogEntry[] weaponPoisonCatalog = new WeaponPoisonCatalogEntry[]
        {
            new WeaponPoisonCatalogEntry(WeaponPoison.A, "A", 15, 10.0d, DieType.d4_1, 4, WeaponPoison.A_halfStrength),
            new WeaponPoisonCatalogEntry(WeaponPoison.B, "B", 25, 75.0d, DieType.d3, 3, WeaponPoison.B_halfStrength),
            new WeaponPoisonCatalogEntry(WeaponPoison.C, "C", 35, 600.0d, DieType.d1, 2, WeaponPoison.C_halfStrength),
            new WeaponPoisonCatalogEntry(WeaponPoison.D, "D", int.MaxValue, 1500.0d, DieType.None, 1, WeaponPoison.D_halfStrength),
            new WeaponPoisonCatalogEntry(WeaponPoison.A_halfStrength, "A (half strength)", 7, 0.0d, DieType.d4_1, 4, WeaponPoison.None),
            new WeaponPoisonCatalogEntry(WeaponPoison.B_halfStrength, "B (half strength)", 12, 0.0d, DieType.d3, 3, WeaponPoison.None),
            new WeaponPoisonCatalogEntry(WeaponPoison.C_halfStrength, "C (half strength)", 17, 0.0d, DieType.d1, 2, WeaponPoison.None),
            new WeaponPoisonCatalogEntry(WeaponPoison.D_halfStrength, "D (half strength)", int.MaxValue, 0.0d, DieType.None, 4, WeaponPoison.None),
        };

        /// <summary>
        /// Private, so a MasterGame can be created only by code inside the class. All field
        /// initializers, in every partial declaration, run before this body, so the catalogs, lists
        /// and zeroed arrays already exist when the three Populate methods are called in this
        /// order.
        /// </summary>
        private MasterGame()
        {
            // First setup call. At this point monsters, allMonstersThisCombat and lastingEffects
            // are empty lists, stats are all zero and dungeonLevel is 1.
            PopulateMonsterCatalog();
            // Runs second. Like the call before it, it works on a MasterGame whose inline catalogs
            // (classes, races, armor, shields, weapons, poisons) are already fully built.
            PopulateClassAbilityCatalog();
            // Runs last. Until level arrays are assigned to spellCatalogCleric, spellCatalogDruid,
            // spellCatalogMagicUser and spellCatalogIllusionist, their slots are null, so the two
            // earlier calls see null for every level unless they assign slots themselves.
            PopulateSpellCatalogs();
        }
    }
}
