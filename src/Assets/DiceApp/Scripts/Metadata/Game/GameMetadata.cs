/*
 * Editor-created asset describing one game: its key, its display name, its button sprite path, the
 * dice groups it offers and the subset of those shown by default.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Preferences;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Game
{
    [CreateAssetMenu(fileName = "Game", menuName = "Metadata/GameMetadata")]
    public class GameMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this game")]
        public GameCode GameCode;

        [Tooltip("Name of the game to display in the UI.")]
        public string GameName;

        [Tooltip("Resource reference of the sprite to display in the UI.")]
        public TextureReference ButtonSpriteRef;

        [Tooltip("List of dice groups that are available within this game.")]
        public List<DiceGroupCode> DiceGroups = new List<DiceGroupCode>();

        /// <summary>
        /// DefaultGamePreferenceDataFactory activates every die whose group appears in this list
        /// when it builds a game's starting preferences.
        /// </summary>
        [Tooltip("List of dice groups that are visible by default.")]
        public List<DiceGroupCode> DefaultDiceGroups = new List<DiceGroupCode>();
    }
}
