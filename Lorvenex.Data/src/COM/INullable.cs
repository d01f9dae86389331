/*
 * Four dual COM interfaces each carry one int, float, DateTime or bool together with a HasValue
 * flag and a ResetValue method. All four use DispIds 1 to 3 in the same order, so a late-bound
 * caller can handle them alike.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	[Guid("47AEC4DE-AE77-4BC2-8EF2-E5C9F377A587"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface INullableInt
	{
		[DispId(1)]
		Int32 Value { get; set; }
		/// <summary>
		/// HasValue is get-only, so through this interface a caller cannot set the flag directly;
		/// ResetValue is the only member offered for clearing.
		/// </summary>
		[DispId(2)]
		bool HasValue { get; }
		[DispId(3)]
		void ResetValue();
	}

	[Guid("E3D10914-FE42-4935-AA63-20624D168ED3"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface INullableFloat
	{
		[DispId(1)]
		Single Value { get; set; }
		[DispId(2)]
		bool HasValue { get; }
		[DispId(3)]
		void ResetValue();
	}

	[Guid("4F39CD32-95B3-4A9B-BF5F-BD5EC35D005B"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface INullableDateTime
	{
		[DispId(1)]
		DateTime Value { get; set; }
		[DispId(2)]
		bool HasValue { get; }
		[DispId(3)]
		void ResetValue();
	}

	[Guid("CADC5ADE-4BBC-45C1-984C-D2242BF150BA"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface INullableBool
	{
		[DispId(1)]
		Boolean Value { get; set; }
		[DispId(2)]
		bool HasValue { get; }
		[DispId(3)]
		void ResetValue();
	}

}
