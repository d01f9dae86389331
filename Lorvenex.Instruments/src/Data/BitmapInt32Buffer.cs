/*
 * Wraps a BitmapBuffer and reads or writes its pixels as Int32 values through the shared byte
 * array. Writes change the bytes seen by every other view.
 */
using System;

namespace Lorvenex.Data
{
	public class BitmapInt32Buffer
	{
		BitmapBuffer byteBuffer;

		public BitmapBuffer ByteBuffer { get { return this.byteBuffer; } }

		public int Width { get { return this.ByteBuffer.Width; } }

		public int Height { get { return this.ByteBuffer.Height; } }

		public int BytePerPixel { get { return this.ByteBuffer.BytePerPixel; } }

		public int PixelDepth { get { return this.ByteBuffer.PixelDepth; } }

		public BitmapInt32Buffer (BitmapBuffer byteFrame)
		{
			this.byteBuffer = byteFrame;
		}

		/// <summary>
		/// Offset and row × Width + col count Int32 elements, not bytes. Width 4, row 1, col 2
		/// gives element 6, which is bytes 24 to 27.
		/// </summary>
		public Int32 this [int row, int col]
		{
			get { return this.ByteBuffer.Int32Buffer [this.ByteBuffer.Offset + (row * this.ByteBuffer.Width + col)]; }
			set { this.ByteBuffer.Int32Buffer [this.ByteBuffer.Offset + (row * this.ByteBuffer.Width + col)] = value; }
		}
	}
}
