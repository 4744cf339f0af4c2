using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DicePositionSolution
    {
        public DicePositionSolution(List<Vector3> positions)
        {
            Positions = positions;
        }

        // The adjusted positions, in the order of the given positions.
        public List<Vector3> Positions { get; private set; }
    }
}
