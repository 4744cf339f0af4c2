/*
 * Fades a whole die by writing FadeValue into the alpha of its body material and of every face
 * symbol sprite each LateUpdate, so animating FadeValue between 0 and 1 drives the fade. Renderers
 * are collected once in Awake, so faces replaced later through SetDieFaces are not included.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	[RequireComponent(typeof(DiePattern))]
	public class DieFadeEffect : MonoBehaviour {
		private DiePattern diePattern;
		private MeshRenderer bodyRenderer;
		private List<SpriteRenderer> symbolRenderers;

		[Range(0f, 1f)]
		public float FadeValue = 1f;

		public void Awake() {
			diePattern = gameObject.GetComponent<DiePattern>();
			bodyRenderer = diePattern.GetBodyRenderer();
			symbolRenderers = diePattern.GetSymbolRenderers();
		}
		
		public void LateUpdate() {
			SetRendererAlpha(bodyRenderer, FadeValue);
			foreach (var symbolRenderer in symbolRenderers) {
				SetRendererAlpha(symbolRenderer, FadeValue);
			}
		}
		
		private static void SetRendererAlpha(MeshRenderer meshRenderer, float alpha) {
			// Renderer.material gives this renderer its own material instance, so other dice that
			// share the asset keep their alpha.
			var color = meshRenderer.material.color;
			color.a = alpha;
			meshRenderer.material.color = color;
		}
	
		private static void SetRendererAlpha(SpriteRenderer spriteRenderer, float alpha) {
			var color = spriteRenderer.color;
			color.a = alpha;
			spriteRenderer.color = color;
		}
	}
}
