/*
 * Builds the fixed catalogue of SpectroGuide device scales and keeps lookup tables between index
 * scales and their (index, angle) pairs. AddAllSpectroGuideScales is the entry point: it appends
 * each generated DeviceScaleParameter to the caller's list, first the index scales through
 * AddIndices, then absolute, delta and colour-difference scales per measurement angle. Each
 * scale's identifier is a per-angle base number plus its position in a fixed sequence, so
 * reordering or inserting calls shifts the identifiers of every later scale. The four dictionaries
 * are only created inside AddIndices, so GetIndex and GetSpectroGuideIndexForParameter can be used
 * only after AddAllSpectroGuideScales has run; before that they throw a NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Properties;

namespace Lorvenex.Data.Common {
    public class SpectroGuideDeviceScaleParameters {
        /// <summary>
        /// Maps each (index, angle) pair to its plain index scale; filled by AddIndices for every
        /// index value and every angle from ScaleAngleHelper.
        /// </summary>
        private Dictionary<System.Tuple<SpectroGuideIndex, ScaleAngle>, DeviceScaleParameter> indexDictionary;
        /// <summary>
        /// Maps (index, angle) to the delta-S twin scale, which exists only for indices where
        /// IsAbsoluteScale returns true, so non-absolute indices have no entry here.
        /// </summary>
        private Dictionary<System.Tuple<SpectroGuideIndex, ScaleAngle>, DeviceScaleParameter> indexDeltaSDictionary;
        /// <summary>
        /// Inverse of indexDictionary, used by GetSpectroGuideIndexForParameter to recover the
        /// index from a scale object.
        /// </summary>
        private Dictionary<DeviceScaleParameter, System.Tuple<SpectroGuideIndex, ScaleAngle>> reverseIndexDictionary;
        /// <summary>
        /// Inverse of indexDeltaSDictionary; consulted only after the plain reverse map misses.
        /// </summary>
        private Dictionary<DeviceScaleParameter, System.Tuple<SpectroGuideIndex, ScaleAngle>> reverseIndexDeltaSDictionary;

        /// <summary>
        /// Creates one index scale per angle and index value, plus a delta-S twin for absolute
        /// indices, adding each to mScal and to the lookup maps. The four maps are replaced with
        /// new ones on each call, while mScal only grows.
        /// </summary>
        private void AddIndices(List<DeviceScaleParameter> mScal)
        {
            this.indexDictionary = new Dictionary<System.Tuple<SpectroGuideIndex, ScaleAngle>, DeviceScaleParameter>();
            this.reverseIndexDictionary = new Dictionary<DeviceScaleParameter, System.Tuple<SpectroGuideIndex, ScaleAngle>>();
            this.indexDeltaSDictionary = new Dictionary<System.Tuple<SpectroGuideIndex, ScaleAngle>, DeviceScaleParameter>();
            this.reverseIndexDeltaSDictionary = new Dictionary<DeviceScaleParameter, System.Tuple<SpectroGuideIndex, ScaleAngle>>();
            var angles = ScaleAngleHelper.GetAllSolidColorAnglesIncludingFlAndZero();
            // Sorting by the enum's numeric value fixes the order in which identifiers are handed
            // out: the lowest value gets the angle's start identifier, the next one start + 1, and
            // so on.
            var indexValues = Enum.GetValues(typeof(SpectroGuideIndex)).OfType<SpectroGuideIndex>().OrderBy(i => i);
            foreach (var angle in angles) {
                // For D8Spin this yields 7200 for plain index scales and 7400 for delta-S scales.
                int startId = GetIndicesStartId(angle, false);
                int deltaSStartId = GetIndicesStartId(angle, true);

                foreach (var value in indexValues) {
                    var names = GetNameShortName(angle, value);
                    // Plain index scales need a reference only for non-absolute indices such as GS
                    // or SSR, for which IsAbsoluteScale returns false.
                    var scale = new DeviceScaleParameter(startId) {
                        ShortName = names.Item2,
                        LongName = names.Item1,
                        Value = ScaleMeasureValue.SpectroGuide,
                        Angle = angle,
                        NeedsReference = !value.IsAbsoluteScale()
                    };
                    mScal.Add(scale);
                    // Dictionary.Add throws ArgumentException on a repeated key, so each (index,
                    // angle) pair may come up only once per call.
                    this.indexDictionary.Add(System.Tuple.Create(value, angle), scale);
                    this.reverseIndexDictionary.Add(scale, System.Tuple.Create(value, angle));

                    // Only absolute indices get a delta-S twin; its names are the plain names
                    // prefixed with "d" and it always needs a reference.
                    if (value.IsAbsoluteScale())
                    {
                        var deltaSScale = new DeviceScaleParameter(deltaSStartId) {
                            ShortName = "d" + names.Item2,
                            LongName = "d" + names.Item1,
                            Value = ScaleMeasureValue.SpectroGuide,
                            Angle = angle,
                            NeedsReference = true
                        };
                        mScal.Add(deltaSScale);
                        this.indexDeltaSDictionary.Add(System.Tuple.Create(value, angle), deltaSScale);
                        this.reverseIndexDeltaSDictionary.Add(deltaSScale, System.Tuple.Create(value, angle));
                    }

                    // Both counters advance for every index value, even when no delta-S scale was
                    // made, so a delta-S identifier is always its plain twin's plus 200, e.g. 7203
                    // and 7403 for the fourth index in sorted order at D8Spin.
                    startId++;
                    deltaSStartId++;
                }
            }
        }

        /// <summary>
        /// Returns the display names for an index at an angle, each with the angle suffix appended;
        /// index values with no case here throw ArgumentOutOfRangeException. For example, YID1925
        /// at D8Spin gives the long name "Yellowness Index ASTM D1925 d:8° spin" and the short name
        /// "YID1925 d:8° spin".
        /// </summary>
        private static System.Tuple<string, string> GetNameShortName(ScaleAngle angle, SpectroGuideIndex value) {
            // The suffix is computed before the switch, so an angle GetAngleAddition does not know
            // throws even for a known index.
            var angleAdd = GetAngleAddition(angle);
            string shortName, longName;
            switch (value) {
                case SpectroGuideIndex.WIE313_73:
                    shortName = "WIE313-73";
                    longName = "Whiteness Index ASTM E 313-73";
                    break;
                case SpectroGuideIndex.WICIE_E313:
                    shortName = "WICIE/E313";
                    longName = "Whiteness Index CIE, ASTM E 313-98";
                    break;
                case SpectroGuideIndex.YIE313_73:
                    shortName = "YIE313-73";
                    longName = "Yellowness Index ASTM E 313-73";
                    break;
                case SpectroGuideIndex.WIBerger:
                    shortName = "WIBerger";
                    longName = "Whiteness Index Berger";
                    break;
                case SpectroGuideIndex.YICIE_E313:
                    shortName = "YICIE/E313";
                    longName = "Yellowness Index CIE, ASTM E 313-98";
                    break;
                case SpectroGuideIndex.YID1925:
                    shortName = "YID1925";
                    longName = "Yellowness Index ASTM D1925";
                    break;
                case SpectroGuideIndex.GS:
                    shortName = "GS";
                    longName = "DIN EN ISO 105-A05 grey-scale rating";
                    break;
                case SpectroGuideIndex.SSR:
                    shortName = "SSR";
                    longName = "DIN EN ISO 105-A04 staining-scale rating";
                    break;
                case SpectroGuideIndex.My:
                    shortName = "My";
                    longName = "Carbon Blackness [My]";
                    break;
                case SpectroGuideIndex.Mc:
                    shortName = "Mc";
                    longName = "Jetness [Mc]";
                    break;
                case SpectroGuideIndex.dM:
                    shortName = "dM";
                    longName = "Undertone [dM]";
                    break;
                case SpectroGuideIndex.MI_Ill_Obs:
                    shortName = "MI Ill/Obs";
                    longName = "MI Ill/Obs";
                    break;
                case SpectroGuideIndex.Opacity:
                    shortName = "Opacity";
                    longName = "Opacity";
                    break;
                case SpectroGuideIndex.APPTS:
                    shortName = "APPTS";
                    longName = "APPTS";
                    break;
                case SpectroGuideIndex.TSMax:
                    shortName = "TSMax";
                    longName = "TSMax";
                    break;
                case SpectroGuideIndex.TS:
                    shortName = "TS";
                    longName = "TS";
                    break;
                case SpectroGuideIndex.WITextil:
                    shortName = "WITextil";
                    longName = "WI Textil";
                    break;
                case SpectroGuideIndex.WIPapier:
                    shortName = "WIPapier";
                    longName = "WI Papier";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            shortName += angleAdd;
            longName += angleAdd;
            // The long name comes first in the tuple; AddIndices reads Item1 as the long name and
            // Item2 as the short name.
            return new System.Tuple<string, string>(longName, shortName);
        }

        /// <summary>
        /// Gives the first identifier for index scales at an angle; the bases are 500 apart and
        /// delta-S scales start 200 above the plain ones, e.g. D8Spex gives 7700 or 7900. The next
        /// angle's absolute scales begin 300 above a plain base (D8Spex at 7500 after D8Spin's
        /// 7200), so delta-S identifiers stay below that block only while there are at most 100
        /// index values.
        /// </summary>
        private static int GetIndicesStartId(ScaleAngle angle, bool delta) {
            int startId;
            switch (angle) {
                case ScaleAngle.D8Spin:
                    startId = 7200;
                    break;
                case ScaleAngle.D8Spex:
                    startId = 7700;
                    break;
                case ScaleAngle.Dir45To0:
                    startId = 8200;
                    break;
                case ScaleAngle.D8SpinZero:
                    startId = 8700;
                    break;
                case ScaleAngle.D8SpexZero:
                    startId = 9200;
                    break;
                case ScaleAngle.Dir45To0Zero:
                    startId = 9700;
                    break;
                case ScaleAngle.D8SpinFl:
                    startId = 10200;
                    break;
                case ScaleAngle.D8SpexFl:
                    startId = 10700;
                    break;
                case ScaleAngle.Dir45To0Fl:
                    startId = 11200;
                    break;
                // Only the nine angles listed here have identifier ranges; any other angle throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return delta ? startId + 200 : startId;
        }

        /// <summary>
        /// Looks the scale up first among plain index scales, then among delta-S scales, and
        /// returns the index part of the key, dropping the angle. A scale found in neither map,
        /// such as an L* or dE* scale, gives null. What counts as a match depends on
        /// DeviceScaleParameter's equality, since it is the dictionary key.
        /// </summary>
        public SpectroGuideIndex? GetSpectroGuideIndexForParameter(DeviceScaleParameter parameter) {
            System.Tuple<SpectroGuideIndex, ScaleAngle> index;
            if (this.reverseIndexDictionary.TryGetValue(parameter, out index)) {
                return index.Item1;
            }

            System.Tuple<SpectroGuideIndex, ScaleAngle> deltaSIndex;
            if (this.reverseIndexDeltaSDictionary.TryGetValue(parameter, out deltaSIndex)) {
                return deltaSIndex.Item1;
            }
            return null;
        }

        /// <summary>
        /// Returns the plain or delta-S scale for an index at an angle, or null if none exists. A
        /// delta-S request for a non-absolute index such as GS always yields null, because
        /// AddIndices never creates that twin.
        /// </summary>
        public DeviceScaleParameter GetIndex(SpectroGuideIndex index, ScaleAngle angle, bool deltaS) {
            if (deltaS) {
                DeviceScaleParameter scale;
                if (this.indexDeltaSDictionary.TryGetValue(System.Tuple.Create(index, angle), out scale)) {
                    return scale;
                }
            }
            else {
                DeviceScaleParameter scale;
                if (this.indexDictionary.TryGetValue(System.Tuple.Create(index, angle), out scale)) {
                    return scale;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends the complete SpectroGuide scale set to mScal and builds the lookup maps. Per
        /// angle, identifiers follow one layout relative to an angle base B (7000 for D8Spin, then
        /// steps of 500): absolute scales at B to B+23, delta scales at B+24 to B+52,
        /// colour-difference scales at B+53 to B+59, index scales from B+200 and their delta-S
        /// twins from B+400.
        /// </summary>
        internal void AddAllSpectroGuideScales(List<DeviceScaleParameter> mScal) {
            this.AddIndices(mScal);
            // Absolute scales are added only for the six angles without Fl; the three Fl angles
            // get delta and colour-difference scales but no absolute ones.
            AddAbsolutScales(mScal, 7000, ScaleAngle.D8Spin);
            AddAbsolutScales(mScal, 7500, ScaleAngle.D8Spex);
            AddAbsolutScales(mScal, 8000, ScaleAngle.Dir45To0);
            AddAbsolutScales(mScal, 8500, ScaleAngle.D8SpinZero);
            AddAbsolutScales(mScal, 9000, ScaleAngle.D8SpexZero);
            AddAbsolutScales(mScal, 9500, ScaleAngle.Dir45To0Zero);

            // Each delta block starts 24 above its angle base because AddAbsolutScales emits 24
            // scales, 7000 to 7023 at D8Spin, so the first delta scale lands at 7024.
            AddDeltaScales(mScal, 7024, ScaleAngle.D8Spin);
            AddDeltaScales(mScal, 7524, ScaleAngle.D8Spex);
            AddDeltaScales(mScal, 8024, ScaleAngle.Dir45To0);
            AddDeltaScales(mScal, 8524, ScaleAngle.D8SpinZero);
            AddDeltaScales(mScal, 9024, ScaleAngle.D8SpexZero);
            AddDeltaScales(mScal, 9524, ScaleAngle.Dir45To0Zero);
            AddDeltaScales(mScal, 10024, ScaleAngle.D8SpinFl);
            AddDeltaScales(mScal, 10524, ScaleAngle.D8SpexFl);
            AddDeltaScales(mScal, 11024, ScaleAngle.Dir45To0Fl);

            // Each colour-difference block starts 29 after its delta block, since AddDeltaScales
            // emits 29 scales: at D8Spin delta scales occupy 7024 to 7052 and dE* gets 7053.
            AddDeScales(mScal, 7053, ScaleAngle.D8Spin);
            AddDeScales(mScal, 7553, ScaleAngle.D8Spex);
            AddDeScales(mScal, 8053, ScaleAngle.Dir45To0);
            AddDeScales(mScal, 8553, ScaleAngle.D8SpinZero);
            AddDeScales(mScal, 9053, ScaleAngle.D8SpexZero);
            AddDeScales(mScal, 9553, ScaleAngle.Dir45To0Zero);
            AddDeScales(mScal, 10053, ScaleAngle.D8SpinFl);
            AddDeScales(mScal, 10553, ScaleAngle.D8SpexFl);
            AddDeScales(mScal, 11053, ScaleAngle.Dir45To0Fl);
        }

        /// <summary>
        /// Adds seven colour-difference scales with consecutive identifiers from startId, in the
        /// order dE*, dE94, dE99, dE00, dEcmc, dE(h), dE99o, each tagged with its
        /// SolidColorMeasureMethod; at D8Spin they take 7053 to 7059.
        /// </summary>
        private static void AddDeScales(List<DeviceScaleParameter> mScal, int startId, ScaleAngle angle) {
            var angleAdd = GetAngleAddition(angle);
            // Scales at angles for which ScaleAngleHelper.IsFlAngle returns true need no
            // reference; all other angles need one.
            var needsReference = !ScaleAngleHelper.IsFlAngle(angle);
            AddDeviceScaleParameter(mScal, startId, angle, "dE*" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.dEStar);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dE94" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.de94);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dE99" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dE00" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.dE2000);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dEcmc" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.deCMC);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dE(h)" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dE99o" + angleAdd, ScaleMeasureValue.DE, needsReference, method: SolidColorMeasureMethod.dE99o);
        }

        /// <summary>
        /// Adds 29 difference scales from startId: the L*, a*, b*, C* and H* differences, their 99
        /// and (h) variants, XYZ and xyz differences, the 99o variants and five primed ones. The
        /// position in this sequence fixes each identifier, e.g. dX at D8Spin is 7024 + 13 = 7037.
        /// </summary>
        private static void AddDeltaScales(List<DeviceScaleParameter> mScal, int startId, ScaleAngle angle) {
            var angleAdd = GetAngleAddition(angle);
            var needsReference = !ScaleAngleHelper.IsFlAngle(angle);
            AddDeviceScaleParameter(mScal, startId, angle, "dL*" + angleAdd, ScaleMeasureValue.DL, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "da*" + angleAdd, ScaleMeasureValue.DA, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "db*" + angleAdd, ScaleMeasureValue.DB, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dC*" + angleAdd, ScaleMeasureValue.DC, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dH*" + angleAdd, ScaleMeasureValue.DH, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dL99" + angleAdd, ScaleMeasureValue.DL, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "da99" + angleAdd, ScaleMeasureValue.DA, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "db99" + angleAdd, ScaleMeasureValue.DB, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dC99" + angleAdd, ScaleMeasureValue.DC, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dH99" + angleAdd, ScaleMeasureValue.DH, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dL(h)" + angleAdd, ScaleMeasureValue.DL, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "da(h)" + angleAdd, ScaleMeasureValue.DA, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "db(h)" + angleAdd, ScaleMeasureValue.DB, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dX" + angleAdd, ScaleMeasureValue.DX, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dY" + angleAdd, ScaleMeasureValue.DY, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dZ" + angleAdd, ScaleMeasureValue.DZ, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dx" + angleAdd, ScaleMeasureValue.Dx, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dy" + angleAdd, ScaleMeasureValue.Dy, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dz" + angleAdd, ScaleMeasureValue.Dz, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dL99o" + angleAdd, ScaleMeasureValue.DL, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "da99o" + angleAdd, ScaleMeasureValue.DA, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "db99o" + angleAdd, ScaleMeasureValue.DB, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dC99o" + angleAdd, ScaleMeasureValue.DC, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dH99o" + angleAdd, ScaleMeasureValue.DH, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            // Only these five primed scales set IsToleranceOne; they pass no method, so
            // SolidColorMethod stays Unknown.
            AddDeviceScaleParameter(mScal, startId, angle, "dL'" + angleAdd, ScaleMeasureValue.DL, needsReference, isToleranceOne: true);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "da'" + angleAdd, ScaleMeasureValue.DA, needsReference, isToleranceOne: true);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "db'" + angleAdd, ScaleMeasureValue.DB, needsReference, isToleranceOne: true);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dC'" + angleAdd, ScaleMeasureValue.DC, needsReference, isToleranceOne: true);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "dH'" + angleAdd, ScaleMeasureValue.DH, needsReference, isToleranceOne: true);
        }

        /// <summary>
        /// Adds 24 absolute scales from startId, none needing a reference whatever the angle; at
        /// D8Spin L* is 7000, X is 7013 and h99o is 7023.
        /// </summary>
        private static void AddAbsolutScales(List<DeviceScaleParameter> mScal, int startId, ScaleAngle angle) {
            var angleAdd = GetAngleAddition(angle);
            var needsReference = false;
            AddDeviceScaleParameter(mScal, startId, angle, "L*" + angleAdd, ScaleMeasureValue.L, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "a*" + angleAdd, ScaleMeasureValue.A, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "b*" + angleAdd, ScaleMeasureValue.B, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "C*" + angleAdd, ScaleMeasureValue.C, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "h*" + angleAdd, ScaleMeasureValue.H, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "L99" + angleAdd, ScaleMeasureValue.L, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "a99" + angleAdd, ScaleMeasureValue.A, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "b99" + angleAdd, ScaleMeasureValue.B, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "C99" + angleAdd, ScaleMeasureValue.C, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "h99" + angleAdd, ScaleMeasureValue.H, needsReference, method: SolidColorMeasureMethod.dE99);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "L(h)" + angleAdd, ScaleMeasureValue.L, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "a(h)" + angleAdd, ScaleMeasureValue.A, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "b(h)" + angleAdd, ScaleMeasureValue.B, needsReference, method: SolidColorMeasureMethod.dEh);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "X" + angleAdd, ScaleMeasureValue.X, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "Y" + angleAdd, ScaleMeasureValue.Y, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "Z" + angleAdd, ScaleMeasureValue.Z, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "x" + angleAdd, ScaleMeasureValue.x, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "y" + angleAdd, ScaleMeasureValue.y, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "z" + angleAdd, ScaleMeasureValue.z, needsReference);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "L99o" + angleAdd, ScaleMeasureValue.L, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "a99o" + angleAdd, ScaleMeasureValue.A, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "b99o" + angleAdd, ScaleMeasureValue.B, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "C99o" + angleAdd, ScaleMeasureValue.C, needsReference, method: SolidColorMeasureMethod.dE99o);
            startId++;
            AddDeviceScaleParameter(mScal, startId, angle, "h99o" + angleAdd, ScaleMeasureValue.H, needsReference, method: SolidColorMeasureMethod.dE99o);
        }

        /// <summary>
        /// Returns the angle suffix, with a leading space, that every generated scale name ends
        /// with; angles outside these nine throw ArgumentOutOfRangeException.
        /// </summary>
        private static string GetAngleAddition(ScaleAngle angle) {
            string angleAdd;
            switch (angle) {
                case ScaleAngle.D8Spin:
                    angleAdd = " d:8° spin";
                    break;
                case ScaleAngle.D8Spex:
                    angleAdd = " d:8° spex";
                    break;
                case ScaleAngle.Dir45To0:
                    angleAdd = " 45°c:0°";
                    break;
                case ScaleAngle.D8SpinZero:
                    angleAdd = " d:8° spin zero";
                    break;
                case ScaleAngle.D8SpexZero:
                    angleAdd = " d:8° spex zero";
                    break;
                case ScaleAngle.Dir45To0Zero:
                    angleAdd = " 45°c:0° zero";
                    break;
                case ScaleAngle.D8SpinFl:
                    angleAdd = " d:8° spin Fl";
                    break;
                case ScaleAngle.D8SpexFl:
                    angleAdd = " d:8° spex Fl";
                    break;
                case ScaleAngle.Dir45To0Fl:
                    angleAdd = " 45°c:0° Fl";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(angle));
            }
            return angleAdd;
        }

        /// <summary>
        /// Creates one scale with identical short and long names and appends it to mScal without
        /// touching the lookup maps, so only index scales from AddIndices can be found through
        /// GetIndex or GetSpectroGuideIndexForParameter.
        /// </summary>
        private static void AddDeviceScaleParameter(List<DeviceScaleParameter> mScal, int startId, ScaleAngle angle, string name, ScaleMeasureValue scaleMeasureValue, bool needsReference, SolidColorMeasureMethod method = SolidColorMeasureMethod.Unknown, bool isToleranceOne = false) {
            var scale = new DeviceScaleParameter(startId) {
                ShortName = name,
                LongName = name,
                Angle = angle,
                Value = scaleMeasureValue,
                SolidColorMethod = method,
                IsToleranceOne = isToleranceOne,
                NeedsReference = needsReference,
            };
            mScal.Add(scale);
        }

        /// <summary>
        /// Builds the resource key from the identifier, e.g. 7000 gives
        /// "DeviceScaleParameter_7000", and returns the matching string; ResourceManager.GetString
        /// returns null when no such resource exists.
        /// </summary>
        private static string GetDescription(int startId) {
            return PhysicalDeviceDictionaryResources.ResourceManager.GetString($"DeviceScaleParameter_{startId}");
        }
    }
}
