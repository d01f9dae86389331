namespace Lorvenex.Instruments.Pelt
{
    /// <summary>
    /// Command ids of the gauge commands that the descriptions take from here. The ids of the
    /// identity commands are those of the generic instrument commands; the others continue the
    /// blocks of the organizer (121-123) and measure series (140, 142, 143) commands.
    /// </summary>
    public enum InstrumentControlCommands
    {
        BYKCMD_GET_INSTRUMENT_INFO = 4,
        BYKCMD_GET_FIRMWARE_VERSION = 8,
        BYKCMD_GET_HARDWARE_IDENT = 11,
        BYKCMD_GET_INSTALLED_APP_INFO = 13,
        BYKCMD_GET_AGGREGATED_ORGANIZER_INFOS = 124,
        BYKCMD_GET_MEASURE_SERIES = 141,
    }
}
