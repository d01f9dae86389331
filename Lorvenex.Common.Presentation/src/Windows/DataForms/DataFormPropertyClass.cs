/*
 * Represents a nested object property whose child properties are built on demand by running the
 * form's factory over the property's current value. The second constructor accepts a ready-made
 * list instead, which means the lazy build never reads the source.
 */
using System.Collections.Generic;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;

    /// <summary>
    /// A property demonstrating a nested data model.
    /// </summary>
    public class DataFormPropertyClass : DataFormProperty
    {
        private IEnumerable<DataFormProperty> properties;


        public DataFormPropertyClass(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        { }


        public DataFormPropertyClass(IEnumerable<DataFormProperty> properties, DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label)
            : this(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            this.properties = properties;
        }


        /// <summary>
        /// Gets a nested properties collection.
        /// </summary>
        public IEnumerable<DataFormProperty> Properties
        {
            get
            {
                if (properties == null)
                {
                    var value = PropertyDescriptor.GetValue(DataSourceExtension);
                    // A null value returns null without caching, so a later read tries again once
                    // the source holds an object.
                    if (value == null)
                    {
                        return null;
                    }
                    // The result is cached, so putting a different nested object on the source
                    // afterwards does not rebuild the children.
                    properties = DataFormSource.Factory.CreateProperties(DataFormSource, value);
                }
                return properties;
            }
        }
    }
}
