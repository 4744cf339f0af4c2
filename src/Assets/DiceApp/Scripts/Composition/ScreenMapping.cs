/*
 * A serialized row tying a screen code to its window and to a parent screen code, shown on one
 * inspector row.
 */
using Assets.DiceApp.Scripts.Presentation.Windowing;

using Sirenix.OdinInspector;

using System;

namespace Assets.DiceApp.Scripts.Composition
{
    [Serializable]
    public class ScreenMapping
    {
        [DisplayAsString]
        [HideLabel]
        [HorizontalGroup()]
        public ScreenCode ScreenCode;

        [HideLabel]
        [HorizontalGroup()]
        public Window Window;

        [HideLabel]
        [HorizontalGroup()]
        public ScreenCode ParentScreenCode;
    }
}
