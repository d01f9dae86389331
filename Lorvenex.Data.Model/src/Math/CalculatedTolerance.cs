/*
 * An immutable set of four optional tolerance limits: failed and warning bounds above and below.
 * The limits can be scaled by a factor, and a missing limit stays null. They can also be rendered
 * as one ordered text band.
 */
using System;

namespace Lorvenex.Data.Math
{
    public class CalculatedTolerance
    {
        public float? MaxFailed { get; }

        public float? MinFailed { get; }

        public float? MaxWarning { get; }

        public float? MinWarning { get; }

        /// <summary>
        /// The two-limit form leaves both warning limits null.
        /// </summary>
        public CalculatedTolerance(float? maxFailed, float? minFailed)
        {
            MaxFailed = maxFailed;
            MinFailed = minFailed;
        }

        public CalculatedTolerance(float? maxFailed, float? minFailed, float? maxWarning, float? minWarning)
        {
            MaxFailed = maxFailed;
            MinFailed = minFailed;
            MaxWarning = maxWarning;
            MinWarning = minWarning;
        }

        /// <summary>
        /// Falls back to the lower failed limit when no upper warning limit is set. For example,
        /// MaxWarning null and MinFailed -2 give -2.
        /// </summary>
        public float? GetMaxWarningOrMinFailed()
        {
            return MaxWarning ?? MinFailed;
        }

        /// <summary>
        /// Scales each present limit. A negative factor flips the signs without swapping min and
        /// max, so MaxFailed 2 times -1 gives MaxFailed -2.
        /// </summary>
        public static CalculatedTolerance operator *(CalculatedTolerance tol, float factor)
        {
            return new CalculatedTolerance(
                tol.MaxFailed == null ? (float?)null : tol.MaxFailed.Value * factor,
                tol.MinFailed == null ? (float?)null : tol.MinFailed.Value * factor,
                tol.MaxWarning == null ? (float?)null : tol.MaxWarning.Value * factor,
                tol.MinWarning == null ? (float?)null : tol.MinWarning.Value * factor);
        }

        /// <summary>
        /// Unlike the float overload, a null factor makes every limit null, even the ones that were
        /// set.
        /// </summary>
        public static CalculatedTolerance operator *(CalculatedTolerance tol, float? factor)
        {
            return new CalculatedTolerance(
                tol.MaxFailed == null || factor == null ? (float?)null : tol.MaxFailed.Value * factor.Value,
                tol.MinFailed == null || factor == null ? (float?)null : tol.MinFailed.Value * factor.Value,
                tol.MaxWarning == null || factor == null ? (float?)null : tol.MaxWarning.Value * factor.Value,
                tol.MinWarning == null || factor == null ? (float?)null : tol.MinWarning.Value * factor.Value);
        }

        /// <summary>
        /// The order is MinFailed:MinWarning:MaxWarning:MaxFailed, with '-' for a missing limit,
        /// e.g. [-2:-1:1:2] or [-:-:1:2]. The numbers are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            return "[" + (MinFailed != null ? MinFailed.Value.ToString() : "-") + 
                ":" + (MinWarning != null ? MinWarning.Value.ToString() : "-") +
                ":" + (MaxWarning!= null ? MaxWarning.Value.ToString() : "-") +
                ":" + (MaxFailed != null ? MaxFailed.Value.ToString() : "-") + "]";
        }
    }
}
