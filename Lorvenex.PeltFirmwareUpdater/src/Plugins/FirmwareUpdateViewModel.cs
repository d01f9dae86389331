using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Diagnostics.Common.Pages;
using Lorvenex.Instruments.Pelt;
using Lorvenex.Windows;
using System.IO;
using System.Windows.Input;
using This;
using This.Modularity;
using This.ServiceLocation;
using This.Tasks;

namespace Lorvenex.PeltFirmwareUpdater.Plugins
{
    /// <summary>
    /// The firmware page of the selected gauge: shows its model, serial number and firmware
    /// version, lets the user choose a firmware file and writes it to the gauge. The update runs as
    /// a task of this page, so the instrument is marked busy (InstrumentEnableService) meanwhile.
    /// </summary>
    [UseCasePart(PeltFirmwareUpdaterUseCaseKey.FirmwareUpdate, SharedRegionKeys.InstrumentContentRegion, typeof(FirmwareUpdateView))]
    public class FirmwareUpdateViewModel : InstrumentViewModel<PeltInstrument>
    {
        private string firmwareFileName;
        private string outcome;

        public FirmwareUpdateViewModel()
        {
            SelectFirmwareFileCommand = Commands.Run("Select Firmware File...", OnSelectFirmwareFile, () => State.IsReady);
            UpdateFirmwareCommand = Commands.Run("Update Firmware", OnUpdateFirmware, OnCanUpdateFirmware);
        }

        public ICommand SelectFirmwareFileCommand { get; }

        public ICommand UpdateFirmwareCommand { get; }

        public string FirmwareFileName
        {
            get => firmwareFileName;
            set
            {
                SetProperty(value, ref firmwareFileName, () => FirmwareFileName);
                Commands.Invalidate();
            }
        }

        /// <summary>
        /// The message shown after a successful update; a failure is shown through Error.
        /// </summary>
        public string Outcome
        {
            get => outcome;
            private set => SetProperty(value, ref outcome, () => Outcome);
        }

        /// <summary>
        /// The use case's parameter is the instrument entry that the single-instrument page
        /// selected; the page works on the instrument that InstrumentService holds for it.
        /// </summary>
        protected override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);

            Outcome = null;
            Error = null;
            var entry = part.UseCase.Parameter as InstrumentEntry;
            Instrument = entry != null ? InstrumentService.GetInstrument(entry) as PeltInstrument : null;
            Commands.Invalidate();
        }

        private void OnSelectFirmwareFile()
        {
            var dialog = ServiceLocator.Current.GetInstance<IOpenFileDialog>();
            dialog.Filter = "PELT firmware (*.iua)|*.iua|All files (*.*)|*.*";

            if (dialog.ShowDialog() != true)
                return;

            FirmwareFileName = dialog.FileName;
            Outcome = null;
        }

        private bool OnCanUpdateFirmware() => State.IsReady && Instrument != null && !string.IsNullOrEmpty(FirmwareFileName);

        private void OnUpdateFirmware()
        {
            if (!OnCanUpdateFirmware())
                return;

            var instrument = Instrument;
            var fileName = FirmwareFileName;
            Outcome = null;
            Error = null;

            // A failure reaches CommonViewModel's exception policy, which shows it as Error.
            TaskCreator.RunAsync(State, message =>
            {
                message.Report($"Updating firmware of {instrument.InstrumentEntry.InstrumentInfo.SerialNumber}...");
                instrument.UpdateFirmware(File.ReadAllBytes(fileName));
                Outcome = $"Firmware '{Path.GetFileName(fileName)}' written to the gauge {instrument.InstrumentEntry.InstrumentInfo.SerialNumber}.";
            });
        }
    }
}
