// stand-in for the engine's 2D texture: RGBA pixels kept in memory, PNG encoding
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] rgba;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			rgba = new byte[width * height * 4];
		}

		// nothing is rendered on this machine, so the screen read is opaque black; rows count from the bottom
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int sw = Math.Min((int)source.width, Screen.width - (int)source.x), sh = Math.Min((int)source.height, Screen.height - (int)source.y);
			for (int y = 0; y < sh && destY + y < h; y++)
				for (int x = 0; x < sw && destX + x < w; x++)
				{
					int i = ((destY + y) * w + destX + x) * 4;
					rgba[i] = rgba[i + 1] = rgba[i + 2] = 0;
					rgba[i + 3] = 255;
				}
		}

		public void Apply()
		{
			// no graphics card copy to upload here: EncodeToPNG reads the pixels kept in memory
		}

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = h - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(rgba, y * w * 4, w * 4);
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w);
			BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BigEndian(b, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			Buffer.BlockCopy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, data.Length + 8, ~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
