/*
 * Drives a resting die: on each physics step it moves position and rotation toward their targets,
 * while Realign and ModifyResult set new targets, and Roll or Lift hand the die to another state.
 * Movement and rotation keep separate timers and durations but share one AligningMode. The last
 * Realign or ModifyResult call therefore sets the curve for both.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieAligningState : DieState
    {
        public override void FixedUpdate(DieContext context, float deltaTime)
        {
            context.MovingTime += deltaTime;
            context.RotatingTime += deltaTime;

            // Apply movement interpolation for aligning
            float movingParameter = ApplyCurve(context.MovingTime / context.MovingDuration, context.AligningMode);
            context.Position = Vector3.Lerp(context.MovingInitialPosition, context.MovingFinalPosition, movingParameter);

            // Apply rotational interpolation for aligning
            float rotatingParameter = ApplyCurve(context.RotatingTime / context.RotatingDuration, context.AligningMode);
            context.Rotation = Quaternion.Slerp(context.RotatingInitialRotation, context.RotatingFinalRotation, rotatingParameter);

            // A freshly spawned die fires one landing event, with a null Collision, once its
            // movement parameter exceeds 1, then clears the flag; with the zero duration set at
            // spawn this happens on the first step.
            if (context.WasDropped)
            {
                if (movingParameter > 1f)
                {
                    context.CollisionEnterSignal.Fire(null);

                    context.WasDropped = false;
                }
            }
        }

        public override void Despawn(DieContext context)
        {
            // Clearing listeners means the next spawn of this die starts without the previous
            // subscribers.
            context.CollisionEnterSignal.ClearActions();
            context.ChangeState(DieStateCode.Despawned);
        }

        public override void Roll(DieContext context, Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 angularVelocity)
        {
            context.Position = position;
            context.Rotation = rotation;
            context.Velocity = velocity;
            context.AngularVelocity = angularVelocity;

            context.IsExplodable = false;
            context.IsLocked = false;
            // -1 marks that no face is chosen, and GetFaceResultSet returns an empty set for it.
            context.ResultFace = -1;

            context.ChangeState(DieStateCode.Rolling);
        }

        public override void Realign(DieContext context, Vector3 finalPosition, float duration, DieAligningMode mode)
        {
            context.MovingInitialPosition = context.Position;
            context.MovingFinalPosition = finalPosition;
            context.MovingTime = 0f;
            context.MovingDuration = duration;
            context.AligningMode = mode;
        }

        public override void ModifyResult(DieContext context, int resultFace, float duration, DieAligningMode mode)
        {
            context.ResultFace = resultFace;
            context.RotatingInitialRotation = context.Rotation;
            context.RotatingFinalRotation = context.GetRotationWithFaceUp(resultFace);
            context.RotatingTime = 0f;
            context.RotatingDuration = duration;
            context.AligningMode = mode;
            // Cancels any pending landing event, so a die modified right after spawning never
            // fires it.
            context.WasDropped = false;
        }

        public override void Lift(DieContext context, Vector3 position)
        {
            // Snaps to the targets first, so a lift cuts any motion short at its intended end
            // pose; zero durations keep any later interpolation at those targets.
            context.Position = context.MovingFinalPosition;
            context.Rotation = context.RotatingFinalRotation;
            context.MovingDuration = 0f;
            context.RotatingDuration = 0f;

            context.ChangeState(DieStateCode.Lifting);
        }

        private float ApplyCurve(float value, DieAligningMode mode)
        {
            if (mode == DieAligningMode.Accelerating)
            {
                // Quadratic function
                return value * value;
            }

            return value;
        }
    }
}
