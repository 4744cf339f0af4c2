/*
 * Visual description of one symbol drawn on a die face.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.DieResult
{
    public struct DieSymbolInfo
    {
        public Sprite Sprite;
        public Color Color;
        public Vector2 Position;
        public float Angle;
        public Vector2 Scale;
    }
}
