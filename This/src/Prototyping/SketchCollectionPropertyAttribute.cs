/*
 * Per-property settings that SketchCollectionProperty.Create reads to build a collection sketch
 * property.
 */
using System;
using System.Windows.Controls;

namespace This.Prototyping
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class SketchCollectionPropertyAttribute : Attribute
    {
        public string DisplayProperty { get; set; }
        public object Header { get; set; }
        public bool Selectable { get; set; }
        public string Format { get; set; }

        public SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// The parameters are optional and share the property names, so any subset can be passed by
        /// name. The defaults are no display path, not selectable, no format, no header (Create
        /// then uses the property name) and single selection.
        /// </summary>
        public SketchCollectionPropertyAttribute(
            string DisplayProperty = null, bool Selectable = false, 
            string Format = null, object Header = null, SelectionMode SelectionMode = SelectionMode.Single)
        {
            this.Header = Header;
            this.DisplayProperty = DisplayProperty;
            this.Format = Format;
            this.Selectable = Selectable;
            this.SelectionMode = SelectionMode;
        }
    }
}
