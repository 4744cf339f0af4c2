/*
 * Thin wrapper over a die's Transform and Rigidbody. Position and rotation read and write the
 * local transform, the velocities go straight to the rigidbody, and IsLocked maps to the
 * rigidbody's kinematic flag.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DiePhysics
    {
        private readonly Transform transform;
        private readonly Rigidbody rigidbody;

        public DiePhysics(Transform transform, Rigidbody rigidbody)
        {
            this.transform = transform;
            this.rigidbody = rigidbody;
        }

        public Vector3 Position
        {
            get => transform.localPosition;
            set => transform.localPosition = value;
        }

        public Quaternion Rotation
        {
            get => transform.localRotation;
            set => transform.localRotation = value;
        }

        public Vector3 Velocity
        {
            get => rigidbody.velocity;
            set => rigidbody.velocity = value;
        }

        public Vector3 AngularVelocity
        {
            get => rigidbody.angularVelocity;
            set => rigidbody.angularVelocity = value;
        }

        /// <summary>
        /// When true, the rigidbody is kinematic, so gravity and collisions stop moving it and only
        /// code can.
        /// </summary>
        public bool IsLocked
        {
            get => rigidbody.isKinematic;
            set => rigidbody.isKinematic = value;
        }
    }
}
