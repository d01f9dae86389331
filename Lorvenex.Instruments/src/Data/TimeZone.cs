/*
 * Describes one time zone as an enum-like value whose id doubles as the base name. The constructor
 * also precomputes a display offset string from the hour and minute parts.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("D53C376A-F0F9-4BBB-9415-ED13A6C98D24")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TimeZone : CustomEnumBase
    {
        #region Properties
        public string Id { get; private set; }
        public string DisplayName { get; private set; }
        public int TimeZoneIndex { get; private set; }
        public string UtcOffset { get; private set; }
        public int UtcHours { get; private set; }
        public int UtcMinutes { get; private set; }
        #endregion Properties

        public TimeZone(int timeZoneIndex, int utcHours, int utcMinutes, string id, string displayName) :base(id)
        {
            Id = id;
            // Hours get an explicit sign and two digits; minutes get their absolute value in two
            // digits. So (5, 30) gives "UTC +05:30", (-3, -30) gives "UTC -03:30", and (0, 0)
            // gives "UTC +00:00".
            UtcOffset = $"UTC {utcHours.ToString("+00;-00;+00")}:{Math.Abs(utcMinutes).ToString("D2")}";
            UtcHours = utcHours;
            UtcMinutes = utcMinutes;
            DisplayName = displayName;
            TimeZoneIndex = timeZoneIndex;
        }

        #region Methods
        public override string ToString()
        {
            return $"{UtcOffset}, {Id} - {DisplayName} ({TimeZoneIndex})" ;
        }
        /// <summary>
        /// Unlike Geometry and Language, this returns "TimeZones" rather than the class name.
        /// </summary>
        internal override string TypeName { get { return "TimeZones"; } }
        #endregion Methods
    }
}
