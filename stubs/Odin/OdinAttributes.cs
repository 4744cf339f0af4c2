// Stand-in for Odin Inspector's Sirenix.OdinInspector attributes: they only lay out Unity's editor, so here they
// take their arguments and do nothing.
using System;

namespace Sirenix.OdinInspector
{
    // Puts a member into a foldable group of the inspector.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName, bool expanded)
        {
        }
    }

    // Lays members out side by side in the inspector.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class HorizontalGroupAttribute : Attribute
    {
    }

    // Puts a member on a tab of the inspector.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class TabGroupAttribute : Attribute
    {
        public TabGroupAttribute(string tab)
        {
        }
    }

    // Shows a referenced object's own inspector inline.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class InlineEditorAttribute : Attribute
    {
        public InlineEditorAttribute(InlineEditorModes inlineEditorMode)
        {
        }

        public bool Expanded { get; set; }
    }

    public enum InlineEditorModes
    {
        GUIOnly
    }

    // Shows a value as a label, not an editable field.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class DisplayAsStringAttribute : Attribute
    {
    }

    // Hides a member's label in the inspector.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class HideLabelAttribute : Attribute
    {
    }

    // Hides the script field at the top of a component's inspector.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class HideMonoScriptAttribute : Attribute
    {
    }

    // How a list is drawn in the inspector.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ListDrawerSettingsAttribute : Attribute
    {
        public bool DraggableItems { get; set; } = true;
    }
}
