/*
 * Outcomes of validating a preset: Valid or the reason it fails.
 */
namespace Assets.DiceApp.Scripts.Preferences
{
    public enum PresetValidationResult
    {
        Valid,
        NoAvailablePresets,
        NameIsEmpty,
        NameIsTooLong,
        ContainsNoDice
    }
}
