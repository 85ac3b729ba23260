// Stand-in for the engine (not the engine itself): plain physics. Bodies move by their velocity, boxes
// are axis-aligned, overlaps that begin send trigger or collision messages, and rays find the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezeAll = 126
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;
        public float angularDrag = 0.05f;
        public float mass = 1;

        /// <summary>
        /// Unity applies ForceMode.Force over the fixed physics step; this stub scales by
        /// Time.deltaTime of the frame in which it is called.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Middle => transform.TransformPoint(center);

        internal Vector3 Half
        {
            get
            {
                var s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Holds(Vector3 p)
        {
            var d = p - Middle;
            var h = Half;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }
    }

    public class WheelCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float steerAngle;
        public float rpm;

        // Casts down from the wheel's centre over suspension travel plus radius; the sideways slip is the
        // speed of the wheel's body across the wheel.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out var ground, suspensionDistance + radius)) return false;
            var body = Physics.Body(this);
            hit.point = ground.point;
            hit.sidewaysSlip = body ? Vector3.Dot(body.velocity, transform.right) : 0;
            return true;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Host.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled && !b.destroyed).ToList();

        internal static Rigidbody Body(Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.rigidbody) return t.rigidbody;
            return null;
        }

        /// <summary>
        /// Unlike Unity, this stub applies no gravity, drag or angular velocity. A non-kinematic
        /// body only moves by velocity times the frame's deltaTime.
        /// </summary>
        internal static void Simulate()
        {
            foreach (var g in Host.objects.Where(g => g.activeInHierarchy).ToList())
            {
                var body = g.rigidbody;
                if (body && !body.isKinematic) g.transform.position += body.velocity * Time.deltaTime;
            }
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    var bodyA = Body(a);
                    var bodyB = Body(b);
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !Overlap(a, b, out var point)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Host.SendAll(a.gameObject, "OnTriggerEnter", b);
                        Host.SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        var contact = new[] { new ContactPoint { point = point } };
                        Host.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contact });
                        Host.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contact });
                    }
                }
            // Only trigger pairs get an exit message. Unlike Unity, this stub never sends
            // OnCollisionExit, OnCollisionStay or OnTriggerStay.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                if ((a.isTrigger || b.isTrigger) && a && b)
                {
                    Host.SendAll(a.gameObject, "OnTriggerExit", b);
                    Host.SendAll(b.gameObject, "OnTriggerExit", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 point)
        {
            Vector3 ca = a.Middle, cb = b.Middle, ha = a.Half, hb = b.Half;
            point = Vector3.zero;
            float[] lo = new float[3], hi = new float[3];
            float[] pa = { ca.x, ca.y, ca.z }, pb = { cb.x, cb.y, cb.z }, sa = { ha.x, ha.y, ha.z }, sb = { hb.x, hb.y, hb.z };
            for (int k = 0; k < 3; k++)
            {
                lo[k] = Math.Max(pa[k] - sa[k], pb[k] - sb[k]);
                hi[k] = Math.Min(pa[k] + sa[k], pb[k] + sb[k]);
                if (lo[k] >= hi[k]) return false;
            }
            point = new Vector3((lo[0] + hi[0]) / 2, (lo[1] + hi[1]) / 2, (lo[2] + hi[2]) / 2);
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(origin, direction, out hitInfo, maxDistance, ~(1 << 2));

        // The nearest box on the mask's layers; boxes that hold the origin are skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var box in Boxes())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || box.Holds(origin)) continue;
                Vector3 c = box.Middle, h = box.Half;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, s = { h.x, h.y, h.z };
                float near = 0, far = maxDistance;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f)
                    {
                        if (Math.Abs(o[k]) > s[k]) far = -1;
                        continue;
                    }
                    float t1 = (-s[k] - o[k]) / d[k], t2 = (s[k] - o[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = origin + dir * near, collider = box };
                }
            }
            return best < float.MaxValue;
        }
    }
}
