/*
 * Moves the trail object that draws the trace selection path. It casts a ray from the camera
 * through a screen point and puts the trail where the ray meets the plane through RootTransform,
 * the plane that the transform's up vector is normal to.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class TraceSelectPresenter : MonoBehaviour
    {
        [Tooltip("The transform of the trail renderer.")]
        public Transform TrailTransform;
        [Tooltip("The trail renderer's position will be projected from this camera.")]
        public Camera ProjectionCamera;
        [Tooltip("The trail renderer's position will be projected onto the XZ plane of this transform.")]
        public Transform RootTransform;

        public bool IsActive
        {
            get { return TrailTransform.gameObject.activeSelf; }
        }

        public void SetIsActive(bool isActive)
        {
            TrailTransform.gameObject.SetActive(isActive);
        }

        public void SetScreenPosition(Vector3 screenPosition)
        {
            var cameraRay = ProjectionCamera.ScreenPointToRay(screenPosition);

            var projectionPlane = CreateProjectionPlane();
            float entryInPlane;
            projectionPlane.Raycast(cameraRay, out entryInPlane);

            // The hit point is the ray's origin plus its direction times the distance that Raycast
            // returned.
            var worldPosition = cameraRay.origin + cameraRay.direction * entryInPlane;
            TrailTransform.position = worldPosition;
        }

        private Plane CreateProjectionPlane()
        {
            // The plane is rebuilt on every call, so it follows RootTransform if that transform
            // moves or turns.
            return new Plane(RootTransform.up, RootTransform.position);
        }
    }
}
