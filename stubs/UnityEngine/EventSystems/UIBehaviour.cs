// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI components.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        // Whether the component is enabled on an object active in the scene (a prefab asset's components are not).
        public virtual bool IsActive()
        {
            return isActiveAndEnabled && !gameObject.IsAsset;
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
    }
}
