/*
 * Edits a string property that holds a file path, using a file dialog. The SelectFile command
 * opens a save dialog when mode is SaveAs and an open dialog otherwise. Either dialog starts in a
 * directory taken from the current path, the configured directory or the application base
 * directory. A confirmed choice is stored in Value and then passed to OnFileSelected, which
 * subclasses can override; cancelling changes nothing.
 */
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using This.Commands;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyFileBrowser : DataFormProperty<string>
    {
        public ICommand SelectFile { get; set; }

        private string fileFilter;
        private string defaultExtension;
        private string initialDirectory;
        /// <summary>
        /// Defaults to Open through the constructor parameter; only SaveAs switches to the save
        /// dialog.
        /// </summary>
        private Lorvenex.Data.FileBrowserPropertyMode mode;

        private ILogger logger;

        public DataFormPropertyFileBrowser(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label, string fileFilter, string defaultExtension, string initialDirectory, Lorvenex.Data.FileBrowserPropertyMode mode = Lorvenex.Data.FileBrowserPropertyMode.Open)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            this.logger = LoggerManager.CreateLogger(GetType());

            // CanExecute always reports true, so the command is always enabled.
            this.SelectFile = new RelayCommand(OnSelectFile, OnCanSelectFile);
            this.fileFilter = fileFilter;
            this.defaultExtension = defaultExtension;
            this.initialDirectory = initialDirectory;
            this.mode = mode;
        }

        private bool OnCanSelectFile()
        {
            return true;
        }

        private void OnSelectFile()
        {
            if (!OnCanSelectFile())
            {
                return;
            }

            if (this.mode == Lorvenex.Data.FileBrowserPropertyMode.SaveAs)
            {
                ShowSaveAsFileDialog();
                return;
            }
            ShowOpenFileDialog();
        }

        private void ShowOpenFileDialog()
        {
            // This local holds the resolved start directory, while the field of the same name is
            // only the configured fallback.
            string initialDirectory = null;
            var dialog = new OpenFileDialog();

            if (!string.IsNullOrEmpty(defaultExtension))
            {
                dialog.DefaultExt = defaultExtension;
            }

            // The directory of the current Value wins when that file exists; otherwise the
            // configured directory is used. For example, a Value naming an existing file in a
            // reports folder starts the dialog in that folder.
            if (!string.IsNullOrEmpty(Value) && File.Exists(Value))
            {
                initialDirectory = Path.GetDirectoryName(Value);
            }
            else if (!string.IsNullOrEmpty(this.initialDirectory))
            {
                initialDirectory = this.initialDirectory;
            }
                       

            // A missing or nonexistent choice is replaced by the application base directory, so
            // the dialog is given a directory that exists.
            if (initialDirectory == null || !Directory.Exists(initialDirectory))
            {
                initialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }

            logger.LogDebug($"Select file with [InitialDirectory={initialDirectory}]");

            dialog.InitialDirectory = initialDirectory;
            dialog.Filter = fileFilter;

            // The dialog is owned by the application's main window. A false or null result both
            // count as a cancel through GetValueOrDefault and leave Value unchanged.
            if (!dialog.ShowDialog(global::System.Windows.Application.Current.MainWindow).GetValueOrDefault())
            {
                return;
            }

            // Value is assigned before the hook runs, so OnFileSelected receives the newly chosen
            // path.
            Value = dialog.FileName;
            OnFileSelected(Value);
        }

        private void ShowSaveAsFileDialog()
        {
            string initialDirectory = null;
            var dialog = new SaveFileDialog();

            if (!string.IsNullOrEmpty(defaultExtension))
            {
                dialog.DefaultExt = defaultExtension;
            }

            // Uses the same start-directory rules as the open dialog: the existing file's folder,
            // then the configured directory, then the base directory.
            if (!string.IsNullOrEmpty(Value) && File.Exists(Value))
            {
                initialDirectory = Path.GetDirectoryName(Value);
            }
            else if (!string.IsNullOrEmpty(this.initialDirectory))
            {
                initialDirectory = this.initialDirectory;
            }

            if (initialDirectory == null || !Directory.Exists(initialDirectory))
            {
                initialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }

            logger.LogDebug($"Select save file with [InitialDirectory={initialDirectory}]");

            dialog.InitialDirectory = initialDirectory;
            dialog.Filter = fileFilter;

            if (!dialog.ShowDialog(global::System.Windows.Application.Current.MainWindow).GetValueOrDefault())
            {
                return;
            }

            Value = dialog.FileName;
            OnFileSelected(Value);
        }

        /// <summary>
        /// Empty by default; it runs only after a confirmed dialog.
        /// </summary>
        protected virtual void OnFileSelected(string fileName)
        {
        }
    }
}
