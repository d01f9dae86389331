/*
 * Checks the standards model and Pelt math. A film-thickness standard with two layers is
 * serialised to a string, parsed back, and compared layer by layer. For two device families,
 * switching the Xyz S-factor editing on and off must end cleanly. CalculatePeltThickness turns
 * marker pairs on a synthetic waveform into layer thicknesses in mils.
 */
using Lorvenex.Data;
using Lorvenex.Data.Math.Pelt;
using Lorvenex.Data.Model;
using Xunit;

namespace Lorvenex.Tests
{
    public class FilmThicknessStandardTests
    {
        [Fact]
        public void FilmThicknessStandard_WrittenAndReadBack_KeepsItsLayers()
        {
            // Only the film-thickness family is given, so the default fascade has
            // FilmThicknessSettings to fill.
            var standard = StandardOperations.CreateDefaultIndividualStandard("Bumper", new[] { DeviceFamily.FilmThicknessFamily });
            var layers = StandardFascade.GetDefaultIndividualFascade(standard).FilmThicknessSettings.LayerSettings;
            var primer = layers.AddLayerSetting();
            primer.ColorName = "Primer";
            primer.Code = "P-7";
            primer.Vendor = "V1";
            primer.Velocity = 2100;
            var clear = layers.AddLayerSetting();
            clear.ColorName = "Clear";
            clear.Velocity = 2450;
            // The scale is stored as a number-range id, and that id is what must come back.
            clear.Scale = NumberRange.Id_FilmThicknessCC1Mil.Id;

            // The assertions below inspect only the parsed copy, so everything they check has gone
            // through StandardAsString and StandardFromString.
            var read = StandardOperations.StandardFromString(StandardOperations.StandardAsString(standard));

            var readLayers = StandardFascade.GetDefaultIndividualFascade(read).FilmThicknessSettings.LayerSettings.LayerSettings.ToList();
            Assert.Equal("Bumper", read.Name);
            Assert.Equal(new[] { "Primer", "Clear" }, readLayers.Select(l => l.ColorName));
            // Velocity is a float, so 2100 comes back as 2100f.
            Assert.Equal(("P-7", "V1", 2100f), (readLayers[0].Code, readLayers[0].Vendor, readLayers[0].Velocity));
            Assert.Equal(2450f, readLayers[1].Velocity);
            Assert.Equal(NumberRange.Id_FilmThicknessCC1Mil.Id, readLayers[1].Scale);
        }

        [Fact]
        public void Spectro2ProfilerXyzSFactorsEdit_EndsWithoutError()
        {
            var standard = StandardOperations.CreateDefaultIndividualStandard("Xyz", new[] { DeviceFamily.SpectroProfilerFamily });
            var settings = StandardFascade.GetDefaultIndividualFascade(standard).Spectro2ProfilerSettings;
            // The tolerance method is set to Xyz before SFactorsSettings is read; the test passes
            // if neither IsEdit assignment throws.
            settings.ToleranceMethode.Value = SpectroGuideToleranceMethodeEnum.Xyz;
            var sFactors = settings.ToleranceSettings.SFactorsSettings;

            sFactors.IsEdit = true;
            sFactors.IsEdit = false;

            Assert.False(sFactors.IsEdit);
        }

        [Fact]
        public void SpectroGuideXyzSFactorsEdit_EndsWithoutError()
        {
            var standard = StandardOperations.CreateDefaultIndividualStandard("Xyz", new[] { DeviceFamily.SpectroGuideFamily });
            var settings = StandardFascade.GetDefaultIndividualFascade(standard).SpectroGuideSettings;
            settings.ToleranceMethode.Value = SpectroGuideToleranceMethodeEnum.Xyz;
            var sFactors = settings.ToleranceSettings.SFactorsSettings;

            sFactors.IsEdit = true;
            sFactors.IsEdit = false;

            Assert.False(sFactors.IsEdit);
        }

        [Fact]
        public void PeltThickness_IsHalfTheEchoPathOfEachLayer()
        {
            // 100 samples over 100 ns: 1 ns a sample. 2540 m/s over 20 ns, halved: 25.4 µm = 1 mil.
            var waveform = new Spectrum(NumberRange.Id_PeltWaveFormSpectrum.Id, new float[100]) { Resolution = 100 };
            // Each pair is a sample index and the velocity for the span ending there. The third is
            // 40 samples after the second: 1270 m/s × 40 ns = 50.8 µm, halved 25.4 µm, also 1 mil.
            // The first marker has no span before it and gives 0.
            var markers = new List<(int, int)> { (10, 0), (30, 2540), (70, 1270) };

            var mils = PeltMath.Instance.CalculatePeltThickness(markers, waveform, true, true, false).ToArray();

            // Rounding to six places absorbs float error from the velocity and time arithmetic.
            Assert.Equal(new[] { 0d, 1d, 1d }, mils.Select(m => System.Math.Round(m, 6)));
        }
    }
}
