/*
 * Exposes one spectrum to COM with its id, resolution and start value, and its samples by index or
 * as a whole array.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	#region ice
	[Guid("35121D3B-1FE1-441B-9667-1FCAE4EECC6A"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ISpectrum
	{
		[DispId(1)]
		int Id { get; }
		[DispId(2)]
		int Resolution { get; }
		[DispId(3)]
		int StartValue { get; }

		[DispId(4)]
		Single GetValue(int index);
		[DispId(5)]
		Single[] GetValues();
	}
	#endregion
}
