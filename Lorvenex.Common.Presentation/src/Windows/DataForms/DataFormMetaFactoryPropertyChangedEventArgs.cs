using System;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Provides data for the <see cref="DataFormMetaFactory.PropertyChanged"/> event.
    /// </summary>
    public class DataFormMetaFactoryPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the property.
        /// </summary>
        public DataFormProperty DataFormProperty { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormMetaFactoryPropertyChangedEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public DataFormMetaFactoryPropertyChangedEventArgs(DataFormProperty item)
        {
            // The item is not null-checked and may be null.
            this.DataFormProperty = item;
        }
    }
}
