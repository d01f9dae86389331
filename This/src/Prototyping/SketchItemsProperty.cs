/*
 * Describes an IList property of a source and can carry a paired selection property. Create
 * rejects unreadable or non-list properties and defaults the header to the property name.
 * CreateBinding returns the base items binding and, as a side effect, wires ListBox selection. A
 * list-typed selection is synced through a ListBoxSelectionSyncBehavior, and a writable
 * single-valued selection is bound two-way to SelectedItem.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;
using This.Behaviors;

namespace This.Prototyping
{
    public class SketchItemsProperty : SketchProperty
    {
        public PropertyInfo PropertyInfoSelection { get; private set; }
        /// <summary>
        /// Copied from the attribute's Format in Create.
        /// </summary>
        public string ItemFormat { get; private set; }
        public bool HasItemFormat { get; private set; }

        public SketchItemsProperty(object source, object header, PropertyInfo propertyInfo, PropertyInfo propertyInfoSelection) : base(source, header, propertyInfo)
        {
            PropertyInfoSelection = propertyInfoSelection;
        }

        internal static SketchItemsProperty Create(object source, SketchItemsPropertyAttribute attribute, PropertyInfo info, PropertyInfo infoSelection)
        {
            if (attribute == null || source == null || info == null) return null;
            // Rejects properties with no getter. A null selection info is allowed and only means
            // there is no selection wiring.
            if (!info.CanRead || info.MemberType != MemberTypes.Property) return null;

            object header = attribute.Header;

            if (header == null)
            {
                header = info.Name;
            }

            // Only IList-typed properties qualify. For example, a property typed as plain
            // IEnumerable returns null and is dropped by the control.
            if (typeof(IList).IsAssignableFrom(info.PropertyType))
            {
                return new SketchItemsProperty(source, header, info, infoSelection) { ItemFormat = attribute.Format };
            }

            return null;
        }

        public override object CreateBinding(IServiceProvider serviceProvider, DependencyObject target, DependencyProperty targetProperty)
        {
            object binding = base.CreateBinding(serviceProvider, target, targetProperty);

            // Selection wiring happens only for a readable property with a public getter. The
            // items binding from the base class is returned either way.
            if (PropertyInfoSelection != null && PropertyInfoSelection.GetGetMethod() != null && PropertyInfoSelection.CanRead)
            {
                if (typeof(IList).IsAssignableFrom(PropertyInfoSelection.PropertyType))
                {
                    var behaviors = Interaction.GetBehaviors(target);

                    // Only a ListBox target with a behaviors collection gets the sync behavior.
                    // Other targets receive just the items binding.
                    if (behaviors != null && target is ListBox)
                    {
                        var target_listbox = target as ListBox;

                        if (target_listbox.SelectionMode == SelectionMode.Single)
                        {
                            // Single is widened to Extended so that several items can be selected.
                            // Multiple is left as it is.
                            target_listbox.SelectionMode = SelectionMode.Extended;
                        }

                        var behaviour = new ListBoxSelectionSyncBehavior(target_listbox);

                        // OneWay from the source, so the selection list object on Source is handed
                        // to the behavior. The property itself is never assigned back.
                        BindingOperations.SetBinding(behaviour, ListBoxSelectionSyncBehavior.SelectedItemsProperty,
                                             new Binding(PropertyInfoSelection.Name) { Source = this.Source, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

                        behaviors.Add(behaviour);

                    }
                }
                else if (target is ListBox && (PropertyInfoSelection.GetSetMethod() != null || PropertyInfoSelection.CanWrite))
                {
                    // Needs a setter, because the TwoWay binding below writes the chosen item back
                    // to the source.
                    var target_listbox = target as ListBox;

                    if (target_listbox.SelectionMode != SelectionMode.Single)
                    {
                        // Forces single selection, since SelectedItem holds only one value.
                        target_listbox.SelectionMode = SelectionMode.Single;
                    }

                    // TwoWay, so a user's choice updates the source property, and a change to that
                    // property moves the ListBox selection.
                    target_listbox.SetBinding(Selector.SelectedItemProperty,
                                              new Binding(PropertyInfoSelection.Name) { Source = this.Source, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                }
            }

            return binding;
        }
    }
}
