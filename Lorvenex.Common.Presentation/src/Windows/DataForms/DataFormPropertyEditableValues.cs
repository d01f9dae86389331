/*
 * Offers a value list that the user can extend by typing. Typed text is turned into a value with
 * getValueFromStringFunc and appended to the backing collection, while getStringFromValueFunc
 * turns the source value into starting text. Values wraps that collection and gives each item a
 * Header, taken from IValueDescription.GetHeader or ToString. Selecting an item writes its
 * underlying value, unwrapped from IValueDescription, to the bound property and notifies the
 * form's factory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;

    public class DataFormPropertyEditableValues : DataFormProperty
    {
        public ObjectExtensionCollection Values { get; private set; }


        private readonly Func<string, object> getValueFromStringFunc;
        private readonly Func<object, string> getStringFromValueFunc;
        private string inputText;

        private readonly ObservableCollection<object> baseCollection;


        public DataFormPropertyEditableValues(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label, IEnumerable<object> values, Func<string, object> getValueFromStringFunc, Func<object, string> getStringFromValueFunc)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            this.getValueFromStringFunc = getValueFromStringFunc;
            this.getStringFromValueFunc = getStringFromValueFunc;

            this.Values = new ObjectExtensionCollection();
            this.Values.ForType<object>().ExtendsWithProperty(nameof(ValueDescriptionExtension.Header), GetHeader);

            // A null values list starts an empty collection, so typed values can still be added.
            this.baseCollection = values == null ? new ObservableCollection<object>() : new ObservableCollection<object>(values);
            // Values must have its ItemsSource before the check below, because the Value getter
            // searches Values.
            this.Values.ItemsSource = this.baseCollection;

            // When the current source value matches no list item, it is converted to text and
            // passed through InputText. That adds it to the list, so it becomes selectable.
            if (this.Value == null)
            {
                var originValue = PropertyDescriptor.GetValue(DataSourceExtension);
                if (originValue != null)
                {
                    var stringValue = getStringFromValueFunc(originValue);
                    InputText = stringValue;
                }
            }
        }


        public IObjectExtension Value
        {
            get
            {
                var value = PropertyDescriptor.GetValue(DataSourceExtension);
                // Candidates are compared by their underlying value, and a null source value
                // matches an item whose source item is null.
                return Values.FirstOrDefault(o => (value == null && GetValue(o, 0) == null) 
                    || (value != null && value.Equals(this.GetValue(o, this.GetValueFromStringFunc()))));
            }

            set
            {
                // A null selection stores the value parsed from the current InputText instead. For
                // example, if the parse turns "42" into 42, then 42 is written.
                PropertyDescriptor.SetValue(DataSourceExtension, this.GetValue(value, this.GetValueFromStringFunc()));
                RaisePropertyChanged(() => this.Value);

                this.DataFormSource.Factory.OnPropertyChanged(this);
            }
        }


        private object GetValueFromStringFunc()
        {
            // Yields the same kind of value that GetValue returns for list items, because an
            // IValueDescription result is unwrapped to its value.
            var value = getValueFromStringFunc(InputText);
            if (value is IValueDescription valueDesc)
            {
                return valueDesc.GetValue();
            }
            return value;
        }


        public string InputText
        {
            get { return inputText; }
            set
            {
                // Null or empty text is ignored and the previous text is kept. Otherwise the
                // parsed value is appended unless an equal value is already present, so entering
                // the same text twice adds it once. The parse runs once for the check and again
                // for the add.
                if (!string.IsNullOrEmpty(value))
                {
                    inputText = value;

                    if (!baseCollection.Contains(getValueFromStringFunc(value)))
                    {
                        this.baseCollection.Add(getValueFromStringFunc(value));
                    }
                }
            }
        }



        private string GetHeader(object item)
        {
            var value = item as IValueDescription;
            if (value != null)
            {
                return value.GetHeader();
            }

            return item?.ToString();
        }

        /// <summary>
        /// Returns defaultValue only for a null item; otherwise it returns the source item,
        /// unwrapped when it is an IValueDescription.
        /// </summary>
        private object GetValue(IObjectExtension item, object defaultValue)
        {
            if (item == null)
            {
                return defaultValue;
            }

            if (item?.GetSourceItem() is IValueDescription val)
            {
                return val.GetValue();
            }
            return item.GetSourceItem();
        }

    }
}
