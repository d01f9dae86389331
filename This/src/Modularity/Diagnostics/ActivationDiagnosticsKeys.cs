namespace This.Modularity.Diagnostics
{
    /// <summary>
    /// Use case keys of the activation diagnostics page. A module that shows the use case tree
    /// adds a use case with one of these keys; the page's view model is registered for it.
    /// </summary>
    public static class ActivationDiagnosticsUseCaseKeys
    {
        public const string ActivationDiagnostics = "ActivationDiagnostics";

        public const string UserActivity = ActivationDiagnostics;
    }

    /// <summary>
    /// Region key where the activation diagnostics view is shown.
    /// </summary>
    public static class ActivationDiagnosticsRegionKeys
    {
        public const string ActivationDiagnosticsRegion = "ActivationDiagnosticsRegion";
    }
}
