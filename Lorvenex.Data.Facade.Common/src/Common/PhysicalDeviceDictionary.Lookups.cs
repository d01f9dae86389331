/*
 * Looks up device scales that are kept in the list mScal and in several keyed lookups: by id, by
 * name, by a key tuple, and between absolute wave-scan scales and their delta scales. The id and
 * name lookups call LoadAll first when IsLoaded is false. The tuple lookups, GetAllDeviceScales
 * and the delta lookups read the stored collections as they are. AddWaveScanScale adds each
 * wave-scan scale together with a derived delta scale, and fills the two dictionaries that
 * GetDeltaWaveScanScale and GetAbsoluteWaveScanScale read. The SpectroGuide, Spectro2Profiler and
 * MacIndex methods pass the call on to their helper objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Lorvenex.Data.Common
{
    public partial class PhysicalDeviceDictionary : IPhysicalDeviceDictionary
    {
        private void AddWaveScanScale(DeviceScaleParameter deviceScale)
        {
            // The check runs before any insert, so a rejected scale leaves mScal and both delta
            // dictionaries unchanged.
            if (deviceScale.Value != ScaleMeasureValue.WaveScan)
            {
                throw new ArgumentOutOfRangeException(nameof(deviceScale), "DeviceScale not for wave-scan.");
            }

            this.mScal.Add(deviceScale);
            // The delta scale's id is the absolute id plus 4300, so absolute id 12 gives delta id
            // 4312. Its names get a "d" prefix, and NeedsReference marks it as a value taken
            // against a reference.
            DeviceScaleParameter deltaScale = new DeviceScaleParameter(deviceScale.Id + 4300)
            {
                ShortName = "d" + deviceScale.ShortName,
                LongName = "d" + deviceScale.LongName,
                Value = ScaleMeasureValue.WaveScan,
                NeedsReference = true
            };

            this.mScal.Add(deltaScale);
            // Dictionary.Add throws on a key that is already present. If that happens, both scales
            // have already been appended to mScal by that point.
            this.waveScanDeltaLookup.Add(deviceScale.Id, deltaScale);
            this.waveScanDeltaReverseLookup.Add(deltaScale.Id, deviceScale);
        }

        private void CreateCloudRunnerGroups()
        {
            this.cloudRunnerGroups = new List<DeviceScaleParameter> {
                CloudRunnerMottlingGroup,
                CloudRunnerTextureGroup,
                CloudRunnerStripingGroup,
                CloudRunnerMd,
                CloudRunnerMe,
                CloudRunnerMf,
                CloudRunnerMg,
                CloudRunnerMh,
                CloudRunnerMi
            };
        }

        public DeviceScaleParameter GetDeviceScale(string scaleShortName)
        {
            if (!IsLoaded) LoadAll();

            // The == operator compares strings ordinally and case-sensitively. The first match in
            // list order is returned, or null when nothing matches.
            return this.mScal.FirstOrDefault(s => s.ShortName == scaleShortName);
        }

        public IEnumerable<DeviceScaleParameter> GetAllDeviceScales()
        {
            return this.mScal;
        }

        public IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, MeasureMethod method)
        {
            // There is no LoadAll check here, so the result depends on whatever
            // lorvenexSpeedLookup holds at the time of the call.
            return this.lorvenexSpeedLookup[new Tuple<ScaleMeasureValue, ScaleAngle, MeasureMethod>(scaleType, angle, method)];
        }
        
        public IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle)
        {
            // Joins the matches for every MeasureMethod value, in the order the enum lists them,
            // into one lazy sequence.
            return Enum.GetValues(typeof(MeasureMethod)).OfType<MeasureMethod>().SelectMany(method => this.GetAllLorvenexDeviceScalesMatching(scaleType, angle, method));
        }

        public IEnumerable<DeviceScaleParameter> GetAllSpectro2GuideDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, SolidColorMeasureMethod method)
        {
            return s2gSpeedLookup[new Tuple<ScaleMeasureValue, ScaleAngle, SolidColorMeasureMethod>(scaleType, angle, method)];
        }
        
        public DeviceScaleParameter GetDeviceScale(int scaleId) => Scale(scaleId);

        public DeviceScaleParameter GetDeviceScaleByPropertyName(string propName)
        {
            if (!IsLoaded)
                LoadAll();

            return this.mScal.FirstOrDefault(s => s.PropName == propName);
        }

        public SpectroGuideIndex? GetSpectroGuideIndexForParameter(DeviceScaleParameter parameter)
            => this.SpectroGuideDeviceScaleParameters.GetSpectroGuideIndexForParameter(parameter);

        public DeviceScaleParameter GetIndex(SpectroGuideIndex index, ScaleAngle angle, bool deltaS) => this.SpectroGuideDeviceScaleParameters.GetIndex(index, angle, deltaS);

        /// <summary>
        /// Uses the same index lookup as GetIndex, with the angle fixed at Dir45To0.
        /// </summary>
        public DeviceScaleParameter GetSpectro2ProfilerIndex(SpectroGuideIndex index, bool deltaS)
            => this.SpectroGuideDeviceScaleParameters.GetIndex(index, ScaleAngle.Dir45To0, deltaS);

        public DeviceScaleParameter Scale(int id)
        {
            if (!IsLoaded)
                LoadAll();

            // When the id is unknown, TryGetValue leaves result at its default of null, so the
            // method returns null instead of throwing.
            this.mScalLookup.TryGetValue(id, out DeviceScaleParameter result);
            return result;
        }

        public DeviceScaleParameter Scale(string name)
        {
            if (!IsLoaded)
                LoadAll();

            // Long and short names are matched case-insensitively under the current culture, and
            // the first scale in list order wins.
            var lnScale = this.mScal.FirstOrDefault(a =>
                a.LongName.Equals(name, StringComparison.CurrentCultureIgnoreCase)
                || a.ShortName.Equals(name, StringComparison.CurrentCultureIgnoreCase)
            );

            // The property name is tried only when no long or short name matched, so a name match
            // always takes precedence over a property-name match.
            return lnScale
                ?? this.mScal.FirstOrDefault(a => string.Equals(a.PropName, name, StringComparison.CurrentCultureIgnoreCase))
            ;
        }

        public DeviceScaleParameter GetAppearanceScale(Spectro2ProfilerAppearanceScaleType scaleType, bool deltaS) => this.Spectro2ProfilerDeviceScaleParameters.GetIndex(scaleType, deltaS);
        public Spectro2ProfilerAppearanceScaleType? GetAppearanceType(DeviceScaleParameter scale) => this.Spectro2ProfilerDeviceScaleParameters.GetAppearanceType(scale);

        public DeviceScaleParameter GetLorvenexMacIndexScale(LorvenexMacIndex scaleType) => this.LorvenexMacIndexDeviceScaleParameters.GetScaleForIndex(scaleType);
        public LorvenexMacIndex GetLorvenexMacIndexForScale(DeviceScaleParameter parameter) => this.LorvenexMacIndexDeviceScaleParameters.GetIndexForScale(parameter);

        public DeviceScaleParameter GetDeltaWaveScanScale(int absoluteScaleId)
        {
            // An id that has no delta scale returns null.
            return this.waveScanDeltaLookup.TryGetValue(absoluteScaleId, out DeviceScaleParameter scale) ? scale : null;
        }

        public DeviceScaleParameter GetAbsoluteWaveScanScale(int deltaScaleId)
        {
            if (this.waveScanDeltaReverseLookup.TryGetValue(deltaScaleId, out DeviceScaleParameter scale))
            {
                return scale;
            }
            else
            {
                // Unlike GetDeltaWaveScanScale, an unknown id here throws instead of returning
                // null, so callers must pass an id created by AddWaveScanScale.
                throw new ArgumentOutOfRangeException(nameof(deltaScaleId), "Scale id is not a valid delta wave-scan scale.");
            }
        }
    }    
}
