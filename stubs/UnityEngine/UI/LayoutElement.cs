// Stand-in for Unity's UnityEngine.UI.LayoutElement: a marker for layout groups; no layout is computed here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
    }
}
