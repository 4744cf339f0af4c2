/*
 * Builds and caches one DieConfig per die type. Each config pairs the type's pattern prefab with
 * the shape prefab for that pattern's shape type.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.DieShape;
using Assets.DiceApp.Scripts.Presentation.Die;

namespace Assets.DiceApp.Scripts.Config
{
    public class DieConfigProvider
    {
        private readonly DieMetadataProvider dieMetadataProvider;
        private readonly DieShapeMetadataProvider dieShapeMetadataProvider;
        /// <summary>
        /// Filled lazily. The first request for a type builds its entry, and every later request
        /// returns that same instance.
        /// </summary>
        private readonly Dictionary<DieType, DieConfig> dieConfigs = new Dictionary<DieType, DieConfig>();

        public DieConfigProvider(DieMetadataProvider dieMetadataProvider, DieShapeMetadataProvider dieShapeMetadataProvider)
        {
            this.dieMetadataProvider = dieMetadataProvider;
            this.dieShapeMetadataProvider = dieShapeMetadataProvider;
        }

        public DieConfig GetDieConfig(DieType dieType)
        {
            DieConfig dieConfig;
            if (!dieConfigs.TryGetValue(dieType, out dieConfig))
            {
                // The pattern is looked up first because its ShapeType selects which shape prefab
                // goes with it.
                DiePattern diePattern = dieMetadataProvider.GetDiePatternFor(dieType);

                dieConfig = new DieConfig
                {
                    DiePatternPrefab = diePattern,
                    DieShapePrefab = dieShapeMetadataProvider.GetDieShapeFor(diePattern.ShapeType)
                };

                // Reached only on a cache miss, so Add never meets an existing key here.
                dieConfigs.Add(dieType, dieConfig);
            }

            return dieConfig;
        }
    }
}
