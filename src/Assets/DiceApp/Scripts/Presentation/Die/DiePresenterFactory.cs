/*
 * Builds a presenter for a die type. It clones the presenter prefab and names it after the type,
 * then clones that type's pattern prefab from metadata under it. Finally it constructs the
 * presenter with the pattern, the shared die event handler and the audio player.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public class DiePresenterFactory
    {
        private readonly DiePresenter diePresenterPrefab;
        private readonly DieMetadataProvider dieMetadataProvider;
        private readonly IDieEventHandler dieEventHandler;
        private readonly IAudioPlayer audioPlayer;

        public DiePresenterFactory(DiePresenter diePresenterPrefab, DieMetadataProvider dieMetadataProvider,
            IDieEventHandler dieEventHandler, IAudioPlayer audioPlayer)
        {
            this.diePresenterPrefab = diePresenterPrefab;
            this.dieMetadataProvider = dieMetadataProvider;
            this.dieEventHandler = dieEventHandler;
            this.audioPlayer = audioPlayer;
        }

        public DiePresenter Create(DieType dieType)
        {
            DiePresenter diePresenter = Object.Instantiate(diePresenterPrefab);
            diePresenter.gameObject.name = dieType + "Presenter";

            DiePattern diePatternPrefab = dieMetadataProvider.GetDiePatternFor(dieType);
            DiePattern diePattern = Object.Instantiate(diePatternPrefab);
            // Passing false keeps the pattern's prefab local position, rotation and scale relative
            // to the presenter, rather than keeping its world pose.
            diePattern.transform.SetParent(diePresenter.transform, false);

            diePresenter.Construct(diePattern, dieEventHandler, audioPlayer);

            return diePresenter;
        }
    }
}
