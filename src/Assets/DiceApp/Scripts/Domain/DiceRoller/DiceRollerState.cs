/*
 * Base of the roller's state machine. Each operation by default throws an
 * InvalidOperationException that names the operation and the current state code, so a subclass
 * permits an operation only by overriding it. State objects hold no data of their own: all
 * per-roller data lives in the DiceRollerContext passed to each call, and one instance per state
 * is shared through the context's dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public abstract class DiceRollerState
    {
        /// <summary>
        /// The facade calls this on every physics step; by default a state does nothing over time.
        /// </summary>
        public virtual void FixedUpdate(DiceRollerContext context, float deltaTime) { }

        public virtual DieId SpawnDie(DiceRollerContext context, DieType dieType, Vector3 position, Quaternion rotation)
        {
            // Throwing instead of ignoring keeps an illegal call visible; the DiceRollerExtensions
            // checks let callers avoid it.
            throw new InvalidOperationException($"SpawnDie is not valid in {context.CurrentStateCode} state");
        }

        public virtual void DespawnDie(DiceRollerContext context, DieId dieId)
        {
            throw new InvalidOperationException($"DespawnDie is not valid in {context.CurrentStateCode} state");
        }

        public virtual void ModifyResult(DiceRollerContext context, DieId dieId, int resultFace)
        {
            throw new InvalidOperationException($"ModifyResult is not valid in {context.CurrentStateCode} state");
        }

        public virtual void RollDice(DiceRollerContext context, IEnumerable<DieId> dice)
        {
            throw new InvalidOperationException($"RollDice is not valid in {context.CurrentStateCode} state");
        }

        public virtual void EndRolling(DiceRollerContext context)
        {
            throw new InvalidOperationException($"EndRolling is not valid in {context.CurrentStateCode} state");
        }

        public virtual void ExplodeAndRoll(DiceRollerContext context, IEnumerable<DieId> dice)
        {
            throw new InvalidOperationException($"ExplodeAndRoll is not valid in {context.CurrentStateCode} state");
        }

        public virtual void LiftDie(DiceRollerContext context, DieId dieId, Vector3 position)
        {
            throw new InvalidOperationException($"LiftDie is not valid in {context.CurrentStateCode} state");
        }

        public virtual void EndLiftingDie(DiceRollerContext context)
        {
            throw new InvalidOperationException($"EndLiftingDie is not valid in {context.CurrentStateCode} state");
        }
    }
}
