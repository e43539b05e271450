/*
 * Runs a combat round. GetActionForRound reads console commands until the player picks an action,
 * and InterleaveAttackRoutines then builds an array of attack slots and plays them out in index
 * order. Each slot is a list in which null stands for the player character and other entries are
 * monsters. The Add helpers spread each creature's attacks symmetrically around the middle slot
 * and put zombies in the last slot, and the order of those calls, chosen from the two initiative
 * rolls, decides who acts first within a slot. PerformAttackRoutine sends each entry to
 * PerformPlayerAttackRoutine or PerformMonsterAttackRoutine, which may delete entries from any
 * slot to cancel later attacks. Per-round counters are passed by ref through these calls, and a
 * false result from any routine stops the round at once.
 */
using System;
using System.Collections.Generic;
using System.Media;

namespace HUtMSiTaPOttNR
{
	public partial class MasterGame
	{
		/// <summary>
		/// Loops on console input until a command yields an action, then returns true with action,
		/// actionObject and segmentOfOccurrence filled in. Help, inventory and equipment commands,
		/// and refused or cancelled choices, print and loop back to the prompt. It returns false
		/// only when GetMagicItemToUse does, and only the first character of the line is read.
		/// </summary>
		private bool GetActionForRound(out ActionForRound action,out object actionObject,out int segmentOfOccurrence)
		{
			// Defaults for commands that set no object or segment; for example the bare-hand
			// attack returns Attack with a null actionObject and segment 0.
			actionObject=null;
			action=ActionForRound.None;
			segmentOfOccurrence=0;
			while(true)
				{
				Console.Write("COMMAND (? for options): ");
				string cmd=Console.ReadLine();
				// An empty line becomes '\0', which falls into the help listing below.
				char charToTest=((cmd.Length>=1)?(cmd[0]):'\0');
				//case-insensitive:
				if(charToTest>='a' && charToTest<='z')
					charToTest=(char)(charToTest-32);
				switch(charToTest)
					{
					case '\0':
					case '?':
						Console.WriteLine("Combat options:");
						Console.WriteLine("a -- Advance to the next room");
						Console.WriteLine("c -- Cast a spell");
						Console.WriteLine("e -- Eat a goodberry");
						if(wielded!=null)
							Console.WriteLine("g -- Grease up your wielded weapon with poison");
						Console.WriteLine("i -- take Inventory of your weapons and power treasures");
						// The bare-hand range is the dice's lowest and highest roll, each shifted
						// by the strength adjustment; a 1-2 die with an adjustment of +1 shows
						// "2-3".
						Console.WriteLine("j -- attack with your bare hand (for "+(DieRollLowEnd(BareHandsDamageDice)+DamageAdjustmentFromStrength)+"-"+(DieRollHighEnd(BareHandsDamageDice)+DamageAdjustmentFromStrength)+")");
						if(wielded!=null)
							{
							// The die type is picked by whether the first monster in monsters is
							// Large, so the shown range is against that monster; DmgBonus gets
							// null as its second argument.
							DieType die=(monsters[0].Size==MonsterSize.Large?wielded.DieTypeVsLarge:wielded.DieTypeVsSmallOrMedium);
							Console.Write("k -- attack with your "+wielded.FullName+" (for "+
								(DieRollLowEnd(die)+DmgBonus(wielded,null))+"-"+
								(DieRollHighEnd(die)+DmgBonus(wielded,null)));
							if(wielded.UnusualPower==Weapon.SpecialPower.Vorpal)
								Console.Write(" plus optional decapitation");
							Console.WriteLine(")");
							}
						if(pseudoweapon!=null)
							{
							DieType die=(monsters[0].Size==MonsterSize.Large?pseudoweapon.DieTypeVsLarge:pseudoweapon.DieTypeVsSmallOrMedium);
							Console.Write("l -- attack with your "+pseudoweapon.FullName+" (for "+
								(DieRollLowEnd(die)+DmgBonus(pseudoweapon,null))+"-"+
								(DieRollHighEnd(die)+DmgBonus(pseudoweapon,null)));
							if(pseudoweapon.UnusualPower==Weapon.SpecialPower.Vorpal)
								Console.Write(" plus optional decapitation");
							Console.WriteLine(")");
							}
						Console.WriteLine("m -- parry (instead of attacking)");
						Console.WriteLine("n -- automatically kill a helpless opponent");
						Console.WriteLine("p -- Put on a magic item");
						Console.WriteLine("r -- Retreat back by one room");
						Console.WriteLine("t -- Take off a magic item");
						Console.WriteLine("u -- Use a class ability that isn't a spell");
						Console.WriteLine("v -- Use a magic item that has a non-passive ability");
						Console.WriteLine("w -- change which weapon you're Wielding in your main hand");
						Console.WriteLine("y -- change what you're using in your off hand");
						break;
						
					// action is set to Flee up front and reset to None as a flag when a monster
					// that isn't friendly, has no aggroTarget and is latched on is found; the
					// break below then returns to the prompt.
					case 'A':
						action=ActionForRound.Flee;
						foreach(Monster m in monsters)
							{
							if(m.playerCharacterFriendlyRoundsRemaining<=0 && m.aggroTarget==null && m.latchedOntoTarget)
								{
								if(m.Name=="pair of pants")
									Console.WriteLine("You can't retreat from a pair of pants locked around your neck!");
								else
									Console.WriteLine("You can't leave now!  "+MonsterFullNameWithOrdinal(m,true)+" isn't done with you yet!");
								action=ActionForRound.None;
								break;
								}
							}
						if(action==ActionForRound.None)
							break;
						// Flee carries a direction in actionObject: 1 here for advancing, -1 under
						// 'R' for retreating.
						actionObject=(1);
						return true;
						
					case 'C':
						Spell spell=GetSpellToCastInCombat();
						if(spell==null)
							break;
						actionObject=spell;
						action=ActionForRound.CastSpell;
						// Only a casting time of ten segments or less sets the segment; 3
						// remaining gives segmentOfOccurrence 3, while 15 leaves it at 0.
						if(spell.castingSegmentsRemaining<=10)
							segmentOfOccurrence=spell.castingSegmentsRemaining;
						return true;
						
					case 'E':
						if(goodberries<=0)
							{
							Console.WriteLine("You're fresh out of goodberries.");
							break;
							}
						action=ActionForRound.EatAGoodberry;
						return true;
						
					case 'G':
						WeaponPoison poison=ChoosePoisonToPutOnWeapon();
						if(poison==WeaponPoison.None)
							break;
						actionObject=poison;
						action=ActionForRound.PutPoisonOnWeapon;
						return true;
						
					case 'I':
						ShowInven();
						break;
						
					case 'J':
						// Each attack and parry command is refused while
						// employedResurrectionOrDestruction is set.
						if(employedResurrectionOrDestruction)
							{
							Console.WriteLine("You can't engage in combat until you've had your bed rest.");
							break;
							}
						action=ActionForRound.Attack;
						return true;
						
					// With no wielded weapon this command is refused, so a null weapon in an
					// Attack comes only from 'j'.
					case 'K':
						if(employedResurrectionOrDestruction)
							{
							Console.WriteLine("You can't engage in combat until you've had your bed rest.");
							break;
							}
						if(wielded==null)
							{
							Console.WriteLine("You're not wielding a weapon.");
							break;
							}
						actionObject=wielded;
						action=ActionForRound.Attack;
						return true;
						
					case 'L':
						if(employedResurrectionOrDestruction)
							{
							Console.WriteLine("You can't engage in combat until you've had your bed rest.");
							break;
							}
						if(pseudoweapon==null)
							{
							Console.WriteLine("You don't have a conjured weapon.");
							break;
							}
						actionObject=pseudoweapon;
						action=ActionForRound.Attack;
						return true;
						
					case 'M':
						if(employedResurrectionOrDestruction)
							{
							Console.WriteLine("You can't engage in combat until you've had your bed rest.");
							break;
							}
						if(wielded==null)
							{
							Console.WriteLine("You can't parry with your bare hands.  Unless you're Adrian Veidt.");
							break;
							}
						Console.WriteLine("Ho!  Ha ha!  Guard!  Turn!  Parry!  Dodge!  Spin!");
						action=ActionForRound.Parry;
						return true;
						
					case 'N':
						Monster victim=ChooseHelplessMonsterToAutoKill();
						if(victim==null)
							break;
						actionObject=victim;
						action=ActionForRound.AutoKill;
						return true;
						
					case 'P':
						PutOnAMagicItem();
						break;

					// Same latch check as 'A', with a local flag instead of reusing action.
					case 'R':
						{
						bool canNOTBeLeft=false;
						foreach(Monster monster in monsters)
							{
							if(monster.playerCharacterFriendlyRoundsRemaining<=0 && monster.aggroTarget==null && monster.latchedOntoTarget)
								{
								if(monster.Name=="pair of pants")
									Console.WriteLine("You can't retreat from a pair of pants locked around your neck!");
								else
									Console.WriteLine("You can't leave now!  "+MonsterFullNameWithOrdinal(monster,true)+" isn't done with you yet!");
								canNOTBeLeft=true;
								break;
								}
							}
						if(canNOTBeLeft)
							break;
						}
						actionObject=(-1);
						action=ActionForRound.Flee;
						return true;
						
					case 'T':
						TakeOffAMagicItem();
						break;

					case 'U':
						NonSpellClassAbility ability=GetClassAbilityToUse();
						if(ability==null)
							break;
						action=ActionForRound.UseClassAbility;
						actionObject=ability;
						return true;

					case 'V':
						GeneralMagicItem magicItem;
						int segmentOfItemUse;
						// A false result from the item chooser leaves this method with false,
						// unlike a null item, which only returns to the prompt.
						if(GetMagicItemToUse(out magicItem,out segmentOfItemUse)==false)
							return false;
						if(magicItem==null)
							break;
						action=ActionForRound.UseMagicItem;
						actionObject=magicItem;
						segmentOfOccurrence=segmentOfItemUse;
						return true;

					case 'W':
						ChooseWeaponToWieldInMainHand();
						break;

					case 'Y':
						ChooseWeaponOrShieldForOffHand();
						break;

					default:
						// Plays the system's Hand sound for an unknown letter before the prompt
						// repeats.
						SystemSounds.Hand.Play();
						Console.WriteLine("Bad command, "+name+" the extra-terrestrial!");
						break;
					}
				}
		}
		
