/*
 * Lets a throw run for Config.RollDuration of accumulated fixed time, then settles every die,
 * realigns the layout and returns to Aligning.
 */
using Assets.DiceApp.Scripts.Domain.Die;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerRollingState : DiceRollerState
    {
        public override void FixedUpdate(DiceRollerContext context, float deltaTime)
        {
            context.RollingTime += deltaTime;
            // The test is strictly greater: with RollDuration 3 and 0.02-second steps, the roll
            // ends after about 150 steps.
            if (context.RollingTime > context.Config.RollDuration)
            {
                EndRolling(context);
            }
        }

        public override void EndRolling(DiceRollerContext context)
        {
            foreach (DieId dieId in context.DieIds)
            {
                context.EndRollingDie(dieId);
            }

            context.RealignAllDiceResolving();

            context.ChangeState(DiceRollerStateCode.Aligning);
        }
    }
}
