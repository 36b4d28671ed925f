// Stand-in for the Unity engine: the frame step, time, input, the application, the camera and 2D bodies.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that Unity runs; the start calls Step once a frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// One frame: Start once before the first Update, then Update, on every object active in the
        /// hierarchy; then each body moves by its velocity. An object made during a step starts on the next.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var objects = GameObject.loaded.ToArray();
            foreach (var phase in new[] { "Start", "Update" })
            {
                foreach (var o in objects)
                {
                    foreach (var component in o.components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour && o.activeInHierarchy && behaviour.started == (phase == "Update"))
                        {
                            behaviour.started = true;
                            behaviour.Call(phase);
                        }
                    }
                }
            }
            foreach (var o in objects)
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body != null && o.activeInHierarchy)
                {
                    var p = o.transform.position;
                    o.transform.position = new Vector3(p.x + body.velocity.x * deltaTime, p.y + body.velocity.y * deltaTime, p.z);
                }
            }
            Input.heldBefore = Input.held;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Mouse0 = 323
    }

    /// <summary>The left mouse button and the pointer, as the start sets them.</summary>
    public static class Input
    {
        internal static bool held;
        internal static bool heldBefore;
        public static Vector3 mousePosition { get; set; }

        public static void SetMouseButton(bool down)
        {
            held = down;
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !heldBefore;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonDown(0);
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the start ends on it.</summary>
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.buildOrder.IndexOf(name));
        }
    }

    public class Camera : Component
    {
        /// <summary>One pixel is one world unit, measured from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + position.x, transform.position.y + position.y, position.z);
        }
    }

    /// <summary>A body moved by its velocity each frame; no gravity and no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
