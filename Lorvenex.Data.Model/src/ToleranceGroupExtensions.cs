/*
 * Maps a ToleranceGroup to display text: Horizontal and Vertical get localized resource labels,
 * and any other group falls back to its own Name unchanged.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public static class ToleranceGroupExtensions
    {
        public static string GetLocalizedName(this ToleranceGroup toleranceGroup)
        {
            if (toleranceGroup == ToleranceGroup.Horizontal)
            {
                return Lorvenex.Properties.Resources.LabelHorizontal;
            }

            if (toleranceGroup == ToleranceGroup.Vertical)
            {
                return Lorvenex.Properties.Resources.LabelVertical;
            }

            return toleranceGroup.Name;
        }
    }
}
