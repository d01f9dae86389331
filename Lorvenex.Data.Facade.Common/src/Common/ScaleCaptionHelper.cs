using Lorvenex.Data.Properties;
namespace Lorvenex.Data.Common
{
    /// <summary>
    /// The scale caption helper class.
    /// </summary>
    public static class ScaleCaptionHelper
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns the scale's long name depending on the configured mode for weighted or non-weighted operation.
        /// </summary>
        /// <param name="scale">The scale to evaluate.</param>
        /// <param name="isWeighted">A value indicating whether the weighted (= scale min/max) indicating 
        /// view is configured or not.</param>
        /// <returns>
        /// The long description text of the scale.
        /// </returns>
        public static string GetLorvenexMacDisplayString(this DeviceScaleParameter scale, bool isWeighted)
        {
            // Temperature scales are recognised by device-dictionary Id before the measure value
            // is looked at, so they always show the Temperature resource text.
            if (scale.Id == PhysicalDeviceDictionary.BYKmacTempC.Id || 
                scale.Id == PhysicalDeviceDictionary.BYKmacTempF.Id)
            {
                return CommonResources.Temperature;
            }

            switch (scale.Value)
            {
                // Sparkle values always use the short default name, whatever the weighting mode.
                case ScaleMeasureValue.DSi:
                case ScaleMeasureValue.DSa:
                case ScaleMeasureValue.Sa:
                case ScaleMeasureValue.Si:
                    return scale.Value.GetDefaultName();

                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.DB:
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.DH:
                case ScaleMeasureValue.DG:
                case ScaleMeasureValue.AG:
                    // In weighted view these fall through to the scale's LongName. In non-weighted
                    // view they show the short default name.
                    if (isWeighted == false)
                    {
                        return scale.Value.GetDefaultName();
                    }

                    break;
            }

            return scale.LongName;
        }

        #endregion
    }
}
