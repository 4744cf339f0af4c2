/*
 * Pool calls OnSpawn when it hands an item out and OnDespawn when it takes it back.
 */
namespace Assets.DiceApp.Scripts.Utility
{
    public interface ISpawnable<TSpawnInfo>
    {
        void OnSpawn(TSpawnInfo spawnInfo);

        void OnDespawn();
    }
}
