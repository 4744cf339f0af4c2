// Stand-in for Unity's UnityEngine.KeyCode: key identifiers (only the one the project uses, with Unity's value).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
