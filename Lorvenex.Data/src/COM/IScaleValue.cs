/*
 * Exposes one scale value to COM with its id, state and reading, and with optional minimum,
 * maximum and standard deviation.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	#region ice
	[Guid("7E3911F2-0540-4BCD-B867-D05B43111BC6"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IScaleValue
	{
		[DispId(1)]
		int Id { get; }
		[DispId(2)]
		ScaleValueState State { get; }
		[DispId(3)]
		Single Value { get; }
		/// <summary>
		/// Unlike the plain Single Value, these three come back as INullableFloat, so a caller must
		/// check HasValue before reading them.
		/// </summary>
		[DispId(4)]
		INullableFloat MinValue { get; }
		[DispId(5)]
		INullableFloat MaxValue { get; }
		[DispId(6)]
		INullableFloat StdDev { get; }
	}
	#endregion
}
