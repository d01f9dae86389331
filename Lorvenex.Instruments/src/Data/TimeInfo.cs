/*
 * Bundles a point in time with a time zone and an optional daylight-saving flag that may be left
 * null.
 */
using System;
using Lorvenex.Data.COM;

namespace Lorvenex.Data
{
    public class TimeInfo
    {
        public DateTimeOffset Time { get; set; }
        /// <summary>
        /// Resolves to the Lorvenex.Data type, because types in the enclosing namespace take
        /// precedence over the System import.
        /// </summary>
        public TimeZone TimeZone { get; set; }
        public bool? IsDaylightSaving { get; set; }

        public TimeInfo(DateTimeOffset time, TimeZone timeZone, bool? isDaylightSaving) 
        {
            Time = time;
            TimeZone = timeZone;
            IsDaylightSaving = isDaylightSaving;
        }
    }
}
