/*
 * Implements the cleric spell handlers of MasterGame. Each Cast_ method takes a Spell, prints
 * narration, and then does one of four things: nothing mechanical, summoning allied monsters,
 * adding a lasting effect, or damaging or removing monsters. Summons set
 * playerCharacterFriendlyRoundsRemaining, then call AddMonsterWhileInCombat and then
 * AssignNewAggroTarget. Many spells first give each monster with no friendly rounds left one
 * DispelMagic check at the caster's level, and the first success ends the spell. A handler returns
 * true to go on, or passes back a false from TakeDamage, GetAttackedWithWeapon or
 * PlayerTakeDamage. The golem delegates are wired into MonsterCatalogEntry objects to change how
 * those golems take damage and attack.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Reversed, it turns one chosen giant insect back to normal size and vanquishes it.
        /// Otherwise it summons 1 to 3 giant ants that fight for the player.
        /// </summary>
        public bool Cast_GiantInsect(Spell spell)
        {
            if (spell.Reversed)
            {
                Monster target = ChooseTarget(false, null, false);
                // A target qualifies only when it is a NonMammalAnimal and its name ends in "
                // beetle" or " ant", so a "giant ant" qualifies and a "giant spider" does not. A
                // target that fails still uses up the cast, since the method returns true.
                if (target.Category != MonsterCategory.NonMammalAnimal || !(target.Name.EndsWith(" beetle") || target.Name.EndsWith(" ant")))
                {
                    Console.WriteLine("A " + target.FullName + " isn't an insect, " + name + " the non-entomologist!");
                    return true;
                }
                Console.WriteLine("You turn the " + target.FullName + " into a normal-sized, non-giant");
                Console.WriteLine(target.FullName + ".  Which you then step on and squish.");
                target.Vanquished();
            }
            else
            {
                // The ant count steps up at caster levels 10 and 14. Level 9 gives 1, level 12
                // gives 2 and level 14 or higher gives 3.
                int number = 1;
                if (spell.CasterLevel >= 10) number++;
                if (spell.CasterLevel >= 14) number++;
                if (number == 1) Console.WriteLine("You turn a normal ant crawling around on the floor into a giant ant.");
                else Console.WriteLine("You turn " + number + " normal ants crawling around on the floor into giant ants.");
                // The catalog entry is looked up once and shared by every ant built in the loop.
                MonsterCatalogEntry giantAntType = FindMonsterTypeByName("giant ant");
                for (int n = 0; n < number; n++)
                {
                    Monster monster = new Monster(giantAntType, false);
                    // int.MaxValue friendly rounds keeps the ant on the player's side for the rest
                    // of the fight.
                    monster.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
                    AddMonsterWhileInCombat(monster);
                    AssignNewAggroTarget(monster);
                }
            }

            return true;
        }

        /// <summary>
        /// Only prints a message; no spell lists or stats are changed in either branch.
        /// </summary>
        public bool Cast_ImbueWithSpellAbility(Spell spell)
        {
            // A ranger qualifies only below 8th level and a paladin only below 9th. Each is judged
            // by GetHighestActiveLevelAs for that class, so a 9th-level paladin falls through to
            // the refusal message.
            if (ActiveClassesInclude(CharClass.Thief) || ActiveClassesInclude(CharClass.ThiefAcrobat) || ActiveClassesInclude(CharClass.Fighter) || ActiveClassesInclude(CharClass.ExRanger) || ActiveClassesInclude(CharClass.Cavalier) || ActiveClassesInclude(CharClass.Assassin) || ActiveClassesInclude(CharClass.Monk) || (ActiveClassesInclude(CharClass.Ranger) && GetHighestActiveLevelAs(CharClass.Ranger) < 8) || (ActiveClassesInclude(CharClass.Paladin) && GetHighestActiveLevelAs(CharClass.Paladin) < 9))
            {
                Console.WriteLine("You remove two 1st-level clerical spells and one 2nd-level clerical spell from");
                Console.WriteLine("your list of memorized spells, and transfer them to yourself.  Now you can cast");
                Console.WriteLine("the same spells you could already cast before!");
            }
            else
            {
                Console.WriteLine("Imbue with spell ability only works on thieves, fighters, cavaliers, assassins,");
                Console.WriteLine("monks, rangers (of under 8th level), and paladins (of under 9th level).");
            }
            return true;
        }

        /// <summary>
        /// Flavour only. Caster level shows up as feet when reversed and as percent when not, so
        /// level 10 prints 10 feet or 50%.
        /// </summary>
        public bool Cast_LowerWater(Spell spell)
        {
            if (spell.Reversed)
            {
                Console.WriteLine("You raise the water level in this area by " + spell.CasterLevel + " feet.");
                Console.WriteLine("Since the water table is much, much deeper than this under ground,");
                Console.WriteLine("it reaches nowhere near the floor.");
            }
            else
            {
                Console.WriteLine("You reduce the water level in this room by " + (spell.CasterLevel * 5) + "%.");
                Console.WriteLine("Since there wasn't any water here to begin with, that means you've lowered the");
                Console.WriteLine("water level from 0 feet to 0 feet.");
            }
            return true;
        }

        /// <summary>
        /// Any entry in lastingEffects triggers the refusal. Neither branch changes state, so the
        /// spell always does nothing.
        /// </summary>
        public bool Cast_SpellImmunity(Spell spell)
        {
            if (this.lastingEffects.Count > 0)
            {
                Console.WriteLine("Spell immunity doesn't work if you're already magically protected by a spell or");
                Console.WriteLine("other magical effect.");
            }
            else
            {
                Console.WriteLine("Since true monster spells haven't been implemented in HUtMSiTaPOttNR yet, this");
                Console.WriteLine("spell has no effect.");
            }
            return true;
        }

        /// <summary>
        /// Reversed, it turns hostile snakes into sticks, up to one per caster level. Otherwise it
        /// summons caster-level snakes after a dispel check.
        /// </summary>
        public bool Cast_SticksToSnakes(Spell spell)
        {
            if (spell.Reversed)
            {
                int count = 0;
                // The loop walks a copy of monsters, so it is not disturbed if Disappear alters
                // this.monsters.
                foreach (Monster monster in new List<Monster>(this.monsters))
                {
                    // Only monsters with no friendly rounds left are affected, so snakes the
                    // player summoned are skipped.
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.Category == MonsterCategory.NonMammalAnimal && monster.Name.Contains("snake"))
                        {
                            Console.WriteLine(this.MonsterFullNameWithOrdinal(monster, true) + " is now a harmless stick.");
                            monster.Disappear();
                            count++;
                            // This caps the number of snakes removed at the caster level: a level
                            // 7 caster facing 9 snakes turns only the first 7 into sticks.
                            if (count >= spell.CasterLevel) break;
                        }
                    }
                }
                // A zero count after the loop means no hostile snake matched, whether or not the
                // room had monsters.
                if (count == 0) Console.WriteLine("There aren't any snakes here, " + this.name + "!  Some herpetologist YOU are!");
            }
            else
            {
                Console.WriteLine("You turn " + spell.CasterLevel + " sticks lying on the ground into snakes!");
                // The first hostile monster that passes DispelMagic cancels the whole summon,
                // before any snake is created.
                foreach (Monster monster in this.monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels them!");
                            return true;
                        }
                    }
                }
                MonsterCatalogEntry snakeType = this.FindMonsterTypeByName("snake");
                MonsterCatalogEntry poisonousSnakeType = this.FindMonsterTypeByName("poisonous snake");
                for (int n = 0; n < spell.CasterLevel; n++)
                {
                    Monster m;
                    // rnd.Next(1, 21) yields 1 to 20, so a snake is poisonous when the roll is
                    // below the caster level. Level 8 gives 7 chances in 20, and level 21 or
                    // higher always gives poisonous snakes.
                    if (rnd.Next(1, 21) < spell.CasterLevel)
                        m = new Monster(poisonousSnakeType, false);
                    else
                        m = new Monster(snakeType, false);
                    // These snakes are flagged as spell creations and linked to the spell that
                    // made them, unlike the ants and golems in this file.
                    m.isJustASpell = true;
                    m.summoningSpell = spell;
                    m.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
                    this.AddMonsterWhileInCombat(m);
                    this.AssignNewAggroTarget(m);
                }
            }
            return true;
        }
        /// <summary>
        /// Gives the caster a lasting air walk effect unless a hostile monster dispels it first.
        /// </summary>
        public bool Cast_AirWalk(Spell spell)
        {
            Console.WriteLine("Wheeeeee!");
            foreach (Monster monster in this.monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("Sadly, " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels your fun.");
                        return true;
                    }
                }
            }
            // Duration is 60 plus 10 per caster level, so level 10 gives 160.
            this.PutInLastingSpellsOnce(spell, (60 + (spell.CasterLevel * 10)), null, 0);
            return true;
        }

        /// <summary>
        /// Summons caster-level-halved zombie ogres that fight for the player, unless a hostile
        /// monster dispels them.
        /// </summary>
        public bool Cast_AnimateDeadMonsters(Spell spell)
        {
            // Integer division rounds down: level 11 gives 5 ogres, and level 1 gives 0, with the
            // message still printed.
            int number = (int)(spell.CasterLevel / 2);
            // The count is announced before the dispel check, so it still prints when the spell is
            // then dispelled.
            Console.WriteLine(number + " zombie ogres come to life!");

            foreach (Monster monster in monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic((int)spell.CasterLevel))
                    {
                        Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels them!");
                        return true;
                    }
                }
            }

            for (int i = 0; i < number; i++)
            {
                // The ogre is built straight from constructor arguments rather than a catalog
                // lookup, so each cast makes fresh stats.
                Monster zombieOgre = new Monster("zombie ogre", HitDieType.d8x5, 0, 5, 1, new DieType[] { DieType.d10 }, DamageType.Normal, Alignment.ChaoticEvil, 6,
                    MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.Zombie, 0, 0, null, null, null, null, null, false, false, 0, 0, TreasureType.Nothing);
                // summoned is set here, while the snake and table summons use isJustASpell
                // instead.
                zombieOgre.summoned = true;
                zombieOgre.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
                this.AddMonsterWhileInCombat(zombieOgre);
                this.AssignNewAggroTarget(zombieOgre);
            }
            return true;
        }

        /// <summary>
        /// Flavour only; no state changes.
        /// </summary>
        public bool Cast_Atonement(Spell spell)
        {
            Console.WriteLine("You are really, really sorry you stole that cookie when you were 5.");
            return true;
        }

        /// <summary>
        /// Flavour only; the caster level is printed as the number of questions.
        /// </summary>
        public bool Cast_Commune(Spell spell)
        {
            Console.WriteLine("You call up your deity and play a game of " + spell.CasterLevel + " questions.");
            Console.WriteLine("(S)he is stumped, however, when you ask \"Is it bigger than a bread box?\",");
            Console.WriteLine("because bread boxes won't be invented until the Renaissance.");
            return true;
        }

        /// <summary>
        /// Reversed, it arms a touch attack carrying cause critical wounds. Otherwise it heals the
        /// caster unless mummy rot blocks it.
        /// </summary>
        public bool Cast_CureCriticalWounds(Spell spell)
        {
            if (spell.Reversed)
            {
                // With no monsters present the reversed spell stops before any effect is added or
                // any target is chosen.
                if (this.monsters.Count <= 0)
                {
                    Console.WriteLine("Pity there are no monsters around to cause critical wounds on.");
                    return true;
                }
                // An effect already named after this spell blocks a second one, so only one charge
                // is pending at a time.
                foreach (LastingEffect effect in this.lastingEffects)
                {
                    if (effect.name == spell.Name)
                    {
                        Console.WriteLine("You dunderhead, you've already GOT a " + spell.Name + " in effect!");
                        return true;
                    }
                }
                Console.WriteLine("Cause critical wounds requires you to touch the target.");
                // The dispel check comes after the duplicate check, so a dispel leaves
                // lastingEffects unchanged.
                foreach (Monster monster in this.monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                            return true;
                        }
                    }
                }
                // The effect is added before the touch attack, so it is already in lastingEffects
                // while GetAttackedWithWeapon runs. int.MaxValue gives it no practical expiry from
                // its duration.
                LastingEffect effect2 = new LastingEffect(spell.Name, spell, int.MaxValue);
                this.lastingEffects.Add(effect2);
                if (this.wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + this.wielded.FullName);
                    Console.WriteLine("as hard as you can.");
                }
                // A false from the attack is passed back to the caller; a true falls through to
                // the final return true.
                if (!this.ChooseTarget(false, null, false).GetAttackedWithWeapon(this.wielded)) return false;
            }
            else
            {
                // When monsters are present, only the first one in the list is named in this
                // message.
                if (this.monsters.Count > 0) Console.WriteLine("(I'm assuming you're healing YOURSELF and not the " + this.monsters[0].FullName + ".)");
                if (this.mummyRottingDisease)
                {
                    Console.WriteLine("Unfortunately, the rotting disease that mummy gave you prevents any");
                    Console.WriteLine("cure wounds spells from working.");
                }
                else
                {
                    Console.WriteLine("Ahhhhhhhhh.");
                    // Heals a DieType.d8x3 roll plus 3.
                    this.HealDamage(DieRoll(DieType.d8x3) + 3);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a dispel evil effect lasting caster-level rounds, then makes a touch attack on a
        /// chosen target, unless a hostile monster dispels it first.
        /// </summary>
        public bool Cast_DispelEvil(Spell spell)
        {
            Console.WriteLine(spell.Name + " requires you to touch the target.");
            foreach (Monster monster in this.monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                        return true;
                    }
                }
            }
            // The effect goes in before the attack, so it is present while the attack resolves,
            // and the duration equals the caster level.
            this.PutInLastingSpellsOnce(spell, spell.CasterLevel, null, 0);
            if (this.wielded != null)
            {
                Console.WriteLine("So, you attempt to touch it with your " + this.wielded.FullName);
                Console.WriteLine("as hard as you can.");
            }
            if (!this.ChooseTarget(false, null, false).GetAttackedWithWeapon(this.wielded))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deals one heat damage roll to every hostile monster, halved for each one that makes its
        /// save.
        /// </summary>
        public bool Cast_FlameStrike(Spell spell)
        {
            Console.WriteLine(">>>>Ka-FWOOM!<<<<");
            // The damage is rolled once and shared, so every target faces the same base number.
            int dam = DieRoll(DieType.d8x6);
            // The loop walks a copy of monsters, so it is not disturbed if TakeDamage alters the
            // list.
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    int damThisMonster = dam;
                    // Integer division rounds a save down: 25 becomes 12.
                    if (monster.SaveVsMagic(0, DamageType.Heat)) damThisMonster /= 2;
                    // A false from TakeDamage stops the loop at once, so later monsters take no
                    // damage, and false is returned.
                    if (!monster.TakeDamage(damThisMonster, DamageType.Heat, 6, null, 10, spell, null)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Damage filter for straw golems; it reports how much of the incoming damage still applies
        /// through damageToContinueTaking.
        /// </summary>
        private bool StrawGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
        {
            if (w != null)
            {
                // A blunt weapon does half and any other weapon does nothing. Damage with no
                // weapon, such as from a spell, passes in full.
                if (w.Blunt) damageToContinueTaking = damage / 2;
                else damageToContinueTaking = 0;
            }
            else damageToContinueTaking = damage;
            // Heat doubles whatever is left after the weapon rule. With no weapon, 9 heat damage
            // becomes 18; a blunt weapon turns 9 heat into 4, then 8.
            if (damageType == DamageType.Heat) damageToContinueTaking *= 2;
            return true;
        }

        /// <summary>
        /// Runs on a rope golem's special attack against the player and sets latchedOntoTarget.
        /// While that flag is set, RopeGolem_PreAttacksSpecialAction replaces normal attacks.
        /// </summary>
        private bool RopeGolem_SpecialAttack(Monster monster, int attackOrdinal, int toHitDieRoll)
        {
            Console.WriteLine("The rope golem coils around your neck!  It's strangulating you!");
            monster.latchedOntoTarget = true;
            return true;
        }

        /// <summary>
        /// Sets the same latch as RopeGolem_SpecialAttack when the target is another monster.
        /// </summary>
        private void RopeGolem_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
        {
            Console.WriteLine("The pair of pants coils around " + MonsterFullNameWithOrdinal(target, false) + "'s neck!");
            monster.latchedOntoTarget = true;
        }

        /// <summary>
        /// While latched, it skips the golem's normal attacks and deals 6 normal damage to the
        /// player instead. The result of PlayerTakeDamage becomes the return value.
        /// </summary>
        private bool RopeGolem_PreAttacksSpecialAction(Monster monster, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                Console.WriteLine("The rope golem squeezes harder...");
                return PlayerTakeDamage(6, 1, DamageType.Normal, false);
            }
            // Not latched: normal attacks go ahead and nothing else happens.
            continueAttacks = true;
            return true;
        }

        /// <summary>
        /// Monster-target form of RopeGolem_PreAttacksSpecialAction. While latched, it deals 6
        /// normal damage to the target with this golem as attacker and cancels its other attacks.
        /// </summary>
        private void RopeGolem_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
        {
            if (monster.latchedOntoTarget)
            {
                continueAttacks = false;
                Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " squeezes " + MonsterFullNameWithOrdinal(target, false) + " harder...");
                target.TakeDamage(6, DamageType.Normal, 1, null, 10, null, monster);
                return;
            }
            continueAttacks = true;
        }

        /// <summary>
        /// Damage filter for rope golems, the reverse of the straw golem's weapon rule: blunt
        /// weapons do nothing and other weapons do half. Damage with no weapon passes in full, and
        /// heat gets no special treatment.
        /// </summary>
        private bool RopeGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
        {
            if (w != null)
            {
                if (w.Blunt) damageToContinueTaking = 0;
                else damageToContinueTaking = damage / 2;
            }
            else damageToContinueTaking = damage;
            return true;
        }

        /// <summary>
        /// Damage filter for leather golems: only blunt weapons are halved, and every other source
        /// passes in full. With integer division, 7 blunt damage becomes 3.
        /// </summary>
        private bool LeatherGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
        {
            if (w != null && w.Blunt) damageToContinueTaking = damage / 2;
            else damageToContinueTaking = damage;
            return true;
        }

        /// <summary>
        /// Damage filter for wood golems: any weapon hit is ignored, and only damage with no
        /// weapon, such as spells, gets through.
        /// </summary>
        private bool WoodGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice, Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
        {
            if (w != null) damageToContinueTaking = 0;
            else damageToContinueTaking = damage;
            return true;
        }

        /// <summary>
        /// Builds the list of golems the caster level allows, lets the player pick one, and summons
        /// it as a permanent ally.
        /// </summary>
        public bool Cast_Golem(Spell spell)
        {
            // The entries are built fresh on each cast, and their delegates bind to this
            // MasterGame instance's private golem methods.
            List<MonsterCatalogEntry> options = new List<MonsterCatalogEntry>();
            // Thresholds add golems cumulatively: level 9 gives straw; 11 adds rope; 13 adds
            // leather; 15 adds wood. A level 12 caster therefore chooses between straw and rope.
            if (spell.CasterLevel >= 9) options.Add(new MonsterCatalogEntry("straw golem", HitDieType.d8x2_4, 20, 10, 2, new DieType[] { DieType.d2, DieType.d2 }, DamageType.Normal, Alignment.Neutral, 0,
                MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, null, null, null, StrawGolem_TakeDamageDelegate, false, false, 0, 0, TreasureType.Nothing));
            if (spell.CasterLevel >= 11) options.Add(new MonsterCatalogEntry("rope golem", HitDieType.d8x3_6, 30, 8, 1, new DieType[] { DieType.d6 }, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None,
                MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, RopeGolem_SpecialAttack, RopeGolem_SpecialAttackVsMonster, RopeGolem_PreAttacksSpecialAction, RopeGolem_PreAttacksSpecialActionVsMonster,
                RopeGolem_TakeDamageDelegate, false, false, 0, 0, TreasureType.Nothing));
            if (spell.CasterLevel >= 13) options.Add(new MonsterCatalogEntry("leather golem", HitDieType.d8x4_8, 20, 6, 2, new DieType[] { DieType.d6, DieType.d6 }, DamageType.Normal, Alignment.Neutral, 0,
                MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, LeatherGolem_TakeDamageDelegate, false, false, 0, 0, TreasureType.Nothing));
            if (spell.CasterLevel >= 15) options.Add(new MonsterCatalogEntry("wood golem", HitDieType.d8x4_8, 20, 4, 1, new DieType[] { DieType.d4x3 }, DamageType.Normal, Alignment.Neutral, 0,
                MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 1, 0, null, null, null, null, WoodGolem_TakeDamageDelegate, false, false, 0, 0, TreasureType.Nothing));
            // Below level 9 the list is empty, and the spell ends without a summon but still
            // returns true.
            if (options.Count < 1)
            {
                Console.WriteLine("You need to be at least a 9th level cleric to create a lesser golem.");
                Console.WriteLine("How are you even casting this spell?");
                return true;
            }
            MonsterCatalogEntry chosenGolem = null;
            // With a single option no prompt is shown.
            if (options.Count == 1)
            {
                chosenGolem = options[0];
            }
            else
            {
                Console.WriteLine("Which of the arsenal of golems you've constructed would you like to animate?");
                for (int i = 0; i < options.Count; i++)
                {
                    Console.WriteLine("[" + (i + 1) + "] " + options[i].name);
                }
                // The prompt repeats until the input parses as an integer from 1 to the option
                // count. The menu is 1-based, so an input of 2 selects options[1].
                do
                {
                    Console.Write("Your choice? ");
                    int res;
                    if (!int.TryParse(Console.ReadLine(), out res)) Console.WriteLine("That's not right!  That's not even wrong!");
                    else if (res < 1 || res > options.Count) Console.WriteLine("That's not one of the choices, now is it.");
                    else chosenGolem = options[res - 1];
                } while (chosenGolem == null);
            }
            Monster golem = new Monster(chosenGolem, false);
            // int.MaxValue friendly rounds keeps the golem on the player's side for the rest of
            // the fight.
            golem.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
            Console.WriteLine("You create a " + golem.Name + " and order it to attack!");
            AddMonsterWhileInCombat(golem);
            AssignNewAggroTarget(golem);
            return true;
        }

        /// <summary>
        /// Adds an insect plague effect for 10 rounds per caster level, with no dispel check.
        /// </summary>
        public bool Cast_InsectPlague(Spell spell)
        {
            Console.WriteLine("You summon a plague of icky insects!");
            PutInLastingSpellsOnce(spell, spell.CasterLevel * 10, null, 0);
            return true;
        }

        /// <summary>
        /// Flavour only; no state changes.
        /// </summary>
        public bool Cast_MagicFont(Spell spell)
        {
            Console.WriteLine("You create a holy water font.  It appears to be Times New Roman.");
            Console.WriteLine("You use it to peer into other rooms of this dungeon, where you see ...");
            Console.WriteLine("... other monsters!");
            return true;
        }

        /// <summary>
        /// Picks a target and reports whether the quest takes hold; no branch changes any state.
        /// </summary>
        public bool Cast_Quest(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            // The gray ooze and rakshasa checks match exact names and come before the saving
            // throw, so those two never roll.
            if (target.Name == "gray ooze")
            {
                Console.WriteLine("Spells do not harm gray ooze.");
            }
            else if (target.Name == "rakshasa")
            {
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
            }
            else if (target.SaveVsMagic(0, DamageType.Normal))
            {
                Console.WriteLine("Ooh, darn, the "+target.FullName+" made its saving throw.");
            }
            else
            {
                Console.WriteLine("You send the " + target.FullName + " on a quest to seek the Holy Grail.");
                Console.WriteLine("And it'll get right on that, just as soon as it's done killing you.");
            }
            return true;
        }

        /// <summary>
        /// Applies the effects of seven other cleric spells in sequence by calling their handlers
        /// or adding their lasting effects directly.
        /// </summary>
        public bool Cast_Rainbow(Spell spell)
        {
            Console.WriteLine("You create a rainbow-hued flagon filled with draughts of water.");
            Console.WriteLine("Drinking it all gives you cure light wounds, resist fire, cure blindness, cure");
            Console.WriteLine("disease, slow posion, resist cold, and remove paralysis all at the same time:");

            // The outer spell is passed on, so these handlers see the rainbow spell's name, level
            // and reversal. Their return values are ignored.
            Cast_CureLightWounds(spell);
            
            // Resist fire is given its own Spell object so its lasting effect is recorded under
            // that name, with a fixed duration of 120 that does not depend on caster level.
            Spell inner = new Spell("resist fire", CharClass.Cleric, 1, 12, false, 1, 0, "", true, Cast_ResistFire, spell.CastingClass);
            this.PutInLastingSpellsOnce(inner, 120, null, 0);

            Cast_CureBlindness(spell);
            Cast_CureDisease(spell);
            Cast_SlowPoison(spell);
            
            // Resist cold uses the same pattern and the same fixed 120 duration as resist fire
            // above.
            Spell inner2 = new Spell("resist cold", CharClass.Cleric, 1, 12, false, 1, 0, "", true, Cast_ResistCold, spell.CastingClass);
            this.PutInLastingSpellsOnce(inner2, 120, null, 0);
            
            Cast_RemoveParalysis(spell);
            return true;
        }

        /// <summary>
        /// Adds a true seeing effect lasting caster-level rounds, with no dispel check.
        /// </summary>
        public bool Cast_TrueSeeing(Spell spell)
        {
            Console.WriteLine("You can now see all the invisible creatures in the room clearly.");
            PutInLastingSpellsOnce(spell, spell.CasterLevel, null, 0);
            return true;
        }

        /// <summary>
        /// After a dispel check it adds the effect with no practical expiry and then makes a touch
        /// attack. The attack's result becomes the return value.
        /// </summary>
        public bool Cast_PlaneShift(Spell spell)
        {
            Console.WriteLine("Plane shift requires you to touch the target.");
            foreach (Monster monster in this.monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                        return true;
                    }
                }
            }
            // The effect is in place before the attack, so it exists while GetAttackedWithWeapon
            // resolves.
            PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
            if (this.wielded != null)
            {
                Console.WriteLine("So, you attempt to touch it with your " + this.wielded.FullName);
                Console.WriteLine("as hard as you can.");
            }
            return ChooseTarget(false, null, false).GetAttackedWithWeapon(this.wielded);
        }

        /// <summary>
        /// Reversed, it acts as slay living on a chosen target. Otherwise it makes an undead target
        /// other than a skeleton flee.
        /// </summary>
        public bool Cast_RaiseDead(Spell spell)
        {
            Monster target = ChooseTarget(false, null, false);
            if (spell.Reversed)
            {
                // Undead, demons and devils are excluded from slay living before the name checks
                // are reached.
                if (target.Category == MonsterCategory.Undead || target.Category == MonsterCategory.Demon || target.Category == MonsterCategory.Devil)
                {
                    Console.WriteLine("Your target needs to be LIVING for Slay Living to slay it.");
                }
                else if (target.Name == "gray ooze")
                {
                    Console.WriteLine("Spells do not harm gray ooze.");
                }
                else if (target.Name == "rakshasa")
                {
                    Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                }
                else
                {
                    // A successful save turns the kill into DieType.d8x2 plus 1 damage, and
                    // TakeDamage's result is returned. A failed save vanquishes the target
                    // outright.
                    if (target.SaveVsMagic(0, DamageType.Normal))
                    {
                        int dam = DieRoll(DieType.d8x2) + 1;
                        Console.WriteLine("The " + target.FullName + " made its saving throw and only takes " + dam + " damage.");
                        return target.TakeDamage(dam, DamageType.Normal, 2, null, 10, spell, null);
                    }
                    target.Vanquished();
                }
            }
            else
            {
                // Only the Undead category can be raised; every other category gets the "isn't
                // dead" message.
                if (target.Category != MonsterCategory.Undead)
                {
                    Console.WriteLine("A " + target.Name + " isn't actually dead, you know.");
                }
                else if (target.Name == "skeleton")
                {
                    Console.WriteLine("Raise dead doesn't work on skeletons.  Even if they ARE dead.");
                }
                else
                {
                    Console.WriteLine("The " + target.FullName + " miraculously comes back to life!");
                    Program.PlayAudioFile("HandelHallelujah.mid", true);
                    Console.WriteLine("Being extremely weak, it schlumps slowly away toward the exit.");
                    // The raised creature flees rather than being vanquished, so it leaves the
                    // fight without dying.
                    target.Flee();
                }
            }
            return true;
        }

        /// <summary>
        /// Flavour only; no state changes.
        /// </summary>
        public bool Cast_SpikeStones(Spell spell)
        {
            Console.WriteLine("The stone walls and floor of the room become long, sharp points!");
            Console.WriteLine("Good thing for all the monsters they're standing still.");
            return true;
        }

        /// <summary>
        /// Flavour only; no monster is added.
        /// </summary>
        public bool Cast_AerialServant(Spell spell)
        {
            Console.WriteLine("You summon an aerial servant to do your bidding!");
            Console.WriteLine("Unfortunately, you can't order it to fight anybody.  So, tough luck.");
            return true;
        }

        /// <summary>
        /// Summons a table that fights for the player for a limited time.
        /// </summary>
        public bool Cast_AnimateObject(Spell spell)
        {
            Console.WriteLine("You order a nearby dining room table to attack!");
            Monster table = new Monster("dining room table", HitDieType.d8x4, 0, 3, 1, new DieType[] { DieType.d4x2 }, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal,
                UndeadTurningType.None, 0, 0, null, null, null, null, null, false, false, 0, 0, TreasureType.Nothing);
            table.isJustASpell = true;
            // Unlike most summons here, friendly rounds equal the caster level rather than
            // int.MaxValue, so the table's allegiance runs out.
            table.playerCharacterFriendlyRoundsRemaining = spell.CasterLevel;
            this.AddMonsterWhileInCombat(table);
            this.AssignNewAggroTarget(table);
            return true;
        }

        /// <summary>
        /// After a dispel check, it hits each hostile monster with its own damage roll, sparing
        /// gray ooze and rakshasa.
        /// </summary>
        public bool Cast_BladeBarrier(Spell spell)
        {
            Console.WriteLine("Your enemies will now have to walk through a running blender to get to you.");
            foreach (Monster monster in this.monsters)
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.DispelMagic(spell.CasterLevel))
                    {
                        Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
                        return true;
                    }
                }
            }
            Console.WriteLine("Which they do.");
            // The loop walks a copy of monsters, so it is not disturbed if TakeDamage alters the
            // list.
            foreach (Monster monster in new List<Monster>(monsters))
            {
                if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (monster.Name == "gray ooze")
                    {
                        Console.WriteLine("Spells do not harm gray ooze.  It laughs at your puny bugs.");
                    }
                    else if (monster.Name == "rakshasa")
                    {
                        Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
                    }
                    else if (!monster.TakeDamage(DieRoll(DieType.d8x8), DamageType.Normal, 8, null, 10, spell, null)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Summons caster-level-halved werebeavers whose allegiance lasts longer when the spell
        /// belongs to the cleric class.
        /// </summary>
        public bool Cast_ConjureAnimals(Spell spell)
        {
            // Integer division rounds down: level 11 gives 5 werebeavers.
            int n = (int)(spell.CasterLevel / 2);
            Console.WriteLine("You summon " + n + " werebeavers and order them to attack!");
            MonsterCatalogEntry type = FindMonsterTypeByName("werebeaver");
            // A cleric spell at level 12 gives 24 friendly rounds; the same level in any other
            // class gives 12.
            int lastingRoundsRemaining = (spell.SpellClass == CharClass.Cleric ? spell.CasterLevel * 2 : spell.CasterLevel);
            for (int i = 0; i < n; i++)
            {
                // This is the only Monster construction in the file that passes true as the second
                // argument.
                Monster m = new Monster(type, true);
                m.playerCharacterFriendlyRoundsRemaining = lastingRoundsRemaining;
                this.AddMonsterWhileInCombat(m);
                this.AssignNewAggroTarget(m);
            }
            return true;
        }

        /// <summary>
        /// Adds a death fog effect lasting the caster level plus a d4 roll, so level 10 gives 11 to
        /// 14.
        /// </summary>
        public bool Cast_DeathFog(Spell spell)
        {
            Console.WriteLine("You engulf the room in a deadly acidic fog!");
            PutInLastingSpellsOnce(spell, spell.CasterLevel + DieRoll(DieType.d4), null, 0);
            return true;
        }

        /// <summary>
        /// Reversed, it arms a touch attack carrying lose the path, using the same sequence as
        /// reversed Cast_CureCriticalWounds. Otherwise it only prints flavour text.
        /// </summary>
        public bool Cast_FindThePath(Spell spell)
        {
            if (spell.Reversed)
            {
                // One pending charge at a time: an effect with the same name already present ends
                // the cast here.
                foreach (LastingEffect effect in this.lastingEffects)
                {
                    if (effect.name == spell.Name)
                    {
                        Console.WriteLine("You dunderhead, you've already GOT a " + spell.Name + " in effect!");
                        return true;
                    }
                }
                Console.WriteLine("Lose the path requires you to touch the target.");
                foreach (Monster monster in this.monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                            return true;
                        }
                    }
                }
                // The effect is added before the touch attack, so it is present while
                // GetAttackedWithWeapon runs.
                LastingEffect effect2 = new LastingEffect(spell.Name, spell, int.MaxValue);
                this.lastingEffects.Add(effect2);
                if (this.wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + this.wielded.FullName);
                    Console.WriteLine("as hard as you can.");
                }
                if (!this.ChooseTarget(false, null, false).GetAttackedWithWeapon(this.wielded)) return false;
            }
            else
            {
                Console.WriteLine("You discover that the shortest distance to the next room is by proceeding on to");
                Console.WriteLine("the next room.");
            }
            return true;
        }

        /// <summary>
        /// Flavour only; no state changes.
        /// </summary>
        public bool Cast_Forbiddance(Spell spell)
        {
            Console.WriteLine("Forbiddance can only be cast on an area that's been consecrated via a");
            Console.WriteLine("ceremony spell.  Which takes an hour to cast in its own right.");
            return true;
        }
        /// <summary>
        /// Reversed, it arms a harm touch attack. Otherwise it restores all but a d4 roll of the
        /// caster's damage, unless mummy rot blocks it.
        /// </summary>
        public bool Cast_Heal(Spell spell)
        {
            if (spell.Reversed)
            {
                // With no monsters present the reversed spell stops before any effect is added or
                // any target is chosen.
                if (this.monsters.Count <= 0)
                {
                    Console.WriteLine("Pity there are no monsters around to harm.");
                    return true;
                }
                // An existing effect with this spell's name blocks a second harm charge.
                foreach (LastingEffect effect in this.lastingEffects)
                {
                    if (effect.name == spell.Name)
                    {
                        Console.WriteLine("You dunderhead, you've already GOT a " + spell.Name + " in effect!");
                        return true;
                    }
                }
                Console.WriteLine("Harm requires you to touch the target.");
                foreach (Monster monster in this.monsters)
                {
                    if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
                    {
                        if (monster.DispelMagic(spell.CasterLevel))
                        {
                            Console.WriteLine("But " + this.MonsterFullNameWithOrdinal(monster, false) + " dispels it before you can!");
                            return true;
                        }
                    }
                }
                // The effect is added before the touch attack, so it is present while
                // GetAttackedWithWeapon runs.
                LastingEffect effect2 = new LastingEffect(spell.Name, spell, int.MaxValue);
                this.lastingEffects.Add(effect2);
                if (this.wielded != null)
                {
                    Console.WriteLine("So, you attempt to touch it with your " + this.wielded.FullName);
                    Console.WriteLine("as hard as you can.");
                }
                if (!this.ChooseTarget(false, null, false).GetAttackedWithWeapon(this.wielded)) return false;
            }
            else
            {
                if (this.monsters.Count > 0) Console.WriteLine("(I'm assuming you're healing YOURSELF and not the " + this.monsters[0].FullName + ".)");
                if (this.mummyRottingDisease)
                {
                    Console.WriteLine("Unfortunately, the rotting disease that mummy gave you prevents any");
                    Console.WriteLine("cure wounds spells from working.  Including this one.");
                }
                else
                {
                    Console.WriteLine("Ahhhhhhhhh.");
                    // The d4 roll is passed to HealAllDamageExcept, so a roll of 3 leaves 3 damage
                    // unhealed.
                    this.HealAllDamageExcept(DieRoll(DieType.d4));
                }
            }
            return true;
        }

        /// <summary>
        /// Flavour only; the feast's benefits are described but none is applied.
        /// </summary>
        public bool Cast_HeroesFeast(Spell spell)
        {
            Console.WriteLine("You create a magnificent feast which will heal 5-8 damage points; grant");
            Console.WriteLine("immunity to poison, fear, hopelessness, and panic; and grant bonsues equal to a");
            Console.WriteLine("bless spell.  Unfortunately, you need to spend an hour eating it without");
            Console.WriteLine("interruption, and that ain't gonna happen in a dungeon full of wandering");
            Console.WriteLine("monsters.");
            return true;
        }

        /// <summary>
        /// Flavour only; no state changes.
        /// </summary>
        public bool Cast_PartWater(Spell spell)
        {
            Console.WriteLine("Pity there's no body of water here on which you can do the whole Moses thing.");
            return true;
        }

        /// <summary>
        /// Flavour only; prints a fixed dialogue and changes no state.
        /// </summary>
        public bool Cast_SpeakWithMonsters(Spell spell)
        {
            Console.WriteLine("CLERIC: Hi, how are you?");
            Console.WriteLine("CRITTER: Oh, lousy.  I haven't had anything to eat in over ten years.");
            Console.WriteLine("CLERIC: Oh, I'm sorry to hear that.");
            Console.WriteLine("CRITTER: Not as sorry as you're going to be.");
            return true;
        }
    }
}
