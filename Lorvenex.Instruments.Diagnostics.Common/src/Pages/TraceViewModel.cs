/*
 * Shows a diagnostics tree of instrument entries, instruments, instrument events and a read-only
 * environment summary, with a text filter and a single-item detail view. The constructor registers
 * one display descriptor per node type on the shared Items collection and builds the environment
 * forms once. OnActivate copies the manager's current lists into local observable collections,
 * subscribes to its add/remove events and sets the four tree roots. OnDeactivate must undo those
 * subscriptions and clear the roots. Changing FilterText re-runs OnItemsFilter over the tree and
 * re-selects the first visible root.
 */
using Lorvenex.Instruments.Diagnostics.Common.Services;
using Lorvenex.Windows.DataForms;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using This.Commands;
using This.Data;
using This.Modularity;
using This.ServiceLocation;
using This.ViewModels;
using Lorvenex.Data.Communication;
using FastWpfGrid;
using Lorvenex.Data;
using System.Windows.Controls;
using Lorvenex.Windows.Controls;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using CsvHelper.Configuration.Attributes;
using ClosedXML.Excel;
using CsvHelper;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// The same view model and view are registered for both the trace and the debug regions.
    /// </summary>
    [UseCasePart(SharedUseCaseKeys.InstrumentTrace, SharedRegionKeys.InstrumentTraceContentRegion, typeof(TraceView))]
    [UseCasePart(UseCaseKeys.InstrumentDebug, SharedRegionKeys.DebugContentRegion, typeof(TraceView))]
    public class TraceViewModel : ViewModelBase
    {
        string filterText;
        InstrumentEventsService eventService;
        /// <summary>
        /// Selection editor created in the constructor; CurrentItem reads the selected item from
        /// it.
        /// </summary>
        ISelectEditor<object> itemsSelector;

        public InstrumentManager InstrumentManager { get; private set; }

        public ObjectExtensionCollection Items { get; private set; }

        public TraceViewModel(InstrumentManager manager, InstrumentEventsService eventService)
        {
            this.eventService = eventService;
            InstrumentManager = manager;
            instrumentSources = new ObservableCollection<Instrument>();
            instrumentEntrySources = new ObservableCollection<InstrumentEntry>();
            Items = new ObjectExtensionCollection();
            // Every node is expanded automatically, because the predicate returns true for all
            // items.
            Items.ExpandedChanged<object>().WithTree().AutoExpand(i => true);
            Items.Filter(OnItemsFilter);
            // Selection changes call OnItemsSelection, and the first Instrument or InstrumentEntry
            // is selected automatically.
            itemsSelector = Items.SelectionChanged(OnItemsSelection).AutoSelectFirst(x => x is Instrument || x is InstrumentEntry).Editor();

            var inst = new ObjectExtensionDescriptor<FormModel, FormUI>();
            Items.ExtendsWith(inst);
            inst.ExtendsAsExpandable();

            var environment = new ObjectExtensionDescriptor<List<FormModel>, FormsUI>();
            Items.ExtendsWith(environment);
            environment.ExtendsWithProperty("Header", x => "Environment");
            environment.ExtendsAsExpandable();
            // The environment list is its own child source, so each FormModel it holds becomes a
            // child node.
            environment.ExtendsWithChildren("Children", x => x);

            var instrument = new ObjectExtensionDescriptor<Instrument, InstrumentUI>();
            Items.ExtendsWith(instrument);
            // Header, SubHeader and the visibility flags are computed from the item each time the
            // extension property is read, so RefreshProperty("Header") is enough to update a
            // label.
            instrument.ExtendsWithProperty("Header", GetHeader);
            instrument.ExtendsWithProperty("SubHeader", i => i.GetType().Name);
            instrument.ExtendsWithProperty("Type", i => i.GetType().Name);
            instrument.ExtendsWithProperty("Hash", i => i.GetHashCode());
            instrument.ExtendsAsExpandable();

            var entry = new ObjectExtensionDescriptor<InstrumentEntry, InstrumentEntryUI>();
            Items.ExtendsWith(entry);
            entry.ExtendsWithProperty("Header", GetHeader);
            entry.ExtendsWithProperty("SubHeader", GetSubHeader);
            entry.ExtendsWithProperty("Type", i => i.GetType().Name);
            entry.ExtendsWithProperty("Hash", i => i.GetHashCode());
            entry.ExtendsAsExpandable();

            var events = new ObjectExtensionDescriptor<InstrumentEventItem, EventUI>();
            Items.ExtendsWith(events);
            events.ExtendsWithProperty("Header", GetHeader);
            events.ExtendsWithProperty("Instrument", i => i.Instrument?.ToString());
            events.ExtendsWithProperty("FamilyType", GetFamilyType);
            events.ExtendsWithProperty("SubFamilytype", GetSubFamilytype);
            // These visibility properties let the event template hide sections whose reference is
            // null; SubFamilytypeVisible is Collapsed whenever the event has no entry or the entry
            // has no subfamily name.
            events.ExtendsWithProperty("InstrumentEntryVisible", i => i.InstrumentEntry != null ? Visibility.Visible : Visibility.Collapsed);
            events.ExtendsWithProperty("SubFamilytypeVisible", i => GetSubFamilytype(i) != null ? Visibility.Visible : Visibility.Collapsed);
            events.ExtendsWithProperty("InstrumentVisible", i => i.Instrument != null ? Visibility.Visible : Visibility.Collapsed);
            events.ExtendsWithProperty("InstrumentProviderVisible", i => i.InstrumentProvider != null ? Visibility.Visible : Visibility.Collapsed);
            events.ExtendsAsExpandable();

            // The three collection descriptors give the root collections a fixed header and expose
            // their members as children.
            var instrumentHeader = new ObjectExtensionDescriptor<ObservableCollection<Instrument>, InstrumentHeaderUI>();
            Items.ExtendsWith(instrumentHeader);
            instrumentHeader.ExtendsWithProperty("Header", i => "Instruments");
            instrumentHeader.ExtendsAsExpandable();
            instrumentHeader.ExtendsWithChildren("Children", i => i);

            var instrumentEntryHeader = new ObjectExtensionDescriptor<ObservableCollection<InstrumentEntry>, InstrumentEntryHeaderUI>();
            Items.ExtendsWith(instrumentEntryHeader);
            instrumentEntryHeader.ExtendsWithProperty("Header", i => "Instrument Entries");
            instrumentEntryHeader.ExtendsAsExpandable();
            instrumentEntryHeader.ExtendsWithChildren("Children", i => i);

            var eventHeader = new ObjectExtensionDescriptor<ObservableCollection<InstrumentEventItem>, EventHeaderUI>();
            Items.ExtendsWith(eventHeader);
            eventHeader.ExtendsWithProperty("Header", i => "Events");
            eventHeader.ExtendsAsExpandable();
            eventHeader.ExtendsWithChildren("Children", i => i);

            // Runs last so that the environment field is set before OnActivate uses it as a tree
            // root.
            AddEnvironment();
        }



        public string FilterText
        {
            get { return filterText; }
            set
            {
                // After the value is stored, the tree is refreshed and selected again: false is
                // passed to the selector, then the first remaining root is selected if any items
                // are left.
                SetProperty(value, ref filterText, () => FilterText);

                Items.Refresh();
                itemsSelector.SetValue(false);
                if (Items.Any())
                    itemsSelector.SetValue(Items.FirstOrDefault(), true);
            }
        }

        /// <summary>
        /// Only the first selected extension is used; null when nothing is selected.
        /// </summary>
        public IObjectExtension CurrentItem
        {
            get { return itemsSelector.ExtendedItems.FirstOrDefault(); }
        }

        public Visibility CurrentItemVisibility
        {
            get
            {
                if (CurrentItem == null)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Raised on every selection change so the bound detail area and its visibility update
        /// together.
        /// </summary>
        private void OnItemsSelection(SelectionArgs<object> selection)
        {
            RaisePropertyChanged(() => CurrentItem);
            RaisePropertyChanged(() => CurrentItemVisibility);
        }

        /// <summary>
        /// Dispatches by runtime type; an empty filter shows everything, and a root collection
        /// stays visible when at least one of its members matches, calling the typed overloads
        /// through Any.
        /// </summary>
        private bool OnItemsFilter(object item)
        {
            if (string.IsNullOrEmpty(FilterText))
                return true;

            if (item is InstrumentEventItem)
                return OnItemsFilter((InstrumentEventItem)item);

            if (item is InstrumentEntry)
                return OnItemsFilter((InstrumentEntry)item);

            if (item is Instrument)
                return OnItemsFilter((Instrument)item);

            if (item is ObservableCollection<InstrumentEventItem>)
                return (item as ObservableCollection<InstrumentEventItem>).Any(OnItemsFilter);

            if (item is ObservableCollection<Instrument>)
                return (item as ObservableCollection<Instrument>).Any(OnItemsFilter);

            if (item is ObservableCollection<InstrumentEntry>)
                return (item as ObservableCollection<InstrumentEntry>).Any(OnItemsFilter);

            // Environment lists, FormModels and other types are never filtered out.
            return true;
        }

        /// <summary>
        /// Matching is a case-insensitive substring test; with FilterText "con", Action "Connected"
        /// matches because "CONNECTED" contains "CON". Otherwise the event matches through its
        /// instrument entry; a null event never matches.
        /// </summary>
        private bool OnItemsFilter(InstrumentEventItem item)
        {
            if (item != null)
            {
                if (item.Action != null && item.Action.ToUpper().Contains(FilterText.ToUpper()))
                    return true;

                if (OnItemsFilter(item.InstrumentEntry))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An instrument has no text of its own to match here; it is shown only when its instrument
        /// entry matches.
        /// </summary>
        private bool OnItemsFilter(Instrument item)
        {
            if (item != null)
            {
                if (OnItemsFilter(item.InstrumentEntry))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tests the entry's ToString text first, then the header built by GetHeader, both
        /// upper-cased, so either family name or serial number or identifier can match.
        /// </summary>
        private bool OnItemsFilter(InstrumentEntry item)
        {
            if (item != null)
            {
                if (item != null)
                {
                    var header = item.ToString()?.ToUpper();
                    var filter = FilterText.ToUpper();
                    if (header != null && header.Contains(filter))
                        return true;

                    var detail = GetHeader(item)?.ToUpper();
                    if (detail != null)
                    {
                        if (detail.Contains(filter))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The local collections are cleared before being refilled so that repeated activation does
        /// not duplicate entries.
        /// </summary>
        protected override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);

            instrumentSources.Clear();
            instrumentEntrySources.Clear();
            foreach (var item in InstrumentManager.Instruments)
            {
                instrumentSources.Add(item);
            }
            foreach (var item in InstrumentManager.InstrumentEntries)
            {
                instrumentEntrySources.Add(item);
            }

            // Subscriptions made here are removed in OnDeactivate; the two methods must stay
            // paired.
            InstrumentManager.InstrumentAdded += OnInstrumentAdded;
            InstrumentManager.InstrumentRemoved += OnInstrumentRemoved;
            InstrumentManager.InstrumentEntryAdded += OnInstrumentEntryAdded;
            InstrumentManager.InstrumentEntryRemoved += OnInstrumentEntryRemoved;

            // Root order fixes the tree order: environment, instrument entries, instruments,
            // events.
            Items.ItemsSource = new object[] { environment, instrumentEntrySources, instrumentSources, eventService.Events };
        }


        protected override void OnDeactivate(UseCasePart part)
        {
            base.OnDeactivate(part);

            InstrumentManager.InstrumentAdded -= OnInstrumentAdded;
            InstrumentManager.InstrumentRemoved -= OnInstrumentRemoved;
            InstrumentManager.InstrumentEntryAdded -= OnInstrumentEntryAdded;
            InstrumentManager.InstrumentEntryRemoved -= OnInstrumentEntryRemoved;

            // Clearing the source detaches the tree from the live collections while the part is
            // inactive.
            Items.ItemsSource = null;
        }

        /// <summary>
        /// Manager events are handed to State.Synchronization.Send instead of changing the bound
        /// collections directly on the raising thread.
        /// </summary>
        void OnInstrumentAdded(object sender, InstrumentEventArgs args)
        {
            State.Synchronization.Send(args.Instrument, instrumentSources.Add);
        }

        void OnInstrumentRemoved(object sender, InstrumentEventArgs args)
        {
            State.Synchronization.Send(() => instrumentSources.Remove(args.Instrument));
        }

        /// <summary>
        /// Instrument headers are built from their entry's family name, so every tree node's Header
        /// is refreshed when an entry is added or removed.
        /// </summary>
        void OnInstrumentEntryAdded(object sender, InstrumentEntryEventArgs args)
        {
            State.Synchronization.Send(() =>
            {
                instrumentEntrySources.Add(args.InstrumentEntry);

                foreach (var item in Items.Tree)
                    item.RefreshProperty("Header");
            });
        }

        void OnInstrumentEntryRemoved(object sender, InstrumentEntryEventArgs args)
        {
            State.Synchronization.Send(() =>
            {
                instrumentEntrySources.Remove(args.InstrumentEntry);

                foreach (var item in Items.Tree)
                    item.RefreshProperty("Header");
            });
        }

        /// <summary>
        /// For family "X" on an instrument of class Foo this gives "X (Foo)"; with no family name
        /// it gives "Unknown (Foo)".
        /// </summary>
        string GetHeader(Instrument instrument)
        {
            return $"{(instrument.InstrumentEntry.FamilyName != null ? instrument.InstrumentEntry.FamilyName : "Unknown")} ({instrument.GetType().Name})";
        }

        /// <summary>
        /// Gives "Unknown (S1, ID7)" for an entry with no family name, serial S1 and identifier
        /// ID7; an entry without InstrumentInfo gets an empty header.
        /// </summary>
        string GetHeader(InstrumentEntry entry)
        {
            if (entry.InstrumentInfo == null)
                return string.Empty;

            return $"{(entry.FamilyName != null ? entry.FamilyName : "Unknown")} ({entry.InstrumentInfo.SerialNumber}, {entry.InstrumentInfo.Identifier})";
        }

        /// <summary>
        /// Event label is the timestamp followed by the action text, for example "&lt;timestamp&gt;
        /// - Connected".
        /// </summary>
        string GetHeader(InstrumentEventItem item)
        {
            return $"{item.Timestamp} - {item.Action}";
        }

        /// <summary>
        /// Empty for entries without InstrumentInfo, like GetHeader, so both labels agree on which
        /// entries are known.
        /// </summary>
        string GetSubHeader(InstrumentEntry entry)
        {
            if (entry.InstrumentInfo == null)
                return string.Empty;

            return entry.FamilyName != null ? entry.FamilyName : "Unknown";
        }

        /// <summary>
        /// Null when the event has no instrument entry; the same holds for GetSubFamilytype, which
        /// drives SubFamilytypeVisible.
        /// </summary>
        string GetFamilyType(InstrumentEventItem arg)
        {
            return arg.InstrumentEntry?.FamilyName;
        }
        string GetSubFamilytype(InstrumentEventItem arg)
        {
            return arg.InstrumentEntry?.SubfamilyName;
        }

        /// <summary>
        /// Built once in the constructor and used as the first tree root; it is not rebuilt on
        /// later activations.
        /// </summary>
        List<FormModel> environment;

        /// <summary>
        /// Collects two read-only forms: application and process details, and the local provider's
        /// configuration.
        /// </summary>
        void AddEnvironment()
        {
            environment = new List<FormModel>();


            environment.Add(new FormModel("Application", new { Lorvenex.Windows.MainApplication.AppTitle, Process = Environment.Is64BitProcess ? "x64" : "x86", Environment.UserName, Environment.UserDomainName, Environment.MachineName, Version = $"{Environment.Version}" }));

            // A 64-bit process looks for "LORVENEXCommunicationx64.dll", a 32-bit one for
            // "LORVENEXCommunication.dll", both in the application base directory.
            var platform = Environment.Is64BitProcess ? "x64" : string.Empty;
            var assemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"LORVENEXCommunication{platform}.dll");

            // Stays null when the library file is missing, and the three version fields then show
            // empty strings.
            FileVersionInfo? fvi = null;

            if (File.Exists(assemblyPath))
            {
                fvi = FileVersionInfo.GetVersionInfo(assemblyPath);
            }

            // Resolved from the service locator rather than the constructor, so it must be
            // registered before this view model is created.
            var lip = ServiceLocator.Current.GetInstance<LocalInstrumentProvider>();

            // The Any checks guard Aggregate, which throws on an empty sequence; three addresses
            // become "a, b, c", none becomes an empty string.
            environment.Add(new FormModel("Local Provider", new
            {
                lip.IsRunning,
                lip.IsTCPIPEnabled,
                IPAddresses = lip.GetIPAddressRanges().Any() ? lip.GetIPAddressRanges().Select(i => i.ToString()).Aggregate((a1, a2) => $"{a1}, {a2}") : string.Empty,
                lip.IsCloudConnectionEnabled,
                CloudInstruments = lip.GetCloudInstruments().Any() ? lip.GetCloudInstruments().Aggregate((a1, a2) => $"{a1}, {a2}") : string.Empty,
                lip.CertificateName,
                lip.ISUSBEnabled,
                lip.IsUSBAutoConnect,
                LORVENEXCommunicationVersion = fvi?.ProductName ?? string.Empty,
                LORVENEXCommunicationProductVersion = fvi?.ProductVersion ?? string.Empty,
                LORVENEXCommunicationFileVersion = fvi?.FileVersion ?? string.Empty,
                
            }));




        }

        /// <summary>
        /// Pairs a header with a data form built from any object; the anonymous objects above
        /// supply the displayed fields through their property names.
        /// </summary>
        public class FormModel
        {
            public string Header { get; set; }
            public DataFormSource Model { get; private set; }
            public FormModel(string header, object model)
            {
                Header = header;

                // The custom factory makes every field of the form read-only.
                Model = new DataFormSource(model, new ReadOnlyDataFormMetaFactory());
            }

            /// <summary>
            /// Returns true for each property, whatever its source or extension.
            /// </summary>
            class ReadOnlyDataFormMetaFactory : DataFormMetaFactory
            {
                public override bool IsReadOnly(IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
                {
                    return true;
                }
            }
        }


        #region Instrument

        /// <summary>
        /// Local copies of the manager's lists, refilled on activation and kept current by the
        /// add/remove handlers; they are the tree roots for instruments and entries.
        /// </summary>
        ObservableCollection<Instrument> instrumentSources;
        ObservableCollection<InstrumentEntry> instrumentEntrySources;

        #endregion

    }
}
