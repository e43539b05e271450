using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Ordinal words for telling apart monsters of one kind. Past the last word, OrdinalName's
        /// "21st" form is used.
        /// </summary>
        static readonly string[] ordinalWords = new string[]
        {
            "first", "second", "third", "fourth", "fifth", "sixth", "seventh", "eighth", "ninth",
            "tenth", "eleventh", "twelfth", "thirteenth", "fourteenth", "fifteenth", "sixteenth",
            "seventeenth", "eighteenth", "nineteenth", "twentieth"
        };

        /// <summary>
        /// The name every message uses, with "the" in front: "the orc" when it is the only one of
        /// its kind in the room, "the second orc" when several share its name, counted in the
        /// order of the monsters list. capitalize gives "The ..." for the start of a sentence.
        /// </summary>
        public string MonsterFullNameWithOrdinal(Monster monster, bool capitalize = false)
        {
            int sameKind = 0;
            int position = 0;
            foreach (Monster m in monsters)
            {
                if (m.Name != monster.Name)
                    continue;
                sameKind++;
                if (m == monster)
                    position = sameKind;
            }
            string fullName = (capitalize ? "The " : "the ");
            if (sameKind > 1 && position > 0)
            {
                if (position <= ordinalWords.Length)
                    fullName += ordinalWords[position - 1] + " ";
                else
                    fullName += OrdinalName(position) + " ";
            }
            return fullName + monster.FullName;
        }

        /// <summary>
        /// The plural of a monster name, e.g. "orcs", "dwarves", "mummies", "pairs of pants". Only
        /// the noun is changed: the part before " of " or " mark " when there is one, otherwise
        /// the last word.
        /// </summary>
        public string Plural(string noun)
        {
            string rest = string.Empty;
            int split = noun.IndexOf(" of ");
            if (split < 0)
                split = noun.IndexOf(" mark ");
            if (split >= 0)
            {
                rest = noun.Substring(split);
                noun = noun.Substring(0, split);
            }
            int lastSpace = noun.LastIndexOf(' ');
            string front = noun.Substring(0, lastSpace + 1);
            string word = noun.Substring(lastSpace + 1);
            switch (word)
            {
                case "manes":
                case "erinyes":
                case "fungi":
                case "lammasu":
                case "shedu":
                    break;
                case "djinni":
                    word = "djinn";
                    break;
                case "efreeti":
                    word = "efreet";
                    break;
                case "succubus":
                    word = "succubi";
                    break;
                case "mage":
                    word = "magi";
                    break;
                default:
                    if (word.EndsWith("f"))
                        word = word.Substring(0, word.Length - 1) + "ves";
                    else if (word.EndsWith("y") && word.Length > 1 && "aeiou".IndexOf(word[word.Length - 2]) < 0)
                        word = word.Substring(0, word.Length - 1) + "ies";
                    else if (word.EndsWith("s") || word.EndsWith("x") || word.EndsWith("z") || word.EndsWith("ch") || word.EndsWith("sh"))
                        word += "es";
                    else
                        word += "s";
                    break;
            }
            return front + word + rest;
        }

        /// <summary>
        /// A summoned, gated, called or wandering monster joins the fight in progress: it acts in
        /// the monsters' turns from the next one on, and counts among the monsters of this combat.
        /// </summary>
        public void AddMonsterWhileInCombat(Monster monster)
        {
            monsters.Add(monster);
            allMonstersThisCombat.Add(monster);
        }

        /// <summary>
        /// Heals up to amount points of healable damage, the latest injuries first, so hit points
        /// never go past the maximum. Amounts of zero or less heal nothing.
        /// </summary>
        public void HealDamage(int amount)
        {
            for (int i = injuries.Count - 1; i >= 0 && amount > 0; i--)
            {
                Injury injury = injuries[i];
                if (!injury.healable)
                    continue;
                if (injury.damage > amount)
                {
                    injury.damage -= amount;
                    amount = 0;
                }
                else
                {
                    amount -= injury.damage;
                    injuries.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Heals all healable damage but amount points (the heal spell leaves 1d4). With amount or
        /// less damage taken, nothing changes.
        /// </summary>
        public void HealAllDamageExcept(int amount)
        {
            int healableDamage = 0;
            foreach (Injury injury in injuries)
                if (injury.healable)
                    healableDamage += injury.damage;
            HealDamage(healableDamage - amount);
        }

        /// <summary>
        /// One round passes for the lasting effects: each counts down a round and ends when none
        /// are left. Effects with a duration of int.MaxValue last until something else removes
        /// them. Returns false when the player is dead afterwards (e.g. extra hit points gone).
        /// </summary>
        public bool TickDownLongTermSpellsByOneRound()
        {
            foreach (LastingEffect lastingEffect in lastingEffects.ToArray())
            {
                if (lastingEffect.roundsRemaining == int.MaxValue)
                    continue;
                lastingEffect.roundsRemaining--;
                if (lastingEffect.roundsRemaining <= 0)
                {
                    Console.WriteLine("Your " + lastingEffect.name + " wears off.");
                    lastingEffects.Remove(lastingEffect);
                }
            }
            return HP > 0;
        }
        /// <summary>
        /// The monster level matrix: for each row of dungeon levels, the highest d20 roll that
        /// gives monster level I, II, ... X. Rows are dungeon levels 1, 2, 3, 4, 5, 6, 7, 8, 9,
        /// 10-11, 12-13, 14-15 and 16 or deeper.
        /// </summary>
        static readonly int[][] monsterLevelMatrix = new int[][]
        {
            new int[] { 16, 19, 20, 20, 20, 20, 20, 20, 20, 20 },
            new int[] { 12, 16, 18, 19, 20, 20, 20, 20, 20, 20 },
            new int[] { 5, 10, 16, 18, 19, 20, 20, 20, 20, 20 },
            new int[] { 1, 4, 10, 16, 18, 19, 20, 20, 20, 20 },
            new int[] { 1, 3, 6, 12, 16, 18, 19, 20, 20, 20 },
            new int[] { 1, 2, 4, 7, 12, 16, 18, 19, 20, 20 },
            new int[] { 1, 2, 3, 5, 8, 12, 16, 18, 19, 20 },
            new int[] { 1, 2, 3, 4, 6, 9, 12, 16, 19, 20 },
            new int[] { 0, 1, 2, 3, 5, 8, 12, 15, 18, 20 },
            new int[] { 0, 1, 2, 3, 4, 6, 9, 12, 16, 20 },
            new int[] { 0, 0, 1, 2, 3, 5, 8, 11, 15, 20 },
            new int[] { 0, 0, 0, 1, 2, 4, 6, 9, 13, 20 },
            new int[] { 0, 0, 0, 0, 1, 3, 5, 8, 12, 20 },
        };

        static readonly string[] romanNumerals = new string[] { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };

        /// <summary>
        /// Rolls the monster level (1 to 10) for the current dungeon level on the matrix above.
        /// </summary>
        int RollMonsterLevel()
        {
            int row;
            if (dungeonLevel <= 9)
                row = Math.Max(dungeonLevel, 1) - 1;
            else if (dungeonLevel <= 15)
                row = 9 + (dungeonLevel - 10) / 2;
            else
                row = 12;
            int roll = DieRoll(DieType.d20);
            int monsterLevel = 1;
            while (roll > monsterLevelMatrix[row][monsterLevel - 1])
                monsterLevel++;
            return monsterLevel;
        }

        /// <summary>
        /// Draws a monster for the current dungeon level: the monster level from the matrix, then
        /// the monster from that level's table (Monster.MonsterLevelI ... MonsterLevelX). A table
        /// slot with no monster of its own, or a name the catalog lacks, gives the catalog's
        /// wandering monster of that level ("wandering monster", "wandering monster mark II" ...).
        /// </summary>
        MonsterCatalogEntry DrawMonsterTypeForDungeonLevel(out DieType numberAppearing)
        {
            int monsterLevel = RollMonsterLevel();
            string monsterName;
            switch (monsterLevel)
            {
                case 1: monsterName = Monster.MonsterLevelI(out numberAppearing); break;
                case 2: monsterName = Monster.MonsterLevelII(out numberAppearing); break;
                case 3: monsterName = Monster.MonsterLevelIII(out numberAppearing); break;
                case 4: monsterName = Monster.MonsterLevelIV(out numberAppearing); break;
                case 5: monsterName = Monster.MonsterLevelV(out numberAppearing); break;
                case 6: monsterName = Monster.MonsterLevelVI(out numberAppearing); break;
                case 7: monsterName = Monster.MonsterLevelVII(out numberAppearing); break;
                case 8: monsterName = Monster.MonsterLevelVIII(out numberAppearing); break;
                case 9: monsterName = Monster.MonsterLevelIX(out numberAppearing); break;
                default: monsterName = Monster.MonsterLevelX(out numberAppearing); break;
            }
            MonsterCatalogEntry entry = FindMonsterTypeByName(monsterName);
            if (entry == null)
            {
                entry = FindMonsterTypeByName(monsterLevel == 1 ? "wandering monster" : "wandering monster mark " + romanNumerals[monsterLevel - 1]);
                numberAppearing = DieType.d1;
            }
            return entry;
        }

        /// <summary>
        /// Fills the room with monsters of one kind, drawn for the dungeon level, as many as their
        /// number appearing rolls (at least one).
        /// </summary>
        public void GenerateMonstersForRoom()
        {
            DieType numberAppearing;
            MonsterCatalogEntry entry = DrawMonsterTypeForDungeonLevel(out numberAppearing);
            int count = Math.Max(DieRoll(numberAppearing), 1);
            for (int i = 0; i < count; i++)
                monsters.Add(new Monster(entry));
        }

        /// <summary>
        /// One monster drawn for the dungeon level; the caller puts it in the fight.
        /// </summary>
        public Monster GenerateWanderingMonster()
        {
            DieType numberAppearing;
            return new Monster(DrawMonsterTypeForDungeonLevel(out numberAppearing));
        }

        /// <summary>
        /// Falling into a pit: a memorized feather fall spell can be cast to float down. Returns
        /// true when it was cast, which uses the spell up.
        /// </summary>
        public bool AskFeather()
        {
            foreach (Spell spell in spells)
            {
                if (spell.CastDelegate == new Spell.Cast(Cast_FeatherFall))
                {
                    Console.Write("Cast your feather fall spell");
                    if (!Program.YesNo())
                        return false;
                    spell.ConsumeMaterialComponents();
                    spells.Remove(spell);
                    castSpells.Add(spell);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The room command 'g': a dose of poison goes on the wielded weapon.
        /// </summary>
        public void PutPoisonOnWieldedWeapon()
        {
            WeaponPoison poison = ChoosePoisonToPutOnWeapon();
            if (poison == WeaponPoison.None)
                return;
            wielded.poison = poison;
            --poisons[poison];
            if (poisons[poison] <= 0)
                poisons.Remove(poison);
            Console.WriteLine("Done!  You are now wielding a " + wielded.FullName + ".");
        }

        /// <summary>
        /// Lists the poisons on hand and returns the one chosen, or WeaponPoison.None when there
        /// is no weapon or poison, or nothing is chosen. The dose is taken by the caller.
        /// </summary>
        public WeaponPoison ChoosePoisonToPutOnWeapon()
        {
            if (wielded == null)
            {
                Console.WriteLine("You aren't wielding a weapon to put poison on.");
                return WeaponPoison.None;
            }
            if (poisons.Count == 0)
            {
                Console.WriteLine("You don't have any poison.");
                return WeaponPoison.None;
            }
            List<WeaponPoison> onHand = new List<WeaponPoison>(poisons.Keys);
            for (int i = 0; i < onHand.Count; i++)
            {
                WeaponPoisonCatalogEntry entry = FindWeaponPoisonEntryByType(onHand[i]);
                Console.Write("[" + (i + 1) + "] poison " + entry.name + ", " + poisons[onHand[i]] + " dose");
                if (poisons[onHand[i]] != 1)
                    Console.Write("s");
                Console.WriteLine();
            }
            Console.Write("Number of your choice (0 for none): ");
            int choice;
            if (int.TryParse(Console.ReadLine(), out choice) && choice > 0 && choice <= onHand.Count)
                return onHand[choice - 1];
            return WeaponPoison.None;
        }

        /// <summary>
        /// A bard recites poetry while fighting. After two rounds in a row of it, with no spell,
        /// magic item or goodberry in between (those clear couldHaveBeenUsingBardicPoetryLastRound),
        /// the bard is inspired for a turn, 10 rounds. A round without attacking breaks it off.
        /// </summary>
        public void CheckBardicPoetry(bool attackedThisRound)
        {
            if (!ActiveClassesInclude(CharClass.Bard) || !attackedThisRound || roundsInspiredByBardicPoetry > 0)
            {
                couldHaveBeenUsingBardicPoetryLastRound = false;
                return;
            }
            if (couldHaveBeenUsingBardicPoetryLastRound)
            {
                Console.WriteLine("Your battle poetry inspires you to fight all the harder!");
                roundsInspiredByBardicPoetry = 10;
                couldHaveBeenUsingBardicPoetryLastRound = false;
                return;
            }
            couldHaveBeenUsingBardicPoetryLastRound = true;
        }
    }
}
