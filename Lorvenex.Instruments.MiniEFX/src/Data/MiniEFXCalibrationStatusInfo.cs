/*
 * Groups one calibration status each for Color, Effect and Pin. The constructor creates all three,
 * so none of them starts out null.
 */
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
	public class MiniEFXCalibrationStatusInfo
	{
		public MiniEFXCalibrationStatus Color { get; private set; }
		public MiniEFXCalibrationStatus Effect { get; private set; }
		public MiniEFXCalibrationStatus Pin { get; private set; }

		public MiniEFXCalibrationStatusInfo()
		{
			Color = new MiniEFXCalibrationStatus();
			Effect = new MiniEFXCalibrationStatus();
			Pin = new MiniEFXCalibrationStatus();
		}
	}
}
