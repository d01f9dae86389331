/*
 * Carries whether the instrument is calibrated, plus its details, for COM clients with fixed
 * dispatch ids. The setters are internal.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	[ComVisible (true)]
	[Guid("750FBFD3-FDE0-4B3C-A393-E2DDC0CD128A")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CalibrationStatus
	{
		[DispId (1)]
		public bool IsCalibrated { get; internal set; }

		[DispId (2)]
		public CalibrationStatusDetails Details { get; internal set; }
	}
}
