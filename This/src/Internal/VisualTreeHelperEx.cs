using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace This.Internal
{
    /// <summary>
    /// Walks the visual tree up to an ancestor or down to descendants.
    /// </summary>
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// Nearest ancestor of type T, or null. Elements outside the visual tree, such as content
        /// elements, are walked through the logical tree.
        /// </summary>
        public static T GetParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = GetParentObject(element);
            while (parent != null)
            {
                if (parent is T result)
                    return result;
                parent = GetParentObject(parent);
            }
            return null;
        }

        /// <summary>
        /// First descendant, depth first, that matches the predicate; the element itself is not
        /// tested.
        /// </summary>
        public static DependencyObject GetDescendant(DependencyObject element, Func<DependencyObject, bool> predicate)
        {
            foreach (var descendant in GetDescendants(element))
            {
                if (predicate(descendant))
                    return descendant;
            }
            return null;
        }

        /// <summary>
        /// All descendants, depth first.
        /// </summary>
        public static IEnumerable<DependencyObject> GetDescendants(this DependencyObject element)
        {
            if (element == null || !(element is Visual || element is Visual3D))
                yield break;

            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                yield return child;
                foreach (var descendant in GetDescendants(child))
                    yield return descendant;
            }
        }

        private static DependencyObject GetParentObject(DependencyObject element)
        {
            if (element == null)
                return null;
            if (element is Visual || element is Visual3D)
                return VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
