// Stand-in for the Unity engine: blank assets (audio/animation clips, textures, materials, meshes).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Here this is a plain field with no vertices behind it; Unity derives mesh bounds from
        /// the vertices.
        /// </summary>
        public Bounds bounds;
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        // A blank (transparent) RGBA image of the texture's size.
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                z.Write(new byte[(width * 4 + 1) * height], 0, (width * 4 + 1) * height);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Put(ihdr, 0, (uint)width);
            Put(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            Put(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Put(b, 8 + data.Length, ~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material() { }

        /// <summary>
        /// This copies only these four values; Unity's copy constructor copies the shader and all
        /// of its properties.
        /// </summary>
        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            name = source.name;
        }
    }
}