		/// <summary>
		/// Places m's attacks for the round: none if it can't act, two if hasted, otherwise one, at
		/// slots middle-n, middle-n+2 and so on, which sit symmetrically around the centre slot.
		/// With 3 slots middle is 2, so one attack lands in slot 1 and two land in slots 0 and 2.
		/// The array has 2N-1 slots with N at least this count, so the indices stay in range.
		/// </summary>
		private void AddMonsterToAttackRoutineSlots(Monster m,List<Monster>[] attackSlots)
		{
		int middle=(attackSlots.Length+1)/2;
								
		int numAttacksSoFar;
		if(m.roundsUnableToAct>0)
			numAttacksSoFar=0;
		else if(m.roundsHasted>0)
			numAttacksSoFar=2;
		else
			numAttacksSoFar=1;
								
		for(int i=0;i<numAttacksSoFar;++i)
			{
			int slotNumForThisAttack=middle-numAttacksSoFar+(i*2);
			attackSlots[slotNumForThisAttack].Add(m);
			}
		}
		
		/// <summary>
		/// Friendly zombies each get one entry in the last slot whatever their haste; calling this
		/// before or after AddMonsterSideZombiesToAttackRoutineSlots decides which side's zombies
		/// act first there.
		/// </summary>
		private void AddPlayerSideZombiesToAttackRoutineSlots(List<Monster>[] attackSlots)
		{
		foreach(Monster m in monsters)
			if(m.playerCharacterFriendlyRoundsRemaining>0 && m.InitiativeType==MonsterInitiativeType.Zombie)
				attackSlots[attackSlots.Length-1].Add(m);
		}
		
