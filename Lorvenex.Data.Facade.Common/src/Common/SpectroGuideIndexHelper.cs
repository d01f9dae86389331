/*
 * Classifies SpectroGuide index values as absolute or not; AddIndices uses the result to decide
 * whether an index scale needs a reference and whether it gets a delta-S twin.
 */
using System;

namespace Lorvenex.Data.Common {
    public static class SpectroGuideIndexHelper {
        public static bool IsAbsoluteScale(this SpectroGuideIndex index) {
            switch (index) {
                case SpectroGuideIndex.WIE313_73:
                case SpectroGuideIndex.WICIE_E313:
                case SpectroGuideIndex.YIE313_73:
                case SpectroGuideIndex.WIBerger:
                case SpectroGuideIndex.YICIE_E313:
                case SpectroGuideIndex.YID1925:
                case SpectroGuideIndex.My:
                case SpectroGuideIndex.Mc:
                case SpectroGuideIndex.dM:
                case SpectroGuideIndex.APPTS:
                case SpectroGuideIndex.TSMax:
                case SpectroGuideIndex.TS:
                case SpectroGuideIndex.WITextil:
                case SpectroGuideIndex.WIPapier:
                    return true;
                // These four are the non-absolute indices: their scales always need a reference
                // and have no delta-S version.
                case SpectroGuideIndex.GS:
                case SpectroGuideIndex.SSR:
                case SpectroGuideIndex.MI_Ill_Obs:
                case SpectroGuideIndex.Opacity:
                    return false;
                // Index values not listed here throw, so a new SpectroGuideIndex member must be
                // added to this switch before AddIndices can run.
                default:
                    throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }
        }
    }
}
