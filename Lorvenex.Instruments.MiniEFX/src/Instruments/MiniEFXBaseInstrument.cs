using System;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Internal;

namespace Lorvenex.Instruments
{
    /// <summary>
    /// Base class for all MiniEFX devices. Contains all common commands.
    /// </summary>
    public abstract class MiniEFXBaseInstrument : Instrument
    {
        /// <summary>
        /// Gets the network commands.
        /// </summary>
        public virtual InstrumentNetworkCommands Network { get; private set; }

        /// <summary>
        /// Gets the portable commands.
        /// </summary>
        public virtual PortableInstrumentCommands Portable { get; private set; }

        /// <summary>
        /// Gets the commands to get and set date and time.
        /// </summary>
        public virtual InstrumentDateTimeCommands DateTime { get; private set; }

        /// <summary>
        /// Gets the diagnostic commands
        /// </summary>
        public virtual DiagnosticCommands Diagnostic { get; private set; }

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="manager">Instrument manager that owns this instrument.</param>
        /// <param name="entry">Instrument information.</param>
        public MiniEFXBaseInstrument(InstrumentManager manager, InstrumentEntry entry)
            : base(manager, entry)
        {
            // The three lists built here are filled from static tables, so the order of values
            // follows those tables; a selection made by position depends on that order staying
            // stable.
            var countriesList = new UserType("Countries");
            foreach (var country in MiniEFXCountries.Countries)
            {
                countriesList.Values.Add(new UserTypeValue(countriesList, country.Name));
            }

            UserTypes.AddType(countriesList);

            var geometryList = new UserType("Geometry");
            // The loop variable is named country but walks the geometry table; only each entry's
            // Name is used.
            foreach (var country in MiniEFXGeometries.Geometries)
            {
                geometryList.Values.Add(new UserTypeValue(geometryList, country.Name));
            }

            UserTypes.AddType(geometryList);

            var languageList = new UserType("Language");
            // The language list is built from the same table that GetLanguage later passes to its
            // command, so both share the same set of names.
            foreach (var language in MiniEFXCalibrationLanguages.Languages)
            {
                languageList.Values.Add(new UserTypeValue(languageList, language.Name));
            }

            UserTypes.AddType(languageList);

            // Enum-backed lists are shared by both models; the calibration target and measure
            // target lists differ per model and are added by the derived constructors.
            UserTypes.AddType(EnumOperations.GetUserType<WiFiSecurity>());
            UserTypes.AddType(EnumOperations.GetUserType<PowerSaveModes>());
            UserTypes.AddType(EnumOperations.GetUserType<SystemState>());
            UserTypes.AddType(EnumOperations.GetUserType<SystemSubstate>());
            UserTypes.AddType(EnumOperations.GetUserType<MiniEFXGuiScheme>());
            UserTypes.AddType(EnumOperations.GetUserType<MiniEFXGeometryEffect>());

            // The command groups must be created before AddCommands registers them, otherwise null
            // groups would be registered.
            Network = new InstrumentNetworkCommands(this);
            Portable = new PortableInstrumentCommands(this);
            DateTime = new InstrumentDateTimeCommands(this);
            Diagnostic = new DiagnosticCommands(this);

            AddCommands(Network);
            AddCommands(Portable);
            AddCommands(DateTime);
            AddCommands(Diagnostic);

            // This calls the private parameterless overload below, which registers the XML
            // commands common to both models; derived classes add their own after this base
            // constructor returns.
            AddCommands();
        }

