/*
 * Wraps a MeasureValue and exposes its device info and device group through getters.
 */
namespace Lorvenex.Data.Model
{
	public class MeasureValueFascade
	{
		public MeasureValue Data { get; private set; }

		public MeasureValueFascade(MeasureValue data)
		{
			Data = data;
		}

		public DeviceInfo DeviceInfo
		{
			get { return Data.GetDeviceInfo(); }
		}

		public DeviceGroup DeviceGroup
		{
			get { return Data.GetDeviceGroup(); }
		}
	}
}
