/*
 * Marks a property for wrapping by SketchProperty.Create, with an optional header (null means the
 * property name is used) and a read-only flag that blocks editing of simple values.
 */
using System;

namespace This.Prototyping
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class SketchPropertyAttribute : Attribute
    {
        public object Header { get; set; }
        public bool ReadyOnly { get; set; }


        public SketchPropertyAttribute(object header)
        {
            Header = header;
        }

        public SketchPropertyAttribute()
        {
        }

        public SketchPropertyAttribute(object header, bool readOnly)
        {
            Header = header;
            ReadyOnly = readOnly;
        }

        public SketchPropertyAttribute(bool readOnly)
        {
            ReadyOnly = readOnly;
        }
    }
}
