/*
 * Computes appearance scale values for measurements from stored camera images, derives differences
 * against a reference measurement, and grades the stored values against tolerances. Image data
 * comes from a file repository through InitializeCameraDataInternal, which turns each file's
 * payload into float arrays. It then goes into one of four native analyses, chosen by the
 * standard's appearance method, and the native results are mapped onto the requested scale types.
 * CalculateAppearanceValuesWithSamples runs this per sample and then stores averages, spread and
 * deltas on the parent measurement, so the per-sample values must exist before the aggregate step.
 * SetMeasureStates later reads the stored values, grades each appearance scale against its
 * horizontal tolerance and rolls the grades up into measure and series states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.Spectro2Profiler;
using Lorvenex.Data.Services;
using Lorvenex.Data.Math.SpectroProfiler.Native;
using Lorvenex.Logging;

namespace Lorvenex.Data.Math.SpectroProfiler
{
    /// <summary>
    /// Single shared instance: the static constructor builds it once, and the private constructor
    /// keeps callers from creating more.
    /// </summary>
    public class AppearanceMath
    {
        public static AppearanceMath Instance { get; }

        private ILorvenexLogger Logger { get; }

        static AppearanceMath() { Instance = new AppearanceMath(); }

        private AppearanceMath()
        {
            this.Logger = LoggerManager.CreateLogger(this.GetType());
        }


        /// <summary>
        /// Fills each sample of measurement with absolute values for the given scale types and,
        /// when a reference is given, with deltas against it. It then writes the per-type average,
        /// max, min and spread of the sample values onto measurement itself, and finally the delta
        /// of that average. A null type list throws before anything is touched.
        /// </summary>
        public void CalculateAppearanceValuesWithSamples(StandardFascade standard, MeasureValue measurement, MeasureValue reference, IAppearanceFileRepository fileRepository, IList<Spectro2ProfilerAppearanceScaleType> scaleTypesToRecalculate)
        {
            if (scaleTypesToRecalculate == null) { throw new ArgumentNullException(nameof(scaleTypesToRecalculate)); }

            var deviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            // Per-sample pass. Absolute values are stored before the deltas because
            // GetDifferenceValues reads them back from the sample.
            foreach (var sampleMeasurement in measurement.GetMeasurementsFromSample())
            {
                foreach (var absolutScale in Instance.GetAbsolutValues(standard, sampleMeasurement, fileRepository, scaleTypesToRecalculate))
                {
                    sampleMeasurement.ReplaceScaleValue(absolutScale);
                }

                if (reference != null)
                {
                    // Deltas are taken against the whole reference measurement, not a matching
                    // sample of it. These sample deltas are read back later to give the parent
                    // delta its max, min and spread.
                    foreach (var differenceScale in GetDifferenceValues(standard, reference, sampleMeasurement, scaleTypesToRecalculate))
                    {
                        sampleMeasurement.ReplaceScaleValue(differenceScale);
                    }
                }
            }


            // Aggregate pass: for each requested type, reads the absolute scale value back from
            // every sample.
            foreach (var type in scaleTypesToRecalculate)
            {
                var absolutScale = deviceDictionary.GetAppearanceScale(type, false);

                // A sample lacking the scale contributes NaN, which makes the average NaN.
                // Average, Max and Min throw on an empty sequence, so measurement needs at least
                // one sample.
                List<float> values = measurement.GetMeasurementsFromSample().Select(m => m.GetScaleValue(absolutScale.Id)?.Value ?? float.NaN).ToList();

                var averageScale = new ScaleValue(absolutScale.Id)
                {
                    Value = values.Average()
                };

                averageScale.MaxValue = values.Max();
                averageScale.MinValue = values.Min();
                // Spread is set only for two or more samples. For example, one sample of 4.2 gives
                // average, max and min of 4.2 and sets no StdDev.
                if (values.Count > 1)
                    averageScale.StdDev = values.StdDev();

                measurement.ReplaceScaleValue(averageScale);
            }

            if (reference != null)
            {
                // Delta of the averaged value. Value is the parent average minus the reference,
                // but max, min and spread are overwritten with those of the per-sample deltas
                // stored in the first pass. That pass therefore has to run with the same
                // reference.
                foreach (var scaleValue in Instance.GetDifferenceValues(standard, reference, measurement, scaleTypesToRecalculate))
                {
                    var values = measurement.GetMeasurementsFromSample().Select(m => m.GetScaleValue(scaleValue.Id.Value)?.Value ?? Single.NaN).ToList();

                    scaleValue.MaxValue = values.Max();
                    scaleValue.MinValue = values.Min();
                    if (values.Count > 1)
                        scaleValue.StdDev = values.StdDev();

                    measurement.ReplaceScaleValue(scaleValue);

                }

            }


        }

        /// <summary>
        /// Refreshes only the parent measurement's deltas from values already stored on it and on
        /// its samples; no camera data is read. Without a reference, the delta scales of the listed
        /// types are removed from measurement instead.
        /// </summary>
        public void RecalculateDeltaValues(StandardFascade standard, MeasureValue measurement, MeasureValue reference, IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypesToRecalculate)
        {

            if (reference == null)
            {
                // The true flag selects a type's difference scale, as GetDifferenceValues also
                // uses it.
                foreach (var deltaScaleId in scaleTypesToRecalculate.Select(s => PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAppearanceScale(s, true)))
                {
                    measurement.RemoveScaleValue(deltaScaleId.Id);
                }
                return;
            }

            foreach (var scaleValue in Instance.GetDifferenceValues(standard, reference, measurement, scaleTypesToRecalculate))
            {
                // Max, min and spread come from the delta values already stored on each sample; a
                // sample without one contributes NaN.
                var values = measurement.GetMeasurementsFromSample().Select(m => m.GetScaleValue(scaleValue.Id.Value)?.Value ?? Single.NaN).ToList();

                scaleValue.MaxValue = values.Max();
                scaleValue.MinValue = values.Min();
                if (values.Count > 1)
                    scaleValue.StdDev = values.StdDev();

                measurement.ReplaceScaleValue(scaleValue);

            }
        }

        /// <summary>
        /// Convenience overload that requests every scale available for the standard's configured
        /// appearance method.
        /// </summary>
        public List<ScaleValue> GetAbsolutValues(StandardFascade standard, MeasureValue measurement, IAppearanceFileRepository fileRepository)
        {
            var method = (AppearanceMethod)standard.Spectro2ProfilerSettings.AppearanceMethod.Value.EnumValue.Value;
            return GetAbsolutValues(standard, measurement, fileRepository, Spectro2ProfilerAppearanceScaleTypeHelper.AvailableAppearanceScales(method));
        }


        /// <summary>
        /// Loads both camera images for measurement and runs the native analysis selected by the
        /// standard's appearance method. The result is mapped onto scaleTypes, one ScaleValue per
        /// type in the same order. Returns an empty list when no camera file exists or the native
        /// call fails; an unknown method throws.
        /// </summary>
        public List<ScaleValue> GetAbsolutValues(StandardFascade standard, MeasureValue measurement,
            IAppearanceFileRepository fileRepository, IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes)
        {
            var setting = standard.Spectro2ProfilerSettings;
            var method = (AppearanceMethod)setting.AppearanceMethod.Value.EnumValue.Value;
            // A null repository makes the loader read the files from the measurement itself.
            var cameraData = InitializeCameraData(measurement, fileRepository);

            if (cameraData == null)
            {
                return new List<ScaleValue>();
            }
	
			switch (method)
			{
				case AppearanceMethod.LeatherLike:
					// The ?.Item1 turns a failed native call into a null result, which the
					// matching RetrieveScaleValues overload answers with no values.
					return RetrieveScaleValues(scaleTypes, AnalyzeLeather(cameraData, new LeatherParameters()
						{
							filterOffset = setting.FilterOffset.Value,
							hillSizeThreshold = setting.HillSizeThreshold.Value,
							plateauOffset = setting.PlateauOffset.Value,
							reflectivityContrastThreshold = setting.ReflectivityContrastThreshold.Value	
						})?.Item1).ToList();
				case AppearanceMethod.Fine:
					// The thickness passed is a sixteenth of the image height, e.g. 32 for a
					// height of 512. No standard settings are used for this method.
					return RetrieveScaleValues(scaleTypes, AnalyzeFine(cameraData, new FineParameters(new Thickness(cameraData.Height / 16)))?.Item1).ToList();
				case AppearanceMethod.CoarsePaint:
					return RetrieveScaleValues(scaleTypes, AnalyzePowderCoat(cameraData, new PowderCoatParameters()	
					{
						filterOffset = setting.FilterOffset.Value,
						plateauOffset = setting.PlateauOffset.Value
					})?.Item1).ToList();
				case AppearanceMethod.Indicatrix:
					return RetrieveScaleValues(scaleTypes, AnalyzeIndicatrix(cameraData, new IndicatrixParameters(new Thickness(0)))?.Item1).ToList();
				default:
					// Only these four methods have an analysis; any other configured value throws.
					throw new ArgumentOutOfRangeException();
			}
        }

        /// <summary>
        /// Runs the same analysis as GetAbsolutValues but returns its visualisation instead of
        /// scale values. Missing or empty image data yields an empty VisualisationResults, while a
        /// failed native call yields null, so callers must handle both.
        /// </summary>
        public VisualisationResults GetVisualizations(StandardFascade standard, MeasureValue measurement,
            IAppearanceFileRepository fileRepository)
        {
            var setting = standard.Spectro2ProfilerSettings;
            var method = (AppearanceMethod)setting.AppearanceMethod.Value.EnumValue.Value;
            var cameraData = InitializeCameraData(measurement, fileRepository);

            // Stricter than GetAbsolutValues: both arrays must be non-empty, because the loader
            // leaves an image whose stream is missing as a zero-length array.
            if (cameraData == null || cameraData.Topography.Length == 0 || cameraData.Reflectivity.Length == 0)
            {
                return new VisualisationResults();
            }

            switch (method)
            {
                case AppearanceMethod.LeatherLike:
                    return AnalyzeLeather(cameraData, new LeatherParameters()
                    {
                        filterOffset = setting.FilterOffset.Value,
                        hillSizeThreshold = setting.HillSizeThreshold.Value,
                        plateauOffset = setting.PlateauOffset.Value,
                        reflectivityContrastThreshold = setting.ReflectivityContrastThreshold.Value
                    })?.Item2;
                case AppearanceMethod.Fine:
                    return AnalyzeFine(cameraData, new FineParameters(new Thickness(cameraData.Height / 16)))?.Item2;
                case AppearanceMethod.CoarsePaint:
                    return AnalyzePowderCoat(cameraData, new PowderCoatParameters()
                    {
                        filterOffset = setting.FilterOffset.Value,
                        plateauOffset = setting.PlateauOffset.Value
                    })?.Item2;
                case AppearanceMethod.Indicatrix:
                    return AnalyzeIndicatrix(cameraData, new IndicatrixParameters(new Thickness(0)))?.Item2;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the chart points of the indicatrix analysis as (x, y) pairs whatever appearance
        /// method the standard configures; standard isn't read. The result is null when no camera
        /// file exists or the native call fails. The Select is lazy, so the points are produced
        /// only when enumerated.
        /// </summary>
        public IEnumerable<Tuple<float, float>> GetIndicatrix(StandardFascade standard, MeasureValue measurement, IAppearanceFileRepository fileRepository)
        {
            var cameraData = InitializeCameraData(measurement, fileRepository);


            if (cameraData == null)
            {
                return null;
            }

            var indicatrixResults = AnalyzeIndicatrix(cameraData, new IndicatrixParameters(new Thickness(0)));

            return indicatrixResults?.Item1.GetIndicatrixChart().Select(m => new Tuple<float, float>(m.x, m.y));
        }

        /// <summary>
        /// Maps leather analysis results onto the requested types. A type this analysis doesn't
        /// produce gets NaN instead of being skipped, so one value comes out per requested type. A
        /// null result yields nothing.
        /// </summary>
        private IEnumerable<ScaleValue> RetrieveScaleValues(IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes,
            LeatherResults? leatherResults)
        {
            if (leatherResults == null)
                yield break;
            var results = leatherResults.Value;
            var physicalDeviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            foreach (var type in scaleTypes)
            {
                // The false flag selects the absolute scale whose id the value is stored under.
                var appearanceScaleParameter = physicalDeviceDictionary.GetAppearanceScale(type, false);

                switch (type)
                {
                    case (Spectro2ProfilerAppearanceScaleType.NumberOfPlateaus):
                        yield return new ScaleValue(appearanceScaleParameter.Id, (float)results.numberOfCells);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanCellSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanPlateauAmplitude):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanCellAmplitude);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanReflectivity):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanReflectivity);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.ReflectivityContrast):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.reflectivityContrast);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.ReflectivityHills):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.reflectivityHills);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.ReflectivityValleys):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.reflectivityValleys);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanHillSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanHillSize);
                        break;
                    case Spectro2ProfilerAppearanceScaleType.FillFactor:
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.fillFactor);
                        break;
                    // Coarse and fine segment sizes map to the largest and smallest cell sizes.
                    case (Spectro2ProfilerAppearanceScaleType.CoarseSegmentSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.maxCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.FineSegmentSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.minCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.SegmentSizeDeviation):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.cellSizeDeviation);
                        break;
                    default:
                        yield return new ScaleValue(appearanceScaleParameter.Id, float.NaN);
                        break;

                }
            }
        }

        /// <summary>
        /// Same contract as the leather mapping, for powder-coat results, which cover only the
        /// plateau and segment scales.
        /// </summary>
        private IEnumerable<ScaleValue> RetrieveScaleValues(IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes,
            PowderCoatResults? powderCoatResults)
        {
            if (powderCoatResults == null)
                yield break;
            var results = powderCoatResults.Value;
            var physicalDeviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            foreach (var type in scaleTypes)
            {
                var appearanceScaleParameter = physicalDeviceDictionary.GetAppearanceScale(type, false);

                switch (type)
                {
                    case (Spectro2ProfilerAppearanceScaleType.NumberOfPlateaus):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.numberOfCells);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanCellSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MeanPlateauAmplitude):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanCellAmplitude);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.CoarseSegmentSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.maxCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.FineSegmentSize):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.minCellSize);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.SegmentSizeDeviation):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.cellSizeDeviation);
                        break;
                    default:
                        yield return new ScaleValue(appearanceScaleParameter.Id, float.NaN);
                        break;

                }
            }
        }

        /// <summary>
        /// Same contract for fine results, which cover mean reflectivity and the three micro
        /// scales.
        /// </summary>
        private IEnumerable<ScaleValue> RetrieveScaleValues(IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes,
            FineResults? fineResults)
        {
            if (fineResults == null)
                yield break;
            var results = fineResults.Value;
            var physicalDeviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            foreach (Spectro2ProfilerAppearanceScaleType type in scaleTypes)
            {
                var appearanceScaleParameter = physicalDeviceDictionary.GetAppearanceScale(type, false);

                switch (type)
                {
                    case (Spectro2ProfilerAppearanceScaleType.MeanReflectivity):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanReflectivity);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MicroMeanPeakDistance):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanPeakDistance);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MicroMeanLocalAmplitude):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanLocalAmplitude);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.MicroReflectivityContrast):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.reflectivityContrast);
                        break;
                    default:
                        yield return new ScaleValue(appearanceScaleParameter.Id, float.NaN);
                        break;
                }
            }
        }

        /// <summary>
        /// Same contract for indicatrix results, which cover only mean reflectivity and a contrast
        /// stored under IndicatrixContrast.
        /// </summary>
        private IEnumerable<ScaleValue> RetrieveScaleValues(IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes,
            IndicatrixResults? indicatrixResults)
        {
            if (indicatrixResults == null)
                yield break;
            var results = indicatrixResults.Value;
            var physicalDeviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            foreach (Spectro2ProfilerAppearanceScaleType type in scaleTypes)
            {
                var appearanceScaleParameter = physicalDeviceDictionary.GetAppearanceScale(type, false);

                switch (type)
                {
                    case (Spectro2ProfilerAppearanceScaleType.MeanReflectivity):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.meanReflectivity);
                        break;
                    case (Spectro2ProfilerAppearanceScaleType.IndicatrixContrast):
                        yield return new ScaleValue(appearanceScaleParameter.Id, results.reflectivityContrast);
                        break;
                    default:
                        yield return new ScaleValue(appearanceScaleParameter.Id, float.NaN);
                        break;
                }
            }
        }

        /// <summary>
        /// Convenience overload over every scale available for the configured method.
        /// </summary>
        public IEnumerable<ScaleValue> GetDifferenceValues(StandardFascade standard, MeasureValue template, MeasureValue zone)
        {
            var method = (AppearanceMethod)standard.Spectro2ProfilerSettings.AppearanceMethod.Value.EnumValue.Value;
            return GetDifferenceValues(standard, template, zone, Spectro2ProfilerAppearanceScaleTypeHelper.AvailableAppearanceScales(method));
        }

        /// <summary>
        /// Yields one difference per type, stored under that type's difference scale id. Value is
        /// zone minus template, max and min are the zone's max and min each minus the template's
        /// Value, and the zone's spread is kept as is. For example, zone 5.0 (max 5.4, min 4.7)
        /// against template 4.0 gives 1.0, 1.4 and 0.7. Nothing is read until the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<ScaleValue> GetDifferenceValues(StandardFascade standard, MeasureValue template, MeasureValue zone,
            IEnumerable<Spectro2ProfilerAppearanceScaleType> scaleTypes)
        {
            var physicalDeviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;
            foreach (var type in scaleTypes)
            {
                var difference = physicalDeviceDictionary.GetAppearanceScale(type, true);
                var appearanceScaleParameter = physicalDeviceDictionary.GetAppearanceScale(type, false);

                var zoneScaleValue = zone.GetScaleValue(appearanceScaleParameter.Id);
                var standardScaleValue = template?.GetScaleValue(appearanceScaleParameter.Id);

                // A missing value on either side, or a null template, gives NaN under the
                // difference id, so the type still appears in the output.
                if (zoneScaleValue == null || standardScaleValue == null)
                {
                    yield return new ScaleValue(difference.Id, float.NaN);
                }
                else
                {
                    yield return new ScaleValue(difference.Id, zoneScaleValue.Value - standardScaleValue.Value)
                    {
                        MaxValue = zoneScaleValue.MaxValue - standardScaleValue.Value,
                        MinValue = zoneScaleValue.MinValue - standardScaleValue.Value,
                        StdDev = zoneScaleValue.StdDev
                    };
                }
            }
        }

        /// <summary>
        /// Grades every series that has a device family; series whose family is null are left
        /// unchanged. Grouping by family only orders the work, because each series is then graded
        /// on its own with the same standard and dictionary.
        /// </summary>
        public void SetMeasureStates(StandardFascade fascade, IEnumerable<MeasureSeries> series, IPhysicalDeviceDictionary dictionary)
		{
			if (fascade == null)
			{
				throw new ArgumentNullException(nameof(fascade));                
			}
            if (series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }
            foreach (var families in series.Select(s => new{ s, family = s.GetDeviceFamily() }).Where(a => a.family != null).GroupBy(a => a.s.GetDeviceFamily(), a => a.s))
            {
                if (families.Any())
                {
                    foreach (var measurement in families)
                    {
                        this.SetMeasureStates(fascade, measurement, dictionary);
                    }
                }
            }
		}

		/// <summary>
		/// Reads the standard's appearance scale settings once and grades every measure value. The
		/// series state is derived last because it reads the measure states just set.
		/// </summary>
		private void SetMeasureStates(StandardFascade standard, MeasureSeries series, IPhysicalDeviceDictionary dictionary)
		{
			var scaleSettings = standard.Spectro2ProfilerSettings.AppearanceScaleSettings.OfType<Spectro2ProfilerAppearanceScaleSettings>().ToList();
			foreach (var measureValue in series.MeasureValues)
			{
				SetMeasureStates(dictionary, measureValue, scaleSettings);
			}

		    series.State = this.GetSeriesState(series);
        }

		
		/// <summary>
		/// Grades each appearance scale value that has an id and folds its grade into the measure
		/// state. The measure state isn't reset first, so the result builds on whatever State the
		/// measure value already holds. Non-appearance scales and NotDefined grades leave it
		/// untouched.
		/// </summary>
		private void SetMeasureStates(IPhysicalDeviceDictionary dictionary, MeasureValue measureValue, List<Spectro2ProfilerAppearanceScaleSettings> scaleSettings)
		{
			foreach (var scaleValue in measureValue.Items.OfType<ScaleValue>())
			{
				DeviceScaleParameter scale;

				if (scaleValue.Id.HasValue)
				{
					scale = dictionary.GetDeviceScale(scaleValue.Id.Value);
					if (scale?.Value == ScaleMeasureValue.Appearance)
					{
						// The scale value's own State is written even when its grade doesn't count
						// toward the measure.
						scaleValue.State = this.GetScaleState(scaleValue, scale, scaleSettings);
						if (scaleValue.State != ScaleValueState.NotDefined)
						{
							measureValue.State = GetMeasureState(scale.Value, measureValue.State, scaleValue.State, scale, scaleSettings);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A grade counts toward the measure only if the first settings entry for the scale has
		/// PassFail switched on. Otherwise the measure state comes back unchanged, though the scale
		/// value still carries its grade.
		/// </summary>
		private MeasureState GetMeasureState(ScaleMeasureValue scaleMeasureValue, MeasureState status, ScaleValueState state, DeviceScaleParameter scale, List<Spectro2ProfilerAppearanceScaleSettings> scaleSettings)
		{
			if (scaleMeasureValue == ScaleMeasureValue.Appearance)
			{
				var formulasItem = scaleSettings.FirstOrDefault(f => f.DeviceParameter.Id == scale.Id);
				if (formulasItem?.PassFail?.Value == true)
				{
					return GetMeasureStateIntern(status, state);
				}
			}

			return status;
		}

		/// <summary>
		/// The worst state wins, in the order Error, Warning, Pass. For example, measures Pass,
		/// Warning, Pass give Warning, and an empty series gives NotDefined.
		/// </summary>
		private MeasureState GetSeriesState(MeasureSeries series)
		{
			if (series.MeasureValues.Any(m => m.State == MeasureState.Error))
			{
				return MeasureState.Error;
			}
			if (series.MeasureValues.Any(m => m.State == MeasureState.Warning))
			{
				return MeasureState.Warning;
			}
			if (series.MeasureValues.Any(m => m.State == MeasureState.Pass))
			{
				return MeasureState.Pass;
			}
			return MeasureState.NotDefined;
		}


        /// <summary>
        /// Escalates status by one scale grade without ever lowering it. Error stays Error, Failed
        /// raises anything else to Error, Warning raises anything but Error to Warning, and Pass
        /// replaces anything but Warning or Error. So Warning followed by Pass stays Warning.
        /// Grades outside the four known ones throw.
        /// </summary>
        private static MeasureState GetMeasureStateIntern(MeasureState status, ScaleValueState state)
		{
			if (state != ScaleValueState.Failed && state != ScaleValueState.Warning && state != ScaleValueState.Pass && state != ScaleValueState.NotDefined)
			{
				throw new ArgumentOutOfRangeException(nameof(state), "Wrong State received");
			}
			
			if (state == ScaleValueState.NotDefined)
			{
				return status;
			}

			if (status != MeasureState.Error)
			{
				if (state == ScaleValueState.Failed)
				{
					return MeasureState.Error;
				}

				if (state == ScaleValueState.Warning)
				{
					return MeasureState.Warning;
				}

				if (state == ScaleValueState.Pass && status != MeasureState.Warning && status != MeasureState.Error)
				{
					return MeasureState.Pass;
				}
			}

			return status;
		}

		/// <summary>
		/// Public entry point: a value without an id, or a missing device scale, gives NotDefined.
		/// </summary>
		public ScaleValueState GetScaleState(ScaleValue scaleValue, DeviceScaleParameter scale, List<Spectro2ProfilerAppearanceScaleSettings> scaleSettings)
		{
			if (scaleValue?.Id == null || scale == null)
			{
				return ScaleValueState.NotDefined;
			}

			return GetScaleState(scale, scaleValue, scaleSettings);

		}

		/// <summary>
		/// Uses the first settings entry for the scale and that entry's Horizontal tolerance group;
		/// First throws if the entry has no such group. Non-appearance scales, and scales without a
		/// settings entry, give NotDefined.
		/// </summary>
		private static ScaleValueState GetScaleState(DeviceScaleParameter scale, ScaleValue value, List<Spectro2ProfilerAppearanceScaleSettings> scaleSettings)
		{
            if (scale.Value == ScaleMeasureValue.Appearance)
		    {
		        var formulasItem = scaleSettings.FirstOrDefault(f => f.DeviceParameter.Id == scale.Id);
		        if (formulasItem != null)
		        {
		            var tolerance = formulasItem.ToleranceGroups.First(f => f.ToleranceGroup.Guid == ToleranceGroup.Horizontal.Guid).Tolerance;
		            return StatusSingleIndexValues(value, tolerance);
		        }
            }

			return ScaleValueState.NotDefined;
        }

		/// <summary>
		/// Checks the limits in the order failed-max, failed-min, warning-max, warning-min, so a
		/// failure wins over a warning; a null or NaN limit is skipped. For example, with
		/// MaxWarning 2 and MaxFailed 3, a value of 2.5 gives Warning, 3.5 gives Failed and 1.0
		/// gives Pass. A NaN value compares false against every limit, so it gives Pass whenever a
		/// tolerance exists.
		/// </summary>
		private static ScaleValueState StatusSingleIndexValues(ScaleValue value, InheritancePropertyScaleTolerance tolerance)
		{
			if (tolerance?.MaxFailed != null)
			{
				if (!Single.IsNaN(tolerance.MaxFailed.Value))
				{
					if (value.Value > tolerance.MaxFailed)
					{
						return ScaleValueState.Failed;
					}
				}
			}

			if (tolerance?.MinFailed != null)
			{
				if (!Single.IsNaN(tolerance.MinFailed.Value))
				{
					if (value.Value < tolerance.MinFailed)
					{
						return ScaleValueState.Failed;
					}
				}
			}

			if (tolerance?.MaxWarning != null)
			{
				if (!Single.IsNaN(tolerance.MaxWarning.Value))
				{
					if (value.Value > tolerance.MaxWarning)
					{
						return ScaleValueState.Warning;
					}
				}
			}

			if (tolerance?.MinWarning != null)
			{
				if (!Single.IsNaN(tolerance.MinWarning.Value))
				{
					if (value.Value < tolerance.MinWarning)
					{
						return ScaleValueState.Warning;
					}
				}
			}

			if (tolerance != null)
			{
				return ScaleValueState.Pass;
			}

			return ScaleValueState.NotDefined;
		}

        /// <summary>
        /// Copies the images into native buffers, runs the leather analysis through the entry point
        /// that matches the process bitness, and copies the visualisation back into managed memory.
        /// Returns null when the native call returns non-zero. Both native buffers are freed in
        /// finally, whether the call succeeds, fails or throws.
        /// </summary>
        public static (LeatherResults, VisualisationResults)? AnalyzeLeather(CameraData data,
            LeatherParameters param, VisualizationParameters? visualizationParameters = null)
        {
            var camData = new NativeCameraData(data.CameraScale);
            // Alloc takes height before width, the reverse of the CameraData constructor's order.
            camData.Alloc(data.Height, data.Width, data.Topography, data.Reflectivity);
            var visData = new NativeVisualisationResults();
            visData.Alloc(data.Height, data.Width);
            try
            {
                var vis = visualizationParameters ?? new VisualizationParameters(false);
                var res = new LeatherResults();

                var ret = Environment.Is64BitProcess
                    ? MathDllWrapper.Methods64.AnalyzeLeather(ref camData, ref param, ref res,
                        ref vis,
                        ref visData)
                    : MathDllWrapper.Methods32.AnalyzeLeather(ref camData, ref param, ref res,
                        ref vis,
                        ref visData);

                if (ret != 0)
                {
                    return null;
                }

                var visual = new VisualisationResults();
                // The copy must happen here, before finally frees visData.
                visual.CopyFrom(data.Height, data.Width, visData);

                return (res, visual);
            }
            finally
            {
                visData.Free();
                camData.Free();
            }
        }

        /// <summary>
        /// Same native call pattern as AnalyzeLeather, for the fine analysis: null on a non-zero
        /// return and buffers freed in finally.
        /// </summary>
        public static (FineResults, VisualisationResults)? AnalyzeFine(CameraData data, FineParameters param, VisualizationParameters? visualizationParameters = null)
        {
            var camData = new NativeCameraData(data.CameraScale);
            camData.Alloc(data.Height, data.Width, data.Topography, data.Reflectivity);
            var visData = new NativeVisualisationResults();
            visData.Alloc(data.Height, data.Width);
            try
            {
                var vis = visualizationParameters ?? new VisualizationParameters(false);
                var res = new FineResults();

                var ret = Environment.Is64BitProcess
                    ? MathDllWrapper.Methods64.AnalyzeFine(ref camData, ref param, ref res,
                        ref vis,
                        ref visData)
                    : MathDllWrapper.Methods32.AnalyzeFine(ref camData, ref param, ref res,
                        ref vis,
                        ref visData);

                if (ret != 0)
                {
                    return null;
                }

                var visual = new VisualisationResults();
                visual.CopyFrom(data.Height, data.Width, visData);

                return (res, visual);
            }
            finally
            {
                visData.Free();
                camData.Free();
            }
        }
        /// <summary>
        /// Same native call pattern as AnalyzeLeather, for the powder-coat analysis.
        /// </summary>
        public static (PowderCoatResults, VisualisationResults)? AnalyzePowderCoat(CameraData data,
            PowderCoatParameters param, VisualizationParameters? visualizationParameters = null)
        {
            var camData = new NativeCameraData(data.CameraScale);
            camData.Alloc(data.Height, data.Width, data.Topography, data.Reflectivity);
            var visData = new NativeVisualisationResults();
            visData.Alloc(data.Height, data.Width);
            try
            {
                var vis = visualizationParameters ?? new VisualizationParameters(false);
                var res = new PowderCoatResults();

                var ret = Environment.Is64BitProcess
                    ? MathDllWrapper.Methods64.AnalyzePowderCoat(ref camData, ref param, ref res,
                        ref vis,
                        ref visData)
                    : MathDllWrapper.Methods32.AnalyzePowderCoat(ref camData, ref param, ref res,
                        ref vis,
                        ref visData);

                if (ret != 0)
                {
                    return null;
                }

                var visual = new VisualisationResults();
                visual.CopyFrom(data.Height, data.Width, visData);

                return (res, visual);
            }
            finally
            {
                visData.Free();
                camData.Free();
            }
        }


        /// <summary>
        /// Same pattern, except the result struct is also allocated at image size before the call.
        /// Only the camera and visualisation buffers are freed in finally.
        /// </summary>
        public static (IndicatrixResults, VisualisationResults)? AnalyzeIndicatrix(CameraData data,
            IndicatrixParameters param, VisualizationParameters? visualizationParameters = null)
        {
            var camData = new NativeCameraData(data.CameraScale);
            camData.Alloc(data.Height, data.Width, data.Topography, data.Reflectivity);
            var visData = new NativeVisualisationResults();
            visData.Alloc(data.Height, data.Width);
            try
            {
                var vis = visualizationParameters ?? new VisualizationParameters(false);
                var res = new IndicatrixResults();
                res.Alloc(data.Height, data.Width);
                
                var ret = Environment.Is64BitProcess
                    ? MathDllWrapper.Methods64.AnalyzeIndicatrix(ref camData, ref param, ref res,
                        ref vis,
                        ref visData)
                    : MathDllWrapper.Methods32.AnalyzeIndicatrix(ref camData, ref param, ref res,
                        ref vis,
                        ref visData);

                if (ret != 0)
                {
                    return null;
                }

                var visual = new VisualisationResults();
                visual.CopyFrom(data.Height, data.Width, visData);

                return (res, visual);
            }
            finally
            {
                visData.Free();
                camData.Free();
            }
        }

        /// <summary>
        /// Loads only the topography image; the reflectivity array stays empty.
        /// </summary>
        public CameraData InitializeCameraDataTopographyOnly(MeasureValue measureValue, IAppearanceFileRepository fileRepository)
		{
			return InitializeCameraDataInternal(measureValue, fileRepository, false, true);
		}

        /// <summary>
        /// Loads only the reflectivity image; the topography array stays empty.
        /// </summary>
        public CameraData InitializeCameraDataReflectivityOnly(MeasureValue measureValue, IAppearanceFileRepository fileRepository)
        {
            return InitializeCameraDataInternal(measureValue, fileRepository, true, false);
        }

        public CameraData InitializeCameraData(MeasureValue measureValue, IAppearanceFileRepository fileRepository)
        {
            return InitializeCameraDataInternal(measureValue, fileRepository, true, true);
        }

        /// <summary>
        /// The internal overload takes reflectivity first, so the topography file goes in the
        /// second slot.
        /// </summary>
        public CameraData InitializeCameraDataTopographyOnly(AppearanceFileInformation topographyFile, IAppearanceFileRepository fileRepository)
        {
            return InitializeCameraDataInternal(null, topographyFile, fileRepository);
        }

        public CameraData InitializeCameraDataReflectivityOnly(AppearanceFileInformation reflectivityFile, IAppearanceFileRepository fileRepository)
        {
            return InitializeCameraDataInternal(reflectivityFile, null, fileRepository);
        }

        /// <summary>
        /// The arguments are swapped here because the internal overload expects reflectivity before
        /// topography.
        /// </summary>
        public CameraData InitializeCameraData(AppearanceFileInformation topographyFile, AppearanceFileInformation reflectivityFile, IAppearanceFileRepository fileRepository)
        {
            return InitializeCameraDataInternal(reflectivityFile, topographyFile, fileRepository);
        }

		/// <summary>
		/// Looks up only the requested file kinds on measureValue; a kind that isn't requested
		/// stays null. A null repository falls back to one built over measureValue itself.
		/// </summary>
		private CameraData InitializeCameraDataInternal(MeasureValue measureValue, IAppearanceFileRepository fileRepository, bool reflectivity, bool topography)
		{
            AppearanceFileInformation reflectivityFile = (reflectivity) ? measureValue.GetAppearanceFile(AppearanceFileType.Reflectivity) : null;
            AppearanceFileInformation topographyFile = (topography) ? measureValue.GetAppearanceFile(AppearanceFileType.Topography) : null;
            fileRepository = fileRepository ?? new MeasureValueAppearanceFileRepository(measureValue);
            return InitializeCameraDataInternal(reflectivityFile, topographyFile, fileRepository);
        }

        /// <summary>
        /// Returns null only when neither file is given. A file whose stream comes back null leaves
        /// its array empty instead of failing, which GetVisualizations checks for.
        /// </summary>
        private CameraData InitializeCameraDataInternal(AppearanceFileInformation reflectivityFile, AppearanceFileInformation topographyFile, IAppearanceFileRepository fileRepository)
        {
            if(topographyFile == null && reflectivityFile == null)
            {
                return null;
            }

			 
            float[] reflectivityData = new float[0];
            float[] topographyData = new float[0];

            if(reflectivityFile != null)
            {
                using (var reflectivityStream = fileRepository.RetrieveAppearanceFile(reflectivityFile.Guid))
                {
                    if (reflectivityStream != null)
                    { 
                        using (var b = new BinaryReader(reflectivityStream))
                        {
                            // Three 4-byte leading values are read and discarded, so the stream
                            // sits at the start of the float payload when ReadAllBytes copies from
                            // the current position.
                            b.ReadUInt32();
                            b.ReadUInt32();
                            b.ReadInt32();

                            var data = ReadAllBytes(reflectivityStream);
                            // The payload is reinterpreted as raw floats in platform byte order,
                            // so 4000 bytes give 1000 values. Its length must be a whole number of
                            // four-byte floats for BlockCopy to fit the array.
                            reflectivityData = new float[data.Length / 4];
                            Buffer.BlockCopy(data, 0, reflectivityData, 0, data.Length);
                        }
                    }
                }
            }

            if(topographyFile != null)
            {
                using (var topographyStream = fileRepository.RetrieveAppearanceFile(topographyFile.Guid))
                {
                    if (topographyStream != null)
                    {
                        using (var b = new BinaryReader(topographyStream))
                        {
                            b.ReadUInt32();
                            b.ReadUInt32();
                            b.ReadInt32();

                            var data = ReadAllBytes(topographyStream);
                            // Same payload handling as for reflectivity.
                            topographyData = new float[data.Length / 4];
                            Buffer.BlockCopy(data, 0, topographyData, 0, data.Length);
                        }
                    }

                }
            }

            // Width, height and camera factor come from the reflectivity file when it is given,
            // otherwise from the topography file.
            var file = (reflectivityFile != null) ? reflectivityFile : topographyFile;
            return new CameraData(file.Width, file.Height,  file.CameraFactor, reflectivityData, topographyData);
        }


        /// <summary>
        /// Copies from the stream's current position to its end, not from the start, which is what
        /// lets the leading values be skipped beforehand.
        /// </summary>
        private static byte[] ReadAllBytes(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

    }
}
