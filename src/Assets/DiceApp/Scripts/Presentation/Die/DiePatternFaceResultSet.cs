/*
 * Serializable wrapper around a DieResult array, so a face's results can be edited as one field.
 * Equality compares the arrays element by element in order, so [A, B] and [B, A] are different
 * sets.
 */
using System;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.DieResult;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	[Serializable]
	public struct DiePatternFaceResultSet {
		[SerializeField]
		private DieResult[] results;

		public DieResult[] Results {
			get { return results; }
		}
	
		public bool Equals(DiePatternFaceResultSet other) {
			return Results.SequenceEqual(other.Results);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			return obj is DiePatternFaceResultSet && Equals((DiePatternFaceResultSet) obj);
		}

		public override int GetHashCode() {
			return (Results != null ? Results.GetHashCode() : 0);
		}

		public static bool operator ==(DiePatternFaceResultSet left, DiePatternFaceResultSet right) {
			return left.Equals(right);
		}

		public static bool operator !=(DiePatternFaceResultSet left, DiePatternFaceResultSet right) {
			return !left.Equals(right);
		}
	}
}
