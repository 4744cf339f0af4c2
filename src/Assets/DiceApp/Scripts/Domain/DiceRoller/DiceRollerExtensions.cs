/*
 * Answers, without side effects, whether a dice roller operation may be called now. Callers can
 * check first instead of letting the facade forward to a state whose default throws
 * InvalidOperationException. Most checks compare the roller's current state code; the rest count
 * dice against MaxDiceCount or inspect dice by id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public static class DiceRollerExtensions
    {
        public static bool CanSpawnDie(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanDespawnDie(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanModifyResult(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanRollDice(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanExplodeAndRollDice(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanEndRolling(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Rolling;
        }

        public static bool CanLiftDie(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Aligning;
        }

        public static bool CanEndLifting(this DiceRollerFacade diceRoller)
        {
            return diceRoller.CurrentState == DiceRollerStateCode.Lifting;
        }

        public static bool HasAvailableDice(this DiceRollerFacade diceRoller, int spawnCount)
        {
            // Counts existing plus requested dice: with 8 dice and a maximum of 10, spawning 2
            // gives 10 <= 10, true, while spawning 3 gives false.
            return diceRoller.DieIds.Count + spawnCount <= diceRoller.MaxDiceCount;
        }

        public static bool AreDiceExplodable(this DiceRollerFacade diceRoller, IEnumerable<DieId> dieIds)
        {
            // An empty id sequence yields true, since All holds vacuously.
            return dieIds.All(dieId => diceRoller.GetDie(dieId).IsExplodable);
        }

        public static bool AreDiceSameType(this DiceRollerFacade diceRoller, IEnumerable<DieId> dieIds)
        {
            // First() throws InvalidOperationException on an empty sequence, and the ids are
            // enumerated twice, so a lazy sequence is evaluated twice.
            DieType firstDieType = diceRoller.GetDie(dieIds.First()).DieType;
            return dieIds.All(dieId => diceRoller.GetDie(dieId).DieType == firstDieType);
        }
    }
}
