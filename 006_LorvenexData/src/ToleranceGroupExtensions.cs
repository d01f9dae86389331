using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public static class ToleranceGroupExtensions
    {
        /// <summary>
        /// Only Horizontal and Vertical have localized labels; any other group falls back to its
        /// Name.
        /// </summary>
        public static string GetLocalizedName(this ToleranceGroup toleranceGroup)
        {
            if (toleranceGroup == ToleranceGroup.Horizontal)
            {
                return Resources.LabelHorizontal;
            }

            if (toleranceGroup == ToleranceGroup.Vertical)
            {
                return Resources.LabelVertical;
            }

            return toleranceGroup.Name;
        }
    }
}
