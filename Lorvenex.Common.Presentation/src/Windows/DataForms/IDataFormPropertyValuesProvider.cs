using System.Collections.Generic;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Gives the values of a pick-list field; named by DataFormPropertyValuesProviderAttribute.ProviderType.
    /// </summary>
    public interface IDataFormPropertyValuesProvider
    {
        IEnumerable<object> GetValues();
    }
}
