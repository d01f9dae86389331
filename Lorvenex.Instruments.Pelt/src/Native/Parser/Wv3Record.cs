using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// Represents a single WV3 record and all its properties.
    /// </summary>
    public class Wv3Record
    {
        #region Properties

        /// <summary>
        /// Gets or sets the gauge model.
        /// </summary>
        /// <value>The gauge model.</value>
        public string GaugeModel { get; set; }

        /// <summary>
        /// Gets or sets the product number.
        /// </summary>
        /// <value>The product number.</value>
        public int ProductNumber { get; set; }

        /// <summary>
        /// Gets or sets the firmware version.
        /// </summary>
        /// <value>The firmware version.</value>
        public int FirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the job annotation.
        /// </summary>
        /// <value>The job annotation.</value>
        public string JobAnnotation { get; set; }

        /// <summary>
        /// Gets or sets the check zone.
        /// </summary>
        /// <value>The check zone.</value>
        public string CheckZoneName { get; set; }

        /// <summary>
        /// Gets or sets the pulser serial number.
        /// </summary>
        /// <value>The pulser serial number.</value>
        public string PulserSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the model of the pulser.
        /// </summary>
        /// <value>The pulser model.</value>
        public string PulserModel { get; set; }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the gauge serial number.
        /// </summary>
        /// <value>The gauge serial number.</value>
        public string GaugeSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the firmware version of the gauge.
        /// </summary>
        /// <value>The gauge firmware version.</value>
        public int GaugeFirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets a list of layers which were measured.
        /// </summary>
        /// <value>The layers.</value>
        public List<Wv3RecordLayer> Layers { get; set; } = new List<Wv3RecordLayer>();

        /// <summary>
        /// Gets or sets the board revision of the gauge.
        /// </summary>
        /// <value>The gauge board revision.</value>
        public string GaugeBoardRevision { get; set; }

        /// <summary>
        /// Gets or sets the board revision of the pulser.
        /// </summary>
        /// <value>The pulser board revision.</value>
        public string PulserBoardRevision { get; set; }

        /// <summary>
        /// Gets or sets the PSoC polser firmware version.
        /// </summary>
        /// <value>The pulser PSoC firmware version.</value>
        public int PulserPsocFirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the FPGA pulser firmware version.
        /// </summary>
        /// <value>The pulser FPGA firmware version.</value>
        public int PulserFpgaFirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the calibrationcolor.
        /// </summary>
        /// <value>The calibrationcolor.</value>
        public int CalibrationColor { get; set; }

        /// <summary>
        /// Gets or sets the calibration expiry status.
        /// </summary>
        /// <value>The calibration expiry status.</value>
        public int CalibrationExpiryStatus { get; set; }

        /// <summary>
        /// Gets or sets the battery percentage.
        /// </summary>
        /// <value>The battery percentage.</value>
        public byte BatteryPercentage { get; set; }

        /// <summary>
        /// Gets or sets the battery flag.
        /// </summary>
        /// <value>The battery flag.</value>
        public byte BatteryFlag { get; set; }

        /// <summary>
        /// Gets or sets the confidence rating.
        /// </summary>
        /// <value>The confidence rating.</value>
        public byte ConfidenceRating { get; set; }

        /// <summary>
        /// Gets or sets the number of samples.
        /// </summary>
        /// <value>The number of samples.</value>
        public byte NumberOfSamples { get; set; }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the build number of the instrument software.
        /// </summary>
        /// <value>The os build.</value>
        public string OsBuild { get; set; }

        /// <summary>
        /// Gets or sets the magnification curve code.
        /// </summary>
        /// <value>The magnification curve code.</value>
        public byte MagnificationCurveCode { get; set; }

        /// <summary>
        /// Gets or sets the magnification.
        /// </summary>
        /// <value>The magnification.</value>
        public byte Magnification { get; set; }

        /// <summary>
        /// Gets or sets the temperature in tenth celsius.
        /// </summary>
        /// <value>The temperature in tenth celsius.</value>
        public int TemperatureInTenthCelsius { get; set; }

        /// <summary>
        /// Gets or sets the RWB for the waveform.
        /// </summary>
        /// <value>The RWB.</value>
        public int Rwb { get; set; }

        /// <summary>
        /// Gets or sets the RWL for the waveform.
        /// </summary>
        /// <value>The RWL.</value>
        public int Rwl { get; set; }

        /// <summary>
        /// Gets or sets the timebase.
        /// </summary>
        /// <value>The timebase.</value>
        public short Timebase { get; set; }

        /// <summary>
        /// Gets or sets the attenuation.
        /// </summary>
        /// <value>>The attenuation.</value>
        public short Attenuation { get; set; }

        /// <summary>
        /// Gets or sets the gain.
        /// </summary>
        /// <value>>The gain.</value>
        public short Gain { get; set; }

        /// <summary>
        /// Gets or sets the low pass cutoff.
        /// </summary>
        /// <value>The low pass cutoff.</value>
        public float LpCutoff { get; set; }

        /// <summary>
        /// Gets or sets the test type.
        /// </summary>
        /// <value>The type.</value>
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the calibration serial number.
        /// </summary>
        /// <value>The calibration serial number.</value>
        public string CalibrationSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the wave form delta.
        /// </summary>
        /// <value>The wave form delta.</value>
        public double WaveFormDelta { get; set; }

        /// <summary>
        /// Gets or sets the wave form data.
        /// </summary>
        /// <value>The wave form data.</value>
        public List<short> WaveFormData { get; set; }

        /// <summary>
        /// Gets or sets the hidden identifier.
        /// </summary>
        /// <value>The hidden identifier.</value>
        public int? HiddenId { get; set; }

        /// <summary>
        /// Gets variable data associated with the record.
        /// </summary>
        /// <value>The variable data.</value>
        public Dictionary<string, string> VariableData { get; set; } = new Dictionary<string, string>();
        #endregion
    }
}
