using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    // The 8th-level magic-user spells (catalog index 7). Rakshasas are only immune to spells below
    // 8th level, so none of these spare them; magic resistance is rolled by CastSpellInCombat
    // before any of them runs.
    public partial class MasterGame
    {
        public bool Cast_AntipathySympathy(Spell spell)
        {
            Monster kind = ChooseTarget(false, null, false);
            if (kind.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.  And it isn't picky about where it oozes.");
                return true;
            }

            Console.WriteLine("You may enchant this room so that " + Plural(kind.Name) + ":");
            Console.WriteLine("[1] can't stand to be here (antipathy)");
            Console.WriteLine("[2] can't bear to leave (sympathy)");
            int choice = 0;
            // choice starts at 0 so that the prompt runs at least once.
            while (choice < 1 || choice > 2)
            {
                Console.Write("Your choice? ");
                if (!int.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (choice < 1 || choice > 2)
                    Console.WriteLine("Does that look like one of the choices, " + this.name + " the beetlehead?");
            }

            foreach (Monster defender in monsters)
            {
                if (defender.playerCharacterFriendlyRoundsRemaining <= 0 && defender.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                    return true;
                }
            }

            // Every hostile monster of the chosen kind saves on its own. Fleeing takes monsters out
            // of the list, so the loop walks over a copy.
            foreach (Monster mon in new List<Monster>(monsters))
            {
                if (mon.playerCharacterFriendlyRoundsRemaining > 0 || mon.Name != kind.Name)
                    continue;
                if (choice == 1)
                {
                    if (mon.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw, and stays.  It looks uncomfortable, though.");
                    else
                    {
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " suddenly can't stand this room, and leaves!");
                        mon.Flee();
                    }
                }
                else
                {
                    if (mon.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw, and resists the pull.");
                    else
                    {
                        // Sympathy lasts 12 turns per caster level; the creature stands enraptured
                        // the whole time, unless something snaps it out of it.
                        int rounds = 120 * spell.CasterLevel;
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is drawn to the enchanted spot, and stands there, enraptured.");
                        if (mon.roundsUnableToAct < rounds)
                            mon.roundsUnableToAct = rounds;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The fist never makes an ordinary attack: each round it strikes its target by the spell's
        /// d20 table. 1-12 is glancing (1d6), 13-16 solid (2d6), 17-19 hard (3d6, stunned for a
        /// round), 20 crushing (4d6, stunned for 3 rounds).
        /// </summary>
        void BigbysClenchedFist_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            continueAttacks = false;
            int roll = DieRoll(DieType.d20);
            DieType damageDie;
            int roundsStunned;
            string blow;
            if (roll <= 12)
            {
                damageDie = DieType.d6;
                roundsStunned = 0;
                blow = "a glancing";
            }
            else if (roll <= 16)
            {
                damageDie = DieType.d6x2;
                roundsStunned = 0;
                blow = "a solid";
            }
            else if (roll <= 19)
            {
                damageDie = DieType.d6x3;
                roundsStunned = 1;
                blow = "a hard";
            }
            else
            {
                damageDie = DieType.d6x4;
                roundsStunned = 3;
                blow = "a crushing";
            }
            int damage = DieRoll(damageDie);
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " strikes " + MonsterFullNameWithOrdinal(target, false)
                + " " + blow + " blow for " + damage + " damage!");
            target.TakeDamage(damage, DamageType.Normal, DieRollNumberOfDice(damageDie), null, roll, monster.summoningSpell, monster);
            if (roundsStunned > 0 && monsters.Contains(target))
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " is stunned!");
                // A stun only ever lengthens an existing inability to act.
                if (target.roundsUnableToAct < roundsStunned)
                    target.roundsUnableToAct = roundsStunned;
            }
        }

        public bool Cast_BigbysClenchedFist(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
                return true;
            }
            Console.WriteLine("A giant clenched fist appears, and draws back to strike " + MonsterFullNameWithOrdinal(target, false) + "!");
            foreach (Monster defender in monsters)
            {
                if (defender.playerCharacterFriendlyRoundsRemaining <= 0 && defender.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                    return true;
                }
            }
            // The fist has as many hit points as the caster at full health, armor class 0, and
            // lasts a round per caster level. Its name is what keeps the caster from casting
            // anything else meanwhile, and what lets it strike a rakshasa.
            Monster fist = new Monster("Bigby's clenched fist", Monster.HitDieTypeForLevel(spell.CasterLevel > 20 ? 20 : spell.CasterLevel),
                MaxHP, 0, 1, new DieType[] { 0 }, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None,
                MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null,
                new Monster.PreAttacksSpecialActionVsMonster(BigbysClenchedFist_PreAttacksSpecialActionVsMonster), null,
                false, false, 0, 0, TreasureType.Nothing);
            fist.isJustASpell = true;
            fist.summoningSpell = spell;
            fist.playerCharacterFriendlyRoundsRemaining = spell.CasterLevel;
            AddMonsterWhileInCombat(fist);
            fist.aggroTarget = target;
            return true;
        }

        public bool Cast_Binding(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.");
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Too bad, the " + target.FullName + " made its saving throw, and slips your binding.");
            else
            {
                Console.WriteLine("You shrink the " + target.FullName + " down to the size of a flea, and seal it inside your gem.");
                foreach (Monster defender in monsters)
                {
                    if (defender.playerCharacterFriendlyRoundsRemaining <= 0 && defender != target && defender.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                        return true;
                    }
                }
                Console.WriteLine("It'll stay bound in there long after you've left this dungeon.");
                // Bound, not slain: like a maze, the binding earns no experience.
                target.Disappear();
            }
            return true;
        }

        public bool Cast_Clone(Spell spell)
        {
            Console.WriteLine("You leave a sliver of your flesh growing in a vat back in town.  In 2 to 8");
            Console.WriteLine("months there'll be a second " + this.name + ".  If you're still alive by then, one");
            Console.WriteLine("of you will try to kill the other, so you'd better hope you aren't.");
            return true;
        }

        public bool Cast_Demand(Spell spell)
        {
            // Demand can be cast out of combat, and a long casting can outlast the fight, so there
            // may be nobody here to send it to.
            Monster target = ChooseTarget(true, null, false);
            if (target == null)
            {
                Console.WriteLine("You send a message to your old master back in town, with a suggestion that he");
                Console.WriteLine("stop assigning you homework.  He fails his saving throw.  No more homework!");
                return true;
            }
            Console.WriteLine("You send " + MonsterFullNameWithOrdinal(target, false) + " a message, with a suggestion attached.");
            if (target.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.  And they're not terribly open to suggestion.");
            else if (target.Name == "doppleganger")
                Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
            else if (target.Name == "banshee")
                Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
            else if (target.Name == "night hag")
                Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
            else if (target.Name == "mezzodaemon")
                Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
            else if (target.Category == MonsterCategory.Undead)
                Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
            else if (target.Name == "elf" && rnd.Next(1, 11) > 1)
                Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
            else if (target.Intelligence < 1)
                Console.WriteLine("The " + target.FullName + " is too stupid to read it.");
            // A suggestion sent by demand is resisted at -2.
            else if (target.SaveVsMagic(-2 + (IsWearingARobeOfTheArchmagi ? -4 : 0) + target.dolorPenalty, DamageType.Normal))
                Console.WriteLine("Ooh, too bad, the " + target.FullName + " made its saving throw.");
            else
            {
                Console.WriteLine("You suggest that it left the stove on at home.  The " + target.FullName + " rushes");
                Console.WriteLine("off to check.");
                foreach (Monster monster in monsters)
                {
                    if (monster != target && monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels the suggestion!");
                        return true;
                    }
                }
                target.Flee();
            }
            return true;
        }

        public bool Cast_Glassteel(Spell spell)
        {
            Console.WriteLine("You turn your empty potion bottle into a bottle of steel.  It's now as strong");
            Console.WriteLine("as iron, and exactly as useful as it was before.");
            return true;
        }

        /// <summary>
        /// The cloud burns every hostile monster once a round for three rounds: half a point per
        /// caster level, then a full point per level, then half again. stateVariable counts the
        /// rounds it has burned. A saving throw halves the damage.
        /// </summary>
        void IncendiaryCloud_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            continueAttacks = false;
            monster.stateVariable++;
            int casterLevel = monster.summoningSpell.CasterLevel;
            int damage = (monster.stateVariable == 2 ? casterLevel : casterLevel / 2);
            if (damage < 1)
                damage = 1;
            Console.WriteLine("The incendiary cloud burns everything in the room!");
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Name == "gray ooze")
                    {
                        Console.WriteLine("Spells do not harm gray ooze.");
                        continue;
                    }
                    int dealt = damage;
                    if (m.SaveVsMagic(0, DamageType.Heat))
                        dealt /= 2;
                    m.TakeDamage(dealt, DamageType.Heat, 1, null, 10, monster.summoningSpell, monster);
                }
            }
        }

        /// <summary>
        /// Swords and claws pass through smoke, so the cloud takes no damage.
        /// </summary>
        bool IncendiaryCloud_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w,
            int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
        {
            damageToContinueTaking = 0;
            return true;
        }

        public bool Cast_IncendiaryCloud(Spell spell)
        {
            Console.WriteLine("A billowing cloud of smoke fills the room, and bursts into flame!");
            Monster cloud = new Monster("incendiary cloud", Monster.HitDieTypeForLevel(spell.CasterLevel > 20 ? 20 : spell.CasterLevel),
                1, 10, 1, new DieType[] { 0 }, DamageType.Heat, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None,
                MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null,
                new Monster.PreAttacksSpecialActionVsMonster(IncendiaryCloud_PreAttacksSpecialActionVsMonster),
                new Monster.SpecialTakeDamage(IncendiaryCloud_TakeDamageDelegate), false, false, 0, 0, TreasureType.Nothing);
            cloud.isJustASpell = true;
            cloud.summoningSpell = spell;
            cloud.playerCharacterFriendlyRoundsRemaining = 3;
            AddMonsterWhileInCombat(cloud);
            // The cloud burns all hostile monsters alike; it only needs a target to act at all, and
            // a gray ooze will do as well as any.
            foreach (Monster m in monsters)
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    cloud.aggroTarget = m;
                    break;
                }
            }
            return true;
        }

        public bool Cast_MassCharm(Spell spell)
        {
            Console.WriteLine("You weave a charm over the monsters here.");
            // The spell charms up to twice the caster level in hit dice. Immune monsters cost
            // nothing; every monster the charm reaches costs its hit dice (at least 1), whether it
            // saves or not. A monster with more hit dice than are left is skipped, and a smaller
            // one later in the list can still be charmed.
            int hitDiceLeft = 2 * spell.CasterLevel;
            List<Monster> succumbed = new List<Monster>();
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining > 0)
                    continue;
                if (mon.Name == "gray ooze")
                    Console.WriteLine("Spells do not harm gray ooze.");
                else if (mon.Category == MonsterCategory.Undead || mon.Category == MonsterCategory.Demon || mon.Category == MonsterCategory.Devil)
                    Console.WriteLine("Mass charm only affects living creatures.  Which a " + mon.Name + " isn't.");
                else if (mon.Name == "doppleganger")
                    Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
                else if (mon.Name == "banshee")
                    Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
                else if (mon.Name == "night hag")
                    Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
                else if (mon.Name == "mezzodaemon")
                    Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
                else if (mon.Name == "elf" && rnd.Next(1, 11) > 1)
                    Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
                else
                {
                    int hitDice = (mon.Level < 1 ? 1 : mon.Level);
                    if (hitDice > hitDiceLeft)
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " has too many hit dice for what's left of your charm.");
                    else
                    {
                        hitDiceLeft -= hitDice;
                        // Each monster saves at -2.
                        if (mon.SaveVsMagic(-2 + (IsWearingARobeOfTheArchmagi ? -4 : 0) + mon.dolorPenalty, DamageType.Normal))
                            Console.WriteLine("The lucky so-and-so, " + MonsterFullNameWithOrdinal(mon, false) + " made its saving throw!");
                        else
                            succumbed.Add(mon);
                    }
                }
            }
            if (succumbed.Count == 0)
            {
                Console.WriteLine("Nobody here fell for it.");
                return true;
            }
            foreach (Monster monster in monsters)
            {
                if (!succumbed.Contains(monster) && monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels the charm!");
                    return true;
                }
            }
            foreach (Monster mon in succumbed)
            {
                Console.WriteLine("You have successfully charmed " + MonsterFullNameWithOrdinal(mon, false) + "!");
                mon.MakeFriendly(int.MaxValue);
            }
            return true;
        }

        public bool Cast_MindBlank(Spell spell)
        {
            Console.WriteLine("Your mind goes perfectly blank.  (Some would say it was most of the way there");
            Console.WriteLine("already.)  For the next day, nothing can charm, frighten, or suggest anything to it.");
            // A day is 24 hours of 60 rounds.
            PutInLastingSpellsOnce(spell, 1440, null, 0);
            return true;
        }

        public bool Cast_MonsterSummoningVI(Spell spell)
        {
            // The same spell serves monster summoning VII at 9th level, which draws on the
            // 7th-level table and lasts a round longer. The table's own number appearing is for
            // encounters; the spell brings one or two.
            DieType numberAppearing;
            string monsterName;
            int duration;
            if (spell.SpellLevel >= 9)
            {
                monsterName = Monster.MonsterLevelVII(out numberAppearing);
                duration = 8 + spell.CasterLevel;
            }
            else
            {
                monsterName = Monster.MonsterLevelVI(out numberAppearing);
                duration = 7 + spell.CasterLevel;
            }

            int howMany = DieRoll(DieType.d2);
            if (howMany == 1)
                Console.WriteLine("You summon a " + monsterName + "!");
            else
                Console.WriteLine("You summon " + howMany + " " + Plural(monsterName) + "!");

            MonsterCatalogEntry mct = FindMonsterTypeByName(monsterName);
            for (int n = 0; n < howMany; n++)
            {
                Monster mon = new Monster(mct, true);
                mon.playerCharacterFriendlyRoundsRemaining = duration;
                AddMonsterWhileInCombat(mon);
                AssignNewAggroTarget(mon);
            }
            return true;
        }

        public bool Cast_OtilukesTelekineticSphere(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.");
            else if (target.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("Too bad, the " + target.FullName + " made its saving throw.");
            else
            {
                Console.WriteLine("You seal the " + target.FullName + " inside a weightless globe of force, and float it");
                Console.WriteLine("up to the ceiling.");
                // Any hostile monster, including the one inside, may dispel the sphere.
                foreach (Monster monster in monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
                // The sphere lasts 2 rounds per caster level, and the sealed monster can do
                // nothing until then.
                int rounds = 2 * spell.CasterLevel;
                Console.WriteLine("It's out of the fight for the next " + rounds + " rounds.");
                if (target.roundsUnableToAct < rounds)
                    target.roundsUnableToAct = rounds;
            }
            return true;
        }

        public bool Cast_OttosIrresistibleDance(Spell spell)
        {
            // The dance itself starts when the touch lands (see the "Otto's irresistible dance"
            // lasting effect in Monster.GetHitWithWeapon): no attacks and no saving throws
            // while it lasts.
            Console.WriteLine("Otto's irresistible dance requires you to touch the target.");
            LastingEffect effect;
            return TouchWithSpell(spell, out effect);
        }

        public bool Cast_PolymorphAnyObject(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (target.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.");
            else if (target.SaveVsMagic(IsWearingARobeOfTheArchmagi ? -4 : 0, DamageType.Normal))
                Console.WriteLine("Too bad, the " + target.FullName + " made its saving throw.");
            else
            {
                string[] harmlessThings = { "a teacup", "a potted geranium", "a rubber duck", "a garden gnome", "a feather duster" };
                Console.WriteLine("You turn the " + target.FullName + " into " + harmlessThings[rnd.Next(0, harmlessThings.Length)] + ".");
                foreach (Monster monster in monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster != target && monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
                // Monsters have no constitution score here, so the system shock roll is that of
                // an average constitution: 75% to survive the change.
                if (rnd.Next(1, 101) > 75)
                {
                    Console.WriteLine("The shock of the change is too much for it.");
                    target.Vanquished();
                }
                else
                {
                    Console.WriteLine("It survives the change, and will never harm anyone again.");
                    Console.WriteLine("(Unfortunately, neither will its posessions, so you can't pick its pockets.)");
                    target.Disappear();
                    this.EarnXP(target.TotalXPValue);
                }
            }
            return true;
        }

        public bool Cast_PowerWordBlind(Spell spell)
        {
            Console.WriteLine("You utter the power word, \"BLIND!\"");
            // The word blinds up to 100 hit points of monsters, taken in list order. A monster with
            // more hit points than are left is skipped, and a weaker one later can still be
            // blinded. There is no saving throw.
            int hitPointsLeft = 100;
            List<Monster> blinded = new List<Monster>();
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining > 0)
                    continue;
                if (mon.Name == "gray ooze")
                    Console.WriteLine("Spells do not harm gray ooze.  And they don't really have eyes, anyway.");
                else if (mon.HitPoints <= hitPointsLeft)
                {
                    hitPointsLeft -= mon.HitPoints;
                    blinded.Add(mon);
                }
            }
            if (blinded.Count == 0)
            {
                Console.WriteLine("Unfortunately, nobody here is weak enough to be blinded.");
                return true;
            }
            // 50 hit points or fewer in all are blinded for 1d4+1 turns; 51 to 100 for 1d4+1 rounds.
            int rounds = (100 - hitPointsLeft <= 50 ? 10 * DieRoll(DieType.d4_1) : DieRoll(DieType.d4_1));
            foreach (Monster mon in blinded)
            {
                Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " is blinded for " + rounds + " rounds!");
                // A new blindness only replaces an existing one when it lasts longer.
                Monster.TemporaryAdjustment blindness = mon.GetNamedAdjustment("blindness");
                if (blindness != null)
                {
                    if (blindness.roundsRemaining < rounds)
                        blindness.roundsRemaining = rounds;
                }
                else
                    mon.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1.0, rounds, "blindness"));
            }
            return true;
        }

        public bool Cast_Sink(Spell spell)
        {
            Console.WriteLine("You sink into the floor, and out of reach.");
            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it, and you pop back up.");
                    return true;
                }
            }
            Console.WriteLine("You wait down there for a turn, safe, and unable to do a thing.  When you come");
            Console.WriteLine("back up, the monsters have lost track of you.  So long as you don't attack them,");
            Console.WriteLine("they can't find you.");
            // Monsters already engaged or latched onto a target keep fighting normally.
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0 && mon.aggroTarget == null && !mon.latchedOntoTarget)
                    mon.cantAttackUnlessAttacked = true;
            }
            // A turn is 10 rounds.
            if (roundsIncapacitated < 10)
                roundsIncapacitated = 10;
            return true;
        }
    }
}
