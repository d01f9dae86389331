/*
 * Groups the difference values of one comparison: arrays of six entries for L, a, b, C, H and E,
 * arrays of three for the sparkle values, then single values. ByValArray with SizeConst makes each
 * array a fixed inline block of that many entries in the marshalled layout. The marshalled size
 * does not depend on the managed array. With no StructLayout attribute, C# lays the fields out
 * sequentially in source order.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	public struct TDifferenceValue
	{
		/// <summary>
		/// Six inline entries each for L, a, b, C, H and E.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaL;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaA;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaB;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaC;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaH;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TDifferenceScaleValue[] DeltaE;

		/// <summary>
		/// Three inline entries each for sparkle, sparkle intensity and sparkle area.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public TDifferenceScaleValue[] DeltaSparkle;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public TDifferenceScaleValue[] DeltaSparkleInt;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public TDifferenceScaleValue[] DeltaSparkleArea;

		/// <summary>
		/// From here on each value is a single entry instead of an array.
		/// </summary>
		public TDifferenceScaleValue DeltaGraininess;
		public TDifferenceScaleValue DeltaETotal;
		public TDifferenceScaleValue DeltaEAvg;

		public TDifferenceScaleValue DeltaSTotal;
		public TDifferenceScaleValue DeltaSETotal;
		public TDifferenceScaleValue DeltaFlop;

		public TDifferenceScaleValue Flop;

		public TDifferenceScaleValue XValue;
	}
}
