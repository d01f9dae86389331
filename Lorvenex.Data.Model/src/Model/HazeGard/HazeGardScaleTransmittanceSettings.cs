/*
 * Supplies the default tolerance of a HazeGard transmittance scale; all other behaviour comes from
 * HazeGardScaleSettings.
 */
namespace Lorvenex.Data.Model.HazeGard
{
    public class HazeGardScaleTransmittanceSettings : HazeGardScaleSettings
    {
        public HazeGardScaleTransmittanceSettings(HazeGardSettings parent, NumberRange.NumberRangeId id, NumberRange.NumberRangeId propId, Common.DeviceScaleParameter scaleParameter) : base(parent, id, propId, scaleParameter)
        {
        }

         /// <summary>
         /// For the Data type only MinFailed at 80 is set and the rest are NaN, so only a lower
         /// failure limit applies; other types get 80, 85, 90 and 95.
         /// </summary>
         public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance()
            {
                MinFailed = 80f,
                MinWarning = (type == DefaultToleranceType.Data ? float.NaN : 85),
                MaxWarning = (type == DefaultToleranceType.Data ? float.NaN : 90),
                MaxFailed = (type == DefaultToleranceType.Data ? float.NaN : 95),
            };
        }
    }
}
