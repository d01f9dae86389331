/*
 * Holds calibration and green-check dates, intervals, remaining days and status for COM clients.
 * Values are assigned only within this assembly, and the class computes nothing between them.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	[ComVisible (true)]
	[Guid("011F215A-CBE2-4BF6-9722-A46600988A82")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CalibrationStatusDetails
	{
		[DispId (1)]
		public DateTime CalibrationDate { get; internal set; }

		[DispId (2)]
		public int CalibrationInterval { get; internal set; }

		[DispId (3)]
		public int CalibrationDaysLeft { get; internal set; }

		[DispId (4)]
		public bool GreenCheckStatus { get; internal set; }

		[DispId (5)]
		public DateTime GreenCheckDate { get; internal set; }

		[DispId (6)]
		public int GreenCheckInterval { get; internal set; }

		[DispId (7)]
		public int GreenCheckDaysLeft { get; internal set; }
	}
}
