namespace Lorvenex.Instruments.Pelt
{
    /// <summary>
    /// Catalog numbers of the gauge models; DeviceService maps the model names uPts3, uPts3H, uPts5
    /// and uPts5+ read from the gauge onto them, and the converters use the same numbers.
    /// </summary>
    public enum PeltInstrumentTypes
    {
        Pelt5 = 94000,
        Pelt52 = 94002,
        Pelt53 = 94004,
        Pelt5Plus = 94006,
    }
}