		/// <summary>
		/// Counterpart for zombies that aren't friendly, also appended to the last slot.
		/// </summary>
		private void AddMonsterSideZombiesToAttackRoutineSlots(List<Monster>[] attackSlots)
		{
		foreach(Monster m in monsters)
			if(m.playerCharacterFriendlyRoundsRemaining<=0 && m.InitiativeType==MonsterInitiativeType.Zombie)
				attackSlots[attackSlots.Length-1].Add(m);
		}
		
		/// <summary>
		/// Spreads the player's numPlayerAttackRoutines entries, each a null, with the same
		/// middle-n+2i spacing as monsters. With strikeFirst the first entry goes instead to the
		/// head of slot 0, ahead of everything already added, and the rest keep their spaced slots.
		/// With 3 slots and 2 routines the entries land in slots 0 and 2, and strikeFirst moves the
		/// slot-0 one to the front.
		/// </summary>
		private void AddPlayerCharacterToAttackRoutineSlots(int numPlayerAttackRoutines,List<Monster>[] attackSlots,bool strikeFirst)
		{
		int middle=(attackSlots.Length+1)/2;
								
		for(int i=0;i<numPlayerAttackRoutines;++i)
			{
			if(i==0 && strikeFirst)
				attackSlots[0].Insert(0,null);
			else
				{
				int slotNumForThisAttack=middle-numPlayerAttackRoutines+(i*2);
				attackSlots[slotNumForThisAttack].Add(null);
				}
			}
		}
		
		/// <summary>
		/// Adds each friendly non-zombie monster; being called before or after the other Add
		/// helpers fixes this side's place within shared slots.
		/// </summary>
		private void AddPlayerSideMonstersToAttackRoutineSlots(List<Monster>[] attackSlots)
		{
		foreach(Monster m in monsters)
			{
			if(m.playerCharacterFriendlyRoundsRemaining>0 && m.InitiativeType!=MonsterInitiativeType.Zombie)
				{
				AddMonsterToAttackRoutineSlots(m,attackSlots);
				}
			}
		}
		
		/// <summary>
		/// The same for non-zombie monsters that aren't friendly.
		/// </summary>
		private void AddMonsterSideMonstersToAttackRoutineSlots(List<Monster>[] attackSlots)
		{
		foreach(Monster m in monsters)
			{
			if(m.playerCharacterFriendlyRoundsRemaining<=0 && m.InitiativeType!=MonsterInitiativeType.Zombie)
				{
				AddMonsterToAttackRoutineSlots(m,attackSlots);
				}
			}
		}
		
