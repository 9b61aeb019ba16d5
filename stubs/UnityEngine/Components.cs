// Stand-in for the Unity engine: camera, physics bodies, light, UI, events and render settings. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // One pinhole projection: forward, right and up from the Euler angles (pitch, yaw), pixels per unit at distance 1.
        void View(out Vector3 forward, out Vector3 right, out Vector3 up, out float scale)
        {
            float pitch = transform.eulerAngles.x * MathF.PI / 180, yaw = transform.eulerAngles.y * MathF.PI / 180;
            forward = new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
            right = new Vector3(MathF.Cos(yaw), 0, -MathF.Sin(yaw));
            up = new Vector3(MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(pitch), MathF.Cos(yaw) * MathF.Sin(pitch));
            scale = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);
        }

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        /// <summary>
        /// Roll, the z Euler angle, is ignored here, unlike Unity, which projects with the camera's
        /// full rotation.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            View(out var forward, out var right, out var up, out var scale);
            var d = position - transform.position;
            float z = Dot(d, forward);
            return new Vector3(Screen.width / 2f + Dot(d, right) * scale / z, Screen.height / 2f + Dot(d, up) * scale / z, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            View(out var forward, out var right, out var up, out var scale);
            float z = position.z;
            return transform.position + forward * z + right * ((position.x - Screen.width / 2f) * z / scale) + up * ((position.y - Screen.height / 2f) * z / scale);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);

        // The plain physics step: gravity, then move by the velocity.
        internal void Step()
        {
            // Unity's physics also resolves collisions and sends trigger and collision messages;
            // here nothing collides, and contacts come only from the host's enter and land
            // commands.
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class Collider : Component { }

    public class CapsuleCollider : Collider
    {
        public float height = 2;
        public Vector3 center;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Toggle : Behaviour
    {
        bool on = true;
        public Events.UnityEvent<bool> onValueChanged = new();

        // A new value calls the listeners, as a click does.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent
    {
        public bool active = true;
    }

    public class VolumeProfile
    {
        public List<VolumeComponent> components = new();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Bloom : VolumeComponent { }
    public class WhiteBalance : VolumeComponent { }
    public class ColorAdjustments : VolumeComponent { }
    public class Vignette : VolumeComponent { }
    public class Tonemapping : VolumeComponent { }

    public enum AntialiasingMode { None, FastApproximateAntialiasing, SubpixelMorphologicalAntiAliasing }

    public class RenderingFeatures
    {
        public bool msaa = true;
    }

    public class UniversalRenderer
    {
        public RenderingFeatures supportedRenderingFeatures { get; } = new();
    }
}
