namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Members carry implicit values from 0 in declaration order, and Unknown sits seventh, so
    /// insert new members only at the end to keep stored numbers valid.
    /// </summary>
    public enum MeasureMethod
    {
        dEStar,
        din6175,
        deValvivia,
        dIXVIVAN,
        deGM,
        deCMC,
        de94,
        Unknown,
        dDINmod,
        dKIA,
        dDaimler,
        dE2000,
        dEFord,
        dEComb,
        dEFCA,
        dEBGW,
        dESGM,
        dEJLR,
        dE94met,
        dESAIC,
        dESBR,
        dELorvitra,
        dEDIN2019,
    }
}
