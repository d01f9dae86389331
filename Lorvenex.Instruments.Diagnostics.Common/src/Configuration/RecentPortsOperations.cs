using System.Collections.Generic;
using System.Linq;
using Lorvenex.Instruments.Diagnostics.Common.Model;

namespace Lorvenex.Instruments.Diagnostics.Common.Configuration
{
    /// <summary>
    /// Reads and writes the UART logger's recent ports, kept in DiagnosticsCommonSettings.
    /// </summary>
    public static class RecentPortsOperations
    {
        /// <summary>
        /// A copy of the stored list, empty when nothing was stored yet.
        /// </summary>
        public static List<PortConfigData> GetRecentPorts()
        {
            return DiagnosticsCommonSettings.Default.RecentPorts?.Where(p => p != null).ToList() ?? new List<PortConfigData>();
        }

        public static void SetRecentPorts(List<PortConfigData> ports)
        {
            DiagnosticsCommonSettings.Default.RecentPorts = ports;
        }
    }
}
