/*
 * Spell handlers for part of the player's spell list, each taking the cast Spell and either
 * printing flavour text or changing the monsters in the current fight, the player's lasting
 * effects, or room movement. Many of the handlers share the same pattern: only monsters with
 * playerCharacterFriendlyRoundsRemaining at or below zero count as foes; a pass over the foes lets
 * any one of them cancel the spell through DispelMagic; then the effect is applied. Immunity
 * checks run as an if/else chain, so the first matching message wins and the later checks are
 * skipped. Damage loops walk a copy of monsters, so changes that damage makes to that list cannot
 * break the loop. Most handlers return true, but IceStorm, Shout, WallOfFire and WallOfIce return
 * false as soon as TakeDamage does, skipping the remaining monsters.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
  public partial class MasterGame
  {
    public bool Cast_Suggestion(Spell spell)
    {
      // The target is chosen before any checks, so the immunity chain below decides what happens
      // to that one monster.
      Monster target = ChooseTarget(false, null, false);
      if (target.Name == "gray ooze")
        Console.WriteLine("Spells do not harm gray ooze.  And they're not terribly open to suggestion.");
      else if (target.Name == "rakshasa")
        Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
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
        Console.WriteLine("The " + target.FullName + " is too stupid to understand you.");
      else if (target.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0) + target.dolorPenalty, DamageType.Normal))
        Console.WriteLine("Ooh, too bad, the " + target.FullName + " made its saving throw.");
      else
      {
        Console.WriteLine("You suggest that Mr. Green and Miss Scarlet did it in the lounge with the rope");
        Console.WriteLine("and the candlestick.  The " + target.FullName + " runs off toward the lounge");
        Console.WriteLine("to check.");
        // Only foes other than the target may dispel. The suggestion message has already been
        // printed, so a dispel cancels the flight after the fact.
        foreach (Monster monster in monsters)
          if (monster != target && monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
          {
            Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels the suggestion!");
            return true;
          }
        target.Flee();
      }
      return true;
    }

    public bool Cast_Tongues(Spell spell)
    {
      // Both branches only print text. Nothing in game state changes, reversed or not.
      if (spell.Reversed)
      {
        // A single monster is addressed by name; any other count gets the group message.
        if (monsters.Count == 1)
        {
          Console.WriteLine("The " + monsters[0].FullName + " can no longer understand you.");
        }
        else
        {
          Console.WriteLine("The monsters can no longer understand you.  Or each other.");
          Console.WriteLine("They don't need coordination to kill you, however.");
        }
      }
      else
      {
        Console.WriteLine("You can now understand what the monsters are saying.");
        Console.WriteLine("It's several variants on \"Let's kill the intruder!\".");
      }
      return true;
    }

    public bool Cast_WindWall(Spell spell)
    {
      // monsters[0] is the only monster used. Nothing else is read or changed.
      Console.WriteLine("What, are you trying to look under the " + monsters[0].FullName + "'s skirt?  Perv.");
      return true;
    }

    public bool Cast_CharmMonster(Spell spell)
    {
      // Three rolled caps, one per hit-dice band. The highest level seen so far picks the band: 4
      // or more allows 1 charm, 3 allows the d2 roll, 2 allows the d4 roll, and 1 or less allows
      // the d4x2 roll.
      int hd1to12min = DieRoll(DieType.d4x2);
      int hdLess9orMinus = DieRoll(DieType.d4);
      int hd9or10 = DieRoll(DieType.d2);
      int highestHitDice = 0;
      int numberCharmed = 0;
      do
      {
        Monster target = ChooseTarget(true, null, false);
        if (target == null) break;
        // highestHitDice only rises, so a stronger target can shrink the cap after weaker ones
        // were counted. For example, with 2 already counted, a level 3 target against a d2 roll of
        // 1 is refused here.
        if (highestHitDice < target.Level)
          highestHitDice = target.Level;
        // This test runs before any immunity or save check, so a target that would exceed the cap
        // is refused before anything else is tried on it.
        if ((highestHitDice >= 4 && numberCharmed >= 1) || (highestHitDice == 3 && numberCharmed >= hd9or10) || (highestHitDice == 2 && numberCharmed >= hdLess9orMinus) || ((highestHitDice <= 1) && numberCharmed >= hd1to12min))
        {
          Console.WriteLine("Sorry, a " + target.FullName + " would put you over the spell's level limits");
          break;
        }
        if (target.Category == MonsterCategory.Undead || target.Category == MonsterCategory.Demon || target.Category == MonsterCategory.Devil)
          Console.WriteLine("Charm monster only affects living creatures.  Which a " + target.Name + " isn't.");
        else if (target.Name == "doppleganger")
          Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
        else if (target.Name == "banshee")
          Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
        else if (target.Name == "night hag")
          Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
        else if (target.Name == "mezzodaemon")
          Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
        else if (target.Name == "elf" && rnd.Next(1, 11) > 1)
          Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
        else if (target.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0) + target.dolorPenalty, DamageType.Normal))
          Console.WriteLine("The lucky so-and-so, (s)he made his/her saving throw!");
        else
        {
          // Success has two outcomes: if no other foe remains, the charmed monster leaves the
          // fight; otherwise it joins the player permanently, unless a dispel stops it.
          Console.WriteLine("You have successfully charmed a " + target.FullName + "!");
          Monster anotherMonster = null;
          // This finds the first foe other than the target, so the charmed monster has someone to
          // be turned against.
          foreach (Monster monster in monsters)
            if (monster != target && monster.playerCharacterFriendlyRoundsRemaining <= 0)
            {
              anotherMonster = monster;
              break;
            }
          if (anotherMonster == null)
          {
            Console.WriteLine("It stares at you, picks its nose, suddenly realizes how incredibly");
            Console.WriteLine("hungry it is for having waited YEARS in this dungeon just to trounce");
            Console.WriteLine("on a passing adventurer, and leaves.");
            target.Flee();
          }
          else
          {
            Console.WriteLine("You immediately command him/her to attack his/her comrade.");
            foreach (Monster monster in monsters)
              if (monster != target && monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
              {
                Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels the charm!");
                return true;
              }
            // int.MaxValue makes the friendship last for every countable round, not for a set
            // number.
            target.MakeFriendly(int.MaxValue);
          }
        }
        // The count rises after immunities and made saves too, so the caps limit attempts, not
        // successes.
        ++numberCharmed;
        // The same cap test is repeated after counting, so the loop ends as soon as the current
        // band is full.
        if ((highestHitDice >= 4 && numberCharmed >= 1) || (highestHitDice == 3 && numberCharmed >= hd9or10) || (highestHitDice == 2 && numberCharmed >= hdLess9orMinus) || ((highestHitDice <= 1) && numberCharmed >= hd1to12min))
          break;
      } while (highestHitDice > 1 || numberCharmed < hd1to12min);
      return true;
    }

    public bool Cast_Confusion(Spell spell)
    {
      // The base number of creatures affected is d4x2 for druids and d8x2 for other classes.
      int hdLimit = (spell.SpellClass == CharClass.Druid ? DieRoll(DieType.d4x2) : DieRoll(DieType.d8x2));
      int highestHitDice = 0;
      int numberAffected = 0;
      Console.WriteLine("\"Logic is a wreath of pretty flowers, which smell bad.\"");
      // first loop just checks for dispelling magic
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
        {
          Console.WriteLine("Unfortunately, " + MonsterFullNameWithOrdinal(monster, false) + " dispelled your confusion.");
          return true;
        }
      // second loop confuses the monsters
      List<Monster> monsterListCopy = new List<Monster>(monsters);
      // Gray ooze and rakshasa are skipped without a message and do not count toward the limit.
      foreach (Monster monster in monsterListCopy)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name != "gray ooze" && monster.Name != "rakshasa")
        {
          if (highestHitDice < monster.Level)
            highestHitDice = monster.Level;
          int levelsAbove = 0;
          // Casters above the highest level seen so far gain one extra creature per level of
          // difference. Example: caster level 10, highest level 3 and hdLimit 9 give a limit of 9
          // + 7 = 16.
          if (spell.CasterLevel > highestHitDice)
            levelsAbove = spell.CasterLevel - highestHitDice;
          if (numberAffected >= hdLimit + levelsAbove)
          {
            Console.WriteLine("Sorry, a " + monster.FullName + " would put you over the spell's level limits");
            break;
          }
          Console.Write(MonsterFullNameWithOrdinal(monster, true) + " ");
          // The -2 is a save modifier for the monster. Only a failed save counts toward
          // numberAffected.
          if (monster.SaveVsMagic(-2, DamageType.Normal))
            Console.WriteLine("made its saving throw.");
          else
          {
            // On a d100 roll, 1-10 makes the monster flee, 11-60 stops it attacking unless
            // attacked, 61-80 turns it against its allies, and 81-100 has no effect but still
            // counts.
            int effect = rnd.Next(1, 101);
            if (effect <= 10)
            {
              Console.WriteLine("wanders away confused.");
              monster.Flee();
            }
            else if (effect <= 60)
            {
              Console.WriteLine("stands around confused.");
              monster.cantAttackUnlessAttacked = true;
            }
            else if (effect <= 80)
            {
              Console.WriteLine("turns and attacks its comrades!");
              monster.MakeFriendly(int.MaxValue);
            }
            else
              Console.WriteLine("continues attacking you.  Too bad.");
            ++numberAffected;
            // The limit is checked again after counting, so the loop stops without a refusal
            // message once the cap is reached exactly.
            if (numberAffected >= hdLimit + levelsAbove)
              break;
          }
        }
      return true;
    }

    public bool Cast_Dig(Spell spell)
    {
      Console.WriteLine("Unfortunately, the dungeon floor is made of stone, not dirt.");
      return true;
    }

    public bool Cast_DimensionDoor(Spell spell)
    {
      Console.WriteLine("You can teleport to:");
      Console.WriteLine("[1] the next room");
      Console.WriteLine("[2] the previous room");
      Console.WriteLine("[3] this room");
      int choice = -1;
      // The prompt repeats until the input parses and lies between 1 and 3.
      do
      {
        Console.Write("Your choice? ");
        if (!int.TryParse(Console.ReadLine(), out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 1 || choice > 3)
          Console.WriteLine("Does that look like one of the choices, " + name + " the molehead?");
      } while (choice < 1 || choice > 3);
      Console.WriteLine("BAMF!");
      // Ending the current round applies to all three choices. Choice 3 leaves forcedRoomChange
      // untouched, so the player stays in the same room.
      continueCurrentRound = false;
      // A value of 1 moves forward one room and -1 moves back one.
      if (choice == 1)
        forcedRoomChange = 1;
      else if (choice == 2)
        forcedRoomChange = -1;
      return true;
    }

    public bool Cast_EnchantedWeapon(Spell spell)
    {
      // The reversed form only prints text. The wielded weapon and pseudoweapon are left
      // unchanged.
      if (spell.Reversed)
      {
        Console.WriteLine("I have no idea what a reversed Enchanted Weapon spell would do,");
        Console.WriteLine("but hey, the 1st Edition PHB says the spell is reversible.");
      }
      else if (wielded == null)
        Console.WriteLine("You're not wielding a weapon to enchant!");
      else if (wielded.PlusForDeterminingWhatItCanHit > 0)
        Console.WriteLine("Your wielded weapon is already enchanted!");
      else
      {
        Console.WriteLine("Your " + wielded.FullName + " can now hit creatures struck only by");
        Console.WriteLine("+1 or better weapons.  Just make sure to use command L to attack.");
        // The wielded weapon itself is not changed. A separate pseudoweapon is built from its
        // fields, and the message tells the player to attack with command L to use it.
        pseudoweapon = new Weapon(wielded.Name, wielded.DieTypeVsSmallOrMedium, wielded.DieTypeVsLarge, wielded.Plus, 1, wielded.UnusualPower, wielded.Blunt, wielded.Lance, wielded.ShortOrLongSword, 0.0, wielded.Weight, false);
        // The effect lasts five rounds per caster level; for example, level 7 gives 35 rounds.
        pseudoweaponRoundsRemaining = spell.CasterLevel * 5;
      }
      return true;
    }

    void EvardsBlackTentacle_SpecialAttackVsMonster(Monster monster, Monster target, int attackOrdinal, int toHitDieRoll)
    {
      // This runs when a tentacle hits. A made save costs the target d4 damage but destroys the
      // tentacle: the tentacle is removed from monsters after the damage is dealt.
      if (target.SaveVsMagic(0, DamageType.Normal))
      {
        int damage = DieRoll(DieType.d4);
        Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " takes " + damage + " damage, destroying the tentacle.");
        target.TakeDamage(damage, DamageType.Normal, 1, null, toHitDieRoll, null, monster);
        monsters.Remove(monster);
      }
      else
      {
        int damage = DieRoll(DieType.d4x2);
        Console.WriteLine(MonsterFullNameWithOrdinal(target, true) + " takes " + damage + " damage, and is engulfed by the tentacle!");
        // latchedOntoTarget is set before the damage, so from then on the pre-attack handler
        // squeezes instead of attacking.
        monster.latchedOntoTarget = true;
        target.TakeDamage(damage, DamageType.Normal, 1, null, toHitDieRoll, null, monster);
      }
    }

    void EvardsBlackTentacle_PreAttacksSpecialActionVsMonster(Monster monster, Monster target, out bool continueAttacks)
    {
      // A latched tentacle deals d4x3 crushing damage and sets continueAttacks to false, skipping
      // its normal attacks. An unlatched tentacle attacks normally.
      if (monster.latchedOntoTarget)
      {
        continueAttacks = false;
        Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " squeezes " + MonsterFullNameWithOrdinal(target, false) + "!");
        target.TakeDamage(DieRoll(DieType.d4x3), DamageType.Normal, 3, null, 10, null, monster);
      }
      else
        continueAttacks = true;
    }

    public bool Cast_EvardsBlackTentacles(Spell spell)
    {
      Console.WriteLine("You create " + spell.CasterLevel + " rubbery, black tentacles.");
      // The hit-die type is looked up with the caster level capped at 20, but each tentacle still
      // gets the full caster level as its level.
      HitDieType hdt = Monster.HitDieTypeForLevel(spell.CasterLevel > 20 ? 20 : spell.CasterLevel);
      for (int i = 0; i < spell.CasterLevel; ++i)
      {
        // The two delegates attach the handlers above to this tentacle, tying its hits and
        // pre-attack step to those methods.
        Monster tentacle = new Monster("black tentacle", hdt, spell.CasterLevel, 4, 1, new DieType[] { 0 }, DamageType.Normal, Alignment.Neutral, 0, MonsterSize.Large, MonsterCategory.None, MonsterInitiativeType.Normal, UndeadTurningType.None, 0, 0, null, new Monster.SpecialAttackVsMonster(EvardsBlackTentacle_SpecialAttackVsMonster), null, new Monster.PreAttacksSpecialActionVsMonster(EvardsBlackTentacle_PreAttacksSpecialActionVsMonster), null, false, false, 0, 0, TreasureType.Nothing);
        tentacle.isJustASpell = true;
        tentacle.summoningSpell = spell;
        // Tentacles are friendly to the player for int.MaxValue rounds. They are marked as spell
        // effects and linked to the spell that made them.
        tentacle.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
        // The tentacle is added to the fight before it gets a target.
        AddMonsterWhileInCombat(tentacle);
        AssignNewAggroTarget(tentacle);
      }
      return true;
    }

    public bool Cast_ExtensionI(Spell spell)
    {
      List<LastingEffect> castableSpells = new List<LastingEffect>();
      // Candidates are magic-user spells of level 3 or lower that have not been extended yet and
      // have a finite initial duration. With int.MaxValue the addition below would overflow.
      foreach (LastingEffect eff in lastingEffects)
        if (eff.spell != null && eff.spell.SpellClass == CharClass.MagicUser && eff.spell.SpellLevel <= 3 && eff.extended == LastingEffect.ExtensionType.NotExtended && eff.initialDuration < int.MaxValue)
          castableSpells.Add(eff);
      if (castableSpells.Count < 1)
      {
        Console.WriteLine("Sorry, Charlie.  You don't have any spells in effect that can be extended.");
        return true;
      }
      LastingEffect chosenId = null;
      // A single candidate is taken without asking the player.
      if (castableSpells.Count == 1)
        chosenId = castableSpells[0];
      else
      {
        Console.WriteLine("You may extend any of the following spells currently in effect:");
        for (int i = 0; i < castableSpells.Count; i++)
          Console.WriteLine("[" + (i + 1) + "] " + castableSpells[i].spell.Name + " (" + castableSpells[i].roundsRemaining + " rounds left, would be lengthened to " + (castableSpells[i].roundsRemaining + castableSpells[i].initialDuration / 2) + " rounds)");

        // The prompt repeats until a valid 1-based index is entered.
        while (chosenId == null)
        {
          Console.Write("Your choice? ");
          int choice;
          if (!int.TryParse(Console.ReadLine(), out choice))
            Console.Write("That's not right!  That's not even wrong!");
          else if (choice < 1 || choice > castableSpells.Count)
            Console.Write("That's not a choice, peabrain!");
          else
            chosenId = castableSpells[choice - 1];
        }
      }
      int oldrounds = chosenId.roundsRemaining;
      // Half of the initial duration is added, rounded down. For example, 6 rounds left with an
      // initial 15 becomes 6 + 7 = 13.
      chosenId.roundsRemaining += chosenId.initialDuration / 2;
      // Once marked as extended, the effect is left out of the candidate list on later casts.
      chosenId.extended = LastingEffect.ExtensionType.Extended50Percent;
      Console.WriteLine(chosenId.spell.Name + " will now last for " + chosenId.roundsRemaining + " more rounds (instead of " + oldrounds + ").");
      return true;
    }

    public bool Cast_FireCharm(Spell spell)
    {
      Console.WriteLine("Your torchlight flares up into a brilliant, hypnotic dancing flame.");
      // Unlike Suggestion, this save uses only dolorPenalty, with no robe modifier. Foes that fail
      // stop attacking unless attacked.
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
          if (monster.Name == "gray ooze")
            Console.WriteLine("Spells do not harm gray ooze.");
          else if (monster.Name == "rakshasa")
            Console.WriteLine("Spells below 8th level do not affect rakshasas.");
          else if (monster.Name == "doppleganger")
            Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
          else if (monster.Name == "banshee")
            Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
          else if (monster.Name == "night hag")
            Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
          else if (monster.Name == "mezzodaemon")
            Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
          else if (monster.Category == MonsterCategory.Undead)
            Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
          else if (monster.Name == "elf" && rnd.Next(1, 11) > 1)
            Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
          else if (monster.SaveVsMagic(monster.dolorPenalty, DamageType.Normal))
            Console.WriteLine("Ooh, too bad, the " + monster.FullName + " made its saving throw.");
          else
          {
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " stares transfixed at the pretty flames.  Ooh, ahh!");
            monster.cantAttackUnlessAttacked = true;
          }
      return true;
    }

    public bool Cast_FireShield(Spell spell)
    {
      Console.Write("Cast the cold-flames variant of this spell instead");
      if (Program.YesNo())
      {
        Console.Write("You surround yourself with cold blue-violet damaging flames.");
        // The cold variant is recorded only by renaming the spell before it is stored as a lasting
        // effect.
        spell.Name = "cold fire shield";
      }
      else
        Console.Write("You surround yourself with hot blue-green damaging flames.");
      // The effect lasts 2 rounds plus one per caster level.
      PutInLastingSpellsOnce(spell, 2 + spell.CasterLevel, null, 0);
      return true;
    }

    public bool Cast_Fumble(Spell spell)
    {
      Console.WriteLine("You fire your solidifed-milkfat-powered klutz ray at your attackers.");
      bool creaturesFell = false;
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
          if (monster.Name == "gray ooze")
            Console.WriteLine("Spells do not harm gray ooze.");
          else if (monster.Name == "rakshasa")
            Console.WriteLine("Spells below 8th level do not affect rakshasas.");
          else if (monster.SaveVsMagic(0, DamageType.Normal))
          {
            // A made save still slows the monster. If the monster is hasted, the haste is
            // cancelled instead of slowing it.
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " made its saving throw and is only slowed.");
            if (monster.roundsHasted > 0)
              monster.roundsHasted = 0;
            else if (monster.roundsSlowed < spell.CasterLevel)
              monster.roundsSlowed = spell.CasterLevel;
          }
          else
          {
            Console.WriteLine(MonsterFullNameWithOrdinal(monster, true) + " has fallen and it can't get up!");
            creaturesFell = true;
            if (monster.roundsUnableToAct < spell.CasterLevel)
              monster.roundsUnableToAct = spell.CasterLevel;
          }
      // The sound plays at most once per cast, however many creatures fell.
      if (creaturesFell)
        Program.PlayAudioFile("WahWah.mid", true);
      return true;
    }

    public bool Cast_IceStorm(Spell spell)
    {
      Console.WriteLine("Hailstones beat down upon the monsters, like a great rain of ping pong balls");
      Console.WriteLine("(except a lot heavier than ping pong balls, and Mr. Moose is nowhere around).");
      List<Monster> monsterListCopy = new List<Monster>(monsters);
      foreach (Monster monster in monsterListCopy)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
        {
          // d10x3 damage, with 3 passed as the dice count.
          int damage = DieRoll(DieType.d10x3);
          // A false result from TakeDamage is passed straight back, and the remaining monsters
          // take no damage.
          if (!monster.TakeDamage(damage, DamageType.Normal, 3, null, 10, spell, null))
            return false;
        }
      return true;
    }

    public bool Cast_LeomundsSecureShelter(Spell spell)
    {
      // The size is 30 square feet per caster level; level 9 gives 270. Only text is printed.
      Console.WriteLine("You finish creating a " + (spell.CasterLevel * 30) + " square foot stone lodge,");
      Console.WriteLine("furnished with all the accoutrements of home.  It is glorious.");
      Console.WriteLine("Pity it'll only last for " + spell.CasterLevel + " hours and");
      Console.WriteLine("then evaporate.  Maybe you can list it on the real estate market by then.");
      return true;
    }

    public bool Cast_MagicMirror(Spell spell)
    {
      Console.WriteLine("I refuse to believe you got through the full 1 hour casting time without being");
      Console.WriteLine("attacked.  You must have cheated.  Cheater.");
      return true;
    }

    public bool Cast_Massmorph(Spell spell)
    {
      // The player's race indexes races to name the character in the message.
      Console.WriteLine("\"Hey, where did that " + races[(int)race].name + " go?  All I see here is a cedar.\"");
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
        {
          Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!  \"Oh, there you are!\"");
          return true;
        }
      // Only foes with no aggroTarget stop attacking. Foes already targeting someone keep
      // fighting.
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.aggroTarget == null)
          monster.cantAttackUnlessAttacked = true;
      return true;
    }

    public bool Cast_MonsterSummoningII(Spell spell)
    {
      string monsterNameToSummon;
      // d100 picks the creature type: 1-15 giant centipede, 16-25 lemure, 26-45 gnoll, 46-60
      // stirge, 61-75 giant toad, 76-100 troglodyte.
      int roll = rnd.Next(1, 101);
      if (roll <= 15) monsterNameToSummon = "giant centipede";
      else if (roll <= 25) monsterNameToSummon = "lemure";
      else if (roll <= 45) monsterNameToSummon = "gnoll";
      else if (roll <= 60) monsterNameToSummon = "stirge";
      else if (roll <= 75) monsterNameToSummon = "giant toad";
      else monsterNameToSummon = "troglodyte";
      // The d6 count applies to the single type chosen, so every summoned creature is of the same
      // kind.
      int number = DieRoll(DieType.d6);
      if (number == 1)
        Console.WriteLine("You summon a " + monsterNameToSummon + "!");
      else
        Console.WriteLine("You summon " + number + " " + Plural(monsterNameToSummon) + "!");
      MonsterCatalogEntry monsterId = FindMonsterTypeByName(monsterNameToSummon);
      for (int i = 0; i < number; ++i)
      {
        Monster summoned = new Monster(monsterId, true);
        // Summoned creatures serve the player for 3 rounds plus one per caster level, then the
        // count runs down.
        summoned.playerCharacterFriendlyRoundsRemaining = 3 + spell.CasterLevel;
        AddMonsterWhileInCombat(summoned);
        AssignNewAggroTarget(summoned);
      }
      return true;
    }

    public bool Cast_OtilukesResilientSphere(Spell spell)
    {
      Monster target = ChooseTarget(false, null, false);
      if (target.Name == "gray ooze")
        Console.WriteLine("Spells do not harm gray ooze.");
      else if (target.Name == "rakshasa")
        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
      else if (target.SaveVsMagic(0, DamageType.Normal))
        Console.WriteLine("Too bad, the " + target.FullName + " made its saving throw.");
      else
      {
        Console.WriteLine("You encase the " + target.FullName + " inside a " + spell.CasterLevel + " foot diameter hamster ball.");
        // The dispel pass runs after the success message, and any foe may dispel it.
        foreach (Monster monster in monsters)
          if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
          {
            Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
            return true;
          }
        Console.WriteLine("Dejected, the creature slowly and sadly rolls away.");
        // Like Suggestion, a trapped target leaves the fight rather than being destroyed.
        target.Flee();
      }
      return true;
    }

    public bool Cast_PolymorphOther(Spell spell)
    {
      Monster target = ChooseTarget(false, null, false);
      if (target.Name == "gray ooze")
        Console.WriteLine("Spells do not harm gray ooze.");
      else if (target.Name == "rakshasa")
        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
      else if (target.SaveVsMagic(IsWearingARobeOfTheArchmagi ? -4 : 0, DamageType.Normal))
        Console.WriteLine("Too bad, the " + target.FullName + " made its saving throw.");
      else
      {
        Console.WriteLine("You turn the " + target.FullName + " into a frog.");
        // The target itself cannot dispel its own transformation; only other foes can.
        foreach (Monster monster in monsters)
          if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster != target && monster.DispelMagic(spell.CasterLevel))
          {
            Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
            return true;
          }
        Console.WriteLine("Then, you step on it.");
        // The target is defeated outright, with no damage roll.
        target.Vanquished();
      }
      return true;
    }

    public bool Cast_PolymorphSelf(Spell spell)
    {
      // The d12 roll is used only as the amount of healing.
      int roundsForWhichYouAreStoned = DieRoll(DieType.d12);
      Console.WriteLine("You turn yourself into a moss-covered three-handled family gradunza.");
      Console.WriteLine("Since this doesn't help you, you change back, which heals " + roundsForWhichYouAreStoned + " damage.");
      HealDamage(roundsForWhichYouAreStoned);
      return true;
    }

    public bool Cast_RarysMnemonicEnhancer(Spell spell)
    {
      Console.WriteLine("Which 3rd-level spell would you like to (re)memorize?");
      // Index 2 of spellCatalogMagicUser holds the 3rd-level list. The menu numbers from 1, so the
      // chosen entry is at choice - 1.
      for (int i = 0; i < spellCatalogMagicUser[2].Length; i++)
        Console.WriteLine("[" + (i + 1) + "] " + spellCatalogMagicUser[2][i].name);
      int choice = 0;
      do
      {
        Console.Write("Your choice? ");
        if (!int.TryParse(Console.ReadLine(), out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 1 || choice > spellCatalogMagicUser[2].Length)
          Console.WriteLine("Does that look like one of the choices, " + name + " the knucklehead?");
      } while (choice < 1 || choice > spellCatalogMagicUser[2].Length);
      SpellCatalogEntry spellCatEntry = spellCatalogMagicUser[2][choice - 1];
      bool reverse = false;
      // The reverse prompt appears only for catalogue entries marked reversible.
      if (spellCatEntry.reversible)
      {
        Console.Write("Use the reverse of this spell, \"" + spellCatEntry.reversedName + "\", instead");
        reverse = Program.YesNo();
      }
      // The new 3rd-level spell keeps this spell's caster level and casting class, and is added to
      // the player's prepared spells.
      Spell newSpell = new Spell(spellCatEntry, CharClass.MagicUser, 3, spell.CasterLevel, reverse, spell.CastingClass);
      spells.Add(newSpell);
      Console.WriteLine("You add that 3rd level spell, at the cost of casting this 4th level spell.");
      Console.WriteLine("(Plus the cost in material components.)");
      return true;
    }

    public bool Cast_Shout(Spell spell)
    {
      if (castShoutThisAdventure)
      {
        Console.WriteLine("You can't cast shout more than once per day.  You might deafen yourself.");
        return true;
      }
      // The flag is set before any damage is dealt, so even a cast cut short by a false result
      // from TakeDamage counts as the one use.
      castShoutThisAdventure = true;
      Console.WriteLine("EEEEEEEEEEEEE!");
      Program.PlayAudioFile("Shrieker.mid", true);
      List<Monster> monsterListCopy = new List<Monster>(monsters);
      foreach (Monster monster in monsterListCopy)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
        {
          Console.Write(MonsterFullNameWithOrdinal(monster, true) + " ");
          if (monster.Name == "gray ooze")
            Console.WriteLine("is not harmed by spells.");
          else if (monster.SaveVsMagic(0, DamageType.Normal))
            Console.WriteLine("made its saving throw.");
          else
          {
            // d6x2 damage with a dice count of 2. Gray ooze and foes that make their save take
            // none.
            int damage = DieRoll(DieType.d6x2);
            Console.WriteLine("takes " + damage + " damage and is deafened!");
            if (!monster.TakeDamage(damage, DamageType.Normal, 2, null, 10, spell, null))
              return false;
          }
        }
      return true;
    }

    public bool Cast_Stoneskin(Spell spell)
    {
      Console.WriteLine("Your skin becomes as tough as stone!");
      Console.WriteLine("And will remain so until right after the next time you're hit.");
      // int.MaxValue is passed as the duration instead of a round count. ExtensionI never offers
      // such effects.
      PutInLastingSpellsOnce(spell, int.MaxValue, null, 0);
      return true;
    }

    public bool Cast_WallOfFire(Spell spell)
    {
      Console.WriteLine("You conjure a wall of flames between yourself and the monsters.");
      // A dispel by any foe cancels the whole wall before anyone is burned.
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
        {
          Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
          return true;
        }
      Console.WriteLine("All the monsters have to burn their tootsies to get to you.");
      List<Monster> monsterListCopy = new List<Monster>(monsters);
      foreach (Monster monster in monsterListCopy)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
        {
          // Druids roll d8x8 and other classes d6x6. The caster level is added and undead take
          // double. For example, a roll of 21 at level 10 deals 31, or 62 to undead.
          DieType dieType = (spell.SpellClass == CharClass.Druid ? DieType.d8x8 : DieType.d6x6);
          int damage = DieRoll(dieType) + spell.CasterLevel;
          if (monster.Category == MonsterCategory.Undead)
            damage *= 2;
          // DieRollNumberOfDice gives TakeDamage the die count that matches the chosen die type,
          // and Heat is passed as the damage type.
          if (!monster.TakeDamage(damage, DamageType.Heat, DieRollNumberOfDice(dieType), null, 10, spell, null))
            return false;
        }
      return true;
    }

    public bool Cast_WallOfIce(Spell spell)
    {
      Console.WriteLine("You conjure a great sheet of ice over the monsters' heads, which falls and");
      Console.WriteLine("shatters upon them like hailstones.  (Or ping pong balls.)");
      List<Monster> monsterListCopy = new List<Monster>(monsters);
      foreach (Monster monster in monsterListCopy)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
        {
          // Same damage as Ice Storm: d10x3 with 3 dice, stopping early if TakeDamage returns
          // false.
          int damage = DieRoll(DieType.d10x3);
          if (!monster.TakeDamage(damage, DamageType.Normal, 3, null, 10, spell, null))
            return false;
        }
      return true;
    }

    public bool Cast_WizardEye(Spell spell)
    {
      Console.WriteLine("An invisible eyeball now floats in front of you.");
      Console.WriteLine("It still can't see through magical darkness, though.");
      return true;
    }

    public bool Cast_AiryWater(Spell spell)
    {
      Console.WriteLine("You create an air bubble around yourself, allowing you to breathe under water.");
      Console.WriteLine("Pity it doesn't stop water elementals.");
      return true;
    }

    public bool Cast_Avoidance(Spell spell)
    {
      // Both branches only print text. No game state changes.
      if (spell.Reversed)
      {
        Console.WriteLine("A loose wall stone is inexorably drawn toward you.");
        Console.WriteLine("It is now stuck to your side.");
      }
      else
      {
        Console.WriteLine("No one in this room can come near that section of the wall, now!");
        Console.WriteLine("You pat yourself on the back for your inimitable prowess.");
      }
      return true;
    }

    public bool Cast_BigbysInterposingHand(Spell spell)
    {
      Console.WriteLine("You create a giant hand between yourself and your enemies.");
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spell.CasterLevel))
        {
          Console.WriteLine("But " + MonsterFullNameWithOrdinal(monster, false) + " dispels it!");
          return true;
        }
      Console.WriteLine("So long as you don't attack any of the monsters here, they can't get to you.");
      // Like Massmorph, only foes with no aggroTarget are held back. A rakshasa among them is
      // reported and left able to attack.
      foreach (Monster monster in monsters)
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.aggroTarget == null)
          if (monster.Name == "rakshasa")
            Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
          else
            monster.cantAttackUnlessAttacked = true;
      return true;
    }
  }
}
