/*
 * Represents one element of an expanded collection and holds the child properties that
 * DataFormPropertyEnumerable built for it. Unlike the class property, it never builds or rebuilds
 * them: Properties returns exactly the list given to the constructor.
 */
using System.Collections;
using System.Collections.Generic;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;

    public class DataFormPropertyEnumerableItem : DataFormProperty
    {
        private IEnumerable<DataFormProperty> properties;


        public DataFormPropertyEnumerableItem(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label, IEnumerable<DataFormProperty> properties)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            this.properties = properties;
        }

        /// <summary>
        /// Gets nested properties collection.
        /// </summary>
        public IEnumerable<DataFormProperty> Properties
        {
            get { return properties; }
        }
    }
}
