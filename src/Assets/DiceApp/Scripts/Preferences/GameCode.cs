/*
 * Dice games a user can choose between.
 */
namespace Assets.DiceApp.Scripts.Preferences
{
    public enum GameCode
    {
        ExampleDice,
        Genesys
    }
}
