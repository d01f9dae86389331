using This.Internal;
namespace This.Modularity {

    /// <summary>
    /// Defines a usecase scope that is applied to connected usecases. The same instance of this class can be used to connect
    /// multiple usecases.
    /// <para/>
    /// All <see cref="UseCase"/> instances are connected to a scope when <see cref="UseCase.Scope"/> is set. This can be
    /// done on construction (activation where the usecase.Key relates to the usecasefactory key and the <see cref="UseCaseScopeManager"/>
    /// determines the scope of the usecase. (The manager has a list of key-link for each active usecase key.)
    /// <para/>
    /// Subclass this scope to implement custom rules on how scopes behave, for example one context (account, department, etc) at a time,
    /// or one document at a time, etc.
    /// </summary>
    public class UseCaseScope {

        /// <summary>
        /// null means the multi-scope flag was not given; IsMultiScope reads it the same as false.
        /// </summary>
        private bool? isMultiScope = null;

        /// <summary>
        /// Gets the key of the scope. Subclasses can use any type. In most cases
        /// this is a string, denoting a key as in the usecase scope manager, but
        /// it might also be something completely different, like a document or an order
        /// id.
        /// </summary>
        public object Key {
            get;
            private set;
        }

        /// <summary>
        /// Constructs a new instance of this class that defines a scope without a key.
        /// <para/>
        /// The key is set to the instance itself, so every instanse is unique.
        /// </summary>
		public UseCaseScope() {
            Key = this;
        }

        /// <summary>
        /// Constructs a new instance of this class that defines a scope with the supplied key
        /// </summary>
        /// <param name="key">key of type usually string</param>
        public UseCaseScope(object key) {
            // A null key is rejected, because a null key would clash with the keyless case that
            // uses the instance itself as its key.
            Guard.ThrowArgumentNullException(key, nameof(key));
            Key = key;
        }

        /// <summary>
        /// Constructs a new instance of this class that defines a scope with the supplied key
        /// </summary>
        /// <param name="key">key of type usually string</param>
        /// <param name="isMultiScope">if <see langword="false"/> then only a single instance with this scope is allowed</param>
        public UseCaseScope(object key, bool isMultiScope) : this(key) {
            this.isMultiScope = isMultiScope;
        }

        /// <summary>
        /// When a new usecase is activated this method is called for every connected scope. The supplied
        /// instance represents the new usecase activation, and if <see langword="true"/> then the service
        /// nodule will <i>not</i> activate the same usecase if a usecase in the scope lineage is found, but
        /// rather create a new usecase.
        /// </summary>
        /// <param name="newActivation">the new activation about to happen</param>
        /// <returns><see langword="true"/> if a new usecase instance should be created</returns>
        public virtual bool IsMultiScope(UseCase newActivation) {
            // Only an explicit true enables multi-scope; both an unset flag and false return
            // false, so by default a matching usecase in the scope lineage is reused rather than
            // created again. Subclasses can override this to decide per activation.
            return isMultiScope.HasValue && isMultiScope.Value;
        }

        internal static bool IsUseCaseScopeKeyEqual(object key1, object key2) {
            // Scope keys are compared by key equality rather than by reference, so two scopes
            // built with equal string keys count as the same scope.
            return KeyOperations.IsKeyEqual(key1, key2);
        }
    }

}
