/*
 * A dice roller state whose methods mostly forward to the shared DiceRollerContext. Spawning,
 * despawning and changing a result leave the state as it is. Rolling or exploding dice resets the
 * rolling timer and moves to Rolling, and lifting a die records it and moves to Lifting.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerAligningState : DiceRollerState
    {
        public override DieId SpawnDie(DiceRollerContext context, DieType dieType, Vector3 position, Quaternion rotation)
        {
            // After spawning, every die is realigned, so the new die takes its place among the
            // others.
            DieId dieId = context.SpawnDie(dieType, position, rotation);

            // The new die falls into place beside the others.
            context.RealignAllDiceFalling();

            return dieId;
        }

        public override void DespawnDie(DiceRollerContext context, DieId dieId)
        {
            context.DespawnDie(dieId);
        }

        public override void ModifyResult(DiceRollerContext context, DieId dieId, int resultFace)
        {
            context.ModifyResult(dieId, resultFace);
        }

        public override void RollDice(DiceRollerContext context, IEnumerable<DieId> dice)
        {
            // The set is enumerated once. An empty set still resets the timer and moves to
            // Rolling.
            foreach (DieId dieId in dice)
            {
                context.RollDie(dieId);
            }

            // The timer is reset before the state change, so Rolling counts from zero.
            context.RollingTime = 0f;
            context.ChangeState(DiceRollerStateCode.Rolling);
        }

        public override void ExplodeAndRoll(DiceRollerContext context, IEnumerable<DieId> dice)
        {
            foreach (DieId dieId in dice)
            {
                context.ExplodeAndRollDie(dieId);
            }

            context.RollingTime = 0f;
            context.ChangeState(DiceRollerStateCode.Rolling);
        }

        public override void LiftDie(DiceRollerContext context, DieId dieId, Vector3 position)
        {
            DieFacade die = context.GetDie(dieId);

            die.Lift(position);
            // The lifted die is stored before the change, so the Lifting state can find it in the
            // context.
            context.LiftedDie = die;

            context.ChangeState(DiceRollerStateCode.Lifting);
        }
    }
}
