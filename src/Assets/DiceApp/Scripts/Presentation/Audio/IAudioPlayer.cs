/*
 * Plays the sound effect named by a code.
 */
using Assets.DiceApp.Scripts.Metadata.SoundPack;

namespace Assets.DiceApp.Scripts.Presentation.Audio
{
    public interface IAudioPlayer
    {
        void PlaySound(SoundCode soundCode);
    }
}
