/*
 * Exposes an acceleration vector through an interface that code can read.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ShakeSensor
{
    public interface IAccelerometer
    {
        Vector3 Acceleration { get; }
    }
}
