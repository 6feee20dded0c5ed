// Stand-in for UnityEngine's asset types the scripts load or hold (Texture, Texture2D,
// Sprite, AudioClip, RuntimeAnimatorController, ScriptableObject): blank values, no data.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void SetPixels(Color[] colors)
        {
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(0, 0);

        public Rect rect
        {
            get { return new Rect(0f, 0f, texture.width, texture.height); }
        }
    }

    public class AudioClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class ScriptableObject : Object
    {
    }
}
