/*
 * One face of a die: it stores the results the face shows and converts its sprite hierarchy into
 * plain DiePatternFaceInfo data. The SpriteRenderer on the face's own object is the background.
 * Every SpriteRenderer below it is a symbol, whose 2D placement comes from its local x and y
 * position and scale and its rotation around z.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.DieResult;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	public class DiePatternFace : MonoBehaviour {
		[SerializeField]
		private DiePatternFaceResultSet results;

		public Quaternion GetLocalRotation() {
			return transform.localRotation;
		}
		
		public DiePatternFaceResultSet Results {
			get { return results; }
			set { results = value; }
		}
		
		public DiePatternFaceInfo GetDiePatternFaceInfo() {
            // A deferred query; it runs when ToArray is called below.
            var symbolInfos = from renderer in GetSymbolRenderers() select GetDieSymbolInfo(renderer);

            // Expects a SpriteRenderer on the face's own object for the background colour.
            var backgroundRenderer = GetComponent<SpriteRenderer>();
            var backgroundSpriteColor = backgroundRenderer.color;
            // This is the same Y angle that DiePattern.GetFaceOffsetRotationY returns.
            float faceOffsetAngle = transform.localEulerAngles.y;

            return new DiePatternFaceInfo {
                Results = Results,
                Symbols = symbolInfos.ToArray(),
                BackgroundColor = backgroundSpriteColor,
                OffsetAngle = faceOffsetAngle
            };
		}

		private DieSymbolInfo GetDieSymbolInfo(SpriteRenderer renderer) {
            var rendererTransform = renderer.transform;
            var symbolSprite = renderer.sprite;
            var symbolColor = renderer.color;

            var localPosition = new Vector2(rendererTransform.localPosition.x, rendererTransform.localPosition.y);
            var localScale = new Vector2(rendererTransform.localScale.x, rendererTransform.localScale.y);
            float localRotation = rendererTransform.localEulerAngles.z;

            return new DieSymbolInfo {
                Sprite = symbolSprite,
                Color = symbolColor,
                Position = localPosition,
                Angle = localRotation,
                Scale = localScale
            };
		}
		
		public List<SpriteRenderer> GetSymbolRenderers() {
			var renderers = new List<SpriteRenderer>();
			var componentRenderers = transform.GetComponentsInChildren<SpriteRenderer>();
			foreach (var componentRenderer in componentRenderers) {
				// Skips the face's own renderer, which is the background rather than a symbol.
				if (componentRenderer.transform == transform) continue;
				renderers.Add(componentRenderer);
			}
			return renderers;
		}
	}
}
