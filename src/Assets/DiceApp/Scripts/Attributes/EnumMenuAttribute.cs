/*
 * Declares an attribute with no members that can be placed once on a field.
 */
using System;

namespace Assets.DiceApp.Scripts.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class EnumMenuAttribute : Attribute
    {
    }
}
