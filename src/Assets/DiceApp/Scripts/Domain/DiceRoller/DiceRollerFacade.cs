/*
 * Exposes a dice roller as a Unity component. Queries read the context directly, while every die
 * operation and each physics tick go to the context's current state, which decides whether the
 * call acts or throws. Construct must run before any other member, since every member reads the
 * context it stores.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerFacade : MonoBehaviour
    {
        private DiceRollerContext context;

        public void Construct(DiceRollerContext context)
        {
            this.context = context;
        }

        public ReadOnlyCollection<DieId> DieIds => context.DieIds;
        public DiceRollerStateCode CurrentState => context.CurrentStateCode;
        public int MaxDiceCount => context.Config.MaxDiceCount;

        public IReadOnlyDieResultSet GetResultSetFor(DieId dieId)
        {
            DieFacade die = context.GetDie(dieId);
            return die.GetResultSet();
        }

        /// <summary>
        /// The output is cleared first, then each die's result set is added in the order of dieIds,
        /// so the caller's set ends up describing exactly these dice.
        /// </summary>
        public void CopyResultSetsFor(IList<DieId> dieIds, DieResultSet output)
        {
            output.Clear();

            for (int i = 0; i < dieIds.Count; i++)
            {
                DieFacade die = context.GetDie(dieIds[i]);
                output.Add(die.GetResultSet());
            }
        }

        public void FixedUpdate()
        {
            // Unity calls this on each physics step; the state receives the fixed step length, so
            // time-based states such as rolling advance in fixed increments.
            context.CurrentState.FixedUpdate(context, Time.fixedDeltaTime);
        }

        public DieId SpawnDie(DieType dieType, Vector3 position, Quaternion rotation)
        {
            return context.CurrentState.SpawnDie(context, dieType, position, rotation);
        }

        public void DespawnDie(DieId dieId)
        {
            context.CurrentState.DespawnDie(context, dieId);
        }

        public void RollDice(IEnumerable<DieId> dieIds)
        {
            context.CurrentState.RollDice(context, dieIds);
        }

        public void EndRolling()
        {
            context.CurrentState.EndRolling(context);
        }

        public void ExplodeAndRollDice(IEnumerable<DieId> dieIds)
        {
            context.CurrentState.ExplodeAndRoll(context, dieIds);
        }

        public void ModifyResult(DieId dieId, int resultFace)
        {
            context.CurrentState.ModifyResult(context, dieId, resultFace);
        }

        public void LiftDie(DieId dieId, Vector3 position)
        {
            context.CurrentState.LiftDie(context, dieId, position);
        }

        public void EndLifting()
        {
            context.CurrentState.EndLiftingDie(context);
        }

        /// <summary>
        /// GetDie, GetResultSetFor and AddCapacity bypass the state machine and work in any state.
        /// </summary>
        public DieFacade GetDie(DieId dieId)
        {
            return context.GetDie(dieId);
        }

        public void AddCapacity(DieType dieType, int capacity)
        {
            context.AddCapacity(dieType, capacity);
        }
    }
}
