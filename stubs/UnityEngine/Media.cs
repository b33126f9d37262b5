// Stand-in for the engine's sound, particle, sprite, 2D collider and render types. Nothing is drawn
// or heard: an AudioSource logs what it plays and at what volume, renderer types keep sizes and
// references, and Collider2D is a box that EngineLoop checks for triggers.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public void Play()
        {
            Debug.Log(name + ": play " + clip.name + " at volume " + volume);
        }

        public void Stop()
        {
            Debug.Log(name + ": stop");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + ": play " + clip.name + " at volume " + volume);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    /// <summary>A box of size and offset around the object's position, in world units.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // The size is used as given, ignoring the transform's scale, while a Unity box
            // collider grows and shrinks with its object's scale.
            return System.Math.Abs(a.x + offset.x - b.x - other.offset.x) < (size.x + other.size.x) / 2
                && System.Math.Abs(a.y + offset.y - b.y - other.offset.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public void Render()
        {
        }
    }

    public enum FilterMode
    {
        Bilinear
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public FilterMode filterMode { get; set; }

        /// <summary>
        /// A new texture is made on every call, while Unity hands back pooled textures.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public void Release()
        {
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// No pixels are copied, unlike Unity, which reads them from RenderTexture.active.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        internal Material(Shader shader)
        {
            this.shader = shader;
        }

        internal Shader shader { get; }

        public void SetFloat(string name, float value)
        {
        }

        public void SetTexture(string name, Texture value)
        {
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }
}
