/*
 * Lets the view type be given as a type argument instead of a Type value.
 */
namespace This.Regions
{
    public class RegionView<TView> : RegionView
    {
        public RegionView(object regionKey, object useCaseKey, object useCasePartKey)
            : base(regionKey, typeof(TView), useCaseKey, useCasePartKey)
        {
        }
    }
}
