using System;
using System.Linq;
using This.Data;
using This.ViewModels;
using This.Internal;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
	/// Provides a data item.
	/// </summary>
	public class DataFormProperty : NotificationObject, IDataErrorInfo
    {
        /// <summary>
        /// Gets or sets the inner error info.
        /// </summary>
        private IDataErrorInfo InnerErrorInfo { get; set; }

        /// <summary>
        /// Gets the origin decriptor.
        /// </summary>
        public IOriginPropertyDescriptorSource DescriptorSource { get; private set; }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        public DataFormSource DataFormSource { get; private set; }

        /// <summary>
        /// Gets the data source extension.
        /// </summary>
        public IObjectExtension DataSourceExtension { get; private set; }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        public object DataSource { get; private set; }

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        public PropertyDescriptor PropertyDescriptor { get; private set; }

        /// <summary>
        /// Gets the origin descriptor.
        /// </summary>
        public PropertyDescriptor OriginPropertyDescriptor { get; private set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the item is readonly.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormProperty"/> class.
        /// </summary>
        /// <param name="descriptorSource">A descriptor source used to acces the data source.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="dataSourceExtension">An object extension exposing data source's property descriptors.</param>
        /// <param name="header">The label.</param>
        public DataFormProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string header)
        {
            Guard.ThrowArgumentNullException(dataFormSource);
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(dataSourceExtension);
            Guard.ThrowArgumentNullException(dataSource);
            Guard.ThrowArgumentNullException(header);

            this.DataFormSource = dataFormSource;
            this.DescriptorSource = descriptorSource;
            this.DataSourceExtension = dataSourceExtension;
            // A data source extension that does not implement IDataErrorInfo yields no errors.
            this.InnerErrorInfo = dataSourceExtension as IDataErrorInfo;
            this.DataSource = dataSource;
            this.PropertyDescriptor = this.DescriptorSource.GetOuterDescriptor();
            this.OriginPropertyDescriptor = this.DescriptorSource.GetOriginDescriptor();
            this.Header = header;

            // These checks run after assignment because the descriptors come from the descriptor
            // source, not from the parameters.
            Guard.ThrowArgumentNullException(this.PropertyDescriptor);
            Guard.ThrowArgumentNullException(this.OriginPropertyDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormProperty"/> class.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        protected DataFormProperty(DataFormSource dataFormSource, Array dataSource)
        {
            Guard.ThrowArgumentNullException(dataFormSource);
            Guard.ThrowArgumentNullException(dataSource);

            this.DataFormSource = dataFormSource;
            this.DataSource = dataSource;
        }

        string IDataErrorInfo.Error
        {
            get
            {
                return this.InnerErrorInfo?.Error;
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // The requested column name is ignored; errors always come from this item's own
                // property.
                return this.InnerErrorInfo?[this.PropertyDescriptor.Name];
            }
        }
    }

    /// <summary>
    /// Provides a data builder item.
    /// </summary>
    /// <typeparam name="T">The value value type.</typeparam>
    public class DataFormProperty<T> : DataFormProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormProperty"/> class.
        /// </summary>
        /// <param name="descriptorSource">A descriptor source.</param>
        /// <param name="dataSource">A datasource.</param>
        /// <param name="dataSourceExtension">A data source extension.</param>
        /// <param name="label">A label.</param>
        public DataFormProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value
        {
            get
            {
                // The raw value is cast directly to T, so a null stored for a value-type T throws
                // here.
                return this.ConvertValueFromGet((T)this.PropertyDescriptor.GetValue(this.DataSourceExtension));
            }
            set
            {
                // The converted value, not the one passed in, is written and reported.
                value = this.ConvertValueFromSet(value);
                this.PropertyDescriptor.SetValue(this.DataSourceExtension, value);
                this.RaisePropertyChanged(() => this.Value);
                // Both the item's own notification and the factory-wide event fire on every set,
                // even when the value is unchanged.
                this.DataFormSource.Factory.OnPropertyChanged(this);
            }
        }

        /// <summary>
        /// Converts value value type when get from descriptor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value.</returns>
        protected virtual T ConvertValueFromGet(T value)
        {
            return value;
        }

        /// <summary>
        /// Converts value value type when set by descriptor.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value.</returns>
        protected virtual T ConvertValueFromSet(T value)
        {
            return value;
        }
    }
}
