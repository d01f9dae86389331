using Lorvenex.Instruments.Diagnostics.Common;
using Lorvenex.Instruments.Pelt;
using Lorvenex.Windows.Modularity;
using System.Collections.Generic;
using This.Modularity;

namespace Lorvenex.PeltFirmwareUpdater.Plugins
{
    /// <summary>
    /// The firmware-update module. It lies in the updater's own assembly, which is loaded when the
    /// modules are scanned, so ApplicationAssemblyLoader binds it with the other application
    /// modules. Its plugin gives the single-instrument use case the firmware page, for PELT gauges
    /// only.
    /// </summary>
    public class PeltFirmwareUpdaterPlugins : ApplicationModule
    {
        /// <summary>
        /// The page is offered to the single-instrument use case, whose children the Bootstrapper
        /// builds and whose tabs SingleInstrumentViewModel filters by these plugins.
        /// </summary>
        public override IEnumerable<Plugin> OnGetPlugins(UseCase usecase)
        {
            if (SharedUseCaseKeys.SingleInstrument.Equals(usecase.Key))
            {
                yield return new Plugin(new UseCase(PeltFirmwareUpdaterUseCaseKey.FirmwareUpdate, "Firmware Update"), 1)
                    .ForInstrumentFamilies(PeltInstrumentFamilyTypes.Pelt);
            }
        }
    }
}
