/*
 * Factory for properties whose DataFormPropertyValuesProviderAttribute yields at least one value.
 * It builds a DataFormPropertyValues list from them. CanCreate and CreateProperty both check the
 * attribute, and GetAllValues runs once in CanCreate and twice in CreateProperty.
 */
using System;
using System.Linq;
using This.Data;
using This.Internal;
using This.ServiceLocation;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyValuesProviderFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            // A property without the attribute gets null here and is rejected below.
            var valuesProviderAttribute = (DataFormPropertyValuesProviderAttribute)descriptorSource.GetOriginDescriptor().Attributes[typeof(DataFormPropertyValuesProviderAttribute)];
            if (valuesProviderAttribute != null && (valuesProviderAttribute.GetAllValues()?.Any() == true))
            {
                return true;
            }

            return false;
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            var descriptor = descriptorSource.GetOriginDescriptor();
            var valuesProviderAttribute = (DataFormPropertyValuesProviderAttribute)descriptor.Attributes[typeof(DataFormPropertyValuesProviderAttribute)];
            // The check repeats because CreateProperty can be reached on its own. If no values are
            // produced, it throws instead of returning a property.
            if (valuesProviderAttribute != null && valuesProviderAttribute.GetAllValues()?.Any() == true)
            {
                return new DataFormPropertyValues(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label, valuesProviderAttribute.GetAllValues());
            }
            throw new ArgumentException("Missing <Values> in property '" + descriptor.Name + "'");
        }
    }
}
