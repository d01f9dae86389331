/*
 * Converts a device standard (TStandard with its TSettings and TParameter parts) into a
 * StandardFascade model object, and converts the model's settings and tolerance parameters back
 * into the device structures. A static table of ToleranceMethodeRelation rows is the only shared
 * state. It ties each device tolerance method to a display name, a MeasureMethod, a model
 * tolerance method and an optional sub-method, and every method conversion below is a first-match
 * search over it. ConvertStandard needs a fixed order: SetSettingsFascade stores the tolerance
 * method first, then the dE* pre-processing rewrites the source, then SetParametersFascade copies
 * the limits. In the other direction, ConvertSettings and ConvertParameter fill the device
 * structures, and passing deviceFormat runs the matching dE* post-processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Xml;

namespace Lorvenex.Data.Math {
    /// <summary>
    /// Stateless apart from the relation table, which the static constructor builds once and
    /// nothing changes afterwards. Lookups that find no row throw, except
    /// ConvertToleranceMethodeToString and the defaultValue overload of
    /// ConvertToleranceMethodeToEnum.
    /// </summary>
    public static class BYKmacConversion {
        /// <summary>
        /// One row of the conversion table. Rows built with the four-argument constructor keep
        /// SubToleranceMethode null. Lookups that match on method and sub-method depend on this,
        /// because a null sub-method then finds only those single-variant rows.
        /// </summary>
        private class ToleranceMethodeRelation {
            /// <summary>
            /// Text used by the string conversions, compared case-insensitively under the invariant
            /// culture, so "DE CMC" finds the "dE cmc" row.
            /// </summary>
            public string Name { get; set; }

            public TToleranceMethode TToleranceMethode { get; set; }

            public MeasureMethod MeasureMethod { get; set; }

            /// <summary>
            /// Model-side tolerance method. Several rows share one value and differ only in
            /// SubToleranceMethode.
            /// </summary>
            public UserTypeValue ToleranceMethode { get; set; }

            /// <summary>
            /// Null for single-variant families. Otherwise one of the C, P or E sub-method values.
            /// </summary>
            public UserTypeValue SubToleranceMethode { get; set; }

            /// <summary>
            /// Chains to the four-argument constructor for the shared fields and then adds the
            /// sub-method.
            /// </summary>
            public ToleranceMethodeRelation(TToleranceMethode tToleranceMethode, string name, MeasureMethod measureMethode, UserTypeValue toleranceMethode, UserTypeValue subToleranceMethode)
                : this(tToleranceMethode, name, measureMethode, toleranceMethode) {
                SubToleranceMethode = subToleranceMethode;
            }

            public ToleranceMethodeRelation(TToleranceMethode tToleranceMethode, string name, MeasureMethod measureMethode, UserTypeValue toleranceMethode) {
                Name = name;
                TToleranceMethode = tToleranceMethode;
                ToleranceMethode = toleranceMethode;
                MeasureMethod = measureMethode;
            }
        }

        /// <summary>
        /// The rows sit in a List rather than a keyed collection, so insertion order decides which
        /// row a first-match search returns. A search on ToleranceMethode alone takes the first row
        /// of a family. For dEDIN6175 that is the "dE c" row, and because all three of its rows
        /// share Din6175, the measure method comes out the same either way.
        /// </summary>
        private static readonly List<ToleranceMethodeRelation> toleranceMethodeDictionary;

        /// <summary>
        /// Most families add three rows in C, P, E order with a shared MeasureMethod and model
        /// method, and a few add a single row with no sub-method. Each TToleranceMethode value and
        /// each name appears once, so lookups by either are unambiguous.
        /// </summary>
        static BYKmacConversion() {
            toleranceMethodeDictionary = new List<ToleranceMethodeRelation>();
            // Single-variant row: ConvertToleranceMethode(dEStar, null) resolves to it, while any
            // non-null sub-method finds nothing and throws.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEStar, "dE*", MeasureMethod.DeStar, ToleranceMethodeEnum.dEStar));
            // For this family the sub-method picks the device value: (dEDIN6175, P) gives
            // TToleranceMethode.dEpDIN and the name "dE p", and all three rows give
            // MeasureMethod.Din6175.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcDIN, "dE c", MeasureMethod.Din6175, ToleranceMethodeEnum.dEDIN6175, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpDIN, "dE p", MeasureMethod.Din6175, ToleranceMethodeEnum.dEDIN6175, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeDIN, "dE e", MeasureMethod.Din6175, ToleranceMethodeEnum.dEDIN6175, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcmc, "dE cmc", MeasureMethod.Cmc, ToleranceMethodeEnum.dEcmc));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcGM, "dEcGM", MeasureMethod.Gm, ToleranceMethodeEnum.dEGM, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpGM, "dEpGM", MeasureMethod.Gm, ToleranceMethodeEnum.dEGM, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeGM, "dEeGM", MeasureMethod.Gm, ToleranceMethodeEnum.dEGM, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEStar94, "dEStar94", MeasureMethod.DeStar94, ToleranceMethodeEnum.dEStar94));
            // The names in this family do not carry a "dE" prefix. String lookups must use "Dc",
            // "Dp" and "De" exactly, ignoring case only.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.DcIXVIVAN, "Dc", MeasureMethod.Ixvivan, ToleranceMethodeEnum.dEBMW, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.DpIXVIVAN, "Dp", MeasureMethod.Ixvivan, ToleranceMethodeEnum.dEBMW, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.DeIXVIVAN, "De", MeasureMethod.Ixvivan, ToleranceMethodeEnum.dEBMW, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcValvivia, "dEcA", MeasureMethod.Valvivia, ToleranceMethodeEnum.dEValvivia, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpValvivia, "dEpA", MeasureMethod.Valvivia, ToleranceMethodeEnum.dEValvivia, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dE_Valvivia, "dEeA", MeasureMethod.Valvivia, ToleranceMethodeEnum.dEValvivia, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcDIN_mod, "dEcD", MeasureMethod.DinMod, ToleranceMethodeEnum.dEDINmod, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpDIN_mod, "dEpD", MeasureMethod.DinMod, ToleranceMethodeEnum.dEDINmod, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeDIN_mod, "dEeD", MeasureMethod.DinMod, ToleranceMethodeEnum.dEDINmod, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcKia, "dEcKia", MeasureMethod.Kia, ToleranceMethodeEnum.dEKia, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpKia, "dEpKia", MeasureMethod.Kia, ToleranceMethodeEnum.dEKia, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeKia, "dEeKia", MeasureMethod.Kia, ToleranceMethodeEnum.dEKia, ToleranceSubMethodeEnum.E));
            // Single-variant row. SetParametersFascade and ConvertParameter give this model method
            // its own handling of the -15 DeltaE limits and of percental DeltaE.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dE_Daimler, "Daimler", MeasureMethod.Daimler, ToleranceMethodeEnum.dEDaimler));
            // Single-variant row. ConvertParameterSet gives dE2000 the NumberRange.SigmaLCH
            // fallback sigma when the angle set has no Sigma property.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dE_2000, "dE2000", MeasureMethod.dE2000, ToleranceMethodeEnum.dE2000));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcFord, "dEcFord", MeasureMethod.Ford, ToleranceMethodeEnum.dEFord, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpFord, "dEpFord", MeasureMethod.Ford, ToleranceMethodeEnum.dEFord, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeFord, "dEeFord", MeasureMethod.Ford, ToleranceMethodeEnum.dEFord, ToleranceSubMethodeEnum.E));
            // The model method of this family triggers the extra sigma-delta and s-factor
            // calculation in ConvertParameterWithSpectrum when a standard spectrum is given.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcComb, "dEcComb", MeasureMethod.Komb, ToleranceMethodeEnum.dEComb, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpComb, "dEpComb", MeasureMethod.Komb, ToleranceMethodeEnum.dEComb, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeComb, "dEeComb", MeasureMethod.Komb, ToleranceMethodeEnum.dEComb, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcFCA, "dEcFCA", MeasureMethod.Fca, ToleranceMethodeEnum.dEFCA, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpFCA, "dEpFCA", MeasureMethod.Fca, ToleranceMethodeEnum.dEFCA, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeFCA, "dEeFCA", MeasureMethod.Fca, ToleranceMethodeEnum.dEFCA, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcBGW, "dEcBGW", MeasureMethod.Bgw, ToleranceMethodeEnum.dEBGW, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpBGW, "dEpBGW", MeasureMethod.Bgw, ToleranceMethodeEnum.dEBGW, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeBGW, "dEeBGW", MeasureMethod.Bgw, ToleranceMethodeEnum.dEBGW, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcSGM, "dEcSGM", MeasureMethod.Gmc, ToleranceMethodeEnum.dESGM, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpSGM, "dEpSGM", MeasureMethod.Gmc, ToleranceMethodeEnum.dESGM, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeSGM, "dEeSGM", MeasureMethod.Gmc, ToleranceMethodeEnum.dESGM, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcBRATAVIK, "DcBRATAVIK", MeasureMethod.Bratavik, ToleranceMethodeEnum.dEJLR, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpBRATAVIK, "DpBRATAVIK", MeasureMethod.Bratavik, ToleranceMethodeEnum.dEJLR, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeBRATAVIK, "DeBRATAVIK", MeasureMethod.Bratavik, ToleranceMethodeEnum.dEJLR, ToleranceSubMethodeEnum.E));
            // The model method of this family also triggers the spectrum-based sigma-delta and
            // s-factor step in ConvertParameterWithSpectrum.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEc94met, "dEc94met", MeasureMethod.Met, ToleranceMethodeEnum.dE94met, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEp94met, "dEp94met", MeasureMethod.Met, ToleranceMethodeEnum.dE94met, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEe94met, "dEe94met", MeasureMethod.Met, ToleranceMethodeEnum.dE94met, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcSAIC, "dEcSAIC", MeasureMethod.Saic, ToleranceMethodeEnum.dESAIC, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpSAIC, "dEpSAIC", MeasureMethod.Saic, ToleranceMethodeEnum.dESAIC, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeSAIC, "dEeSAIC", MeasureMethod.Saic, ToleranceMethodeEnum.dESAIC, ToleranceSubMethodeEnum.E));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcSBR, "dEcSBR", MeasureMethod.Sbr, ToleranceMethodeEnum.dESBR, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpSBR, "dEpSBR", MeasureMethod.Sbr, ToleranceMethodeEnum.dESBR, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeSBR, "dEeSBR", MeasureMethod.Sbr, ToleranceMethodeEnum.dESBR, ToleranceSubMethodeEnum.E));
            // This family has only the P variant, so a model dELorvitra with any other sub-method has
            // no device equivalent.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpLorvitra, "dEpLorvitra", MeasureMethod.Lorvitra, ToleranceMethodeEnum.dELorvitra, ToleranceSubMethodeEnum.P));
            // Final family in the table. New families must be appended in the same way to become
            // reachable by every lookup below.
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEcDIN2019, "dEcDIN2019", MeasureMethod.Din2019, ToleranceMethodeEnum.dEDIN2019, ToleranceSubMethodeEnum.C));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEpDIN2019, "dEpDIN2019", MeasureMethod.Din2019, ToleranceMethodeEnum.dEDIN2019, ToleranceSubMethodeEnum.P));
            toleranceMethodeDictionary.Add(new ToleranceMethodeRelation(TToleranceMethode.dEeDIN2019, "dEeDIN2019", MeasureMethod.Din2019, ToleranceMethodeEnum.dEDIN2019, ToleranceSubMethodeEnum.E));
        }

        /// <summary>
        /// Builds a new individual-standard fascade from a device standard. Because source is
        /// passed by ref, dE* standards come back to the caller with their parameter sets
        /// rewritten. Throws FormatException when the device tolerance method has no row or when a
        /// total limit is not in absolute mode. An exception can leave the fascade partly filled,
        /// but the fascade is never returned in that case.
        /// </summary>
        public static StandardFascade ConvertStandard(ref TStandard source, IEnumerable<MeasureValue> measureValues, MeasureValue sfactorSource = null) {
            // The config is created for DeviceFamily.DefaultFamilies, the same family set that the
            // fascade below is built with.
            var standardConfig = StandardOperations.CreateDefaultIndividualStandard(source.Name, DeviceFamily.DefaultFamilies);

            standardConfig.Name = source.Name;
            standardConfig.Guid = source.Guid;
            standardConfig.Timestamp = source.Timestamp;
            // The cursor wraps the single config part, so every property the fascade exposes reads
            // and writes this one config.
            StandardFascadeCursor parts = new StandardFascadeCursor(new StandardFascadeCursorPart(standardConfig));

            StandardFascade standard = new StandardFascade(StandardFascadeType.IndividualStandard, parts, DeviceFamily.DefaultFamilies);
            // Called before any source value is copied in, so the source values assigned
            // afterwards land on top of whatever it sets.
            standard.MakeDefault();

            // Must run before the dE* check below and before SetParametersFascade, since both read
            // the tolerance method this call stores.
            SetSettingsFascade(standard, ref source);
            if(standard.ToleranceMethode.Value == ToleranceMethodeEnum.dEStar) {
                // Rewrites the six angle parameter sets of source in place. This has to happen
                // before SetParametersFascade reads pWarn*, mWarn* and the g* factors from them.
                DeStarPrePostProcessor.FromDevice(ref source, standard);
            }

            SetParametersFascade(standard, ref source);

            // Enumerates measureValues at most once: an existing IList is reused and anything else
            // is materialised. A null sequence gives null, and the values are then skipped.
            IList<MeasureValue> sourceList = measureValues as IList<MeasureValue> ?? measureValues?.ToList();
            // An empty list, missing ValueSettings or a missing DefaultToleranceGroup each skip
            // adding values without error.
            if(sourceList != null && sourceList.Any() && standard.ValueSettings != null) {
                standard.ValueSettings.DefaultToleranceGroup?.AddMeasureValues(sourceList);
            }

            // The s-factor source only copies identity data (guid, serial and catalog numbers,
            // timestamp). It is ignored when the tolerance settings have no AutoCalcSFactorsSource
            // container.
            if(sfactorSource != null) {
                var sfactorContainer = standard.ToleranceSettings?.SFactorsSettings?.AutoCalcSFactorsSource;
                if(sfactorContainer != null) {
                    // Takes the container's current collection for this config and casts it to
                    // MeasureValue. Values are then written onto it rather than replacing it.
                    MeasureValue toSet = (MeasureValue)sfactorContainer.PropertyCollection.GetCurrentCollection(true, standardConfig);
                    toSet.Guid = sfactorSource.Guid;
                    toSet.SerialNumber = sfactorSource.SerialNumber;
                    toSet.CatalogNumber = sfactorSource.CatalogNumber;
                    toSet.TimestampWithOffset = sfactorSource.TimestampWithOffset;
                    // IsMaster is copied only when the source has a value, so a null source leaves
                    // the existing flag untouched.
                    if(sfactorSource.IsMaster.HasValue) {
                        toSet.IsMaster = sfactorSource.IsMaster;
                    }
                }
            }

            return standard;
        }

        /// <summary>
        /// Copies device settings onto the fascade. The tolerance method is resolved first, and an
        /// unknown device method throws FormatException before anything is written. Most later
        /// assignments are skipped when the target property is missing. Short device fields count
        /// as true for any non-zero value.
        /// </summary>
        private static void SetSettingsFascade(StandardFascade fascade, ref TStandard source) {
            TToleranceMethode lorvenexMacMethod = source.Settings.ToleranceMethode;

            // First row whose device value matches. Each device value has exactly one row.
            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(i => i.TToleranceMethode == lorvenexMacMethod);
            if(relation?.ToleranceMethode == null) {
                throw new FormatException();
            }

            fascade.ToleranceMethode.Value = relation.ToleranceMethode;

            DeltaEColorSettings delta = fascade.ToleranceSettings;
            // The sub-method is written only for families that have one and only when tolerance
            // settings exist. A single-variant method leaves the existing sub-method value alone.
            if(delta != null && relation.SubToleranceMethode != null) {
                fascade.ToleranceSettings.ToleranceSubMethode.Value = relation.SubToleranceMethode;
            }

            if((fascade.IllObs != null))
                fascade.IllObs.Value = ConvertIlluminationObserver(source.Settings.IlluminantObserver);
            // SetDisplayAnglesInFascade reads all six angle settings without null checks, so a
            // non-null DeltaEColorSettings is expected to carry every angle.
            if(delta != null)
                SetDisplayAnglesInFascade(delta, source.Settings.DisplayAnglesFlag);
            if(fascade.SMC != null)
                fascade.SMC.Value = source.Settings.smc != 0;
            if(fascade.FluoroLimitControl != null)
                fascade.FluoroLimitControl.Value = source.Settings.fluorescenceLimitOn != 0;
            if(fascade.FluoroLimit != null)
                fascade.FluoroLimit.Value = source.Settings.fluorescenceLimit;
            if(fascade.StatisticDisplay != null)
                fascade.StatisticDisplay.Value = ConvertStatisticDisplay(source.Settings.Average);
            // Not guarded: SetDisplayScaleFlagFascade writes Flop and dMax directly, so the
            // fascade must provide both.
            SetDisplayScaleFlagFascade(fascade, source.Settings.DisplayScaleFlag);
            if(fascade.EffectSettings != null)
                SetEffectFlagFascade(fascade.EffectSettings, source.Settings.EffectFlag);
            // Also unguarded, but SetFlagFascade null-checks every property it touches, so it only
            // needs a non-null fascade.
            SetFlagFascade(fascade, source.Settings.Flag);
            if(fascade.TemperatureControl != null)
                fascade.TemperatureControl.Value = source.Settings.TempControl != 0;
            // A device value of T_Off leaves the fascade limit as it was rather than storing an
            // off value. The same applies to the minimum below.
            if(fascade.TemperatureControlMax != null && source.Settings.TempAlarmMax != TTemperature.T_Off)
                fascade.TemperatureControlMax.Value = ConvertTemperature(source.Settings.TempAlarmMax);
            if(fascade.TemperatureControlMin != null && source.Settings.TempAlarmMin != TTemperature.T_Off)
                fascade.TemperatureControlMin.Value = ConvertTemperature(source.Settings.TempAlarmMin);
            // Counts are copied only when positive. Zero or a negative device count keeps the
            // fascade's own value.
            if(fascade.CountMeasureStandard != null && source.CountMeasureStd > 0)
                fascade.CountMeasureStandard.Value = source.CountMeasureStd;
            if(fascade.CountMeasure != null && source.CountMeasure > 0)
                fascade.CountMeasure.Value = source.CountMeasure;
        }

        /// <summary>
        /// Builds device settings from the fascade, starting from TSettings.Create. Tolerance
        /// method, illuminant/observer and display angles are written only when tolerance settings
        /// exist; otherwise they keep what Create put there. SMC, FluoroLimitControl, FluoroLimit,
        /// StatisticDisplay, Flop and dMax are read without null checks and must be present.
        /// </summary>
        public static TSettings ConvertSettings(StandardFascade standard) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            var settings = TSettings.Create();
            if(standard.ToleranceSettings != null) {
                // A missing ToleranceSubMethode passes null, which matches only single-variant
                // rows. A family method with a null sub-method therefore throws
                // IndexOutOfRangeException.
                settings.ToleranceMethode = ConvertToleranceMethode(standard.ToleranceMethode.Value, standard.ToleranceSettings.ToleranceSubMethode?.Value);
                // Throws ArgumentException when the value is not in the device-side subset or
                // falls outside 0 to 15.
                settings.IlluminantObserver = ConvertIlluminationObserver(standard.IllObs.Value);
                settings.DisplayAnglesFlag = ConvertDisplayAngles(standard.ToleranceSettings);
            }
            // Booleans become the device's short 1 or 0, the reverse of the non-zero test in
            // SetSettingsFascade.
            settings.smc = standard.SMC.Value ? (short)1 : (short)0;
            settings.fluorescenceLimitOn = standard.FluoroLimitControl.Value ? (short)1 : (short)0;
            settings.fluorescenceLimit = standard.FluoroLimit.Value;
            settings.DisplayScaleFlag = ConvertDisplayScaleFlag(standard);
            if(standard.EffectSettings != null)
                settings.EffectFlag = ConvertEffectFlag(standard.EffectSettings);
            settings.Flag = ConvertFlag(standard);
            settings.Average = ConvertStatisticDisplay(standard.StatisticDisplay.Value);
            // The temperature alarms are written only when the fascade holds a value, so an unset
            // limit keeps the TSettings.Create default.
            if(standard.TemperatureControlMax?.Value != null)
                settings.TempAlarmMax = ConvertTemperature(standard.TemperatureControlMax.Value);
            if(standard.TemperatureControlMin?.Value != null)
                settings.TempAlarmMin = ConvertTemperature(standard.TemperatureControlMin.Value);
            if(standard.TemperatureControl != null)
                settings.TempControl = (short)(standard.TemperatureControl.Value ? 1 : 0);
            return settings;
        }

        /// <summary>
        /// Copies the device tolerance limits onto the fascade in a fixed order. First the s-factor
        /// switch, then the symmetry pre-check for one method, then the six angle sets, then that
        /// method's -15 DeltaE override, then the total limits, and last the effect settings. Total
        /// and graininess limits must already be in absolute mode, or FormatException is thrown
        /// after the earlier writes have been made.
        /// </summary>
        static void SetParametersFascade(StandardFascade fascade, ref TStandard source) {
            if(fascade == null)
                throw new ArgumentNullException(nameof(fascade));

            if(fascade.ToleranceSettings?.SFactorsSettings?.AutoCalcSFactors != null)
                fascade.ToleranceSettings.SFactorsSettings.AutoCalcSFactors.Value = source.Parameter.calcSFactorsOnDevice != 0;

            var toleranceSettings = fascade.ToleranceSettings;
            if(toleranceSettings != null) {
                if(fascade.ToleranceMethode != null && fascade.ToleranceMethode.Value == ToleranceMethodeEnum.dEDaimler) {
                    // For this method, if any of the six device angle sets is asymmetric, DeltaL
                    // symmetry is switched off on every angle child. This must happen before the
                    // per-angle copy, because SetParameterSetFascade writes MinFailed and
                    // MinWarning only when IsSymmetric is not true. Example: if only the 25 set
                    // has mL -1.2 and pL 1.0, every DeltaL becomes asymmetric and all six sets get
                    // their mL copied.
                    if(IsNotSymmetric(source.Parameter.ps_45asN15) || IsNotSymmetric(source.Parameter.ps_45as15) || IsNotSymmetric(source.Parameter.ps_45as25) || IsNotSymmetric(source.Parameter.ps_45as45) ||
                        IsNotSymmetric(source.Parameter.ps_45as75) || IsNotSymmetric(source.Parameter.ps_45as110)) {
                        foreach(DeltaEColorParameterSet set in toleranceSettings.AngleChildren) {
                            // Only explicit true values are cleared. A null IsSymmetric already
                            // counts as not symmetric downstream.
                            if(set.DeltaL.IsSymmetric == true)
                                set.DeltaL.IsSymmetric = false;
                        }
                    }
                }

                // Each model angle is paired with its device set by ref. An absent model angle
                // leaves its device set unread.
                if(toleranceSettings.AngleMinus15 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45asN15, toleranceSettings.AngleMinus15, source.Settings.ToleranceMethode);
                if(toleranceSettings.Angle15 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45as15, toleranceSettings.Angle15, source.Settings.ToleranceMethode);
                if(toleranceSettings.Angle25 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45as25, toleranceSettings.Angle25, source.Settings.ToleranceMethode);
                if(toleranceSettings.Angle45 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45as45, toleranceSettings.Angle45, source.Settings.ToleranceMethode);
                if(toleranceSettings.Angle75 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45as75, toleranceSettings.Angle75, source.Settings.ToleranceMethode);
                if(toleranceSettings.Angle110 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter, ref source.Parameter.ps_45as110, toleranceSettings.Angle110, source.Settings.ToleranceMethode);
                // Runs after the per-angle copy so that the XValue limits replace whatever the -15
                // DeltaE received there. The device enum is tested here, which is the same
                // single-variant row as the model method tested above.
                if(source.Settings.ToleranceMethode == TToleranceMethode.dE_Daimler) {
                    if(toleranceSettings.AngleMinus15?.DeltaE != null) {
                        // A negative warning or the float-null marker leaves MaxWarning unchanged.
                        // MaxFailed is always overwritten.
                        if(source.Parameter.ps_all.XValue_warning >= 0.0f && !NumberRange.IsFloatNull(source.Parameter.ps_all.XValue_warning))
                            toleranceSettings.AngleMinus15.DeltaE.MaxWarning = source.Parameter.ps_all.XValue_warning;
                        toleranceSettings.AngleMinus15.DeltaE.MaxFailed = source.Parameter.ps_all.XValue_failed;
                    }
                }
                // Each total needs an absolute-mode limit. A missing Mode counts as wrong and
                // throws. The warning and failed values are then copied straight from ps_all.
                if(toleranceSettings.dETotal?.Limit != null) {
                    InheritancePropertyScaleTolerance limit = toleranceSettings.dETotal.Limit;
                    if(limit.Mode == null || limit.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("dETotal needs absolute tolerances");
                    }
                    limit.MaxWarning = source.Parameter.ps_all.dETotal_warning;
                    limit.MaxFailed = source.Parameter.ps_all.dETotal_failed;
                }
                if(toleranceSettings.dSE?.Limit != null) {
                    InheritancePropertyScaleTolerance limit = toleranceSettings.dSE.Limit;
                    if(limit.Mode == null || limit.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("dSE needs absolute tolerances");
                    }
                    limit.MaxWarning = source.Parameter.ps_all.dSETotal_warning;
                    limit.MaxFailed = source.Parameter.ps_all.dSETotal_failed;
                }
                if(toleranceSettings.dEmean?.Limit != null) {
                    InheritancePropertyScaleTolerance limit = toleranceSettings.dEmean.Limit;
                    if(limit.Mode == null || limit.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("dEmean needs absolute tolerances");
                    }
                    limit.MaxWarning = source.Parameter.ps_all.dEavg_warning;
                    limit.MaxFailed = source.Parameter.ps_all.dEavg_failed;
                }
            }

            // Effect settings are handled only when present. Sparkle limits go through the texture
            // overload of SetParameterSetFascade, which also demands absolute mode.
            if(fascade.EffectSettings != null) {
                if(fascade.EffectSettings.Sparkle15 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter.ps_E15, fascade.EffectSettings.Sparkle15);
                if(fascade.EffectSettings.Sparkle45 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter.ps_E45, fascade.EffectSettings.Sparkle45);
                if(fascade.EffectSettings.Sparkle75 != null)
                    SetParameterSetFascade(fascade, ref source.Parameter.ps_E75, fascade.EffectSettings.Sparkle75);

                if(fascade.EffectSettings.Graininess?.Limit != null) {
                    InheritancePropertyScaleTolerance limit = fascade.EffectSettings.Graininess.Limit;
                    if(limit.Mode == null || limit.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("Graininess.Limit needs absolute tolerances");
                    }

                    limit.MaxWarning = source.Parameter.ps_all.p_Grain_warning;
                    limit.MaxFailed = source.Parameter.ps_all.p_Grain_failed;
                }

                // WeightedBy is copied independently of the Limit, so it is set even when the
                // graininess limit is absent.
                if(fascade.EffectSettings.Graininess?.WeightedBy != null) {
                    fascade.EffectSettings.Graininess.WeightedBy.Value = source.Parameter.ps_all.tol_G;
                }

                // dSTotal limits are copied only while it is enabled, so a disabled dSTotal keeps
                // its existing limits. This also means its mode is not checked.
                if(fascade.EffectSettings.dSTotal?.Limit != null && fascade.EffectSettings.dSTotal.IsEnabled) {
                    InheritancePropertyScaleTolerance limit = fascade.EffectSettings.dSTotal.Limit;
                    if(limit.Mode == null || limit.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("dSTotal needs absolute tolerances");
                    }
                    limit.MaxWarning = source.Parameter.ps_all.dSTotal_warning;
                    limit.MaxFailed = source.Parameter.ps_all.dSTotal_failed;
                }
            }
        }

        /// <summary>
        /// A set counts as symmetric only when each m value is exactly the negation of its p value
        /// for L, a, b, C and H, compared as floats without tolerance. For example mL -0.8 with pL
        /// 0.8 is symmetric, but pL 0.80001 is not. A NaN in any pair also reports asymmetric,
        /// because NaN never compares equal.
        /// </summary>
        private static bool IsNotSymmetric(TParameterSet parameterSet) {
            return parameterSet.mL != -parameterSet.pL
               || parameterSet.ma != -parameterSet.pa
               || parameterSet.mb != -parameterSet.pb
               || parameterSet.mC != -parameterSet.pC
               || parameterSet.mH != -parameterSet.pH;
        }

        #region into device conversion

        /// <summary>
        /// Starts from TParameter.Create and fills it without the dE* device post-processing. Any
        /// field the fascade does not supply keeps its Create value.
        /// </summary>
        public static TParameter ConvertParameter(StandardFascade standard) {
            TParameter result = TParameter.Create();
            ConvertParameter(standard, ref result);
            return result;
        }

        /// <summary>
        /// Like ConvertParameter, but MakeFloatNull runs before the fill so that only values the
        /// fascade supplies replace what it set. For dEComb and dE94met, the given spectrum adds
        /// sigma deltas and s-factors to the result; other methods compute the color and use
        /// nothing from it.
        /// </summary>
        public static TParameter ConvertParameterWithSpectrum(StandardFascade standard, MeasureValue standardSpectrum) {
            TParameter result = TParameter.Create();
            result.MakeFloatNull();
            ConvertParameter(standard, ref result);

            if(standardSpectrum != null) {
                // The color is computed under the standard's own illuminant/observer, so results
                // change when IllObs changes.
                ColorResult color = BYKmacMath.Instance.GetColor(standardSpectrum, standard.IllObs.Value);
                if(standard.ToleranceMethode.Value == ToleranceMethodeEnum.dEComb) {
                    if(color == null) {
                        color = BYKmacMath.Instance.GetColor(standardSpectrum, standard.IllObs.Value);
                    }
                    // The sigma deltas go into result first and the s-factors are then calculated
                    // from the same color. Both calls write into result by ref, after the fascade
                    // values are in place, so they take precedence over them.
                    BYKmacMath.Instance.SetSigmaDeltaComp(color, ref result);
                    BYKmacWrapper.CalcSFactorABDeltaEcomp(color, ref result);
                }
                if(standard.ToleranceMethode.Value == ToleranceMethodeEnum.dE94met) {
                    if(color == null) {
                        color = BYKmacMath.Instance.GetColor(standardSpectrum, standard.IllObs.Value);
                    }
                    // Same two-step pattern as the dEComb branch, using the 94met variants of both
                    // calls.
                    BYKmacMath.Instance.SetSigmaDelta94Met(color, ref result);
                    BYKmacWrapper.CalcSFactorABDeltaE94Met(color, ref result);
                }
            }

            return result;
        }

        /// <summary>
        /// Fills an existing device parameter from the fascade. Fields are written only where the
        /// fascade supplies a value, so any preset in parameter survives otherwise. Angle sets come
        /// first, then the -15 XValue override for one method, the totals, the optional dE* device
        /// encoding, the effects and the s-factor switch. Throws ArgumentNullException for a null
        /// standard and FormatException for non-absolute graininess or sparkle limits.
        /// </summary>
        public static void ConvertParameter(StandardFascade standard, ref TParameter parameter, bool deviceFormat = false) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            var toleranceSettings = standard.ToleranceSettings;
            if(toleranceSettings != null) {
                // Each present model angle writes its device set. ConvertParameterSet also writes
                // the shared ps_all pro_Warning and pro_Failed, so the last percental angle in
                // this sequence decides those values.
                if(toleranceSettings.AngleMinus15 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45asN15, toleranceSettings.AngleMinus15);
                if(toleranceSettings.Angle15 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45as15, toleranceSettings.Angle15);
                if(toleranceSettings.Angle25 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45as25, toleranceSettings.Angle25);
                if(toleranceSettings.Angle45 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45as45, toleranceSettings.Angle45);
                if(toleranceSettings.Angle75 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45as75, toleranceSettings.Angle75);
                if(toleranceSettings.Angle110 != null)
                    ConvertParameterSet(standard, ref parameter, ref parameter.ps_45as110, toleranceSettings.Angle110);
                // For this method the -15 DeltaE limits go to ps_all XValue directly as MaxWarning
                // and MaxFailed, not through GetAbsolute*. This is the reverse of the override in
                // SetParametersFascade.
                if(standard.ToleranceMethode != null && standard.ToleranceMethode.Value == ToleranceMethodeEnum.dEDaimler) {
                    if(toleranceSettings.AngleMinus15?.DeltaE != null) {
                        if(toleranceSettings.AngleMinus15.DeltaE.MaxWarning != null) {
                            parameter.ps_all.XValue_warning = toleranceSettings.AngleMinus15.DeltaE.MaxWarning.Value;
                        }
                        if(toleranceSettings.AngleMinus15.DeltaE.MaxFailed != null) {
                            parameter.ps_all.XValue_failed = toleranceSettings.AngleMinus15.DeltaE.MaxFailed.Value;
                        }
                    }
                }
                // A fresh ScaleTolerance serves as scratch. FillScaleTolerance returns null for a
                // missing Limit, which skips the block. Unlike SetParametersFascade, no mode check
                // happens here; the device gets what GetAbsoluteMaxFailed and
                // GetAbsoluteMaxWarning return.
                if(toleranceSettings.dETotal != null) {
                    ScaleTolerance scaleTolerance = new ScaleTolerance();
                    if(FillScaleTolerance(scaleTolerance, toleranceSettings.dETotal.Limit) != null) {
                        if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                            parameter.ps_all.dETotal_failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                        }
                        if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                            parameter.ps_all.dETotal_warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                        }
                    }
                }
                if(toleranceSettings.dSE != null) {
                    ScaleTolerance scaleTolerance = new ScaleTolerance();
                    if(FillScaleTolerance(scaleTolerance, toleranceSettings.dSE.Limit) != null) {
                        if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                            parameter.ps_all.dSETotal_failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                        }
                        if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                            parameter.ps_all.dSETotal_warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                        }
                    }
                }
                if(toleranceSettings.dEmean != null) {
                    ScaleTolerance scaleTolerance = new ScaleTolerance();
                    if(FillScaleTolerance(scaleTolerance, toleranceSettings.dEmean.Limit) != null) {
                        if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                            parameter.ps_all.dEavg_failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                        }
                        if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                            parameter.ps_all.dEavg_warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                        }
                    }
                }

                // Must follow the angle conversion, because ToDevice moves the pWarn* and mWarn*
                // values that ConvertParameterSet just wrote into the g* fields. It only runs with
                // deviceFormat true, so ConvertParameter(standard) and
                // ConvertParameterWithSpectrum never encode.
                if(deviceFormat && standard.ToleranceMethode.Value == ToleranceMethodeEnum.dEStar) {
                    DeStarPrePostProcessor.ToDevice(standard, ref parameter);
                }
            }

            if(standard.EffectSettings != null) {
                if(standard.EffectSettings.Sparkle15 != null)
                    ConvertParameterSet(standard, ref parameter.ps_E15, standard.EffectSettings.Sparkle15);
                if(standard.EffectSettings.Sparkle45 != null)
                    ConvertParameterSet(standard, ref parameter.ps_E45, standard.EffectSettings.Sparkle45);
                if(standard.EffectSettings.Sparkle75 != null)
                    ConvertParameterSet(standard, ref parameter.ps_E75, standard.EffectSettings.Sparkle75);

                // Graininess needs an absolute limit. The pro values are ratios to Target,
                // defaulting to 0 for warning and 1 for failed when Target or the limit is
                // missing. Example: Target 4, MaxWarning 2, MaxFailed 3 gives pro_Grain_warning
                // 0.5 and pro_Grain_failed 0.75. A Target of 0 gives Infinity or NaN by float
                // division.
                if(standard.EffectSettings.Graininess != null) {
                    ScaleTolerance scaleTolerance = new ScaleTolerance();
                    if(FillScaleTolerance(scaleTolerance, standard.EffectSettings.Graininess.Limit) != null) {
                        if(scaleTolerance.Mode == null || scaleTolerance.Mode.Value != ScaleToleranceMode.Absolute) {
                            throw new FormatException("Graininess.Limit needs absolute tolerances");
                        }

                        float warning = 0;
                        float failed = 1;

                        if(scaleTolerance.Target != null) {
                            if(scaleTolerance.MaxWarning != null) {
                                warning = scaleTolerance.MaxWarning.Value / scaleTolerance.Target.Value;
                            }
                        }
                        if(scaleTolerance.Target != null) {
                            if(scaleTolerance.MaxFailed != null) {
                                failed = scaleTolerance.MaxFailed.Value / scaleTolerance.Target.Value;
                            }
                        }

                        parameter.ps_all.pro_Grain_failed = failed;
                        parameter.ps_all.pro_Grain_warning = warning;

                        // The plain maxima are copied unconverted, while the minima go through
                        // GetAbsoluteMinWarning and GetAbsoluteMinFailed.
                        if(scaleTolerance.MaxWarning != null) {
                            parameter.ps_all.p_Grain_warning = scaleTolerance.MaxWarning.Value;
                        }
                        if(scaleTolerance.MaxFailed != null) {
                            parameter.ps_all.p_Grain_failed = scaleTolerance.MaxFailed.Value;
                        }
                        if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                            parameter.ps_all.n_Grain_warning = scaleTolerance.GetAbsoluteMinWarning().Value;
                        }
                        if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                            parameter.ps_all.n_Grain_failed = scaleTolerance.GetAbsoluteMinFailed().Value;
                        }
                    }

                    // Copied whether or not a Limit exists, mirroring the reverse copy in
                    // SetParametersFascade.
                    if(standard.EffectSettings.Graininess.WeightedBy != null) {
                        parameter.ps_all.tol_G = standard.EffectSettings.Graininess.WeightedBy.Value;
                    }
                }
                // Written regardless of whether dSTotal is enabled and without a mode check.
                if(standard.EffectSettings.dSTotal != null) {
                    ScaleTolerance scaleTolerance = new ScaleTolerance();
                    if(FillScaleTolerance(scaleTolerance, standard.EffectSettings.dSTotal.Limit) != null) {
                        if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                            parameter.ps_all.dSTotal_failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                        }
                        if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                            parameter.ps_all.dSTotal_warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                        }
                    }
                }
            }

            // The device switch changes only when AutoCalcSFactors holds a value. An unset value
            // leaves calcSFactorsOnDevice as it was.
            if(standard.ToleranceSettings?.SFactorsSettings?.AutoCalcSFactors != null && standard.ToleranceSettings.SFactorsSettings.AutoCalcSFactors.HasValue) {
                parameter.calcSFactorsOnDevice = standard.ToleranceSettings.SFactorsSettings.AutoCalcSFactors.Value ? (short)1 : (short)0;
            }
        }

        #endregion

        #region convert enums

        /// <summary>
        /// Normalises the text with FixEnumValue for the "Temperature" enum and then matches Value
        /// case-insensitively. An unmatched text passes null on, so the UserTypeValue overload
        /// throws ArgumentNullException rather than a lookup error.
        /// </summary>
        public static TTemperature ConvertTemperature(string value) {
            if(string.IsNullOrEmpty(value))
                throw new ArgumentNullException(nameof(value));

            value = XmlDataValueEnumSerializer.FixEnumValue(value, "Temperature");
            return ConvertTemperature(TemperatureEnum.Instance.Values.FirstOrDefault(t => string.Equals(t.Value, value, StringComparison.InvariantCultureIgnoreCase)));
        }

        /// <summary>
        /// Matches on EnumValue. An unknown device value throws IndexOutOfRangeException whose
        /// message is just the parameter name.
        /// </summary>
        public static UserTypeValue ConvertTemperature(TTemperature value) {
            var a = TemperatureEnum.Instance.Values.FirstOrDefault(t => t.EnumValue == (int)value);
            if(a == null)
                throw new IndexOutOfRangeException(nameof(value));
            return a;
        }

        /// <summary>
        /// A plain cast of EnumValue with no range or membership check.
        /// </summary>
        public static TTemperature ConvertTemperature(UserTypeValue value) {
            if(value == null)
                throw new ArgumentNullException(nameof(value));
            return (TTemperature)value.EnumValue;
        }

        /// <summary>
        /// Same normalise-then-match path as the temperature version, using the "Statistic Display"
        /// enum. A miss throws IndexOutOfRangeException.
        /// </summary>
        public static TStatisticFlag ConvertStatisticDisplay(string value) {
            if(string.IsNullOrEmpty(value))
                throw new ArgumentNullException(nameof(value));

            value = XmlDataValueEnumSerializer.FixEnumValue(value, "Statistic Display");
            var a = StatisticEnum.Instance.Values.FirstOrDefault(t => string.Equals(t.Value, value, StringComparison.InvariantCultureIgnoreCase));
            if(a == null)
                throw new IndexOutOfRangeException(nameof(value));
            return (TStatisticFlag)a.EnumValue;
        }

        /// <summary>
        /// Looks the value up again by Id rather than casting directly, so a UserTypeValue that is
        /// not one of StatisticEnum's values throws even if it carries an EnumValue.
        /// </summary>
        public static TStatisticFlag ConvertStatisticDisplay(UserTypeValue value) {
            if(value == null)
                throw new ArgumentNullException(nameof(value));
            var a = StatisticEnum.Instance.Values.FirstOrDefault(t => t.Id == value.Id);
            if(a == null)
                throw new IndexOutOfRangeException(nameof(value));
            return (TStatisticFlag)a.EnumValue;
        }

        /// <summary>
        /// Reverse of the Id lookup: matches on EnumValue and throws IndexOutOfRangeException for
        /// an unknown flag.
        /// </summary>
        public static UserTypeValue ConvertStatisticDisplay(TStatisticFlag value) {
            var a = StatisticEnum.Instance.Values.FirstOrDefault(t => t.EnumValue == (int)value);
            if(a == null)
                throw new IndexOutOfRangeException(nameof(value));
            return a;
        }

        /// <summary>
        /// Only LorvenexMac entries count. The device enum accepts 0 to 15, and anything outside
        /// that range throws even when an entry exists.
        /// </summary>
        public static TIlluminationObserver ConvertIlluminationObserver(UserTypeValue illuminationObserver) {
            if(illuminationObserver == null)
                throw new ArgumentNullException(nameof(illuminationObserver));

            // Matching is by Id, so any UserTypeValue with the same Id is accepted, not only the
            // enum's own instance.
            var val = IllObsEnum.Instance.LorvenexMacValues.FirstOrDefault(i => i.Id == illuminationObserver.Id);
            if(val == null)
                throw new ArgumentException(nameof(illuminationObserver));
            var result = (TIlluminationObserver)val.EnumValue;
            if(result < 0 || (int)result >= 16) {
                throw new ArgumentException(nameof(illuminationObserver));
            }
            return result;
        }

        /// <summary>
        /// Text variant of the conversion above. It matches Value case-insensitively within the
        /// same subset and applies the same 0 to 15 bound. Both failures throw ArgumentException.
        /// </summary>
        public static TIlluminationObserver ConvertIlluminationObserverToEnum(string value) {
            if(string.IsNullOrEmpty(value))
                throw new ArgumentNullException(nameof(value));

            var val = IllObsEnum.Instance.LorvenexMacValues.FirstOrDefault(i => string.Equals(value, i.Value, StringComparison.InvariantCultureIgnoreCase));
            if(val == null)
                throw new ArgumentException("illuminationObserver");
            var result = (TIlluminationObserver)val.EnumValue;
            if(result < 0 || (int)result >= 16) {
                throw new ArgumentException("illuminationObserver");
            }
            return result;
        }

        /// <summary>
        /// No range check in this direction: any device value with a matching EnumValue in the
        /// subset is returned.
        /// </summary>
        public static UserTypeValue ConvertIlluminationObserver(TIlluminationObserver value) {
            var a = IllObsEnum.Instance.LorvenexMacValues.FirstOrDefault(i => i.EnumValue == (int)value);
            if(a == null) {
                throw new IndexOutOfRangeException(nameof(value));
            }
            return a;
        }

        /// <summary>
        /// Both the method and the sub-method must match the same row. Example: (dEDIN6175, null)
        /// matches no row and throws IndexOutOfRangeException, while (dEDIN6175, E) returns dEeDIN.
        /// </summary>
        public static TToleranceMethode ConvertToleranceMethode(UserTypeValue toleranceMethode, UserTypeValue subMethode) {
            if(toleranceMethode == null)
                throw new ArgumentNullException(nameof(toleranceMethode));

            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(i => i.ToleranceMethode == toleranceMethode && i.SubToleranceMethode == subMethode);
            if(relation == null) {
                throw new IndexOutOfRangeException();
            }

            return relation.TToleranceMethode;
        }

        /// <summary>
        /// Same two-key match as ConvertToleranceMethode, but returns the row's MeasureMethod.
        /// </summary>
        public static MeasureMethod ConvertToleranceMethodeToMeasureMethode(UserTypeValue toleranceMethode, UserTypeValue subMethode) {
            if(toleranceMethode == null)
                throw new ArgumentNullException(nameof(toleranceMethode));

            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(i => i.ToleranceMethode == toleranceMethode && i.SubToleranceMethode == subMethode);
            if(relation == null) {
                throw new IndexOutOfRangeException();
            }

            return relation.MeasureMethod;
        }

        /// <summary>
        /// Ignores sub-methods and takes the first row of the family. This is enough because every
        /// row of a family shares its MeasureMethod.
        /// </summary>
        public static MeasureMethod ConvertToleranceMethodeToMeasureMethode(UserTypeValue toleranceMethode) {
            if(toleranceMethode == null)
                throw new ArgumentNullException(nameof(toleranceMethode));

            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(i => i.ToleranceMethode == toleranceMethode);
            if(relation == null) {
                throw new IndexOutOfRangeException();
            }

            return relation.MeasureMethod;
        }

        /// <summary>
        /// Reads method and sub-method from the fascade, treating a missing property as null. A
        /// missing method then throws ArgumentNullException in the overload it calls.
        /// </summary>
        public static TToleranceMethode ConvertToleranceMethode(StandardFascade fascade) {
            if(fascade == null)
                throw new ArgumentNullException(nameof(fascade));

            UserTypeValue toleranceMethod = null;
            if(fascade.ToleranceMethode?.Value != null)
                toleranceMethod = fascade.ToleranceMethode.Value;

            UserTypeValue subToleranceMethode = null;
            if(fascade.ToleranceSettings?.ToleranceSubMethode?.Value != null)
                subToleranceMethode = fascade.ToleranceSettings.ToleranceSubMethode.Value;

            return ConvertToleranceMethode(toleranceMethod, subToleranceMethode);
        }

        /// <summary>
        /// Returns null for a device value with no row instead of throwing.
        /// </summary>
        public static string ConvertToleranceMethodeToString(TToleranceMethode methode) {
            return toleranceMethodeDictionary.FirstOrDefault(i => i.TToleranceMethode == methode)?.Name;
        }

        /// <summary>
        /// Case-insensitive name match. A null or unknown name throws ArgumentOutOfRangeException,
        /// and the message includes the text given.
        /// </summary>
        public static TToleranceMethode ConvertToleranceMethodeToEnum(string methode) {
            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(v => string.Equals(methode, v.Name, StringComparison.InvariantCultureIgnoreCase));
            if(relation == null) {
                throw new ArgumentOutOfRangeException(nameof(methode), "Unknown method " + methode);
            }
            return relation.TToleranceMethode;
        }

        /// <summary>
        /// Same match, but a null or unknown name returns defaultValue, because string.Equals with
        /// a null argument never matches a row name.
        /// </summary>
        public static TToleranceMethode ConvertToleranceMethodeToEnum(string methode, TToleranceMethode defaultValue) {
            ToleranceMethodeRelation relation = toleranceMethodeDictionary.FirstOrDefault(v => string.Equals(methode, v.Name, StringComparison.InvariantCultureIgnoreCase));
            if(relation == null) {
                return defaultValue;
            }
            return relation.TToleranceMethode;
        }

        /// <summary>
        /// Returns the model method only. Use the tuple overloads below when the sub-method is also
        /// needed.
        /// </summary>
        public static UserTypeValue ConvertToleranceMethodeToToleranceEnum(TToleranceMethode methode) {
            var relation = toleranceMethodeDictionary.FirstOrDefault(v => v.TToleranceMethode == methode);
            if(relation == null) {
                throw new IndexOutOfRangeException(nameof(methode));
            }
            return relation.ToleranceMethode;
        }

        public static MeasureMethod ConvertToleranceMethodeToMeasureMethode(TToleranceMethode methode) {
            var relation = toleranceMethodeDictionary.FirstOrDefault(v => v.TToleranceMethode == methode);
            if(relation == null) {
                throw new IndexOutOfRangeException(nameof(methode));
            }
            return relation.MeasureMethod;
        }

        /// <summary>
        /// Returns the model method together with the sub-method, which is null for single-variant
        /// rows. An unknown name throws IndexOutOfRangeException.
        /// </summary>
        public static Tuple<UserTypeValue, UserTypeValue> ConvertToleranceMethodeToToleranceAndSubToleranceEnum(string methode) {
            var relation = toleranceMethodeDictionary.FirstOrDefault(v => string.Equals(methode, v.Name, StringComparison.InvariantCultureIgnoreCase));
            if(relation == null) {
                throw new IndexOutOfRangeException(nameof(methode));
            }
            return new Tuple<UserTypeValue, UserTypeValue>(relation.ToleranceMethode, relation.SubToleranceMethode);
        }

        /// <summary>
        /// Same tuple, keyed by device value.
        /// </summary>
        public static Tuple<UserTypeValue, UserTypeValue> ConvertToleranceMethodeToToleranceAndSubToleranceEnum(TToleranceMethode methode) {
            var relation = toleranceMethodeDictionary.FirstOrDefault(v => v.TToleranceMethode == methode);
            if(relation == null) {
                throw new IndexOutOfRangeException(nameof(methode));
            }
            return new Tuple<UserTypeValue, UserTypeValue>(relation.ToleranceMethode, relation.SubToleranceMethode);
        }

        #endregion

        /// <summary>
        /// Sets one device bit per enabled angle. A missing angle leaves its bit clear. Example:
        /// only -15 and 45 enabled gives DA_n15 | DA_45.
        /// </summary>
        public static TDisplayAngles ConvertDisplayAngles(DeltaEColorSettings settings) {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            var result = TDisplayAngles.None;
            if(settings.AngleMinus15 != null && settings.AngleMinus15.IsEnabled)
                result |= TDisplayAngles.DA_n15;
            if(settings.Angle15 != null && settings.Angle15.IsEnabled)
                result |= TDisplayAngles.DA_15;
            if(settings.Angle25 != null && settings.Angle25.IsEnabled)
                result |= TDisplayAngles.DA_25;
            if(settings.Angle45 != null && settings.Angle45.IsEnabled)
                result |= TDisplayAngles.DA_45;
            if(settings.Angle75 != null && settings.Angle75.IsEnabled)
                result |= TDisplayAngles.DA_75;
            if(settings.Angle110 != null && settings.Angle110.IsEnabled)
                result |= TDisplayAngles.DA_110;
            return result;
        }

        /// <summary>
        /// Reverse of ConvertDisplayAngles. Each IsEnabled is assigned only when it differs from
        /// the bit. All six angle settings are dereferenced, so none may be null.
        /// </summary>
        public static void SetDisplayAnglesInFascade(DeltaEColorSettings settings, TDisplayAngles angles) {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            bool value = (angles & TDisplayAngles.DA_n15) == TDisplayAngles.DA_n15;
            if(value != settings.AngleMinus15.IsEnabled)
                settings.AngleMinus15.IsEnabled = value;
            value = (angles & TDisplayAngles.DA_15) == TDisplayAngles.DA_15;
            if(value != settings.Angle15.IsEnabled)
                settings.Angle15.IsEnabled = value;
            value = (angles & TDisplayAngles.DA_25) == TDisplayAngles.DA_25;
            if(value != settings.Angle25.IsEnabled)
                settings.Angle25.IsEnabled = value;
            value = (angles & TDisplayAngles.DA_45) == TDisplayAngles.DA_45;
            if(value != settings.Angle45.IsEnabled)
                settings.Angle45.IsEnabled = value;
            value = (angles & TDisplayAngles.DA_75) == TDisplayAngles.DA_75;
            if(value != settings.Angle75.IsEnabled)
                settings.Angle75.IsEnabled = value;
            value = (angles & TDisplayAngles.DA_110) == TDisplayAngles.DA_110;
            if(value != settings.Angle110.IsEnabled)
                settings.Angle110.IsEnabled = value;
        }

        /// <summary>
        /// Lab and LCh are always set whatever the fascade holds. The totals contribute a bit only
        /// when present and enabled. Flop and dMax must exist, since their Value is read without a
        /// null check.
        /// </summary>
        public static TScaleDisplay ConvertDisplayScaleFlag(StandardFascade standard) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            var result = TScaleDisplay.None;
            if(standard.Flop.Value)
                result |= TScaleDisplay.Flop;
            var toleranceSettings = standard.ToleranceSettings;
            if(toleranceSettings != null) {
                if(toleranceSettings.dETotal != null && toleranceSettings.dETotal.IsEnabled)
                    result |= TScaleDisplay.dETotal;
                if(toleranceSettings.dEmean != null && toleranceSettings.dEmean.IsEnabled)
                    result |= TScaleDisplay.dEAvg;
                if(toleranceSettings.dSE != null && toleranceSettings.dSE.IsEnabled)
                    result |= TScaleDisplay.dSETotal;
            }
            if(standard.dMax.Value)
                result |= TScaleDisplay.dMax;
            result |= TScaleDisplay.Lab;
            result |= TScaleDisplay.LCh;
            return result;
        }

        /// <summary>
        /// Reverse of ConvertDisplayScaleFlag. The Lab and LCh bits are ignored. Missing totals are
        /// skipped, but Flop and dMax are written unconditionally.
        /// </summary>
        static void SetDisplayScaleFlagFascade(StandardFascade standard, TScaleDisplay value) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            standard.Flop.Value = (value & TScaleDisplay.Flop) == TScaleDisplay.Flop;
            var toleranceSettings = standard.ToleranceSettings;
            if(toleranceSettings != null) {
                if(toleranceSettings.dETotal != null) {
                    toleranceSettings.dETotal.IsEnabled = (value & TScaleDisplay.dETotal) == TScaleDisplay.dETotal;
                }
                if(toleranceSettings.dEmean != null) {
                    toleranceSettings.dEmean.IsEnabled = (value & TScaleDisplay.dEAvg) == TScaleDisplay.dEAvg;
                }
                if(toleranceSettings.dSE != null) {
                    toleranceSettings.dSE.IsEnabled = (value & TScaleDisplay.dSETotal) == TScaleDisplay.dSETotal;
                }
            }
            standard.dMax.Value = (value & TScaleDisplay.dMax) == TScaleDisplay.dMax;
        }

        /// <summary>
        /// One bit per present and enabled effect setting. A missing setting leaves its bit clear.
        /// </summary>
        public static TEffectFlag ConvertEffectFlag(EffectSettings settings) {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            var result = TEffectFlag.None;
            if(settings.dSTotal != null && settings.dSTotal.IsEnabled)
                result |= TEffectFlag.dSTotal;
            if(settings.Sparkle15 != null && settings.Sparkle15.IsEnabled)
                result |= TEffectFlag.LORVENEX15;
            if(settings.Sparkle45 != null && settings.Sparkle45.IsEnabled)
                result |= TEffectFlag.LORVENEX45;
            if(settings.Sparkle75 != null && settings.Sparkle75.IsEnabled)
                result |= TEffectFlag.LORVENEX75;
            if(settings.Graininess != null && settings.Graininess.IsEnabled)
                result |= TEffectFlag.G;
            return result;
        }

        /// <summary>
        /// Reverse of ConvertEffectFlag: each present setting's IsEnabled follows its bit, and
        /// missing settings are skipped.
        /// </summary>
        static void SetEffectFlagFascade(EffectSettings effectSettings, TEffectFlag value) {
            if(effectSettings == null)
                throw new ArgumentNullException(nameof(effectSettings));

            if(effectSettings.dSTotal != null) {
                effectSettings.dSTotal.IsEnabled = (value & TEffectFlag.dSTotal) == TEffectFlag.dSTotal;
            }
            if(effectSettings.Sparkle15 != null) {
                effectSettings.Sparkle15.IsEnabled = (value & TEffectFlag.LORVENEX15) == TEffectFlag.LORVENEX15;
            }
            if(effectSettings.Sparkle45 != null) {
                effectSettings.Sparkle45.IsEnabled = (value & TEffectFlag.LORVENEX45) == TEffectFlag.LORVENEX45;
            }
            if(effectSettings.Sparkle75 != null) {
                effectSettings.Sparkle75.IsEnabled = (value & TEffectFlag.LORVENEX75) == TEffectFlag.LORVENEX75;
            }
            if(effectSettings.Graininess != null) {
                effectSettings.Graininess.IsEnabled = (value & TEffectFlag.G) == TEffectFlag.G;
            }
        }

        /// <summary>
        /// Collects the pass/fail switches into device flags. The dE and LabCh switches are found
        /// by id through FindProperty, so they are picked up only when the tolerance settings
        /// contain those properties. Of the sparkle settings, only Sparkle15 feeds PassFaildS.
        /// </summary>
        public static TSettingsFlag ConvertFlag(StandardFascade standard) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            var result = TSettingsFlag.None;
            if(standard.ToleranceSettings != null) {
                var toleranceSettings = standard.ToleranceSettings;
                if(toleranceSettings.dETotal?.PassFail != null && toleranceSettings.dETotal.PassFail.Value) {
                    result |= TSettingsFlag.PassFaildEtotal;
                }
                if(toleranceSettings.dEmean?.PassFail != null && toleranceSettings.dEmean.PassFail.Value) {
                    result |= TSettingsFlag.PassFaildEAvg;
                }
                if(toleranceSettings.dSE?.PassFail != null && toleranceSettings.dSE.PassFail.Value) {
                    result |= TSettingsFlag.PassFaildSEtotal;
                }
                // A missing property leaves the flag clear, the same as a false value.
                var p = toleranceSettings.FindProperty<InheritancePropertyBool>(NumberRange.Id_dEPassFail);
                if(p != null && p.Value) {
                    result |= TSettingsFlag.PassFaildE;
                }
                p = toleranceSettings.FindProperty<InheritancePropertyBool>(NumberRange.Id_LabChPassFail);
                if(p != null && p.Value) {
                    result |= TSettingsFlag.PassFailLabCh;
                }
            }
            if(standard.EffectSettings?.dSTotal?.PassFail != null && standard.EffectSettings.dSTotal.PassFail.Value) {
                result |= TSettingsFlag.PassFaildStotal;
            }
            if(standard.EffectSettings?.dSTotal?.PassFail != null && standard.EffectSettings.dSTotal.PassFail.Value) {
                result |= TSettingsFlag.PassFaildStotal;
            }
            if(standard.EffectSettings?.Sparkle15?.PassFail != null && standard.EffectSettings.Sparkle15.PassFail.Value) {
                result |= TSettingsFlag.PassFaildS;
            }
            if(standard.EffectSettings?.Graininess?.PassFail != null && standard.EffectSettings.Graininess.PassFail.Value) {
                result |= TSettingsFlag.PassFaildG;
            }
            return result;
        }

        /// <summary>
        /// Reverse of ConvertFlag. Each present PassFail property is overwritten from its bit and
        /// missing ones are skipped. PassFaildS is written only to Sparkle15, so other sparkle
        /// angles keep their own values.
        /// </summary>
        public static void SetFlagFascade(StandardFascade standard, TSettingsFlag value) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));

            if(standard.ToleranceSettings != null) {
                var toleranceSettings = standard.ToleranceSettings;
                if(toleranceSettings.dETotal?.PassFail != null) {
                    standard.ToleranceSettings.dETotal.PassFail.Value = (value & TSettingsFlag.PassFaildEtotal) == TSettingsFlag.PassFaildEtotal;
                }
                if(toleranceSettings.dEmean?.PassFail != null) {
                    toleranceSettings.dEmean.PassFail.Value = (value & TSettingsFlag.PassFaildEAvg) == TSettingsFlag.PassFaildEAvg;
                }
                if(toleranceSettings.dSE?.PassFail != null) {
                    toleranceSettings.dSE.PassFail.Value = (value & TSettingsFlag.PassFaildSEtotal) == TSettingsFlag.PassFaildSEtotal;
                }
                var p = toleranceSettings.FindProperty<InheritancePropertyBool>(NumberRange.Id_dEPassFail);
                if(p != null) {
                    p.Value = (value & TSettingsFlag.PassFaildE) == TSettingsFlag.PassFaildE;
                }
                p = toleranceSettings.FindProperty<InheritancePropertyBool>(NumberRange.Id_LabChPassFail);
                if(p != null) {
                    p.Value = (value & TSettingsFlag.PassFailLabCh) == TSettingsFlag.PassFailLabCh;
                }
            }
            if(standard.EffectSettings?.dSTotal?.PassFail != null) {
                standard.EffectSettings.dSTotal.PassFail.Value = (value & TSettingsFlag.PassFaildStotal) == TSettingsFlag.PassFaildStotal;
            }
            if(standard.EffectSettings?.Sparkle15?.PassFail != null) {
                standard.EffectSettings.Sparkle15.PassFail.Value = (value & TSettingsFlag.PassFaildS) == TSettingsFlag.PassFaildS;
            }
            if(standard.EffectSettings?.Graininess?.PassFail != null) {
                standard.EffectSettings.Graininess.PassFail.Value = (value & TSettingsFlag.PassFaildG) == TSettingsFlag.PassFaildG;
            }
        }

        /// <summary>
        /// Copies the device difference statistics into a model result, one scale array each for L,
        /// a, b, c, h and E. Entries whose HasValue is not positive become null. Flop is copied
        /// only when flagged.
        /// </summary>
        public static DeltaColorResult ConvertColorResult(TDifferenceValue statistics) {
            DeltaColorResult result = new DeltaColorResult();
            ConvertDeltas(result.L, statistics.DeltaL);
            ConvertDeltas(result.a, statistics.DeltaA);
            ConvertDeltas(result.b, statistics.DeltaB);
            ConvertDeltas(result.c, statistics.DeltaC);
            ConvertDeltas(result.h, statistics.DeltaH);
            ConvertDeltas(result.E, statistics.DeltaE);
            if(statistics.Flop.HasValue > 0)
                result.Flop = statistics.Flop.Value;
            result.EAverage = GetDeltaValue(statistics.DeltaEAvg);
            return result;
        }

        /// <summary>
        /// Reads exactly six entries, so each scale array must have at least six or an
        /// IndexOutOfRangeException follows.
        /// </summary>
        static void ConvertDeltas(ColorScaleResult values, TDifferenceScaleValue[] scales) {
            for(int i = 0; i < 6; i++)
                values.Values[i] = GetDeltaValue(scales[i]);
        }

        /// <summary>
        /// A HasValue of zero or less means no value and yields null. Any positive count returns
        /// the stored float.
        /// </summary>
        private static float? GetDeltaValue(TDifferenceScaleValue scale) {
            if(scale.HasValue <= 0) {
                return null;
            }
            return scale.Value;
        }

        /// <summary>
        /// Copies one device sparkle set onto the fascade. Limit, GF and Grade must all be in
        /// absolute mode, or FormatException is thrown. GF and Grade are dereferenced without a
        /// check and must exist. Only their MaxFailed receive values; the pro_ ratios are not read
        /// back.
        /// </summary>
        private static void SetParameterSetFascade(StandardFascade standard, ref TParameterSetTexture parameterSet, EffectSparkleSettings fascadeSet) {
            if(standard == null) {
                throw new ArgumentNullException(nameof(standard));
            }
            if(fascadeSet == null) {
                throw new ArgumentNullException(nameof(fascadeSet));
            }
            if(fascadeSet.Limit == null) {
                throw new ArgumentNullException(nameof(fascadeSet.Limit));
            }

            var a = fascadeSet.Limit;
            if(a.Mode == null || a.Mode.Value != ScaleToleranceMode.Absolute) {
                throw new FormatException("Effect.Limit needs absolute tolerances");
            }
            a.MaxWarning = parameterSet.warning_tol_S;
            a.MaxFailed = parameterSet.failed_tol_S;

            a = fascadeSet.GF;
            if(a.Mode == null || a.Mode.Value != ScaleToleranceMode.Absolute) {
                throw new FormatException("Effect.GF needs absolute tolerances");
            }
            a.MaxFailed = parameterSet.tol_GF;

            a = fascadeSet.Grade;
            if(a.Mode == null || a.Mode.Value != ScaleToleranceMode.Absolute) {
                throw new FormatException("Effect.Grade needs absolute tolerances");
            }
            a.MaxFailed = parameterSet.tol_Grade;
        }

        /// <summary>
        /// Reverse of the sparkle copy. A present Limit must be absolute and carry both MaxWarning
        /// and MaxFailed. pro_failed_tol_S is fixed at 1 and pro_warning_tol_S is the
        /// warning-to-failed ratio: warning 3 with failed 4 gives 0.75. A MaxFailed of 0 gives
        /// Infinity or NaN by float division.
        /// </summary>
        private static void ConvertParameterSet(StandardFascade standard, ref TParameterSetTexture parameterSet, EffectSparkleSettings fascadeSet) {
            var scaleTolerance = new ScaleTolerance();
            if(FillScaleTolerance(scaleTolerance, fascadeSet.Limit) != null) {
                if(scaleTolerance.Mode == null || scaleTolerance.Mode.Value != ScaleToleranceMode.Absolute) {
                    throw new FormatException("EffectSparkleSettings needs absolute tolerances");
                }
                if(scaleTolerance.MaxFailed == null || scaleTolerance.MaxWarning == null) {
                    throw new FormatException("EffectSparkleSettings needs MaxWarning and MaxFailed");
                }

                parameterSet.pro_failed_tol_S = 1.0f;
                parameterSet.pro_warning_tol_S = scaleTolerance.MaxWarning.Value / scaleTolerance.MaxFailed.Value;
                parameterSet.failed_tol_S = scaleTolerance.MaxFailed.Value;
                parameterSet.warning_tol_S = scaleTolerance.MaxWarning.Value;
            }
            // GF and Grade are read without null checks, so every sparkle set must provide them
            // even when Limit is absent.
            if(fascadeSet.GF.MaxFailed != null) {
                parameterSet.tol_GF = fascadeSet.GF.MaxFailed.Value;
            }
            if(fascadeSet.Grade.MaxFailed != null) {
                parameterSet.tol_Grade = fascadeSet.Grade.MaxFailed.Value;
            }
        }

        /// <summary>
        /// Copies one device color set onto a model angle. The scalar properties are copied when
        /// present. DeltaE must be absolute or percental. Each of L, a, b, C and H must be absolute
        /// when it has a Mode. The Min values are written only for non-symmetric scales, and a NaN
        /// warning leaves the fascade warning unchanged. The toleranceMethode argument is not read.
        /// </summary>
        private static void SetParameterSetFascade(StandardFascade standard, ref TParameter parameter, ref TParameterSet parameterSet, DeltaEColorParameterSet fascadeSet, TToleranceMethode toleranceMethode) {
            if(standard == null)
                throw new ArgumentNullException(nameof(standard));
            if(fascadeSet == null)
                throw new ArgumentNullException(nameof(fascadeSet));

            if(fascadeSet.RotationAngle != null)
                fascadeSet.RotationAngle.Value = parameterSet.rotationAngle;
            if(fascadeSet.Sigma != null)
                fascadeSet.Sigma.Value = parameterSet.sigma;
            if(fascadeSet.Coo != null)
                fascadeSet.Coo.Value = parameterSet.coo;
            if(fascadeSet.Loo != null)
                fascadeSet.Loo.Value = parameterSet.loo;
            if(fascadeSet.SFactorPercentage != null)
                fascadeSet.SFactorPercentage.Value = parameterSet.sFactorPercentage;

            var de = fascadeSet.DeltaE;
            if(de != null) {
                if(!(de.Mode != null && (de.Mode.Value == ScaleToleranceMode.Absolute || de.Mode.Value == ScaleToleranceMode.Percental))) {
                    throw new FormatException("DeltaE needs absolute or percental tolerances");
                }

                // Percental DeltaE takes its warning and failed percentages from the shared ps_all
                // fields, so every angle gets the same values, and takes its Target from the set's
                // gE. For the method tested here, percental DeltaE is left untouched.
                if(de.Mode.Value == ScaleToleranceMode.Percental) {
                    if(standard.ToleranceMethode == null || standard.ToleranceMethode.Value != ToleranceMethodeEnum.dEDaimler) {
                        de.MaxWarning = parameter.ps_all.pro_Warning;
                        de.MaxFailed = parameter.ps_all.pro_Failed;
                        de.Target = parameterSet.gE;
                    }
                }
                // Absolute DeltaE takes the set's own warning and failed values.
                if(de.Mode.Value == ScaleToleranceMode.Absolute) {
                    de.MaxWarning = parameterSet.warning;
                    de.MaxFailed = parameterSet.failed;
                }
            }

            var dl = fascadeSet.DeltaL;
            if(dl != null) {
                // With no Mode, only Factor is copied for this scale and no limits are written.
                if(dl.Mode != null) {
                    if(dl.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("DeltaL needs absolute tolerances");
                    }
                    // A null IsSymmetric counts as not symmetric, so the minimum limits are
                    // written in that case too.
                    if(dl.IsSymmetric != true) {
                        dl.MinFailed = parameterSet.mL;
                        // NaN in a warning field means the device has no warning for that side,
                        // and the existing model value is kept.
                        if(!float.IsNaN(parameterSet.mWarnL))
                            dl.MinWarning = parameterSet.mWarnL;
                    }
                    dl.MaxFailed = parameterSet.pL;
                    if(!float.IsNaN(parameterSet.pWarnL))
                        dl.MaxWarning = parameterSet.pWarnL;
                }
                // The factor is copied even when the scale has no Mode.
                dl.Factor = parameterSet.gL;
            }

            var da = fascadeSet.DeltaA;
            if(da != null) {
                if(da.Mode != null) {
                    if(da.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("DeltaA needs absolute tolerances");
                    }
                    if(da.IsSymmetric != true) {
                        da.MinFailed = parameterSet.ma;
                        if(!float.IsNaN(parameterSet.mWarna))
                            da.MinWarning = parameterSet.mWarna;
                    }
                    da.MaxFailed = parameterSet.pa;
                    if(!float.IsNaN(parameterSet.pWarna))
                        da.MaxWarning = parameterSet.pWarna;
                }
                da.Factor = parameterSet.ga;
            }

            var db = fascadeSet.DeltaB;
            if(db != null) {
                if(db.Mode != null) {
                    if(db.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("DeltaB needs absolute tolerances");
                    }
                    if(db.IsSymmetric != true) {
                        db.MinFailed = parameterSet.mb;
                        if(!float.IsNaN(parameterSet.mWarnb))
                            db.MinWarning = parameterSet.mWarnb;
                    }
                    db.MaxFailed = parameterSet.pb;
                    if(!float.IsNaN(parameterSet.pWarnb))
                        db.MaxWarning = parameterSet.pWarnb;
                }
                db.Factor = parameterSet.gb;
            }

            var dc = fascadeSet.DeltaC;
            if(dc != null) {
                if(dc.Mode != null) {
                    if(dc.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("DeltaC needs absolute tolerances");
                    }
                    if(dc.IsSymmetric != true) {
                        dc.MinFailed = parameterSet.mC;
                        if(!float.IsNaN(parameterSet.mWarnC))
                            dc.MinWarning = parameterSet.mWarnC;
                    }
                    dc.MaxFailed = parameterSet.pC;
                    if(!float.IsNaN(parameterSet.pWarnC))
                        dc.MaxWarning = parameterSet.pWarnC;
                }
                dc.Factor = parameterSet.gC;
            }

            var dh = fascadeSet.DeltaH;
            if(dh != null) {
                if(dh.Mode != null) {
                    if(dh.Mode.Value != ScaleToleranceMode.Absolute) {
                        throw new FormatException("DeltaH needs absolute tolerances");
                    }
                    if(dh.IsSymmetric != true) {
                        dh.MinFailed = parameterSet.mH;
                        if(!float.IsNaN(parameterSet.mWarnH))
                            dh.MinWarning = parameterSet.mWarnH;
                    }
                    dh.MaxFailed = parameterSet.pH;
                    if(!float.IsNaN(parameterSet.pWarnH))
                        dh.MaxWarning = parameterSet.pWarnH;
                }
                dh.Factor = parameterSet.gH;
            }

            if(fascadeSet.StdError != null)
                fascadeSet.StdError.Value = parameterSet.stdErr;
        }

        /// <summary>
        /// Fills one device color set from a model angle. Sigma falls back to NumberRange.SigmaLCH
        /// for dEcmc, dE2000 and dEStar94 when no Sigma property exists; otherwise a missing Sigma
        /// leaves the device value. Each delta scale writes its limits through the GetAbsolute*
        /// accessors, and its factor defaults to 1 when unset.
        /// </summary>
        private static void ConvertParameterSet(StandardFascade standard, ref TParameter parameter, ref TParameterSet parameterSet, DeltaEColorParameterSet fascadeSet) {
            UserTypeValue toleranceMethode = null;
            if(standard.ToleranceMethode != null)
                toleranceMethode = standard.ToleranceMethode.Value;

            if(fascadeSet.RotationAngle != null)
                parameterSet.rotationAngle = fascadeSet.RotationAngle.Value;
            if(fascadeSet.Sigma != null) {
                parameterSet.sigma = fascadeSet.Sigma.Value;
            } else if(toleranceMethode == ToleranceMethodeEnum.dEcmc || toleranceMethode == ToleranceMethodeEnum.dE2000 || toleranceMethode == ToleranceMethodeEnum.dEStar94) {
                parameterSet.sigma = NumberRange.SigmaLCH;
            }

            if(fascadeSet.Coo != null)
                parameterSet.coo = fascadeSet.Coo.Value;
            if(fascadeSet.Loo != null)
                parameterSet.loo = fascadeSet.Loo.Value;
            if(fascadeSet.SFactorPercentage != null)
                parameterSet.sFactorPercentage = fascadeSet.SFactorPercentage.Value;

            // A single scratch ScaleTolerance is reused for DeltaE and the five scales.
            // FillScaleTolerance overwrites every field on each call, so nothing carries over from
            // one scale to the next.
            var scaleTolerance = new ScaleTolerance();
            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaE) != null) {
                if(!(scaleTolerance.Mode != null && (scaleTolerance.Mode.Value == ScaleToleranceMode.Absolute || scaleTolerance.Mode.Value == ScaleToleranceMode.Percental))) {
                    throw new FormatException("DeltaE needs absolute or percental tolerances");
                }

                // For the method excluded here, percental DeltaE writes nothing. Otherwise Target
                // goes to gE, the absolute limits go to failed and warning, and the raw
                // percentages go to the shared ps_all fields, where the last angle processed wins.
                if(scaleTolerance.Mode.Value == ScaleToleranceMode.Percental && toleranceMethode != ToleranceMethodeEnum.dEDaimler) {
                    if(scaleTolerance.Target != null) {
                        parameterSet.gE = scaleTolerance.Target.Value;
                    }
                    if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                        parameterSet.failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                    }
                    if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                        parameterSet.warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                    }
                    if(scaleTolerance.MaxWarning != null) {
                        parameter.ps_all.pro_Warning = scaleTolerance.MaxWarning.Value;

                    }
                    if(scaleTolerance.MaxFailed != null) {
                        parameter.ps_all.pro_Failed = scaleTolerance.MaxFailed.Value;
                    }
                }
                // Absolute DeltaE writes only the set's own failed and warning values; gE and the
                // ps_all percentages stay as they were.
                if(scaleTolerance.Mode.Value == ScaleToleranceMode.Absolute) {
                    if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                        parameterSet.failed = scaleTolerance.GetAbsoluteMaxFailed().Value;
                    }
                    if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                        parameterSet.warning = scaleTolerance.GetAbsoluteMaxWarning().Value;
                    }
                }
            }

            // A missing DeltaL returns null from FillScaleTolerance and leaves pL, mL, the
            // warnings and gL unchanged.
            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaL) != null) {
                if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                    parameterSet.pL = scaleTolerance.GetAbsoluteMaxFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                    parameterSet.mL = scaleTolerance.GetAbsoluteMinFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                    parameterSet.pWarnL = scaleTolerance.GetAbsoluteMaxWarning().Value;
                }
                if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                    parameterSet.mWarnL = scaleTolerance.GetAbsoluteMinWarning().Value;
                }
                // An unset Factor becomes 1.0. For example a scale with limits but no factor sends
                // gL 1.0 to the device.
                parameterSet.gL = scaleTolerance.Factor ?? 1.0f;
            }

            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaA) != null) {
                if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                    parameterSet.pa = scaleTolerance.GetAbsoluteMaxFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                    parameterSet.ma = scaleTolerance.GetAbsoluteMinFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                    parameterSet.pWarna = scaleTolerance.GetAbsoluteMaxWarning().Value;
                }
                if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                    parameterSet.mWarna = scaleTolerance.GetAbsoluteMinWarning().Value;
                }
                parameterSet.ga = scaleTolerance.Factor ?? 1.0f;
            }

            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaB) != null) {
                if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                    parameterSet.pb = scaleTolerance.GetAbsoluteMaxFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                    parameterSet.mb = scaleTolerance.GetAbsoluteMinFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                    parameterSet.pWarnb = scaleTolerance.GetAbsoluteMaxWarning().Value;
                }
                if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                    parameterSet.mWarnb = scaleTolerance.GetAbsoluteMinWarning().Value;
                }
                parameterSet.gb = scaleTolerance.Factor ?? 1.0f;
            }

            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaC) != null) {
                if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                    parameterSet.pC = scaleTolerance.GetAbsoluteMaxFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                    parameterSet.mC = scaleTolerance.GetAbsoluteMinFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                    parameterSet.pWarnC = scaleTolerance.GetAbsoluteMaxWarning().Value;
                }
                if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                    parameterSet.mWarnC = scaleTolerance.GetAbsoluteMinWarning().Value;
                }
                parameterSet.gC = scaleTolerance.Factor ?? 1.0f;
            }

            if(FillScaleTolerance(scaleTolerance, fascadeSet.DeltaH) != null) {
                if(scaleTolerance.GetAbsoluteMaxFailed() != null) {
                    parameterSet.pH = scaleTolerance.GetAbsoluteMaxFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMinFailed() != null) {
                    parameterSet.mH = scaleTolerance.GetAbsoluteMinFailed().Value;
                }
                if(scaleTolerance.GetAbsoluteMaxWarning() != null) {
                    parameterSet.pWarnH = scaleTolerance.GetAbsoluteMaxWarning().Value;
                }
                if(scaleTolerance.GetAbsoluteMinWarning() != null) {
                    parameterSet.mWarnH = scaleTolerance.GetAbsoluteMinWarning().Value;
                }
                parameterSet.gH = scaleTolerance.Factor ?? 1.0f;
            }

            // StdError is copied only when the property exists.
            if(fascadeSet.StdError != null)
                parameterSet.stdErr = fascadeSet.StdError.Value;
        }

        /// <summary>
        /// Copies a model limit into the scratch value and returns it. A null item returns null,
        /// which every caller uses as a signal to skip. IsSymmetric and Mode are cleared before the
        /// other fields and assigned after them; changes here should keep that order.
        /// </summary>
        private static ScaleTolerance FillScaleTolerance(ScaleTolerance value, InheritancePropertyScaleTolerance fascadeItem) {
            if(fascadeItem == null)
                return null;
            value.IsSymmetric = null;
            value.Mode = null;
            value.Factor = fascadeItem.Factor;
            value.MaxFailed = fascadeItem.MaxFailed;
            value.MaxWarning = fascadeItem.MaxWarning;
            value.Target = fascadeItem.Target;
            value.MinWarning = fascadeItem.MinWarning;
            value.MinFailed = fascadeItem.MinFailed;
            value.IsSymmetric = fascadeItem.IsSymmetric;
            value.Mode = fascadeItem.Mode;
            return value;
        }

        /// <summary>
        /// Handles the dE* device encoding. Two switches live in bits 0x01 and 0x02 of byte index 2
        /// of the -15 set's sigma float, as laid out by BitConverter on the running machine. When
        /// direct warning input is on, the device keeps the warning limits in the g* factor fields.
        /// FromDevice moves them into pWarn* and mWarn*, and ToDevice moves them back. The casts
        /// require the tolerance settings to be DeltaEStarSettings.
        /// </summary>
        private static class DeStarPrePostProcessor {
            public static void FromDevice(ref TStandard deviceStandard, StandardFascade standard) {
                // Both switches are read from the raw sigma bytes before sigma is overwritten at
                // the end of this method.
                var isSymmetric = (BitConverter.GetBytes(deviceStandard.Parameter.ps_45asN15.sigma)[2] & 0x01) == 0x01;
                var isDirectWarningInput = (BitConverter.GetBytes(deviceStandard.Parameter.ps_45asN15.sigma)[2] & 0x02) == 0x02;

                // Symmetry is stored only on the -15 DeltaL. ToDeviceParameterSet reads the same
                // property back for all six sets.
                standard.ToleranceSettings.AngleMinus15.DeltaL.IsSymmetric = isSymmetric;
                ((DeltaEStarSettings)standard.ToleranceSettings).CanUserSetWarningsDirectly.Value = isDirectWarningInput;

                // All six sets are decoded with the same two switches taken from the -15 set.
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45asN15);
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45as15);
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45as25);
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45as45);
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45as75);
                FromDeviceParameterSet(isSymmetric, isDirectWarningInput, ref deviceStandard.Parameter.ps_45as110);
                // After decoding, the -15 sigma becomes 1.0 for Lab sets and 0.0 otherwise. This
                // drops the flag bits before SetParameterSetFascade copies sigma into the fascade.
                deviceStandard.Parameter.ps_45asN15.sigma = deviceStandard.Parameter.ps_45asN15.IsLab() ? 1.0f : 0.0f;
            }

            /// <summary>
            /// With direct input off the set is left unchanged. With it on, gL, ga and gb become
            /// the positive warnings (a/b for Lab sets, C/H otherwise) and are reset to 1. When not
            /// symmetric, gE, gC and gH become the negative warnings and are reset to 0, 1 and 1.
            /// Example Lab set: gL 0.5, ga 0.6, gb 0.7 gives pWarnL 0.5, pWarna 0.6, pWarnb 0.7 and
            /// all three g values 1.
            /// </summary>
            private static void FromDeviceParameterSet(bool isSymmetric, bool isDirectWarningInput, ref TParameterSet parameterSet) {
                if(isDirectWarningInput) {
                    parameterSet.pWarnL = parameterSet.gL;
                    if(parameterSet.IsLab()) {
                        parameterSet.pWarna = parameterSet.ga;
                        parameterSet.pWarnb = parameterSet.gb;
                    } else {
                        parameterSet.pWarnC = parameterSet.ga;
                        parameterSet.pWarnH = parameterSet.gb;
                    }
                    parameterSet.gL = 1.0f;
                    parameterSet.ga = 1.0f;
                    parameterSet.gb = 1.0f;
                    if(!isSymmetric) {
                        parameterSet.mWarnL = parameterSet.gE;
                        if(parameterSet.IsLab()) {
                            parameterSet.mWarna = parameterSet.gC;
                            parameterSet.mWarnb = parameterSet.gH;
                        } else {
                            parameterSet.mWarnC = parameterSet.gC;
                            parameterSet.mWarnH = parameterSet.gH;
                        }
                        parameterSet.gE = 0.0f;
                        parameterSet.gC = 1.0f;
                        parameterSet.gH = 1.0f;
                    }
                }
            }

            /// <summary>
            /// Encodes each set first and then sets the flag bits on the -15 sigma that
            /// ConvertParameterSet wrote. Bits are only ever set here, never cleared, so a sigma
            /// that already carries a bit keeps it.
            /// </summary>
            public static void ToDevice(StandardFascade standard, ref TParameter deviceParameter) {
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45asN15);
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45as15);
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45as25);
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45as45);
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45as75);
                ToDeviceParameterSet(standard, ref deviceParameter.ps_45as110);
                if(standard.ToleranceSettings.AngleMinus15.DeltaL.IsSymmetric == true) {
                    // The bit is set in the byte image and converted back, which changes the float
                    // value the device receives as sigma.
                    byte[] sigma = BitConverter.GetBytes(deviceParameter.ps_45asN15.sigma);
                    sigma[2] |= 0x01;
                    deviceParameter.ps_45asN15.sigma = BitConverter.ToSingle(sigma, 0);
                }
                if(((DeltaEStarSettings)standard.ToleranceSettings).CanUserSetWarningsDirectly.Value) {
                    byte[] sigma = BitConverter.GetBytes(deviceParameter.ps_45asN15.sigma);
                    sigma[2] |= 0x02;
                    deviceParameter.ps_45asN15.sigma = BitConverter.ToSingle(sigma, 0);
                }
            }

            /// <summary>
            /// Reverse of FromDeviceParameterSet, but without resets. With direct input on, the
            /// positive warnings go into gL, ga and gb. The negative warnings go into gE, gC and gH
            /// only when the -15 DeltaL is not symmetric. With direct input off the set is left as
            /// ConvertParameterSet wrote it.
            /// </summary>
            private static void ToDeviceParameterSet(StandardFascade standard, ref TParameterSet parameterSet) {
                if(((DeltaEStarSettings)standard.ToleranceSettings).CanUserSetWarningsDirectly.Value) {
                    bool isSymmetric = standard.ToleranceSettings.AngleMinus15.DeltaL.IsSymmetric == true;
                    parameterSet.gL = parameterSet.pWarnL;
                    if(parameterSet.IsLab()) {
                        parameterSet.ga = parameterSet.pWarna;
                        parameterSet.gb = parameterSet.pWarnb;
                    } else {
                        parameterSet.ga = parameterSet.pWarnC;
                        parameterSet.gb = parameterSet.pWarnH;
                    }
                    if(!isSymmetric) {
                        parameterSet.gE = parameterSet.mWarnL;
                        if(parameterSet.IsLab()) {
                            parameterSet.gC = parameterSet.mWarna;
                            parameterSet.gH = parameterSet.mWarnb;
                        } else {
                            parameterSet.gC = parameterSet.mWarnC;
                            parameterSet.gH = parameterSet.mWarnH;
                        }
                    }
                }
            }
        }
    }
}
