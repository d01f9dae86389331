using System;
using System.Collections.Generic;
using This.Data;

namespace This.Data
{
    public static class ObjectExtensionCollectionExtensions
    {
        /// <summary>
        /// Retrieves or create <see cref="ObjectExtensionDescriptor{T}"/> that stands for provided parameter <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">Collection</param>
        /// <returns><see cref="ObjectExtensionDescriptor{T}"/></returns>
        public static ObjectExtensionDescriptor<T> ForType<T>(this ObjectExtensionCollection collection)
        {
            // Each call on the same collection and T returns the same descriptor, so definitions
            // can be added over several calls.
            Internal.Guard.ThrowArgumentNullException(collection);

            return collection.GetOrCreateDescriptor<T>();
        }

        /// <summary>
        /// Retrieves or create <see cref="ObjectExtensionDescriptor{T, C}"/> that stands for provided parameter <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">Collection</param>
        /// <returns><see cref="ObjectExtensionDescriptor{T}"/></returns>
        public static ObjectExtensionDescriptor<T, U> ForType<T, U>(this ObjectExtensionCollection collection) where U : ObjectExtension<T>, new()
        {
            Internal.Guard.ThrowArgumentNullException(collection);

            // Throws if T was already registered with a descriptor of another kind.
            return collection.GetOrCreateDescriptor<T, U>();
        }

        /// <summary>
        /// Set a new descriptor.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">Collection</param>
        /// <param name="descriptor">Descriptor</param>
        public static void ExtendsWith<T>(this ObjectExtensionCollection collection, ObjectExtensionDescriptor<T> descriptor)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(descriptor);

            // Replaces any descriptor registered for the same component type.
            collection.SetDescriptor(descriptor);
        }

        public static IDefineNotifySelectionChanged<T> SelectionChanged<T>(this ObjectExtensionCollection collection, Action<SelectionArgs<T>> notify)
        {
            Internal.Guard.ThrowArgumentNullException(collection);

            // A null callback is accepted; the selection operator is created either way.
            var operator_ = new SelectionOperator<T>(notify);

            // Any selection operator set earlier on this collection is replaced.
            collection.SelectionOperator = operator_;

            return new DefineNotifySelectionChanged<T>(operator_, collection);
        }

        public static IDefineNotifySelectionChanged<T> SelectionChanged<T>(this ObjectExtensionCollection collection)
        {
            return collection.SelectionChanged<T>(null);
        }

        /// <summary>
        /// Selection over items of any type.
        /// </summary>
        public static IDefineNotifySelectionChanged<object> SelectionChanged(this ObjectExtensionCollection collection, Action<SelectionArgs<object>> notify)
        {
            return collection.SelectionChanged<object>(notify);
        }

        public static IDefineNotifyExpandedChanged<T> ExpandedChanged<T>(this ObjectExtensionCollection collection, IList<T> list, Action<ExpandableArgs<T>> notify)
        {
            Internal.Guard.ThrowArgumentNullException(collection);
            Internal.Guard.ThrowArgumentNullException(list);

            // The list passed here goes to the operator, and the overloads without a list give it
            // a new empty List.
            var operator_ = new ExpandableOperator<T>(collection, list, notify);

            // Only the root's expandable operator is read by the collection, so call this on the
            // root.
            collection.ExpandableOperator = operator_;

            return new DefineNotifyExpandedChanged<T>(operator_,collection);
        }
        public static IDefineNotifyExpandedChanged<T> ExpandedChanged<T>(this ObjectExtensionCollection collection, Action<ExpandableArgs<T>> notify)
        {
            return collection.ExpandedChanged(new List<T>(), notify);
        }
        public static IDefineNotifyExpandedChanged<T> ExpandedChanged<T>(this ObjectExtensionCollection collection, IList<T> list)
        {
            return collection.ExpandedChanged(list, null);
        }
        public static IDefineNotifyExpandedChanged<T> ExpandedChanged<T>(this ObjectExtensionCollection collection)
        {
            return collection.ExpandedChanged(new List<T>(), null);
        }

        /// <summary>
        /// Expansion over items of any type.
        /// </summary>
        public static IDefineNotifyExpandedChanged<object> ExpandedChanged(this ObjectExtensionCollection collection)
        {
            return collection.ExpandedChanged<object>();
        }

        /// <summary>
        /// Sets a filter that accepts improper IObjectExtension objects.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="filter">Filter</param>
        public static void Filter<T>(this ObjectExtensionCollection collection, Func<IObjectExtension, T, bool> filter)
        {
            // Every Filter overload replaces the root filter and refreshes at once; filters do not
            // combine.
            collection.FilterOperator = new FilterOperator<T>(filter);
        }

        /// <summary>
        /// Sets a filter that accepts improper IObjectExtension objects of any type.
        /// </summary>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="filter">Filter</param>
        public static void Filter(this ObjectExtensionCollection collection, Func<IObjectExtension, object, bool> filter)
        {
            collection.Filter<object>(filter);
        }

        /// <summary>
        /// Sets a filter that accepts proper IObjectExtension objects.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="filter">Filter</param>
        public static void Filter<T>(this ObjectExtensionCollection collection, Func<T, bool> filter)
        {
            collection.FilterOperator = new FilterOperator<T>(filter);
        }

        /// <summary>
        /// Sets a filter that accepts proper IObjectExtension{T} objects.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="filter">Filter</param>
        public static void Filter<T>(this ObjectExtensionCollection collection, Func<IObjectExtension<T>, bool> filter)
        {
            collection.FilterOperator = new FilterOperator<T>(filter);
        }

        /// <summary>
        /// Sets a filter that accepts all IObjectExtension objects.
        /// </summary>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="filter">Filter</param>
        public static void Filter(this ObjectExtensionCollection collection, Func<IObjectExtension, bool> filter)
        {
            collection.FilterOperator = new FilterOperator(filter);
        }

        /// <summary>
        /// Sets a comparer for ordering IObjectExtension{T}.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="compare">Comparer</param>
        public static void Sort<T>(this ObjectExtensionCollection collection, Func<T, T, int> compare)
        {
            // Every Sort overload replaces the previous comparer and triggers a refresh.
            collection.SortOperator = new SortOperator<T>(compare);
        }

        /// <summary>
        /// Sets a comparer for ordering IObjectExtension{T}.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="compare">Comparer</param>
        /// <param name="canSort">Can sort</param>
        public static void Sort<T>(this ObjectExtensionCollection collection, Func<T, T, int> compare, Func<bool> canSort)
        {
            // canSort is read on each sort query; when it returns false the items keep their
            // current order.
            collection.SortOperator = new SortOperator<T>(compare, canSort);
        }

        /// <summary>
        /// Sets a comparer for ordering IObjectExtension objects.
        /// </summary>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="compare">Comparer</param>
        public static void Sort(this ObjectExtensionCollection collection, Func<IObjectExtension, IObjectExtension, int> compare)
        {
            collection.SortOperator = new SortOperatorWithExtension(compare);
        }

        /// <summary>
        /// Sets a comparer for ordering IObjectExtension objects.
        /// </summary>
        /// <param name="collection">ObjectExtensionCollection</param>
        /// <param name="compare">Comparer</param>
        /// <param name="canSort">Can sort</param>
        public static void Sort(this ObjectExtensionCollection collection, Func<IObjectExtension, IObjectExtension, int> compare, Func<bool> canSort)
        {
            collection.SortOperator = new SortOperatorWithExtension(compare, canSort);
        }
    }
}
