namespace Lorvenex.Data.Common
{
    /// <summary>
    /// This is a separate list from MeasureMethod, and the same member name can have a different
    /// numeric value in each, so convert between them by name.
    /// </summary>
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
        DE2000,
        DE99,
        DE99O,
        dE_99,
        dE_99o,
        dE_h,
        dE_star,
        dE_star00,
        dE_star94,
        dE_starA,
        dE_starCMC,
        DEcmc,
        DEh,
        DEStar,
        DEStar94,
        Tristimulus,
        XYZ,
    }
}
