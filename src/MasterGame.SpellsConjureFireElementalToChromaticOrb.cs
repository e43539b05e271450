/*
 * Spell effects for a run of spells, each a MasterGame method that takes the Spell being cast and
 * returns true unless a Monster.TakeDamage call returns false, which is passed straight up. Area
 * spells walk a copy of the shared monsters list and skip every monster whose
 * playerCharacterFriendlyRoundsRemaining is positive, the marker of summoned allies. Summons first
 * let each hostile monster try DispelMagic at the caster level and stop on the first success, then
 * build allies, set that counter and call AddMonsterWhileInCombat before AssignNewAggroTarget.
 * Delegates give the conjured treant, horses and chariot their special behaviour, and several
 * spells only print text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// The #1 goal of this code rewrite is "modularization" - to physically
// separate modules of code that are all "part of the same game", but
// are distinguishable by their functions.

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// The reversed form banishes one chosen elemental, and the normal form summons allies
        /// picked by a d100 roll. Both forms return true whatever happens, including when a monster
        /// dispels the summoning or the chosen target is not an elemental.
        /// </summary>
        public bool Cast_ConjureFireElemental(Spell spell)
        {
            if (spell.Reversed)
            {
                Monster monsterToAssignTo = ChooseTarget(false, null, false);
                // The name is matched with EndsWith, so both "16 HD fire elemental" and "huge fire
                // elemental", the two elemental names the normal form can create, can be sent
                // back.
                if (!monsterToAssignTo.Name.EndsWith("fire elemental"))
                {
                    System.Console.WriteLine("A " + monsterToAssignTo.Name + " isn't a fire elemental!  Duh!");
                }
                else
                {
                    System.Console.WriteLine("You send the " + monsterToAssignTo.FullName + " back to the elemental plane of fire!");
                    // The banished monster gets no save in this branch; Vanquished is the whole
                    // effect.
                    monsterToAssignTo.Vanquished();
                }
            }
            else
            {
                // This loop iterates monsters directly rather than a copy, because DispelMagic is
                // the only call it makes. Only hostile monsters (friendly rounds zero or less) get
                // to try. The first success prints a message and ends the cast with true, the same
                // value a successful summon returns, so nothing is summoned at all.
                foreach (Monster monster in monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            System.Console.WriteLine("You try to summon a fire elemental, but " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                            return true;
                        }
                    }
                }

                // OK, let's see what we get!
                int count = 1;
                string s;
                // rnd.Next(1, 101) yields 1 to 100, which splits as 1–85 for the 16 HD fire
                // elemental (85%), 86–94 for salamanders (9%), 95–98 for an efreeti (4%) and
                // 99–100 for the huge fire elemental (2%). For example, a roll of 90 fails the
                // first test, passes the second and gives salamanders.
                int roll = rnd.Next(1, 101);
                if (roll <= 85)
                {
                    s = "16 HD fire elemental";
                }
                else if (roll <= 94)
                {
                    s = "salamander";
                    // Salamanders are the only result with more than one creature; count is a d3
                    // roll plus one, and every other branch keeps the initial count of 1.
                    count = DieRoll(DieType.d3) + 1;
                }
                else if (roll <= 98)
                {
                    s = "efreeti";
                }
                else
                {
                    s = "huge fire elemental";
                }

                // The message is assembled piece by piece so the article and pronoun follow count;
                // with count 1 and a roll of 40 it reads "You summon a 16 HD fire elemental and
                // order it to attack!".
                System.Console.Write("You summon ");
                if (count == 1) System.Console.Write("a ");
                else System.Console.Write(count + " ");
                System.Console.Write(s + " and order ");
                if (count == 1) System.Console.Write("it");
                else System.Console.Write("them");
                System.Console.WriteLine(" to attack!");

                // The huge fire elemental is built by hand instead of from a catalog entry of its
                // own name. This comparison relies on s being exactly the literal set above, so
                // renaming that string means changing both places.
                if (s == "huge fire elemental")
                {
                    // Another nasty fun custom monster!
                    MonsterCatalogEntry entry = FindMonsterTypeByName("fire elemental");
                    // Every stat is copied from the plain "fire elemental" catalog entry except
                    // hit dice, which come from Monster.HitDieTypeForLevel at level 20 plus a d4
                    // roll. The argument order here names each positional parameter of this
                    // constructor, which is useful for reading the hand-built monsters further
                    // down.
                    Monster m = new Monster(s,
                                 Monster.HitDieTypeForLevel(20 + DieRoll(DieType.d4)),
                                 entry.fixedMaxHitPoints,
                                 entry.AC,
                                 entry.attacksPerRound,
                                 entry.damage,
                                 entry.damageType,
                                 entry.alignment,
                                 entry.intelligence,
                                 entry.size,
                                 entry.category,
                                 entry.initiativeType,
                                 entry.turningType,
                                 entry.weaponPlusRequiredToHit,
                                 entry.magicResistance,
                                 entry.specialAttackDelegate,
                                 entry.specialAttackVsMonsterDelegate,
                                 entry.preAttacksSpecialActionDelegate,
                                 entry.preAttacksSpecialActionVsMonsterDelegate,
                                 entry.specialTakeDamageDelegate,
                                 entry.canCastDetectInvisible,
                                 entry.canCastDispelMagic,
                                 entry.baseXPvalue,
                                 entry.xpPerHP,
                                 entry.treasure);
                    // The catalog-based branch below uses the two-argument Monster constructor
                    // instead, so only this hand-built monster sets summoned directly in this
                    // method.
                    m.summoned = true;
                    // Ten rounds per caster level, so a 12th-level caster gets 120 rounds. A
                    // positive value is what keeps this monster out of every hostile-only loop in
                    // this file, such as the dispel checks and area damage.
                    m.playerCharacterFriendlyRoundsRemaining = 10 * spell.CasterLevel;
                    // Each summon in this file adds the monster to combat first and only then
                    // calls AssignNewAggroTarget, so the newcomer is already in the combat list
                    // when its target is chosen.
                    AddMonsterWhileInCombat(m);
                    AssignNewAggroTarget(m);

                }
                else
                {
                    // The catalog lookup happens once, and each pass of the loop builds a separate
                    // Monster from the same entry, so two to four salamanders appear as distinct
                    // combatants.
                    MonsterCatalogEntry entry = FindMonsterTypeByName(s);
                    for (int i = 0; i < count; ++i)
                    {
                        Monster monster = new Monster(entry, true);
                        monster.playerCharacterFriendlyRoundsRemaining = 10 * spell.CasterLevel;
                        AddMonsterWhileInCombat(monster);
                        AssignNewAggroTarget(monster);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// One damage roll is made up front and shared by every hostile monster; each monster that
        /// saves takes half, by integer division, so 37 becomes 18. A false from TakeDamage ends
        /// the spell at once, and monsters later in the list take nothing.
        /// </summary>
        public bool Cast_FireSeeds(Spell spell)
        {
            System.Console.WriteLine("You create 8 holly berries and roll them at your foes; then they explode!");
            int fireDamage = DieRoll(DieType.d8x8);

            // Iterating a snapshot keeps the loop valid if a monster leaves monsters while it is
            // taking damage.
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    int fireDamageAfterSave = fireDamage;
                    if (monster.SaveVsMagic(0, DamageType.Heat))
                    {
                        fireDamageAfterSave /= 2;
                    }
                    // After damage, type and a dice count of 8, the call passes no weapon, a
                    // to-hit roll of 10, the spell and no attacker. The dice count is what a
                    // monster's take-damage delegate receives as damageDice.
                    if (!monster.TakeDamage(fireDamageAfterSave, DamageType.Heat, 8, null, 10, spell, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prints text only and returns true; no monster or lasting-spell state changes.
        /// </summary>
        public bool Cast_Liveoak(Spell spell)
        {
            // If there was an oak tree in the room, we'd be in business....
            System.Console.WriteLine("If there were an oak tree here, you could turn it into a treant with a command");
            System.Console.WriteLine("phrase.  And if wishes were horses, rides would be free.");
            return true;
        }

        /// <summary>
        /// The reversed form is flavour text only. The normal form can destroy one monster whose
        /// name ends in "water elemental" if it fails a save against magic.
        /// </summary>
        public bool Cast_TransmuteWaterToDust(Spell spell)
        {
            if (spell.Reversed)
            {
                System.Console.WriteLine("Hundreds of gallons of rainwater splash down on your head and get you all wet.");
            }
            else
            {
                // Unlike the other single-target spells in this file, this call passes true as its
                // first argument and the result is checked for null before use.
                Monster monsterToAssignTo = ChooseTarget(true, null, false);
                if (monsterToAssignTo == null)
                {
                    System.Console.WriteLine("Too bad there aren't any water elementals here.");
                }
                else
                {
                    if (!monsterToAssignTo.Name.EndsWith("water elemental"))
                    {
                        // name is the MasterGame field that is also printed in Cast_ChromaticOrb's
                        // choice prompt.
                        System.Console.WriteLine("A " + monsterToAssignTo.Name + " isn't made of water, " + name + " the shortsighted!");
                    }
                    else
                    {
                        // A successful save against magic leaves the elemental untouched; a failed
                        // one removes it through Vanquished, with no damage roll.
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Normal))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and is still intact.");
                        }
                        else
                        {
                            System.Console.WriteLine("You turn the " + monsterToAssignTo.FullName + " into a pile of dust!");
                            monsterToAssignTo.Vanquished();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prints text only and returns true.
        /// </summary>
        public bool Cast_TransportViaPlants(Spell spell)
        {
            System.Console.WriteLine("You can now walk into any plant and come out another of the same species.");
            System.Console.WriteLine("Pity there isn't any vegetation growing out of the dungeon floor.");
            System.Console.WriteLine("(And, no, shambling mounds and yellow mold don't count!)");
            return true;
        }

        /// <summary>
        /// The duration is four rounds per caster level, so a 9th-level caster gets 36 rounds.
        /// Recording the spell through PutInLastingSpellsOnce is the only state this method
        /// changes.
        /// </summary>
        public bool Cast_TurnWood(Spell spell)
        {
            int roundsRemaining = 4 * spell.CasterLevel;
            System.Console.WriteLine("You will now repel wood for the next " + roundsRemaining + " rounds.");
            PutInLastingSpellsOnce(spell, roundsRemaining, null, 0);
            return true;
        }

        /// <summary>
        /// The wall is announced first, then the hostile monsters get their dispel checks, and only
        /// if none succeeds do the monsters take damage.
        /// </summary>
        public bool Cast_WallOfThorns(Spell spell)
        {
            System.Console.WriteLine("You create a wall of nasty, sharp thorns between yourself and your attackers.");

            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // A successful dispel returns true before any damage is dealt, so the wall
                    // then has no effect on anyone.
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        System.Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
            }

            System.Console.WriteLine("They all take damage passing through it to get to you.");
            // Like the other area spells, this loop skips friendly monsters, so summoned
            // allies take no thorn damage.
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining > 0)
                {
                    continue;
                }
                // Damage depends only on the monster's AC, with no roll: AC 3 gives 11, AC -2
                // gives 6, and AC -8 or lower gives 0 or less, which the next test skips. Lower AC
                // therefore means less thorn damage.
                int damage = 8 + monster.AC;
                if (damage > 0)
                {
                    // A dice count of 1 is passed because the damage is a flat figure rather than
                    // a dice roll.
                    if (!monster.TakeDamage(damage, DamageType.Normal, 1, null, 10, spell, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prints text only and returns true; nothing is scheduled for the 40 rounds the message
        /// mentions.
        /// </summary>
        public bool Cast_WeatherSummoning(Spell spell)
        {
            System.Console.WriteLine("40 rounds from now, the weather will take a turn for the worst.");
            System.Console.WriteLine("Which won't have much of an effect underground.");
            return true;
        }

        /// <summary>
        /// Take-damage delegate installed on the changestaff treant. Damage of every type passes
        /// through unchanged except heat, which gains one extra point per damage die, so 12 heat
        /// damage from 4 dice becomes 16. It always returns true.
        /// </summary>
        private bool ChangestaffTreant_TakeDamageDelegate(
          Monster monster,
          int damage,	// Can modify this IN ADVANCE
          DamageType damageType,
          int damageDice,
          Weapon w,
          int toHitDieRoll,
          Spell spell,
          out int damageToContinueTaking,	// Can modify this AFTERWARD
          Monster attacker)
        {
            // The out parameter is set first so that every path leaves it assigned, and the heat
            // branch then adds to it.
            damageToContinueTaking = damage;
            if (damageType == DamageType.Heat)
            {
                damageToContinueTaking += damageDice;
            }
            return true;
        }

        /// <summary>
        /// Builds a single treant ally from literal stats rather than a catalog entry. It lasts ten
        /// rounds per caster level and is marked isJustASpell, with summoningSpell pointing back at
        /// this spell. Unlike the conjuring spells, no monster gets a dispel check first.
        /// </summary>
        public bool Cast_Changestaff(Spell spell)
        {
            System.Console.WriteLine("You turn your specially-prepared staff into a miniature treant!");
            // By position, as in the huge fire elemental call, 96 is the fixed max hit points, 0
            // the AC and 2 the attacks per round, each using d6x4 damage. The first three delegate
            // slots are null, and the last delegate slot takes
            // ChangestaffTreant_TakeDamageDelegate.
            Monster m = new Monster("changestaff treant",
                           HitDieType.d8x12,
                           96,
                           0,
                           2,
                           new DieType[] { DieType.d6x4, DieType.d6x4 },
                           DamageType.Normal,
                           Alignment.Neutral,
                           11,
                           MonsterSize.Large,
                           MonsterCategory.Plant,
                           MonsterInitiativeType.Normal,
                           UndeadTurningType.None,
                           0,
                           0,
                           null,
                           null,
                           null,
                           null,
                           ChangestaffTreant_TakeDamageDelegate,
                           false,
                           false,
                           0, 0,
                           TreasureType.Nothing);
            // A positive count makes the treant friendly, so this file's area spells and dispel
            // loops ignore it.
            m.playerCharacterFriendlyRoundsRemaining = 10 * spell.CasterLevel;
            m.isJustASpell = true;
            // summoningSpell links the monster to this spell; the chariot's pre-attack action
            // reads this same field to find its caster level.
            m.summoningSpell = spell;
            AddMonsterWhileInCombat(m);
            AssignNewAggroTarget(m);
            return true;
        }

        /// <summary>
        /// Pre-attack action shared by the fiery horses and the chariot. It sets continueAttacks to
        /// false, so none of the monster's normal attacks follow, and instead burns nearby
        /// monsters: every monster aimed at this one, plus, for a monster whose name ends in
        /// "horse", the monster the horse itself is targeting.
        /// </summary>
        private void ChariotOfSustarre_PreAttacksSpecialActionVsMonster(
          Monster monster,
          Monster target,
          out bool continueAttacks)
        {
            continueAttacks = false;

            // Both tests sit in one condition per iteration, so each monster is added at most once
            // even when it and the horse target each other.
            List<Monster> monstersBeingAttacked = new List<Monster>();
            foreach (Monster m in monsters)
            {
                if (m.aggroTarget == monster ||
                    (monster.Name.EndsWith("horse") && monster.aggroTarget == m))
                {
                    monstersBeingAttacked.Add(m);
                }
            }

            if (monstersBeingAttacked.Count > 0)
            {
                // The caster level comes from the linked spell; with no linked spell it defaults
                // to 12.
                int casterLevel = monster.summoningSpell == null ? 12 : monster.summoningSpell.CasterLevel;
                System.Console.WriteLine("Everything within 5 feet of " + MonsterFullNameWithOrdinal(monster, false) + " takes 4d4+" + casterLevel + " fire damage!");
                System.Console.WriteLine("(Except for undead, which take twice that much.)");

                foreach (Monster mbeing in monstersBeingAttacked)
                {
                    // Each victim gets its own 4d4 roll plus caster level. For example, a roll of
                    // 10 at level 14 gives 24 damage, and 48 for undead.
                    int fireDamage = DieRoll(DieType.d4x4) + casterLevel;
                    // Undead take DOUBLE damage!
                    if (mbeing.Category == MonsterCategory.Undead)
                    {
                        fireDamage *= 2;
                    }
                    // Note that player-cast spells are never resisted by fiery horses/chariots
                    mbeing.TakeDamage(fireDamage, DamageType.Heat, 4, null, 10, monster.summoningSpell, monster);
                }
            }
        }

        /// <summary>
        /// Take-damage delegate shared by the fiery horses and the chariot. Heat damage that
        /// arrives with no spell is reduced to 0, while heat carried by a spell and every other
        /// damage type pass through unchanged. For example, 20 heat with spell null becomes 0, and
        /// 20 heat from a spell stays 20. It always returns true.
        /// </summary>
        private bool ChariotOfSustarre_TakeDamageDelegate(
          Monster monster,
          int damage,	// Can modify this IN ADVANCE
          DamageType damageType,
          int damageDice,
          Weapon w,
          int toHitDieRoll,
          Spell spell,
          out int damageToContinueTaking,	// Can modify this AFTERWARD
          Monster attacker)
        {
            if (damageType == DamageType.Heat && spell == null)
            {
                damageToContinueTaking = 0;
            }
            else
            {
                damageToContinueTaking = damage;
            }
            return true;
        }

        /// <summary>
        /// Summons two fiery horses and the chariot as three separate allies that share both
        /// delegates. Because the chariot's name does not end in "horse", it burns only the
        /// monsters aimed at it, while each horse also burns its own target.
        /// </summary>
        public bool Cast_ChariotOfSustarre(Spell spell)
        {
            System.Console.WriteLine("With a clap of thunder and a cloud of smoke, a fiery chariot appears!");
            // A successful dispel by any hostile monster ends the spell with true before anything
            // is created.
            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        System.Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
            }
            System.Console.WriteLine("You order its horses to attack.  They can't physically strike anything, but");
            System.Console.WriteLine("they ARE on fire....");
            // Exactly two horses are created, each with identical stats and its own call to
            // AssignNewAggroTarget.
            for (int i = 0; i < 2; ++i)
            {
                // By position, each horse has 30 fixed hit points, AC 2, one attack with a
                // one-element damage array and a required weapon plus of 1. Both special-behaviour
                // delegates go in the vs-monster pre-attack slot and the take-damage slot.
                Monster m = new Monster("fiery horse",
                               HitDieType.d8x8,
                               30,
                               2,
                               1,
                               new DieType[1],
                               DamageType.Normal,
                               Alignment.Neutral,
                               1,
                               MonsterSize.Large,
                               MonsterCategory.Plant,
                               MonsterInitiativeType.Normal,
                               UndeadTurningType.None,
                               1,
                               0,
                               null,
                               null,
                               null,
                               ChariotOfSustarre_PreAttacksSpecialActionVsMonster,
                               ChariotOfSustarre_TakeDamageDelegate,
                               false,
                               false,
                               0, 0,
                               TreasureType.Nothing);
                // These summons last 60 rounds plus ten per caster level, so level 12 gives 180
                // rounds.
                m.playerCharacterFriendlyRoundsRemaining = 60 + 10 * spell.CasterLevel;
                m.isJustASpell = true;
                m.summoningSpell = spell;
                AddMonsterWhileInCombat(m);
                AssignNewAggroTarget(m);
            }
            // The chariot is built with the same positional stats as the horses; only its name
            // differs, and the name changes how the pre-attack action picks targets.
            Monster mc = new Monster("chariot of Sustarre",
                               HitDieType.d8x8,
                               30,
                               2,
                               1,
                               new DieType[1],
                               DamageType.Normal,
                               Alignment.Neutral,
                               1,
                               MonsterSize.Large,
                               MonsterCategory.Plant,
                               MonsterInitiativeType.Normal,
                               UndeadTurningType.None,
                               1,
                               0,
                               null,
                               null,
                               null,
                               ChariotOfSustarre_PreAttacksSpecialActionVsMonster,
                               ChariotOfSustarre_TakeDamageDelegate,
                               false,
                               false,
                               0, 0,
                               TreasureType.Nothing);
            mc.playerCharacterFriendlyRoundsRemaining = 60 + 10 * spell.CasterLevel;
            mc.isJustASpell = true;
            mc.summoningSpell = spell;
            AddMonsterWhileInCombat(mc);
            AssignNewAggroTarget(mc);
            return true;
        }

        /// <summary>
        /// Works like Cast_ConjureFireElemental, except that the normal form has no d100 table: it
        /// always summons one monster from the "16 HD earth elemental" catalog entry, lasting ten
        /// rounds per caster level.
        /// </summary>
        public bool Cast_ConjureEarthElemental(Spell spell)
        {
            if (spell.Reversed)
            {
                Monster monsterToAssignTo = ChooseTarget(false, null, false);
                // The EndsWith match means the elemental this spell summons can be banished by its
                // reverse.
                if (!monsterToAssignTo.Name.EndsWith("earth elemental"))
                {
                    System.Console.WriteLine("A " + monsterToAssignTo.Name + " isn't an earth elemental!  Duh!");
                }
                else
                {
                    System.Console.WriteLine("You send the " + monsterToAssignTo.FullName + " back to the elemental plane of earth!");
                    monsterToAssignTo.Vanquished();
                }
            }
            else
            {
                foreach (Monster monster in monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            System.Console.WriteLine("You try to summon an earth elemental, but " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                            return true;
                        }
                    }
                }
                System.Console.Write("You summon a 16 hit die earth elemental and order it to attack!");
                // The two-argument constructor builds the monster directly from the catalog entry,
                // as the single-creature branch of the fire elemental spell does.
                Monster m = new Monster(FindMonsterTypeByName("16 HD earth elemental"), true);
                m.playerCharacterFriendlyRoundsRemaining = 10 * spell.CasterLevel;
                AddMonsterWhileInCombat(m);
                AssignNewAggroTarget(m);
            }
            return true;
        }

        /// <summary>
        /// The d6_4 roll times 100 sets a pool of creatures that is spent one hit point at a time
        /// across the hostile monsters, in list order, until it runs out. The pool is printed
        /// before the dispel checks, so a dispelled casting still shows its size.
        /// </summary>
        public bool Cast_CreepingDoom(Spell spell)
        {
            int damageLevel = DieRoll(DieType.d6_4) * 100;
            System.Console.Write("You create a carpet of " + damageLevel + " extremely nasty creepy-crawlies!");

            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        System.Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
            }

            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    // Gray ooze, rakshasas and any monster that needs a magic weapon to hit are
                    // skipped with a message and use none of the pool.
                    if (monster.Name == "gray ooze")
                    {
                        System.Console.WriteLine("Unfortunately, spells do not harm gray ooze.  It laughs at your puny bugs.");
                    }
                    else if (monster.Name == "rakshasa")
                    {
                        System.Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.  Ha ha.");
                    }
                    else if (monster.WeaponPlusRequiredToHit > 0)
                    {
                        System.Console.WriteLine("Unfortunately, it only affects creatures subject to normal attacks, and");
                        System.Console.WriteLine(MonsterFullNameWithOrdinal(monster, false) + " requires a +" + monster.WeaponPlusRequiredToHit + " or better weapon to hit.");
                    }
                    else
                    {
                        // The pool is decremented before the comparison, and the HP test comes
                        // first and short-circuits. With 300 left and a 5 HP monster, five points
                        // land, HitPoints reaches 0, the loop stops without a further decrement,
                        // and 295 remain for the next monster.
                        while (monster.HitPoints > 0 && --damageLevel > 0)
                        {
                            if (!monster.TakeDamage(1, DamageType.Normal, 1, null, 10, spell, null))
                            {
                                return false;
                            }
                        }
                        // Once the pool reaches zero, the outer loop stops and later monsters in
                        // the list are untouched.
                        if (damageLevel <= 0)
                        {
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Single-target kill with no damage roll. Gray ooze and rakshasas are immune, and undead,
        /// demons and devils are unaffected. Any other target dies through Vanquished on a failed
        /// save against poison, not a save against magic, and survives with no effect on a success.
        /// </summary>
        public bool Cast_FingerOfDeath(Spell spell)
        {
            // The chosen target is used without a null check here, the same as in the other
            // single-target spells that pass false.
            Monster monsterToAssignTo = ChooseTarget(false, null, false);
            if (monsterToAssignTo.Name == "gray ooze")
            {
                System.Console.WriteLine("Spells do not harm gray ooze.");
                return true;
            }
            if (monsterToAssignTo.Name == "rakshasa")
            {
                System.Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                return true;
            }
            if (monsterToAssignTo.Category == MonsterCategory.Undead ||
                monsterToAssignTo.Category == MonsterCategory.Demon ||
                monsterToAssignTo.Category == MonsterCategory.Devil)
            {
                System.Console.WriteLine("Finger of Death stops its victim's heart.");
                System.Console.WriteLine("A " + monsterToAssignTo.Name + " doesn't actually HAVE a heart.");
            }
            else
            {
                if (monsterToAssignTo.SaveVsPoison(0))
                {
                    System.Console.WriteLine("The " + monsterToAssignTo.FullName + " makes its saving throw and dodges that bullet.");
                    System.Console.WriteLine("It promises to swear off high cholesterol foods in the future.");
                }
                else
                {
                    monsterToAssignTo.Vanquished();
                }
            }
            return true;
        }

        /// <summary>
        /// The reversed form is flavour text only. The normal form rolls d8x2 once, adds the caster
        /// level, and applies that total to every hostile monster, halving it by integer division
        /// on a save. For example, a roll of 9 at level 13 gives 22, and 11 for a monster that
        /// saves.
        /// </summary>
        public bool Cast_FireStorm(Spell spell)
        {
            if (spell.Reversed)
            {
                System.Console.WriteLine("You quench all the fires in the room.");
                System.Console.WriteLine("Which doesn't include fire elementals.  Too bad.");
                return true;
            }
            System.Console.WriteLine("Wasn't he on the SuperFriends?  Anyway,");
            System.Console.WriteLine("you summon sheets of roaring flame down upon your adversaries!");
            int damage = DieRoll(DieType.d8x2) + spell.CasterLevel;	// Will stay positive, no need to repeat calc

            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    int damageAfterSave = damage;
                    if (monster.SaveVsMagic(0, DamageType.Heat))
                    {
                        damageAfterSave /= 2;
                    }
                    // The caster level is passed as the dice count, so a take-damage delegate sees
                    // that number as damageDice.
                    if (!monster.TakeDamage(damageAfterSave, DamageType.Heat, spell.CasterLevel, null, 10, spell, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Picks a creature from a d100 table and only prints it; no monster or player state
        /// changes. Each bracket's width is its chance: 1–3 badger, 4–8 black bear, 45–58 human
        /// (the widest, at 14%), 81–85 wolverine. For example, a roll of 50 gives "human".
        /// </summary>
        public bool Cast_Reincarnate(Spell spell)
        {
            string newMonsterType;
            // The brackets are tested in ascending order, so each else-if only has to check the
            // upper bound.
            int Table5_Creature = rnd.Next(1, 101);
            // A roll above 85 takes the magic-user's table, ReincarnationNewSpecies.
            if (Table5_Creature <= 3)
            {
                newMonsterType = "badger";
            }
            else if (Table5_Creature <= 8)
            {
                newMonsterType = "black bear";
            }
            else if (Table5_Creature <= 12)
            {
                newMonsterType = "brown bear";
            }
            else if (Table5_Creature <= 16)
            {
                newMonsterType = "wild boar";
            }
            else if (Table5_Creature <= 19)
            {
                newMonsterType = "centaur";
            }
            else if (Table5_Creature <= 23)
            {
                newMonsterType = "dryad";
            }
            else if (Table5_Creature <= 28)
            {
                newMonsterType = "eagle";
            }
            else if (Table5_Creature <= 31)
            {
                newMonsterType = "elf";
            }
            else if (Table5_Creature <= 34)
            {
                newMonsterType = "faun";
            }
            else if (Table5_Creature <= 36)
            {
                newMonsterType = "fox";
            }
            else if (Table5_Creature <= 40)
            {
                newMonsterType = "gnome";
            }
            else if (Table5_Creature <= 44)
            {
                newMonsterType = "hawk";
            }
            else if (Table5_Creature <= 58)
            {
                newMonsterType = "human";
            }
            else if (Table5_Creature <= 61)
            {
                newMonsterType = "lynx";
            }
            else if (Table5_Creature <= 64)
            {
                newMonsterType = "owl";
            }
            else if (Table5_Creature <= 68)
            {
                newMonsterType = "pixie";
            }
            else if (Table5_Creature <= 70)
            {
                newMonsterType = "raccoon";
            }
            else if (Table5_Creature <= 75)
            {
                newMonsterType = "stag";
            }
            else if (Table5_Creature <= 80)
            {
                newMonsterType = "wolf";
            }
            else if (Table5_Creature <= 85)
            {
                newMonsterType = "wolverine";
            }
            else
            {
                newMonsterType = ReincarnationNewSpecies();
            }
            System.Console.WriteLine("You reincarnate one of the many corpses littering this room.");
            System.Console.WriteLine("It will come back to life as a " + newMonsterType + " in 10-60 rounds.");
            System.Console.WriteLine("You'll never see it, though.");
            return true;
        }

        /// <summary>
        /// Two independent effects for each hostile monster other than gray ooze and rakshasas. A
        /// failed save blinds it for a d3 number of rounds. Undead then take d6x8 damage, halved on
        /// a second, separate save, and violet fungi take d6x8 with no save.
        /// </summary>
        public bool Cast_Sunray(Spell spell)
        {
            System.Console.WriteLine("You shine a beam of sunlight in the monsters' eyes!");

            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.Name == "gray ooze")
                    {
                        System.Console.WriteLine("Spells do not harm gray ooze.");
                        continue;
                    }
                    if (monster.Name == "rakshasa")
                    {
                        System.Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                        continue;
                    }

                    bool blinded = false;
                    if (!monster.SaveVsMagic(0, DamageType.Normal))
                    {
                        int roundsBlinded = DieRoll(DieType.d3);
                        System.Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " is blinded for " + roundsBlinded + " rounds!");
                        // A monster that is already blind keeps the longer of its current and new
                        // durations. For example, 1 round left and a new roll of 3 gives 3, while
                        // 3 left and a new roll of 1 stays 3.
                        Monster.TemporaryAdjustment blindadj = monster.GetNamedAdjustment("blindness");
                        if (blindadj != null)
                        {
                            if (blindadj.roundsRemaining < roundsBlinded)
                            {
                                blindadj.roundsRemaining = roundsBlinded;
                            }
                        }
                        else
                        {
                            // Uses the same constructor arguments and "blindness" name as the
                            // blindness from Cast_ChromaticOrb, so GetNamedAdjustment finds either
                            // one.
                            monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, roundsBlinded, "blindness"));
                        }
                        blinded = true;
                    }

                    if (monster.Category == MonsterCategory.Undead)
                    {
                        int sunDamage = DieRoll(DieType.d6x8);
                        if (monster.SaveVsMagic(0, DamageType.Normal))
                        {
                            sunDamage /= 2;
                        }
                        if (blinded)
                        {
                            // When the monster was just blinded, the damage line starts with "and"
                            // to continue the report about that monster; otherwise it starts with
                            // the monster's name.
                            System.Console.Write("and");
                        }
                        else
                        {
                            System.Console.Write(MonsterFullNameWithOrdinal(monster, true));
                        }
                        System.Console.WriteLine(" takes " + sunDamage + " damage, what with being undead.");
                        if (!monster.TakeDamage(sunDamage, DamageType.Normal, 8, null, 10, spell, null))
                        {
                            return false;
                        }
                    }
                    else if (monster.Name == "violet fungi")
                    {
                        int sunDamage = DieRoll(DieType.d6x8);
                        if (blinded)
                        {
                            System.Console.Write("and");
                        }
                        else
                        {
                            System.Console.Write(MonsterFullNameWithOrdinal(monster, true));
                        }
                        System.Console.WriteLine(" takes " + sunDamage + " damage, what with being a fungus.");
                        if (!monster.TakeDamage(sunDamage, DamageType.Normal, 8, null, 10, spell, null))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only a monster named exactly "iron golem" gets the golem message. No target is changed
        /// either way, so the spell has no game effect.
        /// </summary>
        public bool Cast_TransmuteMetalToWood(Spell spell)
        {
            // *Facepalm*
            Monster monsterToAssignTo = ChooseTarget(false, null, false);
            if (monsterToAssignTo.Name == "iron golem")
            {
                System.Console.WriteLine("It is now a wood golem.  Specifically, an ironwood golem.");
                System.Console.WriteLine("Which is just as tough as an iron golem.");
            }
            else
            {
                System.Console.WriteLine("A " + monsterToAssignTo.Name + " isn't made of metal, dummy.");
            }
            return true;
        }

        /// <summary>
        /// Prints text only and returns true.
        /// </summary>
        public bool Cast_AudibleGlamer(Spell spell)
        {
            System.Console.WriteLine("Simply audibly glamorous, dahling.");
            return true;
        }

        /// <summary>
        /// Reads monsters[0] for both names, so at least one monster must be present when this is
        /// cast. Nothing else changes.
        /// </summary>
        public bool Cast_ChangeSelf(Spell spell)
        {
            System.Console.WriteLine("Okay, to fool all the " + Plural(monsters[0].FullName) + " present, you cleverly decide to");
            System.Console.WriteLine("disguise yourself as another " + monsters[0].FullName + ".  The others look over at");
            System.Console.WriteLine("you, sneer, and decide to kill you anyway.");
            return true;
        }

        /// <summary>
        /// Gray ooze and rakshasas are rejected before the menu, so the player is never asked to
        /// choose for them. Caster level sets how many colours are offered: below 8 it equals the
        /// level (5 at level 5), 8–9 gives 7, 10–11 gives 8, and 12 or more gives all 9.
        /// </summary>
        public bool Cast_ChromaticOrb(Spell spell)
        {
            Monster monsterToAssignTo = ChooseTarget(false, null, false);
            if (monsterToAssignTo.Name == "gray ooze")
            {
                System.Console.WriteLine("Spells do not harm gray ooze.");
                return true;
            }
            if (monsterToAssignTo.Name == "rakshasa")
            {
                System.Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                return true;
            }

            System.Console.WriteLine("Which kind of orb do you want to throw?");
            int numColors;
            if (spell.CasterLevel < 8)
            {
                numColors = spell.CasterLevel;
            }
            else if (spell.CasterLevel < 10)
            {
                numColors = 7;
            }
            else if (spell.CasterLevel < 12)
            {
                numColors = 8;
            }
            else
            {
                numColors = 9;
            }
            // The pearly line is printed unconditionally, and each later colour appears only when
            // numColors reaches its number, so menu numbers always match the case labels below.
            System.Console.WriteLine("[1] pearly - 1-4 damage, light blinds for " + spell.CasterLevel + " rounds");
            if (numColors >= 2)
            {
                System.Console.WriteLine("[2] ruby - 1-6 damage, -1 to hit and AC for 1 round");
            }
            if (numColors >= 3)
            {
                System.Console.WriteLine("[3] flame - 1-8 damage, +2 fire damage");
            }
            if (numColors >= 4)
            {
                System.Console.WriteLine("[4] amber - 1-10 damage, blindness for 5-8 rounds");
            }
            if (numColors >= 5)
            {
                System.Console.WriteLine("[5] emerald - 1-12 damage, stinking cloud");
            }
            if (numColors >= 6)
            {
                System.Console.WriteLine("[6] turquoise - 2-16 electrical damage, magnetism");
            }
            if (numColors >= 7)
            {
                System.Console.WriteLine("[7] sapphire - 2-8 damage, paralysis for 5-20 rounds");
            }
            if (numColors >= 8)
            {
                System.Console.WriteLine("[8] amethyst - slow for 2-8 rounds, petrification");
            }
            if (numColors >= 9)
            {
                System.Console.WriteLine("[9] ashen - paralysis for 2-5 rounds, death");
            }
            int chosenColor = 0;
            // A failed parse leaves chosenColor at 0, which is out of range, so both bad text and
            // out-of-range numbers repeat the prompt until a listed colour is entered.
            do
            {
                System.Console.Write("Your choice? ");
                if (!int.TryParse(System.Console.ReadLine(), out chosenColor))
                {
                    System.Console.WriteLine("That's not right!  That's not even wrong!");
                }
                else if (chosenColor < 1 || chosenColor > numColors)
                {
                    System.Console.WriteLine("Does that look like one of the choices, " + name + " the fezbrain?");
                }
            } while (chosenColor < 1 || chosenColor > numColors);

            System.Console.WriteLine("You create a ball of magic light-energy in your hand and hurl it at");
            System.Console.WriteLine(MonsterFullNameWithOrdinal(monsterToAssignTo, false) + " with a +3 to hit!");

            int toHitDieRoll = rnd.Next(1, 21);
            // The roll reported through the out parameter is the to-hit roll passed to every
            // TakeDamage call in this method, both the flame bonus and the base damage.
            if (!monsterToAssignTo.HitWhenPlayerCharacterAttacksWithMissileWeapon(3, out toHitDieRoll, CharClass.None, 0))
            {
                System.Console.WriteLine("Aw shucks, you missed.");
            }
            else
            {
                System.Console.WriteLine("* Smack! *");
                DieType damageDice;
                DamageType damageType = DamageType.Normal;
                // Each case applies its side effect first and then sets damageDice. damageType
                // stays Normal except for turquoise, which uses Electricity; amethyst and ashen
                // set DieType.None and deal no base damage.
                switch (chosenColor)
                {
                    case 1:	// pearly
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Normal))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't blinded.");
                        }
                        else
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " is blinded for " + spell.CasterLevel + " rounds!");
                            // Unlike Sunray, an existing blindness is left as it is here, whatever
                            // its remaining rounds.
                            if (monsterToAssignTo.GetNamedAdjustment("blindness") == null)
                            {
                                monsterToAssignTo.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, spell.CasterLevel, "blindness"));
                            }
                        }
                        damageDice = DieType.d4;
                        break;
                    case 2:	// ruby
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Normal))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't hindered.");
                        }
                        else
                        {
                            System.Console.WriteLine("The heat reduces " + monsterToAssignTo.FullName + "'s hit chance and AC by 1 for 1 rounds.");
                            // A one-round adjustment named "ruby orb", separate from the
                            // "blindness" adjustments.
                            monsterToAssignTo.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-1, 0, 1, 1, 1, "ruby orb"));
                        }
                        damageDice = DieType.d6;
                        break;
                    case 3:	// flame
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Heat))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't broiled.");
                        }
                        else
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " takes 2 extra fire damage.");
                            // The extra 2 heat damage lands before the base d8 roll, and if
                            // TakeDamage returns false the method returns at once without rolling
                            // base damage.
                            if (!monsterToAssignTo.TakeDamage(2, DamageType.Heat, 1, null, toHitDieRoll, spell, null))
                            {
                                return false;
                            }
                        }
                        damageDice = DieType.d8;
                        break;
                    case 4:	// amber
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Normal))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't blinded.");
                        }
                        else
                        {
                            int blindness = DieRoll(DieType.d4_4);
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " is blinded for " + blindness + " rounds!");
                            if (monsterToAssignTo.GetNamedAdjustment("blindness") == null)
                            {
                                monsterToAssignTo.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1, blindness, "blindness"));
                            }
                        }
                        damageDice = DieType.d10;
                        break;
                    case 5:	// emerald
                        // Emerald uses a save against poison rather than against magic.
                        if (monsterToAssignTo.SaveVsPoison(0))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and ignores your stink.");
                        }
                        else
                        {
                            int roundsUnableToAttack = DieRoll(DieType.d4_1);
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " doubles over with nausea, unable to attack for " + roundsUnableToAttack + " rounds!");
                            // roundsUnableToAct is only raised, never shortened: with 3 rounds
                            // already pending and a new roll of 2 it stays at 3.
                            if (monsterToAssignTo.roundsUnableToAct < roundsUnableToAttack)
                            {
                                monsterToAssignTo.roundsUnableToAct = roundsUnableToAttack;
                            }
                        }
                        damageDice = DieType.d12;
                        break;
                    case 6:	// turquoise
                        if (monsterToAssignTo.SaveVsMagic(0, DamageType.Normal))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't magnetized.");
                        }
                        else
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " is magnetized!  Whatever that does.");
                        }
                        damageDice = DieType.d8x2;
                        damageType = DamageType.Electricity;
                        break;
                    case 7:	// sapphire
                        // Undead are exempt without a save; other targets save against poison, and
                        // a failure raises both roundsUnableToAct and roundsHelpless to the
                        // paralysis roll if they are lower.
                        if (monsterToAssignTo.Category == MonsterCategory.Undead)
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " isn't paralyzed, because undead can't be paralyzed.");
                        }
                        else if (monsterToAssignTo.SaveVsPoison(0))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't paralyzed.");
                        }
                        else
                        {
                            int paralysis = DieRoll(DieType.d4x5);
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " is paralyzed for " + paralysis + " rounds!");
                            if (monsterToAssignTo.roundsUnableToAct < paralysis)
                            {
                                monsterToAssignTo.roundsUnableToAct = paralysis;
                            }
                            if (monsterToAssignTo.roundsHelpless < paralysis)
                            {
                                monsterToAssignTo.roundsHelpless = paralysis;
                            }
                        }
                        damageDice = DieType.d4x2;
                        break;
                    case 8:	// amethyst
                        // Stone golems and xorn are exempt without a save. A successful
                        // petrification save still slows the target, but a hasted target only
                        // loses its haste, and roundsSlowed is not changed.
                        if (monsterToAssignTo.Name == "stone golem" || monsterToAssignTo.Name == "xorn")
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.Name + " isn't turned to stone, because it's already stone.");
                        }
                        else if (monsterToAssignTo.SaveVsPetrification())
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and isn't stoned.");
                            int roundsSlowed = DieRoll(DieType.d4x2);
                            System.Console.WriteLine("It is, however, slowed for " + roundsSlowed + " rounds.");
                            // Uslowed first!  Otherwise, the Slow will have no effect along with the Haste.
                            if (monsterToAssignTo.roundsHasted > 0)
                            {
                                monsterToAssignTo.roundsHasted = 0;
                            }
                            else if (monsterToAssignTo.roundsSlowed < roundsSlowed)
                            {
                                monsterToAssignTo.roundsSlowed = roundsSlowed;
                            }
                        }
                        else
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " turns to stone!");
                            System.Console.WriteLine("(Unfortunately, so do its posessions, so you can't pick its pockets.");
                            // Petrification removes the target through Disappear rather than
                            // Vanquished, and the experience for it is awarded explicitly on the
                            // next line.
                            monsterToAssignTo.Disappear();
                            EarnXP(monsterToAssignTo.TotalXPValue);
                        }
                        damageDice = DieType.None;
                        break;
                    case 9:	// ashen
                    // default shares the ashen branch. The input loop already limits chosenColor
                    // to 1 through numColors, which is never above 9.
                    default:
                        if (monsterToAssignTo.Category == MonsterCategory.Undead)
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " doesn't die, because it's already dead.");
                        }
                        else if (monsterToAssignTo.SaveVsPoison(0))
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " made its saving throw and is still alive.");
                            // A target that saves against ashen is still paralyzed; the d4_1 roll
                            // raises roundsUnableToAct and roundsHelpless only where they are
                            // lower.
                            int paralysis = DieRoll(DieType.d4_1);
                            System.Console.WriteLine("It is, however, paralyzed for " + paralysis + " rounds.");
                            if (monsterToAssignTo.roundsUnableToAct < paralysis)
                            {
                                monsterToAssignTo.roundsUnableToAct = paralysis;
                            }
                            if (monsterToAssignTo.roundsHelpless < paralysis)
                            {
                                monsterToAssignTo.roundsHelpless = paralysis;
                            }
                        }
                        else
                        {
                            System.Console.WriteLine("The " + monsterToAssignTo.FullName + " is struck dead!");
                            monsterToAssignTo.Vanquished();
                        }
                        damageDice = DieType.None;
                        break;
                }
                // Base damage is rolled only if the target is still in monsters, so a target
                // killed, vanquished or turned to stone by its colour's effect takes none.
                if (monsters.Contains(monsterToAssignTo))
                {
                    if (damageDice != DieType.None)
                    {
                        int damage = DieRoll(damageDice);
                        System.Console.WriteLine("And it takes " + damage + " points worth of damage.");
                        // DieRollNumberOfDice supplies the dice count for the chosen die type,
                        // which a take-damage delegate receives as damageDice.
                        if (!monsterToAssignTo.TakeDamage(damage, damageType, DieRollNumberOfDice(damageDice), null, toHitDieRoll, spell, null))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
