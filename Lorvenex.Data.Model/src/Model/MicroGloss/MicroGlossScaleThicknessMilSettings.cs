/*
 * Configures the ThicknessMil scale of the MicroGloss settings, which is relevant only when the
 * thickness unit is Mil.
 */
namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// Provides measure settings for microgloss (reflectivity, thickness, gloss).
    /// </summary>
    public class MicroGlossScaleThicknessMilSettings : MicroGlossScaleSettings
    {
        /// <summary>
        /// Only a lower bound of 0 is set, so thickness values have no upper cap here.
        /// </summary>
        public MicroGlossScaleThicknessMilSettings(MicroGlossSettings parent) : base(parent, NumberRange.Id_MicroGlossThicknessMil,
                                                                                     Common.PhysicalDeviceDictionary.MicroGlossThicknessMil, minValueAllowed: 0)
        {
        }

        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return thicknessUnit == ThicknessUnitEnum.Mil;
        }
    }
}
