/*
 * Builds a use case that owns one part pairing a TViewModel with a TView shown in the region named
 * by regionKey. The constructors differ only in whether a use case key, a header and a part key
 * are given. A missing use case key becomes typeof(TViewModel), and a missing part key also ends
 * up as typeof(TViewModel) through the UseCasePart<TViewModel> constructor chain. Children are
 * handed to the base use case, and the part later adds a RegionView<TView> for the region, use
 * case key and part key.
 */
namespace This.Modularity
{
    /// <summary>
    /// Provides an use case that combines a matching view model and it's view.
    /// </summary>
    public class UseCase<TViewModel, TView> : UseCase
    {
        public UseCase(object regionKey, UseCaseScope scope, params UseCase[] children) : base(typeof(TViewModel), scope, children)
        {
            // The part key here is typeof(TViewModel), so a second part for the same view model
            // type needs the partKey overloads.
            AddPart(new UseCasePart<TViewModel, TView>(regionKey));
        }

        public UseCase(object regionKey, UseCaseScope scope, object partKey,  params UseCase[] children) : base(typeof(TViewModel), scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(partKey, regionKey));
        }

        /// <summary>
        /// A string first argument binds to the header overloads instead, so a string key must be
        /// passed as object to reach this one.
        /// </summary>
        public UseCase(object key, object regionKey, UseCaseScope scope, params UseCase[] children) : base(key, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(regionKey));
        }

        public UseCase(object key, object regionKey, UseCaseScope scope, object partKey, params UseCase[] children) : base(key, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(partKey, regionKey));
        }

        public UseCase(string header, object regionKey, UseCaseScope scope, params UseCase[] children) : base(typeof(TViewModel), header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(regionKey));
        }

        public UseCase(string header, object regionKey, UseCaseScope scope, object partKey,  params UseCase[] children) : base(typeof(TViewModel), header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(partKey, regionKey));
        }

        public UseCase(string header, object key, object regionKey, UseCaseScope scope, params UseCase[] children) : base(key, header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(regionKey));
        }

        public UseCase(string header, object key, object regionKey, UseCaseScope scope, object partKey, params UseCase[] children) : base(key, header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel, TView>(partKey, regionKey));
        }
    }
}
