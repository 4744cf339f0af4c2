/*
 * Grows the dice roller's capacity for every die type in small batches spread over many frames.
 * Construct must supply the config, metadata provider and roller before Preload is called. Preload
 * starts a single coroutine and ignores further calls until that coroutine finishes.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Composition
{
    public class Preloader : MonoBehaviour
    {
        private PreloaderConfig config;
        private DieMetadataProvider dieMetadataProvider;
        private DiceRollerPresenter diceRoller;

        /// <summary>
        /// Set while the coroutine runs and cleared when it ends, after which another Preload adds
        /// capacity again.
        /// </summary>
        private bool isPreloading;

        public void Construct(PreloaderConfig config, DieMetadataProvider dieMetadataProvider, DiceRollerPresenter diceRoller)
        {
            this.config = config;
            this.dieMetadataProvider = dieMetadataProvider;
            this.diceRoller = diceRoller;
        }

        public void Preload()
        {
            if (isPreloading)
            {
                return;
            }

            isPreloading = true;
            StartCoroutine(PreloadDice());
        }

        private IEnumerator PreloadDice()
        {
            // The floor of 1 keeps a zero or negative setting from stalling the loop.
            int countPerFrame = Mathf.Max(config.DiceCountPerFrame, 1);
            DieType[] dieTypes = dieMetadataProvider.GetDieTypes().ToArray();

            // Spread the new dice over several frames so that the app stays responsive while they are created.
            for (int addedCount = 0; addedCount < config.DiceCountPerType; addedCount += countPerFrame)
            {
                // The last batch takes the remainder: 10 per type at 4 per frame gives batches of
                // 4, 4 and 2.
                int count = Mathf.Min(countPerFrame, config.DiceCountPerType - addedCount);
                foreach (DieType dieType in dieTypes)
                {
                    // Each type's batch gets its own frame, so 3 types with those batches take 9
                    // frames.
                    yield return null;

                    diceRoller.AddCapacity(dieType, count);
                }
            }

            isPreloading = false;
        }
    }
}
