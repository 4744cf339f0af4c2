/*
 * Ends a lift: the held die falls from where it was released, every die realigns along the falling
 * curve, and the roller returns to Aligning.
 */
namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerLiftingState : DiceRollerState
    {
        public override void EndLiftingDie(DiceRollerContext context)
        {
            context.LiftedDie.EndLifting(context.LiftedDie.Position, context.Config.FallingDuration, Die.DieAligningMode.Accelerating);
            context.LiftedDie = null;

            context.RealignAllDiceFalling();

            context.ChangeState(DiceRollerStateCode.Aligning);
        }
    }
}
