/*
 * Drives the scene's dice roller directly, with no button clicks, and checks its answers through
 * the dice left on the table and the DiceLimit dialog. Each test starts the app, reads the
 * roller's MaxDiceCount, and lets simulated time pass so that spawns and rolls can settle.
 */
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine.StandIn;
using Xunit;

namespace DiceApp.Tests
{
    // The scene's DiceRollerPresenter, driven directly: its failures and its pools' limits.
    public class DiceRollerTests : SceneTest
    {
        [Fact]
        public void RollerRefusesDiceWhileRollingAndAllOfThemPastTheLimit()
        {
            StartApp();
            var roller = Config.DiceRollerPresenter;
            int max = roller.MaxDiceCount;
            roller.SpawnDice(Enumerable.Repeat(DieType.D6, max - 1));
            Driver.RunSeconds(0.5f);
            Assert.Equal(max - 1, Dice.Count);

            // While the dice roll, a new die is refused without a word: the count stays the same
            // and the limit dialog stays hidden.
            roller.Roll();
            roller.SpawnDice(new[] { DieType.D20 });
            Driver.RunSeconds(3f);
            Assert.Equal(max - 1, Dice.Count);
            Assert.False(IsActive("Canvas/DiceLimit"));

            // With max - 1 dice settled, two more would make max + 1, so both are refused and the
            // limit dialog opens. For example, with a limit of 10, 9 + 2 = 11.
            roller.SpawnDice(new[] { DieType.D20, DieType.D20 });
            Driver.RunSeconds(0.5f);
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

            // Despawning starts the fade-out, and the max new D6s arrive within the same half
            // second. Distinct Ids show that no presenter is handed out twice while the pool is
            // short.
            roller.DespawnDice();
            roller.SpawnDice(Enumerable.Repeat(DieType.D6, max));
            Driver.RunSeconds(0.5f);

            Assert.Equal(max, Dice.Count);
            Assert.Equal(max, Dice.Select(die => die.Id).Distinct().Count());
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Aligning, die.CurrentState));
        }
    }
}
