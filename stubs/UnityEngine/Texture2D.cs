// Stand-in for Unity's Texture and Texture2D: only a size; LoadImage reads it from a PNG header.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// True for PNG data (width and height from IHDR, big-endian at bytes 16..23); false, size unchanged, otherwise.
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24) return false;
			for (int i = 0; i < signature.Length; i++)
				if (data[i] != signature[i]) return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] d, int at) => d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
	}
}
