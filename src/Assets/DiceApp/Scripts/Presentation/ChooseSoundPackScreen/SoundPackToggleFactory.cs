/*
 * Builds sound pack toggles: reads the pack's metadata, loads its button sprite from Resources,
 * clones the prefab and passes code, group, sprite, name and callback to
 * SoundPackTogglePresenter.Construct. The clone is returned unparented for the caller to attach.
 */
using System;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseSoundPackScreen
{
    public class SoundPackToggleFactory
    {
        private readonly SoundPackMetadataProvider metadataProvider;
        private readonly SoundPackTogglePresenter togglePrefab;

        public SoundPackToggleFactory(SoundPackMetadataProvider metadataProvider, SoundPackTogglePresenter togglePrefab)
        {
            this.metadataProvider = metadataProvider;
            this.togglePrefab = togglePrefab;
        }

        public SoundPackTogglePresenter Create(
                ToggleGroup toggleGroup,
                SoundPackCode soundPackCode,
                Action<SoundPackCode, bool> valueChangedAction)
        {
            SoundPackMetadata soundPackMetadata = metadataProvider.GetMetadataFor(soundPackCode);
            // Resources.Load returns null when no sprite exists at the path, and the toggle then
            // receives a null sprite.
            Sprite graphicSprite = Resources.Load<Sprite>(soundPackMetadata.ButtonSpriteRef.ResourcePath);
            string name = soundPackMetadata.Name;
            SoundPackTogglePresenter view = GameObject.Instantiate(togglePrefab);
            view.Construct(soundPackCode, toggleGroup, graphicSprite, name, valueChangedAction);
            return view;
        }
    }
}
