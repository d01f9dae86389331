using System;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
	/// <summary>
	/// Setters are internal, so only code in this assembly can fill the status; CalibrationDate and
	/// CalibrationCnt stay null when no date or count limit applies.
	/// </summary>
	public class MiniEFXCalibrationStatus
	{
		/// <summary>
		/// Calibration state.
		/// </summary>
		/// <value>true=ok, false=needed</value>
		public bool CalibrationStatus { get; internal set; }

		/// <summary>
		/// Customer measurement for which day should the device be calibrated?
		/// </summary>
		public DateTimeOffset? CalibrationDate { get; internal set; }

		/// <summary>
		/// Customer measurement for which number should the device be calibrated?
		/// </summary>
		public int? CalibrationCnt { get; internal set; }
	}
}
