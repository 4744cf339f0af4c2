// Stand-in for Unity's UnityEngine.Camera, fixed as the app's view: orthographic, looking straight down (-y) from
// its position onto a 1080 x 1920 pixel screen, screen x along world +x and screen y along world +z, the screen's
// centre (540, 960) over the camera's x and z, orthographicSize world units from the centre to the top edge.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const int ScreenWidth = 1080;
        private const int ScreenHeight = 1920;

        [SerializeField]
        private float m_OrthographicSize = 5f;

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // The downward ray through the screen point (z of the point is not used).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 cameraPosition = transform.position;
            float worldPerPixel = WorldUnitsPerPixel();
            var origin = new Vector3(
                cameraPosition.x + (position.x - ScreenWidth / 2f) * worldPerPixel,
                cameraPosition.y,
                cameraPosition.z + (position.y - ScreenHeight / 2f) * worldPerPixel);
            return new Ray(origin, Vector3.down);
        }

        // The screen point over a world position; z = how far below the camera it lies.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cameraPosition = transform.position;
            float worldPerPixel = WorldUnitsPerPixel();
            return new Vector3(
                ScreenWidth / 2f + (position.x - cameraPosition.x) / worldPerPixel,
                ScreenHeight / 2f + (position.z - cameraPosition.z) / worldPerPixel,
                cameraPosition.y - position.y);
        }

        private float WorldUnitsPerPixel()
        {
            return 2f * m_OrthographicSize / ScreenHeight;
        }
    }
}
