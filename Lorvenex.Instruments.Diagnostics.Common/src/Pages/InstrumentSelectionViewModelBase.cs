/*
 * Backs an instrument selection page. It copies the instrument manager's entries into an
 * observable list of selectable instruments, and it lists the active use case's child keys as
 * detail tabs. Choosing an instrument first runs a background step that may query the device's
 * bootloader state. It then moves back through State's synchronization context to store the
 * selection, filter the details again, reactivate the details that are active with the new entry
 * and deactivate the ones the filter removed. Handlers on the manager and the enable service stay
 * attached only between OnActivate and OnDeactivate. The detail filter reads the
 * selectedInstrumentEntry field and the bootloader mode flag.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Instruments.Diagnostics.Common.Modularity;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Instruments.InstrumentCommands;

using Lorvenex.Internal;
using Lorvenex.Logging;
using Lorvenex.Windows;
using Lorvenex.Windows.Modularity;
using Lorvenex.Windows.ViewModels;
using This;
using This.Data;
using This.Modularity;
using This.Tasks;

using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;


namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// Subclasses store LastActiveTab so that the last chosen enum-keyed detail tab can be selected
    /// again, and they decide closing through CloseVisibility, OnCanClose and OnClose.
    /// </summary>
    public abstract class InstrumentSelectionViewModelBase : CommonViewModel
    {
        private ILogger logger;
        private readonly InstrumentService instrumentService;
        /// <summary>
        /// Plugins from every module for the Instrument use case, collected once in the
        /// constructor; OnFilterDetails matches detail keys against their use case keys.
        /// </summary>
        private readonly List<Plugin> plugins;
        private readonly InstrumentManager instrumentManager;
        /// <summary>
        /// Selection editor over InstrumentInfos; whether it has items decides
        /// InstrumentContentVisibility.
        /// </summary>
        private readonly ISelectEditor<InstrumentEntry> instrumentInfoSelector;
        /// <summary>
        /// AutoSelectFirstDetail uses it to select exactly one detail.
        /// </summary>
        private readonly ISelectEditor<object> selectorDetails;

        /// <summary>
        /// Backing list for InstrumentInfos. It holds the entries the manager reports, and a pinned
        /// entry can stay here after the manager has removed it.
        /// </summary>
        private readonly ObservableCollection<InstrumentEntry> instrumentInfoSource;
        /// <summary>
        /// Written by OnInstrumentEntrySelectionChanged(InstrumentEntry), which runs through
        /// State's synchronization context; the detail filter reads it and detail activation
        /// receives it.
        /// </summary>
        public InstrumentEntry selectedInstrumentEntry;

        public InstrumentBootloaderModeService BootloaderModeService
        {
            get; private set;
        }

        public ObjectExtensionCollection Details
        {
            get; private set;
        }

        public ObjectExtensionCollection InstrumentInfos
        {
            get; private set;
        }

        public InstrumentEnableService InstrumentEnabledService
        {
            get; private set;
        }

        public string Title
        {
            get; private set;
        }

        protected abstract int LastActiveTab
        {
            get; set;
        }

        /// <summary>
        /// Hidden when no instrument is listed; the property is raised again after each selection
        /// update.
        /// </summary>
        public Visibility InstrumentContentVisibility
        {
            get
            {
                return instrumentInfoSelector.Items.Any() ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Keeps the width of the instruments column in application settings. Only pixel widths are
        /// stored, so a star or auto width leaves the saved value unchanged but still raises the
        /// change notification.
        /// </summary>
        public GridLength InstrumentGridWidth
        {
            get
            {
                return new GridLength(Lorvenex.Instruments.Diagnostics.Common.Configuration.DiagnosticsCommonSettings.Default.InstrumentSelectionViewInstrumentsGridLength);
            }

            set
            {
                if (value.GridUnitType == GridUnitType.Pixel)
                    Lorvenex.Instruments.Diagnostics.Common.Configuration.DiagnosticsCommonSettings.Default.InstrumentSelectionViewInstrumentsGridLength = value.Value;

                RaisePropertyChanged(nameof(InstrumentGridWidth));
            }
        }

        public abstract Visibility CloseVisibility
        {
            get;
        }

        /// <summary>
        /// Wires two extension collections. Instrument entries gain Header and IsAvailable and
        /// auto-select the first item. Detail keys gain a Header from the current use case and pass
        /// through OnFilterDetails. Items are only supplied later, in OnActivate.
        /// </summary>
        public InstrumentSelectionViewModelBase(
            InstrumentManager instrumentManager,
            InstrumentService instrumentService,
            InstrumentEnableService instrumentEnabledService,
            IEnumerable<ApplicationModule> modules,
            InstrumentBootloaderModeService bootloaderModeService)
        {
            logger = LoggerManager.CreateLogger(GetType());
            instrumentInfoSource = new ObservableCollection<InstrumentEntry>();
            plugins = modules.SelectMany(m => m.GetPlugins(new UseCase(SharedUseCaseKeys.Instrument))).ToList();
            InstrumentEnabledService = instrumentEnabledService;

            this.instrumentService = instrumentService;
            this.instrumentManager = instrumentManager;
            BootloaderModeService = bootloaderModeService;

            var version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            Title = $"{MainApplication.AppTitle} - {version}";

            CommandBindings.Run(ApplicationCommands.Close, OnClose, OnCanClose)
                           .Run(AppCommands.ShowTraceWindow, ShowTraceWindow)
                           .Run(AppCommands.ShowUartLoggerWindow, ShowUartLoggerWindow);
            InstrumentInfos = new ObjectExtensionCollection();

            InstrumentInfos = new ObjectExtensionCollection();
            InstrumentInfos.ForType<InstrumentEntry>()
                           .ExtendsWithProperty("Header", GetHeader);
            InstrumentInfos.ForType<InstrumentEntry>()
                           .ExtendsWithProperty("IsAvailable", IsAvailable);
            instrumentInfoSelector = InstrumentInfos.SelectionChanged<InstrumentEntry>(OnInstrumentEntrySelectionChanged)
                                                    .AutoSelectFirst()
                                                    .Editor();

            Details = new ObjectExtensionCollection();
            selectorDetails = Details.SelectionChanged<object>(OnDetailSelection).Editor();
            // Without a current part there is no use case to look up, so the header falls back to
            // an empty string.
            Details.ForType<object>().ExtendsWithProperty("Header", i =>
            {
                return CurrentPart != null ? CurrentPart.UseCase.Get(i).Header : string.Empty;
            });

            Details.Filter<object>(OnFilterDetails);
        }

        /// <summary>
        /// Shows a detail only when all three hold: a plugin's use case key equals the key, the
        /// plugin can activate for the selected entry, and, in bootloader mode, the plugin is
        /// marked available there. An exception is stored in Error and hides that detail instead of
        /// stopping the filter pass.
        /// </summary>
        private bool OnFilterDetails(IObjectExtension extension, object key)
        {
            try
            {
                var plugin = plugins.FirstOrDefault(p => p.UseCase != null && p.UseCase.Key.Equals(key));
                if (plugin is null)
                    return false;

                var entry = selectedInstrumentEntry;

                return plugin.CanActivate(entry) && (!BootloaderModeService.IsBootloaderMode || PluginPredicateBootloaderMode.IsAvailable(plugin, true));
            }
            catch (Exception e)
            {
                Error = e;
                return false;
            }
        }

        /// <summary>
        /// Fills the list from a snapshot of the manager's entries before subscribing, and entries
        /// reported afterwards arrive through the Added event.
        /// </summary>
        protected override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);

            foreach (var entry in instrumentManager.InstrumentEntries.ToList())
                AddEntry(entry);

            instrumentManager.InstrumentEntryAdded += OnInstrumentEntryAdded;
            instrumentManager.InstrumentEntryRemoved += OnInstrumentEntryRemoved;
            InstrumentEnabledService.Pinned += OnPinned;
            InstrumentEnabledService.Unpinned += OnUnpinned;

            InstrumentInfos.ItemsSource = instrumentInfoSource;

            // Detail keys are the keys of the use case's child use cases; the filter then hides
            // any key that no plugin accepts.
            Details.ItemsSource = part.UseCase.Children.Select(c => c.Key).ToList();
            AutoSelectFirstDetail();
        }


        /// <summary>
        /// Detaches every handler that OnActivate attached and clears the instrument items. The
        /// Details source is left as it is and is rebuilt on the next activation.
        /// </summary>
        protected override void OnDeactivate(UseCasePart part)
        {
            instrumentManager.InstrumentEntryAdded -= OnInstrumentEntryAdded;
            instrumentManager.InstrumentEntryRemoved -= OnInstrumentEntryRemoved;
            InstrumentEnabledService.Pinned -= OnPinned;
            InstrumentEnabledService.Unpinned -= OnUnpinned;
            InstrumentInfos.ItemsSource = null;

            base.OnDeactivate(part);
        }

        /// <summary>
        /// Enum keys are stored as an int in LastActiveTab so that AutoSelectFirstDetail can select
        /// the same tab again later.
        /// </summary>
        protected void OnDetailSelection(SelectionArgs<object> selection)
        {
            ActivateDetails(selection.SelectedItem);

            if (selection.SelectedItem != null && selection.SelectedItem.GetType().IsEnum)
                LastActiveTab = (int)selection.SelectedItem;
        }

        /// <summary>
        /// Maps every visible detail to its child use case, deactivates all but the one whose key
        /// matches, and activates that one with the selected entry. A null key, or an enum key
        /// whose value is 0, changes nothing.
        /// </summary>
        private void ActivateDetails(object key)
        {
            if (CurrentPart == null || !CurrentPart.UseCase.IsActive)
                return;

            var actualDetails = Details.Select(d => CurrentPart.UseCase.Get(d.GetSourceItem())).ToList();

            if (key is null || (key.GetType().IsEnum && (int)key == 0))
                return;

            actualDetails.Where(u => !u.Key.Equals(key)).ForEach(u => u.Deactivate());
            // The detail receives the currently selected entry.
            actualDetails.FirstOrDefault(u => u.Key.Equals(key))?.Activate(selectedInstrumentEntry);
        }

        /// <summary>
        /// Clears Error, then hands the selected item to a background task created with the page
        /// State.
        /// </summary>
        private void OnInstrumentEntrySelectionChanged(SelectionArgs<InstrumentEntry> selection)
        {
            Error = null;
            TaskCreator.RunAsync(State, OnInstrumentEntrySelectionChangedAsync, selection.SelectedItem);
        }

        /// <summary>
        /// Runs in the background. For a non-null entry it updates the bootloader mode unless the
        /// mode service is frozen, and a null query result counts as false. On a binary command
        /// error the selection is first reset to null through the synchronization context. An error
        /// code equal to RCI_ERR_REJID is then swallowed and the entry is still applied; any other
        /// code is rethrown after the reset.
        /// </summary>
        private void OnInstrumentEntrySelectionChangedAsync(InstrumentEntry entry)
        {
            try
            {
                if (entry != null && !BootloaderModeService.IsFrozen)
                    BootloaderModeService.IsBootloaderMode = GetBootloaderMode(entry) ?? false;
            }
            catch (BinaryCommandException e)
            {
                State.Synchronization.Send<InstrumentEntry>(null, OnInstrumentEntrySelectionChanged);

                if (e.ErrorCode != ReturnCodes.RCI_ERR_REJID.Code)
                    throw;
            }

            State.Synchronization.Send(entry, OnInstrumentEntrySelectionChanged);
        }

        /// <summary>
        /// Applies a selection through State's synchronization context, and the entry is stored
        /// even while the page is inactive. The visible details are captured before Refresh,
        /// because afterwards the details the filter removed can no longer be found to deactivate.
        /// After refreshing, details that are already active are reactivated with the new entry and
        /// a tab is selected again.
        /// </summary>
        private void OnInstrumentEntrySelectionChanged(InstrumentEntry currentEntry)
        {
            selectedInstrumentEntry = currentEntry;

            if (CurrentPart == null || !CurrentPart.UseCase.IsActive)
                return;

            var allDetails = Details.Select(d => CurrentPart.UseCase.Get(d.GetSourceItem())).ToList();

            instrumentService.DisonnectAndDisposeOtherInstruments(currentEntry);

            Details.Refresh();
            Details.Select(d => CurrentPart.UseCase.Get(d.GetSourceItem())).Where(u => u.IsActive).ForEach(u => u.Activate(currentEntry));
            AutoSelectFirstDetail();

            var actualDetails = Details.Select(d => CurrentPart.UseCase.Get(d.GetSourceItem())).ToList();
            allDetails.Where(d => !actualDetails.Contains(d)).ForEach(d => d.Deactivate());

            RaisePropertyChanged(() => InstrumentContentVisibility);

        }

        /// <summary>
        /// By default closing is not allowed; subclasses override this.
        /// </summary>
        protected virtual bool OnCanClose()
        {
            return false;
        }

        protected virtual void OnClose()
        {

        }

        private void ShowTraceWindow()
        {
            UseCaseWindow.ShowUseCase(SharedUseCaseKeys.InstrumentTrace, SharedRegionKeys.InstrumentTraceContentRegion);
        }

        private void ShowUartLoggerWindow()
        {
            UartLoggerWindow.ShowLoggerWindow();
        }

        /// <summary>
        /// If the unpinned entry is no longer in the manager, the pin was all that kept it listed,
        /// so it is removed. Otherwise, unless the mode service is frozen, the bootloader mode is
        /// queried again. Only when the result differs from the current mode is the mode updated
        /// and this entry applied again as the selection, so the filter sees the new mode.
        /// </summary>
        private void OnUnpinned(object sender, InstrumentEntryEventArgs e)
        {
            var entry = instrumentInfoSource.FirstOrDefault(i => CompareOperations.Equal(e.InstrumentEntry, i));

            if (entry != null && instrumentManager.InstrumentEntries.FirstOrDefault(i => CompareOperations.Equal(e.InstrumentEntry, i)) == null)
            {
                instrumentInfoSource.Remove(entry);
                return;
            }

            if (entry != null && !BootloaderModeService.IsFrozen)
            {
                bool? bootloaderMode = GetBootloaderMode(entry);

                if (bootloaderMode != null && bootloaderMode.Value != BootloaderModeService.IsBootloaderMode)
                {
                    BootloaderModeService.IsBootloaderMode = bootloaderMode.Value;
                    OnInstrumentEntrySelectionChanged(entry);
                }
            }
        }

        private void OnPinned(object sender, InstrumentEntryEventArgs e)
        {

        }

        /// <summary>
        /// Send passes the entry to AddEntry through State's synchronization context, so the
        /// observable list is changed there.
        /// </summary>
        private void OnInstrumentEntryAdded(object sender, InstrumentEntryEventArgs args)
        {
            State.Synchronization.Send(args.InstrumentEntry, AddEntry);
        }

        private void OnInstrumentEntryRemoved(object sender, InstrumentEntryEventArgs args)
        {
            State.Synchronization.Send(args.InstrumentEntry, RemoveEntry);
        }

        /// <summary>
        /// Skips entries the manager no longer holds, for example one removed between the event and
        /// the dispatch. The duplicate check uses CompareOperations equality. IsAvailable is
        /// refreshed on every item because it depends on the manager's list.
        /// </summary>
        private void AddEntry(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);

            if (!instrumentManager.InstrumentEntries.ToList().Contains(entry))
                return;

            if (instrumentInfoSource.FirstOrDefault(i => CompareOperations.Equal(entry, i)) is null)
                instrumentInfoSource.Add(entry);

            foreach (IObjectExtension extension in InstrumentInfos)
                extension.RefreshProperty("IsAvailable");
        }

        /// <summary>
        /// While the entry is the pinned one it stays listed, and its IsAvailable turns false;
        /// OnUnpinned removes it later.
        /// </summary>
        private void RemoveEntry(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);

            var pinnedInstrumentEntryIsNotEntry = InstrumentEnabledService.PinnedInstrumentEntry is null
                                                  || !CompareOperations.Equal(InstrumentEnabledService.PinnedInstrumentEntry, entry);

            var instrumentEntryView = instrumentInfoSource.FirstOrDefault(i => CompareOperations.Equal(entry, i));

            if (pinnedInstrumentEntryIsNotEntry && instrumentEntryView != null)
                instrumentInfoSource.Remove(instrumentEntryView);

            foreach (IObjectExtension extension in InstrumentInfos)
                extension.RefreshProperty("IsAvailable");
        }

        /// <summary>
        /// Puts the instrument name in front when it is not blank, e.g. name "Bench A", subfamily
        /// "X2" and family "X" give "Bench A - X2 (X)".
        /// </summary>
        private string GetHeader(InstrumentEntry entry)
        {
            var header = GetHeaderWithoutName(entry);
            return String.IsNullOrWhiteSpace(entry.InstrumentInfo.InstrumentName) ? header : (entry.InstrumentInfo.InstrumentName + " - " + header);
        }

        /// <summary>
        /// Falls back from subfamily with family, to family alone, to the identifier; a subfamily
        /// without a family is ignored.
        /// </summary>
        private string GetHeaderWithoutName(InstrumentEntry entry)
        {
            var family = entry.FamilyName;
            var subfamily = entry.SubfamilyName;

            if (!string.IsNullOrEmpty(family) && !string.IsNullOrEmpty(subfamily))
                return $"{subfamily} ({family})";

            if (!string.IsNullOrEmpty(family))
                return family;

            return entry.InstrumentInfo.Identifier;
        }

        private bool IsAvailable(InstrumentEntry entry)
        {
            return instrumentManager.InstrumentEntries.FirstOrDefault(i => CompareOperations.Equal(entry, i)) != null;
        }

        /// <summary>
        /// Prefers the enum-keyed detail whose int value equals LastActiveTab, otherwise the first
        /// visible detail; with no details nothing is selected.
        /// </summary>
        private void AutoSelectFirstDetail()
        {
            var lastUsedDetailExtension = Details.Where(d => d.GetSourceItem() != null && d.GetSourceItem().GetType().IsEnum).FirstOrDefault(d => (int)d.GetSourceItem() == LastActiveTab);
            if (lastUsedDetailExtension != null)
            {
                selectorDetails.SelectOnly(lastUsedDetailExtension);
            }
            else if (Details.Any())
            {
                selectorDetails.SelectOnly(Details.First());
            }
        }

        /// <summary>
        /// Returns null without contacting the device when FamilyType is below 24 or exactly 28.
        /// Otherwise it runs the "WhoAreYou" command 99 on the generic instrument and reports
        /// bootloader mode when the reply's first byte is 0; a null or empty reply gives false.
        /// E.g. FamilyType 20 gives null, and FamilyType 30 with the reply {0, ...} gives true.
        /// </summary>
        private bool? GetBootloaderMode(InstrumentEntry entry)
        {
            int modelFamily = entry.InstrumentInfo.FamilyType;

            if (modelFamily < 24 || modelFamily == 28)
                return null;

            byte[] d2s = new GenericInstrumentBinaryCommand(instrumentService.GetGenericInstrument(entry), 99, "WhoAreYou").Run(null);

            return d2s != null && d2s.Length >= 1 && d2s[0] == 0;
        }
    }
}
