/*
 * Defines how a form property is made for one source property. CanCreate decides whether a factory
 * applies, and Create builds the property and fills in its header, group and read-only flag. By
 * default these three come from the form's own factory object, reached through
 * dataFormSource.Factory, and a subclass may override any of them. The generic subclass matches
 * one exact value type and builds its property type by reflection.
 */
using System;
using System.Linq.Expressions;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;
    using This.Internal;

    /// <summary>
    /// An abstract <see cref="DataFormPropertyFactory"/> part.
    /// </summary>
    public abstract class DataFormPropertyFactory
    {
        public abstract bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension);

        protected abstract DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label);


        public virtual DataFormProperty Create(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            // All four arguments are guarded before any lookup. CanCreate is not called here, so
            // the caller must already have chosen a factory that fits.
            Guard.ThrowArgumentNullException(dataFormSource);
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(dataSource);
            Guard.ThrowArgumentNullException(dataSourceExtension);

            // The header is computed first because it is passed to CreateProperty as the label.
            var header = GetHeader(dataFormSource, descriptorSource, dataSource, dataSourceExtension);
            var group = GetGroup(dataFormSource, descriptorSource, dataSource, dataSourceExtension);
            var property = CreateProperty(dataFormSource, descriptorSource, dataSource, dataSourceExtension, header);

            // A null group leaves whatever group the new property already has.
            if (group != null)
            {
                property.Group = group;
            }

            // The read-only flag is set after construction on every property this method returns.
            property.IsReadOnly = IsReadOnly(dataFormSource, descriptorSource, dataSource, dataSourceExtension);
            
            return property;
        }


        protected virtual string GetHeader(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            return dataFormSource.Factory.CreateHeader(descriptorSource, dataSource, dataSourceExtension);
        }

        protected virtual string GetGroup(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            return dataFormSource.Factory.CreateGroup(descriptorSource, dataSource, dataSourceExtension);
        }

        protected virtual bool IsReadOnly(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            return dataFormSource.Factory.IsReadOnly(descriptorSource, dataSource, dataSourceExtension);
        }
    }

    /// <summary>
    /// A property factory that creates properties that match the given type.
    /// </summary>
    /// <typeparam name="TValue">A type of the property value.</typeparam>
    /// <typeparam name="TProperty">A type of the created properties.</typeparam>
    public class DataFormPropertyFactory<TValue, TProperty> : DataFormPropertyFactory
        where TProperty : DataFormProperty<TValue>
    {
        public Type ValueType { get; private set; }
        public Type PropertyType { get; private set; }


        public DataFormPropertyFactory()
        {
            ValueType = typeof(TValue);
            PropertyType = typeof(TProperty);
        }


        /// <summary>
        /// This is an exact type match: a factory for int does not accept int?, and a factory for a
        /// base type does not accept a derived type.
        /// </summary>
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            var propertyType = descriptorSource.GetOriginDescriptor().PropertyType;
            return propertyType == ValueType;
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string header)
        {
            // Activator.CreateInstance needs a public TProperty constructor that takes the data
            // form source, descriptor source, data source, extension and header in this order, as
            // each typed property class here declares.
            return (DataFormProperty)Activator.CreateInstance(PropertyType, dataFormSource, descriptorSource, dataSource, dataSourceExtension, header);
        }
    }
}
