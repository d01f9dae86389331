using System.Linq;
using Lorvenex.Windows.Modularity;

namespace Lorvenex.Instruments.Diagnostics.Common.Modularity
{
    /// <summary>
    /// Marks a plugin as available while the selected instrument is in bootloader mode. It does
    /// not limit the plugin otherwise: as one of its predicates it always passes.
    /// </summary>
    public class PluginPredicateBootloaderMode : PluginPredicate
    {
        public bool IsAvailableInBootloaderMode { get; private set; }

        public PluginPredicateBootloaderMode(bool isAvailableInBootloaderMode)
        {
            IsAvailableInBootloaderMode = isAvailableInBootloaderMode;
        }

        public override bool IsAvailable(object parameter)
        {
            return true;
        }

        /// <summary>
        /// True if the plugin is marked with the given bootloader availability.
        /// </summary>
        public static bool IsAvailable(Plugin plugin, bool isBootloaderMode)
        {
            return plugin.AvailablePredicates.OfType<PluginPredicateBootloaderMode>().Any(p => p.IsAvailableInBootloaderMode == isBootloaderMode);
        }
    }
}
