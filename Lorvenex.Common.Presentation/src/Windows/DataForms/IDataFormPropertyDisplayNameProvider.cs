namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Implemented by a data source that names its own fields where no Display attribute does.
    /// </summary>
    public interface IDataFormPropertyDisplayNameProvider
    {
        string GetPropertyDisplayName(string propertyName);
    }
}
