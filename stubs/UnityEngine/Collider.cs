// Part of the plain stand-in for the Unity engine: Collider, BoxCollider and SphereCollider. Every collider is the
// box of its object: world position +- localScale/2 in x and y.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal float MinX { get { return transform.position.x - Math.Abs(transform.localScale.x) / 2f; } }
        internal float MaxX { get { return transform.position.x + Math.Abs(transform.localScale.x) / 2f; } }
        internal float MinY { get { return transform.position.y - Math.Abs(transform.localScale.y) / 2f; } }
        internal float MaxY { get { return transform.position.y + Math.Abs(transform.localScale.y) / 2f; } }
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>Uses the same box as a BoxCollider.</summary>
    public class SphereCollider : Collider
    {
    }
}
