/*
 * Sketch property for a readable property whose type is an ObjectExtensionCollection. Create
 * builds it from a SketchCollectionPropertyAttribute and copies the attribute's display, format,
 * selection and header settings onto it. CreateBinding uses the base binding, then sets display
 * path and selection mode on list-type targets.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using This.Data;

namespace This.Prototyping
{
    public class SketchCollectionProperty : SketchProperty
    {
        public string DisplayProperty
        {
            get;
            private set;
        }
        
        public bool Selectable
        {
            get;
            private set;
        }

        public string ItemFormat
        {
            get;
            private set;
        }
        
        public SelectionMode SelectionMode
        {
            get;
            private set;
        }

        public SketchCollectionProperty(object source, object header, PropertyInfo propertyInfo)
            : base(source, header, propertyInfo)
        {
            
        }

        /// <summary>
        /// Returns null instead of throwing when there is no attribute or source, when the property
        /// has no getter, or when its type cannot hold an ObjectExtensionCollection.
        /// </summary>
        internal static SketchCollectionProperty Create(object source, SketchCollectionPropertyAttribute attribute, PropertyInfo info)
        {
            if(attribute == null || source == null)
            {
                return null;
            }

            if(!info.CanRead || info.MemberType != System.Reflection.MemberTypes.Property)
            {
                return null;
            }

            object header = attribute.Header;

            // With no header on the attribute, the property name is used, so a property named
            // Items is shown as "Items".
            if (header == null)
            {
                header = info.Name;
            }

            // IsAssignableFrom also accepts subclasses of ObjectExtensionCollection.
            if (typeof(ObjectExtensionCollection).IsAssignableFrom(info.PropertyType))
            {
                return new SketchCollectionProperty(source, header, info)
                {
                    ItemFormat = attribute.Format,
                    Selectable = attribute.Selectable,
                    DisplayProperty = attribute.DisplayProperty,
                    SelectionMode = attribute.SelectionMode
                };
            }

            return null;
        }

        /// <summary>
        /// The base binding is created first, and its result is returned unchanged; only the target
        /// control is changed here.
        /// </summary>
        public override object CreateBinding(System.IServiceProvider serviceProvider, DependencyObject target, DependencyProperty targetProperty)
        {
            var binding = base.CreateBinding(serviceProvider, target, targetProperty);

            ItemsControl ctrl  = target as ItemsControl;

            // DisplayMemberPath is written only when a display property was given, so a path
            // already set on the control is kept otherwise.
            if(ctrl!= null && DisplayProperty !=null)
            {
                ctrl.DisplayMemberPath = DisplayProperty;
            }

            ListBox listBox = target as ListBox;
            if (listBox != null)
            {
                // Every ListBox target gets a selection mode, which is Single unless the attribute
                // asked for another.
                listBox.SelectionMode = this.SelectionMode;
            }

            return binding;
        }
    }
}
