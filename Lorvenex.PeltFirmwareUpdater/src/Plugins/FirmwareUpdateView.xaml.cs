/*
 * WPF view of the firmware update page, built from its XAML markup.
 */
using System.Windows.Controls;

namespace Lorvenex.PeltFirmwareUpdater.Plugins
{
    public partial class FirmwareUpdateView : UserControl
    {
        public FirmwareUpdateView()
        {
            // Loads and connects the XAML markup.
            InitializeComponent();
        }
    }
}
