/*
 * Class attribute that can be repeated and is inherited, naming one region key per use.
 */
using System;
using This.Internal;

namespace This.Prototyping
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class SketchSubRegionAttribute : Attribute
    {
        public object RegionKey { get; set; }



        public SketchSubRegionAttribute(object regionKey)
        {
            // Unlike SketchSubRegion, this attribute rejects a null key.
            Guard.ThrowArgumentNullException(regionKey, "regionKey");
            RegionKey = regionKey;
        }
    }
}
