/*
 * Keeps the Spectro profiler S-factor tolerances (the MaxFailed limits of the ΔL, Δa, Δb, ΔC and
 * ΔH scales on each angle of the parent ΔE color settings) in step with the auto-calc switch, and
 * fills them from a measurement. BeginEdit turns inherited or null values into current values, and
 * EndEdit clears them again and applies the auto or manual defaults. A calculation picks a source
 * measurement per standard, asks SolidColorMath for the factors, writes them through CopySFactor
 * and records that source in the auto-calc source collection. The async subclass also handles ΔE
 * targets, MinFailed and IsSymmetric during an edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// Spectro2ProfilerSFactorsAsyncSettings is a helper class
    /// </summary>
    public class Spectro2ProfilerSFactorsAsyncSettings : Spectro2ProfilerSFactorsSettings
    {
        /// <summary>
        /// Passes false as autoCalcDefault, so this variant starts with auto calculation off.
        /// </summary>
        public Spectro2ProfilerSFactorsAsyncSettings(StandardFascade standardFascade, Spectro2ProfilerDeltaEColorSettings parent, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, parent, propertyCollection, false)
        { }

        /// <summary>
        /// Fills extra fields before the base edit starts. A null ΔE target becomes NaN, and
        /// MinFailed and IsSymmetric are assigned to themselves so they hold a current value while
        /// editing.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.DeltaE.Target = c.DeltaE.Target ?? float.NaN);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p =>
            {
                p.MinFailed = p.MinFailed; // to surpress null
                p.IsSymmetric = p.IsSymmetric; // to surpress null
            }));

            base.BeginEdit(value);
        }

        /// <summary>
        /// Runs the base EndEdit first, so its defaults are applied before the extra fields are
        /// reset. Then it clears the ΔE target, IsSymmetric and MinFailed on every ΔE parameter
        /// set.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.DeltaE.Target = null);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p => p.IsSymmetric = null));
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p => p.MinFailed = null));
        }
    }

    /// <summary>
    /// Spectro2ProfilerSFactorsSettings
    /// </summary>
    public class Spectro2ProfilerSFactorsSettings : SFactorsSettingsBase
    {
        /// <summary>
        /// The same object as the parent passed to the constructor. Every scale loop below goes
        /// through its Children or AngleChildren.
        /// </summary>
        public Spectro2ProfilerDeltaEColorSettings ColorSettings { get; }

        public Spectro2ProfilerSFactorsSettings(StandardFascade standardFascade, Spectro2ProfilerDeltaEColorSettings parent, InheritancePropertyCollection propertyCollection, bool autoCalcDefault = true)
            : base(standardFascade, parent, propertyCollection, autoCalcDefault)
        {
            // Registers the auto-calc source as a child fascade. OnCanMakeDefault then keeps it
            // out of MakeDefault.
            AutoCalcSFactorsSource = Add(new Spectro2ProfilerSFactorsSettingsAutoCalcSource(standardFascade, this, propertyCollection));
            ColorSettings = parent;
        }

        /// <summary>
        /// Returns false for the auto-calc source, so resetting to defaults never discards the
        /// record of which measurement produced the factors.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            if (child == AutoCalcSFactorsSource)
                return false;
            return base.OnCanMakeDefault(child);
        }

        /// <summary>
        /// After the base reset, and only while auto-calc is on, every MaxFailed is set to NaN. NaN
        /// marks the value as still to be calculated.
        /// </summary>
        internal override void MakeDefault()
        {
            base.MakeDefault();
            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(false);
            RaisePropertyChanged(nameof(IsEdit));
        }

        /// <summary>
        /// Writes value into MaxFailed only for scales that already have a current ScaleTolerance
        /// for this standard. Values the standard inherits are left alone. A null standard does
        /// nothing.
        /// </summary>
        internal void ClearValues(Standard standard, float? value)
        {
            if (standard == null)
                return;
            foreach (var colorParams in ColorSettings.AngleChildren)
            {
                if (colorParams.DeltaL != null && colorParams.PropertyCollection.FindCurrentProperty<ScaleTolerance>(
                    colorParams.DeltaL.MaxFailedPropertyIdentifier, standard) != null)
                    colorParams.DeltaL.SetMaxFailed(value, standard);

                if (colorParams.DeltaA != null && colorParams.PropertyCollection.FindCurrentProperty<ScaleTolerance>(
                    colorParams.DeltaA.MaxFailedPropertyIdentifier, standard) != null)
                    colorParams.DeltaA.SetMaxFailed(value, standard);

                if (colorParams.DeltaB != null && colorParams.PropertyCollection.FindCurrentProperty<ScaleTolerance>(
                    colorParams.DeltaB.MaxFailedPropertyIdentifier, standard) != null)
                    colorParams.DeltaB.SetMaxFailed(value, standard);

                if (colorParams.DeltaC != null && colorParams.PropertyCollection.FindCurrentProperty<ScaleTolerance>(
                    colorParams.DeltaC.MaxFailedPropertyIdentifier, standard) != null)
                    colorParams.DeltaC.SetMaxFailed(value, standard);

                if (colorParams.DeltaH != null && colorParams.PropertyCollection.FindCurrentProperty<ScaleTolerance>(
                    colorParams.DeltaH.MaxFailedPropertyIdentifier, standard) != null)
                    colorParams.DeltaH.SetMaxFailed(value, standard);
            }
        }

        protected override Guid AutoCalcSFactorsChangedGuid
        {
            get { return StandardFascadeChangeGuids.Spectro2ProfilerAutoCalcSFactorsChanged; }
        }

        /// <summary>
        /// Does nothing while already editing. Otherwise each MaxFailed, the auto-calc flag, Sigma
        /// and SFactorPercentage are assigned to themselves, so each holds a current value and the
        /// edit does not start on nulls.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            if (IsEdit)
                return;

            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p =>
            {
                p.MaxFailed = p.MaxFailed; // to surpress null
            }));

            AutoCalcSFactors.Value = AutoCalcSFactors.Value; // to surpress null errors

            foreach (var child in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
            {
                if (child.Sigma != null)
                    child.Sigma.Value = child.Sigma.Value; // to surpress null errors

                if (child.SFactorPercentage != null)
                    child.SFactorPercentage.Value = child.SFactorPercentage.Value; // to surpress null errors
            }
        }

        /// <summary>
        /// Does nothing unless editing. The order matters: the auto-calc current value is cleared
        /// first, the defaults are chosen from what it reads after that, then the MaxFailed values
        /// are reduced and Sigma and SFactorPercentage are cleared.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            if (!IsEdit)
                return;

            var bAutoCalc = AutoCalcSFactors.Value;

            // After this, AutoCalcSFactors.Value no longer comes from the edit's current value,
            // and the branch below uses that result.
            AutoCalcSFactors.ClearCurrent();

            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(true);
            else
                MakeManualDefaults();


            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => EndEdit(c, value));

            foreach (var child in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
            {
                if (child.Sigma != null)
                    child.Sigma.ClearCurrent();

                if (child.SFactorPercentage != null)
                    child.SFactorPercentage.ClearCurrent();
            }
        }

        /// <summary>
        /// On a single standard with auto-calc on, only float-null MaxFailed placeholders are reset
        /// to null, so calculated factors survive the end of the edit. In every other case all
        /// MaxFailed values are nulled.
        /// </summary>
        private void EndEdit(DeltaEColorParameterSet param, bool value)
        {
            if (StandardFascade.StandardFascadeType == StandardFascadeType.Standard && AutoCalcSFactors.Value)
                GetScales(param).Where(p => NumberRange.IsFloatNull(p.MaxFailed)).ForEach(p => p.MaxFailed = null);
            else
                GetScales(param).ForEach(p => p.MaxFailed = null);
        }

        /// <summary>
        /// Yields the scales that exist, in the order L, a, b, C, H. A parameter set with no scales
        /// yields nothing.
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

        /// <summary>
        /// True only when the tolerance method is dE2000, dEcmc or dE*94. A missing method gives
        /// false.
        /// </summary>
        public override bool CanCalcSFactors
        {
            get
            {
                var sfaSettings = StandardFascade.Spectro2ProfilerSettings;

                if (sfaSettings.ToleranceMethode?.Value == null)
                    return false;

                if (sfaSettings.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dE2000 ||
                    sfaSettings.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dEcmc ||
                    sfaSettings.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dEStar94)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Checks in order: a null value throws ArgumentNullException; an unsupported method, a
        /// fascade without value settings (such as a group) or a missing method throws
        /// InvalidOperationException. It then calculates with a null standard.
        /// </summary>
        public override void CalcSFactors(MeasureValue value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (!CanCalcSFactors)
                throw new InvalidOperationException("CalcSFactors not supported for tolerance methode " + StandardFascade.ToleranceMethode.Value.Caption + ".");

            if (!StandardFascade.SupportsValueSettings)
                throw new InvalidOperationException("CalcSFactors only supported for standards. For example not for standard groups.");

            if (StandardFascade.Spectro2ProfilerSettings?.ToleranceMethode?.Value == null)
                throw new InvalidOperationException("CalcSFactors not supported: missing tolerance methode.");

            CalcSFactors(null, value);
        }
        public void CalcSFactors(Standard standard, MeasureValue value)
        {
            CalcSFactorsParameter(standard, value);
        }

        /// <summary>
        /// Looks up the tolerance method by Id with Single, which throws when no entry or more than
        /// one entry matches. It then computes the factors for the first illuminant/observer.
        /// </summary>
        private void CalcSFactorsParameter(Standard standard, MeasureValue value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var sfaSettings = StandardFascade.Spectro2ProfilerSettings;

            var enumValue = SpectroGuideToleranceMethodeEnum.Instance.Values.Single(f => f.Id == sfaSettings.ToleranceMethode.Value.Id);
            var res = Lorvenex.Data.Math.SpectroGuide.SolidColorMath.Instance.GetSFactors(value, sfaSettings.IllObs1.Value, enumValue, new Lorvenex.Data.Math.SpectroGuide.SolidColorMathKSFactors(sfaSettings), DeviceFamily.SpectroProfilerFamily);

            // Only the 45°/0° angle result is copied, and only when both the result and the
            // matching color settings exist.
            if (res.Dir45To0 != null && ColorSettings.Dir45To0 != null)
                CopySFactor(standard, ColorSettings.Dir45To0, res.Dir45To0);

            // Copies the source measurement's identity, serial and catalog numbers and timestamp
            // into the auto-calc source collection for this standard. A later FindCalcSource can
            // then find the same measurement by its Guid.
            var autoValue = (MeasureValue)AutoCalcSFactorsSource.PropertyCollection.GetCurrentCollection(true, standard);
            autoValue.Guid = value.Guid;
            autoValue.SerialNumber = value.SerialNumber;
            autoValue.CatalogNumber = value.CatalogNumber;
            autoValue.TimestampWithOffset = value.TimestampWithOffset;
            // A null IsMaster is not copied, so the value already stored is kept.
            if (value.IsMaster != null)
                autoValue.IsMaster = value.IsMaster;

            RaisePropertyChanged(nameof(AutoCalcSFactorsSource));
            RaisePropertyChanged(nameof(IsEdit));
        }

        /// <summary>
        /// Does nothing if either argument is null. Otherwise each present scale's MaxFailed is set
        /// from the result, scaled by SFactorPercentage when that value is not float-null.
        /// </summary>
        private void CopySFactor(Standard standard, DeltaEColorParameterSet scale, SFactorAngleResult angleResult)
        {
            if (angleResult == null)
                return;

            if (scale == null)
                return;

            float? factor = null; // null = percentagefactor not supported or not initialized
            if (scale.SFactorPercentage != null)
            {
                float f = scale.SFactorPercentage.GetValue(standard);
                if (!NumberRange.IsFloatNull(f))
                    factor = f;
            }

            // With no factor the raw value is used. Example: pL 0.8 with a percentage factor of
            // 1.5 gives a ΔL MaxFailed of 1.2. Sigma below is always stored unscaled.
            scale.DeltaL?.SetMaxFailed(!factor.HasValue ? angleResult.pL : angleResult.pL * factor.Value, standard);
            scale.DeltaA?.SetMaxFailed(!factor.HasValue ? angleResult.pa : angleResult.pa * factor.Value, standard);
            scale.DeltaB?.SetMaxFailed(!factor.HasValue ? angleResult.pb : angleResult.pb * factor.Value, standard);
            scale.DeltaC?.SetMaxFailed(!factor.HasValue ? angleResult.pc : angleResult.pc * factor.Value, standard);
            scale.DeltaH?.SetMaxFailed(!factor.HasValue ? angleResult.ph : angleResult.ph * factor.Value, standard);
            scale.Sigma?.SetValue(angleResult.sigma, standard);

            // Rotation angle, Coo and Loo are written only when both the target setting and the
            // result value exist. Otherwise the stored value is kept.
            if (scale.RotationAngle != null && angleResult.rotationAngle.HasValue)
                scale.RotationAngle.SetValue(angleResult.rotationAngle.Value, standard);
            if (scale.Coo != null && angleResult.coo.HasValue)
                scale.Coo.SetValue(angleResult.coo.Value, standard);
            if (scale.Loo != null && angleResult.loo.HasValue)
                scale.Loo.SetValue(angleResult.loo.Value, standard);
        }

        /// <summary>
        /// HasSFactors Standard
        /// </summary>
        public bool HasSFactors()
        {
            // Checks the cursor's current standard. A null standard gives false.
            return HasSFactors(StandardFascade.Cursor.CurrentStandard);
        }

        /// <summary>
        /// HasSFactors Standard
        /// </summary>
        public bool HasSFactors(Standard standard)
        {
            // A null standard gives false.
            if (standard == null)
                return false;

            // Returns true only if every MaxFailed identifier of every angle child has a current
            // ScaleTolerance whose MaxFailed is not float-null. With no angle children or no
            // identifiers, the loops never run and the result is true.
            foreach (var child in ColorSettings.AngleChildren)
                foreach (var propid in GetSFactorsIdentifier(child))
                {
                    ScaleTolerance scaleTolerance = child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(propid, standard);
                    if (scaleTolerance == null || NumberRange.IsFloatNull(scaleTolerance.MaxFailed))
                        return false;
                }

            return true;
        }

        /// <summary>
        /// HasSFactors Standard
        /// </summary>
        public bool HasSFactorsValidFields(Standard standard)
        {
            // The opposite test to HasSFactors. It returns true as soon as any single scale has a
            // current MaxFailed with a real value, and false when none does.
            if (standard == null)
                return false;

            foreach (var child in ColorSettings.AngleChildren)
                foreach (var propid in GetSFactorsIdentifier(child))
                {
                    ScaleTolerance scaleTolerance =
                        child.PropertyCollection.FindCurrentProperty<ScaleTolerance>(propid, standard);
                    if (scaleTolerance != null)
                    {
                        if (scaleTolerance.MaxFailed.HasValue && !NumberRange.IsFloatNull(scaleTolerance.MaxFailed))
                            return true; // is float
                    }
                }

            return false;
        }

        /// <summary>
        /// Applies the auto or manual defaults. In a group, standards that inherit the switch also
        /// get their stored factors cleared. Then listeners are notified through the change Guid.
        /// </summary>
        protected override void OnAutoCalcSFactorsChanged()
        {
            if (AutoCalcSFactors.Value)
                MakeAutoCalcDefaults(true);
            else
                MakeManualDefaults();

            if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
                ResetCalcedValuesInStandards();

            StandardFascade.OnPropertyChanged(StandardFascadeChangeGuids.Spectro2ProfilerAutoCalcSFactorsChanged);
        }

        internal void RefreshCanCalcSFactors()
        {
            RaisePropertyChanged(nameof(CanCalcSFactors));
        }

        /// <summary>
        /// Sets MaxFailed to NaN on every present scale of every angle child, marking all of them
        /// as waiting for a calculation.
        /// </summary>
        void MakeAutoCalcDefaults(bool withCache)
        {
            foreach (var child in ColorSettings.AngleChildren)
            {
                var value = float.NaN;
                if (child.DeltaL != null) child.DeltaL.MaxFailed = value;
                if (child.DeltaA != null) child.DeltaA.MaxFailed = value;
                if (child.DeltaB != null) child.DeltaB.MaxFailed = value;
                if (child.DeltaC != null) child.DeltaC.MaxFailed = value;
                if (child.DeltaH != null) child.DeltaH.MaxFailed = value;
            }
        }

        /// <summary>
        /// Changes only scales whose MaxFailed is float-null. If the method supports calculation
        /// they become NaN placeholders; otherwise they take the scale's DefaultValue.MaxFailed.
        /// Values that are already set are kept.
        /// </summary>
        void MakeManualDefaults()
        {
            var makeNaN = CanCalcSFactors;
            var value = float.NaN;
            foreach (var child in ColorSettings.AngleChildren)
            {
                if (child.DeltaL != null && NumberRange.IsFloatNull(child.DeltaL.MaxFailed))
                    child.DeltaL.MaxFailed = makeNaN ? value : child.DeltaL.DefaultValue.MaxFailed;
                if (child.DeltaA != null && NumberRange.IsFloatNull(child.DeltaA.MaxFailed))
                    child.DeltaA.MaxFailed = makeNaN ? value : child.DeltaA.DefaultValue.MaxFailed;
                if (child.DeltaB != null && NumberRange.IsFloatNull(child.DeltaB.MaxFailed))
                    child.DeltaB.MaxFailed = makeNaN ? value : child.DeltaB.DefaultValue.MaxFailed;
                if (child.DeltaC != null && NumberRange.IsFloatNull(child.DeltaC.MaxFailed))
                    child.DeltaC.MaxFailed = makeNaN ? value : child.DeltaC.DefaultValue.MaxFailed;
                if (child.DeltaH != null && NumberRange.IsFloatNull(child.DeltaH.MaxFailed))
                    child.DeltaH.MaxFailed = makeNaN ? value : child.DeltaH.DefaultValue.MaxFailed;
            }
        }

        /// <summary>
        /// Throws unless this is a group. Descendants that have no current auto-calc property of
        /// their own inherit the group's switch, so their MaxFailed values are cleared to null.
        /// Descendants with their own setting are skipped.
        /// </summary>
        void ResetCalcedValuesInStandards()
        {
            if (StandardFascade.StandardFascadeType != StandardFascadeType.Group)
                throw new InvalidOperationException("Only allowed for groups.");

            var children = StandardFascade.Cursor.Descendants;
            var id = AutoCalcSFactors.Identifier;

            foreach (var standard in children)
                if (PropertyCollection.FindCurrentProperty<DataValueBool>(id, standard) == null)
                    ClearValues(standard, null);
        }

        /// <summary>
        /// Yields only the identifiers that are not null, in L, a, b, C, H order. A null parameter
        /// set yields nothing.
        /// </summary>
        IEnumerable<PropertyIdentifier> GetSFactorsIdentifier(DeltaEColorParameterSet param)
        {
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
        /// For each standard, builds a separate Standard fascade whose cursor puts the standard
        /// under groupStandard when one is given. It then calculates with recalc true, so existing
        /// factors are overwritten. A null list does nothing.
        /// </summary>
        public void CalcSFactors(Standard groupStandard, IEnumerable<Standard> standards)
        {
            if (standards == null)
            {
                return;
            }

            foreach (var standard in standards)
            {
                var cursor = groupStandard != null
                    ? new StandardFascadeCursor(new StandardFascadeCursorPart(groupStandard), new StandardFascadeCursorPart(standard, true))
                    : new StandardFascadeCursor(new StandardFascadeCursorPart(standard, true));
                var fascade = new StandardFascade(StandardFascadeType.Standard, cursor, DeviceFamily.DefaultFamilies, true);

                // The null-conditional chain skips standards whose fascade has no Spectro profiler
                // settings, tolerance settings or S-factor settings.
                fascade.Spectro2ProfilerSettings?.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(standard, true);
            }
        }

        /// <summary>
        /// A group works through each descendant. A standard or individual standard works only on
        /// the cursor's current standard. Any other fascade type does nothing.
        /// </summary>
        public void TryCalcSFactors(bool recalc = false)
        {
            var fascade = StandardFascade;
            if (fascade.StandardFascadeType == StandardFascadeType.Group)
                foreach (var childs in fascade.Cursor.Descendants)
                    TryCalcSFactors(childs, recalc);
            if (fascade.StandardFascadeType == StandardFascadeType.Standard ||
                fascade.StandardFascadeType == StandardFascadeType.IndividualStandard)
                TryCalcSFactors(fascade.Cursor.CurrentStandard, recalc);
        }

        /// <summary>
        /// Stops silently when there is no standard, when CanTryCalcSFactors says no, or when there
        /// is no source measurement. Otherwise it calculates from the chosen source.
        /// </summary>
        internal void TryCalcSFactors(Standard standard, bool recalc)
        {
            if (standard == null)
                return;

            if (!CanTryCalcSFactors(standard, recalc))
                return;

            var source = FindCalcSource(standard);

            if (source == null)
                return;

            CalcSFactors(standard, source);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this returns false when there is no standard,
        /// when the method cannot calculate, or when factors already exist and recalc is false.
        /// After that, the standard's auto-calc back property decides, and a missing property gives
        /// false.
        /// </summary>
        private bool CanTryCalcSFactors(Standard standard, bool recalc)
        {
            if (standard == null || !CanCalcSFactors || !recalc && HasSFactors(standard))
                return false;

            var autocalc = AutoCalcSFactors.ParentCollection.GetBackProperty<DataValueBool>(AutoCalcSFactors.Identifier, standard);
            if (autocalc == null)
                return false;

            return autocalc.Value;
        }

        /// <summary>
        /// Takes the measurements from the first ValueSettings' default group of the profiler
        /// family settings. SingleOrDefault throws if more than one family entry matches. With no
        /// measurements the result is null, so group is known to be non-null further down.
        /// </summary>
        private MeasureValue FindCalcSource(Standard standard)
        {
            var group = standard.Items.OfType<DeviceFamilySettings>().SingleOrDefault(d => d.IsForFamily(DeviceFamily.SpectroProfilerFamily.Id));
            var defaultGroup = group?.Items.OfType<ValueSettings>().FirstOrDefault()?.DefaultGroup;
            var measures = defaultGroup?.MeasureValues.ToList();

            if (measures == null || !measures.Any())
                return null;

            MeasureValue chosen = null;
            var source = group.GetItem<MeasureValue>(NumberRange.Id_AutoCalcSFactorsSource.Id);
            // The first choice is the measurement whose Guid matches the stored auto-calc source.
            if (source != null)
                chosen = measures.FirstOrDefault(m => m.Guid == source.Guid); // Quelle ist vorhanden

            // If that fails, a transformation source is used, and failing that the lowest
            // device-group order, where a missing group counts as 0, with IsMaster as a
            // tie-breaker. Example: with orders 2, 1 and 1, where the second is master and the
            // third is not, the third is chosen.
            chosen = chosen ?? measures.FirstOrDefault(m => m.IsTrafoSource == true);
            chosen = chosen ?? measures.OrderBy(m => m.GetDeviceGroup()?.Order ?? 0).ThenBy(m => m.IsMaster).First();
            return chosen;
        }
    }
}
