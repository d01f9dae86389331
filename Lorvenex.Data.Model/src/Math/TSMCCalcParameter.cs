/*
 * Bundles up to 20 measure values with the standard's settings, parameter, color and texture for a
 * calculation. It also holds the result bytes and the standard's error arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.Math
{
	internal struct TSMCCalcParameter
	{
		/// <summary>
		/// Fixed inline block of 20 entries; CountOfMeasureValues is stored next to it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public TMeasureValue[] MeasureValues;
		public int CountOfMeasureValues;
		public TSettings StandardSettings;
		public TParameter StandardParameter;
		public TColor StandardColor;
		public TTexture StandardTexture;
		public byte HasStandardMeasureValue;

		/// <summary>
		/// One result byte for each of the 20 measure slots.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public byte[] ResultSMCMeasureValues;
		public byte ResultSMC;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public float[] StandardErrorColor;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public float[] StandardErrorEffect;
	}
}
