namespace Lorvenex.Instruments.Diagnostics.Common.Provider
{
    /// <summary>
    /// An instrument provider that a plugin module adds to the diagnostics home: the home runs
    /// every config when it starts the providers and stops them again when it returns.
    /// </summary>
    public interface IInstrumentProviderConfig
    {
        /// <summary>
        /// True if the provider is set up so that Run can start it.
        /// </summary>
        bool CanRun { get; }

        void Run();

        void Stop();
    }
}
