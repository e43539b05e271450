/*
 * Fills MasterGame's four spell catalogs, spellCatalogCleric, spellCatalogDruid,
 * spellCatalogMagicUser and spellCatalogIllusionist, with SpellCatalogEntry records, one inner
 * array per outer slot. Each record takes eight arguments in a fixed order: a spell name, a
 * Spell.Cast delegate wrapping a Cast_ method, a first flag, a second flag, a whole number, a
 * floating value, a second name and an eighth string. The outer arrays are declared and sized
 * outside this method, so they must exist before PopulateSpellCatalogs runs. Nothing here checks
 * the data, so each argument reaches later readers exactly as written.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame: Object
	{

		/// <summary>
		/// Takes no input and returns nothing; it only assigns into the four catalog fields. It
		/// writes slots 0 to 6 of the cleric, druid and illusionist arrays and slots 0 to 8 of the
		/// magic-user array. Each outer array must therefore be non-null and at least that long, or
		/// the assignment throws NullReferenceException or IndexOutOfRangeException and every later
		/// slot keeps its old value. Each call builds new inner arrays and entries and replaces
		/// what the slots held, while references taken earlier still point at the old arrays. The
		/// slots can be filled in any order, since no table reads another.
		/// </summary>
		void PopulateSpellCatalogs ()
		{
			// Cleric slot 0 holds twenty entries, indices 0 to 19, sorted alphabetically by name.
			// Nine have a true first flag: bless, create water, cure light wounds, detect evil,
			// endure cold, light, protection from evil, purify food and drink, and remove fear.
			// Each of the nine has a non-empty second name, such as "curse" for bless. Four have a
			// false second flag: command, penetrate disguise, portent and sanctuary. The whole
			// number runs from 1 (command) to 600 (ceremony), every float is 0.0F and every eighth
			// string is empty. Ceremony matches druid slot 0's ceremony in every argument.
			spellCatalogCleric[0] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("bless", new Spell.Cast (Cast_Bless), true, true, 10, 0.0F, "curse", ""),
				new SpellCatalogEntry ("ceremony", new Spell.Cast (Cast_Ceremony), false, true, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("combine", new Spell.Cast (Cast_Combine), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("command", new Spell.Cast (Cast_Command), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("create water", new Spell.Cast (Cast_CreateWater), true, true, 10, 0.0F, "destroy water", ""),
				new SpellCatalogEntry ("cure light wounds", new Spell.Cast (Cast_CureLightWounds), true, true, 5, 0.0F, "cause light wounds", ""),
				new SpellCatalogEntry ("detect evil", new Spell.Cast (Cast_DetectEvil), true, true, 10, 0.0F, "detect good", ""),
				new SpellCatalogEntry ("detect magic", new Spell.Cast (Cast_DetectMagic), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("endure cold", new Spell.Cast (Cast_EndureCold), true, true, 10, 0.0F, "endure heat", ""),
				new SpellCatalogEntry ("invisibility to undead", new Spell.Cast (Cast_InvisibilityToUndead), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("light", new Spell.Cast (Cast_Light), true, true, 4, 0.0F, "darkness", ""),
				new SpellCatalogEntry ("magic stone", new Spell.Cast (Cast_MagicStone), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("penetrate disguise", new Spell.Cast (Cast_PenetrateDisguise), false, false, 20, 0.0F, "", ""),
				new SpellCatalogEntry ("portent", new Spell.Cast (Cast_Portent), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("precipitation", new Spell.Cast (Cast_Precipitation), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from evil", new Spell.Cast (Cast_ProtectionFromEvil), true, true, 4, 0.0F, "protection from good", ""),
				new SpellCatalogEntry ("purify food and drink", new Spell.Cast (Cast_PurifyFoodAndDrink), true, true, 10, 0.0F, "putrify food and drink", ""),
				new SpellCatalogEntry ("remove fear", new Spell.Cast (Cast_RemoveFear), true, true, 4, 0.0F, "cause fear", ""),
				new SpellCatalogEntry ("resist cold", new Spell.Cast (Cast_ResistCold), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("sanctuary", new Spell.Cast (Cast_Sanctuary), false, false, 4, 0.0F, "", "")
			};
			// Cleric slot 1 holds twenty entries, indices 0 to 19. Only detect charm and know
			// alignment have a true first flag, and each has a second name. Know alignment pairs
			// that true first flag with a false second flag, so the two flags are set
			// independently. Eight entries have a true second flag: aid, augury, chant, detect
			// charm, find traps, holy symbol, messenger and resist fire. The whole number runs
			// from 1 (slow poison) to 100 (chant, holy symbol). Magic-user slot 1 repeats know
			// alignment with the same arguments. Druid slot 2 lists it with false, false, 5 and an
			// empty second name.
			spellCatalogCleric[1] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("aid", new Spell.Cast (Cast_Aid), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("augury", new Spell.Cast (Cast_Augury), false, true, 20, 0.0F, "", ""),
				new SpellCatalogEntry ("chant", new Spell.Cast (Cast_Chant), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("detect charm", new Spell.Cast (Cast_DetectCharm), true, true, 10, 0.0F, "protection from charm detection", ""),
				new SpellCatalogEntry ("detect life", new Spell.Cast (Cast_DetectLife), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("dust devil", new Spell.Cast (Cast_DustDevil), false, false, 30, 0.0F, "", ""),
				new SpellCatalogEntry ("enthrall", new Spell.Cast (Cast_Enthrall), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("find traps", new Spell.Cast (Cast_FindTraps), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("hold person", new Spell.Cast (Cast_HoldPerson), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("holy symbol", new Spell.Cast (Cast_HolySymbol), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("know alignment", new Spell.Cast (Cast_KnowAlignment), true, false, 10, 0.0F, "obscure alignment", ""),
				new SpellCatalogEntry ("messenger", new Spell.Cast (Cast_Messenger), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("resist fire", new Spell.Cast (Cast_ResistFire), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("silence 15' radius", new Spell.Cast (Cast_Silence15FootRadius), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("slow poison", new Spell.Cast (Cast_SlowPoison), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("snake charm", new Spell.Cast (Cast_SnakeCharm), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("speak with animals", new Spell.Cast (Cast_SpeakWithAnimals), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("spiritual hammer", new Spell.Cast (Cast_SpiritualHammer), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("withdraw", new Spell.Cast (Cast_Withdraw), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("wyvern watch", new Spell.Cast (Cast_WyvernWatch), false, false, 5, 0.0F, "", "")
			};
			// Cleric slot 2 holds twenty entries, indices 0 to 19. The comma after the last entry
			// is legal in a C# array initializer and adds no element. Flame walk is the only entry
			// here with a non-zero float, 500.0F, and the eighth string "powdered rubies". Six
			// entries have a true first flag: continual light, cure blindness, cure disease,
			// locate object, remove curse and remove paralysis. The whole number runs from 2
			// (feign death, glyph of warding) to 100 (create food & water, cure disease, locate
			// object, speak with dead). Feign death recurs with 3 in druid slot 1 and with 1 in
			// magic-user slot 2.
			spellCatalogCleric[2] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("animate dead", new Spell.Cast (Cast_AnimateDead), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("cloudburst", new Spell.Cast (Cast_Cloudburst), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("continual light", new Spell.Cast (Cast_ContinualLight), true, false, 6, 0.0F, "continual darkness", ""),
				new SpellCatalogEntry ("create food & water", new Spell.Cast (Cast_CreateFoodAndWater), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("cure blindness", new Spell.Cast (Cast_CureBlindness), true, false, 10, 0.0F, "cause blindness", ""),
				new SpellCatalogEntry ("cure disease", new Spell.Cast (Cast_CureDisease), true, true, 100, 0.0F, "cause disease", ""),
				new SpellCatalogEntry ("death's door", new Spell.Cast (Cast_DeathsDoor), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel magic", new Spell.Cast (Cast_DispelMagic), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("feign death", new Spell.Cast (Cast_FeignDeath), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("flame walk", new Spell.Cast (Cast_FlameWalk), false, true, 5, 500.0F, "", "powdered rubies"),
				new SpellCatalogEntry ("glyph of warding", new Spell.Cast (Cast_GlyphOfWarding), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("locate object", new Spell.Cast (Cast_LocateObject), true, true, 100, 0.0F, "obscure object", ""),
				new SpellCatalogEntry ("magical vestment", new Spell.Cast (Cast_MagicalVestment), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("meld into stone", new Spell.Cast (Cast_MeldIntoStone), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("negative plane protection", new Spell.Cast (Cast_NegativePlaneProtection), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("prayer", new Spell.Cast (Cast_Prayer), false, true, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("remove curse", new Spell.Cast (Cast_RemoveCurse), true, false, 6, 0.0F, "bestow curse", ""),
				new SpellCatalogEntry ("remove paralysis", new Spell.Cast (Cast_RemoveParalysis), true, false, 6, 0.0F, "cause paralysis", ""),
				new SpellCatalogEntry ("speak with dead", new Spell.Cast (Cast_SpeakWithDead), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("water walk", new Spell.Cast (Cast_WaterWalk), false, true, 7, 0.0F, "", ""),
			};
			// Cleric slot 3 holds sixteen entries, indices 0 to 15. Ten have a true first flag,
			// more than any other cleric slot: abjure, cloak of fear, cure serious wounds, detect
			// lie, giant insect, lower water, neutralize poison, protection from evil 10' radius,
			// sticks to snakes and tongues. Each of these has a second name, such as "implore" for
			// abjure. The whole number runs from 6 (cloak of fear) to 100 (divination, exorcise,
			// imbue with spell ability, lower water, speak with plants). Lower water matches
			// magic-user slot 5 in every argument, and sticks to snakes matches druid slot 4.
			// Tongues has 7 here and 3 in magic-user slot 2.
			spellCatalogCleric[3] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("abjure", new Spell.Cast (Cast_Abjure), true, false, 10, 0.0F, "implore", ""),
				new SpellCatalogEntry ("cloak of fear", new Spell.Cast (Cast_CloakOfFear), true, false, 6, 0.0F, "cloak of bravery", ""),
				new SpellCatalogEntry ("cure serious wounds", new Spell.Cast (Cast_CureSeriousWounds), true, true, 7, 0.0F, "cause serious wounds", ""),
				new SpellCatalogEntry ("detect lie", new Spell.Cast (Cast_DetectLie), true, false, 7, 0.0F, "undetectable lie", ""),
				new SpellCatalogEntry ("divination", new Spell.Cast (Cast_Divination), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("exorcise", new Spell.Cast (Cast_Exorcise), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("giant insect", new Spell.Cast (Cast_GiantInsect), true, false, 10, 0.0F, "shrink insect", ""),
				new SpellCatalogEntry ("imbue with spell ability", new Spell.Cast (Cast_ImbueWithSpellAbility), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("lower water", new Spell.Cast (Cast_LowerWater), true, true, 100, 0.0F, "raise water", ""),
				new SpellCatalogEntry ("neutralize poison", new Spell.Cast (Cast_NeutralizePoison), true, true, 7, 0.0F, "poison", ""),
				new SpellCatalogEntry ("protection from evil 10' radius", new Spell.Cast (Cast_ProtectionFromEvil10FootRadius), true, true, 7, 0.0F, "protection from good 10' radius", ""),
				new SpellCatalogEntry ("speak with plants", new Spell.Cast (Cast_SpeakWithPlants), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("spell immunity", new Spell.Cast (Cast_SpellImmunity), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("spike growth", new Spell.Cast (Cast_SpikeGrowth), false, true, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("sticks to snakes", new Spell.Cast (Cast_SticksToSnakes), true, false, 7, 0.0F, "snakes to sticks", ""),
				new SpellCatalogEntry ("tongues", new Spell.Cast (Cast_Tongues), true, false, 7, 0.0F, "reverse tongues", "")
			};
			// Cleric slot 4 holds sixteen entries, indices 0 to 15. Rainbow is the only entry with
			// a non-zero float, 1000.0F, which it pairs with a whole number of 7 and the eighth
			// string "rainbow-blessed diamond". Three entries have a true first flag: cure
			// critical wounds, dispel evil and raise dead, whose second name is "slay living". The
			// whole number runs from 1 (air walk) to 500 (magic font). Insect plague and spike
			// stones repeat druid slot 4's entries in every argument. Druid slot 5 lists cure
			// critical wounds with a false first flag and an empty second name.
			spellCatalogCleric[4] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("air walk", new Spell.Cast (Cast_AirWalk), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("animate dead monsters", new Spell.Cast (Cast_AnimateDeadMonsters), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("atonement", new Spell.Cast (Cast_Atonement), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("commune", new Spell.Cast (Cast_Commune), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("cure critical wounds", new Spell.Cast (Cast_CureCriticalWounds), true, true, 8, 0.0F, "cause critical wounds", ""),
				new SpellCatalogEntry ("dispel evil", new Spell.Cast (Cast_DispelEvil), true, false, 8, 0.0F, "dispel good", ""),
				new SpellCatalogEntry ("flame strike", new Spell.Cast (Cast_FlameStrike), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("golem", new Spell.Cast (Cast_Golem), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("insect plague", new Spell.Cast (Cast_InsectPlague), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("magic font", new Spell.Cast (Cast_MagicFont), false, true, 500, 0.0F, "", ""),
				new SpellCatalogEntry ("plane shift", new Spell.Cast (Cast_PlaneShift), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("quest", new Spell.Cast (Cast_Quest), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("rainbow", new Spell.Cast (Cast_Rainbow), false, false, 7, 1000.0F, "", "rainbow-blessed diamond"),
				new SpellCatalogEntry ("raise dead", new Spell.Cast (Cast_RaiseDead), true, false, 10, 0.0F, "slay living", ""),
				new SpellCatalogEntry ("spike stones", new Spell.Cast (Cast_SpikeStones), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("true seeing", new Spell.Cast (Cast_TrueSeeing), false, true, 8, 0.0F, "", "")
			};
			// Cleric slot 5 holds twelve entries, indices 0 to 11. Only find the path ("lose the
			// path") and heal ("harm") have a true first flag. Seven have a true second flag:
			// aerial servant, forbiddance, heal, heroes' feast, part water, stone tell and word of
			// recall. The whole number runs from 1 (word of recall) to 100 (heroes' feast, part
			// water, stone tell), and most of the rest are 9. Every float is 0.0F and every eighth
			// string is empty. Part water matches magic-user slot 5 in every argument. Conjure
			// animals has 9 here and 6 in illusionist slot 5.
			spellCatalogCleric[5] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("aerial servant", new Spell.Cast (Cast_AerialServant), false, true, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("animate object", new Spell.Cast (Cast_AnimateObject), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("blade barrier", new Spell.Cast (Cast_BladeBarrier), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("conjure animals", new Spell.Cast (Cast_ConjureAnimals), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("find the path", new Spell.Cast (Cast_FindThePath), true, false, 30, 0.0F, "lose the path", ""),
				new SpellCatalogEntry ("forbiddance", new Spell.Cast (Cast_Forbiddance), false, true, 60, 0.0F, "", ""),
				new SpellCatalogEntry ("heal", new Spell.Cast (Cast_Heal), true, true, 10, 0.0F, "harm", ""),
				new SpellCatalogEntry ("heroes' feast", new Spell.Cast (Cast_HeroesFeast), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("part water", new Spell.Cast (Cast_PartWater), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("speak with monsters", new Spell.Cast (Cast_SpeakWithMonsters), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("stone tell", new Spell.Cast (Cast_StoneTell), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("word of recall", new Spell.Cast (Cast_WordOfRecall), false, true, 1, 0.0F, "", "")
			};
			// Cleric slot 6 holds twelve entries, indices 0 to 11. Succor has 14400, the largest
			// whole number in any cleric slot. It also has the slot's only non-zero float,
			// 2000.0F, with the eighth string "specially prepared object". Magic-user slot 8 has
			// its own succor: a false second flag, 5000.0F and "gems". Four entries have a true
			// first flag: regenerate ("wither"), restoration ("energy drain"), resurrection
			// ("destruction") and succor. The whole number starts at 1 (holy (unholy) word).
			// Astral spell has 300 here and in illusionist slot 6, but 9 in magic-user slot 8,
			// where "energy drain" is also an entry name.
			spellCatalogCleric[6] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("astral spell", new Spell.Cast (Cast_AstralSpell), false, true, 300, 0.0F, "", ""),
				new SpellCatalogEntry ("control weather", new Spell.Cast (Cast_ControlWeather), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("earthquake", new Spell.Cast (Cast_Earthquake), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("exaction", new Spell.Cast (Cast_Exaction), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("gate", new Spell.Cast (Cast_Gate), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("holy (unholy) word", new Spell.Cast (Cast_HolyUnholyWord), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("regenerate", new Spell.Cast (Cast_Regenerate), true, true, 30, 0.0F, "wither", ""),
				new SpellCatalogEntry ("restoration", new Spell.Cast (Cast_Restoration), true, true, 30, 0.0F, "energy drain", ""),
				new SpellCatalogEntry ("resurrection", new Spell.Cast (Cast_Resurrection), true, false, 100, 0.0F, "destruction", ""),
				new SpellCatalogEntry ("succor", new Spell.Cast (Cast_Succor), true, true, 14400, 2000.0F, "reverse succor", "specially prepared object"),
				new SpellCatalogEntry ("symbol", new Spell.Cast (Cast_Symbol), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("wind walk", new Spell.Cast (Cast_WindWalk), false, false, 10, 0.0F, "", "")
			};
			// Druid slot 0 holds sixteen entries, indices 0 to 15. Purify water is the only entry
			// with a true first flag, and its second name is "contaminate water". Four entries
			// have a true second flag: ceremony, detect balance, detect magic, and detect snares
			// and pits. The whole number runs from 1 (detect balance, shillelag) to 600 (animal
			// friendship, ceremony). Precipitation shows how one name carries different values per
			// catalog: false, false, 3 here, false, true, 3 in cleric slot 0, and false, false, 1
			// in magic-user slot 0. Detect magic has 3 here, 10 in cleric slot 0 and 2 in
			// illusionist slot 1.
			spellCatalogDruid[0] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("animal friendship", new Spell.Cast (Cast_AnimalFriendship), false, false, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("ceremony", new Spell.Cast (Cast_Ceremony), false, true, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("detect balance", new Spell.Cast (Cast_DetectBalance), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("detect magic", new Spell.Cast (Cast_DetectMagic), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("detect poison", new Spell.Cast (Cast_DetectPoison), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("detect snares and pits", new Spell.Cast (Cast_DetectSnaresAndPits), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("entangle", new Spell.Cast (Cast_Entangle), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("faerie fire", new Spell.Cast (Cast_FaerieFire), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("invisibility to animals", new Spell.Cast (Cast_InvisibilityToAnimals), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("locate animals", new Spell.Cast (Cast_LocateAnimals), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("pass without trace", new Spell.Cast (Cast_PassWithoutTrace), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("precipitation", new Spell.Cast (Cast_Precipitation), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("predict weather", new Spell.Cast (Cast_PredictWeather), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("purify water", new Spell.Cast (Cast_PurifyWater), true, false, 10, 0.0F, "contaminate water", ""),
				new SpellCatalogEntry ("shillelag", new Spell.Cast (Cast_Shillelag), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("speak with animals", new Spell.Cast (Cast_SpeakWithAnimals), false, false, 3, 0.0F, "", "")
			};
			// Druid slot 1 holds sixteen entries, indices 0 to 15. Three entries have a true first
			// flag: cure light wounds, goodberry ("badberry") and heat metal ("chill metal"). The
			// whole number runs from 1 (slow poison) to 1200 (reflecting pool), and most entries
			// sit at 3 or 4. Create water here has false, true, 100 and an empty second name.
			// Cleric slot 0 lists create water as true, true, 10 with "destroy water". Fire trap
			// has 100 here and 30 in magic-user slot 3. Slow poison has a true second flag here
			// and a false one in cleric slot 1.
			spellCatalogDruid[1] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("barkskin", new Spell.Cast (Cast_Barkskin), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("charm person or mammal", new Spell.Cast (Cast_CharmPersonOrMammal), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("create water", new Spell.Cast (Cast_CreateWater), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("cure light wounds", new Spell.Cast (Cast_CureLightWounds), true, true, 4, 0.0F, "cause light wounds", ""),
				new SpellCatalogEntry ("feign death", new Spell.Cast (Cast_FeignDeath), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("fire trap", new Spell.Cast (Cast_FireTrap), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("flame blade", new Spell.Cast (Cast_FlameBlade), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("goodberry", new Spell.Cast (Cast_Goodberry), true, true, 10, 0.0F, "badberry", ""),
				new SpellCatalogEntry ("heat metal", new Spell.Cast (Cast_HeatMetal), true, true, 4, 0.0F, "chill metal", ""),
				new SpellCatalogEntry ("locate plants", new Spell.Cast (Cast_LocatePlants), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("obscurement", new Spell.Cast (Cast_Obscurement), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("produce flame", new Spell.Cast (Cast_ProduceFlame), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("reflecting pool", new Spell.Cast (Cast_ReflectingPool), false, true, 1200, 0.0F, "", ""),
				new SpellCatalogEntry ("slow poison", new Spell.Cast (Cast_SlowPoison), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("trip", new Spell.Cast (Cast_Trip), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("warp wood", new Spell.Cast (Cast_WarpWood), false, true, 4, 0.0F, "", "")
			};
			// Druid slot 2 holds sixteen entries, indices 0 to 15, and ends with a trailing comma
			// that adds no element. Three entries have a true first flag: cure disease, neutralize
			// poison, and water breathing ("air breathing"). The whole number runs from 5, its
			// most common value, to 100 (call lightning), with snare at 30. Stone shape matches
			// magic-user slot 4 in every argument. Cure disease has 10 here and 100 in cleric slot
			// 2. Pyrotechnics has 5 here and 2 in magic-user slot 1. Water breathing has 5 here
			// and 3 in magic-user slot 2.
			spellCatalogDruid[2] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("call lightning", new Spell.Cast (Cast_CallLightning), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("cloudburst", new Spell.Cast (Cast_Cloudburst), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("cure disease", new Spell.Cast (Cast_CureDisease), true, true, 10, 0.0F, "cause disease", ""),
				new SpellCatalogEntry ("hold animal", new Spell.Cast (Cast_HoldAnimal), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("know alignment", new Spell.Cast (Cast_KnowAlignment), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("neutralize poison", new Spell.Cast (Cast_NeutralizePoison), true, true, 5, 0.0F, "poison", ""),
				new SpellCatalogEntry ("plant growth", new Spell.Cast (Cast_PlantGrowth), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from fire", new Spell.Cast (Cast_ProtectionFromFire), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("pyrotechnics", new Spell.Cast (Cast_Pyrotechnics), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("snare", new Spell.Cast (Cast_Snare), false, false, 30, 0.0F, "", ""),
				new SpellCatalogEntry ("spike growth", new Spell.Cast (Cast_SpikeGrowth), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("starshine", new Spell.Cast (Cast_Starshine), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("stone shape", new Spell.Cast (Cast_StoneShape), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("summon insects", new Spell.Cast (Cast_SummonInsects), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("tree", new Spell.Cast (Cast_Tree), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("water breathing", new Spell.Cast (Cast_WaterBreathing), true, true, 5, 0.0F, "air breathing", ""),
			};
			// Druid slot 3 holds twelve entries, indices 0 to 11, and ends with a trailing comma.
			// Only cure serious wounds and produce fire ("quench fire") have a true first flag.
			// Only call woodland beings and cure serious wounds have a true second flag. Most
			// whole numbers are 6; the exceptions are call woodland beings (1), repel insects (10)
			// and speak with plants (100). Speak with plants matches cleric slot 3 and dispel
			// magic matches cleric slot 2, in every argument. Every float is 0.0F and every eighth
			// string is empty.
			spellCatalogDruid[3] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("animal summoning I", new Spell.Cast (Cast_AnimalSummoningI), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("call woodland beings", new Spell.Cast (Cast_CallWoodlandBeings), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("control temperature, 10' radius", new Spell.Cast (Cast_ControlTemperature10FootRadius), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("cure serious wounds", new Spell.Cast (Cast_CureSeriousWounds), true, true, 6, 0.0F, "cause serious wounds", ""),
				new SpellCatalogEntry ("dispel magic", new Spell.Cast (Cast_DispelMagic), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("hallucinatory forest", new Spell.Cast (Cast_HallucinatoryForest), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("hold plant", new Spell.Cast (Cast_HoldPlant), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("plant door", new Spell.Cast (Cast_PlantDoor), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("produce fire", new Spell.Cast (Cast_ProduceFire), true, false, 6, 0.0F, "quench fire", ""),
				new SpellCatalogEntry ("protection from lightning", new Spell.Cast (Cast_ProtectionFromLightning), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("repel insects", new Spell.Cast (Cast_RepelInsects), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("speak with plants", new Spell.Cast (Cast_SpeakWithPlants), false, false, 100, 0.0F, "", ""),
			};
			// Druid slot 4 holds twelve entries, indices 0 to 11, and ends with a trailing comma.
			// Three entries have a true first flag: animal growth ("animal shrinkage"), sticks to
			// snakes, and transmute rock to mud ("transmute mud to rock"). Most whole numbers are
			// 7. The exceptions are spike stones (6) and commune with nature and insect plague
			// (100). Only commune with nature, control winds and moonbeam have a true second flag.
			// Animal growth has 5 in magic-user slot 4, and wall of fire has 4 in magic-user slot
			// 3. Every float here is 0.0F.
			spellCatalogDruid[4] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("animal growth", new Spell.Cast (Cast_AnimalGrowth), true, false, 7, 0.0F, "animal shrinkage", ""),
				new SpellCatalogEntry ("animal summoning II", new Spell.Cast (Cast_AnimalSummoningII), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("anti-plant shell", new Spell.Cast (Cast_AntiPlantShell), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("commune with nature", new Spell.Cast (Cast_CommuneWithNature), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("control winds", new Spell.Cast (Cast_ControlWinds), false, true, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("insect plague", new Spell.Cast (Cast_InsectPlague), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("moonbeam", new Spell.Cast (Cast_Moonbeam), false, true, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("pass plant", new Spell.Cast (Cast_PassPlant), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("spike stones", new Spell.Cast (Cast_SpikeStones), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("sticks to snakes", new Spell.Cast (Cast_SticksToSnakes), true, false, 7, 0.0F, "snakes to sticks", ""),
				new SpellCatalogEntry ("transmute rock to mud", new Spell.Cast (Cast_TransmuteRockToMud), true, false, 7, 0.0F, "transmute mud to rock", ""),
				new SpellCatalogEntry ("wall of fire", new Spell.Cast (Cast_WallOfFire), false, false, 7, 0.0F, "", ""),
			};
			// Druid slot 5 holds twelve entries, indices 0 to 11, and ends with a trailing comma.
			// Transmute water to dust is the slot's only non-zero float: true, true, 8, 500.0F,
			// "transmute dust to water" and "diamond dust". Magic-user slot 5's entry of that name
			// has 6, 0.0F and an empty eighth string. Conjure fire elemental is the other true
			// first flag here. The whole number runs from 3 (transport via plants) to 100
			// (liveoak, weather summoning). Cure critical wounds has a false first flag here,
			// while cleric slot 4 gives it a true one. Feeblemind has 8 here and 5 in magic-user
			// slot 4.
			spellCatalogDruid[5] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("animal summoning III", new Spell.Cast (Cast_AnimalSummoningIII), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("anti-animal shell", new Spell.Cast (Cast_AntiAnimalShell), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("conjure fire elemental", new Spell.Cast (Cast_ConjureFireElemental), true, false, 60, 0.0F, "dismiss fire elemental", ""),
				new SpellCatalogEntry ("cure critical wounds", new Spell.Cast (Cast_CureCriticalWounds), false, true, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("feeblemind", new Spell.Cast (Cast_Feeblemind), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("fire seeds", new Spell.Cast (Cast_FireSeeds), false, false, 80, 0.0F, "", ""),
				new SpellCatalogEntry ("liveoak", new Spell.Cast (Cast_Liveoak), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("transmute water to dust", new Spell.Cast (Cast_TransmuteWaterToDust), true, true, 8, 500.0F, "transmute dust to water", "diamond dust"),
				new SpellCatalogEntry ("transport via plants", new Spell.Cast (Cast_TransportViaPlants), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("turn wood", new Spell.Cast (Cast_TurnWood), false, true, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of thorns", new Spell.Cast (Cast_WallOfThorns), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("weather summoning", new Spell.Cast (Cast_WeatherSummoning), false, true, 100, 0.0F, "", ""),
			};
			// Druid slot 6 holds eleven entries, indices 0 to 10, and ends with a trailing comma.
			// Only conjure earth elemental and fire storm ("fire quench") have a true first flag.
			// Only control weather and reincarnate have a true second flag. The whole number runs
			// from 3 (changestaff, sunray) to 100 (chariot of Sustarre, conjure earth elemental,
			// control weather, reincarnate), with 9 for most others. Control weather matches
			// cleric slot 6 and magic-user slot 5 in every argument. Confusion has 9 here and 4 in
			// both magic-user slot 3 and illusionist slot 3.
			spellCatalogDruid[6] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("changestaff", new Spell.Cast (Cast_Changestaff), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("chariot of Sustarre", new Spell.Cast (Cast_ChariotOfSustarre), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("confusion", new Spell.Cast (Cast_Confusion), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("conjure earth elemental", new Spell.Cast (Cast_ConjureEarthElemental), true, false, 100, 0.0F, "dismiss earth elemental", ""),
				new SpellCatalogEntry ("control weather", new Spell.Cast (Cast_ControlWeather), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("creeping doom", new Spell.Cast (Cast_CreepingDoom), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("finger of death", new Spell.Cast (Cast_FingerOfDeath), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("fire storm", new Spell.Cast (Cast_FireStorm), true, false, 9, 0.0F, "fire quench", ""),
				new SpellCatalogEntry ("reincarnate", new Spell.Cast (Cast_Reincarnate), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("sunray", new Spell.Cast (Cast_Sunray), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("transmute metal to wood", new Spell.Cast (Cast_TransmuteMetalToWood), false, false, 9, 0.0F, "", ""),
			};
			// Magic-user slot 0 holds forty-one entries, indices 0 to 40, the largest inner array
			// here. Two entries have non-zero floats. Find familiar has 100.0F with "incense" and
			// 600, the slot's largest whole number. Wizard mark has 50.0F with "diamond dust" and
			// a whole number of 1. Four entries have a true first flag: comprehend languages,
			// enlarge, protection from evil and read magic. Apart from find familiar and identify
			// (100), every whole number is 1 or 10. Illusionist slot 6 repeats twenty of these
			// entries argument for argument. Light here is false, true, 1 with no second name,
			// unlike cleric slot 0's light.
			spellCatalogMagicUser[0] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("affect normal fires", new Spell.Cast (Cast_AffectNormalFires), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("alarm", new Spell.Cast (Cast_Alarm), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("animate pants", new Spell.Cast (Cast_AnimatePants), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("armor", new Spell.Cast (Cast_Armor), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("burning hands", new Spell.Cast (Cast_BurningHands), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("charm person", new Spell.Cast (Cast_CharmPerson), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("comprehend languages", new Spell.Cast (Cast_ComprehendLanguages), true, false, 10, 0.0F, "confuse languages", ""),
				new SpellCatalogEntry ("dancing lights", new Spell.Cast (Cast_DancingLights), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("detect magic", new Spell.Cast (Cast_DetectMagic), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("enlarge", new Spell.Cast (Cast_Enlarge), true, false, 1, 0.0F, "reduce", ""),
				new SpellCatalogEntry ("erase", new Spell.Cast (Cast_Erase), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("feather fall", new Spell.Cast (Cast_FeatherFall), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("find familiar", new Spell.Cast (Cast_FindFamiliar), false, false, 600, 100.0F, "", "incense"),
				new SpellCatalogEntry ("firewater", new Spell.Cast (Cast_Firewater), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("friends", new Spell.Cast (Cast_Friends), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("grease", new Spell.Cast (Cast_Grease), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("hold portal", new Spell.Cast (Cast_HoldPortal), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("identify", new Spell.Cast (Cast_Identify), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("jump", new Spell.Cast (Cast_Jump), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("light", new Spell.Cast (Cast_Light), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("magic missile", new Spell.Cast (Cast_MagicMissile), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("melt", new Spell.Cast (Cast_Melt), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("mending", new Spell.Cast (Cast_Mending), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("message", new Spell.Cast (Cast_Message), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("mount", new Spell.Cast (Cast_Mount), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("Nystul's magic aura", new Spell.Cast (Cast_NystulsMagicAura), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("precipitation", new Spell.Cast (Cast_Precipitation), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from evil", new Spell.Cast (Cast_ProtectionFromEvil), true, true, 1, 0.0F, "protection from good", ""),
				new SpellCatalogEntry ("push", new Spell.Cast (Cast_Push), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("read magic", new Spell.Cast (Cast_ReadMagic), true, true, 10, 0.0F, "unreadable magic", ""),
				new SpellCatalogEntry ("run", new Spell.Cast (Cast_Run), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("shield", new Spell.Cast (Cast_Shield), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("shocking grasp", new Spell.Cast (Cast_ShockingGrasp), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("sleep", new Spell.Cast (Cast_Sleep), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("spider climb", new Spell.Cast (Cast_SpiderClimb), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("taunt", new Spell.Cast (Cast_Taunt), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("Tenser's floating disc", new Spell.Cast (Cast_TensersFloatingDisc), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("unseen servant", new Spell.Cast (Cast_UnseenServant), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("ventriloquism", new Spell.Cast (Cast_Ventriloquism), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("wizard mark", new Spell.Cast (Cast_WizardMark), false, true, 1, 50.0F, "", "diamond dust"),
				new SpellCatalogEntry ("write", new Spell.Cast (Cast_Write), false, true, 10, 0.0F, "", "")
			};
			// Magic-user slot 1 holds thirty-six entries, indices 0 to 35. ESP has 0.005, the
			// smallest non-zero float value in the method, with the eighth string "copper piece".
			// Fools gold has 50.0F with "powdered citrine" and a whole number of 10. Three entries
			// have a true first flag: detect evil, know alignment and locate object. Most whole
			// numbers are 2, ranging from 1 (knock) to 100 (deeppockets, strength). Detect evil
			// has 2 here and 10 in cleric slot 0. Locate object has 2 here and 100 in cleric slot
			// 2, with the same flags and second name.
			spellCatalogMagicUser[1] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("audible glamer", new Spell.Cast (Cast_AudibleGlamer), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("bind", new Spell.Cast (Cast_Bind), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("continual light", new Spell.Cast (Cast_ContinualLight), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("darkness 15' radius", new Spell.Cast (Cast_Darkness15FootRadius), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("deeppockets", new Spell.Cast (Cast_Deeppockets), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("detect evil", new Spell.Cast (Cast_DetectEvil), true, true, 2, 0.0F, "detect good", ""),
				new SpellCatalogEntry ("detect invisibility", new Spell.Cast (Cast_DetectInvisibility), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("ESP", new Spell.Cast (Cast_ESP), false, false, 2, 0.005, "", "copper piece"),
				new SpellCatalogEntry ("flaming sphere", new Spell.Cast (Cast_FlamingSphere), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("fools gold", new Spell.Cast (Cast_FoolsGold), false, true, 10, 50.0F, "", "powdered citrine"),
				new SpellCatalogEntry ("forget", new Spell.Cast (Cast_Forget), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("invisibility", new Spell.Cast (Cast_Invisibility), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("irritation", new Spell.Cast (Cast_Irritation), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("knock", new Spell.Cast (Cast_Knock), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("know alignment", new Spell.Cast (Cast_KnowAlignment), true, false, 10, 0.0F, "obscure alignment", ""),
				new SpellCatalogEntry ("Leomund's trap", new Spell.Cast (Cast_LeomundsTrap), false, true, 30, 0.0F, "", ""),
				new SpellCatalogEntry ("levitate", new Spell.Cast (Cast_Levitate), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("locate object", new Spell.Cast (Cast_LocateObject), true, true, 2, 0.0F, "obscure object", ""),
				new SpellCatalogEntry ("magic mouth", new Spell.Cast (Cast_MagicMouth), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("Melf's acid arrow", new Spell.Cast (Cast_MelfsAcidArrow), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("mirror image", new Spell.Cast (Cast_MirrorImage), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("preserve", new Spell.Cast (Cast_Preserve), false, true, 20, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from cantrips", new Spell.Cast (Cast_ProtectionFromCantrips), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("pyrotechnics", new Spell.Cast (Cast_Pyrotechnics), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("ray of enfeeblement", new Spell.Cast (Cast_RayOfEnfeeblement), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("rope trick", new Spell.Cast (Cast_RopeTrick), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("scare", new Spell.Cast (Cast_Scare), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("shatter", new Spell.Cast (Cast_Shatter), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("stinking cloud", new Spell.Cast (Cast_StinkingCloud), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("strength", new Spell.Cast (Cast_Strength), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("Tasha's uncontrollable hideous laughter", new Spell.Cast (Cast_TashasUncontrollableHideousLaughter), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("vocalize", new Spell.Cast (Cast_Vocalize), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("web", new Spell.Cast (Cast_Web), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("whip", new Spell.Cast (Cast_Whip), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("wizard lock", new Spell.Cast (Cast_WizardLock), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("zephyr", new Spell.Cast (Cast_Zephyr), false, true, 2, 0.0F, "", "")
			};
			// Magic-user slot 2 holds thirty-two entries, indices 0 to 31. Two entries have
			// non-zero floats: Melf's minute meteors has 1000.0F, "gold tube" and a whole number
			// of 5, and sepia snake sigil has 100.0F, "powdered amber" and 3. Three entries have a
			// true first flag: protection from evil 10' radius, tongues and water breathing. Most
			// whole numbers are 3, ranging from 1 (blink, feign death) to 100 (secret page), with
			// infravision and material at 10. Protection from evil 10' radius matches cleric slot
			// 3 except for its whole number, 3 against 7. Hold person has 3 here and 5 in cleric
			// slot 1.
			spellCatalogMagicUser[2] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("blink", new Spell.Cast (Cast_Blink), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("clairaudience", new Spell.Cast (Cast_Clairaudience), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("clairvoyance", new Spell.Cast (Cast_Clairvoyance), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("cloudburst", new Spell.Cast (Cast_Cloudburst), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("detect illusion", new Spell.Cast (Cast_DetectIllusion), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel magic", new Spell.Cast (Cast_DispelMagic), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("explosive runes", new Spell.Cast (Cast_ExplosiveRunes), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("feign death", new Spell.Cast (Cast_FeignDeath), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("fireball", new Spell.Cast (Cast_Fireball), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("flame arrow", new Spell.Cast (Cast_FlameArrow), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("fly", new Spell.Cast (Cast_Fly), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("gust of wind", new Spell.Cast (Cast_GustOfWind), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("haste", new Spell.Cast (Cast_Haste), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("hold person", new Spell.Cast (Cast_HoldPerson), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("infravision", new Spell.Cast (Cast_Infravision), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("invisibility 10' radius", new Spell.Cast (Cast_Invisibility10FootRadius), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("item", new Spell.Cast (Cast_Item), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("Leomund's tiny hut", new Spell.Cast (Cast_LeomundsTinyHut), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("lightning bolt", new Spell.Cast (Cast_LightningBolt), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("material", new Spell.Cast (Cast_Material), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("Melf's minute meteors", new Spell.Cast (Cast_MelfsMinuteMeteors), false, false, 5, 1000.0F, "", "gold tube"),
				new SpellCatalogEntry ("monster summoning I", new Spell.Cast (Cast_MonsterSummoningI), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("phantasmal force", new Spell.Cast (Cast_PhantasmalForce), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from evil 10' radius", new Spell.Cast (Cast_ProtectionFromEvil10FootRadius), true, true, 3, 0.0F, "protection from good 10' radius", ""),
				new SpellCatalogEntry ("protection from normal missiles", new Spell.Cast (Cast_ProtectionFromNormalMissiles), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("secret page", new Spell.Cast (Cast_SecretPage), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("sepia snake sigil", new Spell.Cast (Cast_SepiaSnakeSigil), false, false, 3, 100.0F, "", "powdered amber"),
				new SpellCatalogEntry ("slow", new Spell.Cast (Cast_Slow), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("suggestion", new Spell.Cast (Cast_Suggestion), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("tongues", new Spell.Cast (Cast_Tongues), true, false, 3, 0.0F, "reverse tongues", ""),
				new SpellCatalogEntry ("water breathing", new Spell.Cast (Cast_WaterBreathing), true, true, 3, 0.0F, "air breathing", ""),
				new SpellCatalogEntry ("wind wall", new Spell.Cast (Cast_WindWall), false, false, 3, 0.0F, "", "")
			};
			// Magic-user slot 3 holds thirty-one entries, indices 0 to 30. Rary's mnemonic
			// enhancer is the only non-zero float here: 100.0F with "ivory plaque" and a whole
			// number of 100. Only enchanted weapon ("unenchanted weapon") and remove curse
			// ("bestow curse") have a true first flag. Most whole numbers are 4, ranging from 1
			// (dimension door, shout, stoneskin) to 600 (magic mirror). Magic mirror matches
			// illusionist slot 4 in every argument. Remove curse has 4 here and 6 in cleric slot
			// 2. Massmorph has 100 here and 4 in illusionist slot 3.
			spellCatalogMagicUser[3] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("charm monster", new Spell.Cast (Cast_CharmMonster), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("confusion", new Spell.Cast (Cast_Confusion), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("dig", new Spell.Cast (Cast_Dig), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("dimension door", new Spell.Cast (Cast_DimensionDoor), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel illusion", new Spell.Cast (Cast_DispelIllusion), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("enchanted weapon", new Spell.Cast (Cast_EnchantedWeapon), true, false, 100, 0.0F, "unenchanted weapon", ""),
				new SpellCatalogEntry ("Evard's black tentacles", new Spell.Cast (Cast_EvardsBlackTentacles), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("extension I", new Spell.Cast (Cast_ExtensionI), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("fear", new Spell.Cast (Cast_Fear), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("fire charm", new Spell.Cast (Cast_FireCharm), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("fire shield", new Spell.Cast (Cast_FireShield), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("fire trap", new Spell.Cast (Cast_FireTrap), false, true, 30, 0.0F, "", ""),
				new SpellCatalogEntry ("fumble", new Spell.Cast (Cast_Fumble), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("hallucinatory terrain", new Spell.Cast (Cast_HallucinatoryTerrain), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("ice storm", new Spell.Cast (Cast_IceStorm), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("Leomund's secure shelter", new Spell.Cast (Cast_LeomundsSecureShelter), false, true, 400, 0.0F, "", ""),
				new SpellCatalogEntry ("magic mirror", new Spell.Cast (Cast_MagicMirror), false, true, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("massmorph", new Spell.Cast (Cast_Massmorph), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("monster summoning II", new Spell.Cast (Cast_MonsterSummoningII), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("Otiluke's resilient sphere", new Spell.Cast (Cast_OtilukesResilientSphere), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("plant growth", new Spell.Cast (Cast_PlantGrowth), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("polymorph other", new Spell.Cast (Cast_PolymorphOther), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("polymorph self", new Spell.Cast (Cast_PolymorphSelf), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("Rary's mnemonic enhancer", new Spell.Cast (Cast_RarysMnemonicEnhancer), false, true, 100, 100.0F, "", "ivory plaque"),
				new SpellCatalogEntry ("remove curse", new Spell.Cast (Cast_RemoveCurse), true, false, 4, 0.0F, "bestow curse", ""),
				new SpellCatalogEntry ("shout", new Spell.Cast (Cast_Shout), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("stoneskin", new Spell.Cast (Cast_Stoneskin), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("ultravision", new Spell.Cast (Cast_Ultravision), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of fire", new Spell.Cast (Cast_WallOfFire), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of ice", new Spell.Cast (Cast_WallOfIce), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("wizard eye", new Spell.Cast (Cast_WizardEye), false, true, 100, 0.0F, "", "")
			};
			// Magic-user slot 4 holds thirty entries, indices 0 to 29. Leomund's secret chest is
			// the only non-zero float: 5000.0F with "well-crafted chest" and a whole number of
			// 100. Three entries have a true first flag: animal growth, avoidance ("attraction")
			// and dismissal ("beckon"). Transmute rock to mud carries the second name "transmute
			// mud to rock" with a false first flag. So a non-empty second name does not imply a
			// true first flag. Most whole numbers are 5, ranging from 2 (teleport) to 100. Animate
			// dead has 50 here and 10 in cleric slot 2.
			spellCatalogMagicUser[4] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("airy water", new Spell.Cast (Cast_AiryWater), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("animal growth", new Spell.Cast (Cast_AnimalGrowth), true, false, 5, 0.0F, "animal shrinkage", ""),
				new SpellCatalogEntry ("animate dead", new Spell.Cast (Cast_AnimateDead), false, false, 50, 0.0F, "", ""),
				new SpellCatalogEntry ("avoidance", new Spell.Cast (Cast_Avoidance), true, true, 3, 0.0F, "attraction", ""),
				new SpellCatalogEntry ("Bigby's interposing hand", new Spell.Cast (Cast_BigbysInterposingHand), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("cloudkill", new Spell.Cast (Cast_Cloudkill), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("conjure elemental", new Spell.Cast (Cast_ConjureElemental), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("cone of cold", new Spell.Cast (Cast_ConeOfCold), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("contact other plane", new Spell.Cast (Cast_ContactOtherPlane), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("dismissal", new Spell.Cast (Cast_Dismissal), true, false, 10, 0.0F, "beckon", ""),
				new SpellCatalogEntry ("distance distortion", new Spell.Cast (Cast_DistanceDistortion), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("dolor", new Spell.Cast (Cast_Dolor), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("extension II", new Spell.Cast (Cast_ExtensionII), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("fabricate", new Spell.Cast (Cast_Fabricate), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("feeblemind", new Spell.Cast (Cast_Feeblemind), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("hold monster", new Spell.Cast (Cast_HoldMonster), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("Leomund's lamentable belabourment", new Spell.Cast (Cast_LeomundsLamentableBelabourment), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("Leomund's secret chest", new Spell.Cast (Cast_LeomundsSecretChest), false, false, 100, 5000.0F, "", "well-crafted chest"),
				new SpellCatalogEntry ("magic jar", new Spell.Cast (Cast_MagicJar), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("monster summoning III", new Spell.Cast (Cast_MonsterSummoningIII), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("Mordenkainen's faithful hound", new Spell.Cast (Cast_MordenkainensFaithfulHound), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("passwall", new Spell.Cast (Cast_Passwall), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("sending", new Spell.Cast (Cast_Sending), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("stone shape", new Spell.Cast (Cast_StoneShape), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("telekinesis", new Spell.Cast (Cast_Telekinesis), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("teleport", new Spell.Cast (Cast_Teleport), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("transmute rock to mud", new Spell.Cast (Cast_TransmuteRockToMud), false, false, 5, 0.0F, "transmute mud to rock", ""),
				new SpellCatalogEntry ("wall of force", new Spell.Cast (Cast_WallOfForce), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of iron", new Spell.Cast (Cast_WallOfIron), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of stone", new Spell.Cast (Cast_WallOfStone), false, false, 5, 0.0F, "", "")
			};
			// Magic-user slot 5 holds twenty-eight entries, indices 0 to 27. Enchant an item has
			// 43200, the largest whole number in the method. Four entries have non-zero floats:
			// death spell and Otiluke's freezing sphere at 1000.0F, Tenser's transformation at
			// 500.0F, and spiritwrack at 6000.0F, the largest float here. Each of the four has an
			// eighth string. Three entries have a true first flag: lower water, stone to flesh
			// ("flesh to stone") and transmute water to dust. Project image binds
			// Cast_ProjectedImage, the same method as illusionist slot 4's projected image.
			// Control weather and part water match other catalogs in every argument.
			spellCatalogMagicUser[5] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("anti-magic shell", new Spell.Cast (Cast_AntiMagicShell), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("Bigby's forceful hand", new Spell.Cast (Cast_BigbysForcefulHand), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("chain lightning", new Spell.Cast (Cast_ChainLightning), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("control weather", new Spell.Cast (Cast_ControlWeather), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("death spell", new Spell.Cast (Cast_DeathSpell), false, false, 6, 1000.0F, "", "crushed black pearl"),
				new SpellCatalogEntry ("disintegrate", new Spell.Cast (Cast_Disintegrate), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("enchant an item", new Spell.Cast (Cast_EnchantAnItem), false, true, 43200, 0.0F, "", ""),
				new SpellCatalogEntry ("ensnarement", new Spell.Cast (Cast_Ensnarement), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("extension III", new Spell.Cast (Cast_ExtensionIII), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("eyebite", new Spell.Cast (Cast_Eyebite), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("geas", new Spell.Cast (Cast_Geas), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("glassee", new Spell.Cast (Cast_Glassee), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("guards and wards", new Spell.Cast (Cast_GuardsAndWards), false, true, 300, 0.0F, "", ""),
				new SpellCatalogEntry ("invisible stalker", new Spell.Cast (Cast_InvisibleStalker), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("legend lore", new Spell.Cast (Cast_LegendLore), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("lower water", new Spell.Cast (Cast_LowerWater), true, true, 100, 0.0F, "raise water", ""),
				new SpellCatalogEntry ("monster summoning IV", new Spell.Cast (Cast_MonsterSummoningIV), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("Mordenkainen's Lucubriation", new Spell.Cast (Cast_MordenkainensLucubriation), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("move earth", new Spell.Cast (Cast_MoveEarth), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("Otiluke's freezing sphere", new Spell.Cast (Cast_OtilukesFreezingSphere), false, false, 6, 1000.0F, "", "diamond"),
				new SpellCatalogEntry ("part water", new Spell.Cast (Cast_PartWater), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("project image", new Spell.Cast (Cast_ProjectedImage), false, true, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("reincarnation", new Spell.Cast (Cast_Reincarnation), false, true, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("repulsion", new Spell.Cast (Cast_Repulsion), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("spiritwrack", new Spell.Cast (Cast_Spiritwrack), false, false, 1, 6000.0F, "", "writing materials"),
				new SpellCatalogEntry ("stone to flesh", new Spell.Cast (Cast_StoneToFlesh), true, false, 6, 0.0F, "flesh to stone", ""),
				new SpellCatalogEntry ("Tenser's transformation", new Spell.Cast (Cast_TensersTransformation), false, true, 6, 500.0F, "", "potion of heroism"),
				new SpellCatalogEntry ("transmute water to dust", new Spell.Cast (Cast_TransmuteWaterToDust), true, true, 6, 0.0F, "transmute dust to water", "")
			};
			// Magic-user level 7. "Mordenkainen's sword" has a 500.0F component, the platinum
			// sword.
			spellCatalogMagicUser[6] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("banishment", new Spell.Cast (Cast_Banishment), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("Bigby's grasping hand", new Spell.Cast (Cast_BigbysGraspingHand), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("cacodemon", new Spell.Cast (Cast_Cacodemon), false, false, 3600, 0.0F, "", ""),
				new SpellCatalogEntry ("charm plants", new Spell.Cast (Cast_CharmPlants), false, false, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("delayed blast fireball", new Spell.Cast (Cast_DelayedBlastFireball), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("Drawmij's instant summons", new Spell.Cast (Cast_DrawmijsInstantSummons), false, true, 1, 5000.0F, "", "gem"),
				new SpellCatalogEntry ("duo-dimension", new Spell.Cast (Cast_DuoDimension), false, false, 7, 5000.0F, "", "ivory likeness"),
				new SpellCatalogEntry ("forcecage", new Spell.Cast (Cast_Forcecage), false, false, 3, 1000.0F, "", "diamond powder"),
				new SpellCatalogEntry ("limited wish", new Spell.Cast (Cast_LimitedWish), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("mass invisibility", new Spell.Cast (Cast_MassInvisibility), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("monster summoning V", new Spell.Cast (Cast_MonsterSummoningV), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("Mordenkainen's magnificent mansion", new Spell.Cast (Cast_MordenkainensMagnificentMansion), false, false, 70, 0.0F, "", ""),
				new SpellCatalogEntry ("Mordenkainen's sword", new Spell.Cast (Cast_MordenkainensSword), false, false, 7, 500.0F, "", "platinum sword"),
				new SpellCatalogEntry ("phase door", new Spell.Cast (Cast_PhaseDoor), false, true, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("power word, stun", new Spell.Cast (Cast_PowerWordStun), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("reverse gravity", new Spell.Cast (Cast_ReverseGravity), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("sequester", new Spell.Cast (Cast_Sequester), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("simulacrum", new Spell.Cast (Cast_Simulacrum), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("statue", new Spell.Cast (Cast_Statue), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("teleport without error", new Spell.Cast (Cast_TeleportWithoutError), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("vanish", new Spell.Cast (Cast_Vanish), false, true, 2, 0.0F, "", "")
			};
			// Magic-user slot 7 holds seventeen entries, indices 0 to 16. None has a true first
			// flag, and every second name is empty. Binding has 1000.0F with a whole number of 1
			// and the longest eighth string here. Symbol has 5000.0F, "black opal and diamond
			// dust" and 8; cleric slot 6's symbol has 3 and 0.0F. The whole number runs from 1
			// (binding, mind blank, power word blind) to 600 (antipathy/sympathy). Only clone,
			// demand, glassteel and mind blank have a true second flag. Maze has 3 here and 5 in
			// illusionist slot 4.
			spellCatalogMagicUser[7] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("antipathy/sympathy", new Spell.Cast (Cast_AntipathySympathy), false, false, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("Bigby's clenched fist", new Spell.Cast (Cast_BigbysClenchedFist), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("binding", new Spell.Cast (Cast_Binding), false, false, 1, 1000.0F, "", "diamond or corundum gem of great size"),
				new SpellCatalogEntry ("clone", new Spell.Cast (Cast_Clone), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("demand", new Spell.Cast (Cast_Demand), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("glassteel", new Spell.Cast (Cast_Glassteel), false, true, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("incendiary cloud", new Spell.Cast (Cast_IncendiaryCloud), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("mass charm", new Spell.Cast (Cast_MassCharm), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("maze", new Spell.Cast (Cast_Maze), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("mind blank", new Spell.Cast (Cast_MindBlank), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("monster summoning VI", new Spell.Cast (Cast_MonsterSummoningVI), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("Otiluke's telekinetic sphere", new Spell.Cast (Cast_OtilukesTelekineticSphere), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("Otto's irresistible dance", new Spell.Cast (Cast_OttosIrresistibleDance), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("polymorph any object", new Spell.Cast (Cast_PolymorphAnyObject), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("power word, blind", new Spell.Cast (Cast_PowerWordBlind), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("sink", new Spell.Cast (Cast_Sink), false, false, 8, 0.0F, "", ""),
				new SpellCatalogEntry ("symbol", new Spell.Cast (Cast_Symbol), false, false, 8, 5000.0F, "", "black opal and diamond dust")
			};
			// Magic-user slot 8 holds sixteen entries, indices 0 to 15. Shape change and succor
			// both use 5000.0F, with "jade circlet" and "gems". Temporal stasis has a float of
			// 0.0F yet carries the eighth string "temporal reinstatement", so that string can be
			// set while the float is zero. Only imprisonment ("freedom") and succor ("reverse
			// succor") have a true first flag. Most whole numbers are 9, ranging from 1 (power
			// word kill, wish) to 14400 (succor). Gate has 9 here and 5 in cleric slot 6.
			spellCatalogMagicUser[8] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("astral spell", new Spell.Cast (Cast_AstralSpell), false, true, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("Bigby's crushing hand", new Spell.Cast (Cast_BigbysCrushingHand), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("crystalbrittle", new Spell.Cast (Cast_Crystalbrittle), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("energy drain", new Spell.Cast (Cast_EnergyDrain), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("gate", new Spell.Cast (Cast_Gate), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("imprisonment", new Spell.Cast (Cast_Imprisonment), true, false, 9, 0.0F, "freedom", ""),
				new SpellCatalogEntry ("meteor swarm", new Spell.Cast (Cast_MeteorSwarm), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("monster summoning VII", new Spell.Cast (Cast_MonsterSummoningVI), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("Mordenkainen's disjunction", new Spell.Cast (Cast_MordenkainensDisjunction), false, true, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("power word, kill", new Spell.Cast (Cast_PowerWordKill), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("prismatic sphere", new Spell.Cast (Cast_PrismaticSphere), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("shape change", new Spell.Cast (Cast_ShapeChange), false, false, 9, 5000.0F, "", "jade circlet"),
				new SpellCatalogEntry ("succor", new Spell.Cast (Cast_Succor), true, false, 14400, 5000.0F, "reverse succor", "gems"),
				new SpellCatalogEntry ("temporal stasis", new Spell.Cast (Cast_TemporalStasis), false, false, 9, 0.0F, "", "temporal reinstatement"),
				new SpellCatalogEntry ("time stop", new Spell.Cast (Cast_TimeStop), false, false, 9, 0.0F, "", ""),
				new SpellCatalogEntry ("wish", new Spell.Cast (Cast_Wish), false, true, 1, 0.0F, "", "")
			};
			// Illusionist slot 0 holds sixteen entries, indices 0 to 15. Two entries have non-zero
			// floats: chromatic orb (50.0F, "colored gems", whole number 1) and phantom armor
			// (10.0F, "small plate of mithral", whole number 10). Phantom armor's 10 is the
			// largest whole number here, and every other entry has 1 except audible glamer (5).
			// Only read illusionist magic has a true first flag, with the second name "unreadable
			// illusionist magic". Audible glamer has 2 in magic-user slot 1. Light matches
			// magic-user slot 0's light in every argument.
			spellCatalogIllusionist[0] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("audible glamer", new Spell.Cast (Cast_AudibleGlamer), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("change self", new Spell.Cast (Cast_ChangeSelf), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("chromatic orb", new Spell.Cast (Cast_ChromaticOrb), false, false, 1, 50.0F, "", "colored gems"),
				new SpellCatalogEntry ("color spray", new Spell.Cast (Cast_ColorSpray), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("dancing lights", new Spell.Cast (Cast_DancingLights), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("darkness", new Spell.Cast (Cast_Darkness), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("detect illusion", new Spell.Cast (Cast_DetectIllusion), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("detect invisibility", new Spell.Cast (Cast_DetectInvisibility), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("gaze reflection", new Spell.Cast (Cast_GazeReflection), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("hypnotism", new Spell.Cast (Cast_Hypnotism), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("light", new Spell.Cast (Cast_Light), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("phantasmal force", new Spell.Cast (Cast_PhantasmalForce), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("phantom armor", new Spell.Cast (Cast_PhantomArmor), false, false, 10, 10.0F, "", "small plate of mithral"),
				new SpellCatalogEntry ("read illusionist magic", new Spell.Cast (Cast_ReadIllusionistMagic), true, true, 1, 0.0F, "unreadable illusionist magic", ""),
				new SpellCatalogEntry ("spook", new Spell.Cast (Cast_Spook), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("wall of fog", new Spell.Cast (Cast_WallOfFog), false, false, 1, 0.0F, "", "")
			};
			// Illusionist slot 1 holds sixteen entries, indices 0 to 15, and is fully uniform in
			// several arguments. Every whole number is 2 and every float is 0.0F. Every first flag
			// is false, and every second name and eighth string is empty. Only detect magic, magic
			// mouth and ultravision have a true second flag. Magic mouth, mirror image and
			// invisibility match magic-user slot 1 in every argument. Ultravision has 2 here and 4
			// in magic-user slot 3. Ventriloquism has 2 here and 1 in magic-user slot 0.
			spellCatalogIllusionist[1] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("alter self", new Spell.Cast (Cast_AlterSelf), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("blindness", new Spell.Cast (Cast_Blindness), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("blur", new Spell.Cast (Cast_Blur), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("deafness", new Spell.Cast (Cast_Deafness), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("detect magic", new Spell.Cast (Cast_DetectMagic), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("fascinate", new Spell.Cast (Cast_Fascinate), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("fog cloud", new Spell.Cast (Cast_FogCloud), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("hypnotic pattern", new Spell.Cast (Cast_HypnoticPattern), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("improved phantasmal force", new Spell.Cast (Cast_ImprovedPhantasmalForce), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("invisibility", new Spell.Cast (Cast_Invisibility), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("magic mouth", new Spell.Cast (Cast_MagicMouth), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("mirror image", new Spell.Cast (Cast_MirrorImage), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("misdirection", new Spell.Cast (Cast_Misdirection), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("ultravision", new Spell.Cast (Cast_Ultravision), false, true, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("ventriloquism", new Spell.Cast (Cast_Ventriloquism), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("whispering wind", new Spell.Cast (Cast_WhisperingWind), false, false, 2, 0.0F, "", "")
			};
			// Illusionist slot 2 holds sixteen entries, indices 0 to 15. No entry has a true first
			// flag, and every float is 0.0F. Illusionary script and non-detection still carry
			// eighth strings ("alchemist-made lead-based ink", "diamond dust"). The whole number
			// runs from 1 (illusionary script, wraithform) to 100 (phantom steed). Hallucinatory
			// terrain has 50 here and 100 in magic-user slot 3. Continual light is false, false, 3
			// here, while cleric slot 2 lists it as true, false, 6 with "continual darkness",
			// which is also an entry name in this slot. Suggestion matches magic-user slot 2.
			spellCatalogIllusionist[2] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("continual darkness", new Spell.Cast (Cast_ContinualDarkness), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("continual light", new Spell.Cast (Cast_ContinualLight), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("delude", new Spell.Cast (Cast_Delude), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel illusion", new Spell.Cast (Cast_DispelIllusion), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("fear", new Spell.Cast (Cast_Fear), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("hallucinatory terrain", new Spell.Cast (Cast_HallucinatoryTerrain), false, false, 50, 0.0F, "", ""),
				new SpellCatalogEntry ("illusionary script", new Spell.Cast (Cast_IllusionaryScript), false, true, 1, 0.0F, "", "alchemist-made lead-based ink"),
				new SpellCatalogEntry ("invisibility 10' radius", new Spell.Cast (Cast_Invisibility10FootRadius), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("non-detection", new Spell.Cast (Cast_NonDetection), false, true, 3, 0.0F, "", "diamond dust"),
				new SpellCatalogEntry ("paralyzation", new Spell.Cast (Cast_Paralyzation), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("phantom steed", new Spell.Cast (Cast_PhantomSteed), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("phantom wind", new Spell.Cast (Cast_PhantomWind), false, true, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("rope trick", new Spell.Cast (Cast_RopeTrick), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("spectral force", new Spell.Cast (Cast_SpectralForce), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("suggestion", new Spell.Cast (Cast_Suggestion), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("wraithform", new Spell.Cast (Cast_Wraithform), false, false, 1, 0.0F, "", "")
			};
			// Illusionist slot 3 holds twelve entries, indices 0 to 11. Every whole number is 4
			// except minor creation, which has 100. Vacancy is the only non-zero float: 100.0F
			// with "fine black silk". No entry has a true first flag, so every second name is
			// empty. Only dispel exhaustion, minor creation and vacancy have a true second flag.
			// Confusion matches magic-user slot 3 in every argument. Massmorph has 4 here and 100
			// in magic-user slot 3. Dispel magic has 4 here and 3 in magic-user slot 2.
			spellCatalogIllusionist[3] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("confusion", new Spell.Cast (Cast_Confusion), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel exhaustion", new Spell.Cast (Cast_DispelExhaustion), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("dispel magic", new Spell.Cast (Cast_DispelMagic), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("emotion", new Spell.Cast (Cast_Emotion), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("improved invisibility", new Spell.Cast (Cast_ImprovedInvisibility), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("massmorph", new Spell.Cast (Cast_Massmorph), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("minor creation", new Spell.Cast (Cast_MinorCreation), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("phantasmal killer", new Spell.Cast (Cast_PhantasmalKiller), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("rainbow pattern", new Spell.Cast (Cast_RainbowPattern), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("shadow monsters", new Spell.Cast (Cast_ShadowMonsters), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("solid fog", new Spell.Cast (Cast_SolidFog), false, false, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("vacancy", new Spell.Cast (Cast_Vacancy), false, true, 4, 100.0F, "", "fine black silk")
			};
			// Illusionist slot 4 holds twelve entries, indices 0 to 11. Tempus fugit is the only
			// true first flag, with the second name "slow time". Every float is 0.0F and every
			// eighth string is empty. Most whole numbers are 5. The exceptions are shadow door
			// (2), major creation (100), magic mirror (600) and dream (14400), which equals
			// succor's value in cleric slot 6 and magic-user slot 8. Projected image binds
			// Cast_ProjectedImage like magic-user slot 5's project image, which has 6 instead of
			// 5.
			spellCatalogIllusionist[4] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("advanced illusion", new Spell.Cast (Cast_AdvancedIllusion), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("chaos", new Spell.Cast (Cast_Chaos), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("demi-shadow monsters", new Spell.Cast (Cast_DemiShadowMonsters), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("dream", new Spell.Cast (Cast_Dream), false, true, 14400, 0.0F, "", ""),
				new SpellCatalogEntry ("magic mirror", new Spell.Cast (Cast_MagicMirror), false, true, 600, 0.0F, "", ""),
				new SpellCatalogEntry ("major creation", new Spell.Cast (Cast_MajorCreation), false, true, 100, 0.0F, "", ""),
				new SpellCatalogEntry ("maze", new Spell.Cast (Cast_Maze), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("projected image", new Spell.Cast (Cast_ProjectedImage), false, true, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("shadow door", new Spell.Cast (Cast_ShadowDoor), false, false, 2, 0.0F, "", ""),
				new SpellCatalogEntry ("shadow magic", new Spell.Cast (Cast_ShadowMagic), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("summon shadow", new Spell.Cast (Cast_SummonShadow), false, false, 5, 0.0F, "", ""),
				new SpellCatalogEntry ("tempus fugit", new Spell.Cast (Cast_TempusFugit), true, true, 5, 0.0F, "slow time", "")
			};
			// Illusionist slot 5 holds twelve entries, indices 0 to 11. Every first and second
			// flag is false, every float is 0.0F, and every second name and eighth string is
			// empty. Most whole numbers are 6. The exceptions are mislead (1), mirage arcane and
			// veil (3), and true sight (10). Conjure animals has 6 here and 9 in cleric slot 5,
			// with the same flags. An edit to one of these entries leaves that cleric entry
			// unchanged, since each new call builds its own object.
			spellCatalogIllusionist[5] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("conjure animals", new Spell.Cast (Cast_ConjureAnimals), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("death fog", new Spell.Cast (Cast_DeathFog), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("demi-shadow magic", new Spell.Cast (Cast_DemiShadowMagic), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("mass suggestion", new Spell.Cast (Cast_MassSuggestion), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("mirage arcane", new Spell.Cast (Cast_MirageArcane), false, false, 3, 0.0F, "", ""),
				new SpellCatalogEntry ("mislead", new Spell.Cast (Cast_Mislead), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("permanent illusion", new Spell.Cast (Cast_PermanentIllusion), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("phantasmagoria", new Spell.Cast (Cast_Phantasmagoria), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("programmed illusion", new Spell.Cast (Cast_ProgrammedIllusion), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("shades", new Spell.Cast (Cast_Shades), false, false, 6, 0.0F, "", ""),
				new SpellCatalogEntry ("true sight", new Spell.Cast (Cast_TrueSight), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("veil", new Spell.Cast (Cast_Veil), false, false, 3, 0.0F, "", "")
			};
			// Illusionist slot 6 holds twenty-seven entries, indices 0 to 26. Indices 0 to 6, from
			// alter reality to weird, are sorted by name. Indices 7 to 26 repeat twenty entries of
			// magic-user slot 0 argument for argument and are sorted among themselves, so the slot
			// as a whole is not in name order. The copies are separate objects, and the same
			// change must be made in both slots to keep them equal. Astral spell has 300 here, as
			// in cleric slot 6. Alter reality, astral spell and vision have a true second flag.
			spellCatalogIllusionist[6] = new SpellCatalogEntry[] {
				new SpellCatalogEntry ("alter reality", new Spell.Cast (Cast_AlterReality), false, true, 4, 0.0F, "", ""),
				new SpellCatalogEntry ("astral spell", new Spell.Cast (Cast_AstralSpell), false, true, 300, 0.0F, "", ""),
				new SpellCatalogEntry ("prismatic spray", new Spell.Cast (Cast_PrismaticSpray), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("prismatic wall", new Spell.Cast (Cast_PrismaticWall), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("shadow walk", new Spell.Cast (Cast_ShadowWalk), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("vision", new Spell.Cast (Cast_Vision), false, true, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("weird", new Spell.Cast (Cast_Weird), false, false, 7, 0.0F, "", ""),
				new SpellCatalogEntry ("affect normal fires", new Spell.Cast (Cast_AffectNormalFires), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("burning hands", new Spell.Cast (Cast_BurningHands), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("charm person", new Spell.Cast (Cast_CharmPerson), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("comprehend languages", new Spell.Cast (Cast_ComprehendLanguages), true, false, 10, 0.0F, "confuse languages", ""),
				new SpellCatalogEntry ("enlarge", new Spell.Cast (Cast_Enlarge), true, false, 1, 0.0F, "reduce", ""),
				new SpellCatalogEntry ("erase", new Spell.Cast (Cast_Erase), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("feather fall", new Spell.Cast (Cast_FeatherFall), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("friends", new Spell.Cast (Cast_Friends), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("hold portal", new Spell.Cast (Cast_HoldPortal), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("magic missile", new Spell.Cast (Cast_MagicMissile), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("mending", new Spell.Cast (Cast_Mending), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("message", new Spell.Cast (Cast_Message), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("Nystul's magic aura", new Spell.Cast (Cast_NystulsMagicAura), false, false, 10, 0.0F, "", ""),
				new SpellCatalogEntry ("protection from evil", new Spell.Cast (Cast_ProtectionFromEvil), true, true, 1, 0.0F, "protection from good", ""),
				new SpellCatalogEntry ("read magic", new Spell.Cast (Cast_ReadMagic), true, true, 10, 0.0F, "unreadable magic", ""),
				new SpellCatalogEntry ("shield", new Spell.Cast (Cast_Shield), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("shocking grasp", new Spell.Cast (Cast_ShockingGrasp), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("sleep", new Spell.Cast (Cast_Sleep), false, false, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("Tenser's floating disc", new Spell.Cast (Cast_TensersFloatingDisc), false, true, 1, 0.0F, "", ""),
				new SpellCatalogEntry ("unseen servant", new Spell.Cast (Cast_UnseenServant), false, false, 1, 0.0F, "", "")
			};
		}
	}
}
