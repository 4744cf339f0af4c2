/*
 * A single die result: a result type paired with an integer value.
 */
using System;

namespace Assets.DiceApp.Scripts.Domain.DieResult
{
    [Serializable]
    public struct DieResult
    {
        public DieResultType Type;
        public int Value;

        public DieResult(DieResultType type, int value)
        {
            Type = type;
            Value = value;
        }
    }
}
