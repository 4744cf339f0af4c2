/*
 * Builds wallpaper toggles: reads the wallpaper's metadata, loads its button sprite from Resources
 * by path, clones the prefab and passes code, group, sprite, name, callback and the owning screen
 * to WallpaperTogglePresenter.Construct. The clone is returned unparented, and the screen attaches
 * it.
 */
using System;
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Assets.DiceApp.Scripts.Presentation.Table;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen
{
    public class WallpaperToggleFactory
    {
        private readonly WallpaperMetadataProvider metadataProvider;
        private readonly WallpaperTogglePresenter togglePrefab;

        public WallpaperToggleFactory(WallpaperMetadataProvider metadataProvider, WallpaperTogglePresenter togglePrefab)
        {
            this.metadataProvider = metadataProvider;
            this.togglePrefab = togglePrefab;
        }

        public WallpaperTogglePresenter Create(
                ToggleGroup toggleGroup,
                WallpaperCode wallpaperCode,
                Action<WallpaperCode, bool> valueChangedAction,
                ChooseWallpaperScreenPresenter parent)
        {
            WallpaperMetadata wallpaperMetadata = metadataProvider.GetMetadataFor(wallpaperCode);
            // Resources.Load yields null if no sprite exists at the path, and the toggle then gets
            // no sprite.
            Sprite graphicSprite = Resources.Load<Sprite>(wallpaperMetadata.ButtonSpriteRef.ResourcePath);
            string name = wallpaperMetadata.Name;
            WallpaperTogglePresenter view = GameObject.Instantiate(togglePrefab);
            view.Construct(wallpaperCode, toggleGroup, graphicSprite, name, valueChangedAction, parent);
            return view;
        }
    }
}
