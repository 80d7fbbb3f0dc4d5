// Part of the plain stand-in for the Unity engine: Physics in x and y with boxes (see Collider): trigger contacts each
// frame, Raycast along z, OverlapSphere; plus Ray and RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A ray along +z, the camera's view.</summary>
    public struct Ray
    {
        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }

        public Vector3 origin { get; }
    }

    public struct RaycastHit
    {
        internal Collider mCollider;
        internal float mDistance;

        public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
    }

    public static class Physics
    {
        // The collider pairs (ids, smaller first) that touched in the last frame.
        private static HashSet<long> sContacts = new HashSet<long>();

        /// <summary>The nearest collider along the ray (in z) whose box holds the ray's x,y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float x = ray.origin.x, y = ray.origin.y;
            foreach (Collider c in ActiveColliders())
            {
                if (x < c.MinX || x > c.MaxX || y < c.MinY || y > c.MaxY) continue;
                float along = c.transform.position.z - ray.origin.z;
                if (along < 0f || along > distance || (found && along >= hitInfo.mDistance)) continue;
                hitInfo.mCollider = c;
                hitInfo.mDistance = along;
                found = true;
            }
            return found;
        }

        /// <summary>The colliders whose box meets the circle (in x and y).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in ActiveColliders())
            {
                float dx = position.x - Math.Max(c.MinX, Math.Min(position.x, c.MaxX));
                float dy = position.y - Math.Max(c.MinY, Math.Min(position.y, c.MaxY));
                if (dx * dx + dy * dy <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }

        /// <summary>The enabled colliders of the active scene objects.</summary>
        internal static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Engine.FindSceneObjects(typeof(Collider)))
                if (((Collider)o).enabled) list.Add((Collider)o);
            return list;
        }

        internal static bool Overlap(float minX, float maxX, float minY, float maxY, Collider c)
        {
            return minX < c.MaxX && c.MinX < maxX && minY < c.MaxY && c.MinY < maxY;
        }

        /// <summary>The frame's contacts: for each overlapping pair of colliders on two objects, one of them a
        /// trigger and the other not (two triggers do not meet, as in Unity's old PhysX) and one of the objects with a
        /// Rigidbody, OnTriggerEnter on the first frame and OnTriggerStay after, to both objects.</summary>
        internal static void SendTriggers()
        {
            List<Collider> colliders = ActiveColliders();
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> enters = new List<KeyValuePair<Collider, Collider>>();
            List<KeyValuePair<Collider, Collider>> stays = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || a.isTrigger == b.isTrigger) continue;
                    if (a.rigidbody == null && b.rigidbody == null) continue;
                    if (!Overlap(a.MinX, a.MaxX, a.MinY, a.MaxY, b)) continue;
                    long key = a.mId < b.mId ? ((long)a.mId << 32) | (uint)b.mId : ((long)b.mId << 32) | (uint)a.mId;
                    now.Add(key);
                    (sContacts.Contains(key) ? stays : enters).Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            sContacts = now;
            Send("OnTriggerEnter", enters);
            Send("OnTriggerStay", stays);
        }

        private static void Send(string message, List<KeyValuePair<Collider, Collider>> pairs)
        {
            foreach (KeyValuePair<Collider, Collider> pair in pairs)
            {
                if (pair.Key.gameObject) pair.Key.gameObject.Send(message, pair.Value);
                if (pair.Value.gameObject) pair.Value.gameObject.Send(message, pair.Key);
            }
        }

        internal static void ClearContacts()
        {
            sContacts = new HashSet<long>();
        }
    }
}
