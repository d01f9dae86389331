/*
 * Property attribute, at most one per property, carrying a key plus an optional header, format
 * string and selection-sync flag.
 */
using System;

namespace This.Prototyping
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class SketchItemsPropertyAttribute : Attribute
    {
        public object Key { get; set; }
        public object Header { get; set; }
        public bool SelectionSync { get; set; }
        public String Format { get; set; }


        /// <summary>
        /// Only the key is required; sync defaults to false, and format and header default to null.
        /// </summary>
        public SketchItemsPropertyAttribute(object key, bool sync = false, string format = null, object header = null)
        {
            Header = header;
            SelectionSync = sync;
            Format = format;
            Key = key;
        }
    }
}
