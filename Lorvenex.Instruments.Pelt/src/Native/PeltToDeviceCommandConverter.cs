/*
 * Converts application measurement and standard models into the instrument's native Wv3 and Ca2
 * structures. ToDeviceMeasureSeries builds one Wv3 record per measure value. Each record gets the
 * layer settings from the standard facade and, when present, the waveform spectrum; the header
 * record count is set last. ToDeviceStandard and ToDeviceStandards wrap each standard in its
 * default individual facade and pass it to AddStandardToCa2, which appends one Ca2 record with
 * layers and guides. Guides come from the waveform spectra and caliper positions of reference
 * measurements; when none qualify, one guide built from the fixed dummySpectrum with evenly spaced
 * markers is used. No state is shared between calls except that static sample table.
 */
using Lorvenex.Data;
using Lorvenex.Data.Model;
using Lorvenex.Instruments.Pelt.Native.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Lorvenex.Data.NumberRange;

namespace Lorvenex.Instruments.Pelt.Native;

public static class PeltToDeviceCommandConverter
{
    /// <summary>
    /// Fixed fallback waveform with start value 2730 and resolution 150, read only when
    /// AddStandardToCa2 builds the default guide for a standard whose reference measurements have
    /// no waveform spectrum.
    /// </summary>
    private static Spectrum dummySpectrum = new global::Lorvenex.Data.Spectrum(0, new float[]
    {
            25,
            16,
            20,
            12,
            12,
            -4,
            -4,
            8,
            -4,
            24,
            20,
            12,
            4,
            -8,
            -4,
            4,
            8,
            -12,
            -12,
            -32,
            -48,
            -108,
            -160,
            -280,
            -432,
            -560,
            -640,
            -676,
            -556,
            -336,
            64,
            620,
            1352,
            1888,
            2044,
            2044,
            2044,
            1632,
            728,
            -252,
            -1256,
            -1960,
            -2048,
            -2048,
            -2048,
            -2048,
            -1332,
            -476,
            348,
            872,
            1156,
            1228,
            1116,
            940,
            696,
            468,
            216,
            24,
            -120,
            -220,
            -264,
            -284,
            -276,
            -216,
            -116,
            -56,
            28,
            80,
            136,
            144,
            172,
            152,
            92,
            44,
            -8,
            -72,
            -124,
            -164,
            -148,
            -128,
            -52,
            8,
            68,
            80,
            116,
            120,
            124,
            80,
            72,
            48,
            44,
            12,
            -4,
            -4,
            -28,
            -36,
            -44,
            -32,
            -68,
            -92,
            -92,
            -52,
            -56,
            -52,
            12,
            28,
            64,
            68,
            84,
            120,
            116,
            100,
            132,
            164,
            164,
            184,
            212,
            204,
            180,
            112,
            36,
            -48,
            -172,
            -300,
            -384,
            -444,
            -480,
            -456,
            -392,
            -288,
            -168,
            -60,
            76,
            152,
            200,
            260,
            284,
            264,
            240,
            192,
            152,
            108,
            92,
            44,
            20,
            4,
            -4,
            12,
            0,
            12,
            16,
            28,
            16,
            16,
            24,
            32,
            12,
            24,
            4,
            -4,
            -4,
            -8,
            -32,
            -16,
            -40,
            -60,
            -72,
            -72,
            -84,
            -84,
            -56,
            -32,
            20,
            56,
            96,
            136,
            180,
            220,
            236,
            240,
        216,
        180,
        152,
        108,
        112,
        92,
        100,
        136,
        160,
        184,
        212,
        200,
        204,
        144,
        36,
        -52,
            -196,
            -324,
            -452,
            -584,
            -668,
            -724,
            -704,
            -636,
            -556,
            -428,
            -264,
            -104,
            56,
            204,
            296,
            356,
            384,
            404,
            360,
            308,
            284,
            216,
            144,
            104,
            16,
            36,
            -4,
            -20,
            -32,
            -8,
            -12,
            8,
            28,
            24,
            32,
            52,
            24,
            24,
            36,
            28,
            44,
            28,
            24,
            44,
            44,
            52,
            48,
            48,
            56,
            32,
            40,
            24,
            20,
            24,
            16,
            4,
            4,
            8,
            12,
            8,
            -20,
            0,
            -4,
            -8,
            -4,
            4,
            -8,
            -4,
            4,
            -20,
            -12,
            16,
            0,
            4,
            0,
            16,
            28,
            28,
            48,
            36,
            52,
            32,
            68,
            40,
            56,
            56,
            80,
            60,
            48,
            44,
            20,
            20,
            4,
            0,
            -20,
            -24,
            -40,
            -44,
            -40,
            -32,
            -36,
            -56,
            -20,
            -24
    })
    { StartValue = 2730, Resolution = 150 };

