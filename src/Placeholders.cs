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
    }
}
