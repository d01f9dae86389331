/*
 * Reads the battery state with instrument command 177 and maps the named values of the returned
 * collection onto a BatteryState object.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class GetBatteryStateCommand : InstrumentXmlCommand<BatteryState, DataValueCollection>
    {        
        public GetBatteryStateCommand(Instrument instrument) : base(instrument, 177, "GetBatteryState")
        {
        }

        public BatteryState Run()
        {
            return this.DoRun();
        }
        
        /// <summary>
        /// The four capacity values read through the local helper fall back to 0 when missing; the
        /// other fields call .Value directly, so each of those items must be present in the reply.
        /// </summary>
        protected override BatteryState HandleResultReturn(DataValueCollection items)
        {
            return new BatteryState()
            {
                RemainingCapacity = GetValueInt32(items, "Remaining Capacity"),
                RemainingCapacityTrue = items.GetValueInt32("Remaining Capacity True").Value,
                Current = items.GetValueInt32("Current").Value,
                IsLoading = items.GetValueBool("isLoading").Value,
                IsFull =    items.GetValueBool("isFull").Value,
                RemainingCapacitymAh = GetValueInt32(items, "Remaining Capacity mAh"),
                RemainingCapacityTruemAh = GetValueInt32(items, "Remaining Capacity mAh True"),
                RemainingCapacityLinear = GetValueInt32(items, "Remaining Capacity Linear"),
                Voltage = items.GetValueInt32("Voltage").Value
            };
        }

        /// <summary>
        /// Returns defaultValue when the lookup yields no value; for example, a reply lacking
        /// "Remaining Capacity Linear" gives 0.
        /// </summary>
        private int GetValueInt32(DataValueCollection items, string name, int defaultValue = 0)
        {
            var value = items.GetValueInt32(name);
            if(!value.HasValue)
            {
                return defaultValue;
            }

            return value.Value;
        }
    }
}
