using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// Whether the file field of a data form opens an existing file or names one to save.
    /// </summary>
    public enum FileBrowserPropertyMode
    {
        Open,
        SaveAs,
    }

    /// <summary>
    /// Shows a string property in a data form as a path with a button that opens a file dialog.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class FileBrowserPropertyAttribute : Attribute
    {
        public string FileFilter { get; set; }

        public string DefaultExtension { get; set; }

        public FileBrowserPropertyMode Mode { get; set; } = FileBrowserPropertyMode.Open;

        /// <summary>
        /// False makes the path read-only; it can still be chosen through the dialog.
        /// </summary>
        public bool IsEditable { get; set; } = true;
    }
}
