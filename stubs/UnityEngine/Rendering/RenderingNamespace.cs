// Stand-in for Unity's UnityEngine.Rendering namespace: src/ imports it (DieFadeEffect) without using any of its
// types; this one real enum of it (its values left out) lets the import
// resolve. Nothing reads it.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
    }
}
