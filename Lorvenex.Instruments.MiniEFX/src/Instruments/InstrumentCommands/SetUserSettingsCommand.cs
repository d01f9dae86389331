/*
 * Writes user settings to the instrument from a MiniEFXUserSettings whose properties are nullable.
 * Each property becomes one argument to DoRun: a null property becomes a null argument, and a set
 * property becomes a typed parameter under its key. The arguments follow the same order and key
 * names that GetUserSettingsCommand reads, and the string reply is checked with ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class SetUserSettingsCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetUserSettingsCommand(Instrument instrument) : base(instrument, 144, "SetUserSettings")
        {
        }

        public void Run(MiniEFXUserSettings settings)
        {
            // The settings object must exist, so null is handed to the guard before any property
            // is read.
            Guard.ThrowArgumentNullException(settings);
            // For flags, "== true" turns the nullable bool into a plain bool once null has been
            // excluded. Example: LedOn = false sends ParameterBool("LedOn", false), LedOn = true
            // sends true, and LedOn = null puts null in that argument slot. EditRONumber is sent
            // under the key "EditRO_Number". MeasureMeanCount is the only int, sent as a
            // ParameterInt32 built from its Value. To add a setting, add it here and in
            // GetUserSettingsCommand under the same key.
            DoRun(
                settings.BeeperOn == null ? null : new ParameterBool("BeeperOn", settings.BeeperOn == true),
                settings.LedOn == null ? null : new ParameterBool("LedOn", settings.LedOn == true),
                settings.EditManufacturer == null ? null : new ParameterBool("EditManufacturer", settings.EditManufacturer == true),
                settings.EditComment == null ? null : new ParameterBool("EditComment", settings.EditComment == true),
                settings.EditCustomerName == null ? null : new ParameterBool("EditCustomerName", settings.EditCustomerName == true),
                settings.EditModel == null ? null : new ParameterBool("EditModel", settings.EditModel == true),
                settings.EditModelYear == null ? null : new ParameterBool("EditModelYear", settings.EditModelYear == true),
                settings.EditPaintCode == null ? null : new ParameterBool("EditPaintCode", settings.EditPaintCode == true),
                settings.EditRONumber == null ? null : new ParameterBool("EditRO_Number", settings.EditRONumber == true),
                settings.WangleSpectrum == null ? null : new ParameterBool("WangleSpectrum", settings.WangleSpectrum == true),
                settings.CheckCalibrationInterval == null ? null : new ParameterBool("CheckCalibrationInterval", settings.CheckCalibrationInterval == true),
                settings.CheckLiftOff == null ? null : new ParameterBool("CheckLiftOff", settings.CheckLiftOff == true),
                settings.CheckPins == null ? null : new ParameterBool("CheckPins", settings.CheckPins == true),
                settings.CheckCyanInterval == null ? null : new ParameterBool("CheckCyanInterval", settings.CheckCyanInterval == true),
                settings.BrowseMenu == null ? null : new ParameterBool("BrowseMenu", settings.BrowseMenu == true),
                settings.HasJoblistMenu == null ? null : new ParameterBool("HasJoblistMenu", settings.HasJoblistMenu == true),
                settings.EditSampleName == null ? null : new ParameterBool("EditSampleName", settings.EditSampleName == true),
                settings.ViewMeasureValues == null ? null : new ParameterBool("ViewMeasureValues", settings.ViewMeasureValues == true),
                settings.ViewMeasureValuesAtBrowse == null ? null : new ParameterBool("ViewMeasureValuesAtBrowse", settings.ViewMeasureValuesAtBrowse == true),
                settings.EnableEnterJobName == null ? null : new ParameterBool("EnableEnterJobName", settings.EnableEnterJobName == true),
                settings.ChangeSettingsOnMeasurementScreen == null ? null : new ParameterBool("ChangeSettingsOnMeasurementScreen", settings.ChangeSettingsOnMeasurementScreen == true),
                settings.QcMode == null ? null : new ParameterBool("QcMode", settings.QcMode == true),
                settings.AutoRotateDisplay == null ? null : new ParameterBool("AutoRotateDisplay", settings.AutoRotateDisplay == true),
                settings.MeasureMeanCount == null ? null : new ParameterInt32("MeasureMeanCount", settings.MeasureMeanCount.Value)
                );
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
