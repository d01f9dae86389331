/*
 * Marks a view class for a region and use case, optionally for one part. It can be repeated to
 * place the class in several regions.
 */
using System;

namespace This.Regions
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class RegionViewAttribute : Attribute
    {
        public object RegionKey
        {
            get;
            private set;
        }

        public object UseCaseKey
        {
            get;
            private set;
        }

        public object UseCasePartKey
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor does not check for null, so any key, including null, is stored as given.
        /// </summary>
        public RegionViewAttribute(object regionKey, object useCaseKey, object useCasePartKey)
        {
            RegionKey = regionKey;
            UseCaseKey = useCaseKey;
            UseCasePartKey = useCasePartKey;
        }

        /// <summary>
        /// Leaves UseCasePartKey null.
        /// </summary>
        public RegionViewAttribute(object regionKey, object useCaseKey)
        {
            this.RegionKey = regionKey;
            UseCaseKey = useCaseKey;
        }
    }
}
