/*
 * Decides whether a device scale parameter counts as a base WaveScan scale.
 */
namespace Lorvenex.Data.Common
{
    public static class DeviceScaleParameterExtension
    {

        public static bool IsBaseWaveScanScale(this DeviceScaleParameter deviceScaleParameter)
        {
            // A null parameter gives false; a WaveScan value qualifies when it needs no reference
            // or is the exact WaveScanAOP or WaveScandOP instance.
            return deviceScaleParameter?.Value == ScaleMeasureValue.WaveScan
                && (
                       !deviceScaleParameter.NeedsReference
                    || ReferenceEquals(deviceScaleParameter, PhysicalDeviceDictionary.WaveScanAOP)
                    || ReferenceEquals(deviceScaleParameter, PhysicalDeviceDictionary.WaveScandOP)
                );
        }
    }
}
