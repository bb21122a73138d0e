// Stand-in for UnityEngine's Sprite, Texture, Texture2D (pixels kept in an array), Material (properties
// in a dictionary), Renderer, SpriteRenderer and LineRenderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32,
        Alpha8
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        // The format and mip chain change nothing here: every texture keeps full Color32 pixels.
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height)
        {
        }

        // Row by row from the bottom left, as a copy.
        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            CheckSize(colors.Length);
            Array.Copy(colors, pixels, pixels.Length);
        }

        public void SetPixels(Color[] colors)
        {
            CheckSize(colors.Length);
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = colors[i];
            }
        }

        // Coordinates outside the texture wrap around (repeat mode).
        public void SetPixel(int x, int y, Color color)
        {
            if (width == 0 || height == 0)
            {
                return;
            }
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            pixels[y * width + x] = color;
        }

        // Pixels are used as they are set; there is no GPU copy to upload.
        public void Apply()
        {
        }

        void CheckSize(int length)
        {
            if (length < pixels.Length)
            {
                throw new ArgumentException("Texture2D: " + length + " colors given for " + pixels.Length + " pixels");
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }

        // For hosts and tests. The pivot is normalized (0..1 of the rect); bounds are in world units.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Vector2 size = rect.size / pixelsPerUnit;
            Vector2 center = new Vector2((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y);
            return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size) };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        internal Renderer owner;

        internal Material()
        {
            name = "Default-Material";
        }

        // A copy with its own property table, as Renderer.material makes.
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            properties = new Dictionary<string, object>(source.properties);
        }

        // The "_Color" property, white until set.
        public Color color
        {
            get { return properties.TryGetValue("_Color", out object c) ? (Color)c : Color.white; }
            set { properties["_Color"] = value; }
        }

        public void SetTexture(string name, Texture value)
        {
            properties[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return properties.TryGetValue(name, out object t) ? t as Texture : null;
        }

        public void SetInt(string name, int value)
        {
            properties[name] = value;
        }

        // 0 until set.
        public int GetInt(string name)
        {
            return properties.TryGetValue(name, out object v) && v is int i ? i : 0;
        }
    }

    public class Renderer : Component
    {
        Material own;

        // This renderer's own material, made on first access. A clone made by Instantiate still
        // holds the original's, and gets its own copy of it.
        public Material material
        {
            get
            {
                if (own == null || own.owner != this)
                {
                    own = own == null ? new Material() : new Material(own);
                    own.owner = this;
                }
                return own;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public float startWidth = 0.1f;

        // Growing keeps the existing points and adds zero ones.
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        // Sets the first positionCount points from the array.
        public void SetPositions(Vector3[] points)
        {
            Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }
}
