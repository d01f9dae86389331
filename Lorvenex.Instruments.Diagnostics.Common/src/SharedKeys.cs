using This.Modularity.Diagnostics;

namespace Lorvenex.Instruments.Diagnostics.Common
{
    /// <summary>
    /// Use case keys that the diagnostics pages and the plugin modules share. A module answers
    /// ApplicationModule.OnGetPlugins for one of these keys with the use cases it adds there.
    /// </summary>
    public static class SharedUseCaseKeys
    {
        public const string Debug = "Debug";
        public const string Instrument = "Instrument";
        public const string InstrumentTrace = "InstrumentTrace";
        public const string LocalProvider = "LocalProvider";
        public const string PeltProvider = "PeltProvider";
        public const string HTTPProvider = "HTTPProvider";

        /// <summary>
        /// The pages of the single-instrument use case; the updater's Bootstrapper builds the
        /// children of UseCaseKey.SingleInstrument from the plugins given for this key.
        /// </summary>
        public const string SingleInstrument = "SingleInstrument";

        /// <summary>
        /// SingleInstrumentViewModel looks its tabs' plugins up under this key, so it names the
        /// same plugins as SingleInstrument: the pages the Bootstrapper adds are the ones shown.
        /// </summary>
        public const string InstrumentSelection = SingleInstrument;
    }

    /// <summary>
    /// Region keys of the diagnostics windows and pages.
    /// </summary>
    public static class SharedRegionKeys
    {
        /// <summary>
        /// The debug window's region (the activation diagnostics page hides it from its tree).
        /// </summary>
        public const string DebugRegion = "DiagnosticsRegion";

        /// <summary>
        /// The content region of the debug view, where the selected debug plugin's page shows.
        /// </summary>
        public const string DebugContentRegion = "DiagnosticsContentRegion";

        public const string InstrumentTraceContentRegion = "InstrumentTraceContentRegion";

        /// <summary>
        /// The content region of the single-instrument view, where the page of the selected
        /// SharedUseCaseKeys.SingleInstrument plugin shows.
        /// </summary>
        public const string InstrumentContentRegion = "InstrumentContentRegion";
    }

    /// <summary>
    /// Keys of the debug use case's own plugins (CommonModule.OnGetPlugins).
    /// </summary>
    public static class UseCaseKeys
    {
        /// <summary>
        /// The "Use Cases" page is the activation diagnostics page of This, whose view model is
        /// registered for this key and shows in ActivationDiagnosticsRegionKeys.ActivationDiagnosticsRegion.
        /// </summary>
        public const string UseCaseTree = ActivationDiagnosticsUseCaseKeys.ActivationDiagnostics;

        public const string InstrumentDebug = "InstrumentDebug";
    }
}