		/// <summary>
		/// Asks the player for a new melee target and returns false if none is chosen. If
		/// GetNumAttacks for the new target is not above the routines already done, the extra
		/// attacks were only earned against earlier targets, so the player's remaining entries are
		/// cleared and false is returned. With 3 attacks earned, 1 done and a new target allowing
		/// 1, 1&lt;=1 cancels the other two.
		/// </summary>
		private bool PickNewPlayerMeleeTarget(ref Monster meleeTarget,int numPlayerAttackRoutinesPerformedSoFar,List<Monster>[] attackSlots,int round,Weapon w)
		{
		meleeTarget=ChooseTarget(true,null,false);
		if(meleeTarget==null)
			{
			return false;
			}
		if(GetNumAttacks(round,w,meleeTarget)<=numPlayerAttackRoutinesPerformedSoFar)
			{
			Console.WriteLine("Sorry, the only reason you got so many attacks this round was that you were");
			Console.WriteLine("swinging at targets with less than 1 hit die, or which were totally helpless.");
			Console.WriteLine("A "+meleeTarget.Name+" has about "+meleeTarget.Level+" hit dice.");
			if(meleeTarget.roundsHelpless<=0)
				Console.WriteLine("(And this one isn't totally helpless.)");
			// Removing one null per slot clears all the player's remaining attacks, since the
			// player is placed at most once in any slot.
			foreach(List<Monster> slot in attackSlots)
				slot.Remove(null);
			return false;
			}
		return true;
		}
		
		/// <summary>
		/// Runs one player entry. A spell whose remaining casting segments equal segmentOfAction
		/// completes here in place of the round's action; otherwise the chosen action runs. The
		/// switch runs on each player entry reached, so with two routines it runs twice. False from
		/// a spell, attack, ability or item goes up and stops the round.
		/// </summary>
		private bool PerformPlayerAttackRoutine(ref Monster meleeTarget,int numPlayerAttackRoutines,int numPlayerAttackRoutinesPerformedSoFar,List<Monster>[] attackSlots,int round,ActionForRound actionForRound,object actionObject,int segmentOfAction)
		{
		//Spells might be thrown during this attack...
		
		if(spellBeingCast!=null && spellBeingCast.castingSegmentsRemaining==segmentOfAction)
			{
			spellBeingCast.castingSegmentsRemaining=0;//Since we know this is zero at this point.
			
			// Under an anti-magic field the spell is still used up and spellBeingCast cleared, but
			// CastDelegate is not called.
			if(!antiMagicFieldActive && !spellBeingCast.CastDelegate(spellBeingCast))
				return false;

			spellBeingCast=null;
			return true;
			}
					
		//We'll also check if the player's action is to attack.
					
		switch(actionForRound)
			{
			case ActionForRound.Attack:
				Weapon w=actionObject as Weapon;
				// && binds before ||, so the kept target is used only while it is still in
				// monsters; otherwise a new one is picked, and a failed pick skips both hands. w
				// is null for the bare-hand command.
				if(meleeTarget!=null && monsters.Contains(meleeTarget) || PickNewPlayerMeleeTarget(ref meleeTarget,numPlayerAttackRoutinesPerformedSoFar,attackSlots,round,w))
					{
					if(!meleeTarget.GetAttackedWithWeapon(w))
						return false;
					// A filled off hand gives a second attack, picking a new target if the first
					// blow removed the current one from monsters.
					if(wieldedInOffHand!=null)
						{
						if(monsters.Contains(meleeTarget) || PickNewPlayerMeleeTarget(ref meleeTarget,numPlayerAttackRoutinesPerformedSoFar,attackSlots,round,w))
							{
							if(!meleeTarget.GetAttackedWithWeapon(wieldedInOffHand))
								return false;
							}
						}
					}
				break;
				
			// Flee, Parry and CastSpell do nothing in this routine; here a spell is only cast
			// through the spellBeingCast check above.
			case ActionForRound.Flee:
				break;
				
			case ActionForRound.Parry:
				break;

			case ActionForRound.CastSpell:
				break;
				
			case ActionForRound.AutoKill:
				Monster victim=actionObject as Monster;
				victim.Vanquished();
				break;
				
			case ActionForRound.EatAGoodberry:
				Console.WriteLine("My, that was a yummy goodberry.");
				// The first eight goodberries counted in goodberriesEaten heal one point each;
				// from the ninth on nothing is healed.
				++goodberriesEaten;
				if(goodberriesEaten<=8)
					{
					Console.WriteLine("Good enough, in fact, that it heals you of one damage point.");
					HealDamage(1);
					}
				else
					Console.WriteLine("You've already had too many today for it to heal any more damage, though.");
				couldHaveBeenUsingBardicPoetryLastRound=false;
				break;
				
			case ActionForRound.PutPoisonOnWeapon:
				// The poison goes onto the main-hand weapon and its count in poisons drops by one,
				// with the key removed at zero.
				WeaponPoison poison=(WeaponPoison)actionObject;
				wielded.poison=poison;
				--poisons[poison];
				if(poisons[poison]<=0)
					poisons.Remove(poison);
				Console.WriteLine("Done!  You are now wielding a "+wielded.FullName+".");
				break;
				
			case ActionForRound.UseClassAbility:
				NonSpellClassAbility ability=actionObject as NonSpellClassAbility;
				if(ability.use(ability)==false)
					return false;
				break;

			case ActionForRound.UseMagicItem:
				couldHaveBeenUsingBardicPoetryLastRound=false;
				if((actionObject as GeneralMagicItem).UseForRoundDelegate()==false)
					return false;
				break;
			}

		return true;
  		}

