/*
 * Base for the HazeGard scales: each instance keeps its device scale parameter and one default
 * group, and subclasses supply the default tolerances.
 */
namespace Lorvenex.Data.Model.HazeGard
{
    public class HazeGardScaleSettings : ToleranceScaleSettingsFascade
    {
        public HazeGardScaleGroupSettings DefaultScaleGroup { get; protected set; }
        public Common.DeviceScaleParameter DeviceScaleParameter { get; }

        public HazeGardScaleSettings(HazeGardSettings parent, NumberRange.NumberRangeId id, NumberRange.NumberRangeId propId, Common.DeviceScaleParameter scaleParameter) : base(parent.Root, parent, id)
        {
            // The group reads this scale's default tolerance while it is being constructed, so the
            // subclass override of GetDefaultTolerance is already in effect here.
            this.DefaultScaleGroup = Add<HazeGardScaleGroupSettings>(new HazeGardScaleGroupSettings(this, ToleranceGroup.None, propId));
            this.DeviceScaleParameter = scaleParameter;
        }

    
    }
}
