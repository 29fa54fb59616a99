// Stand-in for Unity's Input (state set by the start: SetMouse/SetKey, stand-in only; no touches, axes at 0),
// Camera (a plain top-down camera: Camera.unitsPerPixel world units per screen pixel, rays straight down),
// and Physics.Raycast against box and sphere colliders with the layer mask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool held, wasHeld, down, up;
        static readonly Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>Stand-in only: the mouse (button 0) for the next frames; Down/Up come from the change between frames.</summary>
        public static void SetMouse(Vector3 screenPos, bool heldDown) { mouse = screenPos; held = heldDown; }
        public static void SetKey(KeyCode key, bool isDown) { if (isDown) keys.Add(key); else keys.Remove(key); }

        internal static void BeginFrame() { down = held && !wasHeld; up = !held && wasHeld; wasHeld = held; }

        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 can report as held here, while Unity's GetMouseButton also reads buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Every axis name gives 0 here, even one that is not set up, for which Unity throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }

    public class Camera : Behaviour
    {
        /// <summary>Stand-in only: world units per screen pixel of the top-down camera.</summary>
        public static float unitsPerPixel = 0.05f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in EngineLoop.objects)
                    if (!g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
                    { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            // The camera's rotation and fieldOfView play no part here, while Unity builds the ray
            // from the camera's orientation and projection.
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y, c.z + (p.y - Screen.height / 2f) * unitsPerPixel), Vector3.down);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / unitsPerPixel, Screen.height / 2f + (p.z - c.z) / unitsPerPixel, c.y - p.y);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool Hit(Ray r, out float d) { d = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>Axis-aligned world box from the transform's position and lossy scale.</summary>
        internal override bool Hit(Ray r, out float d)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s);
            Vector3 h = Vector3.Scale(size, s) * 0.5f;
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, dir = { r.direction.x, r.direction.y, r.direction.z },
                lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            d = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < Math.Max(tmin, 0)) return false;
            // A ray starting inside the box hits at distance 0 here, while Unity's Physics.Raycast
            // does not report a collider that contains the ray's origin.
            d = Math.Max(tmin, 0);
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool Hit(Ray r, out float d)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s);
            float rad = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 oc = r.origin - c;
            float b = Vector3.Dot(oc, r.direction), q = oc.sqrMagnitude - rad * rad, disc = b * b - q;
            d = 0;
            if (disc < 0) return false;
            float sq = (float)Math.Sqrt(disc), t = -b - sq;
            if (t < 0) t = -b + sq;
            if (t < 0) return false;
            // As with the box, an origin inside the sphere gives a hit at distance 0, which
            // Unity's raycast would not report.
            d = q <= 0 ? 0 : t;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var g in EngineLoop.objects)
            {
                if (g.destroyed || (layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                    if (c is Collider col && col.enabled && !col.destroyed && col.Hit(ray, out float d) && d <= maxDistance && d < best)
                    { best = d; hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) }; }
            }
            return best < float.PositiveInfinity;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
    }
}
