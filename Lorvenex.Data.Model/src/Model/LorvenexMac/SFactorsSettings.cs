/*
 * Maintains the S-factor tolerances of the colour settings. For each angle parameter set it writes
 * the MaxFailed limits of the DeltaL, DeltaA, DeltaB, DeltaC and DeltaH scales, plus sigma,
 * rotation angle, Coo and Loo. Values are either calculated from a measurement or reset to
 * defaults. A calculation picks a source measurement with FindCalcSource, asks BYKmacMath for
 * per-angle results, copies them with CopySFactor and records which measurement was used. The
 * AutoCalcSFactors flag decides between auto-calc and manual defaults when it changes, when
 * defaults are made and when editing ends. BeginEdit writes values that EndEdit clears again, and
 * on a group most work fans out over the cursor's descendant standards.
 */
using Lorvenex.Data.Math;
using Lorvenex.Data.Model;
using Lorvenex.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Main class for S-Factors settings
    /// </summary>
    public class SFactorsSettings : SFactorsSettingsBase
    {
        /// <summary>
        /// Gets the color settings.
        /// </summary>
        public DeltaEColorSettings ColorSettings { get; }

        /// <summary>
        /// ColorSettings is the parent colour settings whose angle parameter sets the methods below
        /// read and write, and the auto-calc source child is registered through Add.
        /// </summary>
        public SFactorsSettings(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection propertyCollection, bool autoCalcDefault = true) : base(standardFascade, parent, propertyCollection, autoCalcDefault)
        {
            AutoCalcSFactorsSource = Add(new SFactorsSettingsAutoCalcSource(standardFascade, this, propertyCollection));
            ColorSettings = parent;
        }

        /// <summary>
        /// The auto-calc source child is excluded from being made default; every other child
        /// follows the base rule.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            if (child == AutoCalcSFactorsSource)
                return false;
            return base.OnCanMakeDefault(child);
        }

        /// <summary>
        /// After the base reset, an enabled auto-calc flag overwrites the MaxFailed of every
        /// existing scale with NaN via MakeAutoCalcDefaults, and listeners are told to re-read
        /// IsEdit.
        /// </summary>
        internal override void MakeDefault()
        {
            base.MakeDefault();
            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(false);
            RaisePropertyChanged(nameof(IsEdit));
        }

        /// <summary>
        /// A null standard does nothing. For each angle, a scale is written only when it already
        /// has a current MaxFailed property for that standard, so scales without one are skipped.
        /// ResetCalcedValuesInStandards passes null as the value.
        /// </summary>
        internal void ClearValues(Standard standard, float? value)
        {
            if (standard == null)
                return;
            foreach (DeltaEColorParameterSet child in ColorSettings.AngleChildren)
            {
                if (child.DeltaL != null && child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(child.DeltaL.MaxFailedPropertyIdentifier, standard) != null)
                    child.DeltaL.SetMaxFailed(value, standard);
                if (child.DeltaA != null && child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(child.DeltaA.MaxFailedPropertyIdentifier, standard) != null)
                    child.DeltaA.SetMaxFailed(value, standard);
                if (child.DeltaB != null && child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(child.DeltaB.MaxFailedPropertyIdentifier, standard) != null)
                    child.DeltaB.SetMaxFailed(value, standard);
                if (child.DeltaC != null && child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(child.DeltaC.MaxFailedPropertyIdentifier, standard) != null)
                    child.DeltaC.SetMaxFailed(value, standard);
                if (child.DeltaH != null && child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(child.DeltaH.MaxFailedPropertyIdentifier, standard) != null)
                    child.DeltaH.SetMaxFailed(value, standard);
            }
        }
        /// <summary>
        /// Runs once per edit: while IsEdit is true a second call returns early.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            if (IsEdit)
                return;
            // Assigning each value to itself runs its setter with the value currently in effect.
            // The same is done for the auto-calc flag, sigma and percentage, and EndEdit later
            // calls ClearCurrent on the flag, sigma and percentage.
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p => p.MaxFailed = p.MaxFailed));
            AutoCalcSFactors.Value = AutoCalcSFactors.Value;
            foreach (DeltaEColorParameterSet angle in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
            {
                if (angle.Sigma != null)
                    angle.Sigma.Value = angle.Sigma.Value;
                if (angle.SFactorPercentage != null)
                    angle.SFactorPercentage.Value = angle.SFactorPercentage.Value;
            }
        }

        protected override Guid AutoCalcSFactorsChangedGuid
        {
            get { return StandardFascadeChangeGuids.AutoCalcSFactorsChanged; }
        }

        /// <summary>
        /// Only acts while IsEdit is true.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            if (!IsEdit)
                return;
            _ = AutoCalcSFactors.Value;
            // The flag's current entry is cleared first, so the branch below uses the value in
            // effect after clearing.
            AutoCalcSFactors.ClearCurrent();
            // With auto-calc on, every existing scale is set to NaN; in manual mode only empty
            // limits are refilled.
            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(true);
            else
                MakeManualDefaults();
            // Each angle's limits are then cleared by the EndEdit(param, value) rules, and the
            // sigma and percentage entries written in BeginEdit are cleared.
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => EndEdit(c, value));
            foreach (DeltaEColorParameterSet angle in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
            {
                angle.Sigma?.ClearCurrent();
                angle.SFactorPercentage?.ClearCurrent();
            }
        }

        /// <summary>
        /// On a plain standard with auto-calc on, only limits that NumberRange.IsFloatNull counts
        /// as empty are set to null, so filled limits survive. In every other case all limits of
        /// the angle become null. Example: auto-calc on, DeltaL 0.8 and DeltaA empty gives DeltaL
        /// 0.8 and DeltaA null.
        /// </summary>
        private void EndEdit(DeltaEColorParameterSet param, bool value)
        {
            if (StandardFascade.StandardFascadeType == StandardFascadeType.Standard && AutoCalcSFactors.Value)
            {
                GetScales(param).Where(p => NumberRange.IsFloatNull(p.MaxFailed)).ForEach(p => p.MaxFailed = null);
                return;
            }
            GetScales(param).ForEach(p => p.MaxFailed = null);
        }

        /// <summary>
        /// Yields the existing scales in the fixed order DeltaL, DeltaA, DeltaB, DeltaC, DeltaH and
        /// skips null ones. The iterator is lazy, so the properties are read at enumeration time.
        /// </summary>
        protected IEnumerable<InheritancePropertyScaleTolerance> GetScales(DeltaEColorParameterSet param)
        {
            if (param.DeltaL != null)
                yield return param.DeltaL;
            if (param.DeltaA != null)
                yield return param.DeltaA;
            if (param.DeltaB != null)
                yield return param.DeltaB;
            if (param.DeltaC != null)
                yield return param.DeltaC;
            if (param.DeltaH != null)
                yield return param.DeltaH;
        }

        public override bool CanCalcSFactors
        {
            get
            {
                // False without a tolerance method; otherwise BYKmacMath decides from the method
                // and the optional sub-method.
                if (StandardFascade.ToleranceMethode?.Value == null)
                    return false;
                return BYKmacMath.Instance.CanGetSFactors(StandardFascade.ToleranceMethode.Value, ColorSettings.ToleranceSubMethode?.Value);
            }
        }

        /// <summary>
        /// Calculates the s factors.
        /// </summary>
        /// <param name="value">The value.</param>
        public override void CalcSFactors(MeasureValue value)
        {
            // The guards run in this order: null measurement, method not supported, fascade
            // without value settings (such as a group), missing method. The calculation then
            // writes at the fascade's own level with a null standard.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (!CanCalcSFactors)
                throw new InvalidOperationException("CalcSFactors not supported for tolerance methode " + StandardFascade.ToleranceMethode.Value.Caption + ".");
            if (!StandardFascade.SupportsValueSettings)
                throw new InvalidOperationException("CalcSFactors only supported for standards. For example not for standard groups.");
            if (StandardFascade.ToleranceMethode?.Value == null)
                throw new InvalidOperationException(@"CalcSFactors not supported: missing tolerance methode.");
            CalcSFactors(null, value);
        }

        /// <summary>
        /// Calculates the s factors.
        /// </summary>
        /// <param name="standard"></param>
        /// <param name="value">The value.</param>
        public virtual void CalcSFactors(Standard standard, MeasureValue value)
        {
            // Full calculation: CopySFactor writes limits and sigma as well as the rotation angle,
            // Coo and Loo.
            CalcSFactorsParameter(standard, value, SFactorsParameterType.SFactors);
        }

        /// <summary>
        /// Selects what CopySFactor writes. SFactors copies the scale limits and sigma plus
        /// rotation angle, Coo and Loo. dEcombParameter copies only rotation angle, Coo and Loo and
        /// leaves existing limits untouched.
        /// </summary>
        private enum SFactorsParameterType
        {
            SFactors = 1,
            dEcombParameter = 2,
        }

        /// <summary>
        /// Calculates the s factors.
        /// </summary>
        /// <param name="standard"></param>
        /// <param name="value">The value.</param>
        /// <param name="type"></param>
        private void CalcSFactorsParameter(Standard standard, MeasureValue value, SFactorsParameterType type)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // The three factors stay 0 unless the fascade has an Angle15 tolerance set and uses
            // one of the four listed methods. In that case the Angle15 DeltaC, DeltaH and DeltaL
            // factors are read, and any that are missing stay 0.
            float sfactorl = 0f;
            float sfactora = 0f;
            float sfactorb = 0f;
            if (StandardFascade.ToleranceSettings?.Angle15 != null && StandardFascade.ToleranceMethode?.Value != null &&
                (StandardFascade.ToleranceMethode.Value.Id == ToleranceMethodeEnum.dEComb.Id ||
                 StandardFascade.ToleranceMethode.Value.Id == ToleranceMethodeEnum.dE94met.Id ||
                 StandardFascade.ToleranceMethode.Value.Id == ToleranceMethodeEnum.dELorvitra.Id ||
                 StandardFascade.ToleranceMethode.Value.Id == ToleranceMethodeEnum.dEDIN2019.Id))
            {
                if (StandardFascade.ToleranceSettings.Angle15.DeltaC?.Factor != null)
                    sfactorl = StandardFascade.ToleranceSettings.Angle15.DeltaC.Factor.Value;
                if (StandardFascade.ToleranceSettings.Angle15.DeltaH?.Factor != null)
                    sfactora = StandardFascade.ToleranceSettings.Angle15.DeltaH.Factor.Value;
                if (StandardFascade.ToleranceSettings.Angle15.DeltaL?.Factor != null)
                    sfactorb = StandardFascade.ToleranceSettings.Angle15.DeltaL.Factor.Value;
            }
            // The factors are passed in the order DeltaL factor, DeltaC factor, DeltaH factor. An
            // angle result is copied only when both the result entry and the matching angle set
            // exist; for example, M15 goes to AngleMinus15 and P110 to Angle110.
            SFactorResult result = BYKmacMath.Instance.GetSFactors(value, StandardFascade.IllObs.Value, StandardFascade.ToleranceMethode.Value, ColorSettings.ToleranceSubMethode?.Value, sfactorb, sfactorl, sfactora);
            if (result.M15 != null && ColorSettings.AngleMinus15 != null)
                CopySFactor(standard, type, ColorSettings.AngleMinus15, result.M15);
            if (result.P15 != null && ColorSettings.Angle15 != null)
                CopySFactor(standard, type, ColorSettings.Angle15, result.P15);
            if (result.P25 != null && ColorSettings.Angle25 != null)
                CopySFactor(standard, type, ColorSettings.Angle25, result.P25);
            if (result.P45 != null && ColorSettings.Angle45 != null)
                CopySFactor(standard, type, ColorSettings.Angle45, result.P45);
            if (result.P75 != null && ColorSettings.Angle75 != null)
                CopySFactor(standard, type, ColorSettings.Angle75, result.P75);
            if (result.P110 != null && ColorSettings.Angle110 != null)
                CopySFactor(standard, type, ColorSettings.Angle110, result.P110);
            // set reference information
            MeasureValue source = (MeasureValue)AutoCalcSFactorsSource.PropertyCollection.GetCurrentCollection(true, standard);
            // The measurement's identity is copied into the auto-calc source collection current
            // for this standard. IsMaster is copied only when the measurement has a value,
            // otherwise the stored flag is kept.
            source.Guid = value.Guid;
            source.SerialNumber = value.SerialNumber;
            source.CatalogNumber = value.CatalogNumber;
            source.TimestampWithOffset = value.TimestampWithOffset;
            if (value.IsMaster.HasValue)
                source.IsMaster = value.IsMaster;
            // Listeners of the source and of IsEdit are notified only after all values are
            // written.
            RaisePropertyChanged(nameof(AutoCalcSFactorsSource));
            RaisePropertyChanged(nameof(IsEdit));
        }

        /// <summary>
        /// Copies the s factor.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="scale">The scale.</param>
        /// <param name="angleResult">The angle result.</param>
        private void CopySFactor(Standard standard, SFactorsParameterType type, DeltaEColorParameterSet scale, SFactorAngleResult angleResult)
        {
            // Does nothing when either the result or the angle set is missing.
            if (angleResult == null || scale == null)
                return;
            // The percentage is a plain multiplier and is not divided by 100. It is ignored when
            // unset or counted empty by NumberRange.IsFloatNull. Example: pL 0.8 with
            // SFactorPercentage 1.5 gives DeltaL MaxFailed 1.2; without a percentage the limit is
            // 0.8.
            float? percentage = null;
            if (scale.SFactorPercentage != null)
            {
                float value = scale.SFactorPercentage.GetValue(standard);
                if (!NumberRange.IsFloatNull(value))
                    percentage = value;
            }
            if (type == SFactorsParameterType.SFactors)
                scale.DeltaL?.SetMaxFailed(percentage == null ? angleResult.pL : (angleResult.pL * percentage.Value), standard);
            if (type == SFactorsParameterType.SFactors)
                scale.DeltaA?.SetMaxFailed(percentage == null ? angleResult.pa : (angleResult.pa * percentage.Value), standard);
            if (type == SFactorsParameterType.SFactors)
                scale.DeltaB?.SetMaxFailed(percentage == null ? angleResult.pb : (angleResult.pb * percentage.Value), standard);
            if (type == SFactorsParameterType.SFactors)
                scale.DeltaC?.SetMaxFailed(percentage == null ? angleResult.pc : (angleResult.pc * percentage.Value), standard);
            if (type == SFactorsParameterType.SFactors)
                scale.DeltaH?.SetMaxFailed(percentage == null ? angleResult.ph : (angleResult.ph * percentage.Value), standard);
            if (type == SFactorsParameterType.SFactors)
                scale.Sigma?.SetValue(angleResult.sigma, standard);
            // Rotation angle, Coo and Loo are written for either type, but only when the result
            // carries a value.
            if (scale.RotationAngle != null && angleResult.rotationAngle.HasValue)
                scale.RotationAngle.SetValue(angleResult.rotationAngle.Value, standard);
            if (scale.Coo != null && angleResult.coo.HasValue)
                scale.Coo.SetValue(angleResult.coo.Value, standard);
            if (scale.Loo != null && angleResult.loo.HasValue)
                scale.Loo.SetValue(angleResult.loo.Value, standard);
        }

        public bool HasSFactors()
        {
            // Checks the cursor's current standard.
            return HasSFactors(StandardFascade.Cursor.CurrentStandard);
        }

        /// <summary>
        /// True only when every MaxFailed identifier of every angle has a current tolerance for
        /// this standard with a non-empty MaxFailed; one missing or empty value returns false. With
        /// no angles or no identifiers, the loops do nothing and the result is true.
        /// </summary>
        public bool HasSFactors(Standard standard)
        {
            if (standard == null)
                return false;
            foreach (DeltaEColorParameterSet angle in ColorSettings.AngleChildren)
            {
                foreach (PropertyIdentifier identifier in GetSFactorsIdentifier(angle))
                {
                    ScaleTolerance tolerance = angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(identifier, standard);
                    if (tolerance == null || NumberRange.IsFloatNull(tolerance.MaxFailed))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike HasSFactors, one non-null, non-empty MaxFailed on any angle is enough for true. A
        /// null standard, or no such value, gives false.
        /// </summary>
        public bool HasSFactorsValidFields(Standard standard)
        {
            if (standard == null)
                return false;
            foreach (DeltaEColorParameterSet angle in ColorSettings.AngleChildren)
            {
                foreach (PropertyIdentifier identifier in GetSFactorsIdentifier(angle))
                {
                    ScaleTolerance tolerance = angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(identifier, standard);
                    if (tolerance != null)
                    {
                        if (tolerance.MaxFailed != null && !NumberRange.IsFloatNull(tolerance.MaxFailed))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the defaults for the new flag value. On a group it then clears the limits of
        /// descendant standards that have no flag property of their own. Finally it notifies the
        /// fascade with the auto-calc change id.
        /// </summary>
        protected override void OnAutoCalcSFactorsChanged()
        {
            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(true);
            else
                MakeManualDefaults();
            if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
                ResetCalcedValuesInStandards();
            StandardFascade.OnPropertyChanged(StandardFascadeChangeGuids.AutoCalcSFactorsChanged);
        }

        internal void RefreshCanCalcSFactors()
        {
            RaisePropertyChanged(nameof(CanCalcSFactors));
        }

        /// <summary>
        /// A sub-method change can change whether BYKmacMath supports the calculation, so
        /// CanCalcSFactors is announced again.
        /// </summary>
        internal virtual void OnToleranceSubMethodeChanged(UserTypeValue newValue)
        {
            RefreshCanCalcSFactors();
        }

        /// <summary>
        /// Makes the auto calc defaults.
        /// </summary>
        private void MakeAutoCalcDefaults(bool withCache)
        {
            // Every existing scale of every angle gets NaN, whatever it held before.
            foreach (DeltaEColorParameterSet angle in ColorSettings.AngleChildren)
            {
                float? defaultValue = float.NaN;
                if (angle.DeltaL != null)
                    angle.DeltaL.MaxFailed = defaultValue;
                if (angle.DeltaA != null)
                    angle.DeltaA.MaxFailed = defaultValue;
                if (angle.DeltaB != null)
                    angle.DeltaB.MaxFailed = defaultValue;
                if (angle.DeltaC != null)
                    angle.DeltaC.MaxFailed = defaultValue;
                if (angle.DeltaH != null)
                    angle.DeltaH.MaxFailed = defaultValue;
            }
        }

        /// <summary>
        /// Makes the manual defaults.
        /// </summary>
        private void MakeManualDefaults()
        {
            // CanCalcSFactors is read once before the loop. Only limits counted empty by
            // NumberRange.IsFloatNull are replaced: with NaN when calculation is possible,
            // otherwise with the scale's DefaultValue.MaxFailed. Filled limits are kept.
            bool canAutoCalc = CanCalcSFactors;
            float? defaultValue = float.NaN;
            foreach (DeltaEColorParameterSet angle in ColorSettings.AngleChildren)
            {
                if (angle.DeltaL != null && NumberRange.IsFloatNull(angle.DeltaL.MaxFailed))
                    angle.DeltaL.MaxFailed = canAutoCalc ? defaultValue : angle.DeltaL.DefaultValue.MaxFailed;
                if (angle.DeltaA != null && NumberRange.IsFloatNull(angle.DeltaA.MaxFailed))
                    angle.DeltaA.MaxFailed = canAutoCalc ? defaultValue : angle.DeltaA.DefaultValue.MaxFailed;
                if (angle.DeltaB != null && NumberRange.IsFloatNull(angle.DeltaB.MaxFailed))
                    angle.DeltaB.MaxFailed = canAutoCalc ? defaultValue : angle.DeltaB.DefaultValue.MaxFailed;
                if (angle.DeltaC != null && NumberRange.IsFloatNull(angle.DeltaC.MaxFailed))
                    angle.DeltaC.MaxFailed = canAutoCalc ? defaultValue : angle.DeltaC.DefaultValue.MaxFailed;
                if (angle.DeltaH != null && NumberRange.IsFloatNull(angle.DeltaH.MaxFailed))
                    angle.DeltaH.MaxFailed = canAutoCalc ? defaultValue : angle.DeltaH.DefaultValue.MaxFailed;
            }
        }

        private void ResetCalcedValuesInStandards()
        {
            // Throws outside groups. For each descendant standard without its own auto-calc flag
            // property, ClearValues(standard, null) sets that standard's own MaxFailed entries to
            // null.
            if (StandardFascade.StandardFascadeType != StandardFascadeType.Group)
                throw new InvalidOperationException("Only allowed for groups.");
            IList<Standard> standards = StandardFascade.Cursor.Descendants;
            PropertyIdentifier identifier = AutoCalcSFactors.Identifier;
            foreach (Standard standard in standards)
            {
                if (PropertyCollection.FindCurrentProperty<DataValueBool>(identifier, standard) == null)
                    ClearValues(standard, null);
            }
        }

        private IEnumerable<PropertyIdentifier> GetSFactorsIdentifier(DeltaEColorParameterSet param)
        {
            // Same order and null skipping as GetScales, but yields the MaxFailed identifiers and
            // also skips scales whose identifier is null. A null parameter set yields nothing.
            if (param == null)
                yield break;
            if (param.DeltaL?.MaxFailedPropertyIdentifier != null)
                yield return param.DeltaL.MaxFailedPropertyIdentifier;
            if (param.DeltaA?.MaxFailedPropertyIdentifier != null)
                yield return param.DeltaA.MaxFailedPropertyIdentifier;
            if (param.DeltaB?.MaxFailedPropertyIdentifier != null)
                yield return param.DeltaB.MaxFailedPropertyIdentifier;
            if (param.DeltaC?.MaxFailedPropertyIdentifier != null)
                yield return param.DeltaC.MaxFailedPropertyIdentifier;
            if (param.DeltaH?.MaxFailedPropertyIdentifier != null)
                yield return param.DeltaH.MaxFailedPropertyIdentifier;
        }

        /// <summary>
        /// Calculates the s factors.
        /// </summary>
        /// <param name="groupStandard">The group standard.</param>
        /// <param name="standards">The standards.</param>
        public static void CalcSFactors(Standard groupStandard, IEnumerable<Standard> standards)
        {
            // Null or empty input returns at once.
            if (standards == null || !standards.Any())
                return;
            foreach (Standard standard in standards)
            {
                StandardFascadeCursor cursor;
                // Each standard gets a fresh cursor, with the group standard as the outer part
                // when one is given. A new standard-type fascade then runs TryCalcSFactors with
                // recalc true, so existing s-factors are recalculated instead of skipped.
                if (groupStandard != null)
                    cursor = new StandardFascadeCursor(
                        new StandardFascadeCursorPart(groupStandard),
                        new StandardFascadeCursorPart(standard, true));
                else
                    cursor = new StandardFascadeCursor(
                        new StandardFascadeCursorPart(standard, true));
                StandardFascade standardFascade = new StandardFascade(StandardFascadeType.Standard, cursor, DeviceFamily.DefaultFamilies, true);
                standardFascade.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(standard, true);
            }
        }

        public void ReCalcDeltaCombParameters()
        {
            StandardFascade fascade = StandardFascade;
            // Returns early only when a tolerance method property exists and its value is none of
            // dEComb, dE94met and dEDIN2019. A missing property falls through to the private
            // overload, which then returns per standard.
            if (fascade.ToleranceMethode != null && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEComb && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dE94met && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEDIN2019)
                return;
            // A group recalculates each descendant, a standard or individual standard recalculates
            // only the cursor's current one, and other fascade types do nothing.
            if (fascade.StandardFascadeType == StandardFascadeType.Group)
            {
                foreach (Standard standard in fascade.Cursor.Descendants)
                {
                    ReCalcDeltaCombParameters(standard);
                }
            }
            if (fascade.StandardFascadeType == StandardFascadeType.Standard || fascade.StandardFascadeType == StandardFascadeType.IndividualStandard)
                ReCalcDeltaCombParameters(fascade.Cursor.CurrentStandard);
        }

        private void ReCalcDeltaCombParameters(Standard standard)
        {
            if (standard == null)
                return;
            StandardFascade fascade = StandardFascade;
            // Repeats the method check, then recalculates from the standard's calc source with
            // dEcombParameter, so only rotation angle, Coo and Loo are written. Without a source
            // measurement nothing changes.
            if (fascade?.ToleranceMethode == null || (fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEComb && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dE94met && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEDIN2019))
                return;
            MeasureValue measureValue = FindCalcSource(standard);
            if (measureValue == null)
                return;
            CalcSFactorsParameter(standard, measureValue, SFactorsParameterType.dEcombParameter);
        }


        public void ReCalcDeltaCombParameters(MeasureValue value)
        {
            // Checks the same things as CalcSFactors(MeasureValue), but for methods other than
            // dEComb, dE94met and dEDIN2019 it returns silently instead of throwing. It writes at
            // the fascade's own level with a null standard.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            StandardFascade fascade = StandardFascade;
            if (!fascade.SupportsValueSettings)
                throw new InvalidOperationException("CalcSFactors only supported for standards. For example not for standard groups.");
            if (fascade.ToleranceMethode?.Value == null)
                throw new InvalidOperationException(@"CalcSFactors not supported: missing tolerance methode.");
            if (fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEComb && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dE94met && fascade.ToleranceMethode.Value != ToleranceMethodeEnum.dEDIN2019)
                return;
            CalcSFactorsParameter(null, value, SFactorsParameterType.dEcombParameter);
        }

        /// <summary>
        /// Try calc s-factors
        /// </summary>
        public void TryCalcSFactors(bool recalc = false)
        {
            // Uses the same fan-out as ReCalcDeltaCombParameters(): descendants for a group, the
            // current standard for a standard or individual standard.
            StandardFascade fascade = StandardFascade;
            if (fascade.StandardFascadeType == StandardFascadeType.Group)
            {
                foreach (Standard standard in fascade.Cursor.Descendants)
                {
                    TryCalcSFactors(standard, recalc);
                }
            }
            if (fascade.StandardFascadeType == StandardFascadeType.Standard || fascade.StandardFascadeType == StandardFascadeType.IndividualStandard)
                TryCalcSFactors(fascade.Cursor.CurrentStandard, recalc);
        }

        internal void TryCalcSFactors(Standard standard, bool recalc)
        {
            if (standard == null)
                return;
            // When a full calculation is not allowed, the rotation angle, Coo and Loo are still
            // refreshed. So auto-calc being off, or s-factors already existing, does not block
            // those updates.
            if (!CanTryCalcSFactors(standard, recalc))
            {
                ReCalcDeltaCombParameters(standard);
                return;
            }
            MeasureValue source = FindCalcSource(standard);
            if (source == null)
                return;
            CalcSFactors(standard, source);
        }

        private bool CanTryCalcSFactors(Standard standard, bool recalc)
        {
            // False for a null standard, for an unsupported method, or when s-factors already
            // exist and recalc is false. Otherwise the flag for this standard comes from the
            // parent collection's GetBackProperty, and a missing flag counts as off.
            if (standard == null || !CanCalcSFactors || (!recalc && HasSFactors(standard)))
                return false;
            DataValueBool autoCalc = AutoCalcSFactors.ParentCollection.GetBackProperty<DataValueBool>(AutoCalcSFactors.Identifier, standard);
            if (autoCalc == null)
                return false;
            return autoCalc.Value;
        }

        private MeasureValue FindCalcSource(Standard standard)
        {
            if (standard?.ValueSettings == null)
                return null;
            IList<MeasureValue> measureValues = standard.ValueSettings.DefaultGroup?.MeasureValues.ToList();
            if (measureValues == null || !measureValues.Any())
                return null;
            // Searches the default group's measurements in three steps. First it takes the one
            // whose Guid matches the stored auto-calc source item, then the first marked
            // IsTrafoSource. Last it takes the lowest device group order (0 without a group), with
            // IsMaster ascending as tie-breaker. First() always has an element here because an
            // empty list returned earlier. Example: orders 2 and 1 with no match and no trafo
            // source picks the order-1 measurement.
            MeasureValue result = null;
            MeasureValue source = standard.GetItem<MeasureValue>(NumberRange.Id_AutoCalcSFactorsSource.Id);
            if (source != null)
                result = measureValues.FirstOrDefault(m => m.Guid == source.Guid);
            if (result == null)
                result = measureValues.FirstOrDefault(m => m.IsTrafoSource == true);
            if (result == null)
                result = measureValues.OrderBy(m => m.GetDeviceGroup() != null ? m.GetDeviceGroup().Order : 0).ThenBy(m => m.IsMaster).First();
            return result;
        }
    }
}
