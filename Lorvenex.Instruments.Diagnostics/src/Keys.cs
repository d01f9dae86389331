namespace Lorvenex.Instruments.Diagnostics;

/// <summary>
/// Keys of the use cases of the diagnostics screens. None (0) stands for no selection.
/// </summary>
public enum UseCaseKey
{
    None = 0,
    Application,
    Home,
    Instrument,
    InstrumentSelection,
    SingleInstrument,

    /// <summary>
    /// The single-instrument home is the page of the Instrument use case: the updater activates
    /// Instrument with a SingleInstrumentHomeContext, which SingleInstrumentHomeViewModel reads.
    /// </summary>
    SingleInstrumentHome = Instrument,
}

/// <summary>
/// Keys of the regions the diagnostics screens are shown in.
/// </summary>
public enum RegionKey
{
    /// <summary>
    /// The main window's region.
    /// </summary>
    ShellRegion,

    /// <summary>
    /// The region of SingleInstrumentHomeView that shows the single-instrument use case.
    /// </summary>
    SingleInstrumentContentRegion,
}
