// A stand-in for the Unity engine, which can't be had here: only the members that the scripts and
// the example call, doing their real work so that the scripts run outside the engine.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
    public class Object {
        public string name;
        bool destroyed;

        /// <summary>
        /// Destroy takes effect at once in this stub, so the object and, for a GameObject, each of
        /// its components test false straight after the call; Unity defers the destruction until
        /// after the current update loop.
        /// </summary>
        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        public static implicit operator bool(Object obj) {
            return obj is not null && !obj.destroyed;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name) {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this, name = this.name };
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return this.components.Find(c => c is T) as T;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return this.gameObject.transform; } }
        public Renderer renderer { get { return this.GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get { return this.rotation.eulerAngles; } }

        public void LookAt(Transform target) {
            this.rotation = Quaternion.LookRotation(target.position - this.position);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion {
        const float Degrees = 180 / MathF.PI;
        N.Quaternion q;

        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y / Degrees, x / Degrees, z / Degrees) };
        }

        public static Quaternion LookRotation(Vector3 forward) {
            var across = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(MathF.Atan2(-forward.y, across) * Degrees, MathF.Atan2(forward.x, forward.z) * Degrees, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
            return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 v) {
            var turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        public Vector3 eulerAngles {
            get {
                var (x, y, z, w) = (this.q.X, this.q.Y, this.q.Z, this.q.W);
                var pitch = MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
                var yaw = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                var roll = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        static float Wrap(float radians) {
            return (radians * Degrees + 360) % 360;
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) {
            return Math.Clamp(value, min, max);
        }
    }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02 s here unless code assigns it; in Unity it is the length of the last
        /// frame, or the fixed step when read during FixedUpdate.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) {
            return axes.GetValueOrDefault(name);
        }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return values.GetValueOrDefault(key) is int i ? i : 0; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key) { return values.GetValueOrDefault(key) is float f ? f : 0; }
    }

    public class Renderer : Component {
        /// <summary>
        /// A plain field here, so every reader gets the same Material; in Unity, reading material
        /// gives the renderer its own copy of the shared material.
        /// </summary>
        public Material material = new Material();
    }

    public class Material : Object {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture texture) { this.textures[name] = texture; }
        public Texture GetTexture(string name) { return this.textures.GetValueOrDefault(name); }
    }

    public class Texture : Object {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component {
        // No sound device here: each sound is a line on standard output.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
            Console.WriteLine($"sound {clip.name} at ({position.x}, {position.y}, {position.z}) volume {volume}");
        }
    }

    public class Rigidbody : Component {
        public bool freezeRotation;
    }
}
