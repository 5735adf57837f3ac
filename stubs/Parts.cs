// Stand-in for the Unity engine: the parts that scripts use, with no physics solver and no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A trigger volume; the host declares which ones touch.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// The ground is the plane y = 0.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 moved = transform.localPosition + motion;
            isGrounded = moved.y <= 0;
            if (isGrounded)
            {
                moved.y = 0;
            }
            transform.localPosition = moved;
        }
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>
        /// Adds the torque, turned by the body's rotation, to the angular velocity, capped at maxAngularVelocity.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 spin = angularVelocity + Transform.Turn(transform.rotation, torque);
            float length = MathF.Sqrt(spin.x * spin.x + spin.y * spin.y + spin.z * spin.z);
            angularVelocity = length > maxAngularVelocity ? spin * (maxAngularVelocity / length) : spin;
        }
    }

    /// <summary>
    /// Keeps its values and the triggers set, for the screen.
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, int> integers { get; private set; } = new Dictionary<string, int>();
        public Dictionary<string, int> triggers { get; private set; } = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers[name] = triggers.GetValueOrDefault(name) + 1;
        }

        internal override Component Clone(GameObject owner)
        {
            Animator copy = (Animator)base.Clone(owner);
            copy.integers = new Dictionary<string, int>(integers);
            copy.triggers = new Dictionary<string, int>(triggers);
            return copy;
        }
    }

    public class Light : Component
    {
        public Color color;
    }

    public class ParticleSystem : Component
    {
        public bool isStopped { get; private set; } = true;

        public void Play()
        {
            isStopped = false;
        }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public class Shader
    {
        internal static readonly List<string> names = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
            return names.IndexOf(name);
        }
    }

    public class Material : Object
    {
        public Dictionary<string, float> floats { get; } = new Dictionary<string, float>();

        public void SetFloat(int nameID, float value)
        {
            floats[Shader.names[nameID]] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
    }

    public class Texture2D : Object
    {
        private Color32[] pixels;

        public int width { get; }

        public int height { get; }

        public bool isReadable { get; internal set; } = true;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>
        /// Row by row from the bottom left.
        /// </summary>
        public void SetPixels32(Color32[] colors)
        {
            // The given array itself is kept, with no check of its length, unlike Unity, which
            // copies the colours into the texture.
            pixels = colors;
        }

        public Color32[] GetPixels32()
        {
            if (!isReadable)
            {
                throw new UnityException("Texture '" + name + "' is not readable.");
            }
            return pixels;
        }

        /// <summary>
        /// Blends the four pixels nearest to u, v (0..1 across the texture), clamped at the edges.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f;
            float y = v * height - 0.5f;
            int left = (int)MathF.Floor(x);
            int bottom = (int)MathF.Floor(y);
            Color Pixel(int px, int py) => pixels[Math.Clamp(py, 0, height - 1) * width + Math.Clamp(px, 0, width - 1)];
            Color lower = Color.Lerp(Pixel(left, bottom), Pixel(left + 1, bottom), x - left);
            Color upper = Color.Lerp(Pixel(left, bottom + 1), Pixel(left + 1, bottom + 1), x - left);
            return Color.Lerp(lower, upper, y - bottom);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped here, unlike Unity, whose sprite keeps it.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point less the rect's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always returns true and ignores the camera and the rect's rotation and scale, unlike
            // Unity, which projects the point through the camera onto the rect's plane.
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }
}
