/*
 * Serializable wrapper around a Resources path for a prefab, kept in a private serialized field so
 * that it can be edited in the inspector.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata
{
    [Serializable]
    public struct GameObjectReference : IResourceReference
    {
        [SerializeField]
        [Tooltip("Resource path of the referenced object")]
        private string resourcePath;

        public string ResourcePath
        {
            get { return resourcePath; }
            set { resourcePath = value; }
        }
    }
}
