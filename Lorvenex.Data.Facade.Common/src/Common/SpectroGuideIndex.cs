/*
 * Explicit values run from 1 to 18, so no member has the value 0 and default(SpectroGuideIndex)
 * matches no named member.
 */
namespace Lorvenex.Data.Common
{
    public enum SpectroGuideIndex
    {
        WIE313_73 = 1,
        WICIE_E313 = 2,
        YIE313_73 = 3,
        WIBerger = 4,
        YICIE_E313 = 5,
        YID1925 = 6,
        GS = 7,
        SSR = 8,
        My = 9,
        Mc = 10,
        dM = 11,
        MI_Ill_Obs = 12,
        Opacity = 13,
        APPTS = 14,
        TSMax = 15,
        TS = 16,
        WITextil = 17,
        WIPapier = 18,
    }
}
