using Lorvenex;
using System;
using This;
using This.Internal;

namespace Lorvenex.Windows.Modularity
{
    /// <summary>
    /// Implements <see cref="Plugin"/> extension methods.
    /// </summary>
    public static class PluginExtensions
    {
        /// <summary>
        /// Declares when a plugin can be applied.
        /// </summary>
        /// <typeparam name="T">The type of the parameter.</typeparam>
        /// <param name="plugin">The plugin.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The plugin.</returns>
        public static Plugin If<T>(this Plugin plugin, Func<T, bool> predicate)
        {
            Guard.ThrowArgumentNullException(plugin);
            Guard.ThrowArgumentNullException(predicate);

            // Predicates accumulate and are combined with AND; calling If twice requires both
            // conditions.
            plugin.AvailablePredicates.Add(new PluginPredicate<T>(predicate));

            return plugin;
        }

        /// <summary>
		/// Declares when a plugin can be applied.
		/// </summary>
		/// <typeparam name="T">The type of the parameter.</typeparam>
		/// <param name="plugin">The plugin.</param>
		/// <returns>The plugin.</returns>
		public static Plugin If<T>(this Plugin plugin)
        {
            Guard.ThrowArgumentNullException(plugin);

            // Requires a non-null parameter assignable to T.
            plugin.AvailablePredicates.Add(new PluginPredicateParameterTypeCheck<T>());

            return plugin;
        }
    }
}
