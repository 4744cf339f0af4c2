/*
 * Data handed to a die when it spawns: its id and starting pose.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public struct DieSpawnInfo
    {
        public DieId Id;
        public Vector3 Position;
        public Quaternion Rotation;
    }
}
