/*
 * Describes how one die type looks: its body renderer, an optional outline shown while the die is
 * explodable, an animator driven by Appear and Disappear triggers, and an ordered list of faces. A
 * face index anywhere here is a position in that list. GetDiePatternFaceInfos instead reads the
 * child DiePatternFace components of the pattern it is given, in hierarchy order.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	[HideMonoScript]
	public class DiePattern : MonoBehaviour {
		[Tooltip("Unique enum for this die type.")]
		public DieType DieType;
		
		[Tooltip("The underlying die shape to use for geometry.")]
		public DieShapeType ShapeType;

		[Tooltip("Mesh renderer for the die body.")]
		[SerializeField]
		private MeshRenderer bodyRenderer;

		[Tooltip("Optional game object representing the explodable outline effect.")]
		[SerializeField]
		private GameObject outlineObject;

		[SerializeField]
		private Animator animator;
		
		[SerializeField]
		private List<DiePatternFace> faces = new List<DiePatternFace>();

		public int FaceCount {
			get { return faces.Count; }
		}
		
		public IEnumerable<DiePatternFace> Faces {
			get { return faces; }
		}

		public bool IsExplodable { get; private set; }
		
		public void SetDieFaces(IEnumerable<DiePatternFace> faces) {
			this.faces = faces.ToList();
		}

		/// <summary>
		/// faceIndex must lie in 0..FaceCount-1, or the list indexer throws.
		/// </summary>
		public DiePatternFaceResultSet GetFaceResultSet(int faceIndex) {
			return faces[faceIndex].Results;
		}
		
		public float GetFaceOffsetRotationY(int faceIndex) {
            return faces[faceIndex].transform.localEulerAngles.y;
		}
		
		public void SetIsExplodable(bool value) {
			IsExplodable = value;
			
			if (outlineObject != null) {
				outlineObject.SetActive(value);
			}
		}

		/// <summary>
		/// GetComponentsInChildren skips inactive faces by default, so only active ones are
		/// described.
		/// </summary>
		public DiePatternFaceInfo[] GetDiePatternFaceInfos(DiePattern diePattern) {
			var diePatternFaceInfos = new List<DiePatternFaceInfo>();
			var diePatternFaces = diePattern.transform.GetComponentsInChildren<DiePatternFace>();
			foreach (var diePatternFace in diePatternFaces) {
				var diePatternFaceInfo = diePatternFace.GetDiePatternFaceInfo();
				diePatternFaceInfos.Add(diePatternFaceInfo);
			}
			return diePatternFaceInfos.ToArray();
		}
		
		public MeshRenderer GetBodyRenderer() {
			return bodyRenderer;
		}
		
		/// <summary>
		/// Flattens the symbol sprites of every face, in list order.
		/// </summary>
		public List<SpriteRenderer> GetSymbolRenderers() {
			return Faces.SelectMany((face) => face.GetSymbolRenderers()).ToList();
		}

		public void OnAppear() {
			if (animator != null) {
				animator.SetTrigger("Appear");
			}
		}

		/// <summary>
		/// Clears explodable first so the outline is hidden while the die disappears.
		/// </summary>
		public void OnDisappear() {
			SetIsExplodable(false);
			
			if (animator != null) {
				animator.SetTrigger("Disappear");
			}
		}
	}
}
