/*
 * Parses a raw bitmap frame: a header of five little-endian 16-bit values, then Height × Width ×
 * BytePerPixel bytes of pixel data copied into a private array. Short, float and Int32 array views
 * overlap that array, and the typed wrapper classes index through them.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
	public class BitmapBuffer
	{
		DataFrameBuffer data;

		public byte[] ByteBuffer { get { return this.data.ByteBuffer; } }

		internal short[] ShortBuffer { get { return this.data.ShortBuffer; } }

		internal float[] FloatBuffer { get { return this.data.FloatBuffer; } }

		internal Int32[] Int32Buffer { get { return this.data.Int32Buffer; } }

		public int BytePerPixel { get; private set; }

		public int PixelDepth { get; private set; }

		public int Width { get; private set; }

		public int Height { get; private set; }

		public int Offset { get; set; }

		public BitmapBuffer (byte[] data)
		{
			Guard.ThrowArgumentNullException (data);

			this.Offset = 0;

			using (var stream = new MemoryStream (data))
			using (var rd = new BinaryReader (stream))
			{
				this.Width = rd.ReadInt16 ();
				this.Height = rd.ReadInt16 ();
				this.BytePerPixel = rd.ReadInt16 ();
				this.PixelDepth = rd.ReadInt16 ();
				// The fifth header value is read so that pixel data starts after the full 10-byte
				// header.
				var Step = rd.ReadInt16 ();

				if (this.Width < 0 || this.Height < 0 || this.BytePerPixel < 0)
					throw new InvalidDataException ("Invalid bitmap dimensions.");

				// The product is computed as a long so large header values cannot overflow int
				// before the length check. For example, 4 × 3 pixels at 2 bytes each needs 24
				// bytes after the header.
				long frameLength = (long)this.Height * this.Width * this.BytePerPixel;
				if (frameLength > stream.Length - stream.Position)
					throw new InvalidDataException ("Bitmap data is shorter than its header describes.");

				var length = (int)frameLength;
				var buffer = new Byte[length];
				rd.Read (buffer, 0, length);
				this.data = new DataFrameBuffer (buffer);
			}
		}

		/// <summary>
		/// Indexes single bytes at Offset + row × Width + col, without scaling by BytePerPixel.
		/// With Width 4 and Offset 0, [1, 2] reads byte 6.
		/// </summary>
		public byte this [int row, int col]
		{
			get { return this.ByteBuffer [this.Offset + row * this.Width + col]; }
			set { this.ByteBuffer [this.Offset + row * this.Width + col] = value; }
		}

		/// <summary>
		/// Explicit layout puts all four array fields at offset 0, so each typed field refers to
		/// the byte array set in the constructor.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		class DataFrameBuffer
		{
			[FieldOffset(0)] 
			public byte[] ByteBuffer;

			[FieldOffset(0)] 
			public short[] ShortBuffer;

			[FieldOffset(0)] 
			public float[] FloatBuffer;

			[FieldOffset(0)]
			public Int32[] Int32Buffer;

			public DataFrameBuffer (byte[] data)
			{
				this.ByteBuffer = data;
			}
		}
	}
}
