// Stand-in for the Unity engine's built-in components and assets. Not Unity: nothing is drawn,
// played or simulated beyond what the scripts read back; each keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }

        /// <summary>Copies from RenderTexture.active.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height)
                        pixels[(destY + y) * width + destX + x] = rt.pixels[((int)source.y + y) * rt.width + (int)source.x + x];
        }

        /// <summary>
        /// Does nothing: ReadPixels results can be read back at once, whereas Unity needs Apply to
        /// upload pixel changes to the graphics card.
        /// </summary>
        public void Apply() { }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }
    }

    /// <summary>Holds pixels that the host fills, as a camera drawing into it would.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public readonly Color[] pixels;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; pixels = new Color[width * height]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        internal Sprite(string name, Texture2D texture) { this.name = name; this.texture = texture; }
    }

    public class Renderer : Component
    {
        Material mat = new Material();
        public bool enabled { get; set; } = true;
        public Material material { get { return mat; } set { mat = value; } }
        /// <summary>
        /// A box at the object's position and scale whatever is drawn, unlike Unity, which measures
        /// the rendered geometry.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        internal override Component CloneFor(GameObject owner)
        {
            var c = (Renderer)base.CloneFor(owner);
            c.mat = new Material { name = mat.name, color = mat.color };
            return c;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's texture at 100 pixels a unit, scaled and centred on the object.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var size = new Vector3(sprite.texture.width / 100f, sprite.texture.height / 100f, 0);
                return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            // Any enabled camera qualifies, unlike Unity, which only returns a camera whose object
            // is tagged MainCamera.
            get
            {
                foreach (var g in World.objects)
                    if (g.InScene && g.activeInHierarchy)
                    {
                        var c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        /// <summary>Orthographic: the screen spans 2 x orthographicSize units high; z is the distance along forward.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Always treats the camera as orthographic; Unity projects through the view frustum
            // when the camera is perspective.
            float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float drag, mass = 1;

        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity = velocity + force * (Time.fixedDeltaTime / mass);
        }

        /// <summary>Moves by its velocity, slowing by its drag until it stops with velocity exactly zero.</summary>
        internal void Move(float step)
        {
            transform.position = transform.position + (Vector3)(velocity * step);
            velocity = velocity * Mathf.Clamp01(1 - drag * step);
            if (velocity.magnitude < 0.01f) velocity = Vector2.zero;
        }
    }

    public class TextMesh : Component
    {
        public string text;
        public int fontSize;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class AnimationState
    {
        public float time;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        /// <summary>
        /// An unknown name makes a new empty state, unlike Unity, which returns null when no clip
        /// has that name.
        /// </summary>
        public AnimationState this[string name] { get { return states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState(); } }
        /// <summary>
        /// Always returns true, even for a name with no clip, where Unity returns false.
        /// </summary>
        public bool Play(string animationName) { playing = animationName; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    /// <summary>The host sets the current state with Play; triggers are kept until reset.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        string state = "";
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public bool GetBool(string name) { return triggers.Contains(name); }
    }

    public class ParticleEmitter : Component
    {
        public float maxEnergy;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets isPlaying: nothing is emitted, and child systems, which Unity plays too by
        /// default, are left alone.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class GUIText : Behaviour { }

    public class GUITexture : Behaviour { }
}
