// Stand-in for Unity's physics components: Rigidbody, Collider (BoxCollider, SphereCollider) and Collision.
// The stand-in's world is just a ground plane at y = 0: each frame's fixed step gives a non-kinematic body
// gravity, moves and turns it by its velocities, and bounces it off the ground with damping and friction so it
// comes to rest, sending OnCollisionEnter(Collision) to the body's object when it touches down. Bodies also
// bounce off each other as spheres.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        [NonSerialized]
        internal bool grounded;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    /// <summary>
    /// Carries only the other object; Unity's Collision also reports contact points, impulse and
    /// relative velocity, which this stub does not.
    /// </summary>
    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }
}

namespace UnityEngine.StandIn
{
    internal static class PhysicsWorld
    {
        private const float Gravity = -9.81f;
        private const float Bounciness = 0.35f;
        private const float MinBounceSpeed = 1f;
        private const float ImpactFriction = 0.75f;
        private const float GroundFriction = 2f;
        private const float SlidingDeceleration = 3f;
        private const float SpinDeceleration = 6f;
        private const float RestSpeed = 0.05f;

        private static GameObject ground;
        private static HashSet<(Rigidbody, Rigidbody)> contacts = new HashSet<(Rigidbody, Rigidbody)>();

        // The ground's own object (layer 0, outside the scene): what Collision.gameObject names on touch-down.
        private static GameObject Ground
        {
            get
            {
                if (ground == null)
                {
                    ground = new GameObject("Ground", true);
                    ground.AddComponentRaw(typeof(BoxCollider));
                }
                return ground;
            }
        }

        internal static void Step(float deltaTime)
        {
            var bodies = new List<Rigidbody>();
            foreach (GameObject gameObject in Lifecycle.SceneObjects())
            {
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                if (body == null || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                bool collides = HasCollider(gameObject);
                if (collides)
                {
                    bodies.Add(body);
                }
                if (body.isKinematic)
                {
                    body.grounded = false;
                }
                else
                {
                    Step(body, collides, deltaTime);
                }
            }
            CollideBodies(bodies);
        }

        // Bodies as spheres of half their height: overlapping ones are pushed apart and bounce off each other
        // (a kinematic one does not move); OnCollisionEnter goes to both when they first touch.
        private static void CollideBodies(List<Rigidbody> bodies)
        {
            var touching = new HashSet<(Rigidbody, Rigidbody)>();
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    Rigidbody a = bodies[i];
                    Rigidbody b = bodies[j];
                    if (a.isKinematic && b.isKinematic)
                    {
                        continue;
                    }
                    Vector3 offset = b.transform.position - a.transform.position;
                    float reach = Radius(a) + Radius(b);
                    float distance = offset.magnitude;
                    if (distance >= reach)
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    Vector3 normal = distance > 1e-5f ? offset / distance : Vector3.right;
                    float shareA = a.isKinematic ? 0f : (b.isKinematic ? 1f : 0.5f);
                    a.transform.position -= normal * ((reach - distance) * shareA);
                    b.transform.position += normal * ((reach - distance) * (1f - shareA));
                    Vector3 relativeVelocity = a.velocity - b.velocity;
                    float approach = Vector3.Dot(relativeVelocity, normal);
                    if (approach > 0f)
                    {
                        Vector3 impulse = normal * (approach * (1f + Bounciness));
                        a.velocity -= impulse * shareA;
                        b.velocity += impulse * (1f - shareA);
                    }
                    // Only OnCollisionEnter is ever sent; Unity also sends OnCollisionStay and
                    // OnCollisionExit, which this stub never does.
                    if (!contacts.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.gameObject), SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision(a.gameObject), SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            contacts = touching;
        }

        private static float Radius(Rigidbody body)
        {
            // Every body is treated as a sphere whose diameter is its world y scale, whatever its
            // collider; Unity collides by each collider's own shape and size.
            return 0.5f * Mathf.Abs(body.transform.lossyScale.y);
        }

        private static void Step(Rigidbody body, bool collides, float deltaTime)
        {
            Transform transform = body.transform;
            // Gravity is added to every non-kinematic body here; this Rigidbody has no useGravity
            // switch to turn it off, as Unity's has.
            body.velocity += new Vector3(0f, Gravity * deltaTime, 0f);
            Vector3 position = transform.position + body.velocity * deltaTime;
            float speed = body.angularVelocity.magnitude;
            if (speed > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(speed * deltaTime * Mathf.Rad2Deg, body.angularVelocity / speed) * transform.rotation;
            }

            float radius = Radius(body);
            if (!collides || position.y - radius > 0f)
            {
                transform.position = position;
                body.grounded = false;
                return;
            }

            position.y = radius;
            transform.position = position;
            Vector3 velocity = body.velocity;
            bool touchDown = !body.grounded;
            if (velocity.y < 0f)
            {
                float impact = -velocity.y;
                velocity.y = impact > MinBounceSpeed ? impact * Bounciness : 0f;
                if (touchDown)
                {
                    velocity.x *= ImpactFriction;
                    velocity.z *= ImpactFriction;
                    body.angularVelocity *= ImpactFriction;
                }
            }
            float damping = Mathf.Exp(-GroundFriction * deltaTime);
            var sliding = new Vector3(velocity.x, 0f, velocity.z);
            sliding = Slow(sliding * damping, SlidingDeceleration * deltaTime);
            velocity.x = sliding.x;
            velocity.z = sliding.z;
            body.angularVelocity = Slow(body.angularVelocity * damping, SpinDeceleration * deltaTime);
            if (velocity.magnitude < RestSpeed && body.angularVelocity.magnitude < RestSpeed)
            {
                velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;
            }
            body.velocity = velocity;
            body.grounded = velocity.y <= 0f;
            if (touchDown)
            {
                var collision = new Collision(Ground);
                body.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static Vector3 Slow(Vector3 value, float amount)
        {
            float length = value.magnitude;
            return length <= amount ? Vector3.zero : value * ((length - amount) / length);
        }

        // A body with no collider at all is taken to have one; otherwise one of its colliders must be enabled.
        private static bool HasCollider(GameObject gameObject)
        {
            Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
            // A body with no collider at all still collides here, unlike Unity, where a Rigidbody
            // with no collider touches nothing.
            if (colliders.Length == 0)
            {
                return true;
            }
            foreach (Collider collider in colliders)
            {
                if (collider.enabled)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
