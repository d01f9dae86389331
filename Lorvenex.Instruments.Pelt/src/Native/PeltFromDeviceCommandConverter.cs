/*
 * Converts parsed device files into the data model: a ca2 calibration guide becomes a Standard,
 * and a wv3 waveform file becomes a MeasureSeries with one MeasureValue per record. ToStandard
 * first adds one layer setting per ca2 layer. It then turns each guide into a reference value
 * through ToMeasureValue, which reads those layer settings back, so the layers must exist before
 * the guides are converted. ToMeasureSeries builds values from records that carry a nonzero
 * waveform and calls RecalculateMeasureValues to put each layer's thickness on the scale of the
 * matching layer setting in the given standard. Thicknesses are kept in mils, with a micrometre
 * copy, 25.4 times larger, at the next scale id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Math.Pelt;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.FilmThickness;
using Lorvenex.Instruments.Pelt.DeviceService;
using Lorvenex.Instruments.Pelt.Native.Parser;
using MeasureSeries = Lorvenex.Data.MeasureSeries;
using MeasureValue = Lorvenex.Data.MeasureValue;
using NumberRange = Lorvenex.Data.NumberRange;
using Spectrum = Lorvenex.Data.Spectrum;
using Standard = Lorvenex.Data.Standard;

namespace Lorvenex.Instruments.Pelt.Native
{
    /// <summary>
    /// Transform a parsed <see name="PeltCommand"/> response into a <see cref="Data.Model.Standard"/>
    /// </summary>
    public static class PeltFromDeviceCommandConverter
    {
        /// <summary>
        /// Transform a <see name="GetCalibrationGuide"/> response into a <see cref="Data.Model.Standard"/>
        /// </summary>
        public static Standard ToStandard(string name, Ca2 ca2)
        {
            var standardId = ca2.StandardGuid;

            var standardFascade = StandardFascade.GetDefaultIndividualFascade(
                    StandardOperations.CreateDefaultIndividualStandard(name, DeviceFamily.DefaultFamilies));
            standardFascade.Cursor.CurrentStandard.Guid = standardId;
            standardFascade.Cursor.CurrentStandard.Name = name;

            // More than one record is rejected here, and an empty list makes First throw
            // InvalidOperationException, so exactly one record is accepted.
            if (ca2.Records.Count > 1) throw new InvalidOperationException("We only support one standard per ca2 file.");
            var calibrationGuideRecord = ca2.Records.First();

            // Layer settings are added in record order, and ToMeasureValue later pairs them by
            // position with the guide's markers.
            foreach (var layer in calibrationGuideRecord.Layers)
            {
                var loopLayer = standardFascade.FilmThicknessSettings.LayerSettings.AddLayerSetting();

                loopLayer.ColorName = layer.CoatingName;
                loopLayer.Vendor = layer.CoatingVendorNumber;
                loopLayer.Code = layer.CoatingCode;
                loopLayer.Velocity = layer.Velocity;
            }

            // Each guide becomes one value in the default tolerance group, named from the fascade
            // name plus its index: a fascade named "Blue" gives "BlueGuide0", "BlueGuide1".
            for (int i = 0; i < calibrationGuideRecord.Guides.Count; i++)
            {
                var guide = calibrationGuideRecord.Guides[i];

                standardFascade.FilmThicknessSettings.ValueSettings.DefaultToleranceGroup.AddMeasureValue(
                    ToMeasureValue($"{standardFascade.Name}Guide{i}", standardFascade, guide, calibrationGuideRecord.Header.ExpirationDate));
            }

            return standardFascade.Cursor.CurrentStandard;
        }

        public static void RecalculateMeasureValues(MeasureValue measureValue, Wv3Record mv3Record, Standard standard)
        {
            List<FilmThicknessLayerSettingFascade> layers = StandardFascade.GetDefaultIndividualFascade(standard).FilmThicknessSettings.LayerSettings.LayerSettings.ToList();

            // All film thickness scales are cleared first, so a recalculation leaves no values
            // behind from layers that no longer match.
            foreach (int scaleId in NumberRange.FilmThicknessScaleIds.Keys)
            {
                measureValue.RemoveScaleValue(scaleId);
            }

            // Display positions start at 1 and advance for every record layer, matched or not, so
            // positions follow the order of the record's layers.
            var layerIndex = 1;
            var thicknessMil = 0d;
            foreach (var mv3RecordLayer in mv3Record.Layers)
            {
                // A layer matches on colour name, code and a velocity within 1e-6; the vendor is
                // not compared, and the first matching setting wins.
                var matchingStandardLayerSetting = layers.FirstOrDefault(
                    l => l.ColorName == mv3RecordLayer.CoatingName
                    && l.Code == mv3RecordLayer.CoatingCode
                    && Math.Abs(l.Velocity - mv3RecordLayer.Velocity) < 1e-6);

                // The total includes every record layer, even one with no matching setting or no
                // scale.
                thicknessMil += mv3RecordLayer.Thickness;

                if (matchingStandardLayerSetting is object)
                {
                    if (matchingStandardLayerSetting.Scale is object)
                    {
                        var scaleMil = matchingStandardLayerSetting.Scale.Value;
                        var milScaleValue = measureValue.GetOrCreateScaleValue(scaleMil);
                        milScaleValue.Value = mv3RecordLayer.Thickness;
                        milScaleValue.DisplayPosition = layerIndex;

                        // The micrometre value sits at the mil scale id plus one: 1.5 mil gives
                        // 38.1.
                        var micScaleValue = measureValue.GetOrCreateScaleValue(scaleMil + 1);
                        micScaleValue.Value = mv3RecordLayer.Thickness * 25.4f;
                        micScaleValue.DisplayPosition = layerIndex;
                    }
                }

                layerIndex++;
            }

            // The totals take the position after the last layer: with three record layers, both
            // totals get position 4.
            var sumMilScaleValue = measureValue.GetOrCreateScaleValue(NumberRange.Id_FilmThicknessTotalMil.Id);
            sumMilScaleValue.Value = (float)thicknessMil;
            sumMilScaleValue.DisplayPosition = layerIndex;

            var sumMicScaleValue = measureValue.GetOrCreateScaleValue(NumberRange.Id_FilmThicknessTotalMic.Id);
            sumMicScaleValue.Value = (float)thicknessMil * 25.4f;
            sumMicScaleValue.DisplayPosition = layerIndex;
        }

        /// <summary>
        /// Transforms a wav3 file into an absolut Standard.
        /// </summary>
        internal static Standard ToAbsolutStandard(string name, DeviceService.DeviceService.PeltInstrumentInfo instrumentInfo, Wv3 mv3)
        {
            var standardFascade = StandardFascade.GetDefaultIndividualFascade(
                StandardOperations.CreateDefaultIndividualStandard(name, new[] { DeviceFamily.FilmThicknessFamily }));
            standardFascade.Cursor.CurrentStandard.Name = "Absolut";

            return standardFascade.Cursor.CurrentStandard;
        }

        /// <summary>
        /// Transforms a wav3 file into a measure series.
        /// </summary>
        internal static MeasureSeries ToMeasureSeries(string name, Wv3 mv3, DeviceService.DeviceService.PeltInstrumentInfo instrumentInfo, Standard standard)
        {
            var validSeries = new MeasureSeries(Guid.NewGuid());
            validSeries.SetDeviceSerialNumber(instrumentInfo.SerialNo);

            DateTimeOffset start = DateTimeOffset.MaxValue;
            DateTimeOffset stop = DateTimeOffset.MinValue;
            // Records whose waveform is empty or all zeros are skipped, because Any is false for
            // both.
            foreach (var record in
                mv3.Records
                    .Where(r => r.WaveFormData.Any(l => l != 0)))
            {
                var measureValue = new MeasureValue(Guid.NewGuid());
                measureValue.TimestampWithOffset = record.Timestamp;

                // Only the latest timestamp is used afterwards, as the series' LastModified; with
                // no kept records it stays DateTimeOffset.MinValue.
                if (measureValue.TimestampWithOffset < start) start = measureValue.TimestampWithOffset;
                if (measureValue.TimestampWithOffset > stop) stop = measureValue.TimestampWithOffset;

                measureValue.Name = record.CheckZoneName;

                measureValue.SerialNumber = instrumentInfo.SerialNo;
                measureValue.SetPeltPulserSerialNumber(record.PulserSerialNumber);

                //special if you upgraded before 3G instruments to 3G
                if (record.ProductNumber == 32)
                {
                    measureValue.CatalogNumber = record.GaugeModel switch
                    {
                        "PELT-uPts3" => 94000,
                        "uPts3" => 94000,
                        "PELT-uPts3H" => 94002,
                        "uPts3H" => 94002,
                        "PELT-uPts5" => 94004,
                        "uPts5" => 94004,
                        "PELT-uPts5+" => 94006,
                        "uPts5+" => 94006,
                        _ => throw new InvalidOperationException("Unknown PELT model " + record.GaugeModel),
                    };
                }
                else if (record.ProductNumber == 42)
                {
                    measureValue.CatalogNumber = 94_200; // IdPeltOptix Gauge
                }

                // A reading of zero is treated as absent; otherwise tenths are divided by 10 (235
                // gives 23.5) and stored on scale 92.
                if (record.TemperatureInTenthCelsius != 0)
                {
                    var temperatureScaleValue = measureValue.GetOrCreateScaleValue(92);
                    temperatureScaleValue.Value = record.TemperatureInTenthCelsius / 10f;
                }

                // Which layer scales get filled depends on the layer settings of the standard
                // passed in.
                RecalculateMeasureValues(measureValue, record, standard);

                // Only positive calipers are kept, in layer order.
                measureValue.SetPeltCalipers(
                    record.Layers
                        .Where(l => l.Caliper > 0)
                        .Select(l => l.Caliper)
                        .ToList());

                measureValue.SetPeltGain(record.Attenuation);

                var startValue = record.Rwb;
                var resolution = record.Rwl;
                // The samples are widened to float, with the spectrum's start and resolution taken
                // from the record's Rwb and Rwl.
                var spectrum = new Spectrum(NumberRange.Id_PeltWaveFormSpectrum.Id, record.WaveFormData.Select(s => (float)s).ToArray())
                {
                    StartValue = startValue,
                    Resolution = resolution,
                };
                measureValue.AddSpectrum(spectrum);

                validSeries.Items.Add(measureValue);
            }

            validSeries.LastModified = stop;
            validSeries.SetParameterValue(5, name);

            return validSeries;
        }

        /// <summary>
        /// Builds one reference value from a ca2 guide. It pairs the fascade's layer velocities
        /// with the guide's markers, has PeltMath compute per-layer thicknesses in mils from the
        /// guide waveform, and stores them on the layers' scales along with totals and calipers.
        /// </summary>
        private static MeasureValue ToMeasureValue(string name, StandardFascade standardFascade, Native.Parser.Ca2RecordGuide ca2Guide, DateTime calibrationExpirationDate)
        {
            var mv = new MeasureValue(Guid.NewGuid())
            {
                Name = name,
            };

            // A default DateTime stands for no expiration date, and then none is set.
            if (calibrationExpirationDate != default)
                mv.SetPeltCalibrationExpirationDate(calibrationExpirationDate);

            var layers = standardFascade.FilmThicknessSettings.LayerSettings.LayerSettings.ToList();

            var spectrum = new Spectrum(NumberRange.Id_PeltWaveFormSpectrum.Id, ca2Guide.WaveFormData.Select(s => (float)s))
            {
                // The resolution is the number of samples, unlike wv3 spectra, which take it from
                // the record.
                Resolution = ca2Guide.WaveFormData.Count,
            };

            // The cast truncates velocities toward zero, so 2.9 becomes 2. Zip stops at the
            // shorter sequence, so markers or layers beyond the other's count are left out of the
            // calculation.
            var velocities = layers.Select(s => s.Velocity).Select(v => (int)v).ToArray();
            var thicknessInMils = PeltMath.Instance.CalculatePeltThickness(velocities.Zip(ca2Guide.Markers, (velocity, marker) => (marker.MarkerPos, velocity)).ToList(), spectrum, true, true, false).ToArray();

            // Only inner indices get per-layer scales: with 4 markers, i takes 1 and 2, and the
            // same index selects both the layer and its thickness.
            for (int i = 1; i < ca2Guide.Markers.Count - 1; i++)
            {
                var l = layers[i];

                if (l.Scale is not null)
                {
                    mv.GetOrCreateScaleValue(l.Scale.Value).Value = (float)thicknessInMils[i];
                    mv.GetOrCreateScaleValue(l.Scale.Value + 1).Value = (float)thicknessInMils[i] * 25.4f;   //to mic
                }
            }

            // The totals sum every computed thickness, including the first and last entries, which
            // get no per-layer scale.
            mv.GetOrCreateScaleValue(NumberRange.Id_FilmThicknessTotalMil.Id)
              .Value = (float)thicknessInMils.Sum();
            mv.GetOrCreateScaleValue(NumberRange.Id_FilmThicknessTotalMic.Id)
              .Value = (float)thicknessInMils.Sum() * 25.4f;

            // All marker positions become calipers, with no filter on positive values as in the
            // wv3 path.
            mv.SetPeltCalipers(ca2Guide.Markers.Select(m => m.MarkerPos).ToList());
            mv.AddSpectrum(spectrum);

            return mv;
        }
    }
}
