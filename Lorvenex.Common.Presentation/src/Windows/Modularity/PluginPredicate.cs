using Lorvenex;
using System;
using This.Internal;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// a predicate declaring the availability of a plugin.
    /// </summary>
    public class PluginPredicate
    {
        /// <summary>
        /// Determines whether the plugin is avalable to the parameter specified.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>  <c>true</c> if the plugin can be activitated, <c>false</c> otherwise.</returns>
        public virtual bool IsAvailable(object parameter)
        {
            // The base predicate never makes a plugin available.
            return false;
        }
    }

    /// <summary>
    /// a predicate declaring the availability of a plugin.
    /// </summary>
    /// <typeparam name="T">The type of the passed parameter.</typeparam>
    public class PluginPredicate<T> : PluginPredicate
    {
        /// <summary>
        /// The predicate.
        /// </summary>
        private Func<T, bool> predicate;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginPredicate{T}"/> class.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        public PluginPredicate(Func<T, bool> predicate)
        {
            Guard.ThrowArgumentNullException(predicate);

            this.predicate = predicate;
        }

        /// <inheritdoc/>
        public override bool IsAvailable(object parameter)
        {
            if (parameter == null)
            {
                // A null parameter reaches the predicate as default(T), so null for a reference
                // type or zero for a value type; the predicate must handle it.
                return predicate(default);
            }

            // A parameter of the wrong type makes the plugin unavailable instead of throwing on
            // the cast.
            if (!typeof(T).IsAssignableFrom(parameter.GetType()))
            {
                return false;
            }

            return predicate((T)parameter);
        }
    }

    /// <summary>
	/// a predicate declaring the availability of a plugin.
	/// </summary>
	/// <typeparam name="T">The type of the passed parameter.</typeparam>
	internal class PluginPredicateParameterTypeCheck<T> : PluginPredicate
    {
        public PluginPredicateParameterTypeCheck()
        {
        }

        /// <inheritdoc/>
        public override bool IsAvailable(object parameter)
        {
            if (parameter == null)
            {
                // Unlike PluginPredicate<T>, null never passes the type check.
                return false;
            }

            if (!typeof(T).IsAssignableFrom(parameter.GetType()))
            {
                return false;
            }

            return true;
        }
    }
}
