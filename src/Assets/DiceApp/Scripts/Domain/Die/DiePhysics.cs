using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DiePhysics
    {
        private readonly Transform transform;
        private readonly Rigidbody rigidbody;

        // Velocities given while the body is locked (kinematic), applied when it is unlocked.
        private Vector3 velocity;
        private Vector3 angularVelocity;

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
            set
            {
                velocity = value;
                rigidbody.velocity = value;
            }
        }

        public Vector3 AngularVelocity
        {
            get => rigidbody.angularVelocity;
            set
            {
                angularVelocity = value;
                rigidbody.angularVelocity = value;
            }
        }

        public bool IsLocked
        {
            get => rigidbody.isKinematic;
            set
            {
                rigidbody.isKinematic = value;

                if (!value)
                {
                    rigidbody.velocity = velocity;
                    rigidbody.angularVelocity = angularVelocity;
                }
            }
        }
    }
}
