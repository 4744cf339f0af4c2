/*
 * Serializable wrapper around a Resources path for a texture or sprite, kept in a private
 * serialized field so that it can be edited in the inspector.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata
{
    [Serializable]
    public struct TextureReference : IResourceReference
    {
        [SerializeField]
        [Tooltip("Resource path of the referenced texture")]
        private string resourcePath;

        public string ResourcePath
        {
            get { return resourcePath; }
            set { resourcePath = value; }
        }
    }
}
