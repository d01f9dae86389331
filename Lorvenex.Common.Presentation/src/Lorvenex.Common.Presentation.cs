using Microsoft.Extensions.Logging;
using Ninject;
using Ninject.Syntax;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Lorvenex.Logging;
using Lorvenex.ServiceLocation;
using Lorvenex.Windows;
using Lorvenex.Windows.Controls;
using This.Events;
using This.Modularity;
using This.Regions;
using This.ServiceLocation;
using This.Tasks;
using Lorvenex.Windows.Modularity;
using Microsoft.Win32;

namespace Lorvenex
{
    public class LorvenexCommonPresentationModule : ApplicationModule
    {
        protected override void OnInit()
        {
            base.OnInit();
            AvalonEditExtensions.InitHighlighting();
        }

        protected override void OnInit(Ninject.StandardKernel kernel)
        {
            kernel.Bind<ISaveFileDialog>().To<CompletableSaveFileDialog>();
            kernel.Bind<IOpenFileDialog>().To<CompletableOpenFileDialog>();
        }
    }
}

namespace Lorvenex.Windows
{
    public static class AppCommands
    {
        public static RoutedUICommand CloseError { get; private set; }
        public static RoutedUICommand OK { get; private set; }
        public static RoutedUICommand Cancel { get; private set; }

        static AppCommands()
        {
            CloseError = new RoutedUICommand("CloseError", "CloseError", typeof(AppCommands));
            OK = new RoutedUICommand(Properties.Strings.Label_OK, "OK", typeof(AppCommands));
            Cancel = new RoutedUICommand(Properties.Strings.Label_Cancel, "Cancel", typeof(AppCommands));
        }
    }

    /// <summary>
    /// Window with additional support for
    /// <see cref="MenuForeground"/> property and other things
    /// </summary>
    public class ApplicationWindow : Window
    {
        #region Public Constructors

        static ApplicationWindow()
        {
            MenuForegroundProperty = DependencyProperty.Register("MenuForeground",
                typeof(Brush), typeof(ApplicationWindow), new UIPropertyMetadata((Brush)null, OnMenuForegroundChanged));
            IsStartScreenProperty = DependencyProperty.Register(nameof(IsStartScreen),
                typeof(bool), typeof(ApplicationWindow), new UIPropertyMetadata(false, OnIsStartScreenChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplicationWindow),
                new FrameworkPropertyMetadata(typeof(ApplicationWindow)));
        }

