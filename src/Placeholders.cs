using System;

namespace HUtMSiTaPOttNR
{
    /// <summary>
    /// Members that the game calls and that were never written. Each stands here, throwing, until
    /// its issue writes it; this file goes with the last of them.
    /// </summary>
    public partial class MasterGame
    {
        // Starting a hero (issue 3)

        // The dungeon and the fight (issue 4)

        // Turning undead (issue 5)

        // Magic-user spells of level 7 (issue 6)

        // Magic-user spells of level 8 (issue 7)

        // Magic-user spells of level 9 (issue 8)
        public bool Cast_BigbysCrushingHand (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Crystalbrittle (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_EnergyDrain (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Imprisonment (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MeteorSwarm (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MordenkainensDisjunction (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PowerWordKill (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PrismaticSphere (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_ShapeChange (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_TemporalStasis (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_TimeStop (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Wish (Spell spell) { throw new NotImplementedException (); }
    }
}
