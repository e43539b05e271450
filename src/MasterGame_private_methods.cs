/*
 * Holds per-monster hooks that run before a monster's ordinary attacks in a round, either against
 * the player or, in the VsMonster variants, against another monster. Each hook keeps its
 * cross-round memory in the monster's own fields: stateVariable (breath counts, drained blood,
 * one-shot flags, packed counters), latchedOntoTarget and invisible. It sets the out flag
 * continueAttacks to false when its special action takes the place of the usual attacks, and true
 * when those attacks still follow. The player-facing hooks return false after a fatal outcome,
 * either a false result from PlayerTakeDamage or an explicit petrification, disintegration, slime
 * or venom ending, and true otherwise. They also change shared game state such as
 * roundsIncapacitated, roundsSlowed, lastingEffects and forcedRoomChange, and print all narration
 * straight to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
		/// <summary>
		/// Most dragon hooks share one shape: a limited breath count, an immunity check, a save
		/// that halves damage (or cancels it for monks), a further halving for improved evasion,
		/// then PlayerTakeDamage, whose result becomes the return value. Every branch assigns
		/// continueAttacks before returning, because an out parameter must be set on each path.
		/// </summary>
		private bool BronzeDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			// stateVariable counts breaths already used, so at most three breaths happen (0, 1 and
			// 2 pass the test). Each round has a 1-in-2 chance to breathe, since Next(1, 3) on a
			// System.Random-style rnd yields 1 or 2.
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				if (rnd.Next(1, 3) == 1)
				{
					System.Console.WriteLine("The bronze dragon breathes a lightning bolt at you!");
					if (IsImmuneToDragonBreath)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					// Breath damage is the dragon's current hit points, so a wounded dragon
					// breathes weaker. For example, a dragon at 48 HP deals 48 on a failed save
					// and 24 on a made one.
					int damage = monster.HitPoints;
					// The third argument is true only when the player wears armor named "leather";
					// Gold fills the same slot from its canSaveForHalf flag.
					if (SaveVsBreathWeapon(monster, true, ((armor != null) && (armor.Name == "leather")), 0, DamageType.Electricity))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw.");
						// A monk who makes the save takes nothing and returns at once, so the
						// evasion halving below applies to monks only after a failed save.
						if (ActiveClassesInclude(CharClass.Monk))
						{
							return true;
						}
						else
						{
							System.Console.WriteLine("Unfortunately, you still take half damage.");
							damage /= 2;
						}
					}
					// Halving happens after the save, so both halvings stack for a player who
					// reaches this line with a made save: 48 becomes 24 and then 12.
					if (this.HasImprovedEvasion)
					{
						System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
						damage /= 2;
					}
					return PlayerTakeDamage(damage, monster.Level, DamageType.Electricity, false);
				}
				else
				{
					System.Console.WriteLine("The bronze dragon breathes a cloud of repulsion gas at you!");
					if (IsImmuneToDragonBreath || IsImmuneToGas)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					if (SaveVsBreathWeapon(monster, true, false, 0, DamageType.PoisonGas))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
						return true;
					}
					else
					{
						System.Console.WriteLine("It's the worst halitosis you've ever smelled!  Run away!  Run away!!");
						// A failed save against the repulsion gas does no damage; it only sets
						// forcedRoomChange to -1, and continueAttacks stays false.
						this.forcedRoomChange = -1;
						return true;
					}
				}
			}
            else
            {
				continueAttacks = true;
				return true;
			}
        }

		/// <summary>
		/// Same breath cap and acid damage path as the bronze lightning, but the third save
		/// argument is always true.
		/// </summary>
		private bool CopperDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				if (rnd.Next(1, 3) == 1)
				{
					System.Console.WriteLine("The copper dragon breathes a stream of acid at you!");
					if (IsImmuneToDragonBreath)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					int damage = monster.HitPoints;
					if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Acid))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw.");
						if (ActiveClassesInclude(CharClass.Monk))
						{
							return true;
						}
						else
						{
							System.Console.WriteLine("Unfortunately, you still take half damage.");
							damage /= 2;
						}
					}
					if (this.HasImprovedEvasion)
					{
						System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
						damage /= 2;
					}
					return PlayerTakeDamage(damage, monster.Level, DamageType.Acid, false);
				}
				else
				{
					System.Console.WriteLine("The copper dragon breathes a cloud of slow gas at you!");
					if (IsImmuneToDragonBreath || IsImmuneToGas)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					// Monks of level 5 or higher skip the slow gas before any save is rolled.
					if (this.GetHighestActiveLevelAs(CharClass.Monk) >= 5)
					{
						System.Console.WriteLine("Fortunately, 5th level monks aren't affected by haste or slow spells.");
						return true;
					}
					if (SaveVsBreathWeapon(monster, true, false, 0, DamageType.PoisonGas))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
						return true;
					}
					else
					{
						System.Console.WriteLine("Oh no!  You are slowed for 6 rounds!");
						// A slowed player still faces this round's normal attacks, unlike the
						// other breath outcomes.
						continueAttacks = true;
						// An active "haste" effect absorbs the slow: the first match is removed
						// and the method returns without setting roundsSlowed. Returning right
						// after Remove means the loop never advances over the changed collection.
						foreach (LastingEffect lastingEffect in lastingEffects)
						{
							if (lastingEffect.name == "haste")
							{
								lastingEffects.Remove(lastingEffect);
								return true;
							}
						}
						roundsSlowed = 6;
						return true;
					}
				}
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The breath type is chosen first and then goes through one shared damage path. Chlorine
		/// sets canSaveForHalf to false and is also blocked by gas or poison immunity.
		/// </summary>
		private bool GoldDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
			{
				continueAttacks = false;
				monster.stateVariable += 1;
				DamageType damageType;
				bool canSaveForHalf;
				if (rnd.Next(1, 3) == 1)
				{
					System.Console.WriteLine("The gold dragon breathes a fire at you!");
					damageType = DamageType.Heat;
					canSaveForHalf = true;
				}
				else
				{
					System.Console.WriteLine("The gold dragon breathes chlorine gas at you!");
					damageType = DamageType.PoisonGas;
					canSaveForHalf = false;
				}
				// Fire is stopped only by dragon-breath immunity; chlorine is also stopped by gas
				// or poison immunity.
				if (IsImmuneToDragonBreath || ((damageType == DamageType.PoisonGas) && (IsImmuneToGas || IsImmuneToPoison)))
				{
                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
					return true;
				}
				// Both breath types deal damage equal to the dragon's current hit points before
				// the save and evasion halvings.
				int damage = monster.HitPoints;
				if (SaveVsBreathWeapon(monster, true, canSaveForHalf, 0, damageType))
				{
					System.Console.WriteLine("Fortunately, you made your saving throw.");
					if (ActiveClassesInclude(CharClass.Monk))
					{
						return true;
					}
					else
					{
						System.Console.WriteLine("Unfortunately, you still take half damage.");
						damage /= 2;
					}
				}
				if (this.HasImprovedEvasion)
				{
					System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
					damage /= 2;
				}
				return PlayerTakeDamage(damage, monster.Level, damageType, false);
			}
            else
            {
				continueAttacks = true;
				return true;
			}
        }

		/// <summary>
		/// Green dragons have a single breath, chlorine, and gas or poison immunity blocks it just
		/// as dragon-breath immunity does.
		/// </summary>
		private bool GreenDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				System.Console.WriteLine("The green dragon breathes chlorine gas at you!");
				if (IsImmuneToDragonBreath || IsImmuneToGas || IsImmuneToPoison)
				{
                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
					return true;
				}
				int damage = monster.HitPoints;
				if (SaveVsBreathWeapon(monster, true, false, 0, DamageType.PoisonGas))
				{
					System.Console.WriteLine("Fortunately, you made your saving throw.");
					if (ActiveClassesInclude(CharClass.Monk))
					{
						return true;
					}
					else
					{
						System.Console.WriteLine("Unfortunately, you still take half damage.");
						damage /= 2;
					}
				}
				if (this.HasImprovedEvasion)
				{
					System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
					damage /= 2;
				}
				return PlayerTakeDamage(damage, monster.Level, DamageType.PoisonGas, false);
			}
			else
            {
				continueAttacks = true;
				return true;
			}
		}

		/// <summary>
		/// stateVariable packs three 2-bit counters: bits 0–1 for cold, bits 2–3 for gas and bits
		/// 4–5 for sonic. For example, 9 decodes to cold 1, gas 2, sonic 0, and only cold and sonic
		/// breaths remain available.
		/// </summary>
		private bool PlatinumDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			int coldBreathCount = monster.stateVariable & 3;
			int gasBreathCount = (monster.stateVariable >> 2) & 3;
			int soundBreathCount = (monster.stateVariable >> 4) & 3;
			// Bahamut breathes while any counter is below 2, so breathing stops only once every
			// breath type has been used twice.
			if ((rnd.Next(1, 3) == 1) && ((coldBreathCount < 2) || (gasBreathCount < 2) || (soundBreathCount < 2)))
            {
				// Any breath attempt replaces the normal attacks; only a failed save against the
				// vapor sets this back to true.
				continueAttacks = false;
				bool breathed = false;
				// The outer test ensures at least one counter is below 2, so the loop keeps
				// drawing a type from 1 to 3 until it finds one still available. Each draw of a
				// used-up type just breaks out of the switch and tries again.
				while (!breathed)
                {
					switch (rnd.Next(1, 4))
					{
						case 1:
							if (coldBreathCount < 2)
							{
								breathed = true;
								coldBreathCount += 1;
								System.Console.WriteLine("Bahamut breathes a cone of cold at you!");
								if (IsImmuneToDragonBreath)
								{
                                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
									return true;
								}
								int damage = monster.HitPoints;
								if (SaveVsBreathWeapon(monster, true, true, -3, DamageType.Cold))
								{
									System.Console.WriteLine("Fortunately, you made your saving throw.");
									if (ActiveClassesInclude(CharClass.Monk))
									{
										// This break leaves only the switch; breathed is already
										// true, so the while loop also ends and the counters are
										// written back below.
										break;
									}
									else
									{
										System.Console.WriteLine("Unfortunately, you still take half damage.");
										damage /= 2;
									}
								}
								if (this.HasImprovedEvasion)
								{
									System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
									damage /= 2;
								}
								// The cold breath cannot end early here unless the damage is
								// fatal, in which case false is returned without storing the
								// counters.
								if (!PlayerTakeDamage(damage, monster.Level, DamageType.Cold, false))
									return false;
							}
							break;

						case 2:
							if (gasBreathCount < 2)
							{
								breathed = true;
								gasBreathCount += 1;
								System.Console.WriteLine("Bahamut breathes a cloud of vapor at you!");
								if (IsImmuneToDragonBreath || IsImmuneToGas || IsImmuneToPoison)
								{
                                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
									return true;
								}
								// The vapor uses the same -3 save modifier as the other two
								// breaths.
								if (SaveVsBreathWeapon(monster, true, false, -3, DamageType.PoisonGas))
								{
									System.Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
									break;
								}
								else
								{
									// The gaseous form is narration only; no game state changes
									// apart from continueAttacks.
									System.Console.WriteLine("You assume a gaseous form for two hours.");
									System.Console.WriteLine("Then, you re-coalesce.");
									continueAttacks = true;  // can still strike
									break;
								}
							}
							break;

						case 3:
							if (soundBreathCount < 2)
							{
								breathed = true;
								soundBreathCount += 1;
								System.Console.WriteLine("Bahamut breathes a sonic vibration at you!");
								if (IsImmuneToDragonBreath)
								{
                                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
									return true;
								}
								// The sonic breath is all-or-nothing: a made save or more than 150
								// current HP leaves the player untouched, and anything else
								// returns false.
								if (SaveVsBreathWeapon(monster, true, true, -3, DamageType.Normal))
								{
									System.Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
									break;
								}
								else if (this.HP > 150)
								{
									System.Console.WriteLine("Fortunately, it can only disintegrate up to 150 hit points.");
									break;
								}
								else
								{
									System.Console.WriteLine("It disintegrates you!");
									return false;
								}
							}
							break;
					}
				}
			}
			else
			{
				continueAttacks = true;
			}
			// The counters are written back only here, so a return inside the switch leaves the
			// stored counts as they were. Example: cold 2, gas 1, sonic 1 gives 2 + 4 + 16 = 22.
			monster.stateVariable = coldBreathCount + (gasBreathCount << 2) + (soundBreathCount << 4);
			return true;
		}

		/// <summary>
		/// Red dragons breathe only fire, with the standard three-breath cap and save-for-half.
		/// </summary>
		private bool RedDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				System.Console.WriteLine("The red dragon breathes fire at you!");
				if (IsImmuneToDragonBreath)
				{
                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
					return true;
				}
				int damage = monster.HitPoints;
				if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Heat))
				{
					System.Console.WriteLine("Fortunately, you made your saving throw.");
					if (ActiveClassesInclude(CharClass.Monk))
					{
						return true;
					}
					else
					{
						System.Console.WriteLine("Unfortunately, you still take half damage.");
						damage /= 2;
					}
				}
				if (this.HasImprovedEvasion)
				{
					System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
					damage /= 2;
				}
				return PlayerTakeDamage(damage, monster.Level, DamageType.Heat, false);
			}
			else
            {
				continueAttacks = true;
				return true;
			}
		}

		/// <summary>
		/// Silver dragons choose between frost, which follows the damage path, and paralyzing gas,
		/// which deals no damage.
		/// </summary>
		private bool SilverDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				if (rnd.Next(1, 3) == 1)
                {
					System.Console.WriteLine("The silver dragon breathes frost at you!");
					if (IsImmuneToDragonBreath)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					int damage = monster.HitPoints;
					if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Cold))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw.");
						if (ActiveClassesInclude(CharClass.Monk))
						{
							return true;
						}
						else
						{
							System.Console.WriteLine("Unfortunately, you still take half damage.");
							damage /= 2;
						}
					}
					if (this.HasImprovedEvasion)
					{
						System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
						damage /= 2;
					}
					return PlayerTakeDamage(damage, monster.Level, DamageType.Cold, false);
				}
				else
				{
					System.Console.WriteLine("The silver dragon breathes a cloud of paralyzing gas at you!");
					// Paralysis immunity also blocks the gas, along with dragon-breath and gas
					// immunity.
					if (IsImmuneToDragonBreath || IsImmuneToGas || IsImmuneToParalysis)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					if (SaveVsBreathWeapon(monster, true, false, 0, DamageType.PoisonGas))
					{
						System.Console.WriteLine("Fortunately, you made your saving throw, and are unaffected.");
						return true;
					}
					else
					{
						System.Console.WriteLine("You are paralyzed!");
						continueAttacks = true;
						// A paralyzed player loses two rounds through roundsIncapacitated, but the
						// dragon's normal attacks still follow this round.
						roundsIncapacitated = 2;
						return true;
					}
				}
			}
			else
            {
				continueAttacks = true;
				return true;
			}
		}

		/// <summary>
		/// Same as the red dragon's fire path, with cold damage and an extra death message when
		/// PlayerTakeDamage returns false.
		/// </summary>
		private bool WhiteDragon_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if ((monster.stateVariable < 3) && (rnd.Next(1, 3) == 1))
            {
				continueAttacks = false;
				monster.stateVariable += 1;
				System.Console.WriteLine("The white dragon breathes a cone of frost at you!");
				if (IsImmuneToDragonBreath)
				{
                    System.Console.WriteLine("Fortunately, you're completely protected from it.");
					return true;
				}
				int damage = monster.HitPoints;
				if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Cold))
				{
					System.Console.WriteLine("Fortunately, you made your saving throw.");
					if (ActiveClassesInclude(CharClass.Monk))
					{
						return true;
					}
					else
					{
						System.Console.WriteLine("Unfortunately, you still take half damage.");
						damage /= 2;
					}
				}
				if (this.HasImprovedEvasion)
				{
					System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
					damage /= 2;
				}
				if (!PlayerTakeDamage(damage, monster.Level, DamageType.Cold, false))
                {
					System.Console.WriteLine("Looks like it was a killing frost....");
					return false;
				}
				return true;
			}
			else
            {
				continueAttacks = true;
				return true;
			}
		}

		/// <summary>
		/// While latched, the tick drains blood instead of attacking. stateVariable totals the
		/// blood drunk so far, and the tick lets go once that total reaches its current hit points.
		/// </summary>
		private bool GiantTick_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d6);
				// The cap keeps the total drained from passing the tick's hit points. For example,
				// at 12 HP with 9 already drained, a roll of 5 is cut to 3. Math.Max stops the
				// result going negative when the tick's HP has dropped below the amount already
				// drained.
				if (damage + monster.stateVariable > monster.HitPoints)
				{
					damage = Math.Max(0, monster.HitPoints - monster.stateVariable);
				}
				System.Console.WriteLine("The tick sucks " + damage + " hit points of blood out of you!  SPOOOON!");
				// The drain is applied before the total is updated, so a fatal drain returns false
				// without changing stateVariable.
				if (!PlayerTakeDamage(damage, 1, DamageType.Normal, true))
					return false;
				// Reaching the cap clears both the counter and the latch, so a later latch starts
				// a fresh count.
				monster.stateVariable += damage;
				if (monster.stateVariable >= monster.HitPoints)
				{
					monster.stateVariable = 0;
					System.Console.WriteLine("It's now had its fill, and drops off.");
					monster.latchedOntoTarget = false;
					return true;
				}
				return true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The monster-versus-monster form of the tick drain, applied through the target's
		/// TakeDamage.
		/// </summary>
		private void GiantTick_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d6);
				if (damage + monster.stateVariable > monster.HitPoints)
				{
					damage = Math.Max(0, monster.HitPoints - monster.stateVariable);
				}
				System.Console.WriteLine("The tick sucks " + damage + " hit points of blood out of " + MonsterFullNameWithOrdinal(target, false) + "!");
				target.TakeDamage(damage, DamageType.Normal, 1, null, 10, null, monster);
				// The drained amount counts only while the target is still in monsters; if the
				// bite removed it, the counter and latch stay as they were.
				if (this.monsters.Contains(target))
				{
					monster.stateVariable += damage;
					if (monster.stateVariable >= monster.HitPoints)
					{
						monster.stateVariable = 0;
						System.Console.WriteLine("It's now had its fill, and drops off.");
						monster.latchedOntoTarget = false;
						return;
					}
				}
			}
			else
			{
				continueAttacks = true;
			}
		}

		/// <summary>
		/// A latched weasel drains DieType.d6x2 each round with no limit on the total, and the
		/// drain replaces its attacks.
		/// </summary>
		private bool GiantWeasel_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d6x2);
				System.Console.WriteLine("The weasel sucks " + damage + " hit points of blood out of you!");
				return PlayerTakeDamage(damage, 2, DamageType.Normal, true);
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// Mirror of the weasel drain against another monster; like the other VsMonster hooks it
		/// returns nothing, so the target's death is not reported back.
		/// </summary>
		private void GiantWeasel_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d6x2);
				System.Console.WriteLine("The weasel sucks " + damage + " hit points of blood out of " + MonsterFullNameWithOrdinal(target, false) + "!");
				target.TakeDamage(damage, DamageType.Normal, 2, null, 10, null, monster);
				return;
			}
			continueAttacks = true;
		}

		/// <summary>
		/// Runs at the start of each of the ape's rounds against the player, so the flag never
		/// carries over from one round to the next.
		/// </summary>
		private bool CarnivorousApe_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			monster.stateVariable = 0;  // reset the 'save' status
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The same per-round reset for ape attacks on other monsters.
		/// </summary>
		private void CarnivorousApe_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			monster.stateVariable = 0;  // reset the 'save' status
			continueAttacks = true;
		}

		/// <summary>
		/// stateVariable records the one-time stench check: 0 means not yet rolled, 1 means the
		/// save was made and 2 means it failed, with the -2 to hit named in the message. Because it
		/// is never reset here, the check happens only once per ghast.
		/// </summary>
		private bool Ghast_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.stateVariable == 0)
			{
				System.Console.WriteLine("Ewwwww!  This ghast has a horrible carrion stench!");
				if (SaveVsPoison(monster, false, 0))
				{
					System.Console.WriteLine("Good thing you made your saving throw!");
					monster.stateVariable = 1;
				}
				else
				{
					System.Console.WriteLine("It's so awful, in fact, that you're at -2 to hit it.");
					monster.stateVariable = 2;
				}
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The hell hound breathes every round and still attacks afterwards, since continueAttacks
		/// is set to true first and never cleared.
		/// </summary>
		private bool HellHound_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			continueAttacks = true;
			System.Console.WriteLine("The hell hound breathes fire at you!");
			if (IsImmuneToNonDragonBreath)
			{
                System.Console.WriteLine("Fortunately, you're completely protected from it.");
				return true;
			}
			// Damage is the hound's level, not its hit points.
			int damage = monster.Level;
			if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Heat))
			{
				System.Console.WriteLine("Fortunately, you made your saving throw.");
				if (ActiveClassesInclude(CharClass.Monk))
				{
					return true;
				}
				else
				{
					System.Console.WriteLine("Unfortunately, you still take half damage.");
					// A made save halves with rounding up: level 7 gives (7 + 1) / 2 = 4. The
					// evasion halving below rounds down.
					damage = (damage + 1) / 2;
				}
			}
			if (this.HasImprovedEvasion)
			{
				System.Console.WriteLine("As a 9th or higher level monk, you only take half damage when you don't save.");
				damage /= 2;
			}
			return PlayerTakeDamage(damage, 1, DamageType.Heat, false);
        }

		/// <summary>
		/// The number of heads is read from the monster's name, and stateVariable totals how many
		/// head breaths have been used.
		/// </summary>
		private bool Pyrohydra_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			continueAttacks = true;
			int heads, headAttacks;
			// The first two characters of Name must parse as an integer; if they don't, nothing
			// happens and normal attacks go ahead.
			if (int.TryParse(monster.Name.Substring(0, 2), out heads))
            {
				// Heads above four may breathe, capped by a total budget of twice the head count.
				// For example, 12 heads give 8 breaths per round against a budget of 24, so three
				// rounds of 8 and then none. A hydra with four or fewer heads never breathes.
				headAttacks = heads - 4;
				if (headAttacks > heads * 2 - monster.stateVariable)
					headAttacks = heads * 2 - monster.stateVariable;
				if (headAttacks > 0)
				{
					continueAttacks = false;
					if (headAttacks == 1)
					{
						System.Console.WriteLine("One of its heads breathes fire at you!");
					}
					else
					{
						System.Console.WriteLine(headAttacks + " of its heads breathe fire at you at once!");
					}
					// An immune player returns before stateVariable grows, so the hydra's budget
					// is not spent on those rounds.
					if (IsImmuneToNonDragonBreath)
					{
                        System.Console.WriteLine("Fortunately, you're completely protected from it.");
						return true;
					}
					monster.stateVariable += headAttacks;
					// Each head deals a fixed 8 damage, halved on a made save: 8 heads give 64, or
					// 32 on a save. This hook has no monk or evasion rules.
					int damage = headAttacks * 8;
					if (SaveVsBreathWeapon(monster, true, true, 0, DamageType.Heat))
					{
						System.Console.WriteLine("(Good thing you made your saving throw.)");
						damage /= 2;
					}
					if (!PlayerTakeDamage(damage, headAttacks, DamageType.Heat, false))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A latched owlbear squeezes for DieType.d8x2 every round in place of its attacks, for as
		/// long as latchedOntoTarget stays set.
		/// </summary>
		private bool Owlbear_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d8x2);
				System.Console.WriteLine("The owlbear hugs you harder!  It's like your grandma, only with a bigger beak!");
				return PlayerTakeDamage(damage, 2, DamageType.Normal, true);
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The owlbear's hug against another monster, applied through TakeDamage.
		/// </summary>
		private void Owlbear_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				int damage = DieRoll(DieType.d8x2);
				System.Console.WriteLine("The owlbear hugs " + MonsterFullNameWithOrdinal(target, false) + " harder.");
				target.TakeDamage(damage, DamageType.Normal, 2, null, 10, null, monster);
			}
			else
			{
				continueAttacks = true;
			}
		}

		/// <summary>
		/// A latched snake constricts for DieType.d4x2 each round in place of its attacks.
		/// </summary>
		private bool GiantConstrictorSnake_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				System.Console.WriteLine("The snake squeezes harder...");
				return PlayerTakeDamage(DieRoll(DieType.d4x2), 2, DamageType.Normal, false);
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The constriction against another monster; the latch is not cleared here.
		/// </summary>
		private void GiantConstrictorSnake_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				System.Console.WriteLine("The snake squeezes harder...");
				target.TakeDamage(DieRoll(DieType.d4x2), DamageType.Normal, 2, null, 10, null, monster);
			}
			else
			{
				continueAttacks = true;
			}
		}

		/// <summary>
		/// stateVariable alternates between 0 and 1, so the cold aura fires on every other call,
		/// starting with the first. The toad attacks normally either way.
		/// </summary>
		private bool IceToad_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			continueAttacks = true;
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;
				System.Console.WriteLine("The ice toad radiates cold!  Brrrrrr!");
				if (!PlayerTakeDamage(DieRoll(DieType.d6x3), 3, DamageType.Cold, false))
					return false;
			}
			else
			{
				monster.stateVariable = 0;
			}
			return true;
		}

		/// <summary>
		/// The imp regains one hit point per call, up to MaxHP.
		/// </summary>
		private bool Imp_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.HitPoints < monster.MaxHP)  // imps regenerate
				monster.HitPoints++;
			// stateVariable marks the single suggestion attempt as used whether or not it works.
			// Each call has a 1-in-3 chance while it is still unused.
			if ((monster.stateVariable == 0) && (rnd.Next(1, 4) == 1))
			{
				continueAttacks = false;
				monster.stateVariable = 1;
                System.Console.WriteLine("Oh no!  The imp makes a suggestion!");
				if (MonsterAttemptsToSuggest(monster))
				{
                    System.Console.WriteLine("It suggests that you gaze in awe at its enormous proboscis.");
					// A successful suggestion costs the player two rounds.
					roundsIncapacitated = 2;
				}
				return true;
			}
			// A round spent suggesting returns early, so the imp can only turn invisible on other
			// rounds, again with a 1-in-3 chance and only when not already invisible.
			if ((!monster.invisible) && (rnd.Next(1, 4) == 1))
			{
				System.Console.WriteLine("The " + monster.Name + " turns invisible!");
				monster.invisible = true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// Same regeneration and invisibility pattern as the imp, with a one-time fear blast in
		/// place of the suggestion.
		/// </summary>
		private bool Quasit_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.HitPoints < monster.MaxHP)  // quasits regenerate
				monster.HitPoints++;
			if ((monster.stateVariable == 0) && (rnd.Next(1, 4) == 1))
			{
				monster.stateVariable = 1;
				continueAttacks = false;
				System.Console.WriteLine("The quasit sends out a blast of fear at you!");
				// The result of the fear attempt is not checked; the blast itself replaces this
				// round's attacks.
				MonsterAttemptsToFear(monster, MasterGame.SaveType.Wands, true);
				return true;
			}
			if ((!monster.invisible) && (rnd.Next(1, 4) == 1))
			{
				System.Console.WriteLine("The " + monster.Name + " turns invisible!");
				monster.invisible = true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The venom is spat only once, tracked by stateVariable, and the spit replaces that
		/// round's attacks.
		/// </summary>
		private bool GiantSpittingSnake_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.stateVariable == 0)
			{
				monster.stateVariable = 1;
				continueAttacks = false;
				System.Console.WriteLine("The snake spits venom at you!");
				if (ImmuneToNonGaseousPoison)
				{
					System.Console.WriteLine("Good thing you're immune to poison!");
				}
				else
				{
					// The sum of both poison bonuses is passed to SaveVsPoison as its modifier.
					int poisonPenalty = PoisonSavingThrowBonus + PeriaptOfProofAgainstPoisonBonus;
					if (SaveVsPoison(monster, true, poisonPenalty))
					{
						System.Console.WriteLine("Fortunately, it missed you.");
					}
					else
					{
						System.Console.WriteLine("You're hit!  Your prognosis looks grim...");
						// A failed save against the venom ends things with false; no
						// PlayerTakeDamage call happens here.
						return false;
					}
				}
				return true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The gaze has no usage limit: every call has a 1-in-3 chance, and a failed petrification
		/// save returns false.
		/// </summary>
		private bool Basilisk_PreAttacksSpecialAction( HUtMSiTaPOttNR.Monster monster, out bool continueAttacks )
		{
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = false;
				System.Console.WriteLine("The basilisk looks at you!");
				if (IsImmuneToPetrification)
				{
					System.Console.WriteLine("Fortunately, you're immune to petrification right now.");
					return true;
				}
				if (SaveVsPetrification(monster, true, 0))
				{
					System.Console.WriteLine("Whew!  Good thing you averted your eyes in time.");
					return true;
				}
				else
				{
					System.Console.WriteLine("Un oh.  You met its gaze.  Looks like you're another statue in its collection.");
					return false;
				}
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// The fear attempt happens once per erinyes, using stateVariable as the flag, and it does
		/// not cost the erinyes its attacks.
		/// </summary>
		private bool Erinyes_PreAttackSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.stateVariable == 0)
            {
				monster.stateVariable = 1;
				MonsterAttemptsToFear(monster, MasterGame.SaveType.Wands, false);
			}
			if ((!monster.invisible) && (rnd.Next(1, 4) == 1))
			{
				System.Console.WriteLine("The " + monster.FullName + " turns invisible!");
				monster.invisible = true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// stateVariable packs a whirlwind phase in the upper 16 bits and a wish count in the lower
		/// 16. For example, phase 3 with 2 wishes is (3 &lt;&lt; 16) + 2 = 196610.
		/// </summary>
		private bool Djinni_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
        {
			int whirlwindStatus = monster.stateVariable >> 16;
			int wishStatus = monster.stateVariable & 65535;
			// Phase 0 starts a whirlwind with a 1-in-4 chance. Phases 1–9 build it, phase 10
			// strikes and phases 11–19 wind down, so each phase step uses up one call. From phase
			// 20 onward, or at phase 0 when the roll fails, the last branch runs.
			if ((whirlwindStatus == 0) && (rnd.Next(1, 5) == 1))
            {
				System.Console.WriteLine("The djinni begins to form a whirlwind!");
				whirlwindStatus += 1;
				monster.stateVariable = (whirlwindStatus << 16) + wishStatus;
				continueAttacks = false;
				return true;
			}
			else if ((whirlwindStatus > 0) && (whirlwindStatus < 10))
			{
				System.Console.WriteLine("The djinni continues forming a whirlwind...");
				whirlwindStatus += 1;
				monster.stateVariable = (whirlwindStatus << 16) + wishStatus;
				continueAttacks = false;
				return true;
			}
			else if (whirlwindStatus == 10)
			{
				continueAttacks = false;
				whirlwindStatus += 1;
				System.Console.WriteLine("The djinni's whirlwind is unleashed upon you!");
				// A fatal whirlwind returns before the phase is stored, so the djinni's state
				// stays at 10.
				if (!PlayerTakeDamage(DieRoll(DieType.d6x2), 2, DamageType.Normal, false))
					return false;
				monster.stateVariable = (whirlwindStatus << 16) + wishStatus;
				return true;
			}
			else if ((whirlwindStatus > 10) && (whirlwindStatus < 20))
			{
				System.Console.WriteLine("The djinni's whirlwind dies down...");
				whirlwindStatus += 1;
				monster.stateVariable = (whirlwindStatus << 16) + wishStatus;
				continueAttacks = false;
				return true;
			}
            else
            {
				// The wish count grows on every call that reaches this branch, but only the first
				// three print an ordinal.
				wishStatus += 1;
				if (wishStatus <= 3)
				{
					System.Console.Write("For your ");
					switch (wishStatus)
					{
						case 1:
							System.Console.Write("first");
							break;
						case 2:
							System.Console.Write("second");
							break;
						case 3:
							System.Console.Write("third");
							break;
					}
					// Write without a newline leaves the sentence open for the normal attack
					// output that follows, since continueAttacks is true.
					System.Console.Write(" wish, ");
				}
				monster.stateVariable = (whirlwindStatus << 16) + wishStatus;
				continueAttacks = true;
				return true;
			}
        }

		/// <summary>
		/// While latched, stateVariable counts down the rounds until the player is converted. A
		/// value of 1 on entry converts on this call.
		/// </summary>
		private bool GreenSlime_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				// The decrement comes before the test, so a count of n gives n - 1 warning rounds
				// and the conversion on the nth call.
				monster.stateVariable -= 1;
				if (monster.stateVariable == 0)
				{
					System.Console.WriteLine("You have become a green slime!");
					System.Console.WriteLine("It's not so bad a life, really.  Maybe they'll hire you on Nickelodeon.");
					return false;
				}
				else
				{
					System.Console.WriteLine("The green slime continues to turn you into green slime...");
					return true;
				}
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// Same countdown against another monster; when it reaches zero the target is removed
		/// through Vanquished instead of a return value.
		/// </summary>
		private void GreenSlime_PreAttacksSpecialActionVsMonster(HUtMSiTaPOttNR.Monster monster, HUtMSiTaPOttNR.Monster target, out bool continueAttacks)
		{
			if (monster.latchedOntoTarget)
			{
				continueAttacks = false;
				monster.stateVariable -= 1;
				if (monster.stateVariable == 0)
				{
					System.Console.WriteLine(this.MonsterFullNameWithOrdinal(target, true) + " has become a green slime!");
					target.Vanquished();
				}
				else
				{
					System.Console.WriteLine("The green slime continues to turn " + this.MonsterFullNameWithOrdinal(target, false) + " into green slime...");
				}
			}
			else
			{
				continueAttacks = true;
			}
		}

		/// <summary>
		/// The lammasu's only special is a 1-in-3 chance per round to turn invisible.
		/// </summary>
		private bool Lammasu_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if ((!monster.invisible) && (rnd.Next(1, 4) == 1))
			{
				System.Console.WriteLine("The " + monster.Name + " turns invisible!");
				monster.invisible = true;
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// stateVariable counts volleys, allowing four volleys of six spikes. Each volley replaces
		/// that round's attacks.
		/// </summary>
		private bool Manticore_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (monster.stateVariable < 4)
			{
				continueAttacks = false;
				monster.stateVariable += 1;
				System.Console.WriteLine("The ugly beast shoots 6 of its tail spikes at you!");
				for (int i = 0; i < 6; i++)
				{
					// Each spike is a separate missile attack, with the loop index passed along.
					// The first fatal hit stops the volley and returns false.
					if (!MonsterAttackWithMissile(monster, 0, false, DieType.d6, i, "spike"))
						return false;
				}
				return true;
			}
			continueAttacks = true;
			return true;
		}

		private bool Medusa_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			if (rnd.Next(1, 4) == 1)
			{
				continueAttacks = false;
				System.Console.WriteLine("The ol' snake-haired hag looks at you!");
				if (IsImmuneToPetrification)
				{
					System.Console.WriteLine("Good thing you're immune to petrification right now.");
					return true;
				}
				if (SaveVsPetrification(monster, true, 0))
				{
					System.Console.WriteLine("Whew!  Good thing you averted your eyes in time.");
					return true;
				}
				else
				{
					System.Console.WriteLine("Un oh.  You met her gaze.  Looks like you're another statue in her collection.");
					return false;
				}
			}
			continueAttacks = true;
			return true;
		}

		/// <summary>
		/// Brown mold has no normal attacks in effect: every call sets continueAttacks to false and
		/// deals DieType.d8x4 cold damage.
		/// </summary>
		private bool BrownMold_PreAttacksSpecialAction(HUtMSiTaPOttNR.Monster monster, out bool continueAttacks)
		{
			continueAttacks = false;
			System.Console.WriteLine("Boy, it sure is cold in here...");
			return PlayerTakeDamage(DieRoll(DieType.d8x4), 4, DamageType.Cold, false);
		}
    }
}
