/*
 * Holds calibration statuses for Color and Pin only, both created in the constructor, so neither
 * is null.
 */
namespace Lorvenex.Data
{
	public class MiniEFXCalibrationStatusInfoBasic
	{
		public MiniEFXCalibrationStatus Color { get; private set; }
		public MiniEFXCalibrationStatus Pin { get; private set; }

		public MiniEFXCalibrationStatusInfoBasic()
		{
			Color = new MiniEFXCalibrationStatus();
			Pin = new MiniEFXCalibrationStatus();
		}
	}
}
