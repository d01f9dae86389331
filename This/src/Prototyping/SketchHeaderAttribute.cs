/*
 * A class attribute that supplies the header SketchControl shows for a source type; derived types
 * inherit it.
 */
using System;

namespace This.Prototyping
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SketchHeaderAttribute : Attribute
    {
        /// <summary>
        /// Any object; SketchControl assigns it as the header unchanged, even when it is null.
        /// </summary>
        public object Header
        {
            get;
            set;
        }

        public SketchHeaderAttribute(object header)
        {
            Header = header;
        }
    }
}
