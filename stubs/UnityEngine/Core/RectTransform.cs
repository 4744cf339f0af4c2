// Stand-in for Unity's UnityEngine.RectTransform: a UI Transform with a size. Anchors are taken as centred on the
// parent, so anchoredPosition is the local x/y position; rect is the size around its centre.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                return new Rect(-0.5f * size.x, -0.5f * size.y, size.x, size.y);
            }
        }
    }
}
