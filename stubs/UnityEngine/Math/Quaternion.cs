// Stand-in for Unity's UnityEngine.Quaternion: rotations, with Unity's Euler convention (Z, then X, then Y; degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Stores a rotation as x, y, z, w, built by AngleAxis or Euler and combined with *. The
    /// eulerAngles property decomposes a rotation back in the same Z, X, Y order. Slerp,
    /// FromToRotation and Inverse follow the usual quaternion formulas.
    /// </summary>
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        private const float DotEpsilon = 1e-6f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Degrees in [0, 360) that Euler() turns back into this rotation.
        public Vector3 eulerAngles
        {
            get { return ToEulerAngles(Normalize(this)); }
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float length = (float)Math.Sqrt(Dot(q, q));
            if (length < Mathf.Epsilon)
            {
                return identity;
            }
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        // Rotates angle degrees around axis.
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 unitAxis = axis.normalized;
            if (unitAxis.sqrMagnitude == 0f)
            {
                return identity;
            }
            double half = angle * Mathf.Deg2Rad * 0.5;
            float sine = (float)Math.Sin(half);
            return new Quaternion(unitAxis.x * sine, unitAxis.y * sine, unitAxis.z * sine, (float)Math.Cos(half));
        }

        // z degrees around z, then x degrees around x, then y degrees around y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            float lengthSquared = Dot(rotation, rotation);
            if (lengthSquared < Mathf.Epsilon)
            {
                return rotation;
            }
            return new Quaternion(-rotation.x / lengthSquared, -rotation.y / lengthSquared, -rotation.z / lengthSquared,
                rotation.w / lengthSquared);
        }

        // The shortest rotation that turns fromDirection onto toDirection.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 from = fromDirection.normalized;
            Vector3 to = toDirection.normalized;
            if (from.sqrMagnitude == 0f || to.sqrMagnitude == 0f)
            {
                return identity;
            }

            float cosine = Vector3.Dot(from, to);
            if (cosine >= 1f - DotEpsilon)
            {
                return identity;
            }
            if (cosine <= -1f + DotEpsilon)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, from);
                if (axis.sqrMagnitude < 1e-6f)
                {
                    axis = Vector3.Cross(Vector3.up, from);
                }
                return AngleAxis(180f, axis);
            }

            Vector3 cross = Vector3.Cross(from, to);
            return Normalize(new Quaternion(cross.x, cross.y, cross.z, 1f + cosine));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            Quaternion from = Normalize(a);
            Quaternion to = Normalize(b);
            float cosine = Dot(from, to);
            if (cosine < 0f)
            {
                to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
                cosine = -cosine;
            }

            float fromWeight;
            float toWeight;
            if (cosine > 0.9995f)
            {
                fromWeight = 1f - t;
                toWeight = t;
            }
            else
            {
                double angle = Math.Acos(cosine);
                double sine = Math.Sin(angle);
                fromWeight = (float)(Math.Sin((1.0 - t) * angle) / sine);
                toWeight = (float)(Math.Sin(t * angle) / sine);
            }

            return Normalize(new Quaternion(
                from.x * fromWeight + to.x * toWeight,
                from.y * fromWeight + to.y * toWeight,
                from.z * fromWeight + to.z * toWeight,
                from.w * fromWeight + to.w * toWeight));
        }

        // lhs * rhs applies rhs first, then lhs.
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            // v' = v + 2w(q x v) + 2 q x (q x v), for a unit quaternion q = (x, y, z, w).
            Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 twiceCross = 2f * Vector3.Cross(axis, point);
            return point + rotation.w * twiceCross + Vector3.Cross(axis, twiceCross);
        }

        /// <summary>
        /// As in Unity, Equals compares components exactly. This stub has no == or != operator,
        /// while Unity's compare the dot product against a tolerance.
        /// </summary>
        public bool Equals(Quaternion other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
        }

        public override bool Equals(object other)
        {
            return other is Quaternion quaternion && Equals(quaternion);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, w);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }

        private static Vector3 ToEulerAngles(Quaternion q)
        {
            // Rotation matrix entries of R = Ry * Rx * Rz: m12 = -sin(x), m10 = cos(x) sin(z), m11 = cos(x) cos(z).
            double xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            double xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            double wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;

            double m10 = 2.0 * (xy + wz);
            double m11 = 1.0 - 2.0 * (xx + zz);
            double m12 = 2.0 * (yz - wx);
            double cosineX = Math.Sqrt(m10 * m10 + m11 * m11);
            double angleX = Math.Atan2(-m12, cosineX);
            double angleY;
            double angleZ;
            if (cosineX > 1e-6)
            {
                angleY = Math.Atan2(2.0 * (xz + wy), 1.0 - 2.0 * (xx + yy));
                angleZ = Math.Atan2(m10, m11);
            }
            else
            {
                // Looking straight up or down: the y and z turns share one axis, so put it all into y.
                angleY = Math.Atan2(-2.0 * (xz - wy), 1.0 - 2.0 * (yy + zz));
                angleZ = 0.0;
            }

            return new Vector3(WrapDegrees(angleX), WrapDegrees(angleY), WrapDegrees(angleZ));
        }

        private static float WrapDegrees(double radians)
        {
            double degrees = radians * (180.0 / Math.PI) % 360.0 + 0.0;
            if (degrees < 0.0)
            {
                degrees += 360.0;
            }
            float result = (float)degrees;
            return result >= 360f ? 0f : result;
        }
    }
}
