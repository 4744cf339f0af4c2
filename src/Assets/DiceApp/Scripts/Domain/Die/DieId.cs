/*
 * Value-type id for a die that wraps an int. Equality, hashing and ToString all use only that int.
 */
using System;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public struct DieId : IEquatable<DieId>
    {
        /// <summary>
        /// A default DieId struct also equals Nothing, since both hold zero.
        /// </summary>
        public static readonly DieId Nothing = new DieId(0);

        private readonly int value;

        public DieId(int value)
        {
            this.value = value;
        }

        public bool Equals(DieId other)
        {
            return value == other.value;
        }

        public override bool Equals(object obj)
        {
            return obj is DieId && Equals((DieId)obj);
        }

        public override int GetHashCode()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public static bool operator ==(DieId left, DieId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DieId left, DieId right)
        {
            return !left.Equals(right);
        }
    }
}
