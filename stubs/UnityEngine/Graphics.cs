// Stand-in for UnityEngine graphics assets and components: Texture/Texture2D (pixels held in memory; PNG/JPEG through
// SkiaSharp), Sprite, Material, Renderer, SpriteRenderer, Animator, ParticleSystem, TextMesh, Collider2D, Collision2D,
// TextAsset, AssetBundle (a zip archive whose entries are the assets by name).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using SkiaSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        RGB565 = 7
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Pixels are stored as Unity has them: row 0 is the bottom row.
    public class Texture2D : Texture
    {
        int w;
        int h;
        Color[] pixels;
        public TextureFormat format { get; private set; }

        // A blank placeholder, as the scene loader makes for missing art.
        internal Texture2D() : this(8, 8)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            // The mipChain argument is ignored and no mipmap levels exist, whereas Unity allocates
            // a mip chain when it is true.
            format = textureFormat;
            Allocate(width, height);
        }

        void Allocate(int width, int height)
        {
            w = Math.Max(1, width);
            h = Math.Max(1, height);
            pixels = new Color[w * h];
            Color start = HasAlpha ? Color.clear : Color.black;
            for (int i = 0; i < pixels.Length; i++) pixels[i] = start;
        }

        bool HasAlpha { get { return format != TextureFormat.RGB24 && format != TextureFormat.RGB565; } }

        public override int width { get { return w; } set { throw new NotSupportedException("Texture2D width can't be set"); } }
        public override int height { get { return h; } set { throw new NotSupportedException("Texture2D height can't be set"); } }

        Color Stored(Color c)
        {
            if (!HasAlpha) c.a = 1f;
            return c;
        }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped to the edge here, whereas Unity clamps
            // or repeats them according to the texture's wrap mode.
            x = Mathf.Clamp(x, 0, w - 1);
            y = Mathf.Clamp(y, 0, h - 1);
            return pixels[y * w + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= w || y >= h) return;
            pixels[y * w + x] = Stored(color);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
                throw new ArgumentException("Texture2D.GetPixels: block out of the texture's bounds");
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * w + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels: array size must be width * height");
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Stored(colors[i]);
        }

        // There is no screen: what is read is a blank (black) screen.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int rw = (int)source.width;
            int rh = (int)source.height;
            for (int row = 0; row < rh; row++)
                for (int col = 0; col < rw; col++)
                    SetPixel(destX + col, destY + row, Color.black);
        }

        public void Apply()
        {
            Apply(true, false);
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
            // Pixels live in memory only; there is no GPU copy to upload.
        }

        public byte[] EncodeToPNG()
        {
            return Encode(SKEncodedImageFormat.Png, 100);
        }

        byte[] Encode(SKEncodedImageFormat imageFormat, int quality)
        {
            SKImageInfo info = new SKImageInfo(w, h, SKColorType.Rgba8888, SKAlphaType.Unpremul);
            byte[] rgba = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    int at = ((h - 1 - y) * w + x) * 4;
                    rgba[at] = c.r;
                    rgba[at + 1] = c.g;
                    rgba[at + 2] = c.b;
                    rgba[at + 3] = c.a;
                }
            using (SKBitmap bitmap = new SKBitmap(info))
            {
                Marshal.Copy(rgba, 0, bitmap.GetPixels(), rgba.Length);
                using (SKData data = bitmap.Encode(imageFormat, quality))
                {
                    return data.ToArray();
                }
            }
        }

        // Decodes PNG or JPEG data into this texture, taking the image's size; false if the data is no image.
        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        /// <summary>
        /// markNonReadable is ignored, so the texture stays readable afterwards, unlike Unity,
        /// where true makes its pixels unreadable from script. The format also stays as it was,
        /// while Unity may change the format to suit the loaded image.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            using (SKCodec codec = SKCodec.Create(new SKMemoryStream(data)))
            {
                if (codec == null) return false;
                SKImageInfo info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Rgba8888, SKAlphaType.Unpremul);
                using (SKBitmap bitmap = SKBitmap.Decode(codec, info))
                {
                    if (bitmap == null) return false;
                    Allocate(bitmap.Width, bitmap.Height);
                    byte[] rgba = bitmap.Bytes;
                    int stride = bitmap.RowBytes;
                    for (int y = 0; y < h; y++)
                        for (int x = 0; x < w; x++)
                        {
                            int at = (h - 1 - y) * stride + x * 4;
                            pixels[y * w + x] = Stored(new Color32(rgba[at], rgba[at + 1], rgba[at + 2], rgba[at + 3]));
                        }
                }
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // A blank placeholder, as the scene loader makes for missing art.
        internal Sprite() : this(new Texture2D(), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f), 100f)
        {
        }

        Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            this.texture = texture;
            this.rect = rect;
            this.pivot = pivot;
            this.pixelsPerUnit = pixelsPerUnit;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            return new Sprite(texture, rect, pivot, pixelsPerUnit) { name = texture.name };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        internal Material()
        {
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public int sortingOrder;

        // Like Unity, the first read gives this renderer its own material.
        public Material material
        {
            get
            {
                if (ownMaterial == null) ownMaterial = new Material { name = name + " (Instance)" };
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty body: the parameter is not stored and no state change follows, whereas Unity's
        /// Animator sets the parameter and drives its transitions.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }

        // No animation clips exist: every state lasts one second.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { length = 1f };
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty body: nothing is emitted, whereas Unity starts the particle system playing.
        /// </summary>
        public void Play()
        {
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(byte[] bytes)
        {
            data = bytes ?? new byte[0];
        }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public override string ToString() { return text; }
    }

    // A downloaded bundle is read as a zip archive: each entry is one asset, named by its file name without extension.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        AssetBundle()
        {
        }

        internal static AssetBundle FromBytes(byte[] data)
        {
            if (data == null) return null;
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/")) continue;
                        using (Stream s = entry.Open())
                        using (MemoryStream m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            bundle.entries[Path.GetFileNameWithoutExtension(entry.Name)] = m.ToArray();
                        }
                    }
                }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The AssetBundle can't be loaded because it is not a valid bundle.");
                return null;
            }
        }

        public Object LoadAsset(string name, Type type)
        {
            byte[] data;
            if (!entries.TryGetValue(name, out data)) return null;
            Object asset = null;
            // Only textures and text assets can be made from an entry, and any other requested
            // type gives null, whereas Unity's LoadAsset returns any asset type the bundle holds.
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D tex = new Texture2D(2, 2);
                if (tex.LoadImage(data)) asset = tex;
            }
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                asset = new TextAsset(data);
            }
            if (asset != null) asset.name = name;
            return asset;
        }

        /// <summary>
        /// The argument is ignored and only the bundle's entries are dropped, so assets loaded
        /// earlier stay usable, whereas Unity with true also destroys the objects loaded from the
        /// bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { entries.Clear(); }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest(LoadAsset(name, typeof(T)));
        }
    }

    // The asset is loaded at once; yielding it resumes the coroutine on the next step (a finished enumerator).
    public class AssetBundleRequest : System.Collections.IEnumerator
    {
        public Object asset { get; private set; }

        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        object System.Collections.IEnumerator.Current { get { return null; } }
        bool System.Collections.IEnumerator.MoveNext() { return false; }
        void System.Collections.IEnumerator.Reset() { }
    }
}
