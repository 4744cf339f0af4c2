/*
 * Codes for each sound effect the app plays, from UI actions to dice hitting other dice or walls.
 */
namespace Assets.DiceApp.Scripts.Metadata.SoundPack
{
    public enum SoundCode
    {
        Start,
        Show,
        Hide,
        ChangeToggle,
        ChooseGame,
        AddDie,
        RemoveDie,
        RollDice,
        SelectDie,
        DeselectDie,
        ExplodeDice,
        ModifyResult,
        CreatePreset,
        DeletePreset,
        Button,
        CollideWithDie,
        CollideWithWall
    }
}
