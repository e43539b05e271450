/*
 * Models a magic item the player carries in a console dungeon game: its name, price, XP value,
 * wear slots, allowed classes, charges, a per-item stateVariable and, for some rods and staves, a
 * wieldable weapon form. AssignDelegatesBasedOnItem runs from the full constructor and from
 * Deserialize, and matches the name to three delegates that work in sequence. CanUse decides
 * whether the item is offered. TryToUse prompts on the console, stores the pick in typeOfUse and
 * reports a segment, and UseForRound then applies the effect by reading typeOfUse back, so it
 * depends on TryToUse having run first. Effects read and change the shared MasterGame.Instance
 * state, such as monsters, spells, lastingEffects and magicItems, and consumables remove
 * themselves from magicItems. Serialize and Deserialize move the saved fields as one value per
 * line in a fixed order.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace HUtMSiTaPOttNR
{
  /// <summary>
  /// One instance per carried item. Behaviour comes from the item's name rather than from
  /// subclasses, so two items with the same name share powers but keep their own charges,
  /// stateVariable and typeOfUse.
  /// </summary>
  public class GeneralMagicItem
  {
    /// <summary>
    /// The identity for every behaviour lookup. AssignDelegatesBasedOnItem, FullName,
    /// BracersOfDefenseAC, BardBonusCharmPercentage and most effect methods compare it exactly or
    /// by prefix or suffix. A name that matches none of them leaves the delegates null.
    /// </summary>
    private string name;
    public string Name { get { return name; } }
    /// <summary>
    /// Appends the charge count. For the four potion-like prefixes it is worded as stirs, because
    /// the spoon of stirring keeps its stir count in charges. A potion of healing with charges 2
    /// reads "potion of healing (stirred 2 time(s))", a wand of fire with 5 reads "wand of fire
    /// (with 5 charges)", and with 0 charges the bare name is returned.
    /// </summary>
    public string FullName
    {
      get
      {
        string toRet = Name;
        if (charges > 0)
        {
          if (Name.StartsWith("potion of ") || Name.StartsWith("elixir of ") || Name.StartsWith("philter of ") || Name.StartsWith("oil of "))
            toRet += " (stirred " + charges + " time(s))";
          else
            toRet += " (with " + charges + " charges)";
        }
        return toRet;
      }
    }
    /// <summary>
    /// Sale price. Serialize writes it and Deserialize restores it; nothing else here changes it.
    /// </summary>
    private double cost;
    public double Cost { get { return cost; } }
    /// <summary>
    /// XP granted once by a consumed scroll, potion or oil and by the first stir of the spoon, but
    /// only while sellingGivesXP is true. Deserialize resets it to 0.
    /// </summary>
    private int xpValueIfNotSold;
    public int XPForKeeping { get { return xpValueIfNotSold; } }
    /// <summary>
    /// Slots the item may occupy. BracersOfDefenseAC requires Bracer here before it parses the
    /// name, and Deserialize rebuilds the list from the saved count.
    /// </summary>
    private List<MagicItemWearSlot> wearSlots;
    public List<MagicItemWearSlot> WearSlots { get { return wearSlots; } }
    /// <summary>
    /// Classes allowed to use the item, read by the scroll checks. The default constructor leaves
    /// it null until Deserialize fills it. Serialize returns false while it is null, because the
    /// Length read throws inside the try.
    /// </summary>
    public CharClass[] classesAllowed;
    /// <summary>
    /// True only for items built by the full constructor; the default constructor and Deserialize
    /// set it false. Consumables check it before granting xpValueIfNotSold, and the spoon of
    /// stirring clears it after its first use so the XP is paid once.
    /// </summary>
    public bool sellingGivesXP;
    /// <summary>
    /// None means the item is not worn. The ring CanUse methods refuse to act unless this holds
    /// some other slot.
    /// </summary>
    public MagicItemWearSlot whereWorn;
    /// <summary>
    /// What this counts depends on the item. For rods, staves and wands it is remaining uses,
    /// decremented by 1 or 2 per power. For potions it is how often the spoon of stirring has
    /// stirred them, which FullName shows and UseForRound_SpoonOfStirring caps at 3.
    /// </summary>
    public int charges;
    /// <summary>
    /// Per-item memory for the effect methods, starting at the int default of 0. The pearl of
    /// power, staff of curing and folding boat use it as 0 or 1. The staff of the magi elementals,
    /// the ring of shooting stars and the bard instruments use it as bit flags. Serialize does not
    /// write it.
    /// </summary>
    public int stateVariable;
    /// <summary>
    /// Wieldable form of some rods and staves. The rod of lordly might and the staff-mace replace
    /// it with a new Weapon object. They swap MasterGame.Instance.wielded only when that field
    /// holds this exact object, so reference identity matters.
    /// </summary>
    private Weapon weaponMode;
    public Weapon WeaponMode { get { return weaponMode; } }
    /// <summary>
    /// Gate of the three-step use protocol, read through CanUseDelegate. Any of the three delegates
    /// can be null when the name matched no branch. The rod of smiting and staff of striking get
    /// only a weapon form.
    /// </summary>
    private CanUse canUseDelegate;
    public CanUse CanUseDelegate { get { return canUseDelegate; } }
    /// <summary>
    /// Answers whether the item can be used right now, without prompting.
    /// </summary>
    public delegate bool CanUse();
    private TryToUse tryToUseDelegate;
    public TryToUse TryToUseDelegate { get { return tryToUseDelegate; } }
    /// <summary>
    /// Prompts the player and passes back, through segmentOfOccurrence, the segment in which the
    /// effect lands. Most methods here use -1 when nothing is left for UseForRound. They return
    /// true unless a game action they called returned false.
    /// </summary>
    public delegate bool TryToUse(out int segmentOfOccurrence);
    /// <summary>
    /// Round effect, read through UseForRoundDelegate; the staff-mace and folding boat set it to
    /// null.
    /// </summary>
    private UseForRound useForRoundDelegate;
    public UseForRound UseForRoundDelegate { get { return useForRoundDelegate; } }
    /// <summary>
    /// Applies the effect chosen in TryToUse by reading the choice back from typeOfUse. It passes
    /// on false when a game call it makes, such as TakeDamage or a Cast_ method, returned false.
    /// </summary>
    public delegate bool UseForRound();

    /// <summary>
    /// Carries the player's choice from TryToUse to UseForRound. It holds a boxed int menu number
    /// for most items, a Spell for the pearl of power and rod of absorption, or the chosen
    /// GeneralMagicItem for the spoon. Each UseForRound casts it back to the type its own TryToUse
    /// stored, so each pair must agree.
    /// </summary>
    private object typeOfUse;


    /// <summary>
    /// Blank item for Deserialize to fill. No delegates are assigned and classesAllowed stays null,
    /// so the object has no powers until Deserialize runs AssignDelegatesBasedOnItem.
    /// </summary>
    public GeneralMagicItem()
    {
      name = string.Empty;
      cost = 0.0;
      xpValueIfNotSold = 0;
      wearSlots = new List<MagicItemWearSlot> { };
      classesAllowed = null;
      sellingGivesXP = false;
      whereWorn = MagicItemWearSlot.None;
      tryToUseDelegate = null;
      charges = 0;
      weaponMode = null;
    }

    /// <summary>
    /// Builds a newly found item. sellingGivesXP starts true so that consuming the item pays
    /// xpValueIfNotSold, and the name is matched to delegates and weapon form at once. The
    /// wear-slot list reference and the class array are stored as passed.
    /// </summary>
    public GeneralMagicItem(string theName, double theCost, int theXPValueIfNotSold, List<MagicItemWearSlot> whereCanBeWorn, params CharClass[] allowedClasses)
    {
      name = theName;
      cost = theCost;
      xpValueIfNotSold = theXPValueIfNotSold;
      wearSlots = whereCanBeWorn;
      classesAllowed = allowedClasses;
      sellingGivesXP = true;
      whereWorn = MagicItemWearSlot.None;
      charges = 0;
      weaponMode = null;
      AssignDelegatesBasedOnItem();
    }

    /// <summary>
    /// Writes one value per line in this order: name, cost, wear-slot count, each slot as an int,
    /// class count, each class as an int, whereWorn as an int, charges. The XP fields,
    /// stateVariable and weaponMode are not written; weaponMode is rebuilt from the name on load.
    /// Any exception returns false, possibly after some lines were already written.
    /// </summary>
    public bool Serialize (StreamWriter sw)
    {
      try
      {
        sw.WriteLine(name);
        sw.WriteLine(cost);
        sw.WriteLine(wearSlots.Count);
        foreach (MagicItemWearSlot mws in wearSlots)
          sw.WriteLine(((int)mws).ToString());
        // Throws when classesAllowed is null, and the catch turns that into false.
        sw.WriteLine(classesAllowed.Length);
        foreach (CharClass cc in classesAllowed)
          sw.WriteLine(((int)cc).ToString());
        sw.WriteLine(((int)whereWorn).ToString());
        sw.WriteLine(charges.ToString());
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Reads back the exact line order Serialize writes, casting enum values from ints without
    /// range checks. A missing line gives null from ReadLine and the next Parse throws, so a
    /// cut-off record returns false with some fields already overwritten.
    /// </summary>
    public bool Deserialize (StreamReader sr)
    {
      try
      {
        name = sr.ReadLine();
        string line;
        line = sr.ReadLine();
        cost = double.Parse(line);
        line = sr.ReadLine();
        int numberOfWearSlots = int.Parse(line);
        // A fresh list rather than a cleared one, because the full constructor stores the caller's
        // list here.
        wearSlots = new List<MagicItemWearSlot> { };
        int i;
        for (i = 0; i < numberOfWearSlots; i++)
        {
          line = sr.ReadLine();
          wearSlots.Add((MagicItemWearSlot)int.Parse(line));
        }
        line = sr.ReadLine();
        int numberOfClasses = int.Parse(line);
        classesAllowed = new CharClass[numberOfClasses];
        for (i = 0; i < numberOfClasses; i++)
        {
          line = sr.ReadLine();
          classesAllowed[i] = (CharClass)int.Parse(line);
        }
        line = sr.ReadLine();
        whereWorn = (MagicItemWearSlot)int.Parse(line);
        line = sr.ReadLine();
        charges = int.Parse(line);
        // Rebuilds the delegates, and weaponMode for rods and staves, from the name just read,
        // since neither is saved.
        AssignDelegatesBasedOnItem();
        // A reloaded item never pays XP when consumed, because both the flag and the amount are
        // cleared.
        sellingGivesXP = false;
        xpValueIfNotSold = 0;
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Reads the armor class from bracer items named "AC n bracelets of defense" and returns 10
    /// otherwise. The two characters after "AC " go to int.TryParse, which accepts trailing white
    /// space. So "AC 4 bracelets of defense", which is 25 characters and passes the length test,
    /// gives 4.
    /// </summary>
    public int BracersOfDefenseAC
    {
      get
      {
        int temp;
        if (WearSlots.Contains(MagicItemWearSlot.Bracer) && Name.Length > 24 && Name.Substring(Name.Length - 21) == " bracelets of defense" && Name.Substring(0, 3) == "AC " && int.TryParse(Name.Substring(3, 2), out temp))
          return temp;
        return 10;
      }
    }

    /// <summary>
    /// Charm bonus from the seven bard instruments, gated by the player's highest active Bard
    /// level. The required levels run from 2 to 20 in steps of 3, and the bonus from 10 to 40
    /// percent in steps of 5. A level 9 bard gets 20 from the doss banjo but 0 from the cli banjo,
    /// which needs 14. Any other name gives 0.
    /// </summary>
    public int BardBonusCharmPercentage
    {
      get
      {
        // Below level 2 no instrument pays, so the switch is skipped.
        int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
        if (bardLevel < 2)
          return 0;
        switch (Name)
        {
          case "fochlucan banjo":
            if (bardLevel < 2)
              return 0;
            return 10;
          case "mac-fuirmidh banjo":
            if (bardLevel < 5)
              return 0;
            return 15;
          case "doss banjo":
            if (bardLevel < 8)
              return 0;
            return 20;
          case "canaith banjo":
            if (bardLevel < 11)
              return 0;
            return 25;
          case "cli banjo":
            if (bardLevel < 14)
              return 0;
            return 30;
          case "anstruth banjo":
            if (bardLevel < 17)
              return 0;
            return 35;
          case "ollamh banjo":
            if (bardLevel < 20)
              return 0;
            return 40;
        }
        return 0;
      }
    }

    /// <summary>
    /// Tests the name in a fixed order and binds the three delegates, plus weaponMode for wieldable
    /// rods and staves. Exact names come first, followed by the two scroll tests, the potion
    /// prefixes and the oil prefix. Class scrolls are found by " scroll of " with a leading space,
    /// meaning a class name comes first; protection scrolls begin with "scroll of" and so fail that
    /// test. A name matching nothing leaves the delegates as they were, which is null on a fresh
    /// object.
    /// </summary>
    private void AssignDelegatesBasedOnItem()
    {
      // A heck of a lot of these item uses involve state variables.
      // These stateVariables are (at least) initialized to 0.
      // For PearlOfPower, it means (0) = not yet used an indeterminate number of
      // times today, (1) = used it today.
      if (name.EndsWith(" pearl of power"))
      {
        // Pearls are matched by suffix because the leading character holds the spell level, which
        // TryToUse_PearlOfPower reads.
        canUseDelegate = CanUse_PearlOfPower;
        tryToUseDelegate = TryToUse_PearlOfPower;
        useForRoundDelegate = UseForRound_PearlOfPower;
      }
      else if (name == "rod of absorption")
      {
        canUseDelegate = CanUse_RodOfAbsorption;
        tryToUseDelegate = TryToUse_RodOfAbsorption;
        useForRoundDelegate = UseForRound_RodOfAbsorption;
      }
      else if (name == "rod of alertness")
      {
        canUseDelegate = CanUse_RodOfAlertness;
        tryToUseDelegate = TryToUse_RodOfAlertness;
        useForRoundDelegate = UseForRound_RodOfAlertness;
        // Besides its detection menu, the rod of alertness is a wieldable footman's mace built
        // from the weapon catalog.
        WeaponCatalogEntry wce = MasterGame.Instance.FindWeaponTypeByName("footman's mace");
        weaponMode = new Weapon(wce, 1, 1, Weapon.SpecialPower.None, false);
      }
      else if (name == "rod of lordly might")
      {
        // Always offered. Its TryToUse applies the weapon changes at once and leaves only the fear
        // power to UseForRound.
        canUseDelegate = CanUse_Always;
        tryToUseDelegate = TryToUse_RodOfLordlyMight;
        useForRoundDelegate = UseForRound_RodOfLordlyMight;
        WeaponCatalogEntry wce = MasterGame.Instance.FindWeaponTypeByName("footman's mace");
        weaponMode = new Weapon(wce, 2, 2, Weapon.SpecialPower.LordlyMight, false);
      }
      else if (name == "rod of smiting")
      {
        // The rod of smiting gets only a weapon form. It uses the long Weapon overload so that d8
        // damage dice are set explicitly on a quarterstaff base, and with no delegates it has no
        // use action.
        WeaponCatalogEntry wce = MasterGame.Instance.FindWeaponTypeByName("quarterstaff");
        weaponMode = new Weapon(wce.name, DieType.d8, DieType.d8, 3, 3, Weapon.SpecialPower.Smiting, wce.blunt, wce.lance, wce.shortOrLongSword, wce.cost, wce.weight, false);
      }
      else if (name == "staff of curing")
      {
        canUseDelegate = CanUse_StaffOfCuring;
        tryToUseDelegate = TryToUse_StaffOfCuring;
        useForRoundDelegate = UseForRound_StaffOfCuring;
      }
      else if (name == "staff-mace")
      {
        // The staff-mace changes its weapon form inside TryToUse and has nothing for UseForRound.
        // Its weaponMode starts null, so the first change never touches the wielded weapon.
        canUseDelegate = CanUse_Always;
        tryToUseDelegate = TryToUse_StaffMace;
        useForRoundDelegate = null;
      }
      else if (name == "staff of the magi")
      {
        canUseDelegate = CanUse_StaffOfTheMagi;
        tryToUseDelegate = TryToUse_StaffOfTheMagi;
        useForRoundDelegate = UseForRound_StaffOfTheMagi;
      }
      else if (name == "staff of striking")
      {
        // Like the rod of smiting, the staff of striking gets a weapon form and no use action.
        WeaponCatalogEntry wce = MasterGame.Instance.FindWeaponTypeByName("quarterstaff");
        weaponMode = new Weapon(wce, 3, 3, Weapon.SpecialPower.Striking, false);
      }
      else if (name == "wand of fire")
      {
        // All six wands share one gate: monsters present and at least one charge. Powers that cost
        // two charges are filtered inside each TryToUse.
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfFire;
        useForRoundDelegate = UseForRound_WandOfFire;
      }
      else if (name == "wand of fireballs")
      {
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfFireballs;
        useForRoundDelegate = UseForRound_WandOfFireballs;
      }
      else if (name == "wand of lightning")
      {
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfLightning;
        useForRoundDelegate = UseForRound_WandOfLightning;
      }
      else if (name == "wand of lightning bolts")
      {
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfLightningBolts;
        useForRoundDelegate = UseForRound_WandOfLightningBolts;
      }
      else if (name == "wand of paralyzation")
      {
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfParalyzation;
        useForRoundDelegate = UseForRound_WandOfParalyzation;
      }
      else if (name == "wand of wonder")
      {
        canUseDelegate = CanUse_CombatItemWithCharges;
        tryToUseDelegate = TryToUse_WandOfWonder;
        useForRoundDelegate = UseForRound_WandOfWonder;
      }
      else if (name.StartsWith("scroll of protection -- "))
      {
        // Protection scrolls need no class check and are consumed inside their TryToUse.
        canUseDelegate = CanUse_Always;
        tryToUseDelegate = TryToUse_ProtectionScroll;
        useForRoundDelegate = UseForRound_ProtectionScroll;
      }
      else if (name.Contains(" scroll of "))
      {
        // Class scrolls; FindSpellForScroll parses the class and spell from the name.
        canUseDelegate = CanUse_Scroll;
        tryToUseDelegate = TryToUse_Scroll;
        useForRoundDelegate = UseForRound_Scroll;
      }
      else if (name.StartsWith("potion of ") || name.StartsWith("elixir of ") || name.StartsWith("philter of "))
      {
        // Potions, elixirs and philters share one drink handler that dispatches on the full name.
        canUseDelegate = CanUse_Potion;
        tryToUseDelegate = TryToUse_Potion;
        useForRoundDelegate = UseForRound_Potion;
      }
      else if (name.StartsWith("oil of "))
      {
        // Oils reuse the potion gate, which bars oil of fiery burning outside combat, but have
        // their own timing and effects.
        canUseDelegate = CanUse_Potion;
        tryToUseDelegate = TryToUse_OilOf;
        useForRoundDelegate = UseForRound_OilOf;
      }
      else if (name == "ring of invisibility")
      {
        canUseDelegate = CanUse_RingOfInvisibility;
        tryToUseDelegate = TryToUse_RingOfInvisibility;
        useForRoundDelegate = UseForRound_RingOfInvisibility;
      }
      else if (name == "ring of shooting stars")
      {
        canUseDelegate = CanUse_RingOfShootingStars;
        tryToUseDelegate = TryToUse_RingOfShootingStars;
        useForRoundDelegate = UseForRound_RingOfShootingStars;
      }
      else if (name == "ring of x-ray vision")
      {
        canUseDelegate = CanUse_RingOfXRayVision;
        tryToUseDelegate = TryToUse_RingOfXRayVision;
        useForRoundDelegate = UseForRound_RingOfXRayVision;
      }
      else if (name == "spoon of stirring")
      {
        canUseDelegate = CanUse_SpoonOfStirring;
        tryToUseDelegate = TryToUse_SpoonOfStirring;
        useForRoundDelegate = UseForRound_SpoonOfStirring;
      }
      else if (name == "folding boat")
      {
        // The folding boat toggles its state in TryToUse and has no round effect.
        canUseDelegate = CanUse_Always;
        tryToUseDelegate = TryToUse_FoldingBoat;
        useForRoundDelegate = null;
      }
      else if (name == "fochlucan banjo")
      {
        // Each bard instrument name maps to its own handler set; BardBonusCharmPercentage uses the
        // same seven names.
        canUseDelegate = CanUse_FochlucanBandore;
        tryToUseDelegate = TryToUse_FochlucanBandore;
        useForRoundDelegate = UseForRound_FochlucanBandore;
      }
      else if (name == "mac-fuirmidh banjo")
      {
        canUseDelegate = CanUse_MacFuirmidhCittern;
        tryToUseDelegate = TryToUse_MacFuirmidhCittern;
        useForRoundDelegate = UseForRound_MacFuirmidhCittern;
      }
      else if (name == "doss banjo")
      {
        canUseDelegate = CanUse_DossLute;
        tryToUseDelegate = TryToUse_DossLute;
        useForRoundDelegate = UseForRound_DossLute;
      }
      else if (name == "canaith banjo")
      {
        canUseDelegate = CanUse_CanaithMandolin;
        tryToUseDelegate = TryToUse_CanaithMandolin;
        useForRoundDelegate = UseForRound_CanaithMandolin;
      }
      else if (name == "cli banjo")
      {
        canUseDelegate = CanUse_CliLyre;
        tryToUseDelegate = TryToUse_CliLyre;
        useForRoundDelegate = UseForRound_CliLyre;
      }
      else if (name == "anstruth banjo")
      {
        canUseDelegate = CanUse_AnstruthHarp;
        tryToUseDelegate = TryToUse_AnstruthHarp;
        useForRoundDelegate = UseForRound_AnstruthHarp;
      }
      else if (name == "ollamh banjo")
      {
        canUseDelegate = CanUse_OllamhHarp;
        tryToUseDelegate = TryToUse_OllamhHarp;
        useForRoundDelegate = UseForRound_OllamhHarp;
      }
    }

    #region PearlOfPower
    /// <summary>
    /// One use per reset of stateVariable. UseForRound sets it to 1, and no method here clears it.
    /// </summary>
    private bool CanUse_PearlOfPower()
    {
      return stateVariable == 0;
    }

    /// <summary>
    /// Recovers one spent magic-user or illusionist spell of the pearl's level. The level is the
    /// name's first character minus '0', so "3 pearl of power" gives 3. The chosen Spell is stored
    /// for segment 1. With no candidates or a choice of 0 it returns true with segment -1 and
    /// stateVariable stays 0, so the pearl remains usable.
    /// </summary>
    private bool TryToUse_PearlOfPower(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      int spellLevel = name[0] - '0';
      List<Spell> castSpells = new List<Spell> { };
      // Only spells with a CastingClass are considered, because the next line reads its
      // char_class.
      foreach (Spell sp in MasterGame.Instance.castSpells)
      {
        if (sp.SpellLevel == spellLevel && sp.CastingClass != null)
        {
          if (sp.CastingClass.char_class == CharClass.MagicUser || sp.CastingClass.char_class == CharClass.Illusionist)
            castSpells.Add(sp);
        }
      }
      if (castSpells.Count < 1)
      {
        Console.WriteLine("You haven't cast any " + MasterGame.OrdinalName(spellLevel) + " level magic-user/illusionist spells today!");
        return true;
      }
      Console.WriteLine("Which of your previously-cast spells spell would you like to recall?");
      for (int i = 0; i < castSpells.Count; i++)
      {
        Console.WriteLine("[" + (i + 1) + "] " + castSpells[i].Name);
      }
      // Loops until a number from 0 to the list size is typed; anything else re-prompts.
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > castSpells.Count)
          Console.WriteLine("Does that look like one of the choices, " + MasterGame.Instance.name + " the kerputnik?");
      }
      while (choice < 0 || choice > castSpells.Count);
      if (choice == 0)
        return true;
      // Menu numbers are 1-based, so choice 1 maps to index 0.
      Spell recalledSpell = castSpells[choice - 1];
      typeOfUse = recalledSpell;
      segmentOfOccurrence = 1;
      return true;
    }

    /// <summary>
    /// Moves the recalled Spell from castSpells back to spells and resets its casting segments so
    /// it casts from the start, then marks the pearl used. It relies on typeOfUse holding the Spell
    /// stored by TryToUse_PearlOfPower.
    /// </summary>
    private bool UseForRound_PearlOfPower()
    {
      Spell recalledSpell = typeOfUse as Spell;
      Console.WriteLine("Congratulations, you may now cast " + recalledSpell.Name + " again!");
      Program.PlayAudioFile("LevelGain.mid", true);
      MasterGame.Instance.castSpells.Remove(recalledSpell);
      MasterGame.Instance.spells.Add(recalledSpell);
      recalledSpell.castingSegmentsRemaining = recalledSpell.SegmentsToCast;
      stateVariable = 1;
      return true;
    }
    #endregion

    #region RodOfAlertness
    /// <summary>
    /// Usable only while monsters are present.
    /// </summary>
    private bool CanUse_RodOfAlertness()
    {
      return MasterGame.Instance.monsters.Count > 0;
    }

    /// <summary>
    /// Detections 1 to 7 are free. Options 8 and 9 are listed only while a charge remains and cost
    /// one each when UseForRound applies them. The choice is stored as an int and scheduled for
    /// segment 1.
    /// </summary>
    private bool TryToUse_RodOfAlertness(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("Which of these functions would you like to perform with your rod of alertness?");
      Console.WriteLine("[1] detect alignment");
      Console.WriteLine("[2] detect evil");
      Console.WriteLine("[3] detect good");
      Console.WriteLine("[4] detect illusion");
      Console.WriteLine("[5] detect invisibility");
      Console.WriteLine("[6] detect lie");
      Console.WriteLine("[7] detect magic");
      if (charges > 0)
      {
        Console.WriteLine("[8] lights and prayer (1 charge)");
        Console.WriteLine("[9] animate object (1 charge)");
      }
      int choice = 0;
      // Rejects anything above 9, and anything above 7 when no charges remain, so only listed
      // options pass; 0 backs out.
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 9 || ((charges < 1) && (choice > 7)))
          Console.WriteLine("Does that look like one of the choices, " + MasterGame.Instance.name + " the dingblort?");
      }
      while (choice < 0 || choice > 9 || ((charges < 1) && (choice > 7)));
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 1;
      }
      return true;
    }

    /// <summary>
    /// Builds a one-off Spell for each choice and calls the matching MasterGame.Instance Cast_
    /// method directly, so nothing comes from the player's memorized spells. Only choice 8 passes a
    /// cast failure back as false.
    /// </summary>
    private bool UseForRound_RodOfAlertness()
    {
      Spell spellToCast;
      switch ((int)typeOfUse)
      {
        case 1:
          spellToCast = new Spell("detect alignment", CharClass.Cleric, 2, 3, false, 1, 0.0, "", false, MasterGame.Instance.Cast_KnowAlignment, null);
          MasterGame.Instance.Cast_KnowAlignment(spellToCast);
          break;
        case 2:
          spellToCast = new Spell("detect evil", CharClass.Cleric, 1, 1, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectEvil, null);
          MasterGame.Instance.Cast_DetectEvil(spellToCast);
          break;
        case 3:
          // Detect good reuses Cast_DetectEvil. Its Spell differs from the detect evil one only in
          // the fifth constructor argument.
          spellToCast = new Spell("detect good", CharClass.Cleric, 1, 1, true, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectEvil, null);
          MasterGame.Instance.Cast_DetectEvil(spellToCast);
          break;
        case 4:
          spellToCast = new Spell("detect illusion", CharClass.Illusionist, 1, 1, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectIllusion, null);
          MasterGame.Instance.Cast_DetectIllusion(spellToCast);
          break;
        case 5:
          spellToCast = new Spell("detect invisibility", CharClass.Illusionist, 1, 1, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectInvisibility, null);
          MasterGame.Instance.Cast_DetectInvisibility(spellToCast);
          break;
        case 6:
          spellToCast = new Spell("detect lie", CharClass.Cleric, 3, 5, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectLie, null);
          MasterGame.Instance.Cast_DetectLie(spellToCast);
          break;
        case 7:
          spellToCast = new Spell("detect magic", CharClass.Cleric, 1, 1, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectMagic, null);
          MasterGame.Instance.Cast_DetectMagic(spellToCast);
          break;
        case 8:
          // The charge is spent before casting, so a failed light still costs it and prayer is
          // skipped.
          charges--;
          spellToCast = new Spell("light", CharClass.Cleric, 1, 1, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Light, null);
          if (!MasterGame.Instance.Cast_Light(spellToCast))
            return false;
          spellToCast = new Spell("prayer", CharClass.Cleric, 3, 5, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Prayer, null);
          if (!MasterGame.Instance.Cast_Prayer(spellToCast))
            return false;
          break;
        case 9:
          // Animate object also costs a charge, and its cast result is not checked.
          charges--;
          spellToCast = new Spell("animate object", CharClass.Cleric, 6, 12, false, 1, 0.0, "", false, MasterGame.Instance.Cast_AnimateObject, null);
          MasterGame.Instance.Cast_AnimateObject(spellToCast);
          break;
      }
      return true;
    }
    #endregion

    #region RodOfLordlyMight

    /// <summary>
    /// Unlike the other menus, most choices take effect here. Choices 1 to 5 swap the weapon form,
    /// 6 only prints, 7 and 9 arm a lasting effect, and only 8 (fear) is left for UseForRound. Any
    /// nonzero choice still schedules segment 1.
    /// </summary>
    private bool TryToUse_RodOfLordlyMight(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      int maxChoice = 6;  // The highest number choice is just button #6 if it has no charges.
      Console.WriteLine("Which of these functions would you like to perform with your rod of lordly might?");
      Console.WriteLine("(Wait, that sounded ... wrong.  Oh hells, you know what I meant.)");
      Console.WriteLine("[1] press button #1");
      Console.WriteLine("[2] press button #2");
      Console.WriteLine("[3] press button #3");
      Console.WriteLine("[4] press button #4");
      Console.WriteLine("[5] press button #5");
      Console.WriteLine("[6] press button #6");
      // The charged options need both a charge and monsters present. They raise maxChoice to 9 so
      // the validation matches the listing.
      if (charges > 0 && MasterGame.Instance.monsters.Count > 0)
      {
        Console.WriteLine("[7] paralyzation on next hit (1 charge)");
        Console.WriteLine("[8] fear all enemies viewing it (1 charge)");
        Console.WriteLine("[9] transfer 2-8 hit points on next hit (1 charge)");
        maxChoice = 9;
      }
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > maxChoice)
          Console.WriteLine("Does that look like one of the choices, " + name + " the jesterface?");
      }
      while (choice < 0 || choice > maxChoice);
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 1;
      }
      // Runs after scheduling; choice 0 does nothing and leaves segment -1.
      switch (choice)
      {
        case 0:
          break;
        case 1:
          Console.WriteLine("The rod turns into a +1 sword of flame!");
          Weapon longSword1 = new Weapon(MasterGame.Instance.FindWeaponTypeByName("long sword"), 1, 1, Weapon.SpecialPower.LordlyMight, false);
          // The wielded weapon is swapped only when the player holds this rod's current form,
          // compared by reference. Otherwise only the rod's stored form changes.
          if (MasterGame.Instance.wielded == weaponMode)
            MasterGame.Instance.wielded = longSword1;
          weaponMode = longSword1;
          break;
        case 2:
          Console.WriteLine("The rod turns into a +4 battle axe!");
          Weapon battleAxe = new Weapon(MasterGame.Instance.FindWeaponTypeByName("battle axe"), 4, 4, Weapon.SpecialPower.LordlyMight, false);
          if (MasterGame.Instance.wielded == weaponMode)
            MasterGame.Instance.wielded = battleAxe;
          weaponMode = battleAxe;
          break;
        case 3:
          Console.WriteLine("The rod turns into a +3 spear!");
          Weapon spear = new Weapon(MasterGame.Instance.FindWeaponTypeByName("spear"), 3, 3, Weapon.SpecialPower.LordlyMight, false);
          if (MasterGame.Instance.wielded == weaponMode)
            MasterGame.Instance.wielded = spear;
          weaponMode = spear;
          break;
        case 4:
          Console.WriteLine("The rod turns into a climbing pole!");
          // The climbing pole is a +0 quarterstaff form.
          Weapon climbPole = new Weapon(MasterGame.Instance.FindWeaponTypeByName("quarterstaff"), 0, 0, Weapon.SpecialPower.LordlyMight, false);
          if (MasterGame.Instance.wielded == weaponMode)
            MasterGame.Instance.wielded = climbPole;
          weaponMode = climbPole;
          break;
        case 5:
          Console.WriteLine("The rod retracts back to its normal shape.");
          // Choice 5 rebuilds the same +2 footman's mace form that AssignDelegatesBasedOnItem
          // gives the rod.
          Weapon mace = new Weapon(MasterGame.Instance.FindWeaponTypeByName("footman's mace"), 2, 2, Weapon.SpecialPower.LordlyMight, false);
          if (MasterGame.Instance.wielded == weaponMode)
            MasterGame.Instance.wielded = mace;
          weaponMode = mace;
          break;
        case 6:
          Console.WriteLine("The rod points toward magnetic north!");
          Console.WriteLine("It also tells you that you are underground.");
          break;
        case 7:
          charges--;
          Console.WriteLine("The rod hums with paralytic potential.");
          // int.MaxValue rounds gives the effect no practical expiry. PutInLastingEffectsOnce
          // refreshes an existing entry of that name instead of adding a second.
          PutInLastingEffectsOnce("rod of lordly might paralysis", int.MaxValue);
          break;
        case 8:
          // The charge is spent now, and the fear roll happens in UseForRound at segment 1.
          charges--;
          // But we delay when the monsters run away.
          segmentOfOccurrence = 1;
          break;
        case 9:
          charges--;
          Console.WriteLine("The rod hums with vampiric potential.");
          PutInLastingEffectsOnce("rod of lordly might hit point transfer", int.MaxValue);
          break;
      }
      return true;
    }

    /// <summary>
    /// Acts only for choice 8. The other choices already took effect in TryToUse, so their
    /// scheduled round returns true without doing anything.
    /// </summary>
    private bool UseForRound_RodOfLordlyMight()
    {
      if ((int)typeOfUse != 8)
        return true;
      // Iterates a copy so that Flee can change MasterGame.Instance.monsters without breaking the
      // loop. Friendly monsters are included in the roll.
      foreach (Monster monster in new List<Monster>(MasterGame.Instance.monsters))
      {
        Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true));
        if (monster.Category == MonsterCategory.Undead)  // Hey, there's no saving throw for this one.
        {
          Console.WriteLine(" is undead and thus immune to fear.");
        }
        else if (monster.SaveVsMagic(0, DamageType.Normal))
        {
          Console.WriteLine(" made its saving throw, and stands resolute.");
        }
        else
        {
          Console.WriteLine(" flees in terror!");
          monster.Flee();
        }
      }
      return true;
    }
    #endregion

    #region RodOfAbsorption
    /// <summary>
    /// Offered whenever charges remain, in or out of combat; the spell list is filtered inside
    /// TryToUse.
    /// </summary>
    private bool CanUse_RodOfAbsorption()
    {
      return charges > 0;
    }

    /// <summary>
    /// Lists memorized spells whose level fits within the charges left; out of combat it lists only
    /// spells castable out of combat. The chosen Spell is stored for segment 1. An invalid entry
    /// prints a message and returns with segment -1, with no re-prompt.
    /// </summary>
    private bool TryToUse_RodOfAbsorption(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("This rod can be used to cast any spell you currently have memorized, with no");
      Console.WriteLine("casting time and without losing the spell from your memory, at a cost of 1");
      Console.WriteLine("charge per spell level.  (You'd still use material components, though.)");
      Console.WriteLine("Here are the spells you may cast:");
      bool listedAtLeastOne = false;
      int i;
      // The numbers shown are positions in MasterGame.Instance.spells plus one, so filtered spells
      // leave gaps. If the second spell is too high, the menu shows 1 and 3.
      for (i = 0; i < MasterGame.Instance.spells.Count; i++)
      {
        if (MasterGame.Instance.spells[i].SpellLevel > charges)
          continue;
        // Skips a spell only when no monsters are present and the spell is not castable out of
        // combat.
        if (!((MasterGame.Instance.monsters.Count > 0) || MasterGame.Instance.spells[i].CastableOutOfCombat))
          continue;
        Console.WriteLine("[" + (i + 1) + "] " + MasterGame.Instance.spells[i].Name + " (" + MasterGame.Instance.classCatalog[(int)MasterGame.Instance.spells[i].SpellClass].name + ", " + MasterGame.OrdinalName(MasterGame.Instance.spells[i].SpellLevel) + " level)");
        listedAtLeastOne = true;
      }
      if (!listedAtLeastOne)
        Console.WriteLine("nothing");
      else
      {
        Console.Write("Number of your choice (0 for none): ");
        string line = Console.ReadLine();
        if (int.TryParse(line, out i))
        {
          // The range test covers the whole list, so a number filtered from the menu passes it;
          // the two checks below catch such numbers.
          if (i < 0 || i > MasterGame.Instance.spells.Count)
            Console.WriteLine("That's not an option, " + name + " the illiterate.");
          else if (i > 0)
          {
            Spell spellToCast = MasterGame.Instance.spells[i - 1];
            if ((MasterGame.Instance.monsters.Count <= 0) && !spellToCast.CastableOutOfCombat)
              Console.WriteLine("That spell isn't castable out of combat.");
            else if (spellToCast.SpellLevel > charges)
              Console.WriteLine("There aren't enough charges in the rod to cast that spell.");
            else
            {
              segmentOfOccurrence = 1;
              typeOfUse = spellToCast;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Casts the stored Spell through CastSpellInCombat with true as the second argument and
    /// returns its result.
    /// </summary>
    private bool UseForRound_RodOfAbsorption()
    {
      Spell toCast = typeOfUse as Spell;
      return MasterGame.Instance.CastSpellInCombat(toCast, true);
    }
    #endregion

    #region StaffOfCuring
    /// <summary>
    /// Needs a charge and the once-a-day flag to be clear.
    /// </summary>
    private bool CanUse_StaffOfCuring()
    {
      return (charges > 0 && stateVariable == 0);
    }

    /// <summary>
    /// Both the charge and the daily flag are taken at selection, before UseForRound applies
    /// anything. Choice 0 leaves both untouched.
    /// </summary>
    private bool TryToUse_StaffOfCuring(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("You can only use this staff on yourself once a day.");
      Console.WriteLine("All functions drain 1 charge each.");
      Console.WriteLine("Do you want to:");
      Console.WriteLine("[1] cure disease,");
      Console.WriteLine("[2] cure blindness,");
      Console.WriteLine("[3] cure wounds (3d6 + 3), or");
      Console.WriteLine("[4] cure insanity");
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 4)
          Console.WriteLine("Does that look like one of the choices, " + name + " the poopnoggin?");
      }
      while (choice < 0 || choice > 4);
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 1;
        charges--;
        stateVariable = 1;
      }
      return true;
    }

    /// <summary>
    /// Builds one-off cleric Spells for the cures and calls the Cast_ methods directly. Wound
    /// healing rolls through MasterGame.DieRoll and goes to HealDamage.
    /// </summary>
    private bool UseForRound_StaffOfCuring()
    {
      Spell spellToCast;
      switch ((int)typeOfUse)
      {
        case 1:
          spellToCast = new Spell("cure disease", CharClass.Cleric, 3, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_CureDisease, null);
          MasterGame.Instance.Cast_CureDisease(spellToCast);
          break;
        case 2:
          spellToCast = new Spell("cure blindness", CharClass.Cleric, 3, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_CureBlindness, null);
          MasterGame.Instance.Cast_CureBlindness(spellToCast);
          break;
        case 3:
          // Mummy rot blocks only the wound cure, and the charge was already spent in TryToUse.
          if (MasterGame.Instance.mummyRottingDisease)
          {
            Console.WriteLine("Unfortunately, the rotting disease that mummy gave you prevents any");
            Console.WriteLine("cure wounds spells from working.");
          }
          else
          {
            Console.WriteLine("Ahhhhhhhhh.");
            MasterGame.Instance.HealDamage(MasterGame.DieRoll(DieType.d6x3) + 3);
          }
          break;
        case 4:
          // The insanity choice prints a message and plays a sound; no game state is changed here.
          Console.WriteLine("Congratulations, you are now ... sane!");
          Program.PlayAudioFile("LevelGain.mid", true);
          break;
      }
      return true;
    }
    #endregion

    #region StaffMace
    /// <summary>
    /// Swaps the weapon form at once. The segment stays -1 because nothing remains for a round
    /// effect.
    /// </summary>
    private bool TryToUse_StaffMace(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("Which weapon would you like to command your staff-mace to become?");
      Console.WriteLine("[1] +3 quarterstaff");
      Console.WriteLine("[2] +1 footman's mace");
      Console.WriteLine("[3] +2 horseman's mace");
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 3)
          Console.WriteLine("Does that look like one of the choices, " + name + " the dunderdumkopf?");
      }
      while (choice < 0 || choice > 3);
      if (choice == 0)
        return true;
      Weapon newForm;
      switch (choice)
      {
        case 1:
          newForm = new Weapon(MasterGame.Instance.FindWeaponTypeByName("quarterstaff"), 3, 3, Weapon.SpecialPower.None, false);
          break;
        case 2:
          newForm = new Weapon(MasterGame.Instance.FindWeaponTypeByName("footman's mace"), 1, 1, Weapon.SpecialPower.None, false);
          break;
        case 3:
          newForm = new Weapon(MasterGame.Instance.FindWeaponTypeByName("horseman's mace"), 2, 2, Weapon.SpecialPower.None, false);
          break;
        default:
          // should never happen
          newForm = new Weapon(MasterGame.Instance.FindWeaponTypeByName("quarterstaff"), 3, 3, Weapon.SpecialPower.None, false);
          break;
      }
      // The first change finds weaponMode null and leaves the wielded weapon alone. Later changes
      // swap it only when the player holds the current form.
      if (WeaponMode != null && (MasterGame.Instance.wielded == weaponMode))
        MasterGame.Instance.wielded = newForm;
      weaponMode = newForm;
      return true;
    }
    #endregion

    #region StaffOfTheMagi
    /// <summary>
    /// Usable only while monsters are present.
    /// </summary>
    private bool CanUse_StaffOfTheMagi()
    {
      return (MasterGame.Instance.monsters.Count > 0);
    }

    /// <summary>
    /// Choices 1 to 7 are free, 8 to 17 need one charge and 18 needs two. Retributive strike asks
    /// for confirmation. Conjure elemental asks which kind and claims that kind's daily bit here,
    /// before UseForRound spends the charges. The result is packed into typeOfUse as the main
    /// choice plus the sub-choice shifted left 8 bits.
    /// </summary>
    private bool TryToUse_StaffOfTheMagi(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("This staff casts spells like an 8th level magic-user.");
      Console.WriteLine("Which of these functions would you like to perform with your staff of the magi?");
      Console.WriteLine("[1] retributive strike");
      Console.WriteLine("[2] detect magic");
      Console.WriteLine("[3] enlarge");
      Console.WriteLine("[4] hold portal");
      Console.WriteLine("[5] light");
      Console.WriteLine("[6] protection from evil");
      Console.WriteLine("[7] protection from good");
      if (charges > 0)
      {
        Console.WriteLine("[8] invisibility (1 charge)");
        Console.WriteLine("[9] knock (1 charge)");
        Console.WriteLine("[10] pyrotechnics (1 charge)");
        Console.WriteLine("[11] web (1 charge)");
        Console.WriteLine("[12] dispel magic (1 charge)");
        Console.WriteLine("[13] fireball (1 charge)");
        Console.WriteLine("[14] ligtning bolt (1 charge)");
        Console.WriteLine("[15] ice storm (1 charge)");
        Console.WriteLine("[16] wall of fire (1 charge)");
        Console.WriteLine("[17] passwall (1 charge)");
      }
      if (charges > 1)
      {
        Console.WriteLine("[18] conjure elemental (2 charges)");
      }
      int choice = 0;
      // Mirrors the listing: anything above 17 needs 2 charges and anything above 7 needs 1.
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 18 || ((charges < 2) && (choice > 17)) || ((charges < 1) && (choice > 7)))
          Console.WriteLine("Does that look like one of the choices, " + name + " the noodlebrain?");
      }
      while (choice < 0 || choice > 18 || ((charges < 2) && (choice > 17)) || ((charges < 1) && (choice > 7)));
      // subChoice stays 0 for every choice except 18, so the packed value equals the main choice.
      int subChoice = 0;
      if (choice == 0)
        return true;
      else if (choice == 1)
      {
        Console.Write("That will probably kill you.  Are you absolutely sure");
        // Answering no backs out with segment -1.
        if (!Program.YesNo())
          return true;
      }
      else if (choice == 18)
      {
        Console.WriteLine("The staff can only conjure 1 of each kind of elemental per day.");
        // Elemental bits are 1 for air, 2 for earth, 4 for fire and 8 for water; kinds already
        // conjured are left off the list.
        if ((stateVariable & 1) == 0)
          Console.WriteLine("[1] air");
        if ((stateVariable & 2) == 0)
          Console.WriteLine("[2] earth");
        if ((stateVariable & 4) == 0)
          Console.WriteLine("[3] fire");
        if ((stateVariable & 8) == 0)
          Console.WriteLine("[4] water");
        // Starts at -1 so the loop keeps prompting until an unused kind is picked or 0 backs out.
        subChoice = -1;
        do
        {
          Console.Write("Your choice? (0 for none) ");
          string line = Console.ReadLine();
          if (!int.TryParse(line, out subChoice))
            Console.WriteLine("That's not right!  That's not even wrong!");
          else if (subChoice < 0 || subChoice > 4)
            Console.WriteLine("Does that look like one of the choices, " + name + " the noodlebrain?");
          else if (subChoice == 0)
            return true;
          else
          {
            // Maps choices 1 to 4 onto bits 1, 2, 4 and 8, so fire (3) gives 1 << 2 = 4. A kind
            // already used resets subChoice to -1, which re-prompts.
            int mask = 1 << (subChoice - 1);
            if ((stateVariable & mask) == mask)
            {
              Console.WriteLine("You've already conjured one of those today.  Try again.");
              subChoice = -1;
            }
            else
              stateVariable |= mask;
          }
        }
        while (subChoice < 0 || subChoice > 4);
      }
      // Packs both numbers into one int; conjuring an earth elemental gives 18 + (2 << 8) = 530.
      typeOfUse = choice + (subChoice << 8);
      segmentOfOccurrence = 1;
      return true;
    }

    /// <summary>
    /// Unpacks typeOfUse: 530 &amp; 0xff = 18 and (530 &amp; 0xff00) &gt;&gt; 8 = 2. Every spell
    /// here is a one-off magic-user Spell with 8 as its fourth argument, matching the 8th level
    /// caster the menu announces.
    /// </summary>
    private bool UseForRound_StaffOfTheMagi()
    {
      Spell spellToCast;
      int spellChoice = ((int)typeOfUse) & 0xff;
      int subChoice = (((int)typeOfUse) & 0xff00) >> 8;
      switch (spellChoice)
      {
        // Retributive strike returns false at once, and the caller receives it the same way as a
        // failed action.
        case 1:
          Console.Write("You break the staff in half, releasing all the energy stored within.");
          return false;
        case 2:
          spellToCast = new Spell("detect magic", CharClass.MagicUser, 1, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DetectMagic, null);
          MasterGame.Instance.Cast_DetectMagic(spellToCast);
          break;
        case 3:
          spellToCast = new Spell("enlarge", CharClass.MagicUser, 1, 8, true, 1, 0.0, "", false, MasterGame.Instance.Cast_Enlarge, null);
          MasterGame.Instance.Cast_Enlarge(spellToCast);
          break;
        case 4:
          spellToCast = new Spell("hold portal", CharClass.MagicUser, 1, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_HoldPortal, null);
          MasterGame.Instance.Cast_HoldPortal(spellToCast);
          break;
        case 5:
          spellToCast = new Spell("light", CharClass.MagicUser, 1, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Light, null);
          MasterGame.Instance.Cast_Light(spellToCast);
          break;
        case 6:
          spellToCast = new Spell("protection from evil", CharClass.MagicUser, 1, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_ProtectionFromEvil, null);
          MasterGame.Instance.Cast_ProtectionFromEvil(spellToCast);
          break;
        case 7:
          spellToCast = new Spell("protection from good", CharClass.MagicUser, 1, 8, true, 1, 0.0, "", false, MasterGame.Instance.Cast_ProtectionFromEvil, null);
          MasterGame.Instance.Cast_ProtectionFromEvil(spellToCast);
          break;
        case 8:
          // Charged spells pay before casting, so a failed cast still costs the charge.
          charges--;
          spellToCast = new Spell("invisibility", CharClass.MagicUser, 2, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Invisibility, null);
          if (!MasterGame.Instance.Cast_Invisibility(spellToCast))
            return false;
          break;
        case 9:
          charges--;
          spellToCast = new Spell("knock", CharClass.MagicUser, 2, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Knock, null);
          if (!MasterGame.Instance.Cast_Knock(spellToCast))
            return false;
          break;
        case 10:
          charges--;
          spellToCast = new Spell("pyrotechnics", CharClass.MagicUser, 2, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Pyrotechnics, null);
          if (!MasterGame.Instance.Cast_Pyrotechnics(spellToCast))
            return false;
          break;
        case 11:
          charges--;
          spellToCast = new Spell("web", CharClass.MagicUser, 2, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Web, null);
          if (!MasterGame.Instance.Cast_Web(spellToCast))
            return false;
          break;
        case 12:
          charges--;
          spellToCast = new Spell("dispel magic", CharClass.MagicUser, 3, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_DispelMagic, null);
          if (!MasterGame.Instance.Cast_DispelMagic(spellToCast))
            return false;
          break;
        case 13:
          charges--;
          spellToCast = new Spell("fireball", CharClass.MagicUser, 3, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Fireball, null);
          if (!MasterGame.Instance.Cast_Fireball(spellToCast))
            return false;
          break;
        case 14:
          charges--;
          spellToCast = new Spell("lightning bolt", CharClass.MagicUser, 3, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_LightningBolt, null);
          if (!MasterGame.Instance.Cast_LightningBolt(spellToCast))
            return false;
          break;
        case 15:
          charges--;
          spellToCast = new Spell("ice storm", CharClass.MagicUser, 4, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_IceStorm, null);
          if (!MasterGame.Instance.Cast_IceStorm(spellToCast))
            return false;
          break;
        case 16:
          charges--;
          spellToCast = new Spell("wall of fire", CharClass.MagicUser, 4, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_WallOfFire, null);
          if (!MasterGame.Instance.Cast_WallOfFire(spellToCast))
            return false;
          break;
        case 17:
          charges--;
          spellToCast = new Spell("passwall", CharClass.MagicUser, 5, 8, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Passwall, null);
          if (!MasterGame.Instance.Cast_Passwall(spellToCast))
            return false;
          break;
        case 18:
          // Two charges are spent here; the kind's daily bit was already set in TryToUse.
          charges -= 2;
          MonsterCatalogEntry mce;
          switch (subChoice)
          {
            case 1:
              mce = MasterGame.Instance.FindMonsterTypeByName("8 HD air elemental");
              break;
            case 2:
              mce = MasterGame.Instance.FindMonsterTypeByName("8 HD earth elemental");
              break;
            case 3:
              mce = MasterGame.Instance.FindMonsterTypeByName("8 HD fire elemental");
              break;
            // Water is the default and is reached by sub-choice 4, since TryToUse allows only 1 to
            // 4 for this choice.
            default:
              mce = MasterGame.Instance.FindMonsterTypeByName("8 HD water elemental");
              break;
          }
          Console.WriteLine("You conjure a " + mce.name + " and order it to attack!");
          // The conjured elemental fights on the player's side for int.MaxValue rounds and is
          // given an aggro target through AssignNewAggroTarget.
          Monster fwend = new Monster(mce, true);
          fwend.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
          MasterGame.Instance.AddMonsterWhileInCombat(fwend);
          MasterGame.Instance.AssignNewAggroTarget(fwend);
          break;
      }
      return true;
    }
    #endregion

    #region WandOfFire
    /// <summary>
    /// Shared gate for all six wands: monsters present and at least one charge.
    /// </summary>
    private bool CanUse_CombatItemWithCharges()
    {
      return ((MasterGame.Instance.monsters.Count > 0) && charges > 0);
    }

    /// <summary>
    /// A fireball whose damage is rolled once for all targets. It rolls six d6 and counts each 1 as
    /// 2, so the total is 12 to 36. The wand of wonder calls it too.
    /// </summary>
    private bool CastFireballFromAWandOfFire()  // Used by other items.
    {
      Spell spellToCast = new Spell("fireball", CharClass.MagicUser, 3, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_Fireball, null);
      Console.WriteLine("A ball of fire engulfs all your enemies in this room!");
      int blast = 0;
      for (int i = 0; i < 6; i++)
      {
        int die = MasterGame.DieRoll(DieType.d6);
        if (die == 1)
          die++;
        blast += die;
      }
      // Iterates a copy so that changes to the live list during TakeDamage cannot break the loop;
      // friendly monsters are skipped.
      foreach (Monster monster in new List<Monster>(MasterGame.Instance.monsters))
      {
        if (monster.playerCharacterFriendlyRoundsRemaining > 0)
          continue;
        int damageThisTime = blast;
        // A successful save halves the damage with integer division, so 23 becomes 11.
        if (monster.SaveVsWand(0, DamageType.Heat))
          damageThisTime /= 2;
        // A false from TakeDamage ends the blast at once and is returned, so later monsters are
        // not hit.
        if (!monster.TakeDamage(damageThisTime, DamageType.Heat, 6, null, 10, spellToCast, null))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Options 3 and 4 cost two charges and are listed and accepted only while at least two remain.
    /// UseForRound takes the charges.
    /// </summary>
    private bool TryToUse_WandOfFire(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("Which of these functions would you like to perform with your wand of fire?");
      Console.WriteLine("[1] burning hands (6 damage) (1 charge)");
      Console.WriteLine("[2] pyrotechnics (1 charge)");
      if (charges > 1)
      {
        Console.WriteLine("[3] fireball (6d6) (2 charges)");
        Console.WriteLine("[4] wall of fire (2d6+6) (2 charges)");
      }
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 4 || ((charges < 2) && (choice > 2)))
          Console.WriteLine("Does that look like one of the choices, " + MasterGame.Instance.name + " the pinhead?");
      }
      while (choice < 0 || choice > 4 || ((charges < 2) && (choice > 2)));
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 1;
      }
      return true;
    }

    /// <summary>
    /// Spends 1 or 2 charges before the effect and returns the cast result directly. An unknown
    /// typeOfUse falls through to true without spending anything.
    /// </summary>
    private bool UseForRound_WandOfFire()
    {
      Spell spellToCast;
      switch ((int)typeOfUse)
      {
        case 1:
          charges--;
          spellToCast = new Spell("burning hands", CharClass.MagicUser, 1, 6, false, 1, 0.0, "", false, MasterGame.Instance.Cast_BurningHands, null);
          return MasterGame.Instance.Cast_BurningHands(spellToCast);
        case 2:
          charges--;
          spellToCast = new Spell("pyrotechnics", CharClass.MagicUser, 2, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_Pyrotechnics, null);
          return MasterGame.Instance.Cast_Pyrotechnics(spellToCast);
        case 3:
          // This fireball uses the local helper, whereas the wand of fireballs goes through
          // Cast_Fireball.
          charges -= 2;
          return CastFireballFromAWandOfFire();
        case 4:
          charges -= 2;
          spellToCast = new Spell("wall of fire", CharClass.MagicUser, 4, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_WallOfFire, null);
          return MasterGame.Instance.Cast_WallOfFire(spellToCast);
      }
      return true;
    }
    #endregion

    #region WandOfFireballs
    /// <summary>
    /// No menu: the charge is spent on selection and the fireball lands in segment 1 through
    /// UseForRound.
    /// </summary>
    private bool TryToUse_WandOfFireballs(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 1;
      charges--;
      return true;
    }

    /// <summary>
    /// Casts a one-off fireball Spell through MasterGame.Instance.Cast_Fireball and returns its
    /// result.
    /// </summary>
    private bool UseForRound_WandOfFireballs()
    {
      Spell spellToCast = new Spell("fireball", CharClass.MagicUser, 3, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_Fireball, null);
      return MasterGame.Instance.Cast_Fireball(spellToCast);
    }
    #endregion

    #region WandOfLightning
    /// <summary>
    /// Works like the fireball helper. One 12 to 36 roll, with 1s counted as 2, hits each hostile
    /// monster as electricity damage, halved on a successful save vs wand. The wand of wonder calls
    /// it too.
    /// </summary>
    private bool CastLightningBoltFromAWandOfLightning()  // Used by other items.
    {
      Spell spellToCast = new Spell("lightning bolt", CharClass.MagicUser, 3, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_LightningBolt, null);
      Console.WriteLine("A bolt of lightning cracks forth, and all your enemies are in its path!");
      int bolt = 0;
      for (int i = 0; i < 6; i++)
      {
        int die = MasterGame.DieRoll(DieType.d6);
        if (die == 1)
          die++;
        bolt += die;
      }
      foreach (Monster monster in new List<Monster>(MasterGame.Instance.monsters))
      {
        if (monster.playerCharacterFriendlyRoundsRemaining > 0)
          continue;
        int damageThisTime = bolt;
        if (monster.SaveVsWand(0, DamageType.Electricity))
          damageThisTime /= 2;
        if (!monster.TakeDamage(damageThisTime, DamageType.Electricity, 6, null, 10, spellToCast, null))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Shock costs one charge. The lightning bolt needs two and is listed and accepted only when
    /// two remain.
    /// </summary>
    private bool TryToUse_WandOfLightning(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("Which of these functions would you like to perform with your wand of lightning?");
      Console.WriteLine("[1] shock (1 charge)");
      if (charges > 1)
      {
        Console.WriteLine("[2] lightning bolt (6d6) (2 charges)");
      }
      int choice = 0;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice < 0 || choice > 2 || ((charges < 2) && (choice > 1)))
          Console.WriteLine("Does that look like one of the choices, " + MasterGame.Instance.name + " the dunderaneous?");
      }
      while (choice < 0 || choice > 2 || ((charges < 2) && (choice > 1)));
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 1;
      }
      return true;
    }

    /// <summary>
    /// Charges are spent before the effect. Shock is cast as shocking grasp through MasterGame.
    /// </summary>
    private bool UseForRound_WandOfLightning()
    {
      switch ((int)typeOfUse)
      {
        case 1:
          charges--;
          Spell spellToCast = new Spell("shocking grasp", CharClass.MagicUser, 1, 6, false, 1, 0.0, "", false, MasterGame.Instance.Cast_ShockingGrasp, null);
          return MasterGame.Instance.Cast_ShockingGrasp(spellToCast);
        case 2:
          charges -= 2;
          return CastLightningBoltFromAWandOfLightning();
      }
      return true;
    }
    #endregion

    #region WandOfLightningBolts
    /// <summary>
    /// Works like the wand of fireballs: the charge is spent on selection and the bolt is cast in
    /// UseForRound through Cast_LightningBolt.
    /// </summary>
    private bool TryToUse_WandOfLightningBolts(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 1;
      charges--;
      return true;
    }

    private bool UseForRound_WandOfLightningBolts()
    {
      Spell spellToCast = new Spell("lightning bolt", CharClass.MagicUser, 3, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_LightningBolt, null);
      return MasterGame.Instance.Cast_LightningBolt(spellToCast);
    }
    #endregion

    #region WandOfParalyzation
    /// <summary>
    /// The charge is spent on selection; the target is chosen in UseForRound.
    /// </summary>
    private bool TryToUse_WandOfParalyzation(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 1;
      charges--;
      return true;
    }

    /// <summary>
    /// Undead are unaffected and a successful save vs wand avoids the ray. Otherwise the rolled
    /// rounds raise roundsUnableToAct and roundsHelpless without shortening a longer existing
    /// value.
    /// </summary>
    private bool UseForRound_WandOfParalyzation()
    {
      Monster target = MasterGame.Instance.ChooseTarget(false);
      Console.WriteLine("A thin bluish ray of paralysis-ness shoots toward the " + target.FullName + ".");
      if (target.Category == MonsterCategory.Undead)
      {
        Console.WriteLine("Undead are immune to paralysis.  Dummy.");
      }
      else if (target.SaveVsWand(0, DamageType.Normal))
      {
        Console.WriteLine("Ooh, too bad, it made its saving throw and your ray missed.");
      }
      else
      {
        int rounds = MasterGame.DieRoll(DieType.d4x5);
        Console.WriteLine("It freezes completely rigid, unable to move for " + rounds + " rounds!");
        // Raise-only: a monster already held for 12 rounds keeps 12 when the roll gives 7.
        if (target.roundsUnableToAct < rounds)
          target.roundsUnableToAct = rounds;
        if (target.roundsHelpless < rounds)
          target.roundsHelpless = rounds;
      }
      return true;
    }
    #endregion
    #region WandOfWonder
    /// <summary>
    /// The charge is spent on selection, and the random effect is rolled in UseForRound.
    /// </summary>
    private bool TryToUse_WandOfWonder(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 1;
      charges--;
      return true;
    }

    /// <summary>
    /// Rolls 1 to 100 and walks cumulative bands in order. The bands are 1-10 slow, 11-18 a
    /// false-victory message, 19-25 gust of wind, 26-30 stinking cloud, 31-33 rain text, 34-36 a
    /// summoned ally, 37-46 lightning, 47-49 butterflies, 50-53 enlarge text, 54-58 darkness
    /// through Cast_Light, 59-62 lawn text, 63-65 vanish, 66-69 shrink text, 70-79 fireball, 80-84
    /// invisibility, 85-87 leaves text, 88-90 gems, 91-97 colors, and 98-100 stone or flesh
    /// effects.
    /// </summary>
    private bool UseForRound_WandOfWonder()
    {
      // The target is chosen before the roll, even for bands that affect everyone or no one.
      Monster target = MasterGame.Instance.ChooseTarget(false);
      int wonder = MasterGame.rnd.Next(1, 101);
      if (wonder <= 10)  // 10%
      {
        if (target.SaveVsWand(0, DamageType.Normal))
          Console.WriteLine(MasterGame.Instance.MonsterFullNameWithOrdinal(target, false) + " made its saving throw.");
        else
        {
          Console.WriteLine(MasterGame.Instance.MonsterFullNameWithOrdinal(target, false) + " is slowed for 10 rounds!");
          // Sets roundsSlowed to at least 11 and keeps a longer existing slow.
          if (target.roundsSlowed < 11)
            target.roundsSlowed = 11;
        }
      }
      else if (wonder <= 18)  // 8%
      {
        // Text only; no monsters or XP change.
        Console.WriteLine("All the monsters in the room instantly drop dead and you get a billion zillion");
        Console.WriteLine("experience points!");
        Console.WriteLine("Or at least, that's what you THINK happened.  Uh oh.  Maybe you're deluded.");
      }
      else if (wonder <= 25)  // 7%
      {
        Spell spellToCast = new Spell("double strength gust of wind", CharClass.MagicUser, 2, 6, false, 2, 0.0, "", false, MasterGame.Instance.Cast_GustOfWind, null);
        return MasterGame.Instance.Cast_GustOfWind(spellToCast);
      }
      else if (wonder <= 30)  // 5%
      {
        Spell spellToCast = new Spell("stinking cloud", CharClass.MagicUser, 2, 6, false, 1, 0.0, "", false, MasterGame.Instance.Cast_StinkingCloud, null);
        return MasterGame.Instance.Cast_StinkingCloud(spellToCast);
      }
      else if (wonder <= 33)  // 3%
      {
        Console.WriteLine("A heavy rain falls for 1 round.  Yes, indoors.");
      }
      else if (wonder <= 36)  // 3%
      {
        // Re-rolls for the creature: 1-25 rhinoceros, 26-50 elephant, 51-100 mouse.
        wonder = MasterGame.rnd.Next(1, 101);
        string creature;
        if (wonder <= 25)
          creature = "rhinoceros";
        else if (wonder <= 50)
          creature = "elephant";
        else
          creature = "mouse";
        Console.WriteLine("The wand summons a " + creature + "!");
        MonsterCatalogEntry mce = MasterGame.Instance.FindMonsterTypeByName(creature);
        // If the catalog has no entry with that name, only the message is shown.
        if (mce != null)
        {
          Monster fwend = new Monster(mce, true);
          fwend.playerCharacterFriendlyRoundsRemaining = int.MaxValue;
          MasterGame.Instance.AddMonsterWhileInCombat(fwend);
          MasterGame.Instance.AssignNewAggroTarget(fwend);
        }
      }
      else if (wonder <= 46)  // 10%
      {
        CastLightningBoltFromAWandOfLightning();
      }
      else if (wonder <= 49)  // 3%
      {
        Console.WriteLine("600 butterflies clog everyone's field of view!");
        // Blinds every monster in the list, friendly ones included, for at least 2 rounds. An
        // existing blindness adjustment is only lengthened, otherwise a new one is added. The
        // player is flashed for at least 2 rounds as well.
        foreach (Monster monster in MasterGame.Instance.monsters)
        {
          Monster.TemporaryAdjustment blind = monster.GetNamedAdjustment("blindness");
          if (blind != null)
          {
            if (blind.roundsRemaining < 2)
              blind.roundsRemaining = 2;
          }
          else
            monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1.0, 2, "blindness"));
        }
        if (MasterGame.Instance.roundsFlashed < 2)
          MasterGame.Instance.roundsFlashed = 2;
      }
      else if (wonder <= 53)  // 4%
      {
        Console.WriteLine("The " + target.FullName + " got bigger, crunched itself up against the");
        Console.WriteLine("ceiling, and rebounded back down to normal size.");
      }
      else if (wonder <= 58)  // 5%
      {
        // Yes, "darkness" is kind of a misnomer -- it's just a cold-light spell.
        Spell spellToCast = new Spell("darkness", CharClass.MagicUser, 1, 6, true, 1, 0.0, "", false, MasterGame.Instance.Cast_Light, null);
        return MasterGame.Instance.Cast_Light(spellToCast);
      }
      else if (wonder <= 62)  // 4%
      {
        Console.WriteLine("The dungeon floor grows a lush lawn!");
      }
      else if (wonder <= 65)  // 3%
      {
        Spell spellToCast = new Spell("vanish", CharClass.MagicUser, 7, 6, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Vanish, null);
        return MasterGame.Instance.Cast_Vanish(spellToCast);
      }
      else if (wonder <= 69)  // 4%
      {
        Console.WriteLine("You shrink to only 1\" high!");
        Console.WriteLine("But since this is 1st Edition AD&D, 1\" = 10 feet indoors.");
      }
      else if (wonder <= 79)  // 10%
      {
        CastFireballFromAWandOfFire();
      }
      else if (wonder <= 84)  // 5%
      {
        Spell spellToCast = new Spell("invisibility", CharClass.MagicUser, 2, 6, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Invisibility, null);
        return MasterGame.Instance.Cast_Invisibility(spellToCast);
      }
      else if (wonder <= 87)  // 3%
      {
        Console.WriteLine("The " + target.FullName + " sprouts leaves!");
      }
      else if (wonder <= 90)  // 3%
      {
        Console.WriteLine("Between 10 and 40 one-gold-piece gems shoot forth like bullets!");
        // Each hostile monster saves vs wand or takes its own damage roll. A false from TakeDamage
        // stops the loop and is returned.
        foreach (Monster monster in new List<Monster>(MasterGame.Instance.monsters))
        {
          if (monster.playerCharacterFriendlyRoundsRemaining > 0)
            continue;
          if (monster.SaveVsWand(0, DamageType.Normal))
            Console.WriteLine(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " made its saving throw vs. ... um ... wand-launched gems.");
          else
          {
            if (!monster.TakeDamage(MasterGame.DieRoll(DieType.d4x5), DamageType.Normal, 5, null, 10, null, null))
              return false;
          }
        }
        Console.WriteLine("And no, you don't get to pick the gems up.  :-P");
      }
      else if (wonder <= 97)  // 7%
      {
        Console.WriteLine("Shimmering colors beset the poor wretches here!");
        // Iterates the live list, since nothing here removes monsters. Friendly ones are skipped,
        // and the others save vs wand or are blinded for a fresh d6 rounds, which also lengthens
        // any existing blindness.
        foreach (Monster monster in MasterGame.Instance.monsters)
        {
          if (monster.playerCharacterFriendlyRoundsRemaining > 0)
            continue;
          Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true));
          if (monster.SaveVsWand(0, DamageType.Normal))
            Console.WriteLine(" made its saving throw.");
          else
          {
            int blindRounds = MasterGame.DieRoll(DieType.d6);
            Console.WriteLine(" is blinded for " + blindRounds + " rounds!");
            Monster.TemporaryAdjustment blind = monster.GetNamedAdjustment("blindness");
            if (blind != null)
            {
              if (blind.roundsRemaining < blindRounds)
                blind.roundsRemaining = blindRounds;
            }
            else
              monster.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(-4, 0, 0, 1.0, blindRounds, "blindness"));
          }
        }
      }
      else if (target.Name == "stone golem")
      {
        // The 98-100 band depends on the target. A stone golem becomes a flesh golem, a xorn loses
        // armor class, elementals are unaffected, and anything else saves vs petrification or is
        // removed with its XP awarded.
        Console.WriteLine("You turn the stone golem into a flesh golem!");
        Monster replacement = new Monster(MasterGame.Instance.FindMonsterTypeByName("flesh golem"), false);
        // Monsters aimed at the golem are pointed at the replacement before the swap, so no
        // aggroTarget is left on the removed monster.
        foreach (Monster monster in MasterGame.Instance.monsters)
        {
          if (monster.aggroTarget == target)
            monster.aggroTarget = replacement;
        }
        // The replacement is added through AddMonsterWhileInCombat before the old golem is removed
        // from the list.
        MasterGame.Instance.AddMonsterWhileInCombat(replacement);
        MasterGame.Instance.monsters.Remove(target);
      }
      else if (target.Name == "xorn")  // Xorn is modified due to the "stone to flesh" spell.
      {
        Console.WriteLine("The xorn's armor class is temporarily much, much weaker.");
        // Passes 8 minus the current armor class as the third adjustment value, so a xorn at AC 0
        // gets 8 and one at AC -2 gets 10.
        int difference = 8 - target.CurrentAC;
        target.temporaryAdjustments.Add(new Monster.TemporaryAdjustment(0, 0, difference, 1.0, 2, "stone to flesh"));  // 1 round
      }
      else if (target.Name.EndsWith(" elemental"))
      {
        Console.WriteLine("You would have affected the " + target.FullName + ", except that");
        Console.WriteLine("a " + target.Name + " is neither flesh nor stone.");
      }
      else if (target.SaveVsPetrification())
      {
        Console.WriteLine("The " + target.FullName + " made its saving throw and doesn't turn to stone.");
      }
      else
      {
        Console.WriteLine("The " + target.FullName + " turns to stone!");
        Console.WriteLine("(Unfortunately, so do its posessions, so you can't pick its pockets.)");
        // The petrified monster is removed through Disappear, and its full XP value is earned at
        // once.
        target.Disappear();
        MasterGame.Instance.EarnXP(target.TotalXPValue);
      }
      return true;
    }
    #endregion

    #region scrolls
    /// <summary>
    /// Splits a class scroll name into class and spell, then looks the spell up in that class's
    /// catalog. The class is the text before the first space, matched against classCatalog names
    /// for CharClass values from Cavalier up to 15. Only the magic-user, illusionist, cleric and
    /// druid catalogs are searched, so any other class returns null. The level is the catalog row
    /// index plus one, and a match on a reversible entry's reversed name sets reversed.
    /// </summary>
    public static SpellCatalogEntry FindSpellForScroll(string scrollName, out string spellName, out CharClass spellClass, out int spellLevel, out bool reversed)
    {
      int pos = scrollName.IndexOf(' ');
      string spellClassFromName = scrollName.Substring(0, pos);
      spellClass = CharClass.None;
      // 11 is the length of " scroll of ", so the spell name starts right after it.
      pos = scrollName.IndexOf(" scroll of ");
      spellName = scrollName.Substring(pos + 11);
      spellLevel = 0;
      reversed = false;
      // Stops at the first class whose catalog name equals the first word. If none matches,
      // spellClass stays None and the method returns null.
      for (CharClass possibleClass = CharClass.Cavalier; (int)possibleClass < 16; possibleClass++)
      {
        if (MasterGame.Instance.classCatalog[(int)possibleClass].name == spellClassFromName)
        {
          spellClass = possibleClass;
          break;
        }
      }
      if (spellClass == CharClass.None)
        return null;
      SpellCatalogEntry[][] spellClassCatalog = null;
      switch (spellClass)
      {
        case CharClass.MagicUser:
          spellClassCatalog = MasterGame.Instance.spellCatalogMagicUser;
          break;
        case CharClass.Illusionist:
          spellClassCatalog = MasterGame.Instance.spellCatalogIllusionist;
          break;
        case CharClass.Cleric:
          spellClassCatalog = MasterGame.Instance.spellCatalogCleric;
          break;
        case CharClass.Druid:
          spellClassCatalog = MasterGame.Instance.spellCatalogDruid;
          break;
      }
      if (spellClassCatalog == null)
        return null;
      SpellCatalogEntry foundSpell = null;
      // Searches row by row and returns at the first match, checking the normal name before the
      // reversed name in each entry.
      for (int level = 0; (level < spellClassCatalog.Length) && (foundSpell == null); level++)
      {
        for (int i = 0; i < spellClassCatalog[level].Length; i++)
        {
          if (spellClassCatalog[level][i].name == spellName)
          {
            spellLevel = level + 1;
            return spellClassCatalog[level][i];
          }
          if (spellClassCatalog[level][i].reversible && (spellClassCatalog[level][i].reversedName == spellName))
          {
            spellLevel = level + 1;
            reversed = true;
            return spellClassCatalog[level][i];
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Out of combat, the scroll must name a known spell that is castable out of combat. Then any
    /// active allowed class other than the thief types qualifies. Failing that, a thief or
    /// thief-acrobat of level 10 or an assassin of level 12 qualifies, checked without looking at
    /// classesAllowed. In combat the name is not parsed, so an unparseable scroll is still offered
    /// and TryToUse_Scroll then does nothing.
    /// </summary>
    public bool CanUse_Scroll()
    {
      if (MasterGame.Instance.monsters.Count <= 0)  // Out of combat
      {
        string spellName;
        CharClass cc;
        int cl;
        bool rev;
        SpellCatalogEntry sce = FindSpellForScroll(name, out spellName, out cc, out cl, out rev);
        if (sce == null)  // No valid spell name in scroll name:  un-castable scroll!
          return false;
        if (!sce.castableOutOfCombat)  // Scroll contains combat spell:  not usable out of combat!
          return false;
      }
      // Thief types are excluded here because they fall under the level rules on the next test.
      foreach (CharClass cc in classesAllowed)
      {
        if ((cc != CharClass.Thief) && (cc != CharClass.ThiefAcrobat) && (cc != CharClass.Assassin) && (MasterGame.Instance.ActiveClassesInclude(cc)))
          return true;
      }
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Thief) >= 10 || MasterGame.Instance.GetHighestActiveLevelAs(CharClass.ThiefAcrobat) >= 10 || MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Assassin) >= 12)
        return true;
      return false;
    }

    /// <summary>
    /// Picks the reading class in four passes, each tried only if the one before found nothing.
    /// First comes an allowed class other than Thief or Assassin above the scroll's minimum level,
    /// taking the first in classesAllowed order. Then the highest qualifying thief type above the
    /// minimum, then the highest allowed non-thief class at any level, then the highest qualifying
    /// thief type at any level. The scroll is consumed before the failure rolls, so a failed read
    /// still uses it up.
    /// </summary>
    public bool TryToUse_Scroll(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      string spellName;
      CharClass cc;
      int cl;
      bool rev;
      SpellCatalogEntry sce = FindSpellForScroll(name, out spellName, out cc, out cl, out rev);
      if (sce == null)
        return true;  // No valid spell name in scroll name:  Nuthin' happens, this turn's wasted.
      // The minimum casting level that MasterGame gives for this class and spell level. Passes 1
      // and 2 need a level strictly above it, and the Spell built below receives it plus one.
      int minLevelForScroll = MasterGame.Instance.GetMinLevelForCasting(cc, cl);
      CharClassInfo cci = null;
      foreach (CharClass testCC in classesAllowed)
      {
        if (testCC == CharClass.Thief || testCC == CharClass.Assassin)
          continue;
        CharClassInfo candidateCci = MasterGame.Instance.GetHighestLevelActiveClassAs(testCC);
        if (candidateCci != null)
          if (candidateCci.level > minLevelForScroll)
          {
            cci = candidateCci;
            break;
          }
      }
      if (cci == null)
      {
        foreach (CharClass testCC in classesAllowed)
        {
          if (testCC != CharClass.Thief && testCC != CharClass.ThiefAcrobat && testCC != CharClass.Assassin)
            continue;
          CharClassInfo candidateCci = MasterGame.Instance.GetHighestLevelActiveClassAs(testCC);
          if (candidateCci != null)
          {
            // Thief types count only once they can read magic: level 10 for thief and
            // thief-acrobat, 12 for assassin. The fourth pass repeats the same rule.
            if (candidateCci.char_class == CharClass.Thief && candidateCci.level < 10)  // can *read* magic at 10th
              continue;
            if (candidateCci.char_class == CharClass.ThiefAcrobat && candidateCci.level < 10)  // can *read* magic at 10th
              continue;
            if (candidateCci.char_class == CharClass.Assassin && candidateCci.level < 12)  // can *read* magic at 12th
              continue;
            if (candidateCci.level > minLevelForScroll && (cci == null || cci.level < candidateCci.level))
              cci = candidateCci;
          }

        }
      }
      if (cci == null)  // Highest level class you have that's allowed to use this scroll, regardless of its spell level.
      {
        foreach (CharClass testCC in classesAllowed)
        {
          if (testCC == CharClass.Thief || testCC == CharClass.ThiefAcrobat || testCC == CharClass.Assassin)
            continue;
          CharClassInfo candidateCci = MasterGame.Instance.GetHighestLevelActiveClassAs(testCC);
          // GetHighestLevelActiveClassAs can return null for a class the player does not have.
          // Such a null candidate is skipped here.
          if (candidateCci != null && (cci == null || cci.level < candidateCci.level))
            cci = candidateCci;
        }
      }
      if (cci == null)  // Highest-level thief.
      {
        foreach (CharClass testCC in classesAllowed)
        {
          if (testCC != CharClass.Thief && testCC != CharClass.ThiefAcrobat && testCC != CharClass.Assassin)
            continue;
          CharClassInfo candidateCci = MasterGame.Instance.GetHighestLevelActiveClassAs(testCC);
          if (candidateCci != null)
          {
            if (candidateCci.char_class == CharClass.Thief && candidateCci.level < 10)  // can *read* magic at 10th
              continue;
            if (candidateCci.char_class == CharClass.ThiefAcrobat && candidateCci.level < 10)  // can *read* magic at 10th
              continue;
            if (candidateCci.char_class == CharClass.Assassin && candidateCci.level < 12)  // can *read* magic at 12th
              continue;
            if ((cci == null || cci.level < candidateCci.level))
              cci = candidateCci;
          }

        }
      }
      if (cci == null)  // Um, shouldn't happen unless you initiated combat after checking out of combat, and then lost your only class level
      {
        return true;
      }
      Console.WriteLine("As you cast the " + spellName + " spell from the scroll,");
      Console.WriteLine("the writing fades from the page.");
      if (sellingGivesXP)
        MasterGame.Instance.EarnXP(xpValueIfNotSold);
      // The scroll leaves the inventory here, after the XP and before any failure roll.
      MasterGame.Instance.magicItems.Remove(this);
      // A thief-type reader fails outright on a d4 roll of 1, a 25% chance.
      if ((cci.char_class == CharClass.Thief || cci.char_class == CharClass.ThiefAcrobat || cci.char_class == CharClass.Assassin) && (MasterGame.DieRoll(DieType.d4) == 1))
      {
        Console.WriteLine("Unfortunately, your thiefly comprehension of the magic wasn't up to snuff.");
        return true;
      }
      Spell spellToCast = null;
      // A reader below the minimum fails when a d20 roll is at or below the shortfall. With a
      // minimum of 9 and level 5 the shortfall is 4, so rolls 1 to 4 fail. A failed read may then
      // miscast into the reverse spell, and otherwise just returns. A reader exactly at the
      // minimum never rolls.
      if (cci.level < minLevelForScroll && MasterGame.DieRoll(DieType.d20) <= (minLevelForScroll - cci.level))
      {
        Console.WriteLine("Unfortunately, this spell was too high level for you to cast successfully.");
        int miscastChance;
        // The miscast chance grows with the shortfall: up to 3 gives 5%, 4 to 6 gives 15%, then
        // 25, 35 and 50, and 70% beyond 15. The example shortfall of 4 gives 15%.
        if (minLevelForScroll - cci.level <= 3)
          miscastChance = 5;
        else if (minLevelForScroll - cci.level <= 6)
          miscastChance = 15;
        else if (minLevelForScroll - cci.level <= 9)
          miscastChance = 25;
        else if (minLevelForScroll - cci.level <= 12)
          miscastChance = 35;
        else if (minLevelForScroll - cci.level <= 15)
          miscastChance = 50;
        else
          miscastChance = 70;
        if (MasterGame.rnd.Next(1, 101) <= miscastChance)
        {
          // Only reversible spells can miscast into their reverse. !rev flips which form is cast,
          // so a reversed scroll produces the normal spell.
          if (sce.reversible)
          {
            Console.WriteLine("... and you cast the reverse, " + (rev ? sce.name : sce.reversedName) + ", instead!");
            spellToCast = new Spell(sce, cc, cl, minLevelForScroll + 1, !rev, null);
          }
          else
            return true;
        }
        else
          return true;
      }
      // The normal case: the spell as written, built with the scroll's minimum level plus one.
      if (spellToCast == null)
        spellToCast = new Spell(sce, cc, cl, minLevelForScroll + 1, rev, null);
      // In combat the segment becomes the spell's casting segments when they are 10 or fewer, and
      // otherwise stays 0; out of combat it stays 0. The spell is cast here, not in UseForRound.
      segmentOfOccurrence = 0;
      if (MasterGame.Instance.monsters.Count > 0)
      {
        if (spellToCast.SegmentsToCast <= 10)
          segmentOfOccurrence = spellToCast.SegmentsToCast;
        return MasterGame.Instance.CastSpellInCombat(spellToCast, false);
      }
      else
      {
        bool playerDied;
        // playerDied is not examined here; only the returned bool is passed on.
        if (!MasterGame.Instance.CastSpellOutOfCombat(spellToCast, out playerDied))
          return false;
        return true;
      }
    }

    /// <summary>
    /// Scrolls do all their work in TryToUse_Scroll, so the scheduled round has nothing to do.
    /// </summary>
    public bool UseForRound_Scroll()
    {
      return true;
    }
    #endregion

    #region scrollOfProtection
    /// <summary>
    /// Gate for items that are always offered: the rod of lordly might, staff-mace, protection
    /// scrolls and folding boat.
    /// </summary>
    public bool CanUse_Always()
    {
      return true;
    }
    /// <summary>
    /// Sets the segment by scroll type, grants XP if due and removes the scroll at once; the
    /// protection itself starts in UseForRound. Unlisted names get segment 1.
    /// </summary>
    public bool TryToUse_ProtectionScroll(out int segmentOfOccurrence)
    {
      switch (Name)
      {
        case "scroll of protection -- demons":
        case "scroll of protection -- devils":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- air elementals":
        case "scroll of protection -- earth elementals":
        case "scroll of protection -- fire elementals":
        case "scroll of protection -- water elementals":
        case "scroll of protection -- all elementals":
          segmentOfOccurrence = 6;
          break;
        case "scroll of protection -- werebears":
        case "scroll of protection -- wereboars":
        case "scroll of protection -- wererats":
        case "scroll of protection -- weretigers":
        case "scroll of protection -- werewolves":
        case "scroll of protection -- werebeavers":
        case "scroll of protection -- all lycanthropes":
        case "scroll of protection -- shape-changers":
          segmentOfOccurrence = 4;
          break;
        case "scroll of protection -- magic":
          segmentOfOccurrence = 8;
          break;
        case "scroll of protection -- petrification":
          segmentOfOccurrence = 5;
          break;
        case "scroll of protection -- possession":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- undead":
          segmentOfOccurrence = 4;
          break;
        case "scroll of protection -- acid":
          segmentOfOccurrence = 5;
          break;
        case "scroll of protection -- breath weapons, dragon":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- breath weapons, non-dragon":
          segmentOfOccurrence = 1;
          break;
        case "scroll of protection -- cold":
          segmentOfOccurrence = 3;
          break;
        case "scroll of protection -- electricity":
          segmentOfOccurrence = 5;
          break;
        case "scroll of protection -- fire":
          segmentOfOccurrence = 8;
          break;
        case "scroll of protection -- gas":
          segmentOfOccurrence = 3;
          break;
        case "scroll of protection -- illusions":
          segmentOfOccurrence = 7;
          break;
        case "scroll of protection -- paralyzation":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- plants":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- poison":
          segmentOfOccurrence = 3;
          break;
        case "scroll of protection -- traps, mechanical":
          segmentOfOccurrence = 4;
          break;
        case "scroll of protection -- traps, magical":
          segmentOfOccurrence = 8;
          break;
        case "scroll of protection -- traps, any":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- water":
          segmentOfOccurrence = 6;
          break;
        case "scroll of protection -- weapons, magical blunt":
        case "scroll of protection -- weapons, magical edged":
        case "scroll of protection -- weapons, magical missile":
          segmentOfOccurrence = 10;
          break;
        case "scroll of protection -- weapons, non-magic blunt":
        case "scroll of protection -- weapons, non-magic edged":
        case "scroll of protection -- weapons, non-magic missile":
          segmentOfOccurrence = 10;
          break;
        default:  // Shouldn't happen.
          segmentOfOccurrence = 1;
          break;
      }
      Console.WriteLine("As you invoke the scroll, the writing fades from the page.");
      if (sellingGivesXP)
        MasterGame.Instance.EarnXP(xpValueIfNotSold);
      MasterGame.Instance.magicItems.Remove(this);
      return true;
    }

    /// <summary>
    /// Rolls a duration by scroll type and records a lasting effect named after the scroll;
    /// unlisted names get duration 0. It adds the entry directly rather than through
    /// PutInLastingEffectsOnce, so a second scroll of the same type adds another entry.
    /// </summary>
    public bool UseForRound_ProtectionScroll()
    {
      Console.WriteLine("You are now protected.");
      int duration = 0;
      switch (Name)
      {
        case "scroll of protection -- demons":
        case "scroll of protection -- devils":
          duration = MasterGame.DieRoll(DieType.d4x5);
          break;
        case "scroll of protection -- air elementals":
        case "scroll of protection -- earth elementals":
        case "scroll of protection -- fire elementals":
        case "scroll of protection -- water elementals":
        case "scroll of protection -- all elementals":
          duration = MasterGame.DieRoll(DieType.d8x5);
          break;
        case "scroll of protection -- werebears":
        case "scroll of protection -- wereboars":
        case "scroll of protection -- wererats":
        case "scroll of protection -- weretigers":
        case "scroll of protection -- werewolves":
        case "scroll of protection -- werebeavers":
        case "scroll of protection -- all lycanthropes":
        case "scroll of protection -- shape-changers":
          duration = MasterGame.DieRoll(DieType.d6x5);
          break;
        case "scroll of protection -- magic":
          Console.WriteLine("Unfortunately, so are your enemies.  This scroll creates an anti-magic field.");
          duration = MasterGame.DieRoll(DieType.d6x5);
          // Protection from magic also sets MasterGame.Instance.antiMagicFieldActive.
          MasterGame.Instance.antiMagicFieldActive = true;
          break;
        case "scroll of protection -- petrification":
          duration = MasterGame.DieRoll(DieType.d4x5);
          break;
        case "scroll of protection -- possession":
          duration = MasterGame.DieRoll(DieType.d6x10);
          break;
        case "scroll of protection -- undead":
          duration = MasterGame.DieRoll(DieType.d8x10);
          break;
        case "scroll of protection -- acid":
          // Acid protection multiplies a d4 plus 8 by ten, so a roll of 3 gives 110.
          duration = 10 * (MasterGame.DieRoll(DieType.d4) + 8);
          break;
        case "scroll of protection -- breath weapons, dragon":
          duration = MasterGame.DieRoll(DieType.d4x2) + 4;
          break;
        case "scroll of protection -- breath weapons, non-dragon":
          duration = MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- cold":
          duration = 10 * MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- electricity":
          duration = MasterGame.DieRoll(DieType.d4x3);
          break;
        case "scroll of protection -- fire":
          duration = 10 * MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- gas":
          duration = MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- illusions":
          duration = MasterGame.DieRoll(DieType.d6x5);
          break;
        case "scroll of protection -- paralyzation":
          duration = 10 * MasterGame.DieRoll(DieType.d4_1);
          break;
        case "scroll of protection -- plants":
          duration = 10 * MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- poison":
          duration = MasterGame.DieRoll(DieType.d10_2);
          break;
        case "scroll of protection -- traps, mechanical":
          duration = MasterGame.DieRoll(DieType.d4x5);
          break;
        case "scroll of protection -- traps, magical":
          duration = MasterGame.DieRoll(DieType.d10_2);
          break;
        case "scroll of protection -- traps, any":
          duration = MasterGame.DieRoll(DieType.d4x2);
          break;
        case "scroll of protection -- water":
          duration = 10 * MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- weapons, magical blunt":
        case "scroll of protection -- weapons, magical edged":
        case "scroll of protection -- weapons, magical missile":
          duration = MasterGame.DieRoll(DieType.d4_4);
          break;
        case "scroll of protection -- weapons, non-magic blunt":
        case "scroll of protection -- weapons, non-magic edged":
        case "scroll of protection -- weapons, non-magic missile":
          duration = MasterGame.DieRoll(DieType.d4_4);
          break;
        default:  // Shouldn't happen.
          break;
      }
      // The effect is keyed by the scroll's name and has no Spell attached.
      MasterGame.LastingEffect le = new MasterGame.LastingEffect(this.name, null, duration);
      MasterGame.Instance.lastingEffects.Add(le);
      return true;
    }
    #endregion

    #region RingOfInvisibility
    /// <summary>
    /// Adds or refreshes a non-spell lasting effect keyed by name or by any of the alternate names.
    /// A match keeps the longer duration and the larger magically added hit points and is returned;
    /// otherwise a new entry is added and returned. Haste at 3 rounds refreshed with 7 becomes 7,
    /// but refreshed with 2 stays at 3.
    /// </summary>
    private MasterGame.LastingEffect PutInLastingEffectsOnce(string name, int duration, string[] alternateNames = null, int magicallyAddedHitPoints = 0)
    {
      foreach (MasterGame.LastingEffect le in MasterGame.Instance.lastingEffects)
      {
        // Entries backed by a Spell are skipped, so a spell effect with the same name is never
        // merged with an item effect.
        if (le.spell != null)
          continue;
        bool isIt = false;
        if (le.name == name)
          isIt = true;
        else if (alternateNames != null)
        {
          foreach (string aName in alternateNames)
          {
            if (le.name == aName)
            {
              isIt = true;
              break;
            }
          }
        }
        if (isIt)
        {
          if (le.roundsRemaining < duration)
            le.roundsRemaining = duration;
          if (le.magicallyAddedHitPoints < magicallyAddedHitPoints)
            le.magicallyAddedHitPoints = magicallyAddedHitPoints;
          return le;
        }
      }
      MasterGame.LastingEffect le2 = new MasterGame.LastingEffect(name, null, duration);
      le2.magicallyAddedHitPoints = magicallyAddedHitPoints;
      MasterGame.Instance.lastingEffects.Add(le2);
      return le2;
    }

    /// <summary>
    /// Needs the ring to be worn and monsters to be present.
    /// </summary>
    public bool CanUse_RingOfInvisibility()
    {
      return (whereWorn != MagicItemWearSlot.None && MasterGame.Instance.monsters.Count > 0);
    }

    /// <summary>
    /// No prompt; the effect lands in segment 1.
    /// </summary>
    public bool TryToUse_RingOfInvisibility(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 1;
      return true;
    }

    /// <summary>
    /// If any hostile monster detects invisibility, the method stops after the first message and
    /// nothing changes. Otherwise each hostile monster without an aggro target is set to hold back
    /// until attacked, and monsters already targeting something are unaffected.
    /// </summary>
    public bool UseForRound_RingOfInvisibility()
    {
      Console.WriteLine("You wink out of sight.");
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        // The out value from DetectInvisible is discarded; only the bool decides.
        if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) && monster.DetectInvisible(out _))
        {
          return true;
        }
      }
      Console.WriteLine("Every monster here loses track of you.  So long as you don't attack any of");
      Console.WriteLine("them, they won't see through your invisibility.");
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        if ((monster.playerCharacterFriendlyRoundsRemaining <= 0) && (monster.aggroTarget == null))
        {
          monster.cantAttackUnlessAttacked = true;
        }
      }
      return true;
    }
    #endregion

    #region RingOfShootingStars
    /// <summary>
    /// The low two bits of stateVariable count faerie fire uses (0 to 2) and bit 4 marks the spark
    /// shower. The ring is offered only while worn, in combat, with a faerie fire left and the
    /// spark shower unused.
    /// </summary>
    public bool CanUse_RingOfShootingStars()
    {
      return (whereWorn != MagicItemWearSlot.None && MasterGame.Instance.monsters.Count > 0 && ((stateVariable & 3) < 2) && ((stateVariable & 4) == 0));
    }

    /// <summary>
    /// Records the use at selection: faerie fire increments the two-bit count and the spark shower
    /// sets bit 4. A power already used up prints a message and returns with segment -1.
    /// </summary>
    public bool TryToUse_RingOfShootingStars(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.WriteLine("This ring has the following abilities when indoors/underground:");
      Console.WriteLine("[1] faerie fire (twice per day)");
      Console.WriteLine("[2] spark shower (once per day)");
      int choice = -1;
      do
      {
        Console.Write("Which do you want to use (0 for none)? ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice == 0)
          return true;
        else if (choice < 0 || choice > 2)
          Console.WriteLine("That's not a choice, " + name + " the goobersauce!");
      }
      while (choice < 0 || choice > 2);
      typeOfUse = choice;
      switch (choice)
      {
        case 1:
          if ((stateVariable & 3) >= 2)
            Console.WriteLine("Sorry, you've already done that twice this adventure.");
          else
          {
            segmentOfOccurrence = 1;
            // Rebuilds the count while keeping bit 4. From 5 (count 1 plus spark shower) the count
            // becomes 2, masking leaves 4, and adding gives 6.
            int count = (stateVariable & 3) + 1;  // 1 or 2
            stateVariable &= 4;  // reset to 0
            stateVariable += count;  // restore count
          }
          break;
        case 2:
          if ((stateVariable & 4) != 0)
            Console.WriteLine("Sorry, you've already done that this adventure.");
          else
          {
            segmentOfOccurrence = 1;
            stateVariable |= 4;
          }
          break;
      }
      return true;
    }

    /// <summary>
    /// Faerie fire casts a one-off druid Spell and returns its result.
    /// </summary>
    public bool UseForRound_RingOfShootingStars()
    {
      int choice = (int)typeOfUse;
      switch (choice)
      {
        case 1:
          Spell spellToCast = new Spell("faerie fire", CharClass.Druid, 1, 1, false, 3, 0.0, "", false, MasterGame.Instance.Cast_FaerieFire, null);
          return MasterGame.Instance.Cast_FaerieFire(spellToCast);
        case 2:
          stateVariable |= 4;
          break;
      }
      return true;
    }
    #endregion

    #region RingOfXRayVision
    /// <summary>
    /// Needs only that the ring is worn.
    /// </summary>
    public bool CanUse_RingOfXRayVision()
    {
      return (whereWorn != MagicItemWearSlot.None);
    }

    /// <summary>
    /// Takes segment 10 and prints; the outcome depends on the room code checked in UseForRound.
    /// </summary>
    public bool TryToUse_RingOfXRayVision(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = 10;
      Console.WriteLine("You stare at your surroundings, focusing your x-ray vision.");
      return true;
    }

    public bool UseForRound_RingOfXRayVision()
    {
      if (MasterGame.Instance.roomCode == MasterGame.RoomContents.SecretDoor)
      {
        // Reveal a secret door.
        Console.WriteLine("One of the walls conceals a secret door!");
      }
      else
      {
        Console.WriteLine("You can see your own underwear.");
        Console.WriteLine("(Good thing it isn't a ring of x-ray smelling.)");
      }
      return true;
    }
    #endregion

    #region SpoonOfStirring
    /// <summary>
    /// Offered only while GetAllPotionsCarried reports at least one potion.
    /// </summary>
    public bool CanUse_SpoonOfStirring()
    {
      return (MasterGame.Instance.GetAllPotionsCarried().Count > 0);
    }

    /// <summary>
    /// Lists carried potions with their stir counts and stores the chosen GeneralMagicItem for
    /// UseForRound. The spoon's XP is paid on the first chosen stir and the flag is cleared, so
    /// later stirs pay nothing.
    /// </summary>
    public bool TryToUse_SpoonOfStirring(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      List<GeneralMagicItem> gmis = MasterGame.Instance.GetAllPotionsCarried();
      if (gmis.Count == 0)
        Console.WriteLine("You don't have any potions to stir.");
      else
      {
        Console.WriteLine("You can stir any of the potions you have:");
        for (int i = 0; i < gmis.Count; i++)
          Console.WriteLine("[" + (i + 1) + "] " + gmis[i].FullName);
        int choice = -1;
        do
        {
          Console.Write("Your choice (0 for none)? ");
          string line = Console.ReadLine();
          if (!int.TryParse(line, out choice))
            Console.WriteLine("That's not right!  That's not even wrong!");
          else if (choice == 0)
            return true;
          else if (choice < 0 || choice > gmis.Count)
            Console.WriteLine("That's not a choice, " + name + " the goobersauce!");
        }
        while (choice < 0 || choice > gmis.Count);
        GeneralMagicItem whichPotion = gmis[choice - 1];
        segmentOfOccurrence = 1;
        typeOfUse = whichPotion;
        if (sellingGivesXP)
        {
          MasterGame.Instance.EarnXP(xpValueIfNotSold);
          sellingGivesXP = false;
        }
      }
      return true;
    }

    /// <summary>
    /// Stirring destroys, keeps or replaces the potion. At 3 or more stirs the potion is removed.
    /// Otherwise a random potion is generated: the same name only adds a stir, and a different name
    /// replaces the potion with a new item that earns no XP and carries the stir count plus one. A
    /// potion stirred twice that changes becomes a new potion with 3 stirs, and the next stir
    /// removes it.
    /// </summary>
    public bool UseForRound_SpoonOfStirring()
    {
      GeneralMagicItem toStir = typeOfUse as GeneralMagicItem;
      if (toStir.charges >= 3)
      {
        Console.WriteLine("You've stirred this potion once too often.");
        Console.WriteLine("It becomes a noisome liquor of no value whatsoever.");
        MasterGame.Instance.magicItems.Remove(toStir);
      }
      else
      {
        GeneralMagicItem newPotion = MasterGame.GeneratePotion();
        newPotion.sellingGivesXP = false;
        Console.Write("You stir it, and it becomes ");
        if (newPotion.Name == toStir.Name)
        {
          Console.WriteLine("exactly the same thing it was before.");
          toStir.charges++;
        }
        else
        {
          Console.WriteLine("a " + newPotion.Name + "!");
          MasterGame.Instance.magicItems.Remove(toStir);
          MasterGame.Instance.magicItems.Add(newPotion);
          // charges is set after the swap, copied from the removed object.
          newPotion.charges = toStir.charges + 1;
        }
      }
      return true;
    }
    #endregion

    #region FoldingBoat
    /// <summary>
    /// Toggles between unfolded (1) and folded (0) with no round effect; any value other than 1
    /// unfolds.
    /// </summary>
    public bool TryToUse_FoldingBoat(out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      Console.Write("The boat miraculously ");
      if (stateVariable == 1)
      {
        Console.WriteLine("folds!");
        stateVariable = 0;
      }
      else
      {
        Console.WriteLine("unfolds!");
        stateVariable = 1;
      }
      return true;
    }
    #endregion

    #region InstrumentsOfTheBards
    /// <summary>
    /// Shared menu for all seven instruments. The caller passes its own choices 5 to 7, or none,
    /// and this adds the common powers 1 to 4 whose stateVariable bits 1, 2, 4 and 8 are clear;
    /// invisibility is added only in combat. Non-bards and low-level bards are warned but not
    /// stopped. Keys print in order from 1 to 19, only listed keys or 0 are accepted, and a pick is
    /// stored as an int for segment 5.
    /// </summary>
    private bool TryToUse_InstrumentOfTheBardsCommon(Dictionary<int, string> choices, int instrumentCasterLevel, out int segmentOfOccurrence)
    {
      segmentOfOccurrence = -1;
      if ((stateVariable & 1) == 0)  // protection from evil, 10' radius
        choices.Add(1, "protection from evil, 10' radius");
      if ((stateVariable & 2) == 0 && MasterGame.Instance.monsters.Count > 0)  // invisibility
        choices.Add(2, "invisibility");
      if ((stateVariable & 4) == 0)  // levitate
        choices.Add(3, "levitate");
      if ((stateVariable & 8) == 0)  // fly
        choices.Add(4, "fly");
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel == 0)
        Console.WriteLine("You're not a bard.  I hope you know what you're doing....");
      else if (bardLevel < instrumentCasterLevel)
        Console.WriteLine("This instrument was built for a better bard than you.  Don't hurt yourself....");
      Console.WriteLine("Which of these would you like to do with your instrument of the bards?");
      for (int i = 1; i < 20; i++)
      {
        if (choices.ContainsKey(i))
          Console.WriteLine("[" + i + "] " + choices[i]);
      }
      int choice = -1;
      do
      {
        Console.Write("Your choice? (0 for none) ");
        string line = Console.ReadLine();
        if (!int.TryParse(line, out choice))
          Console.WriteLine("That's not right!  That's not even wrong!");
        else if (choice != 0 && !choices.ContainsKey(choice))
          Console.WriteLine("Does that look like one of the choices, " + MasterGame.Instance.name + " the big-stupid-head?");
      }
      while (choice != 0 && !choices.ContainsKey(choice));
      if (choice != 0)
      {
        typeOfUse = choice;
        segmentOfOccurrence = 5;
      }
      return true;
    }

    /// <summary>
    /// Common powers for every instrument. The spell level is the bard's college by level, raised
    /// to the instrument's own college order. The caster level is the bard level, raised to the
    /// instrument's level. Durations are ten rounds per college. Each power sets its bit only once
    /// resolved, so a failed invisibility cast leaves it available while a dispelled levitate or
    /// fly still uses it up.
    /// </summary>
    private bool UseForRound_InstrumentOfTheBardsCommon(int collegeOrderOfInstrument, int instrumentCasterLevel)
    {
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      int highestCollege;
      // College thresholds start at bard level 2 and step every 3 levels. A level 12 bard gets
      // college 4, which the doss banjo (order 3) leaves unchanged, giving 40 rounds.
      if (bardLevel >= 23)
        highestCollege = 8;
      else if (bardLevel >= 20)
        highestCollege = 7;
      else if (bardLevel >= 17)
        highestCollege = 6;
      else if (bardLevel >= 14)
        highestCollege = 5;
      else if (bardLevel >= 11)
        highestCollege = 4;
      else if (bardLevel >= 8)
        highestCollege = 3;
      else if (bardLevel >= 5)
        highestCollege = 2;
      else if (bardLevel >= 2)
        highestCollege = 1;
      else
        highestCollege = 0;
      // A weak bard or a non-bard still gets the instrument's own college. A level 3 bard with the
      // cli banjo (order 5) gets college 5 and caster level 14.
      if (collegeOrderOfInstrument > highestCollege)
        highestCollege = collegeOrderOfInstrument;
      int guaranteedBardLevel = bardLevel;
      if (instrumentCasterLevel > guaranteedBardLevel)
        guaranteedBardLevel = instrumentCasterLevel;
      Spell spellToCast;
      switch ((int)typeOfUse)
      {
        case 1:  // protection from evil, 10' radius
          // Protection is recorded as a lasting spell for ten rounds per college through
          // PutInLastingSpellsOnce rather than cast.
          Console.WriteLine("YOU ARE PROTECTED.  For the next " + (highestCollege * 10) + " rounds.");
          spellToCast = new Spell("protection from evil 10' radius", CharClass.Druid, highestCollege, guaranteedBardLevel, false, 1, 0.0, "", true, MasterGame.Instance.Cast_ProtectionFromEvil10FootRadius, null);
          MasterGame.Instance.PutInLastingSpellsOnce(spellToCast, highestCollege * 10);
          stateVariable |= 1;
          break;
        case 2:  // invisibility
          spellToCast = new Spell("invisibility", CharClass.Druid, highestCollege, guaranteedBardLevel, false, 1, 0.0, "", false, MasterGame.Instance.Cast_Invisibility, null);
          if (!MasterGame.Instance.Cast_Invisibility(spellToCast))
            return false;
          stateVariable |= 2;
          break;
        case 3:  // levitate
          Console.WriteLine("You float in the air!  Wheeee!");
          spellToCast = new Spell("levitate", CharClass.Druid, highestCollege, guaranteedBardLevel, false, 1, 0.0, "", true, MasterGame.Instance.Cast_Levitate, null);
          // If any one hostile monster succeeds at DispelMagic against the caster level, the
          // levitation is cancelled before it is recorded.
          bool dispelled = false;
          foreach (Monster monster in MasterGame.Instance.monsters)
          {
            if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spellToCast.CasterLevel))
            {
              Console.WriteLine("Sadly, " + MasterGame.Instance.MonsterFullNameWithOrdinal(monster, false) + " dispels your fun.");
              dispelled = true;
              break;
            }
          }
          if (!dispelled)
            MasterGame.Instance.PutInLastingSpellsOnce(spellToCast, highestCollege * 10);
          stateVariable |= 4;
          break;
        case 4:  // fly
          Console.WriteLine("Wheeeeee!");
          spellToCast = new Spell("fly", CharClass.Druid, highestCollege, guaranteedBardLevel, false, 1, 0.0, "", true, MasterGame.Instance.Cast_Fly, null);
          dispelled = false;
          foreach (Monster monster in MasterGame.Instance.monsters)
          {
            if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.DispelMagic(spellToCast.CasterLevel))
            {
              Console.WriteLine("Sadly, " + MasterGame.Instance.MonsterFullNameWithOrdinal(monster, false) + " dispels your fun.");
              dispelled = true;
              break;
            }
          }
          if (!dispelled)
            MasterGame.Instance.PutInLastingSpellsOnce(spellToCast, highestCollege * 10);
          stateVariable |= 8;
          break;
      }
      return true;
    }
    #endregion
    #region Fochlucan
    /// <summary>
    /// Always offered; its own powers appear only in combat.
    /// </summary>
    public bool CanUse_FochlucanBandore()
    {
      return true;
    }

    /// <summary>
    /// In combat, adds faerie fire, which has no stateVariable bit, and the entangle, shillelag and
    /// speak-with-animals powers whose bits 16, 32 and 64 are clear. It then defers to the common
    /// menu with instrument level 2.
    /// </summary>
    public bool TryToUse_FochlucanBandore(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string> ();
      if (MasterGame.Instance.monsters.Count > 0)
      {
        choices.Add(5, "faerie fire");
        if ((stateVariable & 16) == 0)  // entangle
          choices.Add(6, "entangle");
        if ((stateVariable & 32) == 0)  // shillelag
          choices.Add(7, "shillelag");
        if ((stateVariable & 64) == 0)  // speak with animals
          choices.Add(8, "speak with animals");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 2, out segmentOfOccurrence);
    }

    /// <summary>
    /// Common choices go to the shared handler with college order 1 and level 2. The instrument's
    /// own powers risk a sour note only at bard level exactly 1, and cast at the bard level raised
    /// to 2.
    /// </summary>
    private bool UseForRound_FochlucanBandore()
    {
      int defaultCasterLevel;
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(1, 2);
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      Spell spellToCast;
      switch (choice)
      {
        case 5:  // faerie fire
          // Success starts at 50% and from level 2 becomes 50 times the bard level minus 1, so
          // level 2 gives 99 and level 3 or above always succeeds. The self-hit chance starts at
          // 10% and drops by one per level above 1, so from level 11 it is 0 or less and never
          // triggers.
          int successChance = 50;
          int failChance = 10;
          if (bardLevel >= 2)
          {
            failChance -= bardLevel - 1;
            successChance = 50 * bardLevel - 1;
          }
          bool success = (MasterGame.rnd.Next(1, 101) <= successChance);
          if (success)
          {
            spellToCast = new Spell("faerie fire", CharClass.Druid, 2, bardLevel < 2 ? 2 : bardLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_FaerieFire, null);
            MasterGame.Instance.Cast_FaerieFire(spellToCast);
          }
          else
            Console.WriteLine("Ooh, too bad, you failed.  You only had a " + successChance + "% chance of success, you know.");
          // The else binds to the inner if, so the message depends on whether the cast succeeded.
          if (MasterGame.rnd.Next(1, 101) <= failChance)
            if (success)
              Console.WriteLine("But you also put faerie fire on yourself!");
            else
              Console.WriteLine("And you put faerie fire on yourself instead!");
          break;
        case 6:  // entangle
          defaultCasterLevel = bardLevel;
          // Only a bard of exactly level 1 risks the 70% sour note, which ends the use with the
          // damage result. The power's bit is not set in that case, so the power stays available.
          if (bardLevel == 1 && MasterGame.rnd.Next(1, 101) <= 70)
          {
            Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
            return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d8x2), 2, DamageType.Normal, false);
          }
          if (defaultCasterLevel < 2)
            defaultCasterLevel = 2;
          spellToCast = new Spell("entangle", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_Entangle, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_Entangle(spellToCast);
        case 7:  // shillelag
          defaultCasterLevel = bardLevel;
          if (bardLevel == 1 && MasterGame.rnd.Next(1, 101) <= 70)
          {
            Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
            return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d8x2), 2, DamageType.Normal, false);
          }
          if (defaultCasterLevel < 2)
            defaultCasterLevel = 2;
          spellToCast = new Spell("shillelag", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_Shillelag, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_Shillelag(spellToCast);
        case 8:  // speak with animals
          defaultCasterLevel = bardLevel;
          if (bardLevel == 1 && MasterGame.rnd.Next(1, 101) <= 70)
          {
            Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
            return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d8x2), 2, DamageType.Normal, false);
          }
          if (defaultCasterLevel < 2)
            defaultCasterLevel = 2;
          spellToCast = new Spell("speak with animals", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_SpeakWithAnimals, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_SpeakWithAnimals(spellToCast);
      }
      return true;
    }
    #endregion

    #region MacFuirmidh

    /// <summary>
    /// Offered to non-bards and to bards of level 5 or more, but not to bards of levels 1 to 4.
    /// </summary>
    public bool CanUse_MacFuirmidhCittern()
    {
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      return (bardLevel == 0 || bardLevel >= 5);
    }

    /// <summary>
    /// Barkskin, cure light wounds and obscurement are added only for bards of level 5 or more,
    /// each while its bit 16, 32 or 64 is clear.
    /// </summary>
    public bool TryToUse_MacFuirmidhCittern(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 5)
      {
        if ((stateVariable & 16) == 0)  // barkskin
          choices.Add(5, "barkskin");
        if ((stateVariable & 32) == 0)  // cure light wounds
          choices.Add(6, "cure light wounds");
        if ((stateVariable & 64) == 0)  // obscurement
          choices.Add(7, "obscurement");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 5, out segmentOfOccurrence);
    }

    /// <summary>
    /// Any player below bard level 5, non-bards included, risks a 50% sour note before the choice
    /// is read, which ends the use with the damage result. Otherwise common powers use college
    /// order 2 and level 5, and the instrument's own powers cast at the bard level raised to 5.
    /// </summary>
    private bool UseForRound_MacFuirmidhCittern()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 5 && MasterGame.rnd.Next(1, 101) <= 50)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x3), 3, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(2, 5);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 5)
            defaultCasterLevel = 5;
          spellToCast = new Spell("barkskin", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_Barkskin, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_Barkskin(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 5)
            defaultCasterLevel = 5;
          spellToCast = new Spell("cure light wounds", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_CureLightWounds, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_CureLightWounds(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 5)
            defaultCasterLevel = 5;
          spellToCast = new Spell("obscurement", CharClass.Druid, 1, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_Obscurement, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_Obscurement(spellToCast);
      }
      return true;
    }
    #endregion
    #region Doss

    /// <summary>
    /// Always offered; its own powers need bard level 8.
    /// </summary>
    public bool CanUse_DossLute()
    {
      return true;
    }

    /// <summary>
    /// Hold animal is offered only in combat; neutralize poison and fire protection are offered out
    /// of combat too.
    /// </summary>
    public bool TryToUse_DossLute(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 8)
      {
        if ((stateVariable & 16) == 0 && MasterGame.Instance.monsters.Count > 0)  // hold animal
          choices.Add(5, "hold animal");
        if ((stateVariable & 32) == 0)  // neutralize poison
          choices.Add(6, "neutralize poison");
        if ((stateVariable & 64) == 0)  // protection from fire 10-foot
          choices.Add(7, "protection from fire 10' radius");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 8, out segmentOfOccurrence);
    }

    /// <summary>
    /// Follows the same pattern with threshold 8. Below it there is a 60% sour note before the
    /// choice is read. College order is 3 and the minimum caster level is 8.
    /// </summary>
    private bool UseForRound_DossLute()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 8 && MasterGame.rnd.Next(1, 101) <= 60)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x4), 4, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(3, 8);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 8)
            defaultCasterLevel = 8;
          spellToCast = new Spell("hold animal", CharClass.Druid, 3, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_HoldAnimal, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_HoldAnimal(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 8)
            defaultCasterLevel = 8;
          spellToCast = new Spell("neutralize poison", CharClass.Druid, 3, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_NeutralizePoison, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_NeutralizePoison(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 8)
            defaultCasterLevel = 8;
          spellToCast = new Spell("protection from fire 10' radius", CharClass.Druid, 3, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_ProtectionFromFire, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_ProtectionFromFire(spellToCast);
      }
      return true;
    }
    #endregion
    #region Canaith
    public bool CanUse_CanaithMandolin()
    {
      return true;
    }

    /// <summary>
    /// Its own powers need bard level 11, and dispel magic is offered only in combat.
    /// </summary>
    public bool TryToUse_CanaithMandolin(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 11)
      {
        if ((stateVariable & 16) == 0)  // cure serious wounds
          choices.Add(5, "cure serious wounds");
        if ((stateVariable & 32) == 0 && MasterGame.Instance.monsters.Count > 0)  // dispel magic
          choices.Add(6, "dispel magic");
        if ((stateVariable & 64) == 0)  // protection from lightning 10-foot
          choices.Add(7, "protection from lightning 10' radius");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 11, out segmentOfOccurrence);
    }

    /// <summary>
    /// Threshold 11: a 70% sour note below it, college order 4 and minimum caster level 11.
    /// </summary>
    private bool UseForRound_CanaithMandolin()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 11 && MasterGame.rnd.Next(1, 101) <= 70)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x5), 5, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(4, 11);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 11)
            defaultCasterLevel = 11;
          spellToCast = new Spell("cure serious wounds", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_CureSeriousWounds, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_CureSeriousWounds(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 11)
            defaultCasterLevel = 11;
          spellToCast = new Spell("dispel magic", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_DispelMagic, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_DispelMagic(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 11)
            defaultCasterLevel = 11;
          spellToCast = new Spell("protection from lightning 10' radius", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_ProtectionFromLightning, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_ProtectionFromLightning(spellToCast);
      }
      return true;
    }
    #endregion
    #region Cli
    public bool CanUse_CliLyre()
    {
      return true;
    }

    /// <summary>
    /// Its own powers need bard level 14; transmute rock to mud and wall of fire are offered only
    /// in combat.
    /// </summary>
    public bool TryToUse_CliLyre(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 14)
      {
        if ((stateVariable & 16) == 0)  // control winds
          choices.Add(5, "control winds");
        if ((stateVariable & 32) == 0 && MasterGame.Instance.monsters.Count > 0)  // transmute rock to mud
          choices.Add(6, "transmute rock to mud");
        if ((stateVariable & 64) == 0 && MasterGame.Instance.monsters.Count > 0)  // wall of fire
          choices.Add(7, "wall of fire");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 14, out segmentOfOccurrence);
    }

    /// <summary>
    /// Threshold 14: an 80% sour note below it, college order 5 and minimum caster level 14.
    /// </summary>
    private bool UseForRound_CliLyre()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 14 && MasterGame.rnd.Next(1, 101) <= 80)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x6), 6, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(5, 14);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 14)
            defaultCasterLevel = 14;
          spellToCast = new Spell("control winds", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_ControlWinds, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_ControlWinds(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 14)
            defaultCasterLevel = 14;
          spellToCast = new Spell("transmute rock to mud", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_TransmuteRockToMud, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_TransmuteRockToMud(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 14)
            defaultCasterLevel = 14;
          spellToCast = new Spell("wall of fire", CharClass.Druid, 4, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_WallOfFire, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_WallOfFire(spellToCast);
      }
      return true;
    }
    #endregion
    #region Anstruth
    public bool CanUse_AnstruthHarp()
    {
      return true;
    }

    /// <summary>
    /// Its own powers need bard level 17, and wall of thorns is offered only in combat.
    /// </summary>
    public bool TryToUse_AnstruthHarp(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 17)
      {
        if ((stateVariable & 16) == 0)  // cure critical wounds
          choices.Add(5, "cure critical wounds");
        if ((stateVariable & 32) == 0 && MasterGame.Instance.monsters.Count > 0)  // wall of thorns
          choices.Add(6, "wall of thorns");
        if ((stateVariable & 64) == 0)  // weather summoning
          choices.Add(7, "weather summoning");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 17, out segmentOfOccurrence);
    }

    /// <summary>
    /// Threshold 17: a 90% sour note below it, college order 6 and minimum caster level 17.
    /// </summary>
    private bool UseForRound_AnstruthHarp()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 17 && MasterGame.rnd.Next(1, 101) <= 90)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x8), 8, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(6, 17);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 17)
            defaultCasterLevel = 17;
          spellToCast = new Spell("cure critical wounds", CharClass.Druid, 5, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_CureCriticalWounds, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_CureCriticalWounds(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 17)
            defaultCasterLevel = 17;
          spellToCast = new Spell("wall of thorns", CharClass.Druid, 5, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_WallOfThorns, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_WallOfThorns(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 17)
            defaultCasterLevel = 17;
          spellToCast = new Spell("weather summoning", CharClass.Druid, 5, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_WeatherSummoning, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_WeatherSummoning(spellToCast);
      }
      return true;
    }
    #endregion
    #region Ollamh
    public bool CanUse_OllamhHarp()
    {
      return true;
    }

    /// <summary>
    /// Its own powers need bard level 20; confusion and fire storm are offered only in combat.
    /// </summary>
    public bool TryToUse_OllamhHarp(out int segmentOfOccurrence)
    {
      Dictionary<int, string> choices = new Dictionary<int, string>();
      if (MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard) >= 20)
      {
        if ((stateVariable & 16) == 0 && MasterGame.Instance.monsters.Count > 0)  // confusion
          choices.Add(5, "confusion");
        if ((stateVariable & 32) == 0)  // control weather
          choices.Add(6, "control weather");
        if ((stateVariable & 64) == 0 && MasterGame.Instance.monsters.Count > 0)  // fire storm
          choices.Add(7, "fire storm");
      }
      return TryToUse_InstrumentOfTheBardsCommon(choices, 20, out segmentOfOccurrence);
    }

    /// <summary>
    /// Below bard level 20 there is no roll: every use ends in sour-note damage, so only bards of
    /// level 20 or more reach any power, the common ones included. College order is 7 and the
    /// minimum caster level is 20.
    /// </summary>
    private bool UseForRound_OllamhHarp()
    {
      int defaultCasterLevel;
      int bardLevel = MasterGame.Instance.GetHighestActiveLevelAs(CharClass.Bard);
      if (bardLevel < 20)
      {
        Console.WriteLine("Ouch!  You hit a sour note, and your instrument retaliated!");
        return MasterGame.Instance.PlayerTakeDamage(MasterGame.DieRoll(DieType.d4x8), 8, DamageType.Normal, false);
      }
      int choice = (int)typeOfUse;
      if (choice <= 4)
        return UseForRound_InstrumentOfTheBardsCommon(7, 20);
      Spell spellToCast;
      switch (choice)
      {
        case 5:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 20)
            defaultCasterLevel = 20;
          spellToCast = new Spell("confusion", CharClass.Druid, 6, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_Confusion, null);
          stateVariable |= 16;
          return MasterGame.Instance.Cast_Confusion(spellToCast);
        case 6:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 20)
            defaultCasterLevel = 20;
          spellToCast = new Spell("control weather", CharClass.Druid, 6, defaultCasterLevel, false, 5, 0.0, "", true, MasterGame.Instance.Cast_ControlWeather, null);
          stateVariable |= 32;
          return MasterGame.Instance.Cast_ControlWeather(spellToCast);
        case 7:
          defaultCasterLevel = bardLevel;
          if (defaultCasterLevel < 20)
            defaultCasterLevel = 20;
          spellToCast = new Spell("fire storm", CharClass.Druid, 6, defaultCasterLevel, false, 5, 0.0, "", false, MasterGame.Instance.Cast_FireStorm, null);
          stateVariable |= 64;
          return MasterGame.Instance.Cast_FireStorm(spellToCast);
      }
      return true;
    }
    #endregion

    #region Potions
    /// <summary>
    /// Out of combat, control potions (names ending " control") and oil of fiery burning are
    /// refused; everything else is always usable.
    /// </summary>
    public bool CanUse_Potion()
    {
      if (MasterGame.Instance.monsters.Count <= 0)  // Out of combat
      {
        if (Name.EndsWith(" control") || Name == "oil of fiery burning")
          return false;
      }
      return true;
    }

    /// <summary>
    /// Drinking consumes the potion at once: XP is paid if due and the item is removed before the
    /// effect lands in segment 1.
    /// </summary>
    public bool TryToUse_Potion(out int segmentOfOccurrence)
    {
      if (sellingGivesXP)
        MasterGame.Instance.EarnXP(xpValueIfNotSold);
      MasterGame.Instance.magicItems.Remove(this);
      segmentOfOccurrence = 1;
      return true;
    }

    /// <summary>
    /// Expects five words, "potion of X dragon control", where X is good, evil or a single color,
    /// and good and evil each expand to five colors. It tries only the first hostile dragon whose
    /// name ends in one of those colors, saving with modifier -2. If the save fails, MakeFriendly
    /// receives a d4x5 roll.
    /// </summary>
    private bool UsePotionOfDragonControl()
    {
      string[] words = Name.Split(' ');
      if (words.Length != 5)
      {
        Console.WriteLine("There is no such thing as a " + Name + ".");
        return true;
      }
      string[] colors;
      if (words[2] == "good")
        colors = new string[] { "brass", "bronze", "copper", "gold", "silver" };
      else if (words[2] == "evil")
        colors = new string[] { "black", "blue", "green", "red", "white" };
      else
        colors = new string[] { words[2] };
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
          foreach (string color in colors)
          {
            if (monster.Name.EndsWith(" " + color + " dragon"))
            {
              Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " ");
              if (monster.SaveVsMagic(-2, DamageType.Normal))
                Console.WriteLine("makes its saving throw and shrugs off your control.");
              else
              {
                Console.WriteLine("is yours to command!");
                monster.MakeFriendly(MasterGame.DieRoll(DieType.d4x5));
              }
              // Returns after the first matching dragon whether or not it saved, so one potion
              // affects at most one dragon.
              return true;
            }
          }
      }
      Console.WriteLine("There are no " + words[2] + " dragons here that you can control.  Pity.");
      return true;
    }

    /// <summary>
    /// Expects five words, "potion of X giant control", and collects up to two hostile giants whose
    /// names end in "X giant". With two, the player may drop the second. A single target saves with
    /// modifier -4, and each of two targets with 2.
    /// </summary>
    private bool UsePotionOfGiantControl()
    {
      string[] words = Name.Split(' ');
      if (words.Length != 5)
      {
        Console.WriteLine("There is no such thing as a " + Name + ".");
        return true;
      }
      List<Monster> targets = new List<Monster> { };
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name.EndsWith(words[2] + " giant"))
        {
          targets.Add(monster);
          if (targets.Count >= 2)
            break;
        }
      }
      if (targets.Count == 0)
        Console.WriteLine("There are no " + words[2] + " giants here that you can control.  Pity.");
      else
      {
        if (targets.Count >= 2)
        {
          Console.Write("Do you want to try to control 2 giants");
          if (!Program.YesNo())
            targets.RemoveAt(1);
        }
        foreach (Monster monster in targets)
        {
          Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " ");
          // targets.Count is read after the optional removal, so declining the second giant
          // changes the first one's modifier to -4.
          if (monster.SaveVsMagic(targets.Count == 1 ? -4 : 2, DamageType.Normal))
            Console.WriteLine("makes its saving throw and shrugs off your control.");
          else
          {
            Console.WriteLine("is yours to command!");
            monster.MakeFriendly(MasterGame.DieRoll(DieType.d6x5));
          }
        }
        return true;
      }
      return true;
    }

    /// <summary>
    /// Expects "potion of &lt;kind&gt; control" where the kind has no spaces, 4 words in all. The
    /// count limit is re-rolled each time a larger monster is found: d4x5 for small, d4x3 for
    /// medium, d4 for larger. For example, a medium animal seen after 2 small ones re-rolls the
    /// limit, and if it rolls 2, no more are added. Creatures below Intelligence 5 get no save.
    /// </summary>
    private bool UsePotionOfAnimalControl()
    {
      string[] words = Name.Split(' ');
      if (words.Length != 4)
      {
        Console.WriteLine("There is no such thing as a " + Name + ".");
        return true;
      }
      // Maps the kind word to monster categories, and anything not listed, plain "animal"
      // included, takes both categories. The kind must be one word, which is why combined kinds
      // are joined with slashes rather than spaces.
      MonsterCategory[] mCategories;
      if (words[2] == "mammal/marsupial")
        mCategories = new MonsterCategory[] { MonsterCategory.NonPersonMammal };
      else if (words[2] == "avian")
        mCategories = new MonsterCategory[] { MonsterCategory.NonMammalAnimal };  // I included birds with lizards and snakes
      else if (words[2] == "reptile/amphibian")
        mCategories = new MonsterCategory[] { MonsterCategory.NonMammalAnimal };
      else if (words[2] == "fish")
        mCategories = new MonsterCategory[] { MonsterCategory.NonMammalAnimal };
      else if (words[2] == "mammal/marsupial/avian")
        mCategories = new MonsterCategory[] { MonsterCategory.NonPersonMammal, MonsterCategory.NonMammalAnimal };
      else if (words[2] == "reptile/amphibian/fish")
        mCategories = new MonsterCategory[] { MonsterCategory.NonMammalAnimal };
      else  // animal
        mCategories = new MonsterCategory[] { MonsterCategory.NonPersonMammal, MonsterCategory.NonMammalAnimal };
      List<Monster> targets = new List<Monster> { };
      MonsterSize maxSizeHit = MonsterSize.Small;
      int maxCount = MasterGame.DieRoll(DieType.d4x5);
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        if (monster.playerCharacterFriendlyRoundsRemaining > 0)
          continue;
        foreach (MonsterCategory mCat in mCategories)
        {
          if (monster.Category == mCat)
          {
            if (monster.Size > maxSizeHit)
            {
              maxSizeHit = monster.Size;
              if (maxSizeHit == MonsterSize.Medium)
                maxCount = MasterGame.DieRoll(DieType.d4x3);
              else
                maxCount = MasterGame.DieRoll(DieType.d4);
            }
            if (targets.Count >= maxCount)
              break;
            targets.Add(monster);
            break;
          }
        }
        if (targets.Count >= maxCount)
          break;
      }
      if (targets.Count <= 0)
        Console.WriteLine("There are no " + words[2] + "s here that you can control.  Pity.");
      else
      {
        Console.WriteLine("You try to control " + targets.Count + " of the critters here.");
        foreach (Monster monster in targets)
        {
          Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " ");
          if (monster.Intelligence >= 5 && monster.SaveVsMagic(0, DamageType.Normal))
            Console.WriteLine("makes its saving throw and shrugs off your control.");
          else
          {
            Console.WriteLine("is yours to command!");
            monster.MakeFriendly(MasterGame.DieRoll(DieType.d4x5));
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Expects four words, "potion of X control". Group names expand to fixed monster names;
    /// otherwise the kind word itself is the monster name. Hostile monsters with exactly that name
    /// are tried in list order against a budget of 32 hit dice, each with a normal save. A
    /// monster's dice are spent whether or not it saves.
    /// </summary>
    private bool UsePotionOfHumanControl()
    {
      string[] words = Name.Split(' ');
      if (words.Length != 4)
      {
        Console.WriteLine("There is no such thing as a " + Name + ".");
        return true;
      }
      string[] hNames;
      if (words[2] == "elf/half-elf/human")
        hNames = new string[] { "elf", "bandit", "berserker", "brigand" };
      else if (words[2] == "human")
        hNames = new string[] { "bandit", "berserker", "brigand" };
      else if (words[2] == "elf/half-elf")
        hNames = new string[] { "elf" };
      else if (words[2] == "humanoid")
        hNames = new string[] { "gnoll", "orc", "goblin", "hobgoblin" };
      else  // dwarf, gnome, halfling, or half-orc control
        hNames = new string[] { words[2] };
      int remainingHdUnits = 32;
      foreach (Monster monster in new List<Monster>(MasterGame.Instance.monsters))
      {
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0)
        {
          foreach (string hName in hNames)
          {
            int plus;
            // Only the hit-dice count is used; the plus value from the out parameter is ignored.
            int monsterHds = Monster.HitDiceAndPlusForHitDieType(monster.HDType, out plus);
            if (monster.Name == hName && monsterHds <= remainingHdUnits)
            {
              Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " ");
              if (monster.SaveVsMagic(0, DamageType.Normal))
                Console.WriteLine("makes its saving throw and shrugs off your control.");
              else
              {
                Console.WriteLine("is yours to command!");
                monster.MakeFriendly(MasterGame.DieRoll(DieType.d4x5));
              }
              // With a budget of 32, four 8-die monsters use it up and the loop stops at exactly
              // 0. A monster too big for what remains is skipped, but later smaller ones can still
              // be taken.
              remainingHdUnits -= monsterHds;
              break;
            }
          }
          if (remainingHdUnits == 0)
            break;
        }
      }
      // An unchanged budget means no monster matched, which selects the none-here message.
      if (remainingHdUnits == 32)
        Console.WriteLine("There are no " + words[2] + "s here that you can control.  Pity.");
      return true;
    }

    /// <summary>
    /// Expects four words, "potion of X control", where X must equal the monster's name exactly.
    /// The budget is 16 hit dice and the save modifier is -2.
    /// </summary>
    private bool UsePotionOfUndeadControl()
    {
      string[] words = Name.Split(' ');
      if (words.Length != 4)
      {
        Console.WriteLine("There is no such thing as a " + Name + ".");
        return true;
      }
      int remainingHdUnits = 16;
      foreach (Monster monster in MasterGame.Instance.monsters)
      {
        if (monster.playerCharacterFriendlyRoundsRemaining <= 0 && monster.Name == words[2])
        {
          int plus;
          int monsterHds = Monster.HitDiceAndPlusForHitDieType(monster.HDType, out plus);
          if (monsterHds <= remainingHdUnits)
          {
            Console.Write(MasterGame.Instance.MonsterFullNameWithOrdinal(monster, true) + " ");
            if (monster.SaveVsMagic(-2, DamageType.Normal))
              Console.WriteLine("makes its saving throw and shrugs off your control.");
            else
            {
              Console.WriteLine("is yours to command!");
              monster.MakeFriendly(MasterGame.DieRoll(DieType.d4x5));
            }
            remainingHdUnits -= monsterHds;
            // This break leaves the monster loop, so at most one undead is processed per potion
            // even when budget remains.
            break;
          }
          if (remainingHdUnits == 0)
            break;
        }
      }
      if (remainingHdUnits == 16)
        Console.WriteLine("There are no " + words[2] + "s here that you can control.  Pity.");
      return true;
    }

    /// <summary>
    /// Grants temporary hit points based on the highest level among usable fighter-type classes:
    /// fighter, ranger, barbarian, ex-ranger, cavalier and paladin. Levels 0 to 3 roll d10x3 plus
    /// 1, levels 4 to 6 d10x2 plus 2, levels 7 to 9 d10 plus 3, and level 10 or more gets nothing.
    /// A level 5 fighter rolls d10x2 and adds 2.
    /// </summary>
    public void UsePotionOfHeroism()
    {
      int tempHP;
      int highestApplicableLevel = 0;
      foreach (CharClassInfo cci in MasterGame.Instance.classes)
      {
        if (!cci.abilitiesUsableThisGame)
          continue;
        if (cci.char_class == CharClass.Fighter || cci.char_class == CharClass.Ranger || cci.char_class == CharClass.Barbarian || cci.char_class == CharClass.ExRanger || cci.char_class == CharClass.Cavalier || cci.char_class == CharClass.Paladin)
        {
          if (cci.level > highestApplicableLevel)
            highestApplicableLevel = cci.level;
        }
      }
      if (highestApplicableLevel <= 3)
        tempHP = MasterGame.DieRoll(DieType.d10x3) + 1;
      else if (highestApplicableLevel <= 6)
        tempHP = MasterGame.DieRoll(DieType.d10x2) + 2;
      else if (highestApplicableLevel <= 9)
        tempHP = MasterGame.DieRoll(DieType.d10) + 3;
      else
        tempHP = 0;
      if (highestApplicableLevel >= 10)
      {
        Console.WriteLine("You don't feel any different.  It's as though you're too high a level for this");
        Console.WriteLine("potion to do anything to you.");
        return;
      }
      Console.WriteLine("You feel " + tempHP + " hit points more heroic!");
      Program.PlayAudioFile("61.mid", false);
      // The duration is a d4 times 10 plus 40, so 50 to 80. Refreshing keeps the larger duration
      // and hit-point bonus of an active heroism.
      PutInLastingEffectsOnce (this.Name, MasterGame.DieRoll(DieType.d4) * 10 + 40, null, tempHP);
    }

    /// <summary>
    /// Same scheme as heroism, one step stronger. Up to level 3 rolls d10x4 plus 1, up to 6 d10x3
    /// plus 2, up to 9 d10x2 plus 3, up to 12 d10 plus 4, and level 13 or more gets nothing.
    /// </summary>
    public void UsePotionOfSuperHeroism()
    {
      int tempHP;
      int highestApplicableLevel = 0;
      foreach (CharClassInfo cci in MasterGame.Instance.classes)
      {
        if (!cci.abilitiesUsableThisGame)
          continue;
        if (cci.char_class == CharClass.Fighter || cci.char_class == CharClass.Ranger || cci.char_class == CharClass.Barbarian || cci.char_class == CharClass.ExRanger || cci.char_class == CharClass.Cavalier || cci.char_class == CharClass.Paladin)
        {
          if (cci.level > highestApplicableLevel)
            highestApplicableLevel = cci.level;
        }
      }
      if (highestApplicableLevel <= 3)
        tempHP = MasterGame.DieRoll(DieType.d10x4) + 1;
      else if (highestApplicableLevel <= 6)
        tempHP = MasterGame.DieRoll(DieType.d10x3) + 2;
      else if (highestApplicableLevel <= 9)
        tempHP = MasterGame.DieRoll(DieType.d10x2) + 3;
      else if (highestApplicableLevel <= 12)
        tempHP = MasterGame.DieRoll(DieType.d10) + 4;
      else
        tempHP = 0;
      if (highestApplicableLevel >= 13)
      {
        Console.WriteLine("You don't feel any different.  It's as though you're too high a level for this");
        Console.WriteLine("potion to do anything to you.");
        return;
      }
      Console.WriteLine("A stylized S appears on your chest and a cape appears on your back!");
      Program.PlayAudioFile("61.mid", false);
      // Keyed by the potion's own name, so it is tracked apart from heroism.
      PutInLastingEffectsOnce (this.Name, MasterGame.DieRoll(DieType.d6x5), null, tempHP);
    }

    /// <summary>
    /// Dragon and giant control are matched by suffix because their middle word varies; every other
    /// potion is matched by exact name. An unlisted name only prints the drinking line and returns
    /// true.
    /// </summary>
    public bool UseForRound_Potion()
    {
      Console.WriteLine("You chug down the entire contents of the potion vial.");
      if (Name.EndsWith(" dragon control"))
      {
        return UsePotionOfDragonControl();
      }
      else if (Name.EndsWith(" giant control"))
      {
        return UsePotionOfGiantControl();
      }
      switch (Name)
      {
        case "elixir of health":
          // Elixir of health clears flash blindness, all diseases and mummy rot independently, and
          // reports only those that were present.
          if (MasterGame.Instance.roundsFlashed > 0)
          {
            MasterGame.Instance.roundsFlashed = 0;
            Console.WriteLine("You are no longer blinded!");
          }
          if (MasterGame.Instance.diseases > 0)
          {
            MasterGame.Instance.diseases = 0;
            Console.WriteLine("You are cured of all your diseases!");
            Program.PlayAudioFile("LevelGain.mid", true);
          }
          if (MasterGame.Instance.mummyRottingDisease)
          {
            MasterGame.Instance.mummyRottingDisease = false;
            Console.WriteLine("You no longer suffer from mummy rot!");
          }
          break;
        case "elixir of life":
          Console.WriteLine("If you'd been at 0 or negative hit points, you would be unconscious with 1 hit");
          Console.WriteLine("point right now.  Of course, if you were at 0 or negative hit points to begin");
          Console.WriteLine("with, you'd be unconscious or dead and wouldn't have been able to drink the");
          Console.WriteLine("elixir of life in the first place.  Too bad you didn't just sell it instead.");
          // No behind the scenes effect.
          break;
        case "elixir of youth":
          Console.WriteLine("You are de-aged by " + MasterGame.DieRoll(DieType.d4_1) + " years!");
          // No behind the scenes effect.
          break;
        case "potion of mammal/marsupial control":
        case "potion of avian control":
        case "potion of reptile/amphibian control":
        case "potion of fish control":
        case "potion of mammal/marsupial/avian control":
        case "potion of reptile/amphibian/fish control":
        case "potion of animal control":
          return UsePotionOfAnimalControl();
        case "potion of clairaudience":
          // Clairaudience, clairvoyance and ESP call their Cast_ methods with a null Spell and
          // return the result.
          return MasterGame.Instance.Cast_Clairaudience(null);
        case "potion of clairvoyance":
          return MasterGame.Instance.Cast_Clairvoyance(null);
        case "potion of climbing":
          Console.WriteLine("You can now climb walls just like you were a 10th level thief.");
          Console.WriteLine("Too bad there's nothing in this dungeon worth climbing after.");
          // No behind the scenes effect.
          break;
        case "potion of delusion":
          Console.WriteLine("Seriously.  You drank a potion of delusion KNOWING that it was a potion of");
          Console.WriteLine("delusion.  Okay, then ... you THINK you've been healed of 20 damage points,");
          Console.WriteLine("but you actually haven't been healed at all.  You also think you're Napoleon");
          Console.WriteLine("Bonaparte, and that the CIA is after you for your secret free-energy machine.");
          // No behind the scenes effect.
          break;
        case "potion of diminution":
          Console.WriteLine("You shrink to only 5% of your normal size!");
          Console.WriteLine("This has no effect on your hit points, armor class, or other combat");
          Console.WriteLine("characteristics whatsoever.");
          // No behind the scenes effect.
          break;
        case "potion of ESP":
          return MasterGame.Instance.Cast_ESP(null);
        case "potion of extra healing":
          int extra = MasterGame.DieRoll(DieType.d8x3) + 3;
          Console.WriteLine("You are extra-healed of " + extra + " damage.");
          MasterGame.Instance.HealDamage(extra);
          break;
        case "potion of fire resistance":
          Console.WriteLine("For the next 10 rounds, you'll get +4 to all saving throws vs. fire-based");
          Console.WriteLine("attacks, and take 2 fewer damage points from each die of fire damage.");
          // Fire resistance lasts a flat 10 rounds.
          PutInLastingEffectsOnce(Name, 10);
          break;
        case "potion of flying":
        case "potion of levitation":
          Console.WriteLine("Whee!");
          PutInLastingEffectsOnce(Name, 40 + 10 * MasterGame.DieRoll(DieType.d4), null, 0);
          break;
        case "potion of gaseous form":
          Console.WriteLine("You turn into gas!  It must have been the burritos.");
          if (MasterGame.Instance.monsters.Count > 0)
          {
            Console.WriteLine("Since monsters can't really fight a gas cloud, they all lose interest and");
            Console.WriteLine("wander away.  When you turn back to normal, they're long gone.");
            // In combat, gaseous form ends the encounter by clearing the whole monster list,
            // friendly monsters included, with no XP earned.
            MasterGame.Instance.monsters.Clear();
          }
          else
            Console.WriteLine("You turn back to normal some time later.");
          break;
        case "potion of hill giant strength":
          Console.WriteLine("You feel as strong as a hill giant!");
          // Each giant-strength potion adds a new entry named "potion of giant strength", with
          // extraData from 7 for hill to 12 for storm. It is added directly, so drinking two
          // leaves two entries.
          MasterGame.LastingEffect le7 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le7);
          le7.extraData = 7;
          break;
        case "potion of stone giant strength":
          Console.WriteLine("You feel as strong as a stone giant!");
          MasterGame.LastingEffect le8 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le8);
          le8.extraData = 8;
          break;
        case "potion of frost giant strength":
          Console.WriteLine("You feel as strong as a frost giant!");
          MasterGame.LastingEffect le9 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le9);
          le9.extraData = 9;
          break;
        case "potion of fire giant strength":
          Console.WriteLine("You feel as strong as a fire giant!");
          MasterGame.LastingEffect le10 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le10);
          le10.extraData = 10;
          break;
        case "potion of cloud giant strength":
          Console.WriteLine("You feel as strong as a cloud giant!");
          MasterGame.LastingEffect le11 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le11);
          le11.extraData = 11;
          break;
        case "potion of storm giant strength":
          Console.WriteLine("You feel as strong as a storm giant!");
          MasterGame.LastingEffect le12 = new MasterGame.LastingEffect("potion of giant strength", null, (40 + 10 * MasterGame.DieRoll(DieType.d4)));
          MasterGame.Instance.lastingEffects.Add(le12);
          le12.extraData = 12;
          break;
        case "potion of growth":
          Console.WriteLine("You grow 24 feet taller!");
          Console.WriteLine("This has no effect on your hit points, armor class, or other combat");
          Console.WriteLine("characteristics whatsoever.");
          // No behind the scenes effect.
          break;
        case "potion of healing":
          int healed = MasterGame.DieRoll(DieType.d4x2) + 2;
          Console.WriteLine("You are healed of " + healed + " damage.");
          MasterGame.Instance.HealDamage(healed);
          break;
        case "potion of heroism":
          UsePotionOfHeroism();
          break;
        case "potion of dwarf control":
        case "potion of elf/half-elf control":
        case "potion of gnome control":
        case "potion of halfling control":
        case "potion of half-orc control":
        case "potion of human control":
        case "potion of humanoid control":
        case "potion of elf/half-elf/human control":
          return UsePotionOfHumanControl();
        case "potion of invulnerability":
          int rounds = MasterGame.DieRoll(DieType.d4x5);
          Console.WriteLine("For the next " + rounds + " rounds, you can only be hit by magic weapons.");
          Console.WriteLine("Or by monsters that can hit things that can only be hit by magic weapons.");
          Console.WriteLine("Which are surprisingly common.");
          Console.WriteLine("Oh, and you're also +2 on your AC and saving throws for the duration.");
          PutInLastingEffectsOnce(Name, rounds);
          break;
        case "potion of longevity":
          // A 1-in-100 roll undoes earlier longevity; otherwise the text de-ages by d12 years,
          // with no game state changed.
          if (MasterGame.rnd.Next(1, 101) == 1)
            Console.WriteLine("The effects of all the previous longevity potions you've drunk are undone.");
          else
            Console.WriteLine("You de-age by " + MasterGame.DieRoll(DieType.d12) + " years.");
          Console.WriteLine("I hope you're keeping track.");
          break;
        case "potion of polymorph (self)":
          int healBack = MasterGame.DieRoll(DieType.d12);
          Console.WriteLine("You turn yourself into a henway.");
          Console.WriteLine("What's a henway?  About three pounds.");
          Console.WriteLine ("Since this doesn't help you, you change back, which heals " + healBack + " damage.");
          MasterGame.Instance.HealDamage(healBack);
          break;
        case "potion of poison":
          Console.WriteLine("I've seen stupid decisions in my time, but that one really takes the cake.");
          if (MasterGame.Instance.SaveVsPoison(null, false, 0))
          {
            Console.WriteLine("You made your saving throw and survive the experience.");
            Console.WriteLine ("Charles Darwin is rolling in his grave.");
          }
          else
          {
            Console.WriteLine("It's poison, all right.");
            // A failed save against poison returns false to the caller.
            return false;
          }
          break;
        case "potion of speed":
          // Speed and slow cancel: an active slow is cleared and no haste is added. Otherwise
          // haste is added or refreshed through PutInLastingEffectsOnce.
          if (MasterGame.Instance.roundsSlowed > 0)
          {
            MasterGame.Instance.roundsSlowed = 0;
            Console.WriteLine("The potion of speed cancels out the slow spell on you, and vice-versa.");
          }
          else
          {
            int roundsFast = MasterGame.DieRoll(DieType.d4x5);
            Console.WriteLine("For the next " + roundsFast + " rounds, you will move and attack twice as fast");
            Console.WriteLine("as normal.  (Manufacturer's note: Contains no actual amphetamines.)");
            PutInLastingEffectsOnce("haste", roundsFast);
          }
          break;
        case "potion of super-heroism":
          UsePotionOfSuperHeroism();
          break;
        case "potion of ventriloquism":
          if (MasterGame.Instance.monsters.Count > 0)
          {
            Console.WriteLine("MONSTER [with your voice]: Hi!  I'm Charly McCarthy!");
            Console.WriteLine("MONSTER [aside]: How'd I do THAT?  I don't even LIKE that language!");
            Console.WriteLine("In fact, it doesn't like that language SO much that it keeps on attacking you.");
          }
          else
          {
            Console.WriteLine("Your newfound ability to throw your voice will doubtlessly be decisive in the");
            Console.WriteLine("coming melee rounds.  Yessirree.");
          }
          break;
        case "potion of vitality":
          Console.WriteLine("You feel refreshed!  And poison-proof.");
          // Vitality lasts 50 to 80 rounds and refreshes rather than stacks.
          PutInLastingEffectsOnce(Name, 40 + 10 * MasterGame.DieRoll(DieType.d4));
          break;
        case "potion of ghast control":
        case "potion of ghost control":
        case "potion of ghoul control":
        case "potion of shadow control":
        case "potion of skeleton control":
        case "potion of spectre control":
        case "potion of wight control":
        case "potion of wraith control":
        case "potion of vampire control":
        case "potion of zombie control":
          return UsePotionOfUndeadControl();
        case "potion of water breathing":
          Console.WriteLine("You can now breathe under water!");
          Console.WriteLine("Now, if you come across a swimming pool, you won't need a snorkel!");
          // No behind the scenes effect.
          break;
      }
      return true;
    }
    #endregion

    #region Oils

    /// <summary>
    /// Oil of fiery burning lands in segment 1, and other oils take 1 plus a d4_1 roll. As with a
    /// potion, the oil is consumed and XP paid at once.
    /// </summary>
    public bool TryToUse_OilOf(out int segmentOfOccurrence)
    {
      if (Name == "oil of fiery burning")
        segmentOfOccurrence = 1;
      else
        segmentOfOccurrence = 1 + MasterGame.DieRoll(DieType.d4_1);
      if (sellingGivesXP)
        MasterGame.Instance.EarnXP(xpValueIfNotSold);
      MasterGame.Instance.magicItems.Remove(this);
      return true;
    }

    /// <summary>
    /// Oil of fiery burning damages up to six hostile monsters in list order, each with its own
    /// roll, halved on a save vs magic. A false from TakeDamage stops the loop and is returned.
    /// Other oils print flavor text chosen by stats[6], and only acid resistance records an effect.
    /// </summary>
    public bool UseForRound_OilOf()
    {
      if (Name == "oil of fiery burning")
      {
        Console.WriteLine("You hurl the vial into the midst of your enemies, where it explodes!");
        // A copy is iterated so that changes to the live list during TakeDamage cannot break the
        // loop.
        List<Monster> affected = new List<Monster>(MasterGame.Instance.monsters);
        int successes = 0;
        foreach (Monster monster in affected)
        {
          if (monster.playerCharacterFriendlyRoundsRemaining > 0)
            continue;
          int damage = MasterGame.DieRoll(DieType.d6x5);
          if (monster.SaveVsMagic(0, DamageType.Normal))
            damage /= 2;
          if (!monster.TakeDamage(damage, DamageType.Heat, 5, null, 10, null, null))
            return false;
          successes++;
          // successes counts monsters damaged, whether or not they saved, and the sixth one ends
          // the blast.
          if (successes >= 6)
            break;
        }
      }
      else  // All other oils create immunities.
      {
        if (MasterGame.Instance.stats[6] < 10)
        {
          Console.WriteLine("You rub the entire contents all over your ugly naked body while all the");
          Console.WriteLine("monsters in the dungeon look away in revulsion.  Eugh.");
        }
        else
        {
          Console.WriteLine("You rub the entire contents all over your hawt naked body while sexy music");
          Console.WriteLine("plays in the background.  Rrrrowr.");
        }
        switch (Name)
        {
          case "oil of acid resistance":
            Console.WriteLine("You are now immune to as many points of acid damage as there are minutes");
            Console.WriteLine("in a day.  (Though each damage point also reduces the duration.)");
            // Lasts 1440 rounds, keyed by the oil's name through PutInLastingEffectsOnce.
            PutInLastingEffectsOnce(Name, 1440);
            break;
        }
      }
      return true;
    }
    #endregion

  }
}
