/*
 * Plain holder of a region key that is set once at construction; null is accepted.
 */
namespace This.Prototyping
{
    public class SketchSubRegion
    {
        public SketchSubRegion(object regionKey)
        {
            RegionKey = regionKey;
        }

        public object RegionKey { get; private set; }
    }
}