        /// <summary>
        /// Each command registered here must be present before the matching GetCommand call runs,
        /// or the public method cannot find its command.
        /// </summary>
        private void AddCommands()
        {
            SupportedXmlCommands.Add(new DeleteAllMeasureValuesCommand(this));
            SupportedXmlCommands.Add(new DeleteJobListCommand(this));
            SupportedXmlCommands.Add(new DeleteManufacturerListCommand(this));
            SupportedXmlCommands.Add(new FactoryResetCommand(this));
            SupportedXmlCommands.Add(new GetBlueMetallicCheckIntervalCommand(this));
            SupportedXmlCommands.Add(new GetDiagnosisDataCommand(this));
            SupportedXmlCommands.Add(new GetGuiSchemeCommand(this));
            SupportedXmlCommands.Add(new GetIdentificationCommand(this));
            SupportedXmlCommands.Add(new GetNumberOfJobsCommand(this));
            SupportedXmlCommands.Add(new GetNumberOfStoredSamplesCommand(this));
            SupportedXmlCommands.Add(new GetSpectrumCmdCommand(this));
            SupportedXmlCommands.Add(new GetUserSettingsCommand(this));
            SupportedXmlCommands.Add(new GetWhiteStandardSerialnumberCommand(this));
            SupportedXmlCommands.Add(new PerformBlueMetallicCheckCommand(this));
            SupportedXmlCommands.Add(new PerformWhiteCalibrationCommand(this));
            SupportedXmlCommands.Add(new RetrieveMeasurementCommand(this));
            SupportedXmlCommands.Add(new RetrieveMeasurementIdListCommand(this));
            SupportedXmlCommands.Add(new SetBlueMetallicCheckIntervalCommand(this));
            SupportedXmlCommands.Add(new SetGuiSchemeCommand(this));
            SupportedXmlCommands.Add(new SetIdentificationCommand(this));
            SupportedXmlCommands.Add(new SetUserSettingsCommand(this));
            SupportedXmlCommands.Add(new TransferJoblistFromDeviceCommand(this));
            SupportedXmlCommands.Add(new TransferJoblistToDeviceCommand(this));
            SupportedXmlCommands.Add(new TransferManufacturerListFromDeviceCommand(this));
            SupportedXmlCommands.Add(new TransferManufacturerlistToDeviceCommand(this));
            SupportedXmlCommands.Add(new SetCalibrationIntervalCommand(this));
            SupportedXmlCommands.Add(new GetLanguageCommand(this));
            SupportedXmlCommands.Add(new SetLanguageCommand(this));
            SupportedXmlCommands.Add(new GetCalibrationIntervalCommand(this));
            SupportedXmlCommands.Add(new AcknowledgeCallbackCommand(this));
        }

        #region Calibration commands
        /// <summary>
        /// Performs white calibration for the instrument.
        /// </summary>
        public virtual void PerformWhiteCalibration(CalibrationTarget target)
        {
            // Every public method below only forwards to a registered command, so validation and
            // error handling rest with the command itself.
            GetCommand<PerformWhiteCalibrationCommand>().Run(target);
        }
        #endregion

        #region Joblist commands
        /// <summary>
        /// Transfers job list to the instrument.
        /// </summary>
        /// <param name="joblist">Joblist to transfer.</param>
        public virtual void TransferJoblistToDevice(string[] joblist)
        {
            GetCommand<TransferJoblistToDeviceCommand>().Run(joblist);
        }

        /// <summary>
        /// Retrieves job list from the instrument.
        /// </summary>
        public virtual string[] TransferJoblistFromDevice()
        {
            return GetCommand<TransferJoblistFromDeviceCommand>().Run();
        }

        /// <summary>
        /// Deletes job list from the instrument.
        /// </summary>
        public virtual void DeleteJobList()
        {
            GetCommand<DeleteJobListCommand>().Run();
        }

        /// <summary>
        /// Retrieves measurement from the instrument.
        /// </summary>
        public virtual MeasureValue RetrieveMeasurement(int jobListRecordId)
        {
            return GetCommand<RetrieveMeasurementCommand>().Run(jobListRecordId);
        }

        /// <summary>
        /// Transfers the manufacturer list to the instrument.
        /// </summary>
        /// <param name="manufacturerList">The manufacturer list to transfer.</param>
        public virtual void TransferManufacturerlistToDevice(string[] manufacturerList)
        {
            GetCommand<TransferManufacturerlistToDeviceCommand>().Run(manufacturerList);
        }

        /// <summary>
        /// Transfers the manufacturer list from the instrument.
        /// </summary>
        public virtual string[] TransferManufacturerListFromDevice()
        {
            return GetCommand<TransferManufacturerListFromDeviceCommand>().Run();
        }

        /// <summary>
        /// Deletes the manufacturer list from the instrument.
        /// </summary>
        public virtual void DeleteManufacturerList()
        {
            GetCommand<DeleteManufacturerListCommand>().Run();
        }

        /// <summary>
        /// Gets the spectrum data of the instrument.
        /// </summary>
        /// <param name="geometry">Geometry of the spectrum.</param>
        /// <returns>Spectrum data of the instrument.</returns>
        public virtual float[] GetSpectrum(Geometry geometry)
        {
            // The command class name ends in CmdCommand; use it exactly as named when looking it
            // up.
            return GetCommand<GetSpectrumCmdCommand>().Run(geometry);
        }
        #endregion

        #region Calibration interval commands
        /// <summary>
        /// Sets the calibration interval in days.
        /// </summary>
        public virtual void SetCalibrationInterval(int interval)
        {
            // The interval is taken as days, according to the summary; no range is checked here.
            GetCommand<SetCalibrationIntervalCommand>().Run(interval);
        }

        /// <summary>
        /// Gets the calibration interval in days.
        /// </summary>
        public virtual int GetCalibrationInterval()
        {
            return GetCommand<GetCalibrationIntervalCommand>().Run();
        }
        #endregion

