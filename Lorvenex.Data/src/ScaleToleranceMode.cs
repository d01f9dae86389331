/*
 * Lists scale tolerance modes as a plain enum whose values run from 0 upward in declaration order,
 * with no COM attributes.
 */
namespace Lorvenex.Data
{
    /// <summary>
    /// Chooses how a scale tolerance is interpreted.
    /// </summary>
    public enum ScaleToleranceMode
    {
        /// <summary>
        /// Relative has value 0, so a default-initialized ScaleToleranceMode reads as Relative.
        /// </summary>
        Relative,
        Absolute,
        Percental,
        PercentalRelative,
        AL,
        AbsoluteValue,
        AbsoluteValues,
        AbsoluteValuesInCombinationWithPercentage,
        Both,
        BothLimits,
        Differences,
        Factor,
        Fix,
        Fixed,
        Info,
        Larger,
        MaxOnly,
        Mean,
        MinMax,
        OnlyUpper,
        PassMinToFailMax,
        Percent,
        Percentage,
        PercentageInCombinationWithAbsoluteValues,
        PercentageOfMaster,
        Range,
        Ratio,
        RelativeFactor,
        Standard,
        Sum,
        Symmetric,
        Symmetrical,
        SymmetricalRange1,
        Target,
        Tolerance,
        Upper,
        Value,
        /// <summary>
        /// VarMax is the 38th member, value 37; inserting a member earlier shifts every later
        /// value.
        /// </summary>
        VarMax,
    }
}
