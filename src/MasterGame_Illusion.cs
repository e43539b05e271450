/*
 * Implements the illusionist spells of the game, levels one to seven, as Cast_ methods on
 * MasterGame that narrate to the console and act on the shared monsters list. Nearly every effect
 * applies only to hostile monsters, meaning those whose playerCharacterFriendlyRoundsRemaining is
 * zero or below. Many spells first give each hostile monster a DispelMagic roll and stop at the
 * first success, then change monster state such as cantAttackUnlessAttacked, roundsUnableToAct or
 * fleeing. The shadow-monster family splits the caster level into twenty-hit-die creatures plus
 * one smaller one and adds them as allies. Several spells hand off to other Cast_ methods, and the
 * prismatic spells share a helper that applies one numbered globe to a monster.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		///////////////////////////////////////////////////////////////////////////
		// 1st Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_RainbowPattern(Spell spell)
        {
			// Enthralls hostile monsters in three passes. The first pass rolls saves into the
			// enthralled list, the second gives every other hostile monster a chance to dispel,
			// and the third makes the enthralled ones flee. The method returns true on every path,
			// including when nothing is affected.
			Console.WriteLine("A beautiful rainbow appears.  (Leprechaun optional.)");
			List<Monster> enthralled=new List<Monster>();
			// Hit-dice budget. A monster whose Level exceeds what remains is skipped, but the loop
			// goes on, so smaller monsters later in the list can still use it. For example, levels
			// 10, 16 and 8 spend 10 (14 left), skip 16, then spend 8 (6 left).
			int monsterHDLimitRemaining=24;

			// This list loop is fine since we don't add any monsters.
			foreach (Monster monster in monsters)
			{
				// If the monster is under the party's control, it doesn't "see" the pattern.
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					// If the monster's level is under our remaining limit....
					if (monster.Level<=monsterHDLimitRemaining)
					{
						// If the monster has a target, it doesn't see the pattern....
						if (monster.aggroTarget!=null)
						{
							// A monster that is already fighting costs nothing from the budget and
							// gets no save.
							Console.WriteLine(MonsterFullNameWithOrdinal(monster,true)+" is too busy fighting "+MonsterFullNameWithOrdinal(monster.aggroTarget,false)+" to notice.");
						}
						else if (monster.Name=="rakshasa")
						{
							Console.WriteLine("Spells below 8th level do not affect rakshasas.");
						}
						else
						{
							// Otherwise, the monster may become enthralled (or may resist the effect)....
							monsterHDLimitRemaining-=monster.Level;
							// The budget was charged before this roll, so a monster that saves
							// still uses up its levels.
							if (monster.SaveVsMagic(0,DamageType.Normal))
							{
								Console.WriteLine(MonsterFullNameWithOrdinal(monster,true)+" made its saving throw.  Or "+
									"doesn't like Rainbow Brite.");
							}
							else
							{
								Console.WriteLine(MonsterFullNameWithOrdinal(monster,true)+" goes \"Ooooooooh!  Pretty!\"");
								enthralled.Add(monster);
							}
						}
					}
				}
			}
			// Returning here means no dispel rolls are made when nobody was enthralled.
			if (enthralled.Count==0)
			{
				Console.WriteLine("Pity no monsters were enthralled by it.");
				Console.WriteLine("It can only affect up to 24 hit dice total, you know.");
				return true;
			}
			// Every hostile monster outside the enthralled list gets a dispel roll: those that
			// saved, those busy fighting, rakshasas and those over the budget. The first success
			// in list order cancels the whole effect, and then no one flees.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && !enthralled.Contains(monster))
				{
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels it!");
						return true;
					}
				}
			}
			Console.WriteLine("You gesture off to one side, causing the rainbow to lead them away.");
			// Flee is driven from the separate enthralled list, not from monsters.
			foreach (Monster e in enthralled)
			{
				e.Flee();
			}
			return true;
        }

        public bool Cast_ShadowMonsters(Spell spell)
        {
			// Splits the caster level into twenty-hit-die monsters plus one monster for the
			// remainder. For example, level 47 gives 2 big and one 7-HD monster, level 20 gives 1
			// big and none small, and level 5 gives a single 5-HD monster.
			int bigIndependentMonsters=spell.CasterLevel/20;
			int smallIndependentMonster=spell.CasterLevel-20*bigIndependentMonsters;
			if (bigIndependentMonsters==1)
			{
				Console.Write("You create a twenty-hit-die shadow monster");
			}
			else if (bigIndependentMonsters>1)
			{
				Console.Write("You create "+bigIndependentMonsters+" twenty-hit-die shadow monsters");
			}
			if (smallIndependentMonster>0)
			{
				if (bigIndependentMonsters>0)
				{
					Console.Write(" and");
				}
				else
				{
					Console.Write("You create");
				}
				Console.Write(" a "+smallIndependentMonster+"-hit-die shadow monster");
			}
			Console.WriteLine("!");
			Console.WriteLine("(With one-fifth the usual number of hit points, but still.)");
			// One roll decides for all the created monsters. The first hostile monster that saves
			// sets the flag, and the break stops any further rolls. The && skips the save for
			// friendly monsters.
			bool anyMonsterSavesVsMagic=false;
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.SaveVsMagic(0,DamageType.Normal))
				{
					Console.Write("Unfortunately, "+MonsterFullNameWithOrdinal(monster,false)+" made its saving throw, so "+
						"your shadow monster");
					// Singular or plural wording follows the total created: the big count plus one
					// if a remainder monster exists.
					if (bigIndependentMonsters+(smallIndependentMonster>0 ? 1 : 0)==1)
					{
						Console.WriteLine(" is");
					}
					else
					{
						Console.WriteLine("s are");
					}
					Console.WriteLine("AC 10 and only do 1/5 normal damage.");
					anyMonsterSavesVsMagic=true;
					break;
				}
			}
			// Create the bigfoot shadow monsters.
			for (int i=0;i<bigIndependentMonsters;++i)
			{
				// A big monster is AC -4 with d6x20 damage, or AC 10 with NumberOfd6es(4.0) damage
				// if any hostile saved.
				Monster newMonster=new Monster(
					"shadow monster",HitDieType.d8x20,0,
					anyMonsterSavesVsMagic ? 10 : -4,1,
					new DieType[] {anyMonsterSavesVsMagic ? NumberOfd6es(20/5.0) : DieType.d6x20},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				// Cuts hit points to a fifth and truncates. For example, 93 gives 93.5/5 = 18.7,
				// which becomes 18. The clamp below keeps very low rolls, such as 4 becoming 0, at
				// 1.
				newMonster.HitPoints=(int)((newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				// int.MaxValue keeps this monster counted as friendly, so the <=0 hostile checks
				// in every spell here skip it for saves and dispels.
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				// The monster joins the combat list first, and is given an aggro target after
				// that.
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			// Create the littlefoot shadow monster, if any.
			if (smallIndependentMonster>0)
			{
				// The remainder monster's AC falls with size by integer division: 7 HD gives 6-3 =
				// 3, or 10 after a save. Damage is half its HD in d6 (3.5 for 7 HD), or a tenth
				// (0.7) after a save.
				Monster newMonster=new Monster(
					"shadow monster",Monster.HitDieTypeForLevel(smallIndependentMonster),0,
					anyMonsterSavesVsMagic ? 10 : 6-smallIndependentMonster/2,1,
					new DieType[] {NumberOfd6es(anyMonsterSavesVsMagic ? smallIndependentMonster/10.0 : smallIndependentMonster/2.0)},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				newMonster.HitPoints=(int)((newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			return true;
		}


		///////////////////////////////////////////////////////////////////////////
		// 2nd Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_SolidFog(Spell spell)
        {
			// Either kind of hostile monster ends the spell at once, and the first one in list
			// order decides: one with the TiamatsBody hit-die type, or one that makes its
			// DispelMagic roll. The TiamatsBody check comes first for each monster.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.HDType==HitDieType.TiamatsBody)
					{
						Console.WriteLine("Woops.  I think the chromatic dragon just inhaled your solid fog.");
						return true;
					}
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(monster,true)+" just dispelled your fog!");
						return true;
					}
				}
			}
			// The fog works only if no hostile monster cancelled it above.
			Console.WriteLine("Well, since the monsters can't see you, they can't very well hit you, can they?");
			foreach (Monster monster in monsters)
			{
				// Monsters that already have an aggro target are left alone and keep attacking.
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.aggroTarget==null)
				{
					monster.cantAttackUnlessAttacked=true;
				}
			}
			return true;
        }

        public bool Cast_Vacancy(Spell spell)
        {
			// Narration only. No game state changes.
			Console.WriteLine("This room now appears as though nobody's lived here for a while.");
			Console.WriteLine("However, it doesn't make any living creatures (such as yourself) invisible.");
			return true;
        }

        public bool Cast_AdvancedIllusion(Spell spell)
        {
			// Uses the same spell object, so caster level and other data pass through to
			// Cast_SpectralForce unchanged.
			return Cast_SpectralForce(spell);
        }

        public bool Cast_Chaos(Spell spell)
        {
			Console.WriteLine("You sow the seeds of chaos in your enemies!");
			// Hostile monsters that are not gray ooze or rakshasa become confused, unless they
			// save.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					Console.Write(MonsterFullNameWithOrdinal(monster,true)+" ");
					if (monster.Name=="gray ooze")
					{
						Console.WriteLine("is unaffected (spells don't harm gray ooze).");
					}
					else if (monster.Name=="rakshasa")
					{
						Console.WriteLine("is unaffected (the spell is below 8th level).");
					}
					else if (monster.Intelligence<=4 && monster.SaveVsMagic(0,DamageType.Normal))
					{
						Console.WriteLine("was stupid enough to make its saving throw.");
					}
					else
					{
						Console.WriteLine("is confused!");
						// Confusion only lengthens. For example, an existing 3 rounds with caster
						// level 9 becomes 9, while an existing 12 stays 12.
						if (monster.roundsUnableToAct<spell.CasterLevel)
						{
							monster.roundsUnableToAct=spell.CasterLevel;
						}
					}
				}
			}
			return true;
        }

        public bool Cast_DemiShadowMonsters(Spell spell)
        {
			// Same split as Cast_ShadowMonsters. For example, level 25 gives one 20-HD and one
			// 5-HD demi-shadow monster.
			int bigIndependentMonsters=spell.CasterLevel/20;
			int smallIndependentMonster=spell.CasterLevel-20*bigIndependentMonsters;
			if (bigIndependentMonsters==1)
			{
				Console.Write("You create a twenty-hit-die demi-shadow monster");
			}
			else if (bigIndependentMonsters>1)
			{
				Console.Write("You create "+bigIndependentMonsters+" twenty-hit-die demi-shadow monsters");
			}
			if (smallIndependentMonster>0)
			{
				if (bigIndependentMonsters>0)
				{
					Console.Write(" and");
				}
				else
				{
					Console.Write("You create");
				}
				Console.Write(" a "+smallIndependentMonster+"-hit-die demi-shadow monster");
			}
			Console.WriteLine("!");
			Console.WriteLine("(With 40% of the usual number of hit points, but still.)");
			bool anyMonsterSavesVsMagic=false;
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.SaveVsMagic(0,DamageType.Normal))
				{
					Console.Write("Unfortunately, "+MonsterFullNameWithOrdinal(monster,false)+" made its saving throw, so "+
						"your demi-shadow monster");
					if (bigIndependentMonsters+(smallIndependentMonster>0 ? 1 : 0)==1)
					{
						Console.WriteLine(" is");
					}
					else
					{
						Console.WriteLine("s are");
					}
					// A save drops every created monster to AC 8 and 40% damage.
					Console.WriteLine("AC 8 and only do 40% normal damage.");
					anyMonsterSavesVsMagic=true;
					break;
				}
			}
			// Create the bigfoot demi-shadow monsters.
			for (int i=0;i<bigIndependentMonsters;++i)
			{
				// A big demi-shadow is AC -4 with d6x20 damage, or AC 8 with d6x8 after a save.
				Monster newMonster=new Monster(
					"demi-shadow monster",HitDieType.d8x20,0,
					anyMonsterSavesVsMagic ? 8 : -4,1,
					new DieType[] {anyMonsterSavesVsMagic ? DieType.d6x8 : DieType.d6x20},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				// Keeps two fifths of the hit points and truncates. For example, 93 gives 186.5/5
				// = 37.3, which becomes 37. The minimum is 1.
				newMonster.HitPoints=(int)((2*newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			// Create the littlefoot shadow monster, if any.
			if (smallIndependentMonster>0)
			{
				// The small one's AC is 6 - HD/2, or 8 after a save. Damage is HD/2 d6, or HD/5 d6
				// after a save. For example, 10 HD gives AC 1 and 5d6, or 2d6 after a save.
				Monster newMonster=new Monster(
					"demi-shadow monster",Monster.HitDieTypeForLevel(smallIndependentMonster),0,
					anyMonsterSavesVsMagic ? 8 : 6-smallIndependentMonster/2,1,
					new DieType[] {NumberOfd6es(anyMonsterSavesVsMagic ? smallIndependentMonster/5.0 : smallIndependentMonster/2.0)},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				newMonster.HitPoints=(int)((2*newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			return true;
        }

        public bool Cast_Dream(Spell spell)
        {
			Console.WriteLine("Thanks to 8 hours of sound undisturbed sleep, followed by 12 hours of");
			Console.WriteLine("patient waiting, you now have all your hit points back.");
			// Heals the gap to maximum, so the caster ends at MaxHP. The amount is zero when
			// already at full health.
			HealDamage(MaxHP-HP);
			return true;
        }

        public bool Cast_MajorCreation(Spell spell)
        {
			// Narration only. The caster level sets both the volume and the hours shown, and
			// nothing is created in game state.
			Console.WriteLine("You create "+spell.CasterLevel+" cubic feet of minerals, which will disappear in "+
				spell.CasterLevel+" hours.");
			Console.WriteLine("For all the good it'll do you in the mean time.");
			return true;
        }


		///////////////////////////////////////////////////////////////////////////
		// 3rd Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_Maze(Spell spell)
        {
			// Targets a single monster chosen through ChooseTarget.
			Monster monster=ChooseTarget(false,null,false);
			if (monster.Name=="minotaur")
			{
				Console.WriteLine("Really.  You're going to put a minotaur in a maze.  That's like trying to drown");
				Console.WriteLine("Aquaman, or throwing Brer Rabbit into the briar patch.  It.  Doesn't.  Work.");
			}
			else if (monster.Name=="gray ooze")
			{
				Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
			}
			else if (monster.Name=="rakshasa" && spell.SpellLevel<8)
			{
				Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
			}
			else
			{
				Console.WriteLine("The "+monster.FullName+" is trapped in a maze!");
				Console.WriteLine("It'll come out eventually, but by then you'll be long gone.");
				// Disappear takes the monster out of the fight rather than vanquishing it.
				monster.Disappear();
			}
			return true;
        }

        public bool Cast_ProjectedImage(Spell spell)
        {
			// Narration only. No state changes.
			Console.WriteLine("You create an illusory image of yourself that can do your spellcasting for you.");
			Console.WriteLine("Pity that you and your image can't both cast spells at the same time.");
			return true;
        }

        public bool Cast_ShadowDoor(Spell spell)
        {
			Console.WriteLine("You create a fake door then duck through it, disappearing from sight.");
			// Same two-pass shape as Cast_SolidFog but without the TiamatsBody check. The first
			// hostile monster that dispels ends the spell.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels it!");
						return true;
					}
				}
			}
			Console.WriteLine("Every monster here loses track of you.  So long as you don't attack any of");
			Console.WriteLine("them, they won't see through your invisibility.");
			// Only hostile monsters that are not yet targeting someone stop attacking.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.aggroTarget==null)
				{
					monster.cantAttackUnlessAttacked=true;
				}
			}
			return true;
        }

        public bool Cast_ShadowMagic(Spell spell)
        {
			// Pretends to be one of four damage spells and passes this spell through to the chosen
			// Cast_ method, whose return value becomes this one's.
			Console.WriteLine("You can fool the monsters into thinking you're casting:");
			Console.WriteLine("[1] magic missile");
			Console.WriteLine("[2] fireball");
			Console.WriteLine("[3] lightning bolt");
			Console.WriteLine("[4] cone of cold");
			int choice=-1;
			do
			{
				Console.Write("Your choice? ");
				// A failed TryParse leaves choice at 0, which the loop condition rejects, so input
				// is asked for again.
				if (!int.TryParse(Console.ReadLine(),out choice))
				{
					Console.WriteLine("That's not right!  That's not even wrong!");
				}
				else if (choice<1 || choice>4)
				{
					Console.WriteLine("Does that look like one of the choices, "+name+" the molehead?");
				}
			} while (choice<1 || choice>4);
			switch (choice)
			{
				// The default label is grouped with case 1 so every path through the switch
				// returns a value. The loop above already limits choice to 1 through 4.
				default:
				case 1: return Cast_MagicMissile(spell);
				case 2: return Cast_Fireball(spell);
				case 3: return Cast_LightningBolt(spell);
				case 4: return Cast_ConeOfCold(spell);
			}
        }

        public bool Cast_SummonShadow(Spell spell)
        {
			// Integer division: level 10 summons 3 shadows, and levels below 3 summon none. The
			// count is announced before the dispel check.
			Console.WriteLine("You summon "+(spell.CasterLevel/3)+" shadows!");
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					// The first hostile monster that dispels cancels the whole summoning.
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels them!");
						return true;
					}
				}
			}
			// The catalog entry is looked up once and reused for each shadow.
			MonsterCatalogEntry shadowEntry=FindMonsterTypeByName("shadow");
			for (int i=0;i<(spell.CasterLevel/3);++i)
			{
				Monster newMonster=new Monster(shadowEntry,true);
				// Unlike the illusory shadow monsters, these stay friendly for a limited count,
				// caster level plus one. Level 9 gives 10.
				newMonster.playerCharacterFriendlyRoundsRemaining=1+spell.CasterLevel;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			return true;
        }

        public bool Cast_TempusFugit(Spell spell)
        {
			// Narration only. Reversed picks the slower text, and the round count is 50 times
			// caster level (450 at level 9).
			if (spell.Reversed)
			{
				Console.WriteLine("For the next "+(50*spell.CasterLevel)+" rounds, you'll do everything 6 times slower than normal.");
				Console.WriteLine("Fortunately, everything in a 10 foot radius of you will ALSO do everything 6");
				Console.WriteLine("times slower than normal....");
			}
			else
			{
				Console.WriteLine("For the next "+(50*spell.CasterLevel)+" rounds, you'll do everything 6 times faster than normal.");
				Console.WriteLine("Unfortunately, everything in a 10 foot radius of you will ALSO do everything 6");
				Console.WriteLine("times faster than normal....");
			}
			return true;
        }

        /// <summary>
        /// Same menu loop as Cast_ShadowMagic, extended to seven choices. The chosen spell receives
        /// this spell object.
        /// </summary>
        public bool Cast_DemiShadowMagic(Spell spell)
        {
			Console.WriteLine("You can fool the monsters into thinking you're casting:");
			Console.WriteLine("[1] magic missile");
			Console.WriteLine("[2] fireball");
			Console.WriteLine("[3] lightning bolt");
			Console.WriteLine("[4] cone of cold");
			Console.WriteLine("[5] wall of fire");
			Console.WriteLine("[6] wall of ice");
			Console.WriteLine("[7] cloudkill");
			int choice=-1;
			do
			{
				Console.Write("Your choice? ");
				if (!int.TryParse(Console.ReadLine(),out choice))
				{
					Console.WriteLine("That's not right!  That's not even wrong!");
				}
				else if (choice<1 || choice>7)
				{
					Console.WriteLine("Does that look like one of the choices, "+name+" the molehead?");
				}
			} while (choice<1 || choice>7);
			switch (choice)
			{
				default:
				case 1: return Cast_MagicMissile(spell);
				case 2: return Cast_Fireball(spell);
				case 3: return Cast_LightningBolt(spell);
				case 4: return Cast_ConeOfCold(spell);
				case 5: return Cast_WallOfFire(spell);
				case 6: return Cast_WallOfIce(spell);
				case 7: return Cast_Cloudkill(spell);
			}
        }


		///////////////////////////////////////////////////////////////////////////
		// 4th Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_MassSuggestion(Spell spell)
        {
			// Counts monsters that actually rolled a save, whether or not they passed. Immune or
			// skipped monsters do not count toward the caster-level limit.
			int monstersSaidTo=0;
			List<Monster> suggestionAccepted=new List<Monster>();
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.Name=="gray ooze")
					{
						Console.WriteLine("Spells do not harm gray ooze.  And they're not terribly open to suggestion.");
					}
					else if (monster.Name=="rakshasa")
					{
						Console.WriteLine("Spells below 8th level do not affect rakshasas.  Ha ha.");
					}
					else if (monster.Name=="doppleganger")
					{
						Console.WriteLine("Dopplegangers are immune to sleep and charm spells.");
					}
					else if (monster.Name=="banshee")
					{
						Console.WriteLine("Banshees are immune to sleep, charm, and hold spells.");
					}
					else if (monster.Name=="night hag")
					{
						Console.WriteLine("Night hags are immune to sleep, charm, and fear spells.");
					}
					else if (monster.Name=="mezzodaemon")
					{
						Console.WriteLine("Mezzodaemons are immune to charm and suggestion spells.");
					}
					else if (monster.Category==MonsterCategory.Undead)
					{
						Console.WriteLine("Undead are immune to sleep, charm, hold, and cold spells.");
					}
					else if (monster.Name=="elf" && rnd.Next(1,11)>1)
					{
						Console.WriteLine("Elves are 90% resistant to charm and sleep spells, you know.");
					}
					else if (monster.Intelligence<1)
					{
						Console.WriteLine("The "+monster.FullName+" is too stupid to understand you.");
					}
					else
					{
						// The save modifier is -4 while the caster wears a robe of the archmagi,
						// plus the monster's own dolorPenalty.
						if (monster.SaveVsMagic((IsWearingARobeOfTheArchmagi ? -4 : 0)+monster.dolorPenalty,DamageType.Normal))
						{
							Console.WriteLine("Ooh, too bad, the "+monster.FullName+" made its saving throw.");
						}
						else
						{
							suggestionAccepted.Add(monster);
						}
						++monstersSaidTo;
						// Stops scanning after caster-level monsters have rolled. For example, at
						// level 3 a fourth eligible monster is never asked, though it can still
						// dispel below.
						if (monstersSaidTo>=spell.CasterLevel)
						{
							break;
						}
					}
				}
			}
			if (suggestionAccepted.Count<=0)
			{
				Console.WriteLine("Too bad.  No one in the room took your suggestion to heart.");
			}
			else
			{
				// The count includes only monsters that failed the save.
				Console.WriteLine(suggestionAccepted.Count+" monsters hearken to your suggestion!");
				Console.WriteLine("You suggest that Mr. Green and Miss Scarlet did it in the lounge with the rope");
				Console.WriteLine("and the candlestick.  The afflicted monsters run off toward the lounge to");
				Console.WriteLine("check.");
				// Any hostile monster that did not accept can dispel, including those past the
				// limit and the immune ones. The first success cancels the suggestion, and no one
				// flees.
				foreach (Monster monster in monsters)
				{
					if (monster.playerCharacterFriendlyRoundsRemaining<=0 && !suggestionAccepted.Contains(monster))
					{
						if (monster.DispelMagic(spell.CasterLevel))
						{
							Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels the suggestion!");
							return true;
						}
					}
				}
				foreach (Monster monster in suggestionAccepted)
				{
					monster.Flee();
				}
			}
			return true;
        }

        public bool Cast_MirageArcane(Spell spell)
        {
			// The race name is looked up through the caster's race index into races.
			Console.WriteLine("\"Hey, where did that "+races[(int)race].name+" go?  All I see here is an empty room.\"");
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels it!  \"Oh, there you are!\"");
						return true;
					}
				}
			}
			// Runs only if no hostile monster dispelled. Monsters already targeting someone keep
			// fighting.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.aggroTarget==null)
				{
					monster.cantAttackUnlessAttacked=true;
				}
			}
			return true;
        }

        public bool Cast_Mislead(Spell spell)
        {
			Console.WriteLine("You create a duplicate of yourself just as you turn improvedly invisible,");
			Console.WriteLine("and attempt to lure the monsters away.");
			// The first hostile monster that dispels ends the spell before any detection rolls.
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.DispelMagic(spell.CasterLevel))
					{
						Console.WriteLine("But "+MonsterFullNameWithOrdinal(monster,false)+" dispels it!");
						return true;
					}
				}
			}
			// Set by the first monster that detects the caster. Only that monster's speech is
			// printed.
			bool atLeastOneMonsterSees=false;
			foreach (Monster monster in monsters)
			{
				// Only hostile monsters with no current target take part. Monsters already
				// fighting are neither checked nor able to set the flag.
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.aggroTarget==null)
				{
					bool hero=false;
					if (monster.DetectInvisible(out hero))
					{
						if (!atLeastOneMonsterSees)
						{
							Console.WriteLine(MonsterFullNameWithOrdinal(monster,false)+" sees you and bellows,");
							Console.WriteLine("\"It's a trick!  That no-good so-and-so is still here!\"");
							atLeastOneMonsterSees=true;
						}
					}
					else
					{
						// A monster that fails to detect stops attacking unless attacked.
						Console.WriteLine(MonsterFullNameWithOrdinal(monster,false)+" loses track of you.");
						monster.cantAttackUnlessAttacked=true;
					}
					// The hero value from DetectInvisible decides the penalty, separately from
					// whether detection succeeded.
					if (!hero)
					{
						// The adjustment is found by name, so a monster never gets a second copy
						// of it.
						if (monster.GetNamedAdjustment("inability to see you")==null)
						{
							monster.temporaryAdjustments.Add(
								new Monster.TemporaryAdjustment(-4,0,0,1.0,spell.CasterLevel,"inability to see you"));
						}
					}
				}
			}
			if (atLeastOneMonsterSees==false)
			{
				Console.WriteLine("They all fall for it, and follow your duplicate out of the room.");
				// Clears the whole list, removing every monster present, friendly ones and those
				// busy fighting included.
				monsters.Clear();
				Console.WriteLine("All clear.");
			}
			return true;
        }

        public bool Cast_PermanentIllusion(Spell spell)
        {
			// Delegates straight to Cast_SpectralForce.
			return Cast_SpectralForce(spell);
        }

        public bool Cast_Phantasmagoria(Spell spell)
        {
			// Only narration is added before handing off to Cast_SpectralForce.
			Console.WriteLine("This spell requires a triggering condition before it goes off.");
			Console.WriteLine("You elect to have the triggering condition be the movement of air molecules.");
			return Cast_SpectralForce(spell);
        }

        public bool Cast_ProgrammedIllusion(Spell spell)
        {
			// Same hand-off as Cast_Phantasmagoria, with different narration.
			Console.WriteLine("This spell requires a triggering condition before it goes off.");
			Console.WriteLine("You elect to have the triggering condition be the presence of air molecules.");
			return Cast_SpectralForce(spell);
        }


		///////////////////////////////////////////////////////////////////////////
		// 5th Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_Shades(Spell spell)
        {
			// Same split as Cast_ShadowMonsters. For example, level 42 gives two 20-HD shades and
			// one 2-HD shade.
			int bigIndependentShades=spell.CasterLevel/20;
			int smallIndependentShade=spell.CasterLevel-20*bigIndependentShades;
			if (bigIndependentShades==1)
			{
				Console.Write("You create a twenty-hit-die shade");
			}
			else if (bigIndependentShades>1)
			{
				Console.Write("You create "+bigIndependentShades+" twenty-hit-die shades");
			}
			if (smallIndependentShade>0)
			{
				if (bigIndependentShades>0)
				{
					Console.Write(" and");
				}
				else
				{
					Console.Write("You create");
				}
				Console.Write(" a "+smallIndependentShade+"-hit-die shades");
			}
			Console.WriteLine("!");
			Console.WriteLine("(With 60% of the usual number of hit points, but still.)");
			bool anyMonsterSavesVsMagic=false;
			foreach (Monster monster in monsters)
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.SaveVsMagic(0,DamageType.Normal))
				{
					Console.Write("Unfortunately, "+MonsterFullNameWithOrdinal(monster,false)+" made its saving throw, so "+
						"your shade");
					if (bigIndependentShades+(smallIndependentShade>0 ? 1 : 0)==1)
					{
						Console.WriteLine(" is");
					}
					else
					{
						Console.WriteLine("s are");
					}
					// A save drops every created shade to AC 6 and 60% damage.
					Console.WriteLine("AC 6 and only do 60% normal damage.");
					anyMonsterSavesVsMagic=true;
					break;
				}
			}
			// Create the bigfoot shades.
			for (int i=0;i<bigIndependentShades;++i)
			{
				// A big shade is AC -4 with d6x20 damage, or AC 6 with d6x12 after a save.
				Monster newMonster=new Monster(
					"shade",HitDieType.d8x20,0,
					anyMonsterSavesVsMagic ? 6 : -4,1,
					new DieType[] {anyMonsterSavesVsMagic ? DieType.d6x12 : DieType.d6x20},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				// Keeps three fifths of the hit points and truncates. For example, 93 gives
				// 279.5/5 = 55.9, which becomes 55. The minimum is 1.
				newMonster.HitPoints=(int)((3*newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			// Create the littlefoot shade, if any.
			if (smallIndependentShade>0)
			{
				// The small shade's AC is 6 - HD/2 unless a save set it to 6. Damage is HD/2 d6,
				// or HD*0.3 d6 after a save. For example, 10 HD gives 5d6 or 3d6.
				Monster newMonster=new Monster(
					"shade",Monster.HitDieTypeForLevel(smallIndependentShade),0,
					anyMonsterSavesVsMagic ? 6 : 6-smallIndependentShade/2,1,
					new DieType[] {NumberOfd6es(anyMonsterSavesVsMagic ? smallIndependentShade*3.0/10.0 : smallIndependentShade/2.0)},DamageType.Normal,
					Alignment.Neutral,0,MonsterSize.Medium,
					MonsterCategory.None,MonsterInitiativeType.Normal,UndeadTurningType.None,
					0,0,null,null,null,null,null,
					false,false,0,0,TreasureType.Nothing);
				newMonster.HitPoints=(int)((3*newMonster.HitPoints+0.5)/5.0);
				if (newMonster.HitPoints<1)
				{
					newMonster.HitPoints=1;
				}
				newMonster.isJustASpell=true;
				newMonster.summoningSpell=spell;
				newMonster.playerCharacterFriendlyRoundsRemaining=int.MaxValue;
				AddMonsterWhileInCombat(newMonster);
				AssignNewAggroTarget(newMonster);
			}
			return true;
        }


		///////////////////////////////////////////////////////////////////////////
		// 6th Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_TrueSight(Spell spell)
        {
			// Delegates to Cast_TrueSeeing with the same spell.
			return Cast_TrueSeeing(spell);
        }

        public bool Cast_Veil(Spell spell)
        {
			// Reads monsters[0] without a count check, so at least one monster must be present.
			// The first entry is used whether or not it is friendly.
			Console.WriteLine("You make yourself look like a "+monsters[0].Name+" in order to fool");
			Console.WriteLine("all the "+monsters[0].Name+"s here into thinking you're one of them.");
			Console.WriteLine("Unfortunately, they saw you before you made this change and remember how ugly");
			Console.WriteLine("you really are.");
			return true;
        }


		///////////////////////////////////////////////////////////////////////////
		// 7th Level Illusionist
		///////////////////////////////////////////////////////////////////////////

        public bool Cast_AlterReality(Spell spell)
        {
			// Prints a lead-in, then returns whatever Cast_LimitedWish returns.
			Console.WriteLine("Alter reality is nearly identical to limited wish.  So,");
			return Cast_LimitedWish(spell);
        }

        private bool StruckByPrismaticSphereGlobe(Spell spell,int globe,Monster target)
        {
			// Applies one globe, numbered 1 to 7, to a single monster. Globes 1 to 3 deal 10, 20
			// and 40 damage and return TakeDamage's result, which is the only way this helper
			// returns false. Globes 4, 5 and 7 remove the monster on a failed save. Globe 6 only
			// prints a message, and numbers outside 1 to 7 do nothing.
			switch (globe)
			{
				case 1:
					return target.TakeDamage(10,DamageType.Normal,1,null,10,spell,null);
				case 2:
					return target.TakeDamage(20,DamageType.Normal,1,null,10,spell,null);
				case 3:
					return target.TakeDamage(40,DamageType.Normal,1,null,10,spell,null);
				case 4:
					// Poison and petrification both end in Vanquished.
					if (!target.SaveVsPoison(0))
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(target,true)+" is poisoned!");
						target.Vanquished();
					}
					return true;
				case 5:
					if (!target.SaveVsPetrification())
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(target,true)+" turns to stone!");
						target.Vanquished();
					}
					return true;
				case 6:
					if (!target.SaveVsWand(0,DamageType.Normal))
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(target,true)+" goes insane!");
					}
					return true;
				case 7:
					if (!target.SaveVsMagic(0,DamageType.Normal))
					{
						Console.WriteLine(MonsterFullNameWithOrdinal(target,true)+" is sent to the plane of lost socks!");
						// Globe 7 uses Disappear instead of Vanquished.
						target.Disappear();
					}
					return true;
				default:
					return true;
			}
        }

        public bool Cast_PrismaticSpray(Spell spell)
        {
			Console.WriteLine("The seven rays of the prismatic sphere spring from your hand!");
			// Making a separate copy of the monsters list is *required* because
			// some of our methods can remove monsters from the list, which in turn
			// will cause an iteration failure.
			foreach (Monster monster in new List<Monster>(monsters))
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.Name=="gray ooze")
					{
						Console.WriteLine("Unfortunately, spells do not harm gray ooze.");
					}
					else if (monster.Name=="rakshasa")
					{
						Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
					}
					else
					{
						// A roll of 1 to 7 picks one globe. An 8 picks two globes instead.
						int result=DieRoll(DieType.d8);
						int[] sequence;
						if (result==8)
						{
							// rnd.Next(1,8) returns 1 through 7, so neither pick can be 8 again.
							// The two picks may repeat.
							sequence=new int[] {rnd.Next(1,8),rnd.Next(1,8)};
						}
						else
						{
							sequence=new int[] {result};
						}
						foreach (int globe in sequence)
						{
							if (!StruckByPrismaticSphereGlobe(spell,globe,monster))
							{
								// A false result aborts the whole spell at once. Later monsters in
								// the copied list are not struck.
								return false;
							}
							// Checks the live list, not the copy. This stops a second globe from
							// hitting a monster the first one removed.
							if (!monsters.Contains(monster))
							{
								break;
							}
						}
					}
				}
			}
			return true;
        }

        public bool Cast_PrismaticWall(Spell spell)
        {
			Console.WriteLine("You conjure up a seven-colored wall between yourself and the monsters.");
			Console.WriteLine("They will have to cross all seven layers to get to you.");
			Console.WriteLine("Which they all immediately try to do.");
			// Iterates over a copy, as in Cast_PrismaticSpray, because the globes can remove
			// monsters from the live list.
			foreach (Monster monster in new List<Monster>(monsters))
			{
				if (monster.playerCharacterFriendlyRoundsRemaining<=0)
				{
					if (monster.Name=="gray ooze")
					{
						Console.WriteLine("Since spells don't harm gray ooze, it makes it unscathed.");
					}
					else if (monster.Name=="rakshasa")
					{
						Console.WriteLine("Unfortunately, spells below 8th level do not affect rakshasas.");
					}
					else
					{
						// Each eligible monster faces globes 1 through 7 in order: 70 total damage
						// from the first three, then poison, petrification, insanity and
						// banishment saves, until it is removed.
						for (int globe=1;globe<=7;++globe)
						{
							if (!StruckByPrismaticSphereGlobe(spell,globe,monster))
							{
								return false;
							}
							if (!monsters.Contains(monster))
							{
								break;
							}
						}
					}
				}
			}
			return true;
        }
	}
}
