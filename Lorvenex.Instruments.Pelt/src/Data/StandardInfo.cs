using System;

namespace Lorvenex.Instruments.Pelt.Data
{
    /// <summary>
    /// Contains information about a measurement standard.
    /// This information is stored together with the measurement standard data
    /// and makes it possible to provide additional information about a standard to the user.
    /// <para>
    /// The information can be viewed and changed in the SpectroPilot. It emerges from the dialog 
    /// settings of the SpectroPilot, which opens on the parameter switch.
    /// </para>
    /// </summary>
    public class StandardInfo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="StandardInfo"/>.
        /// </summary>
        /// <param name="name"></param>
        public StandardInfo(string name)
        {
            // Only Name is set here. Timestamp stays default(DateTimeOffset), Id stays 0, and
            // Guid, ChangeGuid and OriginalChangeGuid stay null until assigned. Key joins Name,
            // Timestamp, ValuesSerialNumber and ValuesTimestamp through ToString, so the timestamp
            // text follows the current culture. Null parts add nothing. E.g. Name "A" with no
            // values serial number or timestamp gives "A_" plus the timestamp plus two trailing
            // underscores.
            Name = name;
        }

        /// <summary>
        /// Gets or sets the name of the standard.
        /// This is identical for all standards that belong to a series.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the datetime (UTC) when the standard was measured.
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the serial number of the instrument on which it was measured.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or set the catalog number of the instrument on which it was measured.
        /// </summary>
        public string CatalogNumber { get; set; }

        /// <summary>
        /// Gets or sets the DateTime (UTC) when the values of the standard where last modified
        /// this is only available when the values where modified after it was measured.
        /// </summary>
        public DateTimeOffset? ValuesTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the Serial number of the instrument in whose memory the standard values were last modified.
        /// </summary>
        public string ValuesSerialNumber { get; set; }

        /// <summary>
        /// Gets an internal Id.
        /// 
        /// <para>
        /// Can be use to identify a standard. It is assigned by the instrument. 
        /// </para>
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// Gets or sets the illuminant observer used for calibration.
        /// </summary>
        public string IlluminantObserver { get; set; }

        /// <summary>
        /// Gets or sets a globally unique Id which can be automatically specified on creation of a standard. 
        /// </summary>
        public Guid? Guid { get; set; }

        /// <summary>
        /// Gets or Sets the change Guid.
        /// The SpectroPilot updates this guid every time a standard export file is imported
        /// and the standard already exists on the instrument.
        /// </summary>
        public Guid? ChangeGuid { get; set; }

        /// <summary>
        /// Gets or Sets the original change Guid.
        /// This what the instrument was the last time the standard file was imported with SpectroPilot.
        /// If the standard was not imported with SpectroPilot it is NULL.
        /// </summary>
        public Guid? OriginalChangeGuid { get; set; }

        /// <summary>
        /// Gets or Sets if this standard is a absolut standard
        /// </summary>
        public bool IsAbsolutStandard { get; set; }

        /// <summary>
        /// Id of a absolut reference standard. This is required by absolut recalibration done by
        /// spectropilot. Refer to CheckCbMeasurementsForAbsoluteRecalibration
        /// </summary>
        public Guid AbsolutStandardForMeasureSeriesId { get; set; }

        /// <summary>
        /// Gets a unique key of the standard. Which is based on Name, Timestamp, ValuesSerialNumber and ValuesTimestamp
        /// </summary>
        public string Key => Name + "_" + Timestamp + "_" + ValuesSerialNumber + "_" + ValuesTimestamp;
    }
}
