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
    }
}
