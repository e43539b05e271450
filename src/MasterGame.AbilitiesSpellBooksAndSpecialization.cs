/*
 * Covers character-creation steps: printing rolled ability scores with their bonuses before a
 * class is picked, applying racial adjustments, rolling social class, building and topping up
 * magic-user and illusionist spell books, transcribing scrolls, and picking a fighter or ranger
 * weapon specialization. Spell-book code flows through AskSpellsToTryToLearn, which gathers a
 * ranked list from the console; percentile rolls against ChanceToKnowSpell then decide which
 * ranked spells land in the book. The methods read and write shared instance state: stats, the
 * classes array and each entry's spellBook, magicItems, and the shared rnd generator.
 * GetNewSpellsInSpellBook grows a spell book one level at a time through
 * PutNewSpellsForLevelInSpellBook. EnsureAllSpellBooksHaveTheMinimumNumberOfSpells indexes each
 * level up to the highest castable, so it relies on the book already being that long.
 */
using System;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
    public partial class MasterGame
    {
        /// <summary>
        /// Writes one tab, then a parenthesised summary of the effects of the given ability's
        /// current score, then ends the line. Abilities the switch does not handle, and handled
        /// scores with no effect, produce just the tab and newline. The strength, intelligence,
        /// wisdom and dexterity cases read derived properties rather than the score itself, so
        /// those properties must already reflect the current stats.
        /// </summary>
        private void DisplayBonusesForStatPreClassSelection(Abilities stat)
        {
            // value is only consulted by the constitution case.
            int value = stats[(int) stat];
            Console.Write('\t');
            switch (stat)
            {
                case Abilities.Str:
                    // exceptionalStats[0] holds the percentile part shown as 18/xx; a value of 0
                    // means no exceptional strength note is printed.
                    if (exceptionalStats[0] > 0)
                    {
                        Console.Write("(or 18/" + exceptionalStats[0] + " for a warrior:)");
                    }
                    // Nothing is printed when both adjustments are zero. A comma separates them
                    // only when both are present, e.g. "(+1 to hit,+3 to damage)".
                    if (ToHitAdjustmentFromStrength != 0 || DamageAdjustmentFromStrength != 0)
                    {
                        Console.Write("(");
                        if (ToHitAdjustmentFromStrength != 0)
                        {
                            // Negative values print with their own minus sign, so a plus is
                            // written only for positive ones; the other signed adjustments below
                            // follow the same pattern.
                            if (ToHitAdjustmentFromStrength > 0)
                            {
                                Console.Write('+');
                            }
                            Console.Write(ToHitAdjustmentFromStrength + " to hit");
                            if (DamageAdjustmentFromStrength != 0)
                            {
                                Console.Write(',');
                            }
                        }
                        if (DamageAdjustmentFromStrength != 0)
                        {
                            if (DamageAdjustmentFromStrength > 0)
                            {
                                Console.Write('+');
                            }
                            Console.Write(DamageAdjustmentFromStrength + " to damage");
                        }
                        Console.Write(")");
                    }
                    break;
                case Abilities.Int:
                    // A zero chance is shown as being unable to cast magic-user spells at all.
                    if (ChanceToKnowSpell == 0)
                    {
                        Console.Write("(can't cast magic spells)");
                    }
                    else
                    {
                        Console.Write("(" + ChanceToKnowSpell +
                                      "% chance to know any given magic spell)");
                    }
                    break;
                case Abilities.Wis:
                    // A nonzero failure chance takes precedence; the bonus-spell count is shown
                    // only when wisdom gives no failure chance.
                    if (GetClericalSpellFailureChance() != 0)
                    {
                        Console.Write("(" + GetClericalSpellFailureChance() +
                                      "% chance of clerical spell failure)");
                    }
                    else
                    {
                        int[] bonusClericalSpells;
                        GetBonusClericalSpells(out bonusClericalSpells);
                        // Element 1 of the bonus array is the first-level count. The word is
                        // pluralised unless the count is exactly 1, e.g. "(2 bonus 1st level
                        // clerical spells)".
                        Console.Write("(" + bonusClericalSpells[1] + " bonus 1st level clerical spell");
                        if (bonusClericalSpells[1] != 1)
                        {
                            Console.Write('s');
                        }
                        Console.Write(')');
                    }
                    break;
                case Abilities.Dex:
                    // The whole dexterity note, including the surprise part, is shown only when
                    // the armor class adjustment is nonzero.
                    if (AC_adjustmentForDexterity != 0)
                    {
                        Console.Write('(');
                        if (ReactionAdjustmentForDexterity != 0)
                        {
                            if (ReactionAdjustmentForDexterity > 0)
                            {
                                Console.Write('+');
                            }
                            Console.Write(ReactionAdjustmentForDexterity + " to surprise, ");
                        }
                        if (AC_adjustmentForDexterity > 0)
                        {
                            Console.Write('+');
                        }
                        Console.Write(AC_adjustmentForDexterity + " to armor class)");
                    }
                    break;
                case Abilities.Con:
                    // Scores 7 through 14 print nothing. Tracing 15 gives "(+1 to each hit die, +2
                    // for barbarians)" and 16 gives "(+2 to each hit die, +4 for barbarians)"; 17
                    // to 19 also insert a bracketed figure right after the 2.
                    if (value < 7)
                    {
                        Console.Write("(-1 to each hit die)");
                    }
                    else if (value > 14)
                    {
                        Console.Write("(+");
                        if (value == 15)
                            Console.Write(1);
                        else
                        {
                            Console.Write(2);
                            switch (value)
                            {
                                case 17:
                                    Console.Write("(+3)");
                                    break;
                                case 18:
                                    Console.Write("(+4)");
                                    break;
                                case 19:
                                    Console.Write("(+5)");
                                    break;
                            }
                        }

                        // The barbarian figure is twice the amount above 14; for example, 18 gives
                        // +8.
                        Console.Write(" to each hit die, +" + (2*(value-14)) + " for barbarians)");
                    }
                    break;
            }
            Console.WriteLine();
            return;
        }


        /// <summary>
        /// Applies the chosen race's per-ability adjustments to every ability from Str through Com
        /// and caps strength at 18. It then moves comeliness by however much the charisma-derived
        /// comeliness modifier changed. Reading the modifier before and after carries a charisma
        /// change through to comeliness: if it was 0 before and +1 after, Com rises by 1 on top of
        /// its own racial adjustment.
        /// </summary>
        private void AdjustStatsForRace()
        {
            int beauty_adjustment = ComelinessAdjustmentForCharisma(stats[(int) Abilities.Cha]);
            RaceCatalogEntry raceEntry = races[(int) race];
            // adjust the chosen stats
            for (Abilities i = Abilities.Str; i <= Abilities.Com; i++)
            {
                // Relies on Str..Com being contiguous in Abilities and on statAdjustment being
                // indexed the same way as stats.
                stats[(int) i] += raceEntry.statAdjustment[(int) i];
                // Only strength is clamped here; the other abilities keep whatever the adjustment
                // produces.
                if (i == Abilities.Str && stats[(int) i] > 18)
                    stats[(int) i] = 18;
            }
            int new_apparentBeauty = ComelinessAdjustmentForCharisma(stats[(int) Abilities.Cha]);
            stats[(int) Abilities.Com] += (new_apparentBeauty - beauty_adjustment);
        }

        /// <summary>
        /// Prints every ability from Str through Com as "Name: value" followed by its bonus
        /// summary, one per line.
        /// </summary>
        private void DisplayStatsPreClassSelection()
        {
            for (Abilities i = Abilities.Str; i <= Abilities.Com; i++)
            {
                string valueString = stats[(int) i].ToString();
                Console.Write(StatName[(int) i] + ": " + valueString);
                // Short name-plus-value pairs get an extra tab so the bonus text lines up with
                // longer ones; for example, "Str" and "17" total 5 characters and get the tab.
                if (StatName[(int) i].Length + valueString.Length <= 13)
                {
                    Console.Write('\t');
                }
                DisplayBonusesForStatPreClassSelection(i);
            }
        }

        /// <summary>
        /// Rolls percentile dice (rnd.Next(1, 101) yields 1 to 100) and maps the roll onto nine
        /// bands: 1-4, 5-10, 11-20, 21-35, 36-55, 56-87, 88-96, 97-99 and 100. That gives chances
        /// of 4, 6, 10, 15, 20, 32, 9, 3 and 1 percent, from lowest to highest class.
        /// </summary>
        private void DetermineSocialClass()
        {
            int dieRoll = rnd.Next(1, 100 + 1);
            if (dieRoll <= 4)
            {
                socialClass = SocialClass.LowerLowerClass;
            }
            else if (dieRoll <= 10)
            {
                socialClass = SocialClass.MiddleLowerClass;
            }
            else if (dieRoll <= 20)
            {
                socialClass = SocialClass.UpperLowerClass;
            }
            else if (dieRoll <= 35)
            {
                socialClass = SocialClass.LowerMiddleClass;
            }
            else if (dieRoll <= 55)
            {
                socialClass = SocialClass.MiddleMiddleClass;
            }
            else if (dieRoll <= 87)
            {
                socialClass = SocialClass.UpperMiddleClass;
            }
            else if (dieRoll <= 96)
            {
                socialClass = SocialClass.LowerUpperClass;
            }
            else if (dieRoll <= 99)
            {
                socialClass = SocialClass.MiddleUpperClass;
            }
            else
            {
                socialClass = SocialClass.UpperUpperClass;
            }
        }

        /// <summary>
        /// Lists the catalog spells not already in the book and has the player rank up to
        /// numberOfSpellsToRank of them, repeating the whole ranking until the player confirms it.
        /// A non-null forcedEntry is shown as the first rank but is left out of the returned list,
        /// so the caller adds it itself, and it still uses up one rank slot. A null
        /// spellsAlreadyInBook means nothing is excluded.
        /// </summary>
        private List<SpellCatalogEntry> AskSpellsToTryToLearn(SpellCatalogEntry[] spellCatalogToUse,
                                                                      int	         numberOfSpellsToRank,
                                                                      List<string> spellsAlreadyInBook,
                                                                      SpellCatalogEntry forcedEntry)
        {
            Console.WriteLine("Here are the spells available to you:");
            int displayedSpellCount = 0;
            for (int i = 0; i < spellCatalogToUse.Length; i++)
            {
                if (spellsAlreadyInBook == null || !spellsAlreadyInBook.Contains(spellCatalogToUse[i].name ) ) {
                    // Numbers are the entry's 1-based position in the whole catalog, so hidden
                    // spells leave gaps in the numbering, and choices are checked against the full
                    // catalog length.
                    Console.WriteLine("[" + (i+1) + "] " + spellCatalogToUse[i].name);
                    displayedSpellCount++;
                }
            }
            List<SpellCatalogEntry> chosenSpells = new List<SpellCatalogEntry>();
            do {	// main loop for getting correct rankings
                // Clearing at the top means a rejected ranking starts from scratch.
                chosenSpells.Clear();
                Console.WriteLine("Rank these spells in order of how much you want to learn them:");
                // The number of ranks is capped by the number of spells actually listed, so a
                // player with few candidates is not asked for more picks than exist.
                for (int rank = 1; rank <= numberOfSpellsToRank && rank <= displayedSpellCount; rank++) {
                    if (rank == 1 && forcedEntry != null) {
                        Console.WriteLine(OrdinalName(rank) + ": " + forcedEntry.name);
                    } else {
                        int choice;
                        // Invalid input re-prompts silently: non-numbers, numbers outside the
                        // catalog, spells already in the book and spells already ranked this
                        // round.
                        do {	// loop for one ranking
				            Console.Write(OrdinalName(rank) + "? ");
                            if (!int.TryParse(Console.ReadLine(), out choice))
                            {
                                continue;
                            }
                            if (choice < 1 || choice > spellCatalogToUse.Length)
                            {
                                continue;
                            }
                            if (spellsAlreadyInBook != null &&
                                spellsAlreadyInBook.Contains(spellCatalogToUse[choice - 1].name))
                            {
                                continue;
                            }
                            if (chosenSpells.Contains(spellCatalogToUse[choice-1]))
                                continue;
                            break;
                        } while (true);
                        chosenSpells.Add(spellCatalogToUse[choice - 1]);
                    }
                }
                Console.WriteLine("You have chosen to try to learn the following spells, in this order:");
                foreach (SpellCatalogEntry t in chosenSpells)
                {
                    Console.WriteLine(t.name);
                }
                Console.Write("Correct");
            } while (!Program.YesNo());
            return chosenSpells;
        }

        /// <summary>
        /// Adds one new spell level to the book and fills it. It copies the existing level lists
        /// into an array one longer, shows the player the learning limits, gets a ranked list
        /// through AskSpellsToTryToLearn and rolls for each ranked spell. The new level is always
        /// spellBook.Length + 1, so repeated calls grow the book one level at a time.
        /// </summary>
        private void PutNewSpellsForLevelInSpellBook(CharClassInfo info, CharClass spellClass)
        {
            int newLevel = info.spellBook.Length + 1;
            List<string>[] newSpellBook = new List<string>[newLevel];
            for (int oldLevel = 0; oldLevel < newLevel - 1; oldLevel++)
            {
                // The existing List objects are reused, not copied, so spells already known at
                // lower levels stay in place.
                newSpellBook[oldLevel] = info.spellBook[oldLevel];
            }
            newSpellBook[newLevel - 1] = new List<string>();
            info.spellBook = newSpellBook;
            // the level of the new spells is newLevel;
            SpellCatalogEntry[] spellCatalogToUse = (spellClass == CharClass.Illusionist ? spellCatalogIllusionist[newLevel - 1] : spellCatalogMagicUser[newLevel - 1]);
            Console.WriteLine("You now have access to " + OrdinalName(newLevel) + " level " + classCatalog[(int)spellClass].name + " spells.");
            // int.MaxValue serves as "no limit", so the cap is reported only when it is finite.
            if (MaxSpellsKnowablePerSpellLevel < int.MaxValue)
            {
                Console.WriteLine("Your spell book can store a maximum of " + MaxSpellsKnowablePerSpellLevel + " spells of each level.");
            }
            Console.WriteLine("You have a " + ChanceToKnowSpell + " chance to know any given spell,");
            Console.WriteLine("and are guaranteed to know at least " + MinSpellsKnownPerSpellLevel + " spells of any given level.");
                // select spells
            SpellCatalogEntry forcedEntry = null;
            // Only a magic-user's first level gets the forced spell. Read magic is taken out of
            // the list shown for ranking so it cannot be picked twice. The test is on
            // info.char_class, not on spellClass.
            if (newLevel == 1 && info.char_class == CharClass.MagicUser)
            {
                Console.WriteLine("One of these spells must be read magic, which you'll learn automatically.");
                // noRead is one shorter than the catalog, so the catalog must hold exactly one
                // entry named "read magic" for every slot to be filled.
                SpellCatalogEntry[] noRead = new SpellCatalogEntry[spellCatalogToUse.Length-1];
                int iCount = 0;
                for (int i = 0; i < spellCatalogToUse.Length; i++)
                {
                    if (spellCatalogToUse[i].name == "read magic")
                    {
                        forcedEntry = spellCatalogToUse[i];
                    }
                    else
                    {
                        noRead[iCount++] = spellCatalogToUse[i];
                    }
                }
                spellCatalogToUse = noRead;
            }

            List<SpellCatalogEntry> spellsToLearn = AskSpellsToTryToLearn(spellCatalogToUse, MaxSpellsKnowablePerSpellLevel,
                                                                          null, forcedEntry);
            // The forced spell is added before any rolls, so it counts toward both the maximum and
            // the minimum.
            if (forcedEntry != null)
            {
                newSpellBook[newLevel-1].Add(forcedEntry.name);
            }
            bool bDone = false;
            // Iterating over a copy lets learned spells be removed from spellsToLearn inside the
            // loop; removing from the list being enumerated would throw.
            foreach (SpellCatalogEntry spell in new List<SpellCatalogEntry>(spellsToLearn))
            {
                // In the first pass, each ranked spell, in the player's order, is learned on a
                // d100 roll at or under ChanceToKnowSpell. The pass stops as soon as the level is
                // full.
                if (rnd.Next(1, 100 + 1) <= ChanceToKnowSpell)
                {
                    spellsToLearn.Remove(spell);
                    newSpellBook[newLevel - 1].Add(spell.name);
                    if (newSpellBook[ newLevel - 1 ].Count >= MaxSpellsKnowablePerSpellLevel) {
                        bDone = true;
                        break;
                    }
                }
            }
        // ensure that we end up knowing at least minLevel number of spells.
            while (!bDone && spellsToLearn.Count > 0 && newSpellBook[newLevel - 1].Count < MinSpellsKnownPerSpellLevel) {
                // Later passes reroll only the spells that have failed so far, until the level
                // reaches the minimum or every ranked spell is learned. For example, with a 50%
                // chance, a minimum of 4 and six ranked spells, a first pass that learns 2 leaves
                // four spells to reroll until two more succeed.
                List<SpellCatalogEntry> spellsToLearn_copy = new List<SpellCatalogEntry>(spellsToLearn);
                foreach (SpellCatalogEntry spell in spellsToLearn_copy)
                {
                    if (rnd.Next(1, 100 + 1) <= ChanceToKnowSpell)
                    {
                        spellsToLearn.Remove(spell);
                        newSpellBook[newLevel - 1].Add(spell.name);
                        if (newSpellBook[newLevel - 1].Count >= MinSpellsKnownPerSpellLevel || spellsToLearn.Count == 0) {
                            bDone = true; 
                            break;
                        }
                    }
                }
            }
            Console.WriteLine("You now know the following " + OrdinalName(newLevel) + " level " + classCatalog[(int) spellClass].name + " spells:");
            foreach (string name in newSpellBook[newLevel - 1])
            {
                Console.WriteLine(name);
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Returns early for classes with no spell progression in the class catalog. Otherwise it
        /// adds levels until the book's length reaches the highest magic-user level castable, then
        /// the highest illusionist level. For example, a book of length 1 with third level now
        /// castable gets two calls, adding levels 2 and 3. Both loops grow the same spellBook
        /// array.
        /// </summary>
        private void GetNewSpellsInSpellBook(CharClassInfo type)
        {
            if (Instance.classCatalog[(int)type.char_class].cumulativeSpellsMemorizableByLevel == null)
                return;
            // top Magic User / Illusionist level - 1
            int MUlevelToReach = type.GetHighestSpellLevelCastable(CharClass.MagicUser);
            int IllusionisterLevelToReach = type.GetHighestSpellLevelCastable(CharClass.Illusionist);
            while (MUlevelToReach > type.spellBook.Length)
            {
                this.PutNewSpellsForLevelInSpellBook(type, CharClass.MagicUser);
            }
            while (IllusionisterLevelToReach > type.spellBook.Length)
            {
                this.PutNewSpellsForLevelInSpellBook(type, CharClass.Illusionist);
            }
        }

        /// <summary>
        /// For every level up to the highest magic-user and then illusionist level castable, tops
        /// up any level holding fewer than MinSpellsKnownPerSpellLevel spells. The player ranks
        /// unknown spells, and repeated percentile passes add them until the minimum is reached or
        /// the ranked list is used up. Because it indexes spellBook[i - 1] for each such level, the
        /// book must already be at least that long, as GetNewSpellsInSpellBook leaves it.
        /// </summary>
        private void EnsureAllSpellBooksHaveTheMinimumNumberOfSpells(CharClassInfo info)
        {
            int MUlevelToReach = info.GetHighestSpellLevelCastable(CharClass.MagicUser);
            int IllusionisterLevelToReach = info.GetHighestSpellLevelCastable(CharClass.Illusionist);

            for (int i = 1; i <= MUlevelToReach; i++)
            {
                if (info.spellBook[i - 1].Count < MinSpellsKnownPerSpellLevel)
                {
                    // too few; read some more
                    int max_to_learn = MaxSpellsKnowablePerSpellLevel - info.spellBook[i - 1].Count;
                    // Only the free space is offered for ranking; for example, a maximum of 7 with
                    // 2 known gives 5 picks. A full level is skipped even if it is below the
                    // minimum.
                    if (max_to_learn > 0)
                    {
                        Console.WriteLine("You now know fewer than the minimum number of " + OrdinalName(i) + " level " + classCatalog[(int) CharClass.MagicUser].name + " spells.");
                        SpellCatalogEntry[] spellCatalogToUse = spellCatalogMagicUser[i - 1];
                        // Spells already in the book are left out of the listing and rejected as
                        // picks.
                        List<SpellCatalogEntry> spellsToLearn = AskSpellsToTryToLearn(spellCatalogToUse, max_to_learn, info.spellBook[i-1],null);
                        bool bDone = false;
                        while (!bDone)
                        {
                            List<SpellCatalogEntry> spellsToLearn_copy = new List<SpellCatalogEntry>(spellsToLearn);
                            foreach (SpellCatalogEntry spell in spellsToLearn_copy)
                            {
                                if (rnd.Next(1, 100 + 1) <= ChanceToKnowSpell)
                                {
                                    spellsToLearn.Remove(spell);
                                    info.spellBook[i - 1].Add(spell.name);
                                    // Stops as soon as the minimum is reached, so ranked spells
                                    // past that point are not learned even if room remains.
                                    if (info.spellBook[i - 1].Count >= MinSpellsKnownPerSpellLevel || spellsToLearn.Count == 0)
                                    {
                                        bDone = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Same procedure as the magic-user loop, using the illusionist catalog and class name.
            for (int i = 1; i <= IllusionisterLevelToReach; i++)
            {
                if (info.spellBook[i - 1].Count < MinSpellsKnownPerSpellLevel)
                {
                    // too few; read some more
                    int max_to_learn = MaxSpellsKnowablePerSpellLevel - info.spellBook[i - 1].Count;
                    if (max_to_learn > 0)
                    {
                        Console.WriteLine("You now know fewer than the minimum number of " + OrdinalName(i) + " level " + classCatalog[(int)CharClass.Illusionist].name + " spells.");
                        SpellCatalogEntry[] spellCatalogToUse = spellCatalogIllusionist[i - 1];
                        List<SpellCatalogEntry>spellsToLearn=AskSpellsToTryToLearn(spellCatalogToUse, max_to_learn, info.spellBook[i - 1],null);
                        bool bDone=false;
                        while (!bDone) {
                            List<SpellCatalogEntry> spellsToLearn_copy = new List<SpellCatalogEntry>(spellsToLearn);
                            foreach (SpellCatalogEntry spell in spellsToLearn_copy)
                            {
                                if (rnd.Next(1, 100 + 1) <= ChanceToKnowSpell)
                                {
                                    spellsToLearn.Remove(spell);
                                    info.spellBook[i - 1].Add(spell.name);
                                    if (info.spellBook[i - 1].Count >= MinSpellsKnownPerSpellLevel || spellsToLearn.Count == 0) {
                                        bDone = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers to copy a scroll's spell into a class's spell book, consuming the scroll. Only
        /// items with no wear slots whose name contains " scroll of " are considered. Nothing
        /// happens when FindSpellForScroll finds no spell.
        /// </summary>
        private void AskToTranscribeScroll(GeneralMagicItem scroll)
        {
            if (scroll.WearSlots.Count > 0 || !scroll.Name.Contains(" scroll of "))
                return;
            string retmsg;
            CharClass spellClass; int spellLevel; bool reverse;
            SpellCatalogEntry spell = GeneralMagicItem.FindSpellForScroll(scroll.Name, out retmsg, out spellClass, out spellLevel, out reverse);
            if (spell == null)
                return;
            // Each class entry is tried in turn, and declining for one entry moves on to the next,
            // so the same scroll may be offered again for another class.
            foreach (CharClassInfo info in classes)
            {
                // The level check calls MaxSpellLevelCastable for the scroll's spell class, not
                // per entry. The entry must also have a book that already reaches that level, with
                // room left below the per-level maximum.
                if (MaxSpellLevelCastable(spellClass) >= spellLevel 
                    && info.spellBook != null 
                    && info.spellBook.Length >= spellLevel 
                    && info.spellBook[spellLevel - 1].Count < MaxSpellsKnowablePerSpellLevel) 
                {
                    // Spells are matched by name, so a spell already in that level is not offered
                    // again.
                    bool already_known = false;
                    foreach (string known_spell in info.spellBook[spellLevel - 1]) {
                        if (known_spell == spell.name) {
                            already_known = true;
                            break;
                        }
                    }
                    if (!already_known) {
                        Console.WriteLine("You have a " + scroll.Name + ".");
                        Console.WriteLine("Would you like to use up this scroll, by transcribing its " + spell.name);
                        Console.Write("spell into your " + classCatalog[(int)info.char_class].name + " spell book");
                        if (Program.YesNo()) {
                            // Removing the scroll and returning ends the offer, so one scroll
                            // fills at most one book.
                            magicItems.Remove(scroll);
                            info.spellBook[spellLevel -1].Add(spell.name);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets a fighter or ranger pick one weapon to specialize in, and optionally double
        /// specialize, storing the weapon's name in fighterWeaponSpecialization. Other classes
        /// return at once.
        /// </summary>
        private void ChooseWeaponSpecialization(CharClassInfo info )
        {
            if (info.char_class != CharClass.Fighter && info.char_class != CharClass.Ranger)
                return;
            // With more than one class entry this is a later selection, and it goes on only when
            // some entry in classes has retired set.
            if (classes.Length > 1) {	// not first selection
                bool bWasWarrior = false;
                foreach (CharClassInfo prior_info in classes) {
                    if (prior_info.retired) {
                        bWasWarrior = true;
                        break;
                    }
                }
                if (!bWasWarrior) {
                    return;
                }
            }
            Console.WriteLine("As a newly-minted fighter or ranger, you have the option of choosing one kind");
            Console.WriteLine("of weapon to specialize in.  When wielding a specialized weapon, you'll get a");
			Console.WriteLine("bonus to hit, a bonus to damage, and attack more rapidly than you would with");
			Console.WriteLine("any other kind of weapon.  However, it will consume an extra weapon proficiency");
			Console.WriteLine("slot, when I get around to adding weapon proficiencies to this game.  Your");
			Console.WriteLine("weapon specialization must be chosen now, at character class creation, and");
			Console.WriteLine("cannot thereafter be changed.");
			Console.WriteLine();
            Console.WriteLine("Here are all the possible kinds of weapons you can specialize in:");
            List<WeaponCatalogEntry> potenialweapons = new List<WeaponCatalogEntry>();
            // Rangers choose from twelve weapons looked up by name; any other class reaching this
            // point sees the whole weapon catalog.
            if (info.char_class == CharClass.Ranger)
            {
                potenialweapons.Add(FindWeaponTypeByName("dagger"));
                potenialweapons.Add(FindWeaponTypeByName("knife"));
                potenialweapons.Add(FindWeaponTypeByName("spear"));
                potenialweapons.Add(FindWeaponTypeByName("hand axe"));
                potenialweapons.Add(FindWeaponTypeByName("battle axe"));
                potenialweapons.Add(FindWeaponTypeByName("short sword"));
                potenialweapons.Add(FindWeaponTypeByName("long sword"));
                potenialweapons.Add(FindWeaponTypeByName("broad sword"));
                potenialweapons.Add(FindWeaponTypeByName("bastard sword"));
                potenialweapons.Add(FindWeaponTypeByName("two handed sword"));
                potenialweapons.Add(FindWeaponTypeByName("scimitar"));
                potenialweapons.Add(FindWeaponTypeByName("falchion"));
            }
            else
            {
                potenialweapons.AddRange(weaponCatalog);
            }
            for (int i = 0; i < potenialweapons.Count; i++)
            {
                Console.WriteLine("[" + (i+1) + "] " + potenialweapons[i].name);
            }
            // choice is reset to -1 for unparsable input and for a declined confirmation, which
            // keeps the loop running. Out-of-range numbers also repeat it, and 0 means no
            // specialization.
            int choice = -1;
            do {
                Console.Write("Your choice? (0 for none) : ");
                if (!int.TryParse(Console.ReadLine(), out choice))
                {
                    Console.WriteLine("That's not right!  That's not even wrong!");
                    choice = -1;
                }
                else if (choice < 0 || choice > potenialweapons.Count)
                {
                    Console.WriteLine("That's not one of the options, dunderhead.");
                }
                else
                {

                    if (choice == 0)
                        Console.WriteLine("Are you absolutely sure you don't want to specialize?");
                    else
                        Console.WriteLine("Are you absolutely sure you want to specialize in " + potenialweapons[choice - 1].name + "?");
                    Console.Write("(Remember, you can't change your mind later!)");
                    if (!Program.YesNo())
                        choice = -1;
                }
            } while (choice < 0 || choice > potenialweapons.Count);
            if (choice == 0) {
                Console.Write("Boy, are you dumb.  No WONDER you're playing a fighter (or fighter sub-class).");
            } else {
                info.fighterWeaponSpecialization = potenialweapons[choice-1].name;

			    Console.WriteLine("Double specialization gives even better to-hit and damage bonuses, but will");
			    Console.WriteLine("take up another weapon proficiency slot when I get around to adding weapon");
			    Console.WriteLine("proficiencies to this game.");
			    Console.Write("Do you want to double specialize");
			    // A yes to the first question sets double specialization. After a no, the
			    // follow-up asks whether the player is sure they don't want it: a no there sets it
			    // after all, and a yes leaves it unset.
			    if (Program.YesNo())
                {
                    info.doubleSpecialized = true;
                }
                else
                {
				    Console.Write("You won't get a second chance!  You sure you don't wanna double specialize");
				    if (!Program.YesNo())
                    {
                        info.doubleSpecialized = true;
                        return;
                    }
				    Console.Write("Boy, are you ever dumb.");
			    }
            }
        }

    }
}
