using System.Collections.Generic;
using This.Modularity;

namespace This.Regions
{
    /// <summary>
    /// Applied by the region manager to every view attached to or detached from a region.
    /// </summary>
    public interface IViewStrategy
    {
        IEnumerable<IViewStrategyItem> AttachView(object view, UseCasePart part);

        void DetachView(object view, UseCasePart part);
    }

    /// <summary>
    /// Per-view work of a strategy, undone when the view is detached.
    /// </summary>
    public interface IViewStrategyItem
    {
        void DetachView(object view, object viewModel);
    }

    /// <summary>
    /// Told by the region manager when a region is created, replaced or collected.
    /// </summary>
    public interface IRegionManagerEventHandler
    {
        void RegionChanged(Region region);
    }
}
