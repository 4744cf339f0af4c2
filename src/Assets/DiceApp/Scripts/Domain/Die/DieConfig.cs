/*
 * Serializable pair of prefabs, a shape and a pattern, for one die.
 */
using Assets.DiceApp.Scripts.Presentation.Die;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    [System.Serializable]
    public class DieConfig
    {
        public DieShape DieShapePrefab;
        public DiePattern DiePatternPrefab;
    }
}
