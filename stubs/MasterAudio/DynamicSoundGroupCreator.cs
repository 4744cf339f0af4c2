// Stand-in for Master Audio's DarkTonic.MasterAudio.DynamicSoundGroupCreator: the component a sound list prefab
// carries to bring its sound groups into a scene. Here it holds nothing: MasterAudio plays any group by name.
namespace DarkTonic.MasterAudio
{
    public class DynamicSoundGroupCreator : UnityEngine.MonoBehaviour
    {
    }
}
