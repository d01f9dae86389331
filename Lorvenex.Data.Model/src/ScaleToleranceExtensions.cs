namespace Lorvenex.Data
{
    /// <summary>
    /// The limits of a tolerance as absolute values to compare a scale value with: a symmetric
    /// tolerance mirrors its upper limits for the lower side, and in Relative mode the limits are
    /// offsets from Target. An unset (null or float-null) limit gives null.
    /// </summary>
    public static class ScaleToleranceExtensions
    {
        public static float? GetAbsoluteMaxFailed(this ScaleTolerance tolerance) => ToAbsolute(tolerance, tolerance.MaxFailed, 1);

        public static float? GetAbsoluteMaxWarning(this ScaleTolerance tolerance) => ToAbsolute(tolerance, tolerance.MaxWarning, 1);

        public static float? GetAbsoluteMinFailed(this ScaleTolerance tolerance) =>
            tolerance.IsSymmetric == true ? ToAbsolute(tolerance, tolerance.MaxFailed, -1) : ToAbsolute(tolerance, tolerance.MinFailed, 1);

        public static float? GetAbsoluteMinWarning(this ScaleTolerance tolerance) =>
            tolerance.IsSymmetric == true ? ToAbsolute(tolerance, tolerance.MaxWarning, -1) : ToAbsolute(tolerance, tolerance.MinWarning, 1);

        private static float? ToAbsolute(ScaleTolerance tolerance, float? limit, int sign)
        {
            if (limit == null || NumberRange.IsFloatNull(limit.Value))
            {
                return null;
            }

            var offset = tolerance.Mode == ScaleToleranceMode.Relative && tolerance.Target != null && !NumberRange.IsFloatNull(tolerance.Target.Value)
                ? tolerance.Target.Value
                : 0f;
            return offset + sign * limit.Value;
        }
    }
}
