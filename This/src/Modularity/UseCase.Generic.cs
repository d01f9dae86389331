namespace This.Modularity
{
    /// <summary>
    /// Defines a case in a use case tree and a container for usecases and <see cref="UseCasePart{T}"/>s.
    /// </summary>
    /// <typeparam name="TViewModel">Type of the view model.</typeparam>
    public class UseCase<TViewModel> : UseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class.
        /// </summary>
        public UseCase(UseCaseScope scope, params UseCase[] children)
            : base(typeof(TViewModel), scope, children)
        {
            // The key defaults to the view model type, so Get<T>() finds it; one part for that
            // view model is added.
            AddPart(new UseCasePart<TViewModel>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a part key.
        /// </summary>
        public UseCase(UseCaseScope scope, object partKey, params UseCase[] children)
            : base(typeof(TViewModel), scope, children)
        {
            // Same as above, but the part gets its own key.
            AddPart(new UseCasePart<TViewModel>(partKey));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a dedicated key.
        /// </summary>
        public UseCase(object key, UseCaseScope scope, params UseCase[] children)
            : base(key, scope, children)
        {
            // Uses an explicit key while still adding a single view model part.
            AddPart(new UseCasePart<TViewModel>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a dedicated key and part key.
        /// </summary>
        public UseCase(object key, UseCaseScope scope, object partKey, params UseCase[] children)
            : base(key, scope, children)
        {
            AddPart(new UseCasePart<TViewModel>(partKey));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class.
        /// </summary>
        public UseCase(string header, UseCaseScope scope, params UseCase[] children)
            : base(typeof(TViewModel), header, scope, children)
        {
            // The header is for display only; the key remains the view model type.
            AddPart(new UseCasePart<TViewModel>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a part key.
        /// </summary>
        public UseCase(string header, UseCaseScope scope, object partKey, params UseCase[] children)
            : base(typeof(TViewModel), header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel>(partKey));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a dedicated key.
        /// </summary>
        public UseCase(string header, object key, UseCaseScope scope, params UseCase[] children)
            : base(key, header, scope, children)
        {
            // Note the order: the header comes before the key in these overloads.
            AddPart(new UseCasePart<TViewModel>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCase{T}"/> class with a dedicated key and part key.
        /// </summary>
        public UseCase(string header, object key, UseCaseScope scope, object partKey, params UseCase[] children)
            : base(key, header, scope, children)
        {
            AddPart(new UseCasePart<TViewModel>(partKey));
        }
    }
}
