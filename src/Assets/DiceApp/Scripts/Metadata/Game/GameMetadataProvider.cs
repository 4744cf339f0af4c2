/*
 * Looks up game metadata by game code in the shared metadata container and derives the game list,
 * button sprite and dice groups from it. GetMetadataFor throws ArgumentException on an unknown
 * code. GetButtonSpriteFor and GetDiceGroupsFor instead go straight to the private lookup, which
 * returns null on a miss.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Preferences;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Game
{
    public class GameMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public GameMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public GameMetadata GetMetadataFor(GameCode gameCode)
        {
            var gameMetadata = GetMetadataInternal(gameCode);
            if (gameMetadata == null)
            {
                throw new ArgumentException($"No Game metadata found for {gameCode}");
            }
            return gameMetadata;
        }

        public IEnumerable<GameMetadata> GetMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .GameMetadataList
                .Items;
        }

        public IEnumerable<GameCode> GetGameCodes()
        {
            return GetMetadatas().Select(metadata => metadata.GameCode);
        }

        public Sprite GetButtonSpriteFor(GameCode gameCode)
        {
            // With an unknown code, the null from GetMetadataInternal is dereferenced here, which
            // throws NullReferenceException instead of ArgumentException.
            return Resources.Load<Sprite>(GetMetadataInternal(gameCode).ButtonSpriteRef.ResourcePath);
        }

        private GameMetadata GetMetadataInternal(GameCode gameCode)
        {
            // The first entry in list order wins when two games share a code.
            return GetMetadatas().FirstOrDefault(metadata => metadata.GameCode == gameCode);
        }

        public IEnumerable<DiceGroupCode> GetDiceGroupsFor(GameCode gameCode)
        {
            // Returns the game's full dice group list, not only DefaultDiceGroups, and throws
            // NullReferenceException for an unknown code.
            return GetMetadataInternal(gameCode).DiceGroups;
        }
    }
}
