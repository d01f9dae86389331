using Lorvenex.Windows;

namespace Lorvenex.PeltFirmwareUpdater
{
	/// <summary>
    /// Base class of the application.
    /// </summary>
    /// <remarks>
    /// Implements the application life cycle.
    /// </remarks>
    public class MainApplication : MainApplication<Bootstrapper>
    {

    }

}
