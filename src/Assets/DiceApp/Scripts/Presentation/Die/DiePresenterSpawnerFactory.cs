/*
 * Builds a die presenter spawner on a new scene object and fills its pool ahead of use. The pool
 * creates items through the presenter factory's Create, and each die type the metadata provider
 * lists gets PoolInitialCapacity inactive presenters up front; with a capacity of 3 and 4 types,
 * 12 presenters exist before the first spawn.
 */
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public class DiePresenterSpawnerFactory
    {
        private readonly DiceSpawnerFactoryConfig config;
        private readonly DieMetadataProvider dieMetadataProvider;
        private readonly DiePresenterFactory diePresenterFactory;

        public DiePresenterSpawnerFactory(DiceSpawnerFactoryConfig config, DieMetadataProvider dieMetadataProvider,
            DiePresenterFactory diePresenterFactory)
        {
            this.config = config;
            this.dieMetadataProvider = dieMetadataProvider;
            this.diePresenterFactory = diePresenterFactory;
        }

        public DiePresenterSpawner Create()
        {
            GameObject spawnerObject = new GameObject("DiePresenterSpawner");
            DiePresenterSpawner diePresenterSpawner = spawnerObject.AddComponent<DiePresenterSpawner>();

            // Must come before AddCapacity, which needs the pool that Construct creates.
            diePresenterSpawner.Construct(diePresenterFactory.Create);

            foreach (DieType dieType in dieMetadataProvider.GetDieTypes())
            {
                diePresenterSpawner.AddCapacity(dieType, config.PoolInitialCapacity);
            }

            return diePresenterSpawner;
        }
    }
}
