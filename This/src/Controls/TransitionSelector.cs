/*
 * Base selector returning a transition name for a content change; null by default.
 */
namespace This.Controls {
	public class TransitionSelector {
		public virtual string GetTransition(object oldContent, object newContent) => null;
	}
}
