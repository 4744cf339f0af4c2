/*
 * Component on a die's shape model that holds its shape type and an outward normal in local space
 * for each face. It turns a face index into a rotation, and it finds the face whose normal best
 * matches a given direction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieShape : MonoBehaviour
    {
        [Tooltip("Unique enum for this die shape.")]
        [SerializeField]
        private DieShapeType shapeType;

        [Tooltip("Outward normal of each face in local space, in the order of the die pattern's faces.")]
        [SerializeField]
        private List<Vector3> faceNormals = new List<Vector3>();

        public DieShapeType ShapeType => shapeType;

        public int FaceCount => faceNormals.Count;

        // Local rotation turning Vector3.up onto the outward normal of the face.
        public Quaternion GetFaceLocalRotation(int faceIndex)
        {
            return Quaternion.FromToRotation(Vector3.up, faceNormals[faceIndex].normalized);
        }

        /// <summary>
        /// Picks the face whose normalised normal has the largest dot product with the given
        /// direction, and the first face wins a tie. With no normals it returns -1. Example: for
        /// (0,1,0) on a cube, the face with normal (0,1,0) scores 1 and wins.
        /// </summary>
        public int GetFaceIndexClosestToNormal(Vector3 localNormal)
        {
            int closestFaceIndex = -1;
            float closestDot = float.NegativeInfinity;

            for (int i = 0; i < faceNormals.Count; i++)
            {
                float dot = Vector3.Dot(faceNormals[i].normalized, localNormal);
                if (dot > closestDot)
                {
                    closestDot = dot;
                    closestFaceIndex = i;
                }
            }

            return closestFaceIndex;
        }
    }
}
