/*
 * Creates a die button from a prefab: it takes the die type's sprite from the metadata provider,
 * names the button after the type, and wires its click to the given action with the type bound in.
 * The button is instantiated at the scene root, so the caller must parent it.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class DieButtonFactory
    {
        private readonly DieMetadataProvider metadataProvider;
        private readonly Button dieButtonPrefab;

        public DieButtonFactory(DieMetadataProvider metadataProvider, Button dieButtonPrefab)
        {
            this.metadataProvider = metadataProvider;
            this.dieButtonPrefab = dieButtonPrefab;
        }

        public Button Create(DieType dieType, Action<DieType> clickAction)
        {
            Sprite dieSprite = metadataProvider.GetSpriteFor(dieType);
            Button button = GameObject.Instantiate(dieButtonPrefab);

            button.gameObject.name = dieType + "Button";
            button.GetComponent<Image>().sprite = dieSprite;
            button.onClick.AddListener(() => clickAction(dieType));

            return button;
        }
    }
}
