/*
 * Extra filter for RegionView.HasPart: a part is rejected when IsFor returns false.
 */
using This.Modularity;

namespace This.Regions
{
    public abstract class RegionViewSelector
    {
        public abstract bool IsFor(UseCasePart part);
    }
}
