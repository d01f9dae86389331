using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// interface to access device scale dictionary
    /// </summary>
    public interface IPhysicalDeviceDictionary
    {
        /// <summary>
        /// Returns the Cloud runner groups.
        /// </summary>
        ReadOnlyCollection<DeviceScaleParameter> CloudRunnerGroups { get; }

        /// <summary>
        /// Tries to get the device scale with the given name.
        /// </summary>
        /// <param name="scaleName">Name of the scale.</param>
        DeviceScaleParameter GetDeviceScale(string scaleName);

        /// <summary>
        /// Tries to get the device scale with the given id.
        /// </summary>
        /// <param name="scaleId">The scale identifier.</param>
        DeviceScaleParameter GetDeviceScale(int scaleId);

        /// <summary>
        /// Gets all defined device scales.
        /// </summary>
        IEnumerable<DeviceScaleParameter> GetAllDeviceScales();

        /// <summary>
        /// Gets all defined device scales of a given type.
        /// </summary>
        IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, MeasureMethod method);

        /// <summary>
        /// Gets all defined device scales of a given type.
        /// </summary>
        IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle);

        /// <summary>
        /// Returns the <see cref="SpectroGuideIndex"/> for the specified <see cref="DeviceScaleParameter"/>.
        /// </summary>
        SpectroGuideIndex? GetSpectroGuideIndexForParameter(DeviceScaleParameter parameter);

        /// <summary>
        /// Returns the <see cref="DeviceScaleParameter"/> for the specified <see cref="SpectroGuideIndex"/> and <see cref="ScaleAngle"/>.
        /// </summary>
        DeviceScaleParameter GetIndex(SpectroGuideIndex index, ScaleAngle angle, bool deltaS);

        /// <summary>
        /// Gets the SpectroGuide corresponding scales.
        /// </summary>
        IEnumerable<DeviceScaleParameter> GetAllSpectro2GuideDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, SolidColorMeasureMethod method);

        /// <summary>
        /// Returns the profiler scale for an index; deltaS selects the difference variant.
        /// </summary>
        DeviceScaleParameter GetSpectro2ProfilerIndex(SpectroGuideIndex index, bool deltaS);

        /// <summary>
        /// Returns the appearance scale of the given type; deltaS selects the difference variant.
        /// </summary>
        DeviceScaleParameter GetAppearanceScale(Spectro2ProfilerAppearanceScaleType scaleType, bool deltaS);

        /// <summary>
        /// Gets the type of the appearance.
        /// </summary>
        Spectro2ProfilerAppearanceScaleType? GetAppearanceType(DeviceScaleParameter scale);

        /// <summary>
        /// Gets the dictionary scale corresponding to <paramref name="scaleType"/>.
        /// </summary>
        /// <param name="scaleType">The scale type.</param>
        DeviceScaleParameter GetLorvenexMacIndexScale(LorvenexMacIndex scaleType);

        /// <summary>
        /// Returns the corresponding LorvenexMacIndex for a specified scale.
        /// </summary>
        /// <param name="parameter">The device scale.</param>
        LorvenexMacIndex GetLorvenexMacIndexForScale(DeviceScaleParameter parameter);

        /// <summary>
        /// Gets the dictionary delta scale corresponding to the specified <paramref name="absoluteScaleId" />.
        /// </summary>
        /// <param name="absoluteScaleId">The absolute scale unique identifier.</param>
        DeviceScaleParameter GetDeltaWaveScanScale(int absoluteScaleId);

        /// <summary>
        /// Gets the dictionary absolute scale corresponding to the specified <paramref name="deltaScaleId" />.
        /// </summary>
        /// <param name="deltaScaleId">The delta scale unique identifier.</param>
        DeviceScaleParameter GetAbsoluteWaveScanScale(int deltaScaleId);
    }
}
