// Stand-in for Unity's renderer, a plain one: the screen is one plain colour (Host.ScreenColour),
// Texture2D keeps its pixels per mip level and encodes a real PNG, a Material keeps the colours set on
// it, Shader.Find finds only the *.shader files that ship with the game, and GL draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    //! a texture whose pixels are kept per mip level, bottom row first as in Unity
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        protected TextureFormat Format;
        protected List<Color[]> Levels = new List<Color[]>();
        protected List<int> LevelWidths = new List<int>();
        protected List<int> LevelHeights = new List<int>();

        /// <summary>
        /// With mipmaps, each level halves both sizes (at least 1) down to 1x1.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            Format = format;

            int W = width;
            int H = height;
            AddLevel(W, H);
            while (mipmap && (W > 1 || H > 1))
            {
                W = Math.Max(1, W >> 1);
                H = Math.Max(1, H >> 1);
                AddLevel(W, H);
            }
        }

        void AddLevel(int W, int H)
        {
            Levels.Add(new Color[W * H]);
            LevelWidths.Add(W);
            LevelHeights.Add(H);
        }

        /// <summary>
        /// Reads the screen, which is one plain colour, into the rect placed at DestX/DestY.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Color[] Pixels = Levels[0];
            int EndX = Math.Min(width, destX + (int)source.width);
            int EndY = Math.Min(height, destY + (int)source.height);

            for (int Y = Math.Max(0, destY); Y < EndY; Y++)
            {
                for (int X = Math.Max(0, destX); X < EndX; X++)
                {
                    Pixels[Y * width + X] = Host.ScreenColour;
                }
            }

            if (recalculateMipMaps)
            {
                BuildMipChain();
            }
        }

        //! builds the mip chain from level 0
        public void Apply()
        {
            BuildMipChain();
        }

        /// <summary>
        /// Each pixel of a level is the average of the 2x2 block under it in the level above (the
        /// block is cut at the edge of an odd size).
        /// </summary>
        void BuildMipChain()
        {
            for (int L = 1; L < Levels.Count; L++)
            {
                Color[] Src = Levels[L - 1];
                int SW = LevelWidths[L - 1];
                int SH = LevelHeights[L - 1];
                Color[] Dst = Levels[L];
                int DW = LevelWidths[L];
                int DH = LevelHeights[L];

                for (int Y = 0; Y < DH; Y++)
                {
                    for (int X = 0; X < DW; X++)
                    {
                        float R = 0, G = 0, B = 0, A = 0;
                        int Count = 0;
                        for (int SY = Y * 2; SY < Math.Min(SH, Y * 2 + 2); SY++)
                        {
                            for (int SX = X * 2; SX < Math.Min(SW, X * 2 + 2); SX++)
                            {
                                Color C = Src[SY * SW + SX];
                                R += C.r;
                                G += C.g;
                                B += C.b;
                                A += C.a;
                                Count++;
                            }
                        }
                        Dst[Y * DW + X] = new Color(R / Count, G / Count, B / Count, A / Count);
                    }
                }
            }
        }

        //! a copy of the pixels of one mip level
        public Color[] GetPixels(int miplevel)
        {
            return (Color[])Levels[miplevel].Clone();
        }

        /// <summary>
        /// Sets level 0; as Unity, throws when the array holds fewer than width*height colours.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            if (colors.Length < width * height)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, Levels[0], width * height);
        }

        /// <summary>
        /// A real PNG of level 0: 8-bit RGB, top row first, zlib data.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            byte[] Raw = new byte[height * (1 + width * 3)];
            int I = 0;
            for (int Y = height - 1; Y >= 0; Y--)
            {
                Raw[I++] = 0; // filter: none
                for (int X = 0; X < width; X++)
                {
                    Color C = Levels[0][Y * width + X];
                    Raw[I++] = ToByte(C.r);
                    Raw[I++] = ToByte(C.g);
                    Raw[I++] = ToByte(C.b);
                }
            }

            MemoryStream Packed = new MemoryStream();
            using (ZLibStream Z = new ZLibStream(Packed, CompressionLevel.Optimal, true))
            {
                Z.Write(Raw, 0, Raw.Length);
            }

            byte[] Header = new byte[13];
            WriteBigEndian(Header, 0, (uint)width);
            WriteBigEndian(Header, 4, (uint)height);
            Header[8] = 8; // bit depth
            Header[9] = 2; // colour type: RGB

            MemoryStream Png = new MemoryStream();
            Png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(Png, "IHDR", Header);
            WriteChunk(Png, "IDAT", Packed.ToArray());
            WriteChunk(Png, "IEND", new byte[0]);
            return Png.ToArray();
        }

        static byte ToByte(float V)
        {
            return (byte)Math.Round(Math.Clamp(V, 0.0f, 1.0f) * 255.0f);
        }

        static void WriteBigEndian(byte[] Buf, int At, uint V)
        {
            Buf[At] = (byte)(V >> 24);
            Buf[At + 1] = (byte)(V >> 16);
            Buf[At + 2] = (byte)(V >> 8);
            Buf[At + 3] = (byte)V;
        }

        static void WriteChunk(Stream S, string Type, byte[] Data)
        {
            byte[] Body = new byte[4 + Data.Length];
            Encoding.ASCII.GetBytes(Type, 0, 4, Body, 0);
            Array.Copy(Data, 0, Body, 4, Data.Length);

            byte[] Word = new byte[4];
            WriteBigEndian(Word, 0, (uint)Data.Length);
            S.Write(Word, 0, 4);
            S.Write(Body, 0, Body.Length);
            WriteBigEndian(Word, 0, Crc32(Body));
            S.Write(Word, 0, 4);
        }

        static uint[] CrcTable;

        //! the CRC-32 of the PNG chunks (polynomial 0xEDB88320)
        static uint Crc32(byte[] Data)
        {
            if (CrcTable == null)
            {
                CrcTable = new uint[256];
                for (uint N = 0; N < 256; N++)
                {
                    uint C = N;
                    for (int K = 0; K < 8; K++)
                    {
                        C = (C & 1) != 0 ? 0xEDB88320u ^ (C >> 1) : C >> 1;
                    }
                    CrcTable[N] = C;
                }
            }

            uint Crc = 0xFFFFFFFFu;
            foreach (byte B in Data)
            {
                Crc = CrcTable[(Crc ^ B) & 0xFF] ^ (Crc >> 8);
            }
            return Crc ^ 0xFFFFFFFFu;
        }
    }

    //! a shader that the game ships: its name and ShaderLab source
    public class Shader : Object
    {
        protected string Source;

        static Dictionary<string, string> Shipped;

        Shader(string Name, string Text)
        {
            name = Name;
            Source = Text;
        }

        /// <summary>
        /// Finds a shader shipped with the game (a *.shader file under the program's folder, named by
        /// its first `Shader "Name"` line), else null. The folder is scanned once.
        /// </summary>
        public static Shader Find(string name)
        {
            if (Shipped == null)
            {
                Shipped = new Dictionary<string, string>();
                foreach (string F in Directory.GetFiles(AppContext.BaseDirectory, "*.shader", SearchOption.AllDirectories))
                {
                    string Text = File.ReadAllText(F);
                    Match M = Regex.Match(Text, "^\\s*Shader\\s+\"([^\"]*)\"", RegexOptions.Multiline);
                    if (M.Success)
                    {
                        Shipped[M.Groups[1].Value] = Text;
                    }
                }
            }

            string Found;
            if (Shipped.TryGetValue(name, out Found))
            {
                return new Shader(name, Found);
            }
            return null;
        }

        //! the number of Pass blocks in the source
        internal int CountPasses()
        {
            return Regex.Matches(Source, "\\bPass\\s*\\{").Count;
        }
    }

    //! a material: its shader and the colours set on it
    public class Material : Object
    {
        public Shader shader;

        protected Dictionary<string, Color> Colours = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public int passCount
        {
            get { return shader.CountPasses(); }
        }

        public void SetColor(string propertyName, Color color)
        {
            Colours[propertyName] = color;
        }

        //! as Unity, a colour never set reads as clear black
        public Color GetColor(string propertyName)
        {
            Color C;
            Colours.TryGetValue(propertyName, out C);
            return C;
        }

        //! nothing to set up: GL draws nothing
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    //! immediate-mode drawing; the stand-in draws nothing
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }

        public static void End()
        {
        }
    }
}
