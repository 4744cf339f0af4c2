/*
 * Provides IAccelerometer readings straight from Unity's Input.acceleration, read fresh on every
 * access.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ShakeSensor
{
    public class InputAccelerometer : IAccelerometer
    {
        public Vector3 Acceleration
        {
            get { return Input.acceleration; }
        }
    }
}
