/*
 * Tracks a view and its view model through weak references, so holding this object does not keep
 * either alive.
 */
using System;

namespace This.Regions
{
    public class RegionPartLifetime
    {
        System.WeakReference refView;
        System.WeakReference refViewModel;

        public RegionPartLifetime(object view, object viewModel)
        {
            if(view!= null)
                refView = new WeakReference(view);

            if (viewModel != null)
                refViewModel = new WeakReference(viewModel);
        }

        public object View
        {
            get
            {
                // Null when no view was given or it has been collected.
                return refView != null && refView.IsAlive ? refView.Target : null;
            }
        }

        public object ViewModel
        {
            get
            {
                return refViewModel != null && refViewModel.IsAlive ? refViewModel.Target : null;
            }
        }

        public bool IsAlive
        {
            get
            {
                // True while at least one of the two objects is still reachable. It is false from
                // the start if both were null.
                return (refView != null && refView.IsAlive) || (refViewModel != null && refViewModel.IsAlive);
            }
        }
    }
}
