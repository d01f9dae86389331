/*
 * Turns a stored scale tolerance into a CalculatedTolerance. Only the absolute-values mode is
 * computed. The other listed modes throw NotImplementedException, an unlisted mode throws
 * ArgumentOutOfRangeException, and a missing mode yields empty limits. Symmetric tolerances get
 * their lower limits by negating the upper ones, and the result is scaled by Factor, which
 * defaults to 1. The second overload also fills absent or NaN warning limits from the failed
 * limits times another tolerance's MaxWarning.
 */
using System;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Math
{
    public static class CalculatedToleranceHelper
    {
        /// <summary>
        /// Only an IsSymmetric of true counts as symmetric; null acts as false. For example,
        /// MaxFailed 2, MaxWarning 1, symmetric, Factor 3 gives [-6:-3:3:6].
        /// </summary>
        public static CalculatedTolerance ToCalculatedTolerance(this InheritancePropertyScaleTolerance tolerance)
        {
            if (tolerance.Mode == null)
                return new CalculatedTolerance(null, null);
            switch (tolerance.Mode.Value)
            {
                case ScaleToleranceMode.Percentage:
                    throw new NotImplementedException();
                case ScaleToleranceMode.AbsoluteValues:
                    CalculatedTolerance result = new CalculatedTolerance(
                        tolerance.MaxFailed,
                        tolerance.IsSymmetric == true ? (tolerance.MaxFailed == null ? (float?) null : -tolerance.MaxFailed.Value) : tolerance.MinFailed,
                        tolerance.MaxWarning,
                        tolerance.IsSymmetric == true ? (tolerance.MaxWarning == null ? (float?) null : -tolerance.MaxWarning.Value) : tolerance.MinWarning);

                    // This uses the float overload, so null limits stay null while the present
                    // ones are multiplied.
                    result *= tolerance.Factor == null ? 1.0f : tolerance.Factor.Value;
                    return result;
                case ScaleToleranceMode.AbsoluteValuesInCombinationWithPercentage:
                    throw new NotImplementedException();
                case ScaleToleranceMode.PercentageInCombinationWithAbsoluteValues:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static CalculatedTolerance ToCalculatedTolerance(this InheritancePropertyScaleTolerance tolerance, 
            InheritancePropertyScaleTolerance useForWarningRelation)
        {
            float? maxFailed, maxWarning, minWarning;

            if (tolerance.Mode == null)
                return new CalculatedTolerance(null, null);
            switch (tolerance.Mode.Value)
            {
                case ScaleToleranceMode.Percentage:
                    throw new NotImplementedException();
                case ScaleToleranceMode.AbsoluteValues:
                    // Despite its name, maxFailed holds the lower failed limit and is passed as
                    // MinFailed when the result is built.
                    maxFailed = tolerance.IsSymmetric == true ?
                        tolerance.MaxFailed == null ? (float?)null : -tolerance.MaxFailed.Value :
                        tolerance.MinFailed;

                    // The calculation of the maxWarning in this way is a bit weird, but keep it even if the semantic of tolerance.MaxFailed for scalevalues changes
                    maxWarning = tolerance.MaxWarning;
                    // A NaN warning is treated like a missing one. useForWarningRelation is read
                    // only on this path. For example, MaxFailed 2 and a relation MaxWarning of 0.5
                    // give 1; if either value is null, the limit stays null.
                    if (maxWarning == null || float.IsNaN(maxWarning.Value))
                        maxWarning = tolerance.MaxFailed != null && useForWarningRelation.MaxWarning != null 
                            ? tolerance.MaxFailed.Value * useForWarningRelation.MaxWarning.Value 
                            : (float?) null;

                    // If symmetric just negate maxWarning instead of bothering with minWarning
                    if (tolerance.IsSymmetric == true)
                        minWarning = maxWarning == null ? (float?)null : -maxWarning.Value;
                    else
                    {
                        // A non-symmetric lower warning falls back to MinFailed times the same
                        // relation MaxWarning, so MinFailed -4 and 0.5 give -2.
                        minWarning = tolerance.MinWarning;
                        // The calculation of the minWarning in this way is a bit weird, but keep it even if the semantic of tolerance.MaxFailed for scalevalues changes
                        if (minWarning == null || float.IsNaN(minWarning.Value))
                            minWarning = tolerance.MinFailed != null && useForWarningRelation.MaxWarning != null
                                ? tolerance.MinFailed.Value * useForWarningRelation.MaxWarning.Value
                                : (float?)null;
                    }

                    CalculatedTolerance result = new CalculatedTolerance(tolerance.MaxFailed, maxFailed, maxWarning, minWarning);

                    // Factor is applied after the warnings were derived from the unscaled failed
                    // limits. For example, MaxFailed 2, relation 0.5 and Factor 2 give MaxFailed 4
                    // and MaxWarning 2.
                    result *= tolerance.Factor == null ? 1.0f : tolerance.Factor.Value;
                    return result;
                case ScaleToleranceMode.AbsoluteValuesInCombinationWithPercentage:
                    throw new NotImplementedException();
                case ScaleToleranceMode.PercentageInCombinationWithAbsoluteValues:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