		/// <summary>
		/// Runs one monster entry. A monster with an aggroTarget fights that creature; one without
		/// attacks the player unless it is friendly or cantAttackUnlessAttacked. Each pre-attack
		/// delegate runs at most once per monster per round, since the monster is taken out of
		/// monstersWhosePreAttackDelegateNeedsToBeCalled first. Returning true without attacking
		/// lets the caller move on; false stops the round.
		/// </summary>
		private bool PerformMonsterAttackRoutine(Monster m,List<Monster>[] attackSlots,int round,List<Monster> monstersWhosePreAttackDelegateNeedsToBeCalled,ref int attacksMadeVsShieldThisRound,ref int undeadHitDiceHedgedSoFarThisRound,ref int airElementalHitDiceHedgedSoFarThisRound,ref int earthElementalHitDiceHedgedSoFarThisRound,ref int fireElementalHitDiceHedgedSoFarThisRound,ref int waterElementalHitDiceHedgedSoFarThisRound,ref int generalElementalHitDiceHedgedSoFarThisRound)
		{
		// A target that has left monsters is replaced; if none can be assigned the monster loses
		// this attack.
		if(m.aggroTarget!=null && !monsters.Contains(m.aggroTarget))
			{
			//Can it aggro a new target right now?
			if(!AssignNewAggroTarget(m))
				return true;
			}
					
		if(m.aggroTarget!=null)
			{
			if(monstersWhosePreAttackDelegateNeedsToBeCalled.Contains(m))
				{
				monstersWhosePreAttackDelegateNeedsToBeCalled.Remove(m);
				if(m.PreAttacksSpecialActionVsMonsterDelegate!=null)
					{
					bool attacksRegardless;
					m.PreAttacksSpecialActionVsMonsterDelegate(m,m.aggroTarget,out attacksRegardless);
					if(!attacksRegardless)
						{
						// Removing m from every slot cancels a hasted second attack too, as each
						// slot holds it at most once.
						foreach(List<Monster> slot in attackSlots)
							slot.Remove(m);
						return true;
						}
					//As with latching creatures, it's possible
					//for the target to be killed without the
					//creature "attacking".
					if(!monsters.Contains(m.aggroTarget))
						{
						// If the delegate disposed of the target, the monster needs another;
						// without one it stops here.
						if(!AssignNewAggroTarget(m))
							return true;
						else if(m.aggroTarget==null)
							return true;
						}
					}
				}
						
			// The six hedge counters come by ref from InterleaveAttackRoutines, so
			// HedgedWhenAttackingPlayerFriendlyMonster sees the totals built by earlier attacks
			// this round. Unhedged, the attack runs, told by its last argument whether a room
			// change is pending.
			if(m.aggroTarget.playerCharacterFriendlyRoundsRemaining>0
			   && m.HedgedWhenAttackingPlayerFriendlyMonster(
				   ref undeadHitDiceHedgedSoFarThisRound,
				   ref airElementalHitDiceHedgedSoFarThisRound,
				   ref earthElementalHitDiceHedgedSoFarThisRound,
				   ref fireElementalHitDiceHedgedSoFarThisRound,
				   ref waterElementalHitDiceHedgedSoFarThisRound,
				   ref generalElementalHitDiceHedgedSoFarThisRound
				)
			)
				{
				Console.WriteLine(MonsterFullNameWithOrdinal(m,true)+" tries to hit "+MonsterFullNameWithOrdinal(m.aggroTarget,false)+", but is kept at bay.");
				}
			else if(m.PerformAttackRoutine(round,ref attacksMadeVsShieldThisRound,forcedRoomChange!=0)==false)
				return false;
			}
		else
			{
			//Shouldn't attack without the proper stimulus?
			if(m.cantAttackUnlessAttacked ||
			   //Is probably already targeted or latched onto a friend of the player character.
			   m.playerCharacterFriendlyRoundsRemaining>0)
				{
				// Such a monster idles this entry; the caller then removes it from the slot.
				return true;
				}

			//Before we start flailing around swinging weapons,
			//there might be special actions allowed first.
			if(monstersWhosePreAttackDelegateNeedsToBeCalled.Contains(m))
				{
				monstersWhosePreAttackDelegateNeedsToBeCalled.Remove(m);
				if(m.PreAttacksSpecialActionDelegate!=null)
					{
					bool attacksRegardless;
					// Unlike the delegate against monsters, this one's false return stops the
					// round.
					if(m.PreAttacksSpecialActionDelegate(m,out attacksRegardless)==false)
						return false;
					if(!attacksRegardless)
						{
						foreach(List<Monster> slot in attackSlots)
							slot.Remove(m);
						return true;
						}
					}
				}
							
			//Step one: magical strength bonuses and the like are dispelled.
			if(pseudoweaponRoundsRemaining>0 || magicallyEnhancedStrength>0 || lastingEffects.Count>0)
				{
				///Any non-instantaneous, arguably-dispellable spells active on the
				///players?
				if(antiMagicFieldActive==false)
					{
					// Each effect from a spell gets its own DispelMagic check at that spell's
					// caster level. Dispelled ones are collected first and removed afterwards,
					// because removing from lastingEffects inside its own foreach would throw.
					List<LastingEffect> removedTheseLastingEffects=new List<LastingEffect>();
					foreach(LastingEffect le in lastingEffects)
						if(le.spell!=null && m.DispelMagic(le.spell.CasterLevel)==true)
							removedTheseLastingEffects.Add(le);
					if(removedTheseLastingEffects.Count>0)
						{
						Console.Write(MonsterFullNameWithOrdinal(m,true)+" dispelled your");
						foreach(LastingEffect le in removedTheseLastingEffects)
							{
							Console.Write(le.name+" ");
							if(le.magicallyAddedHitPoints>0)
								{
								Console.Write(" (and its remaining "+le.magicallyAddedHitPoints+" hit points)");
								}
							lastingEffects.Remove(le);
							}
						Console.WriteLine("!");
						// A successful dispel costs the monster the rest of its round: its entries
						// leave every slot.
						foreach(List<Monster> slot in attackSlots)
							slot.Remove(m);
						return true;
						}
					}
				///Then the pseudoweapon.
				if(antiMagicFieldActive==false &&
				   (pseudoweaponRoundsRemaining>0 || magicallyEnhancedStrength>0) &&
				   m.DispelMagic(HighestActiveLevel)==true)
					{
					// Reached only when no lasting effect was dispelled; one DispelMagic check
					// against HighestActiveLevel removes both the conjured weapon and all
					// magically enhanced strength.
					Console.Write(MonsterFullNameWithOrdinal(m,true)+" dispelled your");
					if(pseudoweaponRoundsRemaining>0)
						{
						pseudoweaponRoundsRemaining=0;
						if(pseudoweapon!=null)
							{
							Console.Write(" "+pseudoweapon.Name);
							pseudoweapon=null;
							}
						else
							Console.Write(" conjured weapon (which I can't find)"); //Shouldn't happen
						}
					if(magicallyEnhancedStrength>0)
						{
						magicallyEnhancedStrength=0;
						magicallyEnhancedExceptionalStrength=0;
						Console.Write(" strength");
						}
					Console.WriteLine("!");
					foreach(List<Monster> slot in attackSlots)
						slot.Remove(m);
					return true;
					}
				}

			//Step two: protections from evil and good come into play,
			//ahead of any hedging.
			bool hedged=false;
			// A matching protection from evil or good short-circuits the else-if, so the hit-dice
			// hedge counters are not touched for that monster.
			if((IsProtectedFromEvil && m.HedgedByProtectionFromEvil) ||
			   (IsProtectedFromGood && m.HedgedByProtectionFromGood))
				{
				hedged=true;
				}
			else if(m.HedgedWhenAttackingPlayerFriendlyMonster(
				   ref undeadHitDiceHedgedSoFarThisRound,
				   ref airElementalHitDiceHedgedSoFarThisRound,
				   ref earthElementalHitDiceHedgedSoFarThisRound,
				   ref fireElementalHitDiceHedgedSoFarThisRound,
				   ref waterElementalHitDiceHedgedSoFarThisRound,
				   ref generalElementalHitDiceHedgedSoFarThisRound)
				)	
				{
				hedged=true;
				}
			// The checks run in order and stop at the first that applies: hedging, the potion of
			// invulnerability, then the prismatic sphere, whose false result stops the round. The
			// attack itself runs only if the monster is still in monsters after the sphere.
			if(hedged)
				{
				Console.WriteLine(MonsterFullNameWithOrdinal(m,true)+" tries to hit you, but is kept at bay.");
				}
			else if(PotionOfInvulnerabilityBonus>0 && m.PlusForDeterminingWhatKindsOfCreaturesItCanHit<1)
				{
				// The potion stops any monster whose
				// PlusForDeterminingWhatKindsOfCreaturesItCanHit is below 1.
				Console.WriteLine(MonsterFullNameWithOrdinal(m,true)+" tries to hit you, but your potion of");
				Console.WriteLine("invulnerability makes that impossible.");
				}
			else if(!MonsterStrikesThroughPrismaticSphere(m))
				return false;
			else if(monsters.Contains(m) && m.PerformAttackRoutine(round,ref attacksMadeVsShieldThisRound,forcedRoomChange!=0)==false)
				return false;
			}
		return true;
		}
		
