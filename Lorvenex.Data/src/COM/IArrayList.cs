/*
 * Declares dual COM interfaces for index-based lists of floats and ints. The writable pair has a
 * Count that can be set as well as read, per-position GetValue and SetValue, Clear and IsEmpty.
 * The read-only pair keeps only Count, GetValue and IsEmpty.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	#region optimized ArayList for internal COM usage

	[Guid("B9253367-5CAB-4E38-8836-36DB7A88FE9A"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IFloatArrayList
	{
		/// <summary>
		/// Count has a setter here, unlike in the read-only interfaces below, which expose it as
		/// get-only.
		/// </summary>
		[DispId(1)]
		int Count { get; set; }
		[DispId(2)]
		Single GetValue(int index);
		[DispId(3)]
		void SetValue(int index, Single value);
		[DispId(4)]
		void Clear();

		[DispId(5)]
		bool IsEmpty { get; }
	}

	[Guid("27D2AC74-261D-4673-8563-43615979EDF4"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IIntArrayList
	{
		[DispId(1)]
		int Count { get; set; }
		[DispId(2)]
		int GetValue(int index);
		[DispId(3)]
		void SetValue(int index, int value);
		[DispId(4)]
		void Clear();

		[DispId(5)]
		bool IsEmpty { get; }
	}
	#endregion


	#region read only version
	/// <summary>
	/// The read-only interfaces renumber their dispatch ids, so IsEmpty is DispId 3 here but 5 in
	/// the writable pair. Late-bound callers must not carry ids from one set to the other.
	/// </summary>
	[Guid("709D5759-4046-4AA6-AD51-FC15CE7F1CFB"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IReadOnlyFloatArrayList
	{
		[DispId(1)]
		int Count { get; }
		[DispId(2)]
		Single GetValue(int index);

		[DispId(3)]
		bool IsEmpty { get; }
	}

	[Guid("7954B5F3-C548-45F8-AC87-854DEFD17025"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IReadOnlyIntArrayList
	{
		[DispId(1)]
		int Count { get; }
		[DispId(2)]
		int GetValue(int index);

		[DispId(3)]
		bool IsEmpty { get; }
	}
	#endregion

}
