using System.Windows;

namespace Lorvenex.Windows
{
    /// <summary>
    /// Save-file dialog that view models get from the container (LorvenexCommonPresentationModule
    /// binds it to <see cref="CompletableSaveFileDialog"/>).
    /// </summary>
    public interface ISaveFileDialog
    {
        string FileName { get; set; }

        string[] FileNames { get; }

        string DefaultExt { get; set; }

        int FilterIndex { get; set; }

        string InitialDirectory { get; set; }

        string Filter { get; set; }

        bool AddExtension { get; set; }

        bool OverwritePrompt { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(Window owner);
    }
}
