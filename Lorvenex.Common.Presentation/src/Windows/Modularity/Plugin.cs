using Lorvenex;
using System.Collections.Generic;
using System.Linq;
using This;
using This.Internal;
using This.Modularity;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// Implements a abstraction to represent an extension point.
    /// </summary>
    public class Plugin
    {
        /// <summary>
        /// All predicates must pass for activation; with none added, CanActivate returns true for
        /// any parameter, including null.
        /// </summary>
        public List<PluginPredicate> AvailablePredicates { get; }
        public UseCase UseCase { get; private set; }

        /// <summary>
        /// Order defaults to 0 when the one-argument constructor is used.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Plugin" /> class.
        /// </summary>
        /// <param name="usecase">The use case to inject.</param>
        public Plugin(UseCase usecase)
        {
            Guard.ThrowArgumentNullException(usecase);

            this.AvailablePredicates = new List<PluginPredicate>();
            this.UseCase = usecase;
        }

        public Plugin(UseCase usecase, int order)
            : this(usecase)
        {
            this.Order = order;
        }



        /// <summary>
        /// Determines whether this plugin can be activated by the passed parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>  <c>true</c> if this plugin can be activated by the passed parameter, <c>false</c> otherwise.</returns>
        public bool CanActivate(object parameter)
        {
            // All returns true for an empty list, so a plugin with no predicates is always
            // available.
            return AvailablePredicates.All(p => p.IsAvailable(parameter));
        }
    }
}
