/*
 * Reads the instrument's user settings into a MiniEFXUserSettings, using one reply key per
 * property. Each flag comes from GetValueBool and MeasureMeanCount comes from GetValueInt32. The
 * values are assigned exactly as those readers return them, without taking .Value, so whatever
 * they give for an absent key lands in the property. The key names mirror those
 * SetUserSettingsCommand sends, so a settings object read here can be passed back to that command.
 * No Result entry is checked.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetUserSettingsCommand : InstrumentXmlCommand<MiniEFXUserSettings, DataValueCollection>
    {
        public GetUserSettingsCommand(Instrument instrument) : base(instrument, 145, "GetUserSettings")
        {
        }

        public MiniEFXUserSettings Run()
        {
            return DoRun();
        }

        protected override MiniEFXUserSettings HandleResultReturn(DataValueCollection items)
        {
            // Property and key names match except that EditRONumber is read from the key
            // "EditRO_Number". Keep this pairing in step with SetUserSettingsCommand when adding a
            // setting.
            return new MiniEFXUserSettings
            {
                BeeperOn = items.GetValueBool("BeeperOn"),
                LedOn = items.GetValueBool("LedOn"),
                EditManufacturer = items.GetValueBool("EditManufacturer"),
                EditComment = items.GetValueBool("EditComment"),
                EditCustomerName = items.GetValueBool("EditCustomerName"),
                EditModel = items.GetValueBool("EditModel"),
                EditModelYear = items.GetValueBool("EditModelYear"),
                EditPaintCode = items.GetValueBool("EditPaintCode"),
                EditRONumber = items.GetValueBool("EditRO_Number"),
                WangleSpectrum = items.GetValueBool("WangleSpectrum"),
                CheckCalibrationInterval = items.GetValueBool("CheckCalibrationInterval"),
                CheckLiftOff = items.GetValueBool("CheckLiftOff"),
                CheckPins = items.GetValueBool("CheckPins"),
                CheckCyanInterval = items.GetValueBool("CheckCyanInterval"),
                BrowseMenu = items.GetValueBool("BrowseMenu"),
                HasJoblistMenu = items.GetValueBool("HasJoblistMenu"),
                EditSampleName = items.GetValueBool("EditSampleName"),
                ViewMeasureValues = items.GetValueBool("ViewMeasureValues"),
                ViewMeasureValuesAtBrowse = items.GetValueBool("ViewMeasureValuesAtBrowse"),
                EnableEnterJobName = items.GetValueBool("EnableEnterJobName"),
                ChangeSettingsOnMeasurementScreen = items.GetValueBool("ChangeSettingsOnMeasurementScreen"),
                QcMode = items.GetValueBool("QcMode"),
                AutoRotateDisplay = items.GetValueBool("AutoRotateDisplay"),
                MeasureMeanCount = items.GetValueInt32("MeasureMeanCount"),
            };
        }

    }
}