        public ApplicationWindow()
        {
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, new
                ExecutedRoutedEventHandler(OnCloseWindow)));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, new
                ExecutedRoutedEventHandler(OnMaximizeWindow), new CanExecuteRoutedEventHandler(OnCanResizeWindow)));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, new
                ExecutedRoutedEventHandler(OnMinimizeWindow), new CanExecuteRoutedEventHandler(OnCanMinimizeWindow)));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, new
                ExecutedRoutedEventHandler(OnRestoreWindow), new CanExecuteRoutedEventHandler(OnCanResizeWindow)));
        }

        #endregion Public Constructors

        #region Public Properties

        public Brush MenuForeground
        {
            get { return (Brush)GetValue(MenuForegroundProperty); }
            set { SetValue(MenuForegroundProperty, value); }
        }

        public bool IsStartScreen
        {
            get { return (bool)GetValue(IsStartScreenProperty); }
            set { SetValue(IsStartScreenProperty, value); }
        }

        #endregion Public Properties

        #region Dependency Properties

        public static readonly DependencyProperty MenuForegroundProperty;
        public static readonly DependencyProperty IsStartScreenProperty;

        #endregion Dependency Properties

        #region Protected Methods

        protected virtual void OnMenuForegroundChanged(Brush newValue, Brush oldValue)
        {
        }

        protected virtual void OnIsStartScreenChanged(bool newValue, bool oldValue)
        {
        }

        #endregion Protected Methods

        #region Private methods

        private static void OnMenuForegroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ApplicationWindow window)
            {
                window.OnMenuForegroundChanged((Brush)e.NewValue, (Brush)e.OldValue);
            }
        }

        private static void OnIsStartScreenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ApplicationWindow window)
            {
                window.OnIsStartScreenChanged((bool)e.NewValue, (bool)e.OldValue);
            }
        }

        private void OnCanResizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip;
        }

        private void OnCanMinimizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        // Command Handlers

        private void OnCloseWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }

        private void OnMaximizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        private void OnMinimizeWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        private void OnRestoreWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        #endregion Private methods
    }

    public class BootstrapperBase
    {
        public TaskState State { get; } = new TaskState();

        protected ILogger Logger { get; }

        private StandardKernel kernel = null;

        public BootstrapperBase()
        {
            Logger = LoggerManager.CreateLogger(this.GetType());

            State.ExceptionPolicy = new TaskStateExceptionPolicy(HandleException);

            var osVer = Environment.Version;
            if (osVer.Major == 3 && osVer.Minor == 1)
            {
                if (osVer.Build == 19 || osVer.Build == 20)
                {
                    SetProcessDPIAware();
                }
            }
        }

        protected void InitApplication()
        {
            Logger.LogInformation("InitApplication");
            OnInitApplication();
        }

        protected void ProcessArguments(string[] arguments)
        {
            var argumentsLog = arguments != null ? string.Join(",", arguments) : string.Empty;
            Logger.LogInformation("ProcessArguments: {arguments}", argumentsLog);
            OnProcessArguments(arguments);
        }

        private void InitContainer()
        {
            Logger.LogInformation("InitContainer");

            var containerSettings = GetContainerSettings();
            if (containerSettings != null)
            {
                kernel = new StandardKernel(containerSettings);
            }
            else
            {
                kernel = new StandardKernel();
            }

            Logger.LogInformation("Prepare NinjectServiceLocatorAdapter");
            NinjectServiceLocatorAdapter container = new NinjectServiceLocatorAdapter(kernel);
            kernel.Bind<IServiceLocator>().ToConstant(container);
            ServiceLocator.SetLocatorProvider(() => container);

            Logger.LogInformation("Prepare ILogger for dependency injection");
            var createLoggerMethod = (typeof(LoggerManager)).GetMethod("CreateLogger", new Type[] { });

            kernel.Bind<ILorvenexLogger>()
                .ToMethod(context => context.Request.Target == null ? LoggerManager.CreateLogger("Uncategorized Logger") : LoggerManager.CreateLogger(context.Request.Target.Member.DeclaringType));

            kernel.Bind<ILogger>()
                .ToMethod(context => context.Request.Target == null ? LoggerManager.CreateLogger("Uncategorized Logger") : LoggerManager.CreateLogger(context.Request.Target.Member.DeclaringType));

            kernel.Bind(typeof(ILogger<>))
                .ToMethod(context => createLoggerMethod.MakeGenericMethod(context.GenericArguments).Invoke(null, null));

            kernel.Bind(typeof(ILorvenexLogger<>))
                .ToMethod(context => createLoggerMethod.MakeGenericMethod(context.GenericArguments).Invoke(null, null));

            Logger.LogInformation("Container registration: UseCaseManager, RegionManager, EventAggregator");
            kernel.Bind<UseCaseManager>().ToSelf().InSingletonScope();
            kernel.Bind<RegionManager>().ToSelf().InSingletonScope();
            kernel.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();

            OnInitContainer(kernel);
        }

        public void Shutdown()
        {
            Logger.LogInformation("Shutdown");
            OnShutdown();
        }

        public void FinalShutdown()
        {
            kernel?.Dispose();
            kernel = null;
        }

        protected virtual NinjectSettings GetContainerSettings()
        {
            return null;
        }

        protected virtual void OnProcessArguments(string[] arguments)
        {
        }

        protected virtual void OnInitContainer(StandardKernel kernel)
        {
        }

        protected virtual void OnInitApplication()
        {
        }

        public virtual void OnInit(string[] arguments)
        {
            ProcessArguments(arguments);
            InitContainer();
            InitApplication();
        }

        protected virtual void OnShutdown()
        {
        }

        private void HandleException(TaskState state, Exception exception)
        {
            OnHandleException(state, exception);
        }

        protected virtual void OnHandleException(TaskState state, Exception exception)
        {
            MainApplication.MainCurrent?.HandleException(exception);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetProcessDPIAware(); //for Windows Vista
    }

    public class CompletableOpenFileDialog : IOpenFileDialog
    {
        private readonly OpenFileDialog internalDialog;

        [Inject]
        public CompletableOpenFileDialog()
        {
            internalDialog = new OpenFileDialog();
        }

        public static OpenFileDialogCompleter CurrentCompleter { get; set; }

        public string FileName
        {
            get => FileUtil.FixLongPath(CurrentCompleter?.FilePath ?? internalDialog.FileName);
            set => internalDialog.FileName = value;
        }

        public string DefaultExt
        {
            get => internalDialog.DefaultExt;
            set => internalDialog.DefaultExt = value;
        }

        public bool Multiselect
        {
            get => internalDialog.Multiselect;
            set => internalDialog.Multiselect = value;
        }

        public int FilterIndex
        {
            get => internalDialog.FilterIndex;
            set => internalDialog.FilterIndex = value;
        }

        public string[] FileNames => CurrentCompleter?.FilePath != null ?
            new[] { CurrentCompleter.FilePath } :
            internalDialog.FileNames.Select(FileUtil.FixLongPath).ToArray();

        public string InitialDirectory
        {
            get => internalDialog.InitialDirectory;
            set => internalDialog.InitialDirectory = FileUtil.FixLongPath(value);
        }

        public string Filter
        {
            get => internalDialog.Filter;
            set => internalDialog.Filter = value;
        }

        public bool AddExtension
        {
            get => internalDialog.AddExtension;
            set => internalDialog.AddExtension = value;
        }

        public bool? ShowDialog() => ShowDialog(null);

        public Stream OpenFile()
        {
            var fileName = FileName;
            if (string.IsNullOrEmpty(fileName))
            {
                throw new InvalidOperationException("File name must not be null");
            }
            return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public bool? ShowDialog(Window owner)
        {
            if (CurrentCompleter != null)
            {
                return CurrentCompleter.Result;
            }
            try
            {
                return internalDialog.ShowDialog(owner);
            }
            // ReSharper disable once CatchAllClause
            catch (Exception e)
            {
                LoggerManager.CreateLogger<CompletableSaveFileDialog>().LogError(e, "Failed to open save file dialog.");

                // workaround for incorrect initial directory: set it to empty, and retry
                internalDialog.InitialDirectory = string.Empty;

                return internalDialog.ShowDialog();
            }
        }
    }

    public class CompletableSaveFileDialog : ISaveFileDialog
    {
        private readonly SaveFileDialog internalDialog;

        [Inject]
        public CompletableSaveFileDialog()
        {
            internalDialog = new SaveFileDialog();
        }

        public static SaveFileDialogCompleter CurrentCompleter { get; set; }

        public string FileName
        {
            get => FileUtil.FixLongPath(CurrentCompleter?.FilePath ?? internalDialog.FileName);
            set => internalDialog.FileName = value;
        }

        public string[] FileNames => CurrentCompleter?.FilePath != null ? new[] { CurrentCompleter.FilePath } : internalDialog.FileNames.Select(FileUtil.FixLongPath).ToArray();

        public string DefaultExt
        {
            get => internalDialog.DefaultExt;
            set => internalDialog.DefaultExt = value;
        }

        public string InitialDirectory
        {
            get => internalDialog.InitialDirectory;
            set => internalDialog.InitialDirectory = FileUtil.FixLongPath(value);
        }

        public int FilterIndex
        {
            get => internalDialog.FilterIndex;
            set => internalDialog.FilterIndex = value;
        }

        public string Filter
        {
            get => internalDialog.Filter;
            set => internalDialog.Filter = value;
        }

        public bool AddExtension
        {
            get => internalDialog.AddExtension;
            set => internalDialog.AddExtension = value;
        }

        public bool OverwritePrompt
        {
            get => internalDialog.OverwritePrompt;
            set => internalDialog.OverwritePrompt = value;
        }

        public bool? ShowDialog() => ShowDialog(null);

        public bool? ShowDialog(Window owner)
        {
            if (CurrentCompleter != null)
            {
                return CurrentCompleter.Result;
            }
            try
            {
                return internalDialog.ShowDialog(owner);
            }
            // ReSharper disable once CatchAllClause
            catch (Exception e)
            {
                LoggerManager.CreateLogger<CompletableSaveFileDialog>().LogError(e, "Failed to open save file dialog.");

                // workaround for incorrect initial directory: set it to empty, and retry
                internalDialog.InitialDirectory = string.Empty;

                return internalDialog.ShowDialog();
            }
        }
    }

    public static class FileUtil
    {
        /// <summary>
        /// Workaround for WPF bug: FileDialog returns long path with "\\?\" prefix.
        /// </summary>
        public static string FixLongPath(string fileName) =>
            fileName?.StartsWith(@"\\?\") == true
                ? fileName.Substring(4, fileName.Length - 4)
                : fileName;
    }

    public abstract class MainApplication : Application
    {
        protected ILogger Logger { get; set; }
        public static string AppTitle { get; set; }

        /// <summary>
        /// Current instance of Application, null if not MainApplication
        /// </summary>
        public static MainApplication MainCurrent => Current as MainApplication;

        /// <summary>
        /// handle unhandled ui exception, called in <see cref="Application.DispatcherUnhandledException"/>
        /// and <see cref="BootstrapperBase.OnHandleException"/>
        /// </summary>
        public virtual void HandleException(Exception exception)
        {
            string appTitle = AppTitle;
            if (string.IsNullOrEmpty(appTitle))
            {
                appTitle = "Application";
            }

            Logger?.LogError(exception, "{appTitle} handle global exception", appTitle);

            System.Windows.MessageBox.Show(exception.Message, appTitle, MessageBoxButton.OK,
                MessageBoxImage.Error);

            if (Current.MainWindow == null)
            {
                Current.Shutdown();
            }
        }
    }

    public class MainApplication<T> : MainApplication where T : BootstrapperBase, new()
    {
        public T Bootstrapper { get; protected set; }

        public MainApplication()
        {
            InitLogging();

            StartEndMessage("Start");
            Logger?.LogInformation("Application starting");
        }

        protected virtual void InitLogging()
        {
            SerilogLoggerManager.Configure();
            // The use cases and regions of This log through the same loggers.
            This.Logging.LoggerManagerFacade.RegisterFactory(new LoggerFacadeFactory());
            Logger = LoggerManager.CreateLogger(typeof(MainApplication<T>));
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Logger?.LogInformation("Application booting");
            // create bootstrapper
            Bootstrapper = new T();

            if (!Debugger.IsAttached)
            {
                Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
            }

            InitBootstrapper(e);
        }

        protected virtual void InitBootstrapper(StartupEventArgs startupEventArgs)
        {
            Bootstrapper.OnInit(startupEventArgs.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Logger?.LogInformation("Application shutdown");
            Bootstrapper?.Shutdown();
            Logger?.LogInformation("Application exited");

            StartEndMessage("Done");

            Bootstrapper?.FinalShutdown();
            base.OnExit(e);

        }

        private static void Current_DispatcherUnhandledException(object sender,
            DispatcherUnhandledExceptionEventArgs e)
        {
            MainCurrent?.HandleException(e.Exception);
            e.Handled = true;
        }

        private static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MainCurrent?.HandleException(e.ExceptionObject as Exception);
        }

        private void StartEndMessage(string message)
        {
#if DEBUG
            var buildType = "DEBUG";
#else
                var buildType = "RELEASE";
#endif
            var filePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            LoggerManager.CreateLogger($"*{message}*").LogInformation("{0} [{1}]", filePath, buildType);
        }
    }

    public class OpenFileDialogCompleter : IDisposable
    {
        public bool Result { get; set; }
        public string FilePath { get; set; }

        public OpenFileDialogCompleter(string filePath) : this(filePath, true)
        {
        }

        public OpenFileDialogCompleter(string filePath, bool result)
        {
            FilePath = filePath;
            Result = result;
            CompletableOpenFileDialog.CurrentCompleter = this;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            CompletableOpenFileDialog.CurrentCompleter = null;
        }
    }

    public class SaveFileDialogCompleter : IDisposable
    {
        public bool Result { get; set; }
        public string FilePath { get; set; }

        public SaveFileDialogCompleter(string filePath): this(filePath, true)
        {
        }

        public SaveFileDialogCompleter(string filePath, bool result)
        {
            FilePath = filePath;
            Result = result;
            CompletableSaveFileDialog.CurrentCompleter = this;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            CompletableSaveFileDialog.CurrentCompleter = null;
        }
    }

    /// <summary>
    /// Debounces dispatcher operations.
    /// Can be used to buffer user interface changes.
    /// Each call restarts the delay; the action runs once
    /// the delay has passed without a further call.
    /// </summary>
    public abstract class ThrottleDispatcherBase
    {
        protected TimeSpan delay;
        protected Dispatcher syncDispatcher;

        public ThrottleDispatcherBase(int delayMilliseconds)
            : this(TimeSpan.FromMilliseconds(delayMilliseconds))
        {
        }

        public ThrottleDispatcherBase(TimeSpan delay)
        {
            syncDispatcher = Dispatcher.CurrentDispatcher;
            this.delay = delay;
        }

        protected DispatcherTimer timer;
        private object lockRun = new object();

        protected void DoRun()
        {
            lock (lockRun)
            {
                this.timer?.Stop();

                this.timer = new DispatcherTimer(DispatcherPriority.Normal, this.syncDispatcher)
                {
                    Interval = delay,
                };
                this.timer.Tag = CreateContext(this.timer);

                this.timer.Tick += (s, a) =>
                {
                    OnRun(((DispatcherTimer)s).Tag);
                };
                this.timer.Start();
            }
        }

        protected abstract RunContext CreateContext(DispatcherTimer timer);

        protected abstract class RunContext
        {
            public TimeSpan Delay;
            public DispatcherTimer Timer;
            public abstract void Run();
        }

        public void Canel()
        {
            lock (lockRun)
            {
                this.timer?.Stop();
                this.timer = null;
            }
        }

        void OnRun(object state)
        {
            var context = (RunContext)state;
            if (context.Timer.IsEnabled)
            {
                context.Timer.Stop();
            }

            this.timer = null;
            context.Run();
        }
    }

    public class ThrottleDispatcher : ThrottleDispatcherBase
    {
        private Action predicate;

        public ThrottleDispatcher(Action predicate, int delayMilliseconds = 50)
            : base(delayMilliseconds)
        {
            this.predicate = predicate;
        }

        public ThrottleDispatcher(Action predicate, TimeSpan delay)
            : base(delay)
        {
            this.predicate = predicate;
        }

        public void Run()
        {
            DoRun();
        }

        protected override RunContext CreateContext(DispatcherTimer timer)
        {
            return new RunContextOne()
            {
                Timer = timer,
                Dispatcher = this,
                Delay = this.delay,
            };
        }

        class RunContextOne : RunContext
        {
            public ThrottleDispatcher Dispatcher;

            public override void Run()
            {
                this.Dispatcher.predicate();
            }
        }
    }
}
