/*
 * Holds one battery reading as integer and flag values. Every setter is internal, so only code
 * inside this assembly fills the properties in.
 */
#pragma warning disable 1591

namespace Lorvenex.Data
{
	public class BatteryState
	{
		public int RemainingCapacity { get; internal set; }

		public int RemainingCapacityTrue { get; internal set; }

		public int Current { get; internal set; }

		public bool IsLoading { get; internal set; }
		
		public bool IsFull { get; internal set; }
		
		public int Voltage { get; internal set; }

		public int RemainingCapacitymAh { get; internal set; }

		public int RemainingCapacityTruemAh { get; internal set; }

		public int RemainingCapacityLinear { get; internal set; }
	}
}
