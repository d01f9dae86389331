/*
 * Format choice passed to IInstrument.GetInstalledAppInfo: General (0) or Extended (1).
 */
namespace Lorvenex.Data
{
    public enum AppInfoFormat
    {
        General = 0,
        Extended = 1
    }
}
