/*
 * Declares a writable and a read-only dual COM interface over a two-dimensional float grid that is
 * addressed by row and column.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	#region array wrap

	[Guid("AFB26349-092C-4D18-A2CF-10A43D4AE927"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IFloatArray2DList
	{
		[DispId(1)]
		int Rows { get; }
		[DispId(2)]
		int Columns { get; }

		/// <summary>
		/// Rows and Columns have no setters, so SetSize is the only member of this interface that
		/// changes the grid's shape.
		/// </summary>
		[DispId(3)]
		void SetSize(int rows, int columns);
		[DispId(4)]
		Single GetValue(int row, int column);
		[DispId(5)]
		void SetValue(int row, int column, Single value);
		[DispId(6)]
		void Clear();

		[DispId(7)]
		bool IsEmpty { get; }
	}

	[Guid("89E7716E-DA91-49DB-8030-41C3BED91212"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IReadOnlyFloatArray2DList
	{
		[DispId(1)]
		int Rows { get; }
		[DispId(2)]
		int Columns { get; }
		/// <summary>
		/// Without SetSize, GetValue takes DispId 3 here instead of 4, and IsEmpty takes 4 instead
		/// of 7.
		/// </summary>
		[DispId(3)]
		Single GetValue(int row, int column);
		[DispId(4)]
		bool IsEmpty { get; }
	}

	#endregion
}
