/*
 * String form property that reads the DataFormTextAttribute on its origin descriptor once, at
 * construction, and exposes that attribute's AcceptsReturn flag.
 */
using System.Linq;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyString : DataFormProperty<string>
    {
        private DataFormTextAttribute textAttribute;

        public DataFormPropertyString(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label) 
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            textAttribute = OriginPropertyDescriptor?.Attributes?.OfType<DataFormTextAttribute>()?.FirstOrDefault();
        }

        /// <summary>
        /// False when the attribute is absent, because a null result never equals true.
        /// </summary>
        public bool AcceptsReturn => textAttribute?.AcceptsReturn == true;
    }
}
