/*
 * Gives the application its title string when it is constructed.
 */
using Lorvenex.Windows;

namespace Lorvenex.PeltFirmwareUpdater {

    public partial class App : MainApplication {
        public App() {
            AppTitle = "LORVENEX PELT Firmware Updater";
        }
    }

}
