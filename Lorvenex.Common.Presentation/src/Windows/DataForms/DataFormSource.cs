/*
 * Pairs a data object with the factory that turns it into form properties. Properties is built on
 * first access through the virtual CreateProperties and then cached. GetAllProperties flattens
 * nested enumerable properties into one list.
 */
using System.Collections.Generic;
using System.Linq;
using This;
using This.Internal;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormSource
    {
        public DataFormMetaFactory Factory { get; private set; }

        public object DataSource { get; private set; }

        public DataFormSource(object dataSource, DataFormMetaFactory factory)
        {
            // Neither argument may be null; the one-argument constructor supplies a new
            // DataFormMetaFactory.
            Guard.ThrowArgumentNullException(dataSource);
            Guard.ThrowArgumentNullException(factory);

            DataSource = dataSource;
            Factory = factory;
        }

        public DataFormSource(object dataSource)
            : this(dataSource, new DataFormMetaFactory())
        {
        }

        private IEnumerable<DataFormProperty> properties;
        public IEnumerable<DataFormProperty> Properties
        {
            get
            {
                // Built once and then reused. If CreateProperties returns null, the next access
                // tries again.
                if (properties == null)
                {
                    properties = CreateProperties();
                }
                return properties;
            }
        }

        public List<DataFormProperty> GetAllProperties()
        {
            var list = new List<DataFormProperty>();
            GetAllProperties(this.Properties, list);
            return list;
        }

        /// <summary>
        /// Adds the whole current level first, then recurses into enumerable properties, then into
        /// enumerable items. Given top-level properties A and a list B, the list holds A and B,
        /// then B's children.
        /// </summary>
        private void GetAllProperties(IEnumerable<DataFormProperty> props, List<DataFormProperty> items)
        {
            items.AddRange(props);
            props.OfType<DataFormPropertyEnumerable>().ForEach(i => GetAllProperties(i.Properties, items));
            props.OfType<DataFormPropertyEnumerableItem>().ForEach(i => GetAllProperties(i.Properties, items));
        }

        protected virtual IEnumerable<DataFormProperty> CreateProperties()
        {
            return Factory.CreateProperties(this, DataSource);
        }
    }
}
