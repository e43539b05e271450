using System;

namespace HUtMSiTaPOttNR
{
    /** A "master adventure" levels as a group. */
    public partial class MasterGame
    {
        /**
         * Look up an armor type by name in the master list.
         */
        private ArmorCatalogEntry FindArmorTypeByName(String name)
        {
            // The first entry whose name matches wins; duplicates later in the catalog are never
            // returned.
            foreach (ArmorCatalogEntry entry in armorCatalog) {
                if (entry.name == name)  return entry;
            }
            // A null result means no entry matched.
            return null;
        }

        /**
         * Applying the DMG size probabilities, pick a size of found
         * magic armor to encounter.
         */
        public ArmorSize PickRandomArmorSize()
        {
            // Next's upper bound is exclusive, so roll is 1..100 and the bands give 65%, 20%, 10%
            // and 5%.
            int roll = rnd.Next(1, 101);
            if (roll <= 65)
                return ArmorSize.ManSized;
            else if (roll <= 85)
                return ArmorSize.ElfSized;
            else if (roll <= 95)
                return ArmorSize.DwarfSized;
            else
                return ArmorSize.GnomeOrHalflingSized;
        }

        /**
         * Return the name of an armor size.
         */
        public static String ArmorSizeName(ArmorSize size)
        {
            switch (size) {
            case ArmorSize.ManSized:
                return "man-sized";
            case ArmorSize.ElfSized:
                return "elf-sized";
            case ArmorSize.DwarfSized:
                return "dwarf-sized";
            case ArmorSize.GnomeOrHalflingSized:
                return "gnome- or halfling-sized";
            default:
                // Values outside the enum give an empty name rather than an exception.
                return String.Empty;
            }
        }

        /**
         * Find the appropriate size of armor for a member of the AD&D race
         * passed in.
         */
        public static ArmorSize ArmorSizeForRace(CharRace cr)
        {
            switch (cr) {
            case CharRace.Dwarf:
                return ArmorSize.DwarfSized;
            case CharRace.Elf:
                return ArmorSize.ElfSized;
            case CharRace.Gnome:
            case CharRace.Halfling:
                return ArmorSize.GnomeOrHalflingSized;
            default:
                // Any race not listed, including human, falls back to man-sized.
                return ArmorSize.ManSized;
            }
        }

        /**
         * Indicate whether the party contains any players who are allowed to
         * wear this type of armor.  This is true iff the party has an active
         * member who can wear the armor, and either no member has retired
         * or every active member can wear it.  If isMagic is true, barbarians
         * below level 5 cannot wear it, and an exception is made for bards
         * to wear enchanted armor.
         */
        private Boolean CanWear(ArmorCatalogEntry entry, Boolean isMagic)
        {
            Boolean found_one_active_char = false;
            Boolean found_problem = false;
            Boolean exists_retired_char = false;

            foreach (CharClassInfo member in classes) {
                if (member.retired) {
                    exists_retired_char = true;
                }

                if (member.abilitiesUsable) {
                    Boolean found = false;
                    foreach (CharClass cc in entry.classesAllowed) {
                        if (cc == member.char_class) {
                            found = true;
                            break;
                        }
                    }

                    // && binds tighter than ||, so this reads (barbarian-level rule && class
                    // allowed) || (bard exception). A bard passes through the bard exception when
                    // the armor is magic and flagged, even if Bard is absent from classesAllowed.
                    if ((member.char_class != CharClass.Barbarian ||
                         !isMagic ||
                         !(member.level < 5)) &&
                        found ||
                        isMagic && member.char_class == CharClass.Bard &&
                        entry.wearableByBardsIfMagic) {
                        found_one_active_char = true;
                        continue;
                    }

                    // Only members with usable abilities are judged; a member without them counts
                    // neither as a wearer nor as a problem.
                    found_problem = true;
                }
            }

            // Problems matter only when some member is retired. With no usable member the result
            // is false, even if the class list is empty.
            return found_one_active_char &&
                (!exists_retired_char || !found_problem);
        }
    }
}