    /// <summary>
    /// Records follow the order of measureValues, and an empty list yields no records and a record
    /// count of 0. The standard supplies the same layer list to every record, while the per-record
    /// values come from each measure value.
    /// </summary>
    public static Wv3 ToDeviceMeasureSeries(StandardFascade standard, List<MeasureValue> measureValues)
    {
        var measure = new Wv3();

        // The header version is a fixed constant and does not depend on the input.
        measure.Header.Version = 1066192077;
        foreach (var single in measureValues)
        {
            // Timebase and FirmwareVersion are constants here, and the pulser serial number comes
            // from a measure-value helper rather than a direct property.
            var peltwv3 = new Wv3Record
            {
                CheckZoneName = single.Name,
                Timestamp = single.TimestampWithOffset.LocalDateTime,
                GaugeSerialNumber = single.SerialNumber,
                PulserSerialNumber = single.GetPeltPulserSerialNumber(),
                Timebase = 15,
                FirmwareVersion = 805 //Firmware-Version
            };
            // Catalog numbers other than the four listed keep whatever GaugeModel the new record
            // already holds.
            peltwv3.GaugeModel = single.CatalogNumber switch
            {
                94000 => "PELT-uPts3",
                94002 => "PELT-uPts3H",
                94004 => "PELT-uPts5",
                94006 => "PELT-uPts5+",
                _ => peltwv3.GaugeModel
            };
            // 94200 sets only the product number and leaves the gauge model unchanged; any other
            // unlisted catalog number changes neither field.
            peltwv3.ProductNumber = single.CatalogNumber switch
            {
                94000 => 32,
                94002 => 32,
                94004 => 32,
                94006 => 32,
                94200 => 42,
                _ => peltwv3.ProductNumber
            };

            // Scale id 92 supplies the reading, so 23.47, for example, becomes 234.7 and then 234
            // below.
            ScaleValue? scaleValue = single.GetScaleValue(92);

            // A missing temperature reading becomes 0; otherwise the float is multiplied by 10 and
            // truncated toward zero by the short cast.
            peltwv3.TemperatureInTenthCelsius = scaleValue == null ? (short)0 : (short)(((DataValueFloat)scaleValue).Value * 10f);

            // The calibration serial number and job annotation are written empty rather than taken
            // from the measurement.
            peltwv3.CalibrationSerialNumber = string.Empty;

            peltwv3.JobAnnotation = string.Empty;

            // The index counts layer settings in order, so the n-th layer setting asks
            // GetPeltCaliper(n) for its caliper, and a missing caliper is written as -1.
            var peltLayerIndex = 0;
            foreach (var layer in standard.FilmThicknessSettings.LayerSettings.LayerSettings)
            {
                peltwv3.Layers.Add(new Wv3RecordLayer
                {
                    CoatingName = layer.ColorName,
                    CoatingVendorNumber = layer.Vendor,
                    CoatingCode = layer.Code,
                    Velocity = layer.Velocity,
                    Caliper = single.GetPeltCaliper(peltLayerIndex) ?? -1
                });
                peltLayerIndex++;
            }

            // A missing gain gives attenuation 0.
            peltwv3.Attenuation = (short)(single.GetPeltGain() ?? 0);

            // Without a waveform spectrum, the record keeps the default values of its waveform
            // fields.
            var spectrum = single.GetSpectrum(Id_PeltWaveFormSpectrum.Id);
            if (spectrum != null)
            {
                peltwv3.WaveFormData = spectrum.GetValues().Select(v => (short)v).ToList();
                peltwv3.Rwb = (int)spectrum.StartValue;
                peltwv3.Rwl = (int)spectrum.Resolution;
                // The delta is the resolution times 1e-9 spread over the sample count: resolution
                // 150 with 300 samples gives 150e-9 / 300 = 5e-10.
                peltwv3.WaveFormDelta = spectrum.Resolution * 0.000000001 / peltwv3.WaveFormData.Count;
            }

            measure.Records.Add(peltwv3);
        }
        // Set after the loop so the header count matches the records actually added.
        measure.Header.RecordCount = measure.Records.Count;
        return measure;
    }

    /// <summary>
    /// Only this single-standard path stores the standard's GUID on the container.
    /// </summary>
    public static Ca2 ToDeviceStandard(Standard standard)
    {
        var standardFascade = StandardFascade.GetDefaultIndividualFascade(standard);

        var ca2 = new Ca2
        {
            StandardGuid = standard.Guid
        };
        AddStandardToCa2(standardFascade, ca2);

        return ca2;
    }

    /// <summary>
    /// Appends one record per standard, in list order, to one shared container; StandardGuid keeps
    /// its default, and an empty list returns a container without records.
    /// </summary>
    public static Ca2 ToDeviceStandards(IList<Standard> standards)
    {
        var ca2 = new Ca2();
        foreach (var standard in standards)
        {
            var standardFascade = StandardFascade.GetDefaultIndividualFascade(standard);
            AddStandardToCa2(standardFascade, ca2);
        }

        return ca2;
    }

