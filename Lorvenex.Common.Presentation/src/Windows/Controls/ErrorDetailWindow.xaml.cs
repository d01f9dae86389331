/*
 * Shows an exception in a window, passing it in an ErrorDetailViewModel that is set as the data
 * context of the DetailView element. ShowDetails opens the window modelessly and makes the
 * application's main window its owner, so the window stays above that window and closes with it.
 */
using System;
using System.Windows;

namespace Lorvenex.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ErrorDetailWindow.xaml
    /// </summary>
    public partial class ErrorDetailWindow : Window
    {
        public ErrorDetailWindow(Exception exception)
        {
            InitializeComponent();

            this.DetailView.DataContext = new ErrorDetailViewModel(exception);
        }

        #region public static void ShowDetails(Exception exception)
        /// <summary>
        /// Shows the details.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void ShowDetails(Exception exception)
        {
            new ErrorDetailWindow(exception) { Owner = Application.Current.MainWindow }.Show();
        }
        #endregion
    }
}
