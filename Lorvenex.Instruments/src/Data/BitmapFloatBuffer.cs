/*
 * Wraps a BitmapBuffer and reads or writes its pixels as floats through the shared byte array.
 * Writes change the bytes seen by every other view of that buffer.
 */
namespace Lorvenex.Data
{
	public class BitmapFloatBuffer
	{
		BitmapBuffer byteBuffer;

		public BitmapBuffer ByteBuffer { get { return this.byteBuffer; } }

		public int Width { get { return this.ByteBuffer.Width; } }

		public int Height { get { return this.ByteBuffer.Height; } }

		public int BytePerPixel { get { return this.ByteBuffer.BytePerPixel; } }

		public int PixelDepth { get { return this.ByteBuffer.PixelDepth; } }

		public BitmapFloatBuffer (BitmapBuffer byteFrame)
		{
			this.byteBuffer = byteFrame;
		}

		/// <summary>
		/// Offset and row × Width + col count floats, not bytes. Width 4, row 1, col 2 gives
		/// element 6, which is bytes 24 to 27.
		/// </summary>
		public float this [int row, int col]
		{
			get { return this.ByteBuffer.FloatBuffer [this.ByteBuffer.Offset + (row * this.ByteBuffer.Width + col)]; }
			set { this.ByteBuffer.FloatBuffer [this.ByteBuffer.Offset + (row * this.ByteBuffer.Width + col)] = value; }
		}
	}
}
