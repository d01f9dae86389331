using System;
using System.Windows;
using ICSharpCode.AvalonEdit;
using This.ServiceLocation;

namespace Lorvenex.Instruments.Diagnostics.Common.Pages
{
    /// <summary>
    /// The window of the UART logger: it shows a UartLoggerView for its own UartLoggerViewModel,
    /// which runs while the window is open. Only one is open at a time.
    /// </summary>
    public class UartLoggerWindow : Window
    {
        private readonly UartLoggerViewModel viewModel;

        public static UartLoggerWindow Current { get; private set; }

        public UartLoggerWindow()
        {
            Title = "UART Logger";
            Width = 900;
            Height = 600;
            viewModel = new UartLoggerViewModel(ServiceLocator.Current.GetInstance<InstrumentManager>()) { Parent = this };
            // The view model's commands are handled by the window, as a region does for a page.
            viewModel.CommandBindings.ForEach(b => CommandBindings.Add(b));
            Content = new UartLoggerView { DataContext = viewModel };
            Loaded += (s, e) => viewModel.Activate();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            viewModel.Deactivate();
            Current = null;
        }

        public static void ShowLoggerWindow()
        {
            if (Current != null)
            {
                Current.Activate();
                return;
            }

            Current = new UartLoggerWindow();
            Current.Show();
        }
    }

    /// <summary>
    /// Shows one text holder of the UART logger in a window of its own. HandleCloseAction runs
    /// when the window closes, unless it was cleared before.
    /// </summary>
    public class UartLoggerZoomWindow : Window
    {
        public Action HandleCloseAction { get; set; }

        public UartLoggerZoomWindow(UartLoggerViewModel.ITextHolder holder, Window owner, Action handleCloseAction)
        {
            Title = holder.Header;
            Width = 800;
            Height = 500;
            Owner = owner;
            HandleCloseAction = handleCloseAction;
            Content = new TextEditor { Document = holder.Document };
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            HandleCloseAction?.Invoke();
        }
    }
}
