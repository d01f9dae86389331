/*
 * Exposes one measurement to COM: its Guid, timestamp, catalog and serial numbers, state and type.
 * Its scale values and spectra can be fetched either all at once as arrays or singly by an int id.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	#region IceMeasureValue
	[Guid("BEF56CB1-1932-4A6F-B610-D2E8005C45B2"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMeasureValue
	{
		[DispId(1)]
		Guid Guid { get; }
		/// <summary>
		/// Callers still reading Timestamp get a compiler warning from the Obsolete attribute, but
		/// the property keeps DispId 2.
		/// </summary>
		[DispId(2), Obsolete("Obsolete, Use TimestampWithOffset instead.")]
		DateTime Timestamp { get; }
		[DispId(3)]
		int CatalogNumber { get; }
		[DispId(4)]
		String SerialNumber { get; }
		[DispId(5)]
		MeasureState State { get; }
		[DispId(6)]
		MeasureValueType Type { get; }

		[DispId(7)]
		ScaleValue[] GetScaleValues();
		[DispId(8)]
		ScaleValue GetScaleValue(int id);
		[DispId(9)]
		Spectrum[] GetSpectrums();
		[DispId(10)]
		Spectrum GetSpectrum(int id);
	}
	#endregion

}
