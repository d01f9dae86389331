/*
 * Holds two fixed limits for panel names: 30 for smart chart panels and 39 for other panels.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Nuget distributed APIs may not be changed.")]
    internal static class Wv3Constants
    {
        public const int MaxSmartChartPanelName = 30;
        public const int MaxPanelName = 39;
    }
}
