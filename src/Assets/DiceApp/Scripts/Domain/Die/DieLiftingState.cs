/*
 * State of a die being lifted. Reposition moves the die at once to the given point. EndLifting
 * sets up a timed move to the drop point and then switches to aligning.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieLiftingState : DieState
    {
        public override void Reposition(DieContext context, Vector3 position)
        {
            context.Position = position;
        }

        public override void EndLifting(DieContext context, Vector3 position, float duration, DieAligningMode mode)
        {
            context.MovingInitialPosition = context.Position;
            context.MovingFinalPosition = position;
            context.MovingTime = 0f;
            context.MovingDuration = duration;

            // The die keeps its rotation while it falls.
            context.RotatingInitialRotation = context.Rotation;
            context.RotatingFinalRotation = context.Rotation;
            context.RotatingTime = 0f;
            context.RotatingDuration = duration;

            context.AligningMode = mode;
            // Marks this aligning pass as a drop rather than a roll result. The rolling state sets
            // this flag back to false.
            context.WasDropped = true;

            context.ChangeState(DieStateCode.Aligning);
        }
    }
}
