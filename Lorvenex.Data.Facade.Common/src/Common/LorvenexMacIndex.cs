/*
 * Names indices with fixed, explicit, consecutive values from 14 to 33, so converting between this
 * enum and int depends on those exact numbers.
 */
namespace Lorvenex.Data.Common
{
    public enum LorvenexMacIndex
    {
        /// <summary>
        /// Values start at 14, not 0, so default(LorvenexMacIndex) is 0 and matches no member.
        /// </summary>
        APPTS = 14,
        TSMax = 15,
        TS = 16,
        VCIMIPA = 17,
        MetamerismIndexA2 = 18,
        MetamerismIndexA10 = 19,
        MetamerismIndexC2 = 20,
        MetamerismIndexC10 = 21,
        MetamerismIndexD502 = 22,
        MetamerismIndexD5010 = 23,
        MetamerismIndexD652 = 24,
        MetamerismIndexD6510 = 25,
        MetamerismIndexF22 = 26,
        MetamerismIndexF210 = 27,
        MetamerismIndexF72 = 28,
        MetamerismIndexF710 = 29,
        MetamerismIndexF112 = 30,
        MetamerismIndexF1110 = 31,
        MetamerismIndexF122 = 32,
        MetamerismIndexF1210 = 33,
    }
}
