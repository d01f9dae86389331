/*
 * Copies a view model's command bindings onto a WPF element when a view is attached to a use case
 * part, and takes them off again on detach. The interface methods cast their arguments and pass
 * them to the static pair, which does nothing when the view is not a FrameworkElement or the view
 * model has no command bindings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using This.Modularity;

namespace This.Regions {
    public class CommandBindingViewStrategy : IViewStrategy {
        #region IViewStrategy Members

        public IEnumerable<IViewStrategyItem> AttachView(object view, UseCasePart part) {
            FrameworkElement f = view as FrameworkElement;
            ICommandBindingSource v = part.ViewModel as ICommandBindingSource;
            AttachView(f, v);
            // The result is always null, never an empty sequence.
            return null;
        }

        public void DetachView(object view, UseCasePart part) {
            FrameworkElement f = view as FrameworkElement;
            ICommandBindingSource v = part.ViewModel as ICommandBindingSource;
            DetachView(f, v);
        }

        #endregion

        public static void AttachView(FrameworkElement view, ICommandBindingSource viewModel) {
            if (view == null || viewModel == null) {
                return;
            }
            // Bindings already on the element are removed first, so attaching the same view model
            // twice does not add its bindings twice.
            viewModel.CommandBindings.Where(c => view.CommandBindings.Contains(c)).ForEach(c => view.CommandBindings.Remove(c));
            view.CommandBindings.AddRange(viewModel.CommandBindings);
        }

        public static void DetachView(FrameworkElement view, ICommandBindingSource viewModel) {
            if (view == null || viewModel == null) {
                return;
            }

            // Only this view model's bindings are removed; other bindings on the element stay.
            viewModel.CommandBindings.Where(c => view.CommandBindings.Contains(c)).ForEach(c => view.CommandBindings.Remove(c));
        }
    }
}