    /// <summary>
    /// Appends one record for the standard: header, its layers, then one guide per reference
    /// measurement with a waveform spectrum, or a single built-in guide when there are none.
    /// </summary>
    private static void AddStandardToCa2(StandardFascade standardFascade, Ca2 ca2)
    {
        var ca2Record = new Ca2Record();
        ca2Record.Header.Type = 1;
        // The record id is the standard name cut to at most 16 characters, so a 20-character name
        // keeps its first 16 and shorter names are used whole.
        ca2Record.Header.Id = standardFascade.Cursor.CurrentStandard.Name.Substring(0, Math.Min(16, standardFascade.Cursor.CurrentStandard.Name.Length));

        // Only the date part of the calibration expiration is kept; if the tolerance group yields
        // no source or no date, DateTime.MinValue is stored.
        ca2Record.Header.ExpirationDate = standardFascade.FilmThicknessSettings.ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource()?.GetPeltCalibrationExpirationDate()?.Date ?? DateTime.MinValue;
        // The record is added to the list before its layers and guides are filled, so everything
        // added below lands in the object already held by the container.
        ca2.Records.Add(ca2Record);

        // Layer order follows the layer settings, and the layer count later sets how many default
        // markers there are.
        foreach (var layer in standardFascade.FilmThicknessSettings.LayerSettings.LayerSettings)
        {
            var peltLayer = new Ca2RecordLayer(layer.ColorName, layer.Code, layer.Vendor, string.Empty, layer.Velocity);
            ca2Record.Layers.Add(peltLayer);
        }

        var toleranceGroup = standardFascade.FilmThicknessSettings.ValueSettings.DefaultToleranceGroup;
        // Each data measure value of the default tolerance group is a candidate reference
        // measurement for one guide.
        var values = toleranceGroup.DataMeasureValues.ToList();

        foreach (var value in values)
        {


            var ca2RecordGuide = new Ca2RecordGuide();

            // A reference measurement without a waveform spectrum adds no guide.
            var spectrum = value.GetSpectrum(Id_PeltWaveFormSpectrum.Id);
            if (spectrum == null)
            {
                continue;
            }

            ca2RecordGuide.WaveFormData = spectrum.GetValues().Select(v => (short)v).ToList();
            ca2RecordGuide.DeltaInSeconds = spectrum.Resolution * 0.000000001 / ca2RecordGuide.WaveFormData.Count;
            // Timebase is the resolution divided by 10 and truncated to short, so 150 gives 15.
            ca2RecordGuide.Timebase = (short)(spectrum.Resolution / 10);

            var markers = ca2Record.Layers
                .Select(l => ((int)l.Velocity))
                .Zip(GetThicknessValues(value),
                    (velocity, thickness) => (velocity, thickness)).ToList();

            var calipers = value.GetPeltCalipers().ToList();

            // The guide markers are the measurement's caliper positions, one marker per caliper,
            // in the order returned.
            ca2RecordGuide.Markers = calipers
                .Select(c => new Ca2RecordGuideMarker { MarkerPos = c }).ToList();
            ca2Record.Guides.Add(ca2RecordGuide);
        }

        // Checked after the loop: the default guide is added only when no reference measurement
        // produced a guide.
        if (ca2Record.Guides.Count == 0)
        {
            var ca2RecordGuideDefault = new Ca2RecordGuide();

            ca2RecordGuideDefault.WaveFormData = dummySpectrum.GetValues().Select(v => (short)v).ToList();
            ca2RecordGuideDefault.DeltaInSeconds = dummySpectrum.Resolution * 0.000000001 / ca2RecordGuideDefault.WaveFormData.Count;
            // With the fixed table's resolution of 150, this timebase is 150 / 10 = 15.
            ca2RecordGuideDefault.Timebase = (short)(dummySpectrum.Resolution / 10);

            ca2RecordGuideDefault.Markers = new List<Ca2RecordGuideMarker>();

            // Markers split the waveform evenly into as many segments as there are layers, using
            // integer division: 3 layers over 300 samples give markers at 100 and 200, and one
            // layer or none gives no markers.
            for (int i = 0; i < ca2Record.Layers.Count - 1; i++)
            {
                ca2RecordGuideDefault.Markers.Add(new Ca2RecordGuideMarker { MarkerPos = ((i + 1) * ca2RecordGuideDefault.WaveFormData.Count / ca2Record.Layers.Count) });
            }

            ca2Record.Guides.Add(ca2RecordGuideDefault);
        }
    }

    /// <summary>
    /// Yields a leading 0, then for each non-total mil scale id in ascending key order its float
    /// value, or 0 when absent, then a trailing 0. The sequence therefore has two more items than
    /// the selected ids, and missing values keep their positions instead of being skipped.
    /// </summary>
    private static IEnumerable<double> GetThicknessValues(MeasureValue measureValue)
    {
        yield return 0; // all markers minus start
        foreach (int numberRange in FilmThicknessMilScaleIds
            .OrderBy(m => m.Key)
            .Where(s => s.Key != Id_FilmThicknessTotalMil.Id)
            .Select(v => v.Key))
        {
            var scaleValue = measureValue.GetScaleValue(numberRange);
            yield return scaleValue != null
                ? ((DataValueFloat)scaleValue).Value
                : 0;
        }
        yield return 0; // all markers
    }
}
