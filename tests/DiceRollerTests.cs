using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine.StandIn;
using Xunit;

namespace DiceApp.Tests
{
    // The scene's DiceRollerPresenter, driven directly: its failures and its pools' limits.
    public class DiceRollerTests : SceneTest
    {
        // Listens to the failure signal the composition root gave the presenter.
        private static List<DiceRollerFailureCode> RecordFailures()
        {
            var field = typeof(DiceRollerPresenter).GetField("diceRollerFailedSignal", BindingFlags.NonPublic | BindingFlags.Instance);
            var failures = new List<DiceRollerFailureCode>();
            ((Signal<DiceRollerFailureCode>)field.GetValue(Config.DiceRollerPresenter)).AddAction(failures.Add);
            return failures;
        }

        [Fact]
        public void RollerRefusesDiceWhileRollingAndAllOfThemPastTheLimit()
        {
            StartApp();
            var roller = Config.DiceRollerPresenter;
            var failures = RecordFailures();
            int max = roller.MaxDiceCount;
            roller.SpawnDice(Enumerable.Repeat(DieType.D6, max - 1));
            Driver.RunSeconds(0.5f);
            Assert.Equal(max - 1, Dice.Count);
            Assert.Empty(failures);

            roller.Roll();
            roller.SpawnDice(new[] { DieType.D20 });
            roller.Roll();
            Assert.Equal(new[] { DiceRollerFailureCode.InvalidState, DiceRollerFailureCode.InvalidState }, failures);
            Driver.RunSeconds(3f);
            Assert.Equal(max - 1, Dice.Count);
            Assert.False(IsActive("Canvas/DiceLimit"));

            roller.SpawnDice(new[] { DieType.D20, DieType.D20 });
            Driver.RunSeconds(0.5f);
            Assert.Equal(DiceRollerFailureCode.DiceLimitReached, failures.Last());
            Assert.Equal(max - 1, Dice.Count);
            Assert.True(IsActive("Canvas/DiceLimit"));
        }

        [Fact]
        public void DiceAddedWhileOthersFadeOutTakeOverFadingPresentersOfTheirTypeWhenThePoolIsEmpty()
        {
            StartApp();
            var roller = Config.DiceRollerPresenter;
            int max = roller.MaxDiceCount;
            // The D20 fades out last: it must not be the one given up for a D6.
            roller.SpawnDice(Enumerable.Repeat(DieType.D6, max - 1).Append(DieType.D20));
            Driver.RunSeconds(0.5f);

            roller.DespawnDice();
            roller.SpawnDice(Enumerable.Repeat(DieType.D6, max));
            Driver.RunSeconds(0.5f);

            Assert.Equal(max, Dice.Count);
            Assert.Equal(max, Dice.Select(die => die.Id).Distinct().Count());
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Aligning, die.CurrentState));
        }
    }
}
