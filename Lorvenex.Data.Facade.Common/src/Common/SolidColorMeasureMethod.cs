/*
 * Values are numbered from zero in declaration order, so dEStar is 0 and Unknown is 8.
 */
namespace Lorvenex.Data.Common
{
    public enum SolidColorMeasureMethod
    {
        dEStar,
        de94,
        dE99,
        dE99o,
        dE2000,
        deCMC,
        dEh,
        Xyz,
        Unknown,
        ColorLab,
        dE_starA,
        Tristimulus,
    }
}
