// Part of the plain stand-in for the Unity engine: ParticleEmitter and ParticleRenderer (the old particle system), no
// particles. An emitting emitter reports the objects that its box touches through OnParticleCollision.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleEmitter : Behaviour
    {
        public bool emit { get; set; } = true;
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
        public Vector3 rndVelocity { get; set; }

        /// <summary>The frame's particle contacts: each enabled, emitting emitter on an active scene object sends
        /// OnParticleCollision(other) to its own object for each other object with a collider whose box its own box
        /// (position +- localScale/2) overlaps.</summary>
        internal static void SendCollisions()
        {
            List<Collider> colliders = null;
            foreach (Object o in Engine.FindSceneObjects(typeof(ParticleEmitter)))
            {
                ParticleEmitter emitter = (ParticleEmitter)o;
                if (!emitter.enabled || !emitter.emit) continue;
                if (colliders == null) colliders = Physics.ActiveColliders();
                Vector3 p = emitter.transform.position, s = emitter.transform.localScale;
                float hx = System.Math.Abs(s.x) / 2f, hy = System.Math.Abs(s.y) / 2f;
                List<GameObject> hit = new List<GameObject>();
                foreach (Collider c in colliders)
                {
                    if (ReferenceEquals(c.gameObject, emitter.gameObject) || hit.Contains(c.gameObject)) continue;
                    if (Physics.Overlap(p.x - hx, p.x + hx, p.y - hy, p.y + hy, c)) hit.Add(c.gameObject);
                }
                foreach (GameObject other in hit)
                {
                    if (emitter.gameObject && other) emitter.gameObject.Send("OnParticleCollision", other);
                }
            }
        }
    }

    public class ParticleRenderer : Renderer
    {
    }
}
