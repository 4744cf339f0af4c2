/*
 * Everything needed to show one face of a pattern: its results, symbols, background colour and
 * offset angle.
 */
using Assets.DiceApp.Scripts.Domain.DieResult;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public struct DiePatternFaceInfo
    {
        public DiePatternFaceResultSet Results;
        public DieSymbolInfo[] Symbols;
        public Color BackgroundColor;
        public float OffsetAngle;
    }
}
