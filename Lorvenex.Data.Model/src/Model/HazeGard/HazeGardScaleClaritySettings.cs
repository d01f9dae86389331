/*
 * Supplies the default tolerance of a HazeGard clarity scale; all other behaviour comes from
 * HazeGardScaleSettings.
 */
namespace Lorvenex.Data.Model.HazeGard
{
    public class HazeGardScaleClaritySettings : HazeGardScaleSettings
    {

        public HazeGardScaleClaritySettings(HazeGardSettings parent, NumberRange.NumberRangeId id, NumberRange.NumberRangeId propId, Common.DeviceScaleParameter scaleParameter) : base(parent, id, propId, scaleParameter)
        {
        }

        /// <summary>
        /// For the Data type only the lower limits apply (85 failed, 90 warning) and the upper ones
        /// are NaN; other types also get 94 and 98. id and group are ignored.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance()
            {
                MinFailed = 85,
                MinWarning = 90,
                MaxWarning = (type == DefaultToleranceType.Data ? float.NaN : 94),
                MaxFailed = (type == DefaultToleranceType.Data ? float.NaN : 98),
            };
        }
    }
}
