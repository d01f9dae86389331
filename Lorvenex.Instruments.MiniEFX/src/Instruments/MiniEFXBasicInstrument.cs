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
    /// Implementation of the MiniEFX Basic instrument.
    /// </summary>
    [ComVisible(true), Guid("5FEE856A-DDAE-4C1E-BC7D-23532B0F0328"), ClassInterface(ClassInterfaceType.None)]
    public class MiniEFXBasicInstrument : MiniEFXBaseInstrument
    {
        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="manager">Instrument manager that owns this instrument.</param>
        /// <param name="entry">Instrument information.</param>
        public MiniEFXBasicInstrument(InstrumentManager manager, InstrumentEntry entry)
            : base(manager, entry)
        {
            // This list is built from TargetsBasic, so the Basic model offers only a subset of the
            // calibration targets; the other model uses the full table.
            var targetsList = new UserType("CalibrationTarget");
            foreach (var target in MiniEFXCalibrationTargets.TargetsBasic)
            {
                targetsList.Values.Add(new UserTypeValue(targetsList, target.Name));
            }
            UserTypes.AddType(targetsList);
            UserTypes.AddType(EnumOperations.GetUserType<MiniEFXMeasureTargetBasic>());

            // This runs after the base constructor has already registered the common commands, so
            // the two registrations add up rather than replace each other.
            AddCommands();
        }

        private void AddCommands()
        {
            SupportedXmlCommands.Add(new GetCalibrationStatusCommandBasic(this));
            SupportedXmlCommands.Add(new PerformMeasureCommand<MiniEFXMeasureTargetBasic>(this));
        }

        #region Calibration commands
        /// <summary>
        /// Gets the calibration status of the instrument.
        /// </summary>
        /// <returns>Calibration status of the instrument.</returns>
        public virtual MiniEFXCalibrationStatusInfoBasic GetCalibrationStatus(bool withDetails)
        {
            return GetCommand<GetCalibrationStatusCommandBasic>().Run(withDetails);
        }

        /// <summary>
        /// Gets the calibration status of the instrument.
        /// </summary>
        /// <returns>Calibration status of the instrument.</returns>
        public virtual MiniEFXCalibrationStatusInfoBasic GetCalibrationStatus()
        {
            // The parameterless overload always asks for the status without details.
            return GetCommand<GetCalibrationStatusCommandBasic>().Run(false);
        }
        #endregion

        #region Measurement commands
        /// <summary>
        /// Performs a measurement.
        /// </summary>
        public virtual MeasureValue PerformMeasure()
        {
            // The Basic model takes no target argument and always measures with the All target;
            // spectral data is not transferred unless the bool overload is used.
            return GetCommand<PerformMeasureCommand<MiniEFXMeasureTargetBasic>>().Run(MiniEFXMeasureTargetBasic.All, false);
        }

        /// <summary>
        /// Performs a measurement.
        /// </summary>
        /// <param name="dumpData">Specifies if spectral data will be transferred too.</param>
        public virtual MeasureValue PerformMeasure(bool dumpData)
        {
            return GetCommand<PerformMeasureCommand<MiniEFXMeasureTargetBasic>>().Run(MiniEFXMeasureTargetBasic.All, dumpData);
        }
        #endregion
    }
}
