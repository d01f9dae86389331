using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// Class MultipleIllObsMeasureValueHelper.
    /// </summary>
    public static class MultipleIllObsMeasureValueHelper
    {
        /// <summary>
        /// Gets the only measure value for one illumination observer.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <param name="illuminationId">The illumination identifier.</param>
        /// <returns>MeasureValue.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">illuminationId</exception>
        public static MeasureValue GetMeasureValueForIllObs(this MeasureValue measurement, int illuminationId)
        {
            // Illumination ids 1, 2 and 3 map to child items 6661, 6662 and 6663. The result is
            // whatever GetItem returns when that child is missing.
            switch (illuminationId)
            {
                case 1:
                    return measurement.GetItem<MeasureValue>(6661);
                case 2:
                    return measurement.GetItem<MeasureValue>(6662);
                case 3:
                    return measurement.GetItem<MeasureValue>(6663);
                default:
                    // Any id other than 1, 2 or 3 throws, and 0 is included in that.
                    throw new ArgumentOutOfRangeException(nameof(illuminationId));
            }
        }

        /// <summary>
        /// Stores value as the measure value for illumination 1, 2 or 3 (child 6661 to 6663),
        /// replacing one stored there before.
        /// </summary>
        public static void AddMeasureValue(this MeasureValue measurement, MeasureValue value, int illuminationId)
        {
            if (illuminationId < 1 || illuminationId > 3)
                throw new ArgumentOutOfRangeException(nameof(illuminationId));
            measurement.Replace(6660 + illuminationId, value);
        }

        /// <summary>
        /// Removes the measure value for illumination 1, 2 or 3.
        /// </summary>
        public static void RemoveMeasureValue(this MeasureValue measurement, int illuminationId)
        {
            if (illuminationId < 1 || illuminationId > 3)
                throw new ArgumentOutOfRangeException(nameof(illuminationId));
            measurement.Replace<MeasureValue>(6660 + illuminationId, null);
        }
    }
}