        #region Misc commands
        /// <summary>
        /// Exectutes a factory reset.
        /// </summary>
        public virtual void FactoryReset()
        {
            GetCommand<FactoryResetCommand>().Run();
        }

        /// <summary>
        /// Sets the blue metallic check interval.
        /// </summary>
        public virtual void SetBlueMetallicCheckInterval(int interval)
        {
            GetCommand<SetBlueMetallicCheckIntervalCommand>().Run(interval);
        }

        /// <summary>
        /// Gets the blue metallic check interval.
        /// </summary>
        public virtual int GetBlueMetallicCheckInterval()
        {
            return GetCommand<GetBlueMetallicCheckIntervalCommand>().Run();
        }

        /// <summary>
        /// Performs a blue metallic check.
        /// </summary>
        public virtual DataValueCollection PerformBlueMetallicCheck()
        {
            return GetCommand<PerformBlueMetallicCheckCommand>().Run();
        }
        #endregion

        #region Memory handling commands
        /// <summary>
        /// Retrieves the list of available measurement IDs.
        /// </summary>
        public virtual DataValueCollection RetrieveMeasurementIdList()
        {
            return GetCommand<RetrieveMeasurementIdListCommand>().Run();
        }

        /// <summary>
        /// Sets the user settings.
        /// </summary>
        public virtual void SetUserSettings(MiniEFXUserSettings settings)
        {
            GetCommand<SetUserSettingsCommand>().Run(settings);
        }

        /// <summary>
        /// Retrieves the user settings.
        /// </summary>
        public virtual MiniEFXUserSettings GetUserSettings()
        {
            return GetCommand<GetUserSettingsCommand>().Run();
        }

        /// <summary>
        /// Deletes all measurements values stored on the instrument.
        /// </summary>
        public virtual void DeleteAllMeasureValues()
        {
            GetCommand<DeleteAllMeasureValuesCommand>().Run();
        }

        /// <summary>
        /// Sets the language.
        /// </summary>
        public virtual void SetLanguage(Language language)
        {
            GetCommand<SetLanguageCommand>().Run(language);
        }

        /// <summary>
        /// Gets the language.
        /// </summary>
        public virtual Language GetLanguage()
        {
            // The language table is passed in so that the command can map the device reply onto
            // one of the values listed in the Language user type.
            return GetCommand<GetLanguageCommand>().Run(MiniEFXCalibrationLanguages.Languages);
        }
        #endregion

        #region Information commands
        /// <summary>
        /// Gets the serial number of the white standard.
        /// </summary>
        public virtual string GetWhiteStandardSerialNumber()
        {
            return GetCommand<GetWhiteStandardSerialnumberCommand>().Run();
        }

        /// <summary>
        /// Gets the number of stored samples.
        /// </summary>
        public virtual int GetNumberOfStoredSamples()
        {
            return GetCommand<GetNumberOfStoredSamplesCommand>().Run();
        }

        /// <summary>
        /// Sets the instrument identification.
        /// </summary>
        /// <param name="identification">Identification of the instrument.</param>
        public virtual void SetIdentification(string identification)
        {
            GetCommand<SetIdentificationCommand>().Run(identification);
        }

        /// <summary>
        /// Gets the instrument identification.
        /// </summary>
        public virtual string GetIdentification()
        {
            return GetCommand<GetIdentificationCommand>().Run();
        }

        /// <summary>
        /// Gets the number of jobs in memory.
        /// </summary>
        public virtual int GetNumberOfJobs()
        {
            return GetCommand<GetNumberOfJobsCommand>().Run();
        }

        /// <summary>
        /// Gets the diagnosis data.
        /// </summary>
        /// <returns>Diagnosis data of the instrument.</returns>
        public virtual MiniEFXDiagnosisData GetDiagnosisData()
        {
            return GetCommand<GetDiagnosisDataCommand>().Run();
        }
        #endregion

        /// <summary>
        /// Sets the GUI scheme.
        /// </summary>
        public virtual void SetGuiScheme(MiniEFXGuiScheme guiScheme)
        {
            GetCommand<SetGuiSchemeCommand>().Run(guiScheme);
        }

        /// <summary>
        /// Gets the GUI scheme.
        /// </summary>
        public virtual MiniEFXGuiScheme GetGuiScheme()
        {
            return GetCommand<GetGuiSchemeCommand>().Run();
        }

        /// <summary>
        /// Acknowledges a callback.
        /// </summary>
        public virtual void AcknowledgeCallback()
        {
            GetCommand<AcknowledgeCallbackCommand>().Run();
        }
    }
}
