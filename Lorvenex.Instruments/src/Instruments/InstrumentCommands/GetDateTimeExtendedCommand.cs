/*
 * Sends the same command 36 as GetDateTimeCommand but with an Extended flag set, and builds a
 * TimeInfo from either a collection reply or a bare date-time reply.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using System.Linq;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class GetDateTimeExtendedCommand : InstrumentXmlCommand<TimeInfo, DataValueBase>
    {        
        public GetDateTimeExtendedCommand(Instrument instrument) : base(instrument, 36, "GetDateTime")
        {
        }

        public TimeInfo Run()
        {
            return this.DoRun(new ParameterBool("Extended", true));
        }
        
        /// <summary>
        /// Any other reply type falls through and returns null.
        /// </summary>
        protected override TimeInfo HandleResultReturn(DataValueBase inData)
        {
            TimeInfo result = null;

            if(inData is DataValueCollection)
            {
                var items = inData as DataValueCollection;
                // A missing "Current time" becomes the default value of its type instead of
                // throwing.
                var dt = items.GetValueDateTime("Current time").GetValueOrDefault();
                var isDaylightSaving = items.GetValueBool("IsDaylightSaving");
                var timeZoneParam = items.GetValueInt32("TimeZone");
                Data.TimeZone timeZone = null;

                if(timeZoneParam.HasValue)
                {
                    // The zone is looked up by index in the known list; an unknown index, like a
                    // missing one, leaves it null.
                    timeZone = Data.TimeZones.All.FirstOrDefault(tz => tz.TimeZoneIndex == timeZoneParam);
                }

                result = new TimeInfo(dt, timeZone, isDaylightSaving);
            }
            else if(inData is DataValueDateTime)
            {
                // A bare date-time reply carries no zone or daylight-saving data, so both are
                // null.
                result = new TimeInfo(((DataValueDateTime)inData).Value, null, null);
            }
            
            return result;
        }
    }
}
