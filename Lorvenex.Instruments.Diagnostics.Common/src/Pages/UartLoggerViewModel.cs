/*
 * Drives a serial-port (UART) log viewer. It finds port configurations, keeps one
 * SerialPortConnection per configuration, reads incoming text into per-port AvalonEdit documents
 * and can append each port's lines to a rolling log file. Live connections and log files opened
 * from disk both implement ITextHolder, so they share one selectable list (PortViews) and the same
 * clear, save, zoom and filter commands. Four prefix filters, stored in DiagnosticsCommonSettings,
 * decide which lines are shown; changing one cancels any running rebuild and rebuilds every
 * document. Activate must run before the timer and connections do anything, and Deactivate stops
 * the timer, closes every port and drops the live connections.
 */
using Lorvenex.Instruments.Diagnostics.Common.Configuration;
using Lorvenex.Instruments.Diagnostics.Common.Model;
using Lorvenex.Instruments.Diagnostics.Common.Services;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using This;
using This.Data;
using This.Modularity;
using This.Tasks;
using This.ViewModels;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// Holds the port configurations (Ports), the displayed holders (PortViews) and the commands. A
    /// two-second timer polls for new ports and retries failed opens.
    /// </summary>
    public class UartLoggerViewModel : ViewModelBase
    {
        /// <summary>
        /// Common surface for a live port and for a loaded file. Commands act on the selected
        /// holder through it, and PortViews filters on ZoomOut and MessagesCount.
        /// </summary>
        public interface ITextHolder
        {
            bool ZoomOut { get; }
            string Header { get; }
            int MessagesCount { get; }
            ICSharpCode.AvalonEdit.Document.TextDocument Document { get; }

            void ClearDocument();
            void SaveDocument(string fileName);
            void RefreshWithFilterAsync(TaskState state, TaskProgress<string> progressString, CancellationToken cancel);
            void Zoom();
            void Stop();
        }

        /// <summary>
        /// One show/hide toggle for lines that start with FilterTag. The enabled state lives in
        /// settings and is reached only through the getter and setter delegates passed to the
        /// constructor.
        /// </summary>
        public class FilterModel : NotificationObject
        {
            private Action<bool> setEnabled;
            private Func<bool> getEnabled;
            private UartLoggerViewModel parent;

            public string FilterTag { get; private set; }
            public string Header { get; private set; }

            public FilterModel(UartLoggerViewModel parent, string header, Action<bool> setEnabled, Func<bool> getEnabled, string filterTag)
            {
                this.parent = parent;
                this.Header = header;
                this.setEnabled = setEnabled;
                this.getEnabled = getEnabled;
                this.FilterTag = filterTag;
            }

            public bool Enabled
            {
                get => getEnabled.Invoke();
                // Setting the value, even to the same value, raises the change and makes the
                // parent cancel and restart the rebuild of every document.
                set
                {
                    this.setEnabled.Invoke(value);
                    RaisePropertyChanged(() => this.Enabled);
                    parent.OnFiltersChanged();
                }
            }
        }

        /// <summary>
        /// A log file loaded from disk. Messages holds every line of the file, and Document holds
        /// only the lines that IsShown accepts, joined with newlines.
        /// </summary>
        public class TextDocument : NotificationObject, ITextHolder
        {
            private UartLoggerZoomWindow zoomWindow;

            public string Path { get; private set; }
            public List<string> Messages { get; private set; }
            public UartLoggerViewModel ViewModel { get; private set; }

            public string Header { get; private set; }
            public ICSharpCode.AvalonEdit.Document.TextDocument Document { get; private set; }

            /// <summary>
            /// Refresh runs here, so the document is already filtered with the current settings
            /// when the holder is added to PortViews.
            /// </summary>
            public TextDocument(UartLoggerViewModel viewModel, List<string> messages, string path)
            {
                this.Path = path;
                this.Header = System.IO.Path.GetFileNameWithoutExtension(path);
                this.Messages = messages;
                this.ViewModel = viewModel;
                this.Document = new ICSharpCode.AvalonEdit.Document.TextDocument();
                Refresh();
            }

            public int MessagesCount => Messages.Count;
            public bool ZoomOut => this.zoomWindow != null;

            /// <summary>
            /// HandleCloseAction is cleared before Close so the close callback does not refresh
            /// PortViews or reselect this item while it is being torn down.
            /// </summary>
            public void Stop()
            {
                if (zoomWindow != null)
                {
                    zoomWindow.HandleCloseAction = null;
                    zoomWindow.Close();
                    zoomWindow = null;
                }
            }

            public void ClearDocument()
            {
                this.Messages.Clear();
                this.Document.Text = string.Empty;
                RaisePropertyChanged(nameof(MessagesCount));
            }

            /// <summary>
            /// Writes all messages, including those hidden by the filters, not just the text shown
            /// in Document.
            /// </summary>
            public void SaveDocument(string fileName)
            {
                File.WriteAllLines(fileName, this.Messages.ToArray());
            }

            /// <summary>
            /// While the zoom window is open, ZoomOut is true and OnFilterConnections hides this
            /// item from the list. The close callback refreshes PortViews so the item reappears,
            /// and then selects it.
            /// </summary>
            public void Zoom()
            {
                zoomWindow = new UartLoggerZoomWindow(this, ViewModel.Parent, () =>
                {
                    this.zoomWindow = null;
                    this.ViewModel.PortViews.Refresh();
                    this.ViewModel.connectionEditor.SelectOnly(this);
                });
                zoomWindow.Show();
            }

            /// <summary>
            /// Checks for cancellation on every message and again before the update, so a
            /// superseded rebuild never overwrites the document. The replacement of the whole text
            /// is handed to state.Synchronization.Send.
            /// </summary>
            public void RefreshWithFilterAsync(TaskState state, TaskProgress<string> progressString, CancellationToken cancel)
            {
                StringBuilder builder = new StringBuilder();
                bool isFirst = true;

                foreach (string message in this.Messages.Where(ViewModel.IsShown))
                {
                    if (cancel.IsCancellationRequested)
                        return;

                    if (!isFirst)
                        builder.AppendLine();

                    builder.Append(message);
                    isFirst = false;
                }

                if (cancel.IsCancellationRequested)
                    return;

                state.Synchronization.Send(() => Document.Replace(0, Document.TextLength, builder.ToString()));
            }

            /// <summary>
            /// Synchronous form of RefreshWithFilterAsync, used only by the constructor.
            /// </summary>
            private void Refresh()
            {
                StringBuilder builder = new StringBuilder();
                bool isFirst = true;

                foreach (string message in this.Messages.Where(ViewModel.IsShown))
                {
                    if (!isFirst)
                        builder.AppendLine();

                    builder.Append(message);
                    isFirst = false;
                }

                Document.Replace(0, Document.TextLength, builder.ToString());
            }
        }

        /// <summary>
        /// A live serial port bound to one SerialPortConfig. Data arrives through the DataReceived
        /// event, is split into complete lines, may be appended to a log file, and is then queued
        /// to the UI dispatcher, which adds it to messages and Document.
        /// </summary>
        public class SerialPortConnection : NotificationObject, ITextHolder
        {
            private UartLoggerZoomWindow zoomWindow;
            private readonly Dispatcher dispatcher;
            /// <summary>
            /// Set when the last Open threw, so TryAgain knows to attempt StartPort even though
            /// Port is null.
            /// </summary>
            private bool tryAgain;
            private ConcurrentQueue<string> messages;
            /// <summary>
            /// Text after the last '\n' of the previous read. It is prepended to the next read so
            /// that a line split across two reads is joined back together.
            /// </summary>
            private string lastMessage;

            public SerialPort Port { get; private set; }
            public UartLoggerViewModel ViewModel { get; private set; }
            public SerialPortConfig Config { get; private set; }
            public ICSharpCode.AvalonEdit.Document.TextDocument Document { get; private set; }

            public SerialPortConnection(SerialPortConfig config, UartLoggerViewModel vm)
            {
                this.Document = new ICSharpCode.AvalonEdit.Document.TextDocument();
                this.messages = new ConcurrentQueue<string>();
                this.lastMessage = string.Empty;
                // May be null without a WPF Application, in which case received lines are never
                // delivered to the document.
                this.dispatcher = Application.Current?.Dispatcher;
                this.ViewModel = vm;
                this.Config = config;
            }

            public string Header => this.Config.Header;
            /// <summary>
            /// Counts every received line, including the ones the filters hide.
            /// </summary>
            public int MessagesCount => this.messages.Count;
            public bool ZoomOut => this.zoomWindow != null;

            public void Zoom()
            {
                // Records the zoomed-out state on the configuration as well as in zoomWindow.
                this.Config.ZoomOut = true;

                zoomWindow = new UartLoggerZoomWindow(this, ViewModel.Parent, () =>
                {
                    this.zoomWindow = null;
                    this.ViewModel.PortViews.Refresh();
                    this.ViewModel.connectionEditor.SelectOnly(this);
                });
                zoomWindow.Show();
            }

            /// <summary>
            /// Called after any configuration change. The port is always closed and recreated, so
            /// new baud or parity values take effect, and it is reopened only while the
            /// configuration is active.
            /// </summary>
            public void Refresh()
            {
                StopPort();
                if (Config.IsActive)
                    StartPort();
            }

            /// <summary>
            /// Called on every timer tick. It covers two cases: the last Open failed (Port is null
            /// and tryAgain is set), or a port object exists but is no longer open. In both cases
            /// it only acts while the configuration is active.
            /// </summary>
            public void TryAgain()
            {
                if (this.tryAgain && Port == null && Config.IsActive)
                    StartPort();
                else if (Port != null && !Port.IsOpen && Config.IsActive)
                {
                    StopPort();
                    StartPort();
                }
            }

            public void RefreshWithFilterAsync(TaskState state, TaskProgress<string> progressString, CancellationToken cancel)
            {
                StringBuilder builder = new StringBuilder();
                bool isFirst = true;

                foreach (string message in this.messages.Where(ViewModel.IsShown))
                {
                    if (cancel.IsCancellationRequested)
                        return;

                    if (!isFirst)
                        builder.AppendLine();

                    builder.Append(message);
                    isFirst = false;
                }

                if (cancel.IsCancellationRequested)
                    return;

                state.Synchronization.Send(() => Document.Replace(0, Document.TextLength, builder.ToString()));
            }

            /// <summary>
            /// Swaps in a new empty queue instead of draining the old one. MessagesCount drops to 0
            /// and later lines start without a leading newline.
            /// </summary>
            public void ClearDocument()
            {
                this.messages = new ConcurrentQueue<string>();
                this.Document.Text = string.Empty;
                RaisePropertyChanged(nameof(MessagesCount));
            }

            public void SaveDocument(string fileName)
            {
                File.WriteAllLines(fileName, this.messages.ToArray());
            }

            /// <summary>
            /// Setting ViewModel to null makes OnMessageReceived and WriteLog return early for
            /// callbacks that were already queued before the port closed.
            /// </summary>
            public void Stop()
            {
                if (zoomWindow != null)
                {
                    zoomWindow.HandleCloseAction = null;
                    zoomWindow.Close();
                    zoomWindow = null;
                }

                ViewModel = null;
                Document.Text = string.Empty;

                StopPort();
            }

            /// <summary>
            /// Detaches the handler before closing so no further reads reach this object. Port
            /// always ends up null, even if it was never opened.
            /// </summary>
            private void StopPort()
            {
                if (Port != null)
                {
                    Port.DataReceived -= OnDataReceived;
                    if (Port.IsOpen)
                        Port.Close();
                }

                Port = null;
            }

            /// <summary>
            /// Port is assigned only after Open succeeds. On failure the handler is removed and
            /// tryAgain is set, so IsAvailable reports the configuration as unavailable until
            /// TryAgain succeeds.
            /// </summary>
            private void StartPort()
            {
                SerialPort port = CreatePort();
                port.DataReceived += OnDataReceived;
                try
                {
                    this.tryAgain = false;
                    port.Open();
                    Port = port;
                }
                catch (Exception)
                {
                    port.DataReceived -= OnDataReceived;
                    this.tryAgain = true;
                }
            }

            private SerialPort CreatePort()
            {
                return new SerialPort
                {
                    BaudRate = Config.Baud,
                    DataBits = Config.DataBits,
                    Parity = Config.Parity,
                    PortName = Config.Name,
                    StopBits = Config.StopBits == StopBits.None ? StopBits.One : Config.StopBits
                };
            }

            /// <summary>
            /// Runs on the serial port's event thread. For example, with lastMessage "ab" and a
            /// read of "c\r\nde", the joined text "abc\r\nde" splits into ["abc", "de"]. Then "de"
            /// becomes lastMessage and the array is ["abc", ""]. The blanked last entry is skipped
            /// by WriteLog and OnMessageReceived.
            /// </summary>
            private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
            {
                string[] lines;
                SerialPort port = sender as SerialPort;
                if (port != null)
                {
                    string receivedMessage = this.lastMessage + port.ReadExisting();
                    string messageUnchanged = receivedMessage;

                    lines = messageUnchanged
                        .Split('\n')
                        .Select(m => m.TrimEnd('\r', '\n'))
                        .ToArray();

                    // If the data ends with '\n', the last piece is empty, so nothing is carried
                    // over to the next read.
                    lastMessage = lines.Length > 0 ? lines.Last() : string.Empty;
                    if (lines.Length > 0)
                        lines[lines.Length - 1] = string.Empty;

                    if (!string.IsNullOrEmpty(receivedMessage))
                    {
                        if (Config.IsLogging)
                            WriteLog(lines, this);

                        // The same lines array is used for the log file here and, later on the
                        // dispatcher, for the document.
                        this.dispatcher?.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnMessageReceived(lines, this)));
                    }
                }
            }

            /// <summary>
            /// Runs on the UI dispatcher. It drops the batch if the configuration has been
            /// deactivated or the connection was stopped in the meantime.
            /// </summary>
            private void OnMessageReceived(string[] lines, SerialPortConnection connection)
            {
                if (lines == null || lines.Length == 0)
                    return;

                if (connection?.Config == null ||
                    connection == null ||
                    !connection.Config?.IsActive == true ||
                    this.ViewModel == null)
                {
                    return;
                }

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Every non-empty line is queued, but only lines that pass the filters are
                        // appended. A line is prefixed with "\n" whenever earlier messages exist.
                        if (ViewModel.IsShown(line))
                            Document.Insert(Document.TextLength, messages.Count > 0 ? "\n" + line : line);

                        this.messages.Enqueue(line);
                    }
                }

                RaisePropertyChanged(nameof(MessagesCount));
            }

            /// <summary>
            /// Appends to "Port &lt;name&gt;.log" in the configured directory and creates the
            /// directory if needed. Once the file is larger than 50 MiB (52,428,800 bytes), it is
            /// renamed to the first free numbered name and a fresh file is started.
            /// </summary>
            private void WriteLog(string[] lineInput, SerialPortConnection connection)
            {
                string[] lines = lineInput?.Where(l => !string.IsNullOrEmpty(l)).ToArray();
                if (lines == null || lines.Length == 0)
                    return;

                if (connection?.Config == null ||
                    connection == null ||
                    !connection.Config?.IsActive == true ||
                    this.ViewModel == null)
                {
                    return;
                }

                string path = DiagnosticsCommonSettings.Default.UartLoggerLoggingDirectory;

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                string fileName = GetLogFileName(path, connection, true);

                // For example, with name COM3, a full "Port COM3.log" is moved to "Port COM3
                // 1.log", or to "Port COM3 2.log" if the first name is taken. The append below
                // then creates a new "Port COM3.log".
                if (File.Exists(fileName) && new FileInfo(fileName).Length > 50L * 1024 * 1024)
                {
                    string newName = GetLogFileName(path, connection, false);

                    File.Move(fileName, newName);
                }

                File.AppendAllLines(fileName, lines);
            }

            /// <summary>
            /// With real set, returns the active log name. Otherwise it counts upward from 1 until
            /// it finds a numbered name that does not exist yet. The name comes from Config.Name,
            /// or from the open port's name when that is empty.
            /// </summary>
            private string GetLogFileName(string path, SerialPortConnection connection, bool real)
            {
                string name = !string.IsNullOrEmpty(Config.Name) ? Config.Name : Port?.PortName;

                if (real)
                    return Path.Combine(path, $"Port {name}.log");

                int number = 1;
                string fullPath;

                do
                {
                    fullPath = Path.Combine(path, $"Port {name} {number++}.log");
                }
                while (File.Exists(fullPath));

                return fullPath;
            }

            /// <summary>
            /// Header reads straight from Config, so the view model calls this when the
            /// configuration's Header property changes.
            /// </summary>
            internal void RaiseHeaderChanged()
            {
                RaisePropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// Selection over PortViews. Clear, save and zoom act on its SelectedItem.
        /// </summary>
        private ISelectEditor<ITextHolder> connectionEditor;
        private UartLoggerService portService;
        private ObservableCollection<SerialPortConfig> portSource;
        /// <summary>
        /// Holds SerialPortConnection and TextDocument items together. Deactivate removes only the
        /// connections, so opened files stay in the list.
        /// </summary>
        private ObservableCollection<object> portViewSource;
        private DispatcherTimer timer;
        /// <summary>
        /// Key for the cancellation token of the running filter rebuild. It is replaced after each
        /// cancel so the next run gets a fresh token.
        /// </summary>
        private object filterCancellationObject = new object();

        public Window Parent { get; set; }

        public FilterModel[] Filters { get; private set; }
        public ObjectExtensionCollection Ports { get; private set; }
        public ObjectExtensionCollection PortViews { get; private set; }

        public UartLoggerViewModel(InstrumentManager manager)
            : base()
        {
            CommandBindings
                .Run(EditingCommands.Delete,
                    OnClearText,
                    OnCanClearText)
                .Run(ApplicationCommands.Save,
                    OnSave,
                    OnCanSave)
                .Run(ApplicationCommands.Open,
                    OnOpen,
                    OnCanOpen)
                .Run(AppCommands.SelectUartLoggerLoggingDirectory,
                    OnSelectUartLoggerLoggingDirectory,
                    OnCanSelectUartLoggerLoggingDirectory)
                .Run<ITextHolder>(NavigationCommands.Zoom, OnZoom, OnCanZoom);

            // The order here is the order of the filter toggles in Filters. The tags are matched
            // as line prefixes in IsShown.
            this.Filters = new FilterModel[]
            {
                new FilterModel(this, "Info",
                    isShow => DiagnosticsCommonSettings.Default.IsUartInfoShown = isShow,
                    () => DiagnosticsCommonSettings.Default.IsUartInfoShown,
                    "ELM_LOG"),
                new FilterModel(this, "Warning",
                    isShow => DiagnosticsCommonSettings.Default.IsUartWarningShown = isShow,
                    () => DiagnosticsCommonSettings.Default.IsUartWarningShown,
                    "ELM_WARNING"),
                new FilterModel(this, "Severe",
                    isShow => DiagnosticsCommonSettings.Default.IsUartSevereShown = isShow,
                    () => DiagnosticsCommonSettings.Default.IsUartSevereShown,
                    "ELM_SEVERE"),
                new FilterModel(this, "Fatal",
                    isShow => DiagnosticsCommonSettings.Default.IsUartFatalShown = isShow,
                    () => DiagnosticsCommonSettings.Default.IsUartFatalShown,
                    "ELM_FATAL")
            };

            // Supplies a default logging directory (AppData\Lorvenex\UARTLogger) when none is
            // stored, so WriteLog always has a path to use.
            if (string.IsNullOrEmpty(DiagnosticsCommonSettings.Default.UartLoggerLoggingDirectory))
                DiagnosticsCommonSettings.Default.UartLoggerLoggingDirectory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Lorvenex",
                    "UARTLogger");

            InitHighlighting();

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2);
            timer.Tick += OnRefreshPortConfigs;

            portSource = new ObservableCollection<SerialPortConfig>();
            portViewSource = new ObservableCollection<object>();

            this.portService = new UartLoggerService();

            Ports = new ObjectExtensionCollection();
            var portDescriptor = Ports.ForType<SerialPortConfig>();
            // A change to any of these configuration properties saves the active ports and
            // restarts that port's connection through OnPortChanged.
            portDescriptor.Property(i => i.IsActive)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.IsLogging)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.Baud)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.DataBits)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.StopBits)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.Parity)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            portDescriptor.Property(i => i.LineByLine)
                .WithNotifyPropertyChanged((i, v1, v2) => OnPortChanged(i));
            // Header also tells every connection to raise its own Header change, because
            // connections do not observe the configuration.
            portDescriptor.Property(i => i.Header)
                .WithNotifyPropertyChanged((i, v1, v2) =>
                {
                    OnPortChanged(i);
                    this.portViewSource?.OfType<SerialPortConnection>()?.ForEach(s => s.RaiseHeaderChanged());
                });
            // Adds a computed IsAvailable property to each configuration item. The timer
            // recalculates it through RefreshProperty on every tick.
            portDescriptor.ExtendsWithProperty(nameof(IsAvailable), this.IsAvailable);

            PortViews = new ObjectExtensionCollection();

            // The first holder is selected automatically whenever nothing else is.
            this.connectionEditor = this.PortViews
                .SelectionChanged<ITextHolder>()
                .AutoSelectFirst()
                .Editor();

            PortViews.ForType<SerialPortConnection>();
            PortViews.ForType<TextDocument>();

            this.PortViews.Filter<ITextHolder>(OnFilterConnections);
        }

        /// <summary>
        /// True when portSource is null or empty.
        /// </summary>
        public bool IsNoPortsFound => this.portSource?.Any() != true;

        public bool IsPortSettingsShown
        {
            get => DiagnosticsCommonSettings.Default.IsUartPortSettingsShown;
            set
            {
                DiagnosticsCommonSettings.Default.IsUartPortSettingsShown = value;
                RaisePropertyChanged(() => IsPortSettingsShown);
            }
        }

        public string UartLoggerLoggingDirectory
        {
            get => DiagnosticsCommonSettings.Default.UartLoggerLoggingDirectory;
            set
            {
                DiagnosticsCommonSettings.Default.UartLoggerLoggingDirectory = value;
                RaisePropertyChanged(() => UartLoggerLoggingDirectory);
            }
        }

        public bool IsTextWrapOn
        {
            get => DiagnosticsCommonSettings.Default.IsUartTextWrapOn;
            set
            {
                DiagnosticsCommonSettings.Default.IsUartTextWrapOn = value;
                RaisePropertyChanged(() => IsTextWrapOn);
            }
        }

        /// <summary>
        /// Binds the sources, reloads every known configuration from the service and creates or
        /// restarts one connection per configuration before starting the two-second poll.
        /// </summary>
        public void Activate()
        {
            this.Ports.ItemsSource = portSource;
            this.portSource.Clear();
            this.portSource.AddRange(this.portService.GetAllPortConfigs());

            foreach (SerialPortConfig config in this.portSource)
            {
                RefreshPort(config);
            }

            timer.Start();

            this.PortViews.ItemsSource = this.portViewSource;
            RaisePropertyChanged(nameof(IsNoPortsFound));
        }

        protected override void OnActivate(UseCasePart part)
        {
            base.OnActivate(part);

            Activate();
        }

        /// <summary>
        /// Deselects first so no command targets a holder that is being stopped. Then it unbinds
        /// the views, stops every holder (closing ports and zoom windows) and removes the live
        /// connections. The ToList copy lets the loop remove items from the collection it reads.
        /// </summary>
        public void Deactivate()
        {
            connectionEditor.DeselectAll();
            timer.Stop();
            this.Ports.ItemsSource = null;
            this.PortViews.ItemsSource = null;

            foreach (ITextHolder holder in this.portViewSource.OfType<ITextHolder>())
            {
                holder.Stop();
            }

            foreach (SerialPortConnection connection in this.portViewSource.OfType<SerialPortConnection>().ToList())
            {
                this.portViewSource.Remove(connection);
            }
        }

        protected override void OnDeactivate(UseCasePart part)
        {
            base.OnDeactivate(part);

            Deactivate();
        }

        /// <summary>
        /// Hides any holder whose zoom window is open. An active connection is always listed, while
        /// an inactive one is listed only while it still holds messages. Loaded files are listed
        /// unless zoomed.
        /// </summary>
        private bool OnFilterConnections(ITextHolder item)
        {
            if (item != null && item.ZoomOut)
                return false;
            else if (item is SerialPortConnection connection)
            {
                if (connection?.Config == null || connection.Config?.IsActive == false)
                    return connection.MessagesCount > 0;
                else
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Runs every two seconds. It adds configurations for newly found port names and starts
        /// their connections, retries ports that failed or closed, and then refreshes the list
        /// filter and the IsAvailable values.
        /// </summary>
        private void OnRefreshPortConfigs(object sender, EventArgs e)
        {
            this.portService.Refresh();

            var portConfigs = this.portService.GetAllPortNames()
                .Where(n => !this.portSource.Any(p => p.Equals(n)))
                .Select(this.portService.GetPortConfig)
                .ToList();
            this.portSource.AddRange(portConfigs);

            foreach (SerialPortConfig config in portConfigs)
            {
                RefreshPort(config);
            }

            RaisePropertyChanged(nameof(IsNoPortsFound));

            this.portViewSource?
                 .OfType<SerialPortConnection>()
                 .ForEach(p => p.TryAgain());

            this.PortViews.Refresh();
            this.Ports.ForEach(i => i.RefreshProperty(nameof(IsAvailable)));
        }

        /// <summary>
        /// Saves the configurations that are currently active through the service before the
        /// changed port is restarted.
        /// </summary>
        private void OnPortChanged(SerialPortConfig port)
        {
            this.portService.SaveRecentPorts(this.portSource?
                .Where(p => p.IsActive)
                .ToList());
            RefreshPort(port);
        }

        /// <summary>
        /// Looks up the connection by reference to the configuration, creating and adding one if
        /// none exists, and then restarts it.
        /// </summary>
        private void RefreshPort(SerialPortConfig port)
        {
            SerialPortConnection connection = this.portViewSource
                .OfType<SerialPortConnection>()
                .FirstOrDefault(p => p.Config == port);

            if (connection == null)
            {
                connection = new SerialPortConnection(port, this);
                this.portViewSource.Add(connection);
            }

            connection.Refresh();
        }

        /// <summary>
        /// Cancels the rebuild that is still running before starting a new one, so only the latest
        /// filter state reaches the documents.
        /// </summary>
        private void OnFiltersChanged()
        {
            this.State.CancellationTokens.Cancel(this.filterCancellationObject);
            this.filterCancellationObject = new object();

            TaskCreator.RunAsync(State, OnFiltersChangedAsync, filterCancellationObject);
        }

        /// <summary>
        /// Rebuilds each holder in turn and stops at the first holder that sees cancellation.
        /// </summary>
        private void OnFiltersChangedAsync(TaskProgress<string> progressString, CancellationToken cancel)
        {
            foreach (ITextHolder holder in this.portViewSource.OfType<ITextHolder>())
            {
                holder.RefreshWithFilterAsync(State, progressString, cancel);
                if (cancel.IsCancellationRequested)
                    return;
            }
        }

        /// <summary>
        /// A line that starts with no filter tag is always shown. A line with a tag is shown only
        /// while every filter whose tag it starts with is enabled. For example, "ELM_FATAL x" is
        /// hidden while Fatal is off, and "boot ok" is always shown.
        /// </summary>
        private bool IsShown(string message)
        {
            var filters = Filters.Where(tag => message.StartsWith(tag.FilterTag));
            var disabled = filters.Where(f => !f.Enabled);

            return !filters.Any() || !disabled.Any();
        }

        /// <summary>
        /// Not available when the service reports the port unavailable, or when the configuration
        /// is active but its connection has no opened Port, which is the case after a failed Open.
        /// </summary>
        private bool IsAvailable(SerialPortConfig config)
        {
            if (config == null || !portService.IsPortAvailable(config))
                return false;

            SerialPortConnection connection = this.portViewSource?.OfType<SerialPortConnection>().FirstOrDefault(p => p.Config == config);
            if (connection != null && config.IsActive && connection.Port == null)
                return false;

            return true;
        }

        private bool OnCanClearText() => this.State.IsReady && this.connectionEditor.SelectedItem != null;

        private void OnClearText()
        {
            if (OnCanClearText())
                 this.connectionEditor.SelectedItem.ClearDocument();
        }

        private bool OnCanSave() => this.State.IsReady && this.connectionEditor.SelectedItem != null;

        /// <summary>
        /// Offers "Untitled.log" and writes every message of the selected holder, including hidden
        /// ones.
        /// </summary>
        private void OnSave()
        {
            if (!OnCanSave())
                return;

            var dialog = new SaveFileDialog
            {
                FileName = "Untitled",
                DefaultExt = ".log",
                Filter = "LORVENEX instrument log|*.log",
                OverwritePrompt = true
            };

            if (dialog.ShowDialog(this.Parent) != true)
                return;

            this.connectionEditor.SelectedItem.SaveDocument(dialog.FileName);
        }

        private bool OnCanOpen() => this.State.IsReady;

        /// <summary>
        /// Loads the file as a new TextDocument, adds it to the end of portViewSource and selects
        /// that last item, which is the one just added.
        /// </summary>
        private void OnOpen()
        {
            if (!OnCanOpen())
                return;

            var dialog = new OpenFileDialog()
            {
                DefaultExt = ".log",
                Filter = "LORVENEX instrument log|*.log"
            };

            if (dialog.ShowDialog(this.Parent) != true)
                return;

            List<string> messages = File.ReadAllLines(dialog.FileName).ToList();
            this.portViewSource.Add(new TextDocument(this, messages, dialog.FileName));
            this.connectionEditor.SelectOnly(this.portViewSource.Last() as ITextHolder);
        }

        private bool OnCanSelectUartLoggerLoggingDirectory() => true;

        /// <summary>
        /// Creates the current directory first so the folder dialog can start inside it.
        /// </summary>
        private void OnSelectUartLoggerLoggingDirectory()
        {
            if (!OnCanSelectUartLoggerLoggingDirectory())
                return;

            if (!Directory.Exists(UartLoggerLoggingDirectory))
                Directory.CreateDirectory(UartLoggerLoggingDirectory);

            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = UartLoggerLoggingDirectory;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UartLoggerLoggingDirectory = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// item is the command parameter. When it is null, zooming falls back to the selected
        /// holder.
        /// </summary>
        private bool OnCanZoom(ITextHolder item) => this.State.IsReady && (this.connectionEditor.SelectedItem != null || item != null);

        private void OnZoom(ITextHolder item)
        {
            if (OnCanZoom(item))
            {
                (item ?? this.connectionEditor.SelectedItem).Zoom();
                // Refreshes the list so the filter hides the holder that has just been zoomed out.
                this.PortViews.Refresh();
            }
        }

        /// <summary>
        /// Loads the embedded .xshd definition and registers it under the name "UartLogger", with
        /// no file extensions attached to it.
        /// </summary>
        private void InitHighlighting()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = "Lorvenex.Instruments.Diagnostics.Common.Resources.UartLoggerCustomHighlighting.xshd";

            using (Stream s = assembly.GetManifestResourceStream(resourceName))
            {
                using (XmlTextReader reader = new XmlTextReader(s))
                {
                    HighlightingManager.Instance.RegisterHighlighting("UartLogger", null, ICSharpCode.AvalonEdit.Highlighting.Xshd.HighlightingLoader.Load(reader, HighlightingManager.Instance));
                }
            }
        }
    }
}
