using System.IO;
using System.Windows;

namespace Lorvenex.Windows
{
    /// <summary>
    /// Open-file dialog that view models get from the container (LorvenexCommonPresentationModule
    /// binds it to <see cref="CompletableOpenFileDialog"/>).
    /// </summary>
    public interface IOpenFileDialog
    {
        string FileName { get; set; }

        string[] FileNames { get; }

        string DefaultExt { get; set; }

        bool Multiselect { get; set; }

        int FilterIndex { get; set; }

        string InitialDirectory { get; set; }

        string Filter { get; set; }

        bool AddExtension { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(Window owner);

        Stream OpenFile();
    }
}
