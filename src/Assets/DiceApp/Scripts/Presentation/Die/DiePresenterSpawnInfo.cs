/*
 * Carries the die facade that a pooled die presenter is given when it spawns.
 */
using Assets.DiceApp.Scripts.Domain.Die;

namespace Assets.DiceApp.Scripts.Presentation.Die
{
    public struct DiePresenterSpawnInfo
    {
        public DieFacade Die;
    }
}
