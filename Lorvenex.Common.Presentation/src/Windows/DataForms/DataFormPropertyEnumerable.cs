/*
 * Expands a collection property into one nested entry per element. Each element is run through the
 * form's factory, and elements yielding at least one child property are wrapped in a
 * DataFormPropertyEnumerableItem. The list is built on the first read of Properties and then
 * cached.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;

    /// <summary>
    /// A property demonstrating a nested data models.
    /// </summary>
    public class DataFormPropertyEnumerable : DataFormProperty
    {
        private IEnumerable<DataFormProperty> properties;


        public DataFormPropertyEnumerable(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        { }


        /// <summary>
        /// Gets nested properties collection.
        /// </summary>
        public IEnumerable<DataFormProperty> Properties
        {
            get
            {
                if (properties == null)
                {
                    var value = PropertyDescriptor.GetValue(DataSourceExtension) as IEnumerable;

                    // A value that is null, or not IEnumerable, returns null without caching, so
                    // the build is retried on the next read.
                    if (value == null)
                    {
                        return null;
                    }

                    // i counts only the elements that are kept, and it advances inside the label
                    // below.
                    var i = 1;
                    var list = new List<DataFormProperty>();

                    foreach (var item in value)
                    {
                        var itemProperties = DataFormSource.Factory.CreateProperties(this.DataFormSource, item);
                        if (itemProperties.Any())
                        {
                            // Only the first kept element keeps its child headers; the children of
                            // later elements have their Header cleared.
                            if (i > 1)
                            {
                                foreach (var itemProperty in itemProperties)
                                {
                                    itemProperty.Header = null;
                                }
                            }
                            // Example: with Header "Points" and elements a, b and c, where a
                            // yields no properties, b is labelled "Points-1" and c "Points-2".
                            // Each item reuses this property's descriptor source and source
                            // extension but takes the element as its data source.
                            list.Add(new DataFormPropertyEnumerableItem(DataFormSource, DescriptorSource, item, DataSourceExtension, $"{Header}-{i++}", itemProperties));
                        }
                    }
                    properties = list;
                }

                return properties;
            }
        }
    }
}
