namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// A pick-list item that stores a value and shows a caption.
    /// </summary>
    public interface IValueDescription
    {
        object GetValue();

        string GetHeader();
    }
}
