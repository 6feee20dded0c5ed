// Stand-in for UnityEngine's components that only hold values here: AudioSource,
// Renderer/SpriteRenderer, ParticleSystem, Rigidbody, Rigidbody2D, Camera, Canvas. Nothing is
// played, drawn or simulated.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;

        // Nothing plays, so no clip is ever playing.
        public bool isPlaying
        {
            get { return false; }
        }

        public void Play()
        {
        }

        public void Play(ulong delay)
        {
        }

        public void PlayDelayed(float delay)
        {
        }

        public void Stop()
        {
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // The sprite's extent in the world: empty, as no art is loaded.
        public Bounds bounds
        {
            get { return new Bounds(); }
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
        }

        public Color startColor = Color.white;
        public int maxParticles = 1000;

        public void Play()
        {
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;

        public void AddForce(Vector3 force)
        {
        }
    }

    public class Rigidbody2D : Component
    {
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        // No projection here: a screen point maps to the same world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public sealed class TouchScreenKeyboard
    {
    }

    public static class ColorUtility
    {
        // The colour as RRGGBB hex digits.
        public static string ToHtmlStringRGB(Color color)
        {
            return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
        }

        private static int ToByte(float f)
        {
            return Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
        }
    }
}
