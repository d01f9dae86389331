/*
 * Collects data bindings from a WPF visual tree for diagnostics. GetBindingsRecursive handles an
 * element, then descends into each visual child depth-first. For each element, GetBindingObjects
 * gathers candidate dependency properties: data-bound ones from the element's public fields, plus
 * attached properties reported by MarkupWriter. It then records a BindingContext for each binding
 * that passes the path filter. Only certain element kinds contribute bindings, chosen by control
 * type or by a class name anywhere in the base-type chain. Other elements are still descended
 * into.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup.Primitives;
using System.Windows;

namespace This.Modularity.Diagnostics {
    internal static class DependencyObjectHelper {
        /// <summary>
        /// Pairs a binding with the element it was read from.
        /// </summary>
        internal class BindingContext {
            public BindingBase Binding { get; set; }
            public DependencyObject Element { get; set; }
        }

        /// <summary>
        /// A null root gives an empty list.
        /// </summary>
        public static List<BindingContext> GetBindingsRecursive(DependencyObject dObj) {
            List<BindingContext> result = new List<BindingContext>();
            if (dObj != null) {
                GetBindingsRecursive(dObj, result);
            }
            return result;
        }

        private static void GetBindingsRecursive(DependencyObject dObj, List<BindingContext> bindingList) {
            GetBindingObjects(dObj, bindingList);

            int count = VisualTreeHelper.GetChildrenCount(dObj);
            if (count > 0) {
                for (int i = 0; i < count; i++) {
                    DependencyObject dependencyObject = VisualTreeHelper.GetChild(dObj, i);
                    GetBindingsRecursive(dependencyObject, bindingList);
                }
            }
        }

        public static void GetBindingObjects(DependencyObject element, List<BindingContext> bindingList) {
            List<DependencyProperty> dependencyPropertyList = new List<DependencyProperty>();

            dependencyPropertyList.AddRange(EnumerateDependencyProperties(element));
            dependencyPropertyList.AddRange(GetAttachedProperties(element));

            // Both property lists are built before this check, so reflection and markup inspection
            // also run for elements that are then skipped.
            if (!IsValidBindingElement(element))
                return;

            foreach (DependencyProperty dp in dependencyPropertyList) {
                BindingBase bindingbase = BindingOperations.GetBindingBase(element, dp);
                if (IsValidBinding(bindingbase)) {
                    bindingList.Add(new BindingContext {
                        Binding = bindingbase,
                        Element = element,
                    });
                }
            }
        }

        /// <summary>
        /// Drops a Binding that has no path, a whitespace-only path, or the path "(0)". Other
        /// BindingBase kinds, such as MultiBinding or PriorityBinding, pass without any path check.
        /// </summary>
        private static bool IsValidBinding(BindingBase bindingbase) {
            if (bindingbase == null)
                return false;

            Binding binding = bindingbase as Binding;
            if (binding != null) {
                if (binding.Path == null || binding.Path.Path == "(0)")
                    return false;
                if (string.IsNullOrWhiteSpace(binding.Path.Path))
                    return false;
            }
            return true;
        }

        private static bool IsValidBindingElement(DependencyObject element) {
            if (element == null)
                return false;
            if (element is TextBox)
                return true;
            if (element is CheckBox)
                return true;
            if (element is ListBox)
                return true;
            if (element is ListBoxItem)
                return true;
            if (element is CheckBox)
                return true;
            if (element is RadioButton)
                return true;
            // Names match against the class or any ancestor, so a subclass of a type named
            // FastTableView also qualifies.
            if (ContainsTypeName(element.GetType(), "FastTableView"))
                 return true;
            if (ContainsTypeName(element.GetType(), "LineChartMatrixControl"))
                return true;
            if (ContainsTypeName(element.GetType(), "ChartItemsControlBase"))
                return true;
            if (ContainsTypeName(element.GetType(), "ChartControlBase"))
                return true;
            return false;
        }

        /// <summary>
        /// Walks up BaseType until a name matches or the chain ends in null above object. Only the
        /// simple Name is compared, case-sensitively.
        /// </summary>
        private static bool ContainsTypeName(global::System.Type type, string name) {
            if (type == null || name == null)
                return false;

            if (type.Name == name)
                return true;

            return ContainsTypeName(type.BaseType, name);
        }


        /// <summary>
        /// Static with FlattenHierarchy also picks up public static DependencyProperty fields
        /// declared on base classes, and GetValue(null) reads the static field. A property is
        /// yielded only when IsDataBound reports a binding on obj. The sequence is lazy, so fields
        /// are read while the caller enumerates.
        /// </summary>
        public static IEnumerable<DependencyProperty> EnumerateDependencyProperties(DependencyObject obj) {
            var dependencyProperties = obj.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).Where(f => f.FieldType == typeof(DependencyProperty));
            foreach (var fieldInfo in dependencyProperties) {
                var dependencyProperty = (DependencyProperty)fieldInfo.GetValue(null);
                if (BindingOperations.IsDataBound(obj, dependencyProperty)) {
                    yield return dependencyProperty;
                }
            }
        }

        /// <summary>
        /// Takes only the properties MarkupWriter marks as attached; a null markup object gives an
        /// empty list.
        /// </summary>
        public static List<DependencyProperty> GetAttachedProperties(object element) {
            List<DependencyProperty> attachedDependencyProperties = new List<DependencyProperty>();
            MarkupObject markupObject = MarkupWriter.GetMarkupObjectFor(element);
            if (markupObject != null) {
                foreach (MarkupProperty property in markupObject.Properties.Where(p => p.IsAttached)) {
                    attachedDependencyProperties.Add(property.DependencyProperty);
                }
            }

            return attachedDependencyProperties;
        }
    }
}
