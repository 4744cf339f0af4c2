/*
 * Makes sequential IDs: the counter starts at 0, so the first Next passes 1 to createId, then 2,
 * and so on.
 */
using System;

namespace Assets.DiceApp.Scripts.Utility
{
    public class IdGenerator<T>
    {
        private readonly Func<int, T> createId;
        private int lastValue;

        public IdGenerator(Func<int, T> createId)
        {
            this.createId = createId;
        }

        public T Next()
        {
            lastValue++;
            return createId(lastValue);
        }
    }
}
