using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;

namespace Lorvenex.Data
{
    /// <summary>
    /// Class PhysicalDeviceDictionaryExtensions.
    /// </summary>
    public static class PhysicalDeviceDictionaryExtensions
    {
        /// <summary>
        /// Gets all lorvenex device scales matching the desired scale.
        /// </summary>
        /// <param name="deviceDictionary">The <see cref="IPhysicalDeviceDictionary"/>.</param>
        /// <param name="scaleType">Kind of the scale.</param>
        /// <param name="angle">Device angle.</param>
        /// <param name="method">Measuring method.</param>
        /// <param name="weighted">if set to <c>true</c> the scale needs to be weighted.</param>
        /// <returns>The list of found device scales.</returns>
        public static IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(this IPhysicalDeviceDictionary deviceDictionary, ScaleMeasureValue scaleType, ScaleAngle angle, MeasureMethod method, bool weighted)
        {
            // The weighting options are read with the method as passed in, so an Undefined method
            // looks up its options before it is replaced below.
            TWeightedOptions weightedOptions = BYKmacWrapper.GetWeightedOptions(method);

            // in case the method is undefined, we have to use the weighting scale if available.
            if (method == MeasureMethod.Undefined)
            {
                // An Undefined method is replaced by the DIN 67530 method for the lookups that
                // follow.
                method = MeasureMethod.BKMSAccordingDIN67530;
            }

            if (weighted)
            {
                // Weighted results are the scales where IsToleranceOne is true. If the method
                // cannot be weighted at all, the result is an empty list, not null.
                if ((weightedOptions.CanWeighted == 1) && (weightedOptions.Default == TEnumCalcWeighted.cwOn))
                {
                    // only weighted
                    return deviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle, method).Where(r => r.IsToleranceOne);
                }

                // Weighting is available but not the default, so the lookup falls back to the DIN
                // 67530 method instead of the requested one.
                if (weightedOptions.CanWeighted == 1)
                {
                    // only possible with 60°
                    return deviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle, MeasureMethod.BKMSAccordingDIN67530).Where(r => r.IsToleranceOne);
                }

                return new List<DeviceScaleParameter>();
            }

            // Unweighted results are the scales where IsToleranceOne is false.
            if (weightedOptions.Default == TEnumCalcWeighted.cwOff)
            {
                // only not weighted
                return deviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle, method).Where(r => r.IsToleranceOne == false);
            }

            // When the default is not cwOff, unweighted scales are looked up under the DIN 67530
            // method whatever method was requested.
            return deviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle, MeasureMethod.BKMSAccordingDIN67530).Where(r => r.IsToleranceOne == false);
        }
    }
}
