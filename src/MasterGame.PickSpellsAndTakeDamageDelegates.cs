/*
 * Runs the console dialogue in which each character class picks its memorized spells. It also
 * keeps the list of lasting spell effects free of duplicates and finds the lowest character level
 * that can cast a given spell level. It holds one damage-filter method per monster kind and a
 * random gem-value generator. Each damage filter takes the raw damage of one hit, along with its
 * type, its weapon or spell, and its attacker. It writes the amount that should still be applied
 * to damageToContinueTaking and may print a message or change monster or game state. Every filter
 * returns true, except the yellow mold's failed spore save.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
  public partial class MasterGame
  {
    /// <summary>
    /// Rebuilds the full memorized-spell list from scratch, so any spells held before the call are
    /// discarded. For each usable class and each memorizable slot group, it lists the candidate
    /// spells, reads the player's numbered choices, and asks for confirmation. Only confirmed
    /// groups are appended to this.spells.
    /// </summary>
    public void PickSpells()
    {
      this.spells.Clear();
      foreach (CharClassInfo charClassInfo in this.classes)
      {
        // Classes whose abilities are not usable contribute no spells and print nothing, not even
        // the trailing blank line.
        if (charClassInfo.abilitiesUsable)
        {
          foreach (SpellsMemorizableEntry spellsMemorizableEntry in charClassInfo.GetSpellsMemorizable())
          {
            // A fresh candidate list for each memorizable entry. A spellClass not handled by the
            // switch leaves it empty, and that entry is then skipped.
            List<SpellCatalogEntry> availableSpells = new List<SpellCatalogEntry>();
            CharClass cc = spellsMemorizableEntry.spellClass;
            switch (cc)
            {
              case CharClass.Cleric:
                // The per-class catalogs are indexed from zero by spell level, so a 1st-level
                // entry reads element 0. A spellLevel of 0 would index -1.
                foreach (SpellCatalogEntry spellCatalogEntry in this.spellCatalogCleric[spellsMemorizableEntry.spellLevel - 1])
                {
                  availableSpells.Add(spellCatalogEntry);
                }
                break;
              case CharClass.Druid:
                foreach (SpellCatalogEntry spellCatalogEntry in this.spellCatalogDruid[spellsMemorizableEntry.spellLevel - 1])
                {
                  availableSpells.Add(spellCatalogEntry);
                }
                break;
              case CharClass.MagicUser:
                foreach (SpellCatalogEntry spellCatalogEntry in this.spellCatalogMagicUser[spellsMemorizableEntry.spellLevel - 1])
                {
                  // Magic-user and illusionist candidates are narrowed to names found in the spell
                  // book row for that level. With no spell book, or one shorter than the spell
                  // level, nothing qualifies and the entry is skipped.
                  if (charClassInfo.spellBook != null &&
                      charClassInfo.spellBook.Length >= spellsMemorizableEntry.spellLevel &&
                      charClassInfo.spellBook[spellsMemorizableEntry.spellLevel - 1].Contains(spellCatalogEntry.name))
                  {
                    availableSpells.Add(spellCatalogEntry);
                  }
                }
                break;
              case CharClass.Illusionist:
                foreach (SpellCatalogEntry spellCatalogEntry in this.spellCatalogIllusionist[spellsMemorizableEntry.spellLevel - 1])
                {
                  if (charClassInfo.spellBook != null &&
                      charClassInfo.spellBook.Length >= spellsMemorizableEntry.spellLevel &&
                      charClassInfo.spellBook[spellsMemorizableEntry.spellLevel - 1].Contains(spellCatalogEntry.name))
                  {
                    availableSpells.Add(spellCatalogEntry);
                  }
                }
                break;
            }
            // With no candidates, no prompt is shown and no choices are asked for at this level.
            if (availableSpells.Count >= 1)
            {
              string className = this.classCatalog[(int)spellsMemorizableEntry.spellClass].name;
              Console.WriteLine("Here are the " + OrdinalName(spellsMemorizableEntry.spellLevel) + " level " +
                                className + " spells available to you:");
              Console.WriteLine();
              int j;
              for (j = 0; j < availableSpells.Count; j++)
              {
                Console.WriteLine("[" + (j + 1) + "] " + availableSpells[j].name);
              }
              Console.WriteLine();
              // The base count comes from the memorizable entry. Clerics and druids get an extra
              // bonus on top.
              int num_choices = spellsMemorizableEntry.num;
              if (charClassInfo.char_class == CharClass.Cleric ||
                  charClassInfo.char_class == CharClass.Druid)
              {
                int[] bonus;
                GetBonusClericalSpells(out bonus);
                // Unlike the catalogs, the bonus array is indexed directly by spell level, with no
                // -1. The test is on the character's class, not the spell's class.
                num_choices += bonus[spellsMemorizableEntry.spellLevel];
              }
              Console.WriteLine("You may choose " + num_choices + " of these spells.");
              List<Spell> the_spells = new List<Spell>();
              // Repeats the whole selection until the player confirms it, so a rejected set is
              // thrown away in full.
              do
              {
                the_spells.Clear();
                for (j = 0; j < num_choices; j++)
                {
                  int num;
                  // A failed parse leaves num at 0, which is out of range, so bad input simply
                  // prompts again. The same number may be picked more than once, giving duplicate
                  // copies of one spell.
                  do
                  {
                    Console.Write("Choice " + (j + 1) + ": ");
                    int.TryParse(Console.ReadLine(), out num);
                  } while (num < 1 || num > availableSpells.Count);
                  SpellCatalogEntry entry = availableSpells[num - 1];
                  bool alternateSpell = false;
                  // The reverse prompt appears only for reversible entries. Otherwise the normal
                  // form is used.
                  if (entry.reversible)
                  {
                    Console.Write("Use the reverse of this spell, \"" + entry.reversedName + "\", instead");
                    alternateSpell = Program.YesNo();
                  }
                  // The caster level handed to the Spell is lowered for the two hybrid classes.
                  // For example, a level 10 ranger choosing a druid spell gets 10 - 7 = 3, and
                  // gets 2 for a magic-user spell. A level 9 paladin gets 1. Every other class
                  // passes its level unchanged.
                  int level_for_detecting_limits;
                  if (charClassInfo.char_class == CharClass.Paladin)
                  {
                    level_for_detecting_limits = charClassInfo.level - 8;
                  }
                  else if (charClassInfo.char_class == CharClass.Ranger)
                  {
                    if (spellsMemorizableEntry.spellClass == CharClass.MagicUser)
                    {
                      level_for_detecting_limits = charClassInfo.level - 8;
                    }
                    else
                    {
                      level_for_detecting_limits = charClassInfo.level - 7;
                    }
                  }
                  else
                  {
                    level_for_detecting_limits = charClassInfo.level;
                  }
                  Spell spell = new Spell(entry, spellsMemorizableEntry.spellClass, spellsMemorizableEntry.spellLevel, level_for_detecting_limits, alternateSpell, charClassInfo);
                  the_spells.Add(spell);
                }
                Console.WriteLine("You now have the following " + OrdinalName(spellsMemorizableEntry.spellLevel) + " level " + className + " spell(s):");
                foreach (Spell spell in the_spells)
                {
                  Console.Write(spell.Name + " ");
                  // Casting time is shown in rounds only when it exceeds 10 segments, rounded up
                  // by adding 9 before the integer division. For example, 15 segments gives 24 /
                  // 10 = 2 rounds, and exactly 10 segments prints nothing.
                  if (spell.SegmentsToCast > 10)
                  {
                    Console.Write("(takes " + ((spell.SegmentsToCast + 9) / 10) + " rounds to cast)");
                  }
                  if (spell.MaterialComponentCost > 0)
                  {
                    Console.Write("(costs " + (spell.MaterialComponentCost) + " g.p. in mats to cast)");
                  }
                  Console.WriteLine();
                }
                Console.WriteLine();
                Console.Write("Correct");
              } while (!Program.YesNo());
              // Reached only after a "yes" to Correct, so this.spells receives just the final,
              // confirmed set.
              this.spells.AddRange(the_spells);
            }
          }
          Console.WriteLine();
          // Printed once per usable druid class, after all of that class's spell groups.
          if (charClassInfo.char_class == CharClass.Druid)
          {
            Console.WriteLine("May your mistletoe always hang greenest.");
          }
        }
      }
    }

    /// <summary>
    /// Finds an existing lasting effect that matches the spell by name, or whose effect name is one
    /// of alternateNames, and returns the first one found. If none matches, it creates and
    /// registers a new effect named after the spell. A match is never duplicated, and its duration
    /// and added hit points only ever grow. For example, an effect with 5 rounds left recast for 3
    /// keeps 5, while a recast for 8 raises it to 8.
    /// </summary>
    public LastingEffect PutInLastingSpellsOnce(Spell spell, int duration, string[] alternateNames = null, int magicallyAddedHitPoints = 0)
    {
      LastingEffect entry;
      foreach (LastingEffect eff in this.lastingEffects)
      {
        bool match = false;
        // Effects with no spell attached can match only through alternateNames.
        if (eff.spell != null && eff.spell.Name == spell.Name)
        {
          match = true;
        }
        else if (alternateNames != null)
        {
          foreach (string name in alternateNames)
          {
            if (eff.name == name)
            {
              match = true;
              break;
            }
          }
        }
        if (match)
        {
          // Use the max of the duration so far vs. the new duration you're trying to add.
          if (eff.roundsRemaining < duration)
          {
            eff.roundsRemaining = duration;
          }
          if (eff.magicallyAddedHitPoints < magicallyAddedHitPoints)
          {
            eff.magicallyAddedHitPoints = magicallyAddedHitPoints;
          }
          return eff;
        }
      }
      entry = new LastingEffect(spell.Name, spell, duration);
      entry.magicallyAddedHitPoints = magicallyAddedHitPoints;
      lastingEffects.Add(entry);
      return entry;
    }

    /// <summary>
    /// Scans the class table by character level, starting at index 1, and returns the first level
    /// whose memorizable entries include any slot of the given spell level. For example, if level 3
    /// is the first row listing a 2nd-level slot, the result is 3. It returns 0 when the class has
    /// no table, a row is missing throughout, or no row offers that spell level.
    /// </summary>
    public int GetMinLevelForCasting(CharClass spellClass, int spellLevel)
    {
      ClassCatalogEntry entry = classCatalog[(int)spellClass];
      if (entry.cumulativeSpellsMemorizableByLevel != null)
      {
        for (int lev = 1; lev < entry.cumulativeSpellsMemorizableByLevel.Length; lev++)
        {
          if (entry.cumulativeSpellsMemorizableByLevel[lev] != null)
          {
            SpellMemorizableEntry[] spells = entry.cumulativeSpellsMemorizableByLevel[lev];
            for (int i = 0; i < spells.Length; i++)
            {
              if (spells[i].spellLevel == spellLevel)
              {
                return lev;
              }
            }
          }
        }
      }
      return 0;
    }

    /// <summary>
    /// The sharp-weapon check comes first, so a sharp weapon is halved whatever the damage type.
    /// Integer division rounds down, so 7 becomes 3 and 1 becomes 0. Without a weapon, cold is
    /// blocked entirely, and blunt weapons and everything else pass in full.
    /// </summary>
    private bool Skeleton_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                             Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null && !w.Blunt)
      {
        Console.WriteLine("Unfortunately, skeletons only take half damage from sharp weapons.");
        damageToContinueTaking = damage / 2;
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("Unfortunately, skeletons are immune to cold.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Only heat gets through. All other damage is zeroed. When there is no attacker monster,
    /// rnd.Next(1, 3) gives 1 or 2, so spores are released half the time. A failed poison save
    /// makes this the only filter shown here that returns false.
    /// </summary>
    private bool YellowMold_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = damage;
        return true;
      }
      damageToContinueTaking = 0;
      if (attacker == null && rnd.Next(1, 3) == 1)
      {
        Console.WriteLine("It releases a cloud of deadly spores!  You can't breathe!");
        if (!SaveVsPoison(monster, false, 0))
        {
          return false;
        }
        Console.WriteLine("... Whew, good thing you made your saving throw!");
      }
      return true;
    }

    /// <summary>
    /// The hit itself always passes at full damage, and only the weapon is at risk. rnd.Next(1, 11)
    /// gives 1 to 10, so a weapon with a plus of 3 survives on 1 to 3 (30%), and a plus of 0 never
    /// survives.
    /// </summary>
    private bool RustMonster_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      damageToContinueTaking = damage;
      if (w != null)
      {
        if (rnd.Next(1, 11) <= w.PlusForDeterminingWhatItCanHit)
        {
          return true;
        }
        else
        {
          Console.WriteLine("Oh no!  Your weapon rusts and falls apart!");
          // Losing the main-hand weapon also zeroes defenderACBonus. The off hand is cleared
          // separately, since the same weapon may be in either slot.
          if (this.wielded == w)
          {
            this.wielded = null;
            this.defenderACBonus = 0;
          }
          if (this.wieldedInOffHand == w)
          {
            this.wieldedInOffHand = null;
          }
          if (this.weapons.Contains(w))
          {
            this.weapons.Remove(w);
          }
          else
          {
            // A weapon not in the plain weapon list is looked for as the weapon form of a magic
            // item. The break right after Remove stops the enumeration as soon as the list has
            // changed.
            foreach (GeneralMagicItem item in this.magicItems)
            {
              if (item.WeaponMode == w)
              {
                this.magicItems.Remove(item);
                break;
              }
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Cold is blocked. Everything else passes unchanged.
    /// </summary>
    private bool Shadow_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                           Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("Shadows are not subject to cold-based attacks, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat, cold and electricity are blocked. Other types pass in full.
    /// </summary>
    private bool Imp_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                        Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Heat || damageType == DamageType.Electricity)
      {
        Console.WriteLine("Imps aren't harmed by heat, cold, or electricity, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    private bool Quasit_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                           Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Heat ||
          damageType == DamageType.Electricity)
      {
        Console.WriteLine("Quasits aren't affected by cold, fire, or lightning, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Cold is blocked. All other damage passes in full.
    /// </summary>
    private bool GiantAmphisbaena_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                     Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("Apparently, snakes with heads on both ends are immune to cold.");
        Console.WriteLine("Dunno why.  Ask Gary Gygax.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }


    /// <summary>
    /// The reverse of most filters: only cold and heat get through, and every other type, weapons
    /// included, is zeroed.
    /// </summary>
    private bool GreenSlime_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Heat)
      {
        damageToContinueTaking = damage;
        return true;
      }
      Console.WriteLine("THAT won't hurt it.  You need a scraper.  Or a cure disease spell.");
      damageToContinueTaking = 0;
      return true;
    }

    /// <summary>
    /// Heat and cold are each blocked, with separate messages. Everything else passes.
    /// </summary>
    private bool GrayOoze_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                             Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Unfortunately, gray oozes are immune to heat.");
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Unfortunately, gray oozes are immune to cold.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Only cold damages it. Heat and every other type are zeroed, each with its own message, and
    /// the heat message changes no state here.
    /// </summary>
    private bool BrownMold_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        Console.WriteLine("Well, NOW you've done it.  It's grown to cover the entire room!");
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType != DamageType.Cold)
      {
        Console.WriteLine("It sticks its tongue out at you, clearly immune to your primitive, backward attacks.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// The weapon test runs before the spell test, so any weapon decides on its own. A weapon whose
    /// plus against this monster is under 3 deals half damage, rounded down, and one of +3 or
    /// better deals full damage. Spells of level 1 to 7 are zeroed.
    /// </summary>
    private bool Rakshasa_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                             Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null && w.PlusForDeterminingWhatItCanHitVs(monster) < 3)
      {
        damageToContinueTaking = damage / 2;
        return true;
      }
      if (spell != null && spell.SpellLevel < 8)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Sorry, Rakshasa's are immune to spells below 8th level.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat is blocked, and cold gets one extra point, so 6 cold damage becomes 7.
    /// </summary>
    private bool Salamander_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        Console.WriteLine("It basks in your sauna for a bit, but is unharmed.");
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("It shivers really, really hard.");
        damageToContinueTaking = damage + 1;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    private bool Wight_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                          Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("It sneers at your feeble cold-based attack.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Every hit is zeroed regardless of type, weapon or spell. The message names exceptions that
    /// this method does not test for.
    /// </summary>
    private bool WindWalker_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      Console.WriteLine("Only control weather, slow, ice storm, haste, telepathy, and magical barriers");
      Console.WriteLine("affect Wind Walkers.");
      damageToContinueTaking = 0;
      return true;
    }


    /// <summary>
    /// Any weapon hit, or any electricity, deals no damage and instead adds one more black pudding
    /// to the fight, once per hit. If the catalog lookup finds no entry, the hit is still zeroed
    /// but nothing is added.
    /// </summary>
    private bool BlackPudding_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                 Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null || damageType == DamageType.Electricity)
      {
        Console.WriteLine("That only succeeded in splitting it in half!");
        MonsterCatalogEntry entry = this.FindMonsterTypeByName("black pudding");
        if (entry != null)
        {
          Monster newMonster = new Monster(entry, false);
          this.AddMonsterWhileInCombat(newMonster);
        }
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("A black pudding isn't The Blob.  It's immune to cold.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat loses one point per damage die, so 20 heat damage rolled on 5 dice becomes 15. Other
    /// types pass unchanged.
    /// </summary>
    private bool Efreeti_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                            Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = damage - damageDice;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Cold is blocked. Other types pass in full.
    /// </summary>
    private bool FrostGiant_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold)
      {
        Console.WriteLine("Frost giants are impervious to cold, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat is blocked. Other types pass in full.
    /// </summary>
    private bool FireGiant_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        Console.WriteLine("Fire giants are impervious to fire, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat and cold deal nothing but set the game-level roundsIncapacitated counter to 2.
    /// Electricity heals one point per damage die, capped at MaxHP, so 4 dice heal 4 points.
    /// </summary>
    private bool FleshGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat || damageType == DamageType.Cold)
      {
        Console.WriteLine("It doesn't hurt the golem, but does slow it down.");
        roundsIncapacitated = 2;
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType == DamageType.Electricity)
      {
        Console.WriteLine("You obstreparous ostrich-head!  Electricity HEALS flesh golems!");
        monster.HitPoints += damageDice;
        if (monster.HitPoints > monster.MaxHP)
        {
          monster.HitPoints = monster.MaxHP;
        }
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Cold and electricity are zeroed. All else passes, and the result is set on both branches
    /// before the single return.
    /// </summary>
    private bool Banshee_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                            Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Electricity)
      {
        Console.WriteLine("The banshee is immune, and laughs at your pathetic attempt to harm it.");
        damageToContinueTaking = 0;
      }
      else
      {
        damageToContinueTaking = damage;
      }
      return true;
    }

    /// <summary>
    /// Branch order matters. Any weapon does exactly 1 point, however large the hit. Heat removes
    /// this monster from the monsters list with no damage. Electricity does one point per die, so 6
    /// dice give 6. Every other type is zeroed.
    /// </summary>
    private bool IntellectDevourer_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                      Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null)
      {
        damageToContinueTaking = 1;
      }
      else if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("The fire acts like bright light, and drives it off!");
        monsters.Remove(monster);
      }
      else if (damageType == DamageType.Electricity)
      {
        Console.WriteLine("Intellect devourers only take a little bit of damage from lightning.");
        damageToContinueTaking = damageDice;
      }
      else
      {
        Console.WriteLine("Intellect devourers are immune to nearly all spells.  Including this one.");
        damageToContinueTaking = 0;
      }
      return true;
    }

    /// <summary>
    /// Heat is zeroed. All else passes.
    /// </summary>
    private bool FireLizard_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("You're kidding, right?  It ain't called a FIRE lizard for nothing.");
      }
      else
      {
        damageToContinueTaking = damage;
      }
      return true;
    }

    /// <summary>
    /// Heat, acid and cold are halved and rounded down, so 9 becomes 4. Other types are unchanged.
    /// </summary>
    private bool Mezzodaemon_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat || damageType == DamageType.Acid || damageType == DamageType.Cold)
      {
        damageToContinueTaking = damage / 2;
        Console.WriteLine("Acid, cold, and fire only cause half damage to a mezzodaemon, you know.");
      }
      else
      {
        damageToContinueTaking = damage;
      }
      return true;
    }

    /// <summary>
    /// Weapons are checked first and always halved, whatever their damage type. Without a weapon,
    /// cold is zeroed, and heat adds one point per die, so 12 damage on 4 dice becomes 16.
    /// </summary>
    private bool Mummy_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                          Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null)
      {
        Console.WriteLine("Unfortunately, mummies only take half damage from weapons.");
        damageToContinueTaking = damage / 2;
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Mummies are immune to cold.  Lunkhead.");
        return true;
      }
      else if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = damage + damageDice;
        Console.WriteLine("Good show.  Mummies are quite vulnerable to fire.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat and cold are zeroed. Everything else passes.
    /// </summary>
    private bool NightHag_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                             Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Heat || damageType == DamageType.Cold)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Night hags neither get hot nor cold.  She shakes her finger at you.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Electricity is zeroed, and cold is halved and rounded down. Other types pass in full.
    /// </summary>
    private bool Roper_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                          Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Electricity)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Unfortunately, Mr. Roper is immune to lightning.");
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        damageToContinueTaking = damage / 2;
        Console.WriteLine("Unfortunately, Mr. Roper only takes half damage from cold.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Weapons are halved before any type is checked.
    /// </summary>
    private bool ShamblingMound_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                                   Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null)
      {
        Console.WriteLine("Unfortunately, weapons only score half damage on shamblers.");
        damageToContinueTaking = damage / 2;
        return true;
      }
      // Electricity deals no damage. Instead it moves the hit dice up one step, from d8x8 to d8x9
      // to d8x10 to d8x11, adding a d8 to MaxHP each time. At d8x11, or any other type, there is
      // no growth. Healing is a separate d8 roll, capped at MaxHP.
      if (damageType == DamageType.Electricity)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Well, now you've done it.  Lightning makes shamblers grow!");
        if (monster.HDType == HitDieType.d8x8)
        {
          monster.HDType = HitDieType.d8x9;
          monster.MaxHP += DieRoll(DieType.d8);
        }
        else if (monster.HDType == HitDieType.d8x9)
        {
          monster.HDType = HitDieType.d8x10;
          monster.MaxHP += DieRoll(DieType.d8);
        }
        else if (monster.HDType == HitDieType.d8x10)
        {
          monster.HDType = HitDieType.d8x11;
          monster.MaxHP += DieRoll(DieType.d8);
        }
        monster.HitPoints += DieRoll(DieType.d8);
        if (monster.HitPoints > monster.MaxHP)
        {
          monster.HitPoints = monster.MaxHP;
        }
        return true;
      }
      if (damageType == DamageType.Cold)
      {
        damageToContinueTaking = damage / 2;
        Console.WriteLine("Unfortunately, shamblers only takes half damage from cold.");
        return true;
      }
      if (damageType == DamageType.Heat)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("The shambler's too wet and slimy to be affected by fire.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Only blunt weapons are zeroed. Sharp weapons and all other damage pass unchanged.
    /// </summary>
    private bool GiantSlug_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null && w.Blunt)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Your blunt weapon bounces ineffectually off its thick, rubbery hide.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Cold is zeroed. Everything else passes.
    /// </summary>
    private bool Spectre_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                            Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("Cold has no effect on spectres.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// While the trapper is latched on, any weapon deals nothing. Otherwise heat and cold are
    /// halved and rounded down.
    /// </summary>
    private bool Trapper_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                            Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (w != null && monster.latchedOntoTarget)
      {
        damageToContinueTaking = 0;
        Console.WriteLine("You are being eaten by a giant slab of linoleum.");
        Console.WriteLine("There's no elbow room for you to swing your weapon effectively.");
        return true;
      }
      if (damageType == DamageType.Heat || damageType == DamageType.Cold)
      {
        damageToContinueTaking = damage / 2;
        Console.WriteLine("Unfortunately, trappers only take half damage from fire and cold.");
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    private bool WillOWisp_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      // Any damage type other than Normal, or any spell, deals nothing. This applies to every listed
      // spell, including the ones named in the message.
      if (damageType != DamageType.Normal || spell != null)
      {
        Console.WriteLine("The only spells a will-o-the-wisp is affected by are");
        Console.WriteLine("protection from evil, magic missile, and maze.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Heat and cold are zeroed, and electricity is halved and rounded down. Other types pass.
    /// </summary>
    private bool Xorn_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                         Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Heat)
      {
        Console.WriteLine("Xorns neither get hot nor cold.  They're made of rock.");
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType == DamageType.Electricity)
      {
        Console.WriteLine("Xorns take only half damage from electrical attacks.");
        damageToContinueTaking = damage / 2;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Only the Normal damage type gets through, whether or not a spell or weapon caused it.
    /// </summary>
    private bool Ghost_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                          Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType != DamageType.Normal)
      {
        Console.WriteLine("Ghosts can only be affected by spells if the caster is ethereal.");
        Console.WriteLine("Are you ethereal?  I didn't think so.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Any spell is zeroed first. After that, a hit from an attacker monster or from a blunt weapon
    /// passes in full. Sharp weapons and any other source are zeroed.
    /// </summary>
    private bool ClayGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (spell != null)
      {
        Console.WriteLine("There are only 3 spells that affect clay golems.  This isn't one of them.");
        damageToContinueTaking = 0;
        return true;
      }
      if (attacker != null || (w != null && w.Blunt))
      {
        damageToContinueTaking = damage;
        return true;
      }
      Console.WriteLine("Only blunt magical weapons affect clay golems.");
      damageToContinueTaking = 0;
      return true;
    }

    /// <summary>
    /// Cold and electricity are halved and rounded down. All else passes.
    /// </summary>
    private bool Vampire_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                            Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Electricity)
      {
        Console.WriteLine("Vampires only take half damage from cold or electricity.");
        damageToContinueTaking = damage / 2;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Electricity is zeroed. Everything else passes.
    /// </summary>
    private bool StormGiant_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Electricity)
      {
        Console.WriteLine("Storm giants control lightning.  You didn't think THAT would hurt him, did you?");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Any spell is zeroed, whatever its damage type. Weapons and other sources pass.
    /// </summary>
    private bool StoneGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                               Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (spell != null)
      {
        Console.WriteLine("There are only 3 spells that affect stone golems.  This isn't one of them.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Electricity deals nothing but sets the game-level roundsSlowed counter to 3. Heat is checked
    /// before the spell test, so even a heat spell heals by the full damage amount, not per die,
    /// capped at MaxHP. Any other spell is zeroed.
    /// </summary>
    private bool IronGolem_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                              Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Electricity)
      {
        Console.WriteLine("The electricity doesn't hurt the golem, but does slow it down.");
        roundsSlowed = 3;
        damageToContinueTaking = 0;
        return true;
      }
      if (damageType == DamageType.Heat)
      {
        Console.WriteLine("You pusillanimous peabrained pile of pulchritude!  Fire HEALS iron golems!");
        monster.HitPoints += damage;
        if (monster.HitPoints > monster.MaxHP)
        {
          monster.HitPoints = monster.MaxHP;
        }
        damageToContinueTaking = 0;
        return true;
      }
      if (spell != null)
      {
        Console.WriteLine("Iron golems are immune to all non-electrical spells.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Cold and electricity are zeroed. Everything else passes.
    /// </summary>
    private bool Lich_TakeDamageDelegate(Monster monster, int damage, DamageType damageType, int damageDice,
                                         Weapon w, int toHitDieRoll, Spell spell, out int damageToContinueTaking, Monster attacker)
    {
      if (damageType == DamageType.Cold || damageType == DamageType.Electricity)
      {
        Console.WriteLine("Liches are immune to cold and electricity, you know.");
        damageToContinueTaking = 0;
        return true;
      }
      damageToContinueTaking = damage;
      return true;
    }

    /// <summary>
    /// Picks a starting value step from a d100 roll. It then rolls d10 repeatedly: some results end
    /// the loop with the value doubled, raised, kept or lowered, and others shift the step up or
    /// down and roll again. Results 2 to 8 always return, so each pass has a 7 in 10 chance of
    /// ending.
    /// </summary>
    public static double GenerateGem()
    {
      double[] master = new double[] { 0.05, 0.1, 0.2, 1.0, 5.0, 10.0, 50.0, 100.0, 500.0,
                                       1000.0, 5000.0, 10000.0, 25000.0, 50000.0, 100000.0,
                                       250000.0, 500000.0, 1000000.0 };
      int index;
      int j;

      // The d100 maps to steps 5 to 10. For example, a roll of 60 gives index 7, and a plain
      // result then returns 100.0.
      j = rnd.Next(1, 101);
      if (j <= 25)
      {
        index = 5;
      }
      else if (j <= 50)
      {
        index = 6;
      }
      else if (j <= 70)
      {
        index = 7;
      }
      else if (j <= 90)
      {
        index = 8;
      }
      else if (j <= 99)
      {
        index = 9;
      }
      else
      {
        index = 10;
      }

      int adjust = 0;
      for (;;)
      {
        int roll = rnd.Next(1, 11);
        switch (roll)
        {
          case 1:
            // Moving up requires adjust to be 0 or more. Once a gem has moved down it can never
            // move up. Up to 7 steps are allowed, and the index is capped at 17, the last entry.
            if (adjust >= 0 && adjust < 7 && index < 17)
            {
              index++;
              adjust++;
            }
            break;
          case 2:
            // double value
            return master[index] * 2.0;
          case 3:
            // adjusted up 10% to 60% (additive).
            return master[index] * (1.0 + rnd.Next(1, 7) * 0.1);
          case 4:
          case 5:
          case 6:
          case 7:
          case 8:
            // normal
            return master[index];
          case 9:
            // adjusted down 10 to 40% (additive).
            if (adjust <= 0)
            {
              // rnd.Next(1, 5) gives 1 to 4, so the factor is 0.9 down to 0.6. A gem that has
              // already moved up rerolls here instead.
              return master[index] * (1.0 - rnd.Next(1, 5) * 0.1);
            }
            break;
          case 10:
            // bad luck.
            if (adjust <= 0 && adjust > -5)
            {
              if (index > 0)
              {
                index--;
                adjust--;
              }
            }
            break;
        }
      }
    }
  }
}
