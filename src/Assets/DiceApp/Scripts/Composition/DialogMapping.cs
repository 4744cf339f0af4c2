/*
 * Pairs a dialog code with its window; the composition root registers each entry with the dialog
 * manager, shown in one inspector row.
 */
using Assets.DiceApp.Scripts.Presentation.Windowing;

using Sirenix.OdinInspector;

using System;

namespace Assets.DiceApp.Scripts.Composition
{
    [Serializable]
    public class DialogMapping
    {
        [DisplayAsString]
        [HideLabel]
        [HorizontalGroup()]
        public DialogCode DialogCode;

        [HideLabel]
        [HorizontalGroup()]
        public Window Window;
    }
}
