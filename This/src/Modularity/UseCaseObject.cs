using This.ViewModels;

namespace This.Modularity
{
    /// <summary>
    /// Provides a base class for the objects (UseCase and UseCasePart).
    /// </summary>
    public class UseCaseObject : NotificationObject
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        public object Key { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseObject"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        public UseCaseObject(object key)
        {
            // The key may be null here; the part constructors that take a view model type reject a
            // null key.
            Key = key;
        }
    }
}
