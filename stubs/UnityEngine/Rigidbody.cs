// Part of the plain stand-in for the Unity engine: Rigidbody, with gravity and no collisions. It keeps what it is
// given; forces and gravity change its velocity, and a body that is not kinematic moves by its velocity each frame.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private bool mIsKinematic;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        /// <summary>A body that is not kinematic gains gravity, (0, -9.81, 0) a second.</summary>
        public bool useGravity { get; set; } = true;

        /// <summary>A kinematic body is not moved by forces or velocity; making it kinematic stops it.</summary>
        public bool isKinematic
        {
            get { return mIsKinematic; }
            set
            {
                mIsKinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                    angularVelocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        /// <summary>As over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mIsKinematic) return;
            velocity += mode == ForceMode.Force ? force * (0.02f / mass) : force / mass;
        }

        /// <summary>Away from the explosion, fading to nothing at its radius (upwardsModifier is ignored).</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 0f ? away / distance : Vector3.up;
            AddForce(direction * (explosionForce * (1f - distance / explosionRadius)), mode);
        }

        /// <summary>The frame's move of the bodies of the active scene objects.</summary>
        internal static void MoveBodies()
        {
            foreach (Object o in Engine.FindSceneObjects(typeof(Rigidbody)))
            {
                Rigidbody body = (Rigidbody)o;
                if (body.mIsKinematic) continue;
                if (body.useGravity) body.velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;
                if (body.velocity != Vector3.zero) body.transform.position += body.velocity * Time.deltaTime;
            }
        }
    }
}
