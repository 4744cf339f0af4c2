/*
 * Creates a GameObject named DieSpawner with a DieSpawner component. It wires the component to the
 * given id generator and to the die factory's Create method. It then fills the pool with the
 * configured initial capacity for each die type the metadata lists.
 */
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieSpawnerFactory
    {
        private readonly DiceSpawnerFactoryConfig config;
        private readonly DieMetadataProvider dieMetadataProvider;
        private readonly DieFactory dieFactory;

        public DieSpawnerFactory(DiceSpawnerFactoryConfig config, DieMetadataProvider dieMetadataProvider, DieFactory dieFactory)
        {
            this.config = config;
            this.dieMetadataProvider = dieMetadataProvider;
            this.dieFactory = dieFactory;
        }

        public DieSpawner Create(IdGenerator<DieId> dieIdGenerator)
        {
            GameObject spawnerObject = new GameObject("DieSpawner");
            DieSpawner dieSpawner = spawnerObject.AddComponent<DieSpawner>();

            // Construct has to come before AddCapacity, because the pool does not exist until
            // Construct creates it.
            dieSpawner.Construct(dieIdGenerator, dieFactory.Create);

            foreach (DieType dieType in dieMetadataProvider.GetDieTypes())
            {
                dieSpawner.AddCapacity(dieType, config.PoolInitialCapacity);
            }

            return dieSpawner;
        }
    }
}
