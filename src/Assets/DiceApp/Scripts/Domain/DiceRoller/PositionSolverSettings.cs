/*
 * Placement limits for resting dice, in the roller's local space. They set an X/Z rectangle for
 * the die centres, the height of a resting centre, the minimum spacing between centres, and how
 * many passes push overlapping dice apart.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    [Serializable]
    public class PositionSolverSettings
    {
        [Tooltip("Table area (local to the dice roller) in which the dice centres are kept.")]
        public float MinX = -2.5f;
        public float MaxX = 2.5f;
        public float MinZ = -4.5f;
        public float MaxZ = 4.5f;

        [Tooltip("Local height of a die's centre when it rests on the table.")]
        public float RestHeight = 0.5f;

        [Tooltip("Minimum distance between the centres of two dice.")]
        public float DieWidth = 1f;

        [Tooltip("Number of relaxation passes pushing overlapping dice apart.")]
        public int RelaxationIterations = 32;
    }
}
