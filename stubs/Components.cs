// Stand-in for the engine's parts that show things (animation, renderer, camera, GUI texture, audio); not the engine.
// Nothing is drawn: each part keeps the state that was set, and any clip or state name is a blank one (missing art).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1;
        public int layer { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] HashSet<string> playing = new HashSet<string>();

        public AnimationState this[string name]
        {
            get
            {
                // A name with no state gets a new blank one here; Unity's indexer returns null.
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        // Plays the clip, stopping the others of its layer.
        public bool Play(string animation)
        {
            int layer = this[animation].layer;
            playing.RemoveWhere(n => this[n].layer == layer);
            playing.Add(animation);
            // Always true here, even with no clip; Unity returns false when there is no clip to
            // play.
            return true;
        }

        /// <summary>
        /// Switches at once here; Unity's CrossFade fades over 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void Stop(string name) { playing.Remove(name); }
        public bool IsPlaying(string name) => playing.Contains(name);
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public string state { get; private set; }
        public string trigger { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;

        public Material material => own ??= new Material();
    }

    public class GUIElement : Behaviour
    {
    }

    // A flat image on the screen: pixelInset is measured from the screen's centre.
    public sealed class GUITexture : GUIElement
    {
        public Rect pixelInset { get; set; }

        public bool HitTest(Vector3 screenPosition)
        {
            float left = Screen.width / 2f + pixelInset.x, bottom = Screen.height / 2f + pixelInset.y;
            return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width
                && screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
        }
    }

    // A perspective camera looking along its forward.
    public sealed class Camera : Behaviour
    {
        [NonSerialized] Matrix4x4? projection;

        /// <summary>
        /// Fixed here, while Unity's fieldOfView and clip planes are settable per camera.
        /// </summary>
        const float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;

        // The first running camera tagged "MainCamera".
        public static Camera main => Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float aspect => Screen.width / (float)Screen.height;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (projection.HasValue) return projection.Value;
                float f = 1 / (float)Math.Tan(fieldOfView * Math.PI / 360), n = nearClipPlane, r = farClipPlane;
                return Matrix4x4.FromRows(
                    f / aspect, 0, 0, 0,
                    0, f, 0, 0,
                    0, 0, -(r + n) / (r - n), -2 * r * n / (r - n),
                    0, 0, -1, 0);
            }
            set { projection = value; }
        }

        // World to the camera's space, where the camera looks down -z.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion inv = transform.rotation.Inverse();
                Vector3 x = Quaternion.Rotate(inv, Vector3.right), y = Quaternion.Rotate(inv, Vector3.up), z = Quaternion.Rotate(inv, Vector3.forward);
                Vector3 t = Quaternion.Rotate(inv, -transform.position);
                return Matrix4x4.FromRows(
                    x.x, y.x, z.x, t.x,
                    x.y, y.y, z.y, t.y,
                    -x.z, -y.z, -z.z, -t.z,
                    0, 0, 0, 1);
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((2 * position.x / Screen.width - 1) * h * aspect, (2 * position.y / Screen.height - 1) * h, 1);
            // The ray starts at the camera's position and ignores a set projectionMatrix, while
            // Unity's starts on the near clip plane.
            return new Ray(transform.position, Quaternion.Rotate(transform.rotation, local));
        }
    }

    public sealed class AudioSource : Behaviour
    {
    }
}
