/*
 * Attribute that gathers the selectable values for a property: first the inline Values, then those
 * from a provider resolved by ProviderType through ServiceLocator.Current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using This.ServiceLocation;

namespace Lorvenex.Windows.DataForms
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class DataFormPropertyValuesProviderAttribute : Attribute
    {
        public object[] Values { get; set; }

        public Type ProviderType { get; set; }

        /// <summary>
        /// Builds a new array on every call and resolves the provider again each time. Duplicates
        /// are kept, and the result is empty, not null, when there are no values.
        /// </summary>
        public object[] GetAllValues()
        {
            var result = new List<object>();
            if (Values?.Any() == true)
            {
                result.AddRange(this.Values);
            }
            if (ProviderType != null)
            {
                // A resolved object that does not implement IDataFormPropertyValuesProvider is
                // ignored.
                var provider = ServiceLocator.Current.GetInstance(ProviderType) as IDataFormPropertyValuesProvider;
                if (provider != null)
                {
                    var values = provider.GetValues();
                    if (values != null && values.Any() == true)
                    {
                        result.AddRange(values);
                    }
                }
            }

            return result.ToArray();
        }
    }
}
