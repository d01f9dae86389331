/*
 * Declares the application's routed UI commands as static properties, so views can bind to them
 * and handlers can be attached by command. Each command is created once in the static constructor,
 * which runs before any of these properties is first read. The first argument is the display text
 * and the second the command name; the owner type is this class.
 */
using System.Windows.Input;

namespace Lorvenex.Instruments.Diagnostics;

public static class AppCommands
{
    public static RoutedUICommand LoadInstruments { get; private set; }
    public static RoutedUICommand ToggleProviderSupport { get; private set; }
    public static RoutedUICommand ShowUartLoggerWindow { get; private set; }
    public static RoutedUICommand AddDefaultBroadcast { get; private set; }
    public static RoutedUICommand DiscoverDclInstrument { get; private set; }
    public static RoutedUICommand DiscoverCloudInstrument { get; private set; }

    static AppCommands()
    {
        LoadInstruments = new RoutedUICommand("LoadInstruments", "LoadInstruments", typeof(AppCommands));
        // The display text "Enable" differs from the command name, so a menu item that shows the
        // text reads "Enable".
        ToggleProviderSupport = new RoutedUICommand("Enable", "ToggleProviderSupport", typeof(AppCommands));
        ShowUartLoggerWindow = new RoutedUICommand("ShowUartLoggerWindow", "ShowUartLoggerWindow", typeof(AppCommands));
        // The display text here is "Add Broadcast", not the command name.
        AddDefaultBroadcast = new RoutedUICommand("Add Broadcast", "AddDefaultBroadcast", typeof(AppCommands));
        DiscoverDclInstrument = new RoutedUICommand("DiscoverDclInstrument", "DiscoverDclInstrument", typeof(AppCommands));
        DiscoverCloudInstrument = new RoutedUICommand("DiscoverCloudInstrument", "DiscoverCloudInstrument", typeof(AppCommands));
    }
}
