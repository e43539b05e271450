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
        public bool Cast_LimitedWish (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MassInvisibility (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MonsterSummoningV (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MordenkainensMagnificentMansion (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MordenkainensSword (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PhaseDoor (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PowerWordStun (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_ReverseGravity (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Sequester (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Simulacrum (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Statue (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_TeleportWithoutError (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Vanish (Spell spell) { throw new NotImplementedException (); }

        // Magic-user spells of level 8 (issue 7)
        public bool Cast_AntipathySympathy (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_BigbysClenchedFist (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Binding (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Clone (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Demand (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Glassteel (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_IncendiaryCloud (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MassCharm (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MindBlank (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_MonsterSummoningVI (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_OtilukesTelekineticSphere (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_OttosIrresistibleDance (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PolymorphAnyObject (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_PowerWordBlind (Spell spell) { throw new NotImplementedException (); }
        public bool Cast_Sink (Spell spell) { throw new NotImplementedException (); }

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
