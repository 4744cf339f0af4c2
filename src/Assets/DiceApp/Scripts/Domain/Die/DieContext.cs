/*
 * Holds all per-die data that the die's states read and write: identity, flags, the result face,
 * alignment targets and timers, and a collision signal. Pose and velocities are not stored here;
 * they are forwarded to DiePhysics, and questions about faces go to DieShape. State objects are
 * shared and keep no data; ChangeState swaps the current one by looking its code up in the
 * dictionary.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    public class DieContext
    {
        private readonly Transform transform;
        private readonly DieShape shape;
        private readonly DiePhysics physics;

        private readonly Dictionary<DieStateCode, DieState> stateDictionary;
        private readonly DieSettings settings;

        public DieContext(DieSettings settings, Transform transform, DieShape shape, DiePhysics physics, Dictionary<DieStateCode, DieState> stateDictionary)
        {
            this.settings = settings;
            this.transform = transform;
            this.shape = shape;
            this.physics = physics;
            this.stateDictionary = stateDictionary;

            // Starts with the Despawned state object, whose Spawn moves the die on to Aligning.
            CurrentState = stateDictionary[DieStateCode.Despawned];
            CollisionEnterSignal = new Signal<Collision>();
        }

        //
        // Common Properties
        //
        public DieId Id { get; set; }
        public DieSettings Settings => settings;
        public DieType DieType => settings.DieType;
        public DieShapeType ShapeType => shape.ShapeType;

        //
        // State
        //
        public DieState CurrentState { get; private set; }
        public DieStateCode CurrentStateCode { get; private set; }

        //
        // Flags
        //
        public bool IsExplodable { get; set; }
        public bool IsSelected { get; set; }

        //
        // Physics
        //
        public bool IsLocked
        {
            // These write straight to the physics component, so a state that sets Position moves
            // the die at once; IsLocked is set true on spawn and false on roll.
            get => physics.IsLocked;
            set => physics.IsLocked = value;
        }

        public Vector3 Position
        {
            get => physics.Position;
            set => physics.Position = value;
        }

        public Quaternion Rotation
        {
            get => physics.Rotation;
            set => physics.Rotation = value;
        }

        public Vector3 Velocity
        {
            get => physics.Velocity;
            set => physics.Velocity = value;
        }

        public Vector3 AngularVelocity
        {
            get => physics.AngularVelocity;
            set => physics.AngularVelocity = value;
        }

        //
        // Shape
        //
        public int FaceCount => shape.FaceCount;
        /// <summary>
        /// Index of the face counted as the result; -1 while no face is chosen, which
        /// GetFaceResultSet maps to an empty set.
        /// </summary>
        public int ResultFace { get; set; }

        //
        // Movement Alignment
        //
        public Vector3 MovingInitialPosition { get; set; }
        public Vector3 MovingFinalPosition { get; set; }
        public float MovingTime { get; set; }
        public float MovingDuration { get; set; }

        //
        // Rotation Alignment
        //
        public Quaternion RotatingInitialRotation { get; set; }
        public Quaternion RotatingFinalRotation { get; set; }
        public float RotatingTime { get; set; }
        public float RotatingDuration { get; set; }

        //
        // Alignment Mode
        //
        public DieAligningMode AligningMode { get; set; }

        //
        // Signals
        //
        public Signal<Collision> CollisionEnterSignal { get; private set; }

        //
        // Events
        //
        public bool WasDropped { get; set; }

        /// <summary>
        /// Expresses world up in the die's local space and asks the shape which face normal is
        /// closest, which gives the face currently pointing up.
        /// </summary>
        public int GetTopmostFaceIndex()
        {
            Vector3 worldNormal = Vector3.up;
            Vector3 localNormal = transform.InverseTransformVector(worldNormal);

            return shape.GetFaceIndexClosestToNormal(localNormal);
        }

        /// <summary>
        /// Undoing the face's local rotation brings that face to the top, and the spin about world
        /// up by the negative of its configured angle sets its heading; faceIndex must be a valid
        /// index into FaceAngles.
        /// </summary>
        public Quaternion GetRotationWithFaceUp(int faceIndex)
        {
            Quaternion faceRotation = shape.GetFaceLocalRotation(faceIndex);
            Quaternion spinRotation = Quaternion.AngleAxis(-settings.FaceAngles[faceIndex], Vector3.up);

            return spinRotation * Quaternion.Inverse(faceRotation);
        }

        public IReadOnlyDieResultSet GetFaceResultSet(int faceIndex)
        {
            // Any index outside 0 to FaceCount - 1, such as -1, yields DieResultSet.Empty instead
            // of an exception.
            if (faceIndex < 0 || faceIndex >= FaceCount)
            {
                return DieResultSet.Empty;
            }

            return Settings.FaceResultSets[faceIndex];
        }

        public void ChangeState(DieStateCode stateCode)
        {
            CurrentStateCode = stateCode;
            CurrentState = stateDictionary[stateCode];
        }
    }
}
