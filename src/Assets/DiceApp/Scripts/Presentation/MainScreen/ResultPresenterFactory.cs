/*
 * Creates one ResultPresenter for a result type. It instantiates the prefab, names the new object
 * after the type, gives it the type's sprite from the metadata provider, and adds a LayoutElement
 * so the parent layout can size it. Like the preset factory, it leaves parenting to the caller.
 */
using System;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Metadata.DieResult;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class ResultPresenterFactory
    {
        private readonly DieResultMetadataProvider metadataProvider;
        private readonly ResultPresenter resultPresenterPrefab;

        public ResultPresenterFactory(DieResultMetadataProvider metadataProvider,
            ResultPresenter resultPresenterPrefab)
        {
            this.resultPresenterPrefab = resultPresenterPrefab;
            this.metadataProvider = metadataProvider;
        }

        public ResultPresenter Create(DieResultType dieResultType, Action<DieResultType> clickAction)
        {
            var resultPresenter = Object.Instantiate(resultPresenterPrefab);
            // The name comes from the enum's string form, for example "NumberResult" for the
            // Number type, which makes instances easy to tell apart in the hierarchy.
            resultPresenter.gameObject.name = dieResultType + "Result";

            var sprite = metadataProvider.GetSpriteFor(dieResultType);
            resultPresenter.Construct(dieResultType, sprite, clickAction);

            // Added after Construct; the returned presenter already carries it.
            resultPresenter.gameObject.AddComponent<LayoutElement>();

            return resultPresenter;
        }
    }
}