		/// <summary>
		/// Dispatches one slot entry. For null, the player's completed routines are counted so
		/// PickNewPlayerMeleeTarget can compare against them. A monster that left monsters or can't
		/// act returns true so the round goes on. The ref counters and meleeTarget belong to
		/// InterleaveAttackRoutines and pass through to the callees.
		/// </summary>
		private bool PerformAttackRoutine(Monster m,List<Monster>[] attackSlots,List<Monster> monstersWhosePreAttackDelegateNeedsToBeCalled,ref int attacksMadeVsShieldThisRound,ref int undeadHitDiceHedgedSoFarThisRound,ref int airElementalHitDiceHedgedSoFarThisRound,ref int earthElementalHitDiceHedgedSoFarThisRound,ref int fireElementalHitDiceHedgedSoFarThisRound,ref int waterElementalHitDiceHedgedSoFarThisRound,ref int generalElementalHitDiceHedgedSoFarThisRound,ref Monster meleeTarget,int numPlayerAttackRoutines,ref int numPlayerAttackRoutinesPerformedSoFar,int round,ActionForRound actionForRound,object actionObject,int segmentOfAction)
		{
		if(m==null)
			{
			//A player attack.
			if(!PerformPlayerAttackRoutine(ref meleeTarget,numPlayerAttackRoutines,numPlayerAttackRoutinesPerformedSoFar,attackSlots,round,actionForRound,actionObject,segmentOfAction))
				return false;
			++numPlayerAttackRoutinesPerformedSoFar;
			}
		else
			{
			//Some non-player creature's attack.
			if(!monsters.Contains(m))
				{
				//Still continue, though; these
				//monsters don't get skipped,
				//they just stop doing things.
				return true;
				}
					
			if(m.roundsUnableToAct>0)
				{
				//...Ditto.
				return true;
				}
					
			if(!PerformMonsterAttackRoutine(
				m,attackSlots,round,monstersWhosePreAttackDelegateNeedsToBeCalled,ref attacksMadeVsShieldThisRound,ref undeadHitDiceHedgedSoFarThisRound,ref airElementalHitDiceHedgedSoFarThisRound,ref earthElementalHitDiceHedgedSoFarThisRound,ref fireElementalHitDiceHedgedSoFarThisRound,ref waterElementalHitDiceHedgedSoFarThisRound,ref generalElementalHitDiceHedgedSoFarThisRound
				)
			  )
			  	return false;
			}
							
		//This may have happened during a previous attack.
		if(forcedRoomChange!=0 || roundsIncapacitated>0)
			{
			// A room change or incapacitation, from this entry or an earlier one, cancels the
			// player's remaining attacks in every slot while monsters keep theirs.
			foreach(List<Monster> slot in attackSlots)
				slot.Remove(null);
			}
		return true;
		}

