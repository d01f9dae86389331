/*
 * Resolves a scale value to a device scale parameter: by dictionary lookup when it has an id,
 * otherwise as a new parameter named after it with Value GL.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Services
{
    public static class IPhysicalDeviceDictionaryExtension
    {
        public static DeviceScaleParameter GetDeviceScale(this IPhysicalDeviceDictionary deviceDictionary, ScaleValue scaleValue)
        {
            if (scaleValue.Id.HasValue) return deviceDictionary.GetDeviceScale(scaleValue.Id.Value);

            return new DeviceScaleParameter(scaleValue.Name)
            {
                Value = ScaleMeasureValue.GL,
                ShortName = scaleValue.Name
            };
        }
    }
}
