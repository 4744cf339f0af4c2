/*
 * State of a die in flight. Its only command, EndRolling, stops and freezes the die and takes the
 * face pointing most nearly up as the result. It then schedules a timed move and turn that bring
 * that face fully up, and switches to aligning.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieRollingState : DieState
    {
        public override void EndRolling(DieContext context, Vector3 position, float duration, DieAligningMode mode)
        {
            context.Velocity = Vector3.zero;
            context.AngularVelocity = Vector3.zero;
            context.IsLocked = true;

            // The face pointing most nearly up is the result.
            context.ResultFace = context.GetTopmostFaceIndex();

            context.MovingInitialPosition = context.Position;
            context.MovingFinalPosition = position;
            context.MovingTime = 0f;
            context.MovingDuration = duration;

            // The turn starts from the tilted pose where physics left the die and ends at the flat
            // face-up rotation.
            context.RotatingInitialRotation = context.Rotation;
            context.RotatingFinalRotation = context.GetRotationWithFaceUp(context.ResultFace);
            context.RotatingTime = 0f;
            context.RotatingDuration = duration;

            context.AligningMode = mode;
            context.WasDropped = false;

            context.ChangeState(DieStateCode.Aligning);
        }
    }
}
