/*
 * Builds the editable entries of a data form for a single object. It reads the object's property
 * descriptors through a descriptor that carries FluentValidation and data-annotation validation,
 * drops properties hidden by DisplayAttribute, and sorts the rest by DisplayAttribute order. The
 * first matching entry in Factories then turns each one into a DataFormProperty. The resulting
 * list's default collection view is grouped by each entry's Group. DataFormProperty<T> calls
 * OnPropertyChanged after every value write, and that call raises PropertyChanged for listeners on
 * this factory.
 */
using Lorvenex.Windows.Validation;
using FluentValidation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using This.Data;
using This.Internal;
using This.ServiceLocation;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Provides a fabric to create a <see cref="DataFormProperty"/>.
    /// </summary>
    public class DataFormMetaFactory
    {
        /// <summary>
        /// Gets or sets the factories.
        /// </summary>
        public List<DataFormPropertyFactory> Factories { get; private set; }

        /// <summary>
        /// Is raised when a data form item property has changed.
        /// </summary>
        public event EventHandler<DataFormMetaFactoryPropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormMetaFactory"/> class.
        /// </summary>
        public DataFormMetaFactory()
        {
            // Order matters because CreateProperty takes the first factory whose CanCreate
            // accepts. The values-provider and file-browser factories are asked before the
            // per-type ones, and the enum, array and class factories are asked last. The list is
            // mutable, so where a factory is inserted decides its precedence.
            this.Factories = new DataFormPropertyFactory[]
            {
                new DataFormPropertyValuesProviderFactory(),
                new DataFormPropertyFileBrowserFactory(),
                new DataFormPropertyFactory<Boolean, DataFormPropertyBool>(),
                new DataFormPropertyFactory<Byte, DataFormPropertyByte>(),
                new DataFormPropertyFactory<Byte?, DataFormPropertyNullableByte>(),
                new DataFormPropertyFactory<Boolean?, DataFormPropertyNullableBool>(),
                new DataFormPropertyFactory<DateTime, DataFormPropertyDateTime>(),
                new DataFormPropertyFactory<DateTime?, DataFormPropertyNullableDateTime>(),
                new DataFormPropertyFactory<DateTimeOffset?, DataFormPropertyNullableDateTimeOffset>(),
                new DataFormPropertyFactory<Single, DataFormPropertyFloat>(),
                new DataFormPropertyFactory<Single?, DataFormPropertyNullableFloat>(),
                new DataFormPropertyFactory<Double, DataFormPropertyDouble>(),
                new DataFormPropertyFactory<Double?, DataFormPropertyNullableDouble>(),
                new DataFormPropertyFactory<Guid, DataFormPropertyGuid>(),
                new DataFormPropertyFactory<Guid?, DataFormPropertyNullableGuid>(),
                new DataFormPropertyFactory<Int16, DataFormPropertyInt16>(),
                new DataFormPropertyFactory<Int16?, DataFormPropertyNullableInt16>(),
                new DataFormPropertyFactory<Int32, DataFormPropertyInt32>(),
                new DataFormPropertyFactory<Int32?, DataFormPropertyNullableInt32>(),
                new DataFormPropertyFactory<Int64, DataFormPropertyInt64>(),
                new DataFormPropertyFactory<Int64?, DataFormPropertyNullableInt64>(),
                new DataFormPropertyFactory<UInt16, DataFormPropertyUInt16>(),
                new DataFormPropertyFactory<UInt16?, DataFormPropertyNullableUInt16>(),
                new DataFormPropertyFactory<UInt32, DataFormPropertyUInt32>(),
                new DataFormPropertyFactory<UInt32?, DataFormPropertyNullableUInt32>(),
                new DataFormPropertyFactory<UInt64, DataFormPropertyUInt64>(),
                new DataFormPropertyFactory<UInt64?, DataFormPropertyNullableUInt64>(),
                new DataFormPropertyFactory<SByte, DataFormPropertySByte>(),
                new DataFormPropertyFactory<SByte?, DataFormPropertyNullableSByte>(),
                new DataFormPropertyFactory<String, DataFormPropertyString>(),
                new DataFormPropertyEnumFactory(),
                new DataFormPropertyArrayFactory(),
                new DataFormPropertyClassFactory()
            }.ToList();
        }

        /// <summary>
        /// Creates the properties for the datasource specified.
        /// </summary>
        /// <param name="dataFormSource">The data form source.</param>
        /// <param name="dataSource">The datasource.</param>
        /// <returns>The items.</returns>
        public virtual IEnumerable<DataFormProperty> CreateProperties(DataFormSource dataFormSource, object dataSource)
        {
            // A null form source throws, but a null data source is not an error and yields null
            // rather than an empty list.
            Guard.ThrowArgumentNullException(dataFormSource);

            if (dataSource == null)
            {
                return null;
            }

            var dataSourceType = dataSource.GetType();
            // Collections are not edited as one object: arrays and any IEnumerable, which includes
            // string, return null.
            if (dataSourceType.IsArray || typeof(IEnumerable).IsAssignableFrom(dataSourceType) || typeof(IEnumerable<>).IsAssignableFrom(dataSourceType))
            {
                return null;
            }

            // The descriptor is built on each call from the runtime type, and the extension is
            // created for this data source; every property produced shares that one extension.
            var descriptor = CreateDescriptor(dataSource);
            var dataSourceExtension = descriptor.CreateObjectExtension(dataSource);

            // Hidden properties are filtered out before sorting. OrderBy is stable, so properties
            // with equal order keep descriptor order, and all of them, including those defaulting
            // to int.MaxValue, come after properties with a smaller order. Properties that no
            // factory accepts come back null and are dropped, and ToList fixes the list whose view
            // is grouped below.
            var items = this.SortProperties(this.FilterProperties(((IObjectExtensionDescriptor)descriptor).GetOriginDescriptors()))
                .Select(p => this.CreateProperty(dataFormSource, p, dataSource, dataSourceExtension))
                .Where(p => p != null).ToList();

            // GetDefaultView returns the view WPF keeps for this list instance, so adding the
            // group description here makes bindings to the returned list group by
            // DataFormProperty.Group.
            var viewSource = CollectionViewSource.GetDefaultView(items);
            if (viewSource is ListCollectionView lcv)
            {
                // If the view is not a ListCollectionView or cannot group, the list is returned
                // ungrouped.
                if (lcv.CanGroup)
                {

                    PropertyGroupDescription groupDescription = new PropertyGroupDescription(nameof(DataFormProperty.Group));
                    lcv.GroupDescriptions.Add(groupDescription);
                }
            }


            return items;
        }

        /// <summary>
        /// Creates a data builder item.
        /// </summary>
        /// <param name="dataFormSource">The data builder source.</param>
        /// <param name="descriptorSource">The descriptor source.</param>
        /// <param name="dataSource">A data source.</param>
        /// <param name="dataSourceExtension">A data source extension.</param>
        /// <returns>The created data builder item.</returns>
        public virtual DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(dataFormSource);
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(dataSource);
            Guard.ThrowArgumentNullException(dataSourceExtension);

            // The first factory in list order that accepts wins; if none accepts, null is returned
            // and CreateProperties drops the entry.
            var factory = this.Factories.FirstOrDefault(f => f.CanCreate(dataFormSource, descriptorSource, dataSource, dataSourceExtension));
            if (factory == null)
                return null;

            return factory.Create(dataFormSource, descriptorSource, dataSource, dataSourceExtension);
        }

        /// <summary>
        /// Filter data builder properties.
        /// </summary>
        /// <param name="properties">The properties to filter.</param>
        /// <returns>The filtered properties.</returns>
        protected virtual IEnumerable<IOriginPropertyDescriptorSource> FilterProperties(IEnumerable<IOriginPropertyDescriptorSource> properties)
        {
            // Keeps properties whose AutoGenerateField is true; with no Display attribute set,
            // that is every property.
            return properties.Where(this.AutoGenerateField);
        }

        /// <summary>
        /// Sorts data builder properties.
        /// </summary>
        /// <param name="properties">The properties to sort.</param>
        /// <returns>The sorted properties.</returns>
        protected virtual IEnumerable<IOriginPropertyDescriptorSource> SortProperties(IEnumerable<IOriginPropertyDescriptorSource> properties)
        {
            // Sorts ascending by GetOrder, for example orders 2, unset and 1 come out as 1, 2,
            // unset.
            return properties.OrderBy(this.GetOrder);
        }

        protected virtual ObjectExtensionDescriptor CreateDescriptor(object dataSource)
        {
            var dataSourceType = dataSource.GetType();

            // Only the first ValidatorAttribute found, inherited ones included, is used.
            ValidatorAttribute validatorAttribute = dataSourceType.GetCustomAttributes(typeof(ValidatorAttribute), true).FirstOrDefault() as ValidatorAttribute;

            ObjectExtensionDescriptor result = new ObjectExtensionDescriptor(dataSourceType);

            if (validatorAttribute?.ValidatorType != null)
            {
                // The validator type is resolved through the service locator; if the instance is
                // not an IValidator, no FluentValidation step is added.
                if (ServiceLocator.Current.GetInstance(validatorAttribute.ValidatorType) is IValidator validator)
                {

                    ObjectValidatorAdapter objectValidator = new ObjectValidatorAdapter(validator);

                    result.WithValidation(objectValidator);
                }
            }


            // The data-annotations validator is added in every case, after any FluentValidation
            // adapter.
            result.WithValidation(new DataAnnotationsValidator<object>());

            return result;
        }

        /// <summary>
        /// Creates the header.
        /// </summary>
        /// <param name="descriptorSource">A descriptor source.</param>
        /// <param name="dataSource">The datasource.</param>
        /// <param name="dataSourceExtension">The datasource extension.</param>
        /// <returns>The header.</returns>
        public virtual string CreateHeader(IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);

            var descriptor = descriptorSource.GetOriginDescriptor();

            // Only the first DisplayAttribute is read.
            var displayAttribute = descriptor.Attributes.OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault();

            string header = null;
            string description = null;

            if (displayAttribute != null)
            {
                header = displayAttribute.GetName();
                description = displayAttribute.GetDescription();
            }

            // Header fallback order is the Display name, then a name from a data source
            // implementing IDataFormPropertyDisplayNameProvider, then the raw property name.
            if (string.IsNullOrWhiteSpace(header))
            {
                if (dataSource is IDataFormPropertyDisplayNameProvider displayNameProvider)
                {
                    header = displayNameProvider.GetPropertyDisplayName(descriptor.Name);
                }
            }

            if (string.IsNullOrWhiteSpace(header))
            {
                header = descriptor.Name;
            }

            // The description likewise falls back from the Display description to the descriptor's
            // own Description.
            if (string.IsNullOrWhiteSpace(description))
            {
                description = descriptor.Description;
            }

            // A non-blank description is appended in parentheses, so name "Width" with description
            // "in mm" gives "Width (in mm)".
            if (!string.IsNullOrWhiteSpace(description))
            {
                return $"{header} ({description})";
            }

            return header;
        }

        public virtual string CreateGroup(IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            // Returns the Display group name, or null when there is no Display attribute or it has
            // no group name.
            System.ComponentModel.DataAnnotations.DisplayAttribute displayAttribute = descriptorSource.GetOriginDescriptor().Attributes.OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault();
            if (displayAttribute != null)
            {
                return displayAttribute.GetGroupName();
            }

            return null;
        }

        /// <summary>
        /// Returns false for every property unless overridden.
        /// </summary>
        public virtual bool IsReadOnly(IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            return false;
        }

        /// <summary>
        /// Gets the order of the item.
        /// </summary>
        /// <param name="descriptorSource">The descriptor source.</param>
        /// <returns>The order.</returns>
        public virtual int GetOrder(IOriginPropertyDescriptorSource descriptorSource)
        {
            Guard.ThrowArgumentNullException(descriptorSource);

            var displayAttribute = descriptorSource.GetOriginDescriptor().Attributes.OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault();

            if (displayAttribute != null)
            {
                // GetOrder() is checked first because reading DisplayAttribute.Order when it was
                // never set throws InvalidOperationException.
                if(displayAttribute.GetOrder().HasValue)
                    return displayAttribute.Order;
            }

            // Unordered properties get int.MaxValue so they sort after every explicitly ordered
            // one.
            return int.MaxValue;
        }

        /// <summary>
        /// Determines whether a field should be generated for the item,
        /// Defaults to <c>true</c>.
        /// </summary>
        /// <param name="descriptorSource">The descriptor source.</param>
        /// <returns>
        ///   <c>true</c> if a field should be generated; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool AutoGenerateField(IOriginPropertyDescriptorSource descriptorSource)
        {
            Guard.ThrowArgumentNullException(descriptorSource);

            var displayAttribute = descriptorSource.GetOriginDescriptor().Attributes.OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault();

            if (displayAttribute != null)
            {
                // AutoGenerateField also throws when unset, so its nullable getter is checked
                // first; unset means the field is generated.
                if (displayAttribute.GetAutoGenerateField().HasValue)
                    return displayAttribute.AutoGenerateField;
            }

            return true;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="property">The property.</param>
        public virtual void OnPropertyChanged(DataFormProperty property)
        {
            // DataFormProperty<T> calls this after each Value write through its
            // DataFormSource.Factory, so handlers here see value changes of entries whose form
            // source points to this factory.
            this.PropertyChanged?.Invoke(this, new DataFormMetaFactoryPropertyChangedEventArgs(property));
        }
    }
}
