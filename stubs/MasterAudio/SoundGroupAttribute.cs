// Stand-in for Master Audio's DarkTonic.MasterAudio.SoundGroupAttribute: marks a string field as naming a sound
// group (Unity's editor shows a picker for it). Does nothing here.
namespace DarkTonic.MasterAudio
{
    public class SoundGroupAttribute : UnityEngine.PropertyAttribute
    {
    }
}
