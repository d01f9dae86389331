using System;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using System.Runtime.InteropServices;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Internal;

namespace Lorvenex.Instruments
{
    /// <summary>
    /// Implementation of the MiniEFX instrument.
    /// </summary>
    [ComVisible(true), Guid("8B7FBF74-A975-4136-98BA-8B9F81AA98EF"), ClassInterface(ClassInterfaceType.None)]
    public class MiniEFXInstrument : MiniEFXBaseInstrument
    {
        /// <summary>
        /// Gets the WiFi commands.
        /// </summary>
        public virtual InstrumentWiFiCommands WiFi { get; private set; }

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="manager">Instrument manager that owns this instrument.</param>
        /// <param name="entry">Instrument information.</param>
        public MiniEFXInstrument(InstrumentManager manager, InstrumentEntry entry)
            : base(manager, entry)
        {
            // Uses the full Targets table, unlike the Basic model.
            var targetsList = new UserType("CalibrationTarget");
            foreach (var target in MiniEFXCalibrationTargets.Targets)
            {
                targetsList.Values.Add(new UserTypeValue(targetsList, target.Name));
            }
            UserTypes.AddType(targetsList);
            UserTypes.AddType(EnumOperations.GetUserType<MiniEFXMeasureTarget>());

            // The WiFi commands receive the same country table that fills the Countries list, so
            // the country names match the user type.
            WiFi = new InstrumentWiFiCommands(this, MiniEFXCountries.Countries);

            AddCommands(WiFi);
            AddCommands();
        }

        private void AddCommands()
        {
            // Image data is the only binary command; every other command is XML-based, so it goes
            // into the binary list.
            SupportedBinaryCommands.Add(new GetImageDataCommand(this));
            SupportedXmlCommands.Add(new GetCalibrationStatusCommand(this));
            SupportedXmlCommands.Add(new GetEffectValuesCommand(this));
            SupportedXmlCommands.Add(new PerformMeasureCommand<MiniEFXMeasureTarget>(this));
        }

        #region Calibration commands
        /// <summary>
        /// Gets the calibration status of the instrument.
        /// </summary>
        /// <returns>Calibration status of the instrument.</returns>
        public virtual MiniEFXCalibrationStatusInfo GetCalibrationStatus(bool withDetails)
        {
            return GetCommand<GetCalibrationStatusCommand>().Run(withDetails);
        }

        /// <summary>
        /// Gets the calibration status of the instrument.
        /// </summary>
        /// <returns>Calibration status of the instrument.</returns>
        public virtual MiniEFXCalibrationStatusInfo GetCalibrationStatus()
        {
            return GetCommand<GetCalibrationStatusCommand>().Run(false);
        }
        #endregion

        #region Measurement commands
        /// <summary>
        /// Performs a measurement.
        /// </summary>
        public virtual MeasureValue PerformMeasure(MiniEFXMeasureTarget target)
        {
            return GetCommand<PerformMeasureCommand<MiniEFXMeasureTarget>>().Run(target, false);
        }

        /// <summary>
        /// Performs a measurement.
        /// </summary>
        /// <param name="dumpData">Specifies if spectral data will be transferred too.</param>
        public virtual MeasureValue PerformMeasure(MiniEFXMeasureTarget target, bool dumpData)
        {
            return GetCommand<PerformMeasureCommand<MiniEFXMeasureTarget>>().Run(target, dumpData);
        }

        /// <summary>
        /// Gets the effect values.
        /// </summary>
        /// <param name="geometry">Geometry of the effect.</param>
        /// <returns>Effect values at the specified geometry.</returns>
        public virtual MiniEFXEffectValues GetEffectValues(MiniEFXGeometryEffect geometry)
        {
            return GetCommand<GetEffectValuesCommand>().Run(geometry);
        }
        #endregion

        /// <summary>
        /// Gets the image data of an image.
        /// </summary>
        /// <param name="number">Number of the image from which to retrieve data.</param> 
        /// <returns>
        /// The image data of the image.
        /// </returns>
        public virtual ushort[] GetImageData(byte number)
        {
            // The image number is one byte, so it ranges from 0 to 255.
            return GetCommand<GetImageDataCommand>().Run(number);
        }
    }
}
