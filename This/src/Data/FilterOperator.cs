/*
 * Decides whether an extension object passes a filter by running a caller-supplied predicate. The
 * base class wraps a predicate over the untyped extension. The generic subclass accepts one of
 * three predicate shapes. Its Filter override casts either the extension's source item or the
 * extension itself to the typed form before invoking that predicate.
 */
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

        /// <summary>
        /// The generic subclass chains to this constructor, so the base delegate stays null there
        /// and only the override's fields matter.
        /// </summary>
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
            // The null check short-circuits, so an unset delegate is never invoked.
            return null != this.filter && this.filter(extension);
        }
    }

    class FilterOperator<T> : FilterOperator
    {
        private Func<IObjectExtension, T, bool> filter;
        private Func<T, bool> itemFilter;
        private Func<IObjectExtension<T>, bool> typedExtensionFilter;

        public FilterOperator(Func<IObjectExtension, T, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.filter = filter;
        }

        public FilterOperator(Func<IObjectExtension<T>, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.typedExtensionFilter = filter;
        }

        public FilterOperator(Func<T, bool> filter)
        {
            This.Internal.Guard.ThrowArgumentNullException(filter);

            this.itemFilter = filter;
        }

        /// <summary>
        /// Only one delegate is ever set, chosen by constructor; they are checked in the order
        /// full, item-only, typed extension.
        /// </summary>
        public override bool Filter(IObjectExtension extension)
        {
            if (null != this.filter)
            {
                // The cast throws InvalidCastException when the source item is not a T, and
                // unboxing null to a value-type T also throws.
                return this.filter(extension, (T)extension.GetSourceItem());
            }

            if (null != this.itemFilter)
            {
                return this.itemFilter((T)extension.GetSourceItem());
            }

            // A cast failure throws rather than returning false.
            return null != this.typedExtensionFilter && this.typedExtensionFilter((IObjectExtension<T>)extension);
        }
    }
}
