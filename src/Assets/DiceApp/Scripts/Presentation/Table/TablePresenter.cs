/*
 * Represents the table surface. Pointer down, up, click and drag events that the EventSystem
 * delivers to this object are passed unchanged to the injected ITableEventHandler. The table
 * mesh's texture is set from the wallpaper that preferences give for the current game. The
 * wallpaper is reloaded at Start and whenever a wallpaper-changed or game-changed notification
 * arrives, so Construct must run before Start.
 */
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.Table
{
    public class TablePresenter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler
    {
        public MeshRenderer MeshRenderer;

        private WallpaperMetadataProvider metadataProvider;
        private PreferencesService preferences;
        private ITableEventHandler tableEventHandler;

        public void Construct
        (
            ITableEventHandler tableEventHandler,
            WallpaperMetadataProvider metadataProvider,
            PreferencesService preferences
        )
        {
            this.tableEventHandler = tableEventHandler;
            this.metadataProvider = metadataProvider;
            this.preferences = preferences;
        }

        public void Start()
        {
            ReloadWallpaper();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            tableEventHandler.OnPointerDownOnTable(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            tableEventHandler.OnPointerUpOnTable(eventData);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            tableEventHandler.OnPointerClickOnTable(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            tableEventHandler.OnDragOnTable(eventData);
        }

        public void OnWallpaperChanged()
        {
            ReloadWallpaper();
        }

        public void OnGameChanged()
        {
            ReloadWallpaper();
        }

        /// <summary>
        /// Resolves the wallpaper code to metadata and loads its texture from Resources by path on
        /// every call, with no caching. Reading MeshRenderer.material gives this renderer its own
        /// material instance, so other renderers that share the material keep their texture.
        /// </summary>
        private void ReloadWallpaper()
        {
            WallpaperCode wallpaperCode = preferences.GetCurrentGameWallpaper();
            WallpaperMetadata metadata = metadataProvider.GetMetadataFor(wallpaperCode);

            Texture2D texture = Resources.Load<Texture2D>(metadata.TextureRef.ResourcePath);
            MeshRenderer.material.mainTexture = texture;
        }
    }
}
