/*
 * Base of the die state machine. Each command a die can receive is a virtual method that takes the
 * shared DieContext. By default every command except FixedUpdate throws InvalidOperationException
 * naming the current state. Subclasses override only the commands their state accepts, so a call
 * in the wrong order, such as EndLifting while rolling, fails loudly instead of doing nothing.
 * FixedUpdate does nothing by default.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public abstract class DieState
    {
        /// <summary>
        /// DieFacade calls this every physics step, so a state with nothing to animate need not
        /// override it.
        /// </summary>
        public virtual void FixedUpdate(DieContext context, float deltaTime) { }

        public virtual void Spawn(DieContext context, DieSpawnInfo spawnInfo)
        {
            throw new InvalidOperationException($"Spawn is not valid in {context.CurrentStateCode} state");
        }

        public virtual void Despawn(DieContext context)
        {
            throw new InvalidOperationException($"Despawn is not valid in {context.CurrentStateCode} state");
        }

        public virtual void Roll(DieContext context, Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 angularVelocity)
        {
            throw new InvalidOperationException($"Roll is not valid in {context.CurrentStateCode} state");
        }

        public virtual void EndRolling(DieContext context, Vector3 position, float duration, DieAligningMode mode)
        {
            throw new InvalidOperationException($"EndRolling is not valid in {context.CurrentStateCode} state");
        }

        /// <summary>
        /// Realign works only in states that override it, and neither DieLiftingState nor
        /// DieRollingState does.
        /// </summary>
        public virtual void Realign(DieContext context, Vector3 finalPosition, float duration, DieAligningMode mode)
        {
            throw new InvalidOperationException($"Realign is not valid in {context.CurrentStateCode} state");
        }

        public virtual void ModifyResult(DieContext context, int resultFace, float duration, DieAligningMode mode)
        {
            throw new InvalidOperationException($"ModifyResult is not valid in {context.CurrentStateCode} state");
        }

        public virtual void Lift(DieContext context, Vector3 position)
        {
            throw new InvalidOperationException($"Lift is not valid in {context.CurrentStateCode} state");
        }

        public virtual void EndLifting(DieContext context, Vector3 position, float duration, DieAligningMode mode)
        {
            throw new InvalidOperationException($"EndLifting is not valid in {context.CurrentStateCode} state");
        }

        public virtual void Reposition(DieContext context, Vector3 position)
        {
            throw new InvalidOperationException($"Reposition is not valid in {context.CurrentStateCode} state");
        }
    }
}
