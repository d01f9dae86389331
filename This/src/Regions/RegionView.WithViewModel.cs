/*
 * Registers view TView and uses the TViewModel type itself as the part key.
 */
namespace This.Regions
{
    public class RegionView<TView, TViewModel> : RegionView
    {
        public RegionView(object regionKey, object useCaseKey)
            : base(regionKey, typeof(TView), useCaseKey, typeof(TViewModel))
        {
        }
    }
}
