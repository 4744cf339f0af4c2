/*
 * Unity component that fronts one die. It exposes read-only views of its DieContext and passes
 * each command (spawn, roll, realign, lift and so on) to the context's current DieState, which
 * either acts on it or throws. Construct must run before any other member, because every property
 * and method reads the context. Unity's physics ticks and collisions go through the same state
 * object. Collisions are forwarded as a signal only while the die is rolling. Spawning and
 * despawning also switch the GameObject's active flag.
 */
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Domain.Die
{
    [RequireComponent(typeof(Rigidbody))]
    public class DieFacade : MonoBehaviour, ISpawnable<DieSpawnInfo>
    {
        /// <summary>
        /// Set by Construct and null until then.
        /// </summary>
        private DieContext context;

        public void Construct(DieContext context)
        {
            this.context = context;
        }

        public DieId Id => context.Id;
        public DieType DieType => context.DieType;
        public DieShapeType ShapeType => context.ShapeType;
        public int FaceCount => context.FaceCount;
        public DieStateCode CurrentState => context.CurrentStateCode;
        public int ResultFace => context.ResultFace;

        public Vector3 Position => context.Position;
        public Quaternion Rotation => context.Rotation;
        public Vector3 Velocity => context.Velocity;
        public Vector3 AngularVelocity => context.AngularVelocity;

        public bool IsExplodable => context.IsExplodable;

        public Signal<Collision> CollisionEnterSignal => context.CollisionEnterSignal;

        public IReadOnlyDieResultSet GetResultSet()
        {
            return context.GetFaceResultSet(context.ResultFace);
        }

        public void SetIsExplodable(bool value)
        {
            context.IsExplodable = value;
        }

        /// <summary>
        /// Only a die in the aligning state can be rolled, so rolling, lifting and despawned dice
        /// return false.
        /// </summary>
        public bool CanRoll()
        {
            return context.CurrentStateCode == DieStateCode.Aligning;
        }

        public void FixedUpdate()
        {
            // Uses the fixed physics step so that state updates stay in step with the rigidbody
            // simulation.
            context.CurrentState.FixedUpdate(context, Time.fixedDeltaTime);
        }

        public void OnCollisionEnter(Collision collision)
        {
            // Collisions outside the rolling state are dropped, so listeners only hear impacts
            // that happen during a throw.
            if (context.CurrentStateCode == DieStateCode.Rolling)
            {
                context.CollisionEnterSignal.Fire(collision);
            }
        }

        public void OnSpawn(DieSpawnInfo spawnInfo)
        {
            context.CurrentState.Spawn(context, spawnInfo);
            gameObject.SetActive(true);
        }

        public void OnDespawn()
        {
            context.CurrentState.Despawn(context);
            gameObject.SetActive(false);
        }

        public void Roll(Vector3 position, Quaternion rotation, Vector3 velocity, Vector3 angularVelocity)
        {
            context.CurrentState.Roll(context, position, rotation, velocity, angularVelocity);
        }

        public void EndRolling(Vector3 position, float duration, DieAligningMode mode)
        {
            context.CurrentState.EndRolling(context, position, duration, mode);
        }

        public void Realign(Vector3 position, float duration, DieAligningMode mode)
        {
            context.CurrentState.Realign(context, position, duration, mode);
        }

        public void ModifyResult(int resultFace, float duration, DieAligningMode mode)
        {
            context.CurrentState.ModifyResult(context, resultFace, duration, mode);
        }

        public void Lift(Vector3 position)
        {
            context.CurrentState.Lift(context, position);
        }

        public void EndLifting(Vector3 position, float duration, DieAligningMode mode)
        {
            context.CurrentState.EndLifting(context, position, duration, mode);
        }

        public void Reposition(Vector3 position)
        {
            context.CurrentState.Reposition(context, position);
        }
    }
}
