/*
 * Supplies the default tolerance of a HazeGard haze scale; everything else is inherited from
 * HazeGardScaleSettings.
 */
namespace Lorvenex.Data.Model.HazeGard
{
    public class HazeGardScaleHazeSettings : HazeGardScaleSettings
    {
        public HazeGardScaleHazeSettings(HazeGardSettings parent, NumberRange.NumberRangeId id, NumberRange.NumberRangeId propId, Common.DeviceScaleParameter scaleParameter) : base(parent, id, propId, scaleParameter)
        {
        }

        /// <summary>
        /// Haze is limited from above: the Data type keeps only MaxFailed at 15 with the other
        /// three limits NaN, while other types get 1, 5, 10 and 15.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {

            return new ScaleTolerance()
            {
                MinFailed = (type == DefaultToleranceType.Data ? float.NaN : 1),
                MinWarning = (type == DefaultToleranceType.Data ? float.NaN : 5),
                MaxWarning = (type == DefaultToleranceType.Data ? float.NaN : 10),
                MaxFailed = 15,
            };
        }
    }
}
