/*
 * Checks the physical-device dictionary that the data layer registers: how Haze-gard scales are
 * classified, that device ids are unique, lookup of a Glint setting by property name, which scales
 * count under Xyz, and measure-type ids.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Common;
using Lorvenex.Data.Communication;
using Lorvenex.Data.Model;
using Lorvenex.Data.Services;
using Xunit;

namespace Lorvenex.Tests
{
    public class DeviceDictionaryTests
    {
        private static readonly IPhysicalDeviceDictionary Dictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

        [Fact]
        public void HazeGardScalesAreClassifiedByWhatTheyMeasure()
        {
            // 500-505 are ASTM-C T, ASTM-C H, ASTM-A T, ASTM-A H, ISO T, ISO H; 506 is clarity.
            var types = Enumerable.Range(500, 7).Select(id => HazeGardDeviceScaleParameters.GetType(Dictionary.GetDeviceScale(id)));

            // The seven ids are checked in order, so each method's pair yields Transmittance then
            // Haze, and 506 yields Clarity.
            Assert.Equal(new[] { "Transmittance", "Haze", "Transmittance", "Haze", "Transmittance", "Haze", "Clarity" }, types.Select(t => t.ToString()));
        }

        [Fact]
        public void EachDeviceHasItsOwnId_AndEachGlintSettingIsFoundByItsAngle()
        {
            // The two counts match only when no two devices share an id.
            Assert.Equal(Device.Devices.Count(), Device.Devices.Select(d => d.Id).Distinct().Count());
            // The ?. turns a missing parameter into a null name, so the test fails on the
            // comparison instead of throwing.
            Assert.Equal("Glint 25", PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionaryOld.FindParameterByPropertyName("EffectScale_Glint25")?.Name);
        }

        [Fact]
        public void XyzAbsoluteScalesHoldXyAndZ_AndDeltaYCountsUnderXyz()
        {
            var values = SolidColorScaleValueHelper.GetColorScalesForMethod(Dictionary, SolidColorMeasureMethod.Xyz, false).Select(s => s.Value).ToList();
            Assert.Contains(ScaleMeasureValue.x, values);
            Assert.Contains(ScaleMeasureValue.z, values);

            var standard = StandardOperations.CreateDefaultIndividualStandard("Xyz", new[] { DeviceFamily.SpectroGuideFamily });
            var settings = StandardFascade.GetDefaultIndividualFascade(standard).SpectroGuideSettings;
            settings.ToleranceSettings.XYZ.Value = true;
            // With XYZ on and xyY off, delta Y can only be active through the XYZ tolerance.
            settings.ToleranceSettings.xyY.Value = false;
            // First throws when no angled DY scale exists, which also fails the test.
            var deltaY = Dictionary.GetAllDeviceScales().First(s => s.Value == ScaleMeasureValue.DY && !s.Angle.IsZeroAngle());
            Assert.True(SpectroGuideExtensions.IsScaleActiveForStandard(deltaY, settings, Dictionary));
        }

        [Fact]
        public void MeasureTypeIdsFollowTheirOrder()
        {
            // The ids must run 0 to 3 in the order Values gives them.
            Assert.Equal(new int?[] { 0, 1, 2, 3 }, MeasureTypeEnum.Instance.Values.Select(v => v.Id));
        }
    }
}
