using System;

namespace This.Data
{
    /// <summary>
    /// Non-generic filter; with no delegate set, Filter always returns false and every item is
    /// rejected.
    /// </summary>
    class FilterOperator
    {
        private Func<IObjectExtension, bool> filter;

        protected FilterOperator()
        {
        }

        public FilterOperator(Func<IObjectExtension, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.filter = filter;
        }

        public virtual bool Filter(IObjectExtension extension)
        {
            return null != this.filter && this.filter(extension);
        }
    }

    class FilterOperator<T> : FilterOperator
    {
        private Func<IObjectExtension, T, bool> filter;
        private Func<T, bool> filter2;
        private Func<IObjectExtension<T>, bool> filter3;

        public FilterOperator(Func<IObjectExtension, T, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.filter = filter;
        }

        public FilterOperator(Func<IObjectExtension<T>, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.filter3 = filter;
        }

        public FilterOperator(Func<T, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.filter2 = filter;
        }

        /// <summary>
        /// Only one delegate is ever set, chosen by constructor; they are checked in the order
        /// full, item-only, typed extension.
        /// </summary>
        public override bool Filter(IObjectExtension extension)
        {
            if (null != this.filter)
            {
                return this.filter(extension, (T)extension.GetSourceItem());
            }

            if (null != this.filter2)
            {
                return this.filter2((T)extension.GetSourceItem());
            }

            return null != this.filter3 && this.filter3((IObjectExtension<T>)extension);
        }
    }
}
