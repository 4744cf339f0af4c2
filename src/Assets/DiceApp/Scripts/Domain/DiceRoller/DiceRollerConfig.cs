/*
 * Serializable tuning values for the dice roller, editable in the Unity inspector. They cover the
 * dice limit, the durations of rolling, aligning and falling, the throw's start height and its
 * horizontal, vertical and angular speeds, and the nested settings that govern where dice rest on
 * the table.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    [Serializable]
    public class DiceRollerConfig
    {
        [Tooltip("Maximum number of dice on the table.")]
        public int MaxDiceCount = 30;

        [Tooltip("Duration in seconds of the physical roll before the dice are resolved.")]
        public float RollDuration = 2f;

        [Tooltip("Duration in seconds of the alignment after a roll or a modified result.")]
        public float ResolvingDuration = 0.25f;

        [Tooltip("Duration in seconds of the fall of a spawned or dropped die.")]
        public float FallingDuration = 0.25f;

        [Tooltip("Height above the table from which the dice are thrown.")]
        public float ThrowStartingHeight = 2f;

        public float ThrowHorizontalSpeed = 4f;

        public float ThrowVerticalSpeed = 2f;

        [Tooltip("Angular speed in radians per second.")]
        public float ThrowAngularSpeed = 20f;

        public PositionSolverSettings PositionSolverSettings;
    }
}
