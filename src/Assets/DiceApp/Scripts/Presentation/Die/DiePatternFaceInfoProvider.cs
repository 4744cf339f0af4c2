/*
 * Looks up the configured pattern prefab for a die type and reads its face descriptions directly
 * from the prefab's children, without creating an instance.
 */
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die {
	public class DiePatternFaceInfoProvider {
		private readonly DieConfigProvider dieConfigProvider;
		
		public DiePatternFaceInfoProvider(DieConfigProvider dieConfigProvider) {
			this.dieConfigProvider = dieConfigProvider;
		}

		public DiePatternFaceInfo[] GetDiePatternFaceInfosFor(DieType dieType) {
			var dieConfig = dieConfigProvider.GetDieConfig(dieType);
			var diePattern = dieConfig.DiePatternPrefab;
			return diePattern.GetDiePatternFaceInfos(diePattern);
		}
	}
}