		/// <summary>
		/// Builds and plays the round's slots. The slot count is 2N-1, N being the larger of the
		/// player's routines and the most attacks any monster gets, so 2 player routines and a
		/// hasted monster give 3 slots. meleeTarget is this method's copy, updated by ref as
		/// targets change.
		/// </summary>
		private bool InterleaveAttackRoutines(Monster meleeTarget,int numPlayerAttackRoutines,int round,ActionForRound actionForRound,object actionObject,int segmentOfAction)
		{
		//We've rolled for segmentOfPlayerAction, or we've
		//proceeded to zero in a round after fleeing the round
		//before, and so skipped the action-picking dialog.
		//Either means that we need to interleave this round's
		//attacks.
				
		////Let's see how many attacks there are total.
		int numPlayerAttackRoutinesThisRound=numPlayerAttackRoutines;
		foreach(Monster m in monsters)
			{
			// Same 0, 1 or 2 count as AddMonsterToAttackRoutineSlots, so every monster's slot
			// indices fit the array.
			int numAttacksSoFar;
			if(m.roundsUnableToAct>0)
				numAttacksSoFar=0;
			else if(m.roundsHasted>0)
				numAttacksSoFar=2;
			else
				numAttacksSoFar=1;
						
			if(numAttacksSoFar>numPlayerAttackRoutinesThisRound)
				numPlayerAttackRoutinesThisRound=numAttacksSoFar;
			}
		
		List<Monster>[] attackSlots=new List<Monster>[numPlayerAttackRoutinesThisRound*2-1];
		for(int i=0;i<attackSlots.Length;++i)
			{
			attackSlots[i]=new List<Monster>();
			}
		
		//Alright, now we know how many attacks we'll be making
		//this round.

		//Only an attack with a quickness weapon lets the
		//player character strike first.
		bool preInitPreventsPlayerCharacterSideAttack=false;
		if(actionForRound==ActionForRound.Attack && actionObject is Weapon &&
		   (actionObject as Weapon).UnusualPower==Weapon.SpecialPower.Quickness)
			{
			preInitPreventsPlayerCharacterSideAttack=true;
			}
		
		// Entries are appended, so call order decides who acts first within a shared slot. Here
		// both monster sides come before the player and Quickness is ignored. When the player's
		// roll is below the monsters', hostile monsters come first and the player last unless
		// pulled to the front by Quickness; otherwise friendly monsters, then the player, then
		// hostile ones.
		if(this.playerSideInitiativeRoll<segmentOfAction &&
			this.playerSideInitiativeRoll>=this.monsterSideInitiativeRoll)
			{
			AddPlayerSideMonstersToAttackRoutineSlots(attackSlots);
			AddMonsterSideMonstersToAttackRoutineSlots(attackSlots);
			AddPlayerCharacterToAttackRoutineSlots(numPlayerAttackRoutines,attackSlots,false);
			}
		else if(this.playerSideInitiativeRoll<this.monsterSideInitiativeRoll)
			{
			AddMonsterSideMonstersToAttackRoutineSlots(attackSlots);
			AddPlayerSideMonstersToAttackRoutineSlots(attackSlots);
			AddPlayerCharacterToAttackRoutineSlots(numPlayerAttackRoutines,attackSlots,preInitPreventsPlayerCharacterSideAttack);
			}
		else
			{
			AddPlayerSideMonstersToAttackRoutineSlots(attackSlots);
			AddPlayerCharacterToAttackRoutineSlots(numPlayerAttackRoutines,attackSlots,preInitPreventsPlayerCharacterSideAttack);
			AddMonsterSideMonstersToAttackRoutineSlots(attackSlots);
			}
		
		// Zombies follow all other entries in the last slot; hostile zombies go first when the
		// player's roll is below the monsters', as in the second branch above.
		if(playerSideInitiativeRoll<monsterSideInitiativeRoll)
			{
			AddMonsterSideZombiesToAttackRoutineSlots(attackSlots);
			AddPlayerSideZombiesToAttackRoutineSlots(attackSlots);
			}
		else
			{
			AddPlayerSideZombiesToAttackRoutineSlots(attackSlots);
			AddMonsterSideZombiesToAttackRoutineSlots(attackSlots);
			}
							
		// A copy, so each monster's pre-attack delegate fires on its first entry this round only,
		// while monsters itself is left as it is.
		List<Monster> monstersWhosePreAttackDelegateNeedsToBeCalled=new List<Monster>(monsters);
							
		////FIGHT!						
		int numPlayerAttackRoutinesPerformedSoFar=0;
		// Round tallies shared by ref with every routine in the loop and started at zero on each
		// call.
		int attacksMadeVsShieldThisRound=0;
		int undeadHitDiceHedgedSoFarThisRound=0;
		int airElementalHitDiceHedgedSoFarThisRound=0;
		int earthElementalHitDiceHedgedSoFarThisRound=0;
		int fireElementalHitDiceHedgedSoFarThisRound=0;
		int waterElementalHitDiceHedgedSoFarThisRound=0;
		int generalElementalHitDiceHedgedSoFarThisRound=0;
		// Slots play in index order and both loops stop once continueCurrentRound becomes false.
		// Each slot is consumed from its head because routines may delete entries from this or
		// later slots, which would make an index walk skip or repeat entries.
		for(int i=0;i<attackSlots.Length && continueCurrentRound;++i)
			{
			//I want there to be no exiting, so that someone can
			//still attack after a killing blow.  But if
			//appropriate, the helpless queue element is removed.
			//So, since the list could change inside this while
			//loop, I'm going to do something weird.
			List<Monster> thisAttackSlot=attackSlots[i];
			while(thisAttackSlot.Count>0 && continueCurrentRound)
				{
				Monster m=thisAttackSlot[0];
						
				// A false result ends the round at once, leaving later entries unplayed.
				if(!PerformAttackRoutine(
					m,attackSlots,monstersWhosePreAttackDelegateNeedsToBeCalled,ref attacksMadeVsShieldThisRound,ref undeadHitDiceHedgedSoFarThisRound,ref airElementalHitDiceHedgedSoFarThisRound,ref earthElementalHitDiceHedgedSoFarThisRound,ref fireElementalHitDiceHedgedSoFarThisRound,ref waterElementalHitDiceHedgedSoFarThisRound,ref generalElementalHitDiceHedgedSoFarThisRound,ref meleeTarget,numPlayerAttackRoutines,ref numPlayerAttackRoutinesPerformedSoFar,round,actionForRound,actionObject,segmentOfAction
					))
					return false;
						
				if(thisAttackSlot.Count>0 && thisAttackSlot[0]==m)
					thisAttackSlot.RemoveAt(0); //Removes an element only if PerformAttackRoutine hasn't already removed it.
					//Otherwise, if it was removed, we just want to go on
					//to another element, right?
				}
			}
		// Reached when every slot is empty or continueCurrentRound turned false.
		return true;
		}

		}
}
