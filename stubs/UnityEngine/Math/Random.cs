// Stand-in for Unity's UnityEngine.Random: a seedable pseudo-random source; the same seed gives the same sequence.
using System;

namespace UnityEngine
{
    public static class Random
    {
        // xorshift128 state, seeded from the clock until InitState is called (Unity seeds randomly at start too).
        private static uint s0;
        private static uint s1;
        private static uint s2;
        private static uint s3;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        public static void InitState(int seed)
        {
            // Spread the seed over the four words, so that nearby seeds give unrelated sequences.
            ulong mixer = (ulong)(uint)seed;
            s0 = NextSeedWord(ref mixer);
            s1 = NextSeedWord(ref mixer);
            s2 = NextSeedWord(ref mixer);
            s3 = NextSeedWord(ref mixer);
            if ((s0 | s1 | s2 | s3) == 0u)
            {
                s3 = 1u;
            }
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFFu; }
        }

        // [minInclusive, maxInclusive]; the ends are swapped when min > max.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // [minInclusive, maxExclusive); minInclusive when they are equal; (maxExclusive, minInclusive] when min > max.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                ulong span = (ulong)((long)maxExclusive - minInclusive);
                return (int)(minInclusive + (long)(NextUInt() % span));
            }
            ulong reverseSpan = (ulong)((long)minInclusive - maxExclusive);
            return (int)(minInclusive - (long)(NextUInt() % reverseSpan));
        }

        // A point on the sphere of radius 1, uniformly spread.
        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, 2f * Mathf.PI);
                float ring = Mathf.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3(ring * Mathf.Cos(angle), ring * Mathf.Sin(angle), z);
            }
        }

        // A rotation uniformly spread over all rotations.
        public static Quaternion rotationUniform
        {
            get
            {
                float u1 = value;
                float u2 = Range(0f, 2f * Mathf.PI);
                float u3 = Range(0f, 2f * Mathf.PI);
                float a = Mathf.Sqrt(1f - u1);
                float b = Mathf.Sqrt(u1);
                return Quaternion.Normalize(new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3)));
            }
        }

        private static uint NextSeedWord(ref ulong mixer)
        {
            mixer += 0x9E3779B97F4A7C15ul;
            ulong z = mixer;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9ul;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBul;
            return (uint)((z ^ (z >> 31)) >> 16);
        }

        private static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }
    }
}
