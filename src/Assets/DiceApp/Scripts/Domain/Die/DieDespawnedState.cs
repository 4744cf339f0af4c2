/*
 * Brings a despawned die back: it takes the spawn id and pose, then turns it so the face already
 * closest to up lies exactly up. It locks physics and enters Aligning with its targets equal to
 * the current pose.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieDespawnedState : DieState
    {
        public override void Spawn(DieContext context, DieSpawnInfo spawnInfo)
        {
            context.Id = spawnInfo.Id;
            context.Position = spawnInfo.Position;
            context.Rotation = spawnInfo.Rotation;

            context.Velocity = Vector3.zero;
            context.AngularVelocity = Vector3.zero;

            context.ResultFace = context.GetTopmostFaceIndex();

            context.Rotation = context.GetRotationWithFaceUp(context.ResultFace);
            context.IsExplodable = false;
            context.IsSelected = false;
            context.IsLocked = true;

            context.MovingInitialPosition = spawnInfo.Position;
            context.MovingFinalPosition = spawnInfo.Position;
            context.MovingTime = 0f;
            context.MovingDuration = 0f;

            context.RotatingInitialRotation = context.Rotation;
            context.RotatingFinalRotation = context.Rotation;
            context.RotatingTime = 0f;
            context.RotatingDuration = 0f;

            // With zero durations, the aligning state's first step gives an infinite parameter, so
            // this landing event fires on that step.
            context.WasDropped = true;

            context.ChangeState(DieStateCode.Aligning);
        }
    }
}
