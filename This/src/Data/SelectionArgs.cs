using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    /// <summary>
    /// Набор данных для уведомления об изменении выбора.
    /// </summary>
    public class SelectionArgs<T>
    {
        /// <summary>
        /// Holds the operator rather than a snapshot, so the properties always reflect the current
        /// selection, including after the handler returns.
        /// </summary>
        private SelectionOperator<T> selectionOperator;

        internal SelectionArgs(SelectionOperator<T> selectionOperator)
        {
            this.selectionOperator = selectionOperator;
        }

        /// <summary>
        /// Все выбранные обьекты.
        /// </summary>
        public IEnumerable<T> SelectedItems => selectionOperator.SelectedItems;

        public IEnumerable<IObjectExtension> SelectedExtendedItems => selectionOperator.SelectedExtendedItems;

        /// <summary>
        /// Выбранный объект.
        /// </summary>
        public T SelectedItem => this.SelectedItems.FirstOrDefault();

        public IObjectExtension SelectedExtendedItem => SelectedExtendedItems.FirstOrDefault();
    }
}
