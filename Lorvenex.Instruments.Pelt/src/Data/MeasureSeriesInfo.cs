using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Data
{
    /// <summary>
    /// Contains information about a measure series.
    /// This information is stored together with the measurement unit
    /// and makes it possible to provide additional information about a measure series to the user.
    /// <para>
    /// The information can be viewed and changed in the SpectroPilot. It emerges from the dialog 
    /// settings of the SpectroPilot, which opens on the parameter switch.
    /// </para>
    /// </summary>
    public class MeasureSeriesInfo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MeasureSeriesInfo"/>.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="timestamp"></param>
        public MeasureSeriesInfo(string name, DateTimeOffset timestamp)
        {
            // Parameters starts as an empty dictionary so GetParameter and SetParameter work on a
            // fresh instance. StandardInfo and OrganizerInfo start out null.
            this.Name = name;
            this.Timestamp = timestamp;
            this.Parameters = new Dictionary<string, string>();
            this.StandardInfo = null;
            this.OrganizerInfo = null;
        }

        /// <summary>
        /// Gets or Sets a Value indicating whether the value in this MeasureSeries is calculated as the difference
        /// to another measureSeries.
        /// </summary>
        public bool IsDifferenceMode { get; set; }

        /// <summary>
        /// Gets or sets Organizer information
        /// </summary>
        public OrganizerInfo OrganizerInfo { get; set; }

        /// <summary>
        /// Gets or sets Standard information. Might be null.
        /// </summary>
        public StandardInfo StandardInfo { get; set; }

        /// <summary>
        /// Gets the timestamp of the measureSeries.
        /// This is assigned by the instrument when a new MeasureSeries is created.
        /// </summary>
        public DateTimeOffset Timestamp { get; }

        /// <summary>
        /// Gets the DateTime (UTC) when the measureSeriesInfo or more precisely the associated
        /// measureSeries was last modified.
        /// This is retrieved from the instrument when the information is read out,
        /// for example with the SpectroPilot.
        /// </summary>
        public DateTimeOffset? LastModified { get; set; }

        /// <summary>
        /// Gets key-value pairs of additional parameters of the measure series.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets an internal Id.
        /// 
        /// <para>
        /// Can be use to identify a series. It is assigned by the instrument. 
        /// </para>
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets a globally unique Id which can be specified on creation of a series. 
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or Sets the Serial number of the instrument on which the series was created.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or Sets the catalog number of the instrument on which the series was created.
        /// </summary>
        public string CatalogNumber { get; set; }

        /// <summary>Gets or sets the name of the MeasureSeries.</summary>
        public string Name { get; set; }

        #region operator ==, !=
        /// <summary>
        /// Checks for value equality.
        /// </summary>
        /// <param name="left">left side of comparison</param>
        /// <param name="right">right side of comparison</param>
        /// <returns></returns>
        public static bool operator ==(MeasureSeriesInfo left, MeasureSeriesInfo right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks for value inequality.
        /// </summary>
        /// <param name="left">left side of comparison</param>
        /// <param name="right">right side of comparison</param>
        /// <returns></returns>
        public static bool operator !=(MeasureSeriesInfo left, MeasureSeriesInfo right)
        {
            return !Equals(left, right);
        }
        #endregion operator ==, !=

        /// <summary>
        /// Gets the parameter at <paramref name="pos"/>
        /// </summary>
        /// <param name="pos">Index of parameter.</param>
        /// <returns>Empty string if parameter not available, or parameter content.</returns>
        public string GetParameter(int pos)
        {            
            // Keys are "Param" followed by the decimal position, e.g. pos 3 reads "Param3" and pos
            // -1 reads "Param-1". Parameters must not be null, because the setter allows it and
            // TryGetValue would then throw.
            string paramPos = "Param" + pos;
            if (Parameters.TryGetValue(paramPos, out var strParam))
                return strParam;

            // A missing key returns an empty string, not null. A missing parameter therefore looks
            // the same as one stored as empty.
            return string.Empty;
        }

        /// <summary>
        /// Sets parameter at <paramref name="pos"/>
        /// </summary>
        /// <param name="pos">Position of parameter.</param>
        /// <param name="value">Content of parameter as string</param>
        public void SetParameter(int pos, string value)
        {
            string paramPos = "Param" + pos;
            // The indexer overwrites an existing entry instead of throwing on a duplicate key.
            Parameters[paramPos] = value;
        }

        /// <summary>
        /// Checks for value equality.
        /// </summary>
        /// <param name="obj">object which is compared</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type comparison, so a derived instance never equals a base instance even with
            // the same Name and Timestamp.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((MeasureSeriesInfo)obj);
        }

        /// <summary>
        /// Gets a hash code for the current instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash uses only Name and Timestamp, matching Equals. unchecked lets the
                // multiplication by 397 wrap. Name is settable, so changing it after the instance
                // is stored as a dictionary key or set member makes it unfindable.
                return ((this.Name != null ? this.Name.GetHashCode() : 0) * 397) ^ this.Timestamp.GetHashCode();
            }
        }

        /// <summary>
        /// Checks for value equality.
        /// </summary>
        /// <param name="other">The other measure series info to compare with.</param>
        /// <returns></returns>
        protected bool Equals(MeasureSeriesInfo other)
        {
            // Only Name (ordinal, case-sensitive) and Timestamp count. Id, Guid, Parameters and
            // the rest are ignored. DateTimeOffset.Equals compares instants, so the same moment at
            // different offsets is equal.
            return string.Equals(this.Name, other.Name) && this.Timestamp.Equals(other.Timestamp);
        }
    }
}
