using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        // The 7th-level magic-user spells that the catalog in MasterGame.SpellCatalogs.cs hands
        // out. Each returns false only when the player dies.

        public bool Cast_LimitedWish(Spell spell)
        {
            // A foe can only be wished away while a hostile monster is here to be chosen.
            bool foeHere = false;
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    foeHere = true;
                    break;
                }
            }

            Console.WriteLine("You may wish:");
            Console.WriteLine("[1] to be healed");
            Console.WriteLine("[2] that the harm of the last round had never happened");
            if (foeHere)
                Console.WriteLine("[3] that a foe of modest power were gone");
            Int32 choices = (foeHere ? 3 : 2);
            Int32 choice = 0;
            // choice starts at 0 so that the prompt runs at least once.
            while (choice < 1 || choice > choices)
            {
                Console.Write("Your choice? ");
                if (!Int32.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (choice < 1 || choice > choices)
                    Console.WriteLine("Does that look like one of the choices, " + this.name + " the wormhead?");
            }

            switch (choice)
            {
                case 1:
                    // A limited wish heals as the heal spell does: all but 1d4 points.
                    Console.WriteLine("Your wounds close up, all but a few scratches.");
                    HealAllDamageExcept(DieRoll(DieType.d4));
                    break;
                case 2:
                    // The game keeps no record of which wounds came in which round, so the last
                    // wound taken stands for the round's harm, along with being slowed, dazzled
                    // or weakened.
                    Console.WriteLine("Reality shifts back a few seconds...");
                    if (injuries.Count > 0)
                    {
                        Console.WriteLine("The last blow you took (" + injuries[injuries.Count - 1].damage + " damage) never landed.");
                        injuries.RemoveAt(injuries.Count - 1);
                    }
                    else
                        Console.WriteLine("... but you weren't hurt to begin with.");
                    if (roundsSlowed > 0 || roundsFlashed > 0 || strengthDrained > 0)
                    {
                        Console.WriteLine("And whatever slowed, blinded or weakened you never happened either.");
                        roundsSlowed = 0;
                        roundsFlashed = 0;
                        strengthDrained = 0;
                    }
                    break;
                case 3:
                    Monster mon = ChooseTarget(false, null, false);
                    if (mon.Name == "gray ooze")
                        Console.WriteLine("Spells do not harm gray ooze.");
                    else if (mon.Name == "rakshasa")
                        Console.WriteLine("Spells below 8th level do not affect rakshasas.");
                    // A foe of modest power is one of 7th level or lower.
                    else if (mon.Level > 7)
                        Console.WriteLine("A " + mon.Name + " is too mighty for a limited wish to get rid of.");
                    else if (mon.SaveVsMagic(0, DamageType.Normal))
                        Console.WriteLine(MonsterFullNameWithOrdinal(mon, true) + " made its saving throw.  Too bad.");
                    else
                    {
                        Console.WriteLine("You wish " + MonsterFullNameWithOrdinal(mon, false) + " dead, and it drops on the spot.");
                        mon.Vanquished();
                    }
                    break;
            }
            return true;
        }

        public bool Cast_MassInvisibility(Spell spell)
        {
            Console.WriteLine("You and everyone fighting on your side wink out of sight.");

            // As with invisibility, one hostile monster that sees through it or dispels it ends
            // the spell for everyone.
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining > 0)
                    continue;
                bool negatePenalties;
                if (mon.DetectInvisible(out negatePenalties))
                    return true;
                else if (mon.DispelMagic(spell.CasterLevel))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(mon, false) + " dispels it!");
                    return true;
                }
            }

            Console.WriteLine("Every monster here loses track of you.  So long as you don't attack any of");
            Console.WriteLine("them, they won't see through your invisibility.");
            foreach (Monster mon in monsters)
            {
                // Friendly monsters turn invisible, so whatever attacks them does so at a penalty.
                if (mon.playerCharacterFriendlyRoundsRemaining > 0)
                    mon.invisible = true;
                // A monster already fighting one of your allies keeps at it.
                else if (mon.aggroTarget == null)
                    mon.cantAttackUnlessAttacked = true;
            }
            return true;
        }

        public bool Cast_MonsterSummoningV(Spell spell)
        {
            // The creature comes from the 5th-level wandering monster table; the number appearing
            // there is not used, since the spell always brings 1-2.
            DieType nominalNumberAppearing;
            string monsteratified = Monster.MonsterLevelV(out nominalNumberAppearing);

            Int32 howMany = DieRoll(DieType.d2);
            if (howMany == 1)
                Console.WriteLine("You summon a " + monsteratified + "!");
            else
                Console.WriteLine("You summon " + howMany + " " + Plural(monsteratified) + "!");

            MonsterCatalogEntry mct = FindMonsterTypeByName(monsteratified);
            for (Int32 n = 0; n < howMany; n++)
            {
                Monster mon = new Monster(mct, true);
                // Summoned creatures stay friendly for caster level + 6 rounds, one more than
                // monster summoning IV gives.
                mon.playerCharacterFriendlyRoundsRemaining = spell.CasterLevel + 6;
                AddMonsterWhileInCombat(mon);
                AssignNewAggroTarget(mon);
            }
            return true;
        }

        public bool Cast_MordenkainensMagnificentMansion(Spell spell)
        {
            Console.WriteLine("A shimmering door opens in the air.  You step through it into a magnificent");
            Console.WriteLine("mansion, and the door closes behind you before the monsters can follow.");
            // any hostile monster may dispel the door before it closes.
            foreach (Monster defender in monsters)
            {
                if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                && (defender.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it, and you're still in the fight!");
                    return true;
                }
            }
            Console.WriteLine("Dozens of unseen servants bring you a feast for a hundred, and you sleep in");
            Console.WriteLine("a feather bed for " + spell.CasterLevel + " hours.  You wake up with all your hit points back.");
            HealDamage(MaxHP - HP);
            // The mansion lasts an hour per caster level; by the time it puts you back in the room,
            // the monsters and your allies alike have long since wandered off.
            Console.WriteLine("When the mansion fades away, the monsters have gotten bored and left.");
            monsters.Clear();
            return true;
        }

        public bool Cast_MordenkainensSword(Spell spell)
        {
            Console.WriteLine("A shimmering sword of force appears, and slashes at your enemy of its own accord!");
            Monster whom = ChooseTarget(false);

            // The sword is a pseudoweapon like the flame blade, lasting one round per caster level.
            // Its spellThatCreatedIt makes it strike as a fighter of half the caster's level (see
            // StrengthAdjustedTHAC0). It deals 5-20 damage to anything, and its force can hit
            // creatures that only a +3 weapon hurts.
            pseudoweapon = new Weapon("Mordenkainen's sword", DieType.d4x5, DieType.d4x5, 0, 3, Weapon.SpecialPower.MordenkainensSword, false, false, false, 0.0, 0, false);
            pseudoweapon.spellThatCreatedIt = spell;
            pseudoweaponRoundsRemaining = spell.CasterLevel;

            // The attack result is passed straight back, as for the flame blade.
            return whom.GetAttackedWithWeapon(pseudoweapon);
        }

        public bool Cast_PhaseDoor(Spell spell)
        {
            Console.WriteLine("A passage opens in the wall, through which only you can pass.  It leads to:");
            Console.WriteLine("[1] the next room");
            Console.WriteLine("[2] the previous room");
            Int32 choice = 0;
            // The prompt repeats until the player enters 1 or 2.
            while (choice < 1 || choice > 2)
            {
                Console.Write("Your choice? ");
                if (!Int32.TryParse(Console.ReadLine(), out choice))
                    Console.WriteLine("That's not right!  That's not even wrong!");
                else if (choice < 1 || choice > 2)
                    Console.WriteLine("Does that look like one of the choices, " + this.name + " the doorknob?");
            }
            Console.WriteLine("You step through the wall, and it closes up behind you.");
            LeaveRoomBySpell(choice == 1 ? 1 : -1);
            return true;
        }

        /// <summary>
        /// Moves the player by change rooms (room 0 is out of the dungeon). In a fight the move
        /// goes through forcedRoomChange, as dimension door's does, so the fight ends the round
        /// and clears the monsters; outside one the room number is changed at once, as the
        /// advance and retreat commands do.
        /// </summary>
        void LeaveRoomBySpell(int change)
        {
            if (monsters.Count > 0)
            {
                continueCurrentRound = false;
                forcedRoomChange = change;
            }
            else
            {
                room += change;
                if (room > 0)
                    StatusLine();
            }
        }

        /// <summary>
        /// The number of rounds power word, stun leaves a creature stunned, by its current hit
        /// points: 1-30 gives 4d4, 31-60 gives 2d4, 61-90 gives 1d4, and more than 90 gives 0.
        /// </summary>
        static int RoundsStunnedByPowerWord(int hitPoints)
        {
            if (hitPoints <= 30)
                return DieRoll(DieType.d4x4);
            if (hitPoints <= 60)
                return DieRoll(DieType.d4x2);
            if (hitPoints <= 90)
                return DieRoll(DieType.d4);
            return 0;
        }

        public bool Cast_PowerWordStun(Spell spell)
        {
            Monster mon = ChooseTarget(false, null, false);
            Console.WriteLine("You point at " + MonsterFullNameWithOrdinal(mon, false) + " and utter a single word of power!");

            if (mon.Name == "gray ooze")
                Console.WriteLine("Spells do not harm gray ooze.");
            else if (mon.Name == "rakshasa")
                Console.WriteLine("Spells below 8th level do not affect rakshasas.");
            else
            {
                // No saving throw: only a creature of more than 90 hit points shrugs it off.
                Int32 rounds = RoundsStunnedByPowerWord(mon.HitPoints);
                if (rounds == 0)
                    Console.WriteLine("Unfortunately, it's too hale and hearty to be stunned by it.");
                else
                {
                    Console.WriteLine("It staggers, stunned, for " + rounds + " round" + (rounds == 1 ? "" : "s") + ".");
                    // The stun only ever lengthens an existing inability to act, never shortens it.
                    if (mon.roundsUnableToAct < rounds)
                        mon.roundsUnableToAct = rounds;
                }
            }
            return true;
        }

        public bool Cast_ReverseGravity(Spell spell)
        {
            Console.WriteLine("Gravity reverses!  Your enemies fall up to the ceiling ... WHAM!");
            Console.WriteLine("... and when you let go of the spell, back down to the floor.  WHAM!");
            // We need a copy of the monster list, because we might delete some monsters within the loop,
            // and foreach() is unhappy if we modify what it's trying to enumerate.
            foreach (Monster m in new List<Monster>(monsters))
            {
                if (m.playerCharacterFriendlyRoundsRemaining <= 0)
                {
                    if (m.Name == "gray ooze")
                        Console.WriteLine("Except the gray ooze.  Spells do not harm gray ooze.");
                    else if (m.Name == "rakshasa")
                        Console.WriteLine("Except the rakshasa.  Spells below 8th level don't affect rakshasas.");
                    // Each monster takes its own falls, 3d6 in all, with no saving throw.
                    else if (!m.TakeDamage(DieRoll(DieType.d6x3), DamageType.Normal, 3, null, 10, spell, null))
                        return false;
                }
            }
            return true;
        }

        public bool Cast_Sequester(Spell spell)
        {
            Console.WriteLine("You sequester yourself from sight and from every kind of magical detection.");
            // Unlike invisibility, no monster can see through it; but any hostile one may dispel it.
            foreach (Monster defender in monsters)
            {
                if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                && (defender.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it!");
                    return true;
                }
            }
            Console.WriteLine("Every monster here loses track of you.  So long as you don't attack any of");
            Console.WriteLine("them, they can't find you.");
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0
                && mon.aggroTarget == null)
                    mon.cantAttackUnlessAttacked = true;
            }
            return true;
        }

        public bool Cast_Simulacrum(Spell spell)
        {
            Monster original = ChooseTarget(false, null, false);
            Console.WriteLine("You sculpt a likeness of " + MonsterFullNameWithOrdinal(original, false) + " out of snow and breathe");
            Console.WriteLine("a semblance of life into it.  It's only half as strong as the real thing,");
            Console.WriteLine("but it's on your side.");
            // The copy is built from the original's stats, as resurrection builds its new friend,
            // with half the original's maximum hit points and magic resistance, and half damage.
            // Like the original's special powers, its XP value and treasure are not copied.
            Int32 halfHP = original.MaxHP / 2;
            if (halfHP < 1)
                halfHP = 1;
            Monster copy = new Monster(original.Name + " simulacrum", original.HDType, halfHP, original.AC, original.AttacksPerRound, original.DamageDieTypes, original.GetDamageType(1), Alignment.Neutral,
                original.Intelligence, original.Size, MonsterCategory.None, original.InitiativeType, UndeadTurningType.None, original.WeaponPlusRequiredToHit, original.MagicResistance(spell.SpellLevel) / 2, null, null, null, null, null, original.CanCastDetectInvisible, original.CanCastDispelMagic, 0, 0, TreasureType.Nothing);
            copy.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(0, 0, 0, 0.5, Int32.MaxValue, "simulacrum's weakness"));
            copy.isJustASpell = true;
            copy.summoningSpell = spell;
            // A simulacrum is permanent, so it fights for the rest of the fight.
            copy.playerCharacterFriendlyRoundsRemaining = Int32.MaxValue;
            AddMonsterWhileInCombat(copy);
            AssignNewAggroTarget(copy);
            return true;
        }

        public bool Cast_Statue(Spell spell)
        {
            Console.WriteLine("You can turn to stone and back at will.");
            // The 1st-edition spell lasts hours, but in a fight only a few rounds matter, so the
            // choice runs from 1 to the caster level.
            Console.Write("How many rounds do you want to stand as a statue (1-" + spell.CasterLevel + ")? ");
            Int32 rounds = 0;
            while (rounds < 1 || rounds > spell.CasterLevel)
            {
                if (!Int32.TryParse(Console.ReadLine(), out rounds))
                    Console.Write("That's not right!  That's not even wrong!  Try again: ");
                else if (rounds < 1 || rounds > spell.CasterLevel)
                    Console.Write("From 1 to " + spell.CasterLevel + ", stoneface.  Try again: ");
            }
            Console.WriteLine("You turn to solid stone.");
            // any hostile monster may dispel the change.
            foreach (Monster defender in monsters)
            {
                if ((defender.playerCharacterFriendlyRoundsRemaining <= 0)
                && (defender.DispelMagic(spell.CasterLevel)))
                {
                    Console.WriteLine("But " + MonsterFullNameWithOrdinal(defender, false) + " dispels it, and you're flesh again!");
                    return true;
                }
            }
            Console.WriteLine("The monsters lose all interest in a statue.  So long as you don't attack any");
            Console.WriteLine("of them, they leave you alone, but you can't do anything while you're stone.");
            foreach (Monster mon in monsters)
            {
                if (mon.playerCharacterFriendlyRoundsRemaining <= 0)
                    mon.cantAttackUnlessAttacked = true;
            }
            if (roundsIncapacitated < rounds)
                roundsIncapacitated = rounds;
            return true;
        }

        public bool Cast_TeleportWithoutError(Spell spell)
        {
            Console.WriteLine("You picture the local town, every cobblestone of it, and ... BAMF!");
            Console.WriteLine("You arrive there without the slightest error.");
            // Going back by the current room number leaves the dungeon, as word of recall does.
            LeaveRoomBySpell(-room);
            return true;
        }

        public bool Cast_Vanish(Spell spell)
        {
            // Vanish sends away objects only, never a creature, and nothing in a dungeon room here
            // is worth sending away.
            Console.WriteLine("You touch your pack of dirty laundry, and it vanishes to the Ethereal Plane,");
            Console.WriteLine("where it can't stink up your backpack any more.");
            return true;
        }
    }
}
