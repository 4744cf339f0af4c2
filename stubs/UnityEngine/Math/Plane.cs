// Stand-in for Unity's UnityEngine.Plane: an infinite plane (unit normal and distance from the origin) and ray casts onto it.
using System;

namespace UnityEngine
{
    public struct Plane
    {
        private Vector3 planeNormal;
        private float planeDistance;

        // The plane through inPoint facing inNormal.
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            this.planeNormal = inNormal.normalized;
            this.planeDistance = -Vector3.Dot(this.planeNormal, inPoint);
        }

        // enter = the distance along the ray to the plane. False, with enter 0, when the ray runs parallel to the plane;
        // false, with a negative enter, when the plane lies behind the ray's origin.
        public bool Raycast(Ray ray, out float enter)
        {
            float alongNormal = Vector3.Dot(ray.direction, planeNormal);
            float heightAbove = -Vector3.Dot(ray.origin, planeNormal) - planeDistance;
            if (Mathf.Approximately(alongNormal, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = heightAbove / alongNormal;
            return enter > 0f;
        }
    }
}
