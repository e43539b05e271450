using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        ///////////////////////////////////////////////////////////////////////////
        // 9th Level Magic-User
        ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Lists the options as [1], [2], ... under the question and returns the number picked,
        /// asking again after anything else.
        /// </summary>
        private int ChooseSpellOption(string question, params string[] options)
        {
            Console.WriteLine(question);
            for (int i = 0; i < options.Length; i++)
                Console.WriteLine("[" + (i + 1) + "] " + options[i]);
            return AskChoice(1, options.Length, "Your choice? ");
        }

        /// <summary>
        /// The hostile monster the spell goes at, or null, with a message, when none is left: one
        /// can die while the spell is still being cast.
        /// </summary>
        private Monster ChooseTargetStillHere()
        {
            Monster target = ChooseTarget(true, null, false);
            if (target == null)
                Console.WriteLine("But there's no foe left here for it to work on.");
            return target;
        }

        public bool Cast_BigbysCrushingHand(Spell spell)
        {
            Monster target = ChooseTargetStillHere();
            if (target == null)
                return true;
            Console.WriteLine("A giant hand appears and closes around " + MonsterFullNameWithOrdinal(target, false) + "!");
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("But spells do not harm gray ooze, so it oozes out between the fingers.");
                return true;
            }
            foreach (Monster defender in monsters)
            {
                if (defender.playerCharacterFriendlyRoundsRemaining <= 0 && defender.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                    return true;
                }
            }
            Console.WriteLine("It will squeeze harder every round for the next " + spell.CasterLevel + " rounds.");
            // The hand fights on the player's side for one round per caster level. It has the
            // caster's full hit points and armor class 0, and its only attack is the squeeze in
            // its pre-attack action.
            Monster hand = new Monster("Bigby's crushing hand", Monster.HitDieTypeForLevel(spell.CasterLevel), MaxHP, 0, 1,
                new DieType[] { DieType.d10 }, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None,
                MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null,
                BigbysCrushingHand_PreAttacksSpecialActionVsMonster, null, false, false, 0, 0, TreasureType.Nothing);
            hand.playerCharacterFriendlyRoundsRemaining = spell.CasterLevel;
            hand.isJustASpell = true;
            hand.summoningSpell = spell;
            AddMonsterWhileInCombat(hand);
            hand.aggroTarget = target;
            return true;
        }

        private void BigbysCrushingHand_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            // The squeeze is the hand's whole attack.
            continueAttacks = false;
            // stateVariable counts the squeezes so far: 1d10, then 2d10 the second and third
            // rounds, and 4d10 from the fourth round on.
            DieType[] squeezes = new DieType[] { DieType.d10, DieType.d10x2, DieType.d10x2, DieType.d10x4 };
            DieType squeeze = squeezes[Math.Min(monster.stateVariable, squeezes.Length - 1)];
            monster.stateVariable++;
            int damage = DieRoll(squeeze);
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " crushes " + MonsterFullNameWithOrdinal(target, false) + " for " + damage + " damage!");
            target.TakeDamage(damage, DamageType.Normal, DieRollNumberOfDice(squeeze), null, 10, monster.summoningSpell, monster);
        }

        /// <summary>
        /// The touch spells (these below and Otto's irresistible dance) follow cause blindness and
        /// energy drain (reverse restoration): any hostile monster may dispel the spell first,
        /// then it waits as a lasting effect that the next hit (here, the touch attack)
        /// discharges in Monster.GetHitWithWeapon.
        /// </summary>
        private bool TouchWithSpell(Spell spell, out LastingEffect effect)
        {
            effect = null;
            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                    return true;
                }
            }
            Monster target = ChooseTargetStillHere();
            if (target == null)
                return true;
            effect = PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
            if (wielded != null)
            {
                Console.WriteLine("So, you attempt to touch it with your " + wielded.FullName);
                Console.WriteLine("as hard as you can.");
            }
            return target.GetAttackedWithWeapon(wielded);
        }

        public bool Cast_Crystalbrittle(Spell spell)
        {
            Console.WriteLine("Crystalbrittle requires you to touch the target.");
            LastingEffect effect;
            return TouchWithSpell(spell, out effect);
        }

        public bool Cast_EnergyDrain(Spell spell)
        {
            Console.WriteLine("You open a channel to the Negative Material Plane.  Energy drain requires you");
            Console.WriteLine("to touch your target.");
            LastingEffect drain;
            if (!TouchWithSpell(spell, out drain))
                return false;
            // Once the drain goes off, there is always a 1 in 20 chance that the caster loses a
            // level along with the victim.
            if (drain != null && !lastingEffects.Contains(drain) && DieRoll(DieType.d20) == 1)
            {
                Console.WriteLine("Some of the negative energy flows back through the channel, into you!");
                if (!LevelDrain(null, 1, true, true, false))
                    return false;
            }
            return true;
        }

        public bool Cast_Imprisonment(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("You speak the words of freedom over the floor.  Whoever was imprisoned down");
                Console.WriteLine("there is free again, and, luckily for you, nowhere near here.");
                return true;
            }
            Console.WriteLine("Imprisonment requires you to touch the target.");
            LastingEffect effect;
            return TouchWithSpell(spell, out effect);
        }

        public bool Cast_MeteorSwarm(Spell spell)
        {
            int choice = ChooseSpellOption("Which meteors do you call down?", "four great meteors, 10d4 each", "eight small meteors, 5d4 each");
            int meteors = (choice == 1 ? 4 : 8);
            DieType meteorDie = (choice == 1 ? DieType.d4x10 : DieType.d4x5);
            Console.WriteLine(">>>>KRA-KA-THOOOOM!!<<<<  " + meteors + " blazing meteors streak across the room!");
            for (int n = 0; n < meteors; n++)
            {
                // The meteors strike the hostile monsters in turn, and keep going round until
                // every meteor has fallen or nobody hostile is left.
                List<Monster> hostile = new List<Monster>();
                foreach (Monster m in monsters)
                    if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                        hostile.Add(m);
                if (hostile.Count == 0)
                    break;
                Monster target = hostile[n % hostile.Count];
                if (target.Name == "gray ooze")
                {
                    Console.WriteLine("A meteor strikes " + MonsterFullNameWithOrdinal(target, false) + ", but spells do not harm gray ooze.");
                    continue;
                }
                int damage = DieRoll(meteorDie);
                Console.Write("A meteor strikes " + MonsterFullNameWithOrdinal(target, false));
                if (target.SaveVsMagic(0, DamageType.Heat))
                {
                    damage /= 2;
                    Console.Write(", which makes its saving throw");
                }
                Console.WriteLine(", for " + damage + " damage!");
                if (!target.TakeDamage(damage, DamageType.Heat, DieRollNumberOfDice(meteorDie), null, 10, spell, null))
                    return false;
            }
            return true;
        }

        public bool Cast_MordenkainensDisjunction(Spell spell)
        {
            Console.WriteLine("You speak the word of disjunction, and all the magic around you comes apart");
            Console.WriteLine("at the seams!");
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.isJustASpell)
                {
                    Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " unravels into thin air.");
                    monster.Disappear();
                }
                else if (monster.temporaryAdjustments.Count > 0 || monster.roundsHasted > 0 || monster.roundsSlowed > 0 || monster.cantAttackUnlessAttacked)
                {
                    // Every spell laid on the monster ends: its adjustments, haste and slow, and
                    // whatever kept it from reaching you.
                    Console.WriteLine("The magic on " + MonsterFullNameWithOrdinal(monster, false) + " falls away.");
                    monster.temporaryAdjustments.Clear();
                    monster.roundsHasted = 0;
                    monster.roundsSlowed = 0;
                    monster.cantAttackUnlessAttacked = false;
                }
            }
            // The spells laid on the field itself end too. The ones on your own person are spared.
            foreach (LastingEffect effect in lastingEffects.ToArray())
            {
                if (effect.name == "insect plague" || effect.name == "death fog" || effect.name == "incendiary cloud")
                {
                    Console.WriteLine("Your " + effect.name + " is gone.");
                    lastingEffects.Remove(effect);
                }
            }
            return true;
        }

        public bool Cast_PowerWordKill(Spell spell)
        {
            int choice = ChooseSpellOption("Whom do you speak the word at?", "one creature of up to 60 hit points",
                "every creature here of 10 hit points or less, up to 120 hit points in all");
            if (choice == 1)
            {
                Monster monster = ChooseTargetStillHere();
                if (monster == null)
                    return true;
                Console.WriteLine("You point at " + MonsterFullNameWithOrdinal(monster, false) + " and utter the word: \"DIE!\"");
                if (monster.Name == "gray ooze")
                    Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
                else if (monster.HitPoints > 60)
                    Console.WriteLine("But it has more than 60 hit points left, so it just glares back at you.");
                else
                    monster.Vanquished();
                return true;
            }
            Console.WriteLine("You utter the word: \"DIE!\"");
            int budget = 120;
            bool success = false;
            // Monsters are taken in list order, so the earlier ones use up the 120 hit points
            // first; one that no longer fits is passed over for a smaller one later on.
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze"
                    && monster.HitPoints <= 10 && monster.HitPoints <= budget)
                {
                    budget -= monster.HitPoints;
                    success = true;
                    monster.Vanquished();
                }
            }
            if (!success)
            {
                Console.WriteLine("Unfortunately, every hostile monster here has more than 10 hit points left.");
                Console.WriteLine("Or is a gray ooze.");
            }
            return true;
        }

        public bool Cast_PrismaticSphere(Spell spell)
        {
            Console.WriteLine("A shimmering globe of seven colors springs up around you.  Anything that");
            Console.WriteLine("strikes at you will have to go through all seven of them.");
            // The sphere lasts a turn (10 rounds) per caster level.
            PutInLastingSpellsOnce(spell, 10 * spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// A monster striking at a player inside a prismatic sphere meets the seven globes in
        /// order, as it would crossing a prismatic wall, and strikes only if it is still here
        /// after them. Returns false only when the player dies.
        /// </summary>
        public bool MonsterStrikesThroughPrismaticSphere(Monster monster)
        {
            if (antiMagicFieldActive)
                return true;
            LastingEffect sphere = null;
            foreach (LastingEffect le in lastingEffects)
                if (le.name == "prismatic sphere")
                {
                    sphere = le;
                    break;
                }
            if (sphere == null)
                return true;
            if (monster.Name == "gray ooze")
            {
                Console.WriteLine("Since spells don't harm gray ooze, it comes through your prismatic sphere unscathed.");
                return true;
            }
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " strikes through your prismatic sphere!");
            for (int globe = 1; globe <= 7; ++globe)
            {
                if (!StruckByPrismaticSphereGlobe(sphere.spell, globe, monster))
                    return false;
                if (!monsters.Contains(monster))
                    break;
            }
            return true;
        }

        public bool Cast_ShapeChange(Spell spell)
        {
            Console.Write("What kind of creature do you want to turn into (type the name)? ");
            string creature = Console.ReadLine();
            MonsterCatalogEntry entry = FindMonsterTypeByName(creature);
            if (entry == null)
            {
                Console.WriteLine("Unfortunately, " + Plural(creature) + " don't exist in this multiverse.");
                return true;
            }
            Monster form = new Monster(entry);
            // You fight with the form's hardest-hitting attack, and it hits whatever the form
            // itself could hit.
            DieType attack = DieType.None;
            foreach (DieType die in form.DamageDieTypes)
            {
                if (DieRollHighEnd(die) > DieRollHighEnd(attack))
                    attack = die;
            }
            Console.WriteLine("You turn into a " + form.Name + "!");
            if (attack == DieType.None)
            {
                Console.WriteLine("Which has no attacks to speak of, so you fight on as you were.");
                return true;
            }
            int plus = form.PlusForDeterminingWhatKindsOfCreaturesItCanHit;
            pseudoweapon = new Weapon(form.Name + " form", attack, attack, 0, plus, Weapon.SpecialPower.None, false, false, false, 0.0, 0, false);
            // The form lasts a turn (10 rounds) per caster level; use command L to fight with it.
            pseudoweaponRoundsRemaining = 10 * spell.CasterLevel;
            Console.WriteLine("Use command L to attack with it.");
            return true;
        }

        public bool Cast_TemporalStasis(Spell spell)
        {
            Monster monster = ChooseTargetStillHere();
            if (monster == null)
                return true;
            if (monster.Name == "gray ooze")
                Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
            else
            {
                Console.WriteLine("The " + monster.FullName + " is frozen in time, and will stay that way until someone");
                Console.WriteLine("casts temporal reinstatement on it.  Which won't be you.");
                monster.Disappear();
            }
            return true;
        }

        public bool Cast_TimeStop(Spell spell)
        {
            // The 1st edition gives 1d3 segments plus one per level above 17th. A segment is too
            // short for a turn in this game, so each counts as a round here.
            int rounds = DieRoll(DieType.d3) + Math.Max(0, spell.CasterLevel - 17);
            Console.WriteLine("You stop time!  For " + rounds + " rounds, everything but you is frozen between one");
            Console.WriteLine("tick of the clock and the next.");
            foreach (Monster monster in monsters)
            {
                if (monster.roundsUnableToAct < rounds)
                    monster.roundsUnableToAct = rounds;
            }
            return true;
        }

        public bool Cast_Wish(Spell spell)
        {
            switch (ChooseSpellOption("What do you wish for?", "all your damage healed", "a foe gone", "treasure", "to be out of this dungeon"))
            {
                case 1:
                    Console.WriteLine("Your wounds close up as if they had never been.");
                    HealDamage(MaxHP - HP);
                    break;
                case 2:
                    Monster monster = ChooseTargetStillHere();
                    if (monster == null)
                        break;
                    if (monster.Name == "gray ooze")
                        Console.WriteLine("Unfortunately, spells do not harm gray ooze.  Not even wishes.");
                    else
                    {
                        Console.WriteLine("The " + monster.FullName + " is gone, as if it had never been.");
                        monster.Disappear();
                    }
                    break;
                case 3:
                    Console.WriteLine("A treasure appears at your feet:");
                    GetMagicTreasure();
                    break;
                case 4:
                    Console.WriteLine("BAMF!  You're standing outside the dungeon, and everything in it is far");
                    Console.WriteLine("below you.");
                    // With no monsters left any fight ends, and room 0 ends the trip, in or out of
                    // combat alike.
                    monsters.Clear();
                    room = 0;
                    break;
            }
            return true;
        }
    }
}
