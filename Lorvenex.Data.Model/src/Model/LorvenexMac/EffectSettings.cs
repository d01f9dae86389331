/*
 * Groups the effect tolerance settings of one standard: three sparkle settings at 15, 45 and 75
 * degrees, a graininess setting and a dS total limit, each registered as a child through Add.
 * TryActivatedSTotal switches the dS total limit on or off, and OnChildrenIsEnabledChanged calls
 * it when a child's enabled state changes. ChangeDefaults rewrites the default limits for the
 * chosen tolerance method and sub-method. OnToleranceSubMethodeChanged rescales current values
 * when the sub-method changes, using a field that remembers the previous sub-method. The dS total
 * child is refused by OnCanMakeDefault and is merged only when it holds a current value or is
 * enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class EffectSettings : InheritanceFascadeBase, IScaleSettingsLimitParent
    {
        public StandardFascade StandardFascade { get; }

        public EffectSparkleSettings Sparkle15 { get; }
        public EffectSparkleSettings Sparkle45 { get; }
        public EffectSparkleSettings Sparkle75 { get; }
        public EffectGraininessSettings Graininess { get; }

        /// <summary>
        /// Upper-only tolerance that starts with a fail limit of 1.7 and a warning limit of 1;
        /// ChangeDefaults may overwrite these defaults.
        /// </summary>
        public ScaleSettingsLimit dSTotal { get; }

        /// <summary>
        /// Stays null until OnToleranceSubMethodeChanged first runs; it decides whether a change to
        /// a non-C sub-method divides the values by 0.9.
        /// </summary>
        private UserTypeValue _previousToleranceSubMethode;

        public EffectSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            StandardFascade = standardFascade;
            dSTotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dStotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dStotal),
                new ScaleTolerance { MaxFailed = 1.7f, MaxWarning = 1f, IsSymmetric = false, Mode = ScaleToleranceMode.Upper },
                false, true));
            dSTotal.PassFail.Caption = Lorvenex.Properties.Resources.CaptionPassFail;

            // Each sparkle setting gets this object as its parent, so its PassFail sync can reach
            // its siblings through Parent.Children.
            Sparkle15 = Add(new EffectSparkleSettings(this, 15, NumberRange.Id_EffectSparkle15));
            Sparkle45 = Add(new EffectSparkleSettings(this, 45, NumberRange.Id_EffectSparkle45));
            Sparkle75 = Add(new EffectSparkleSettings(this, 75, NumberRange.Id_EffectSparkle75));
            Graininess = Add(new EffectGraininessSettings(this, NumberRange.Id_EffectGraininess));
        }

        /// <summary>
        /// Filters Children again on each enumeration; the three sparkle settings are included
        /// because they derive from EffectScaleSettings.
        /// </summary>
        public IEnumerable<EffectScaleSettings> ScaleSettings { get { return Children.OfType<EffectScaleSettings>(); } }

        internal void OnChildrenIsEnabledChanged(EffectScaleSettings effectScaleSettings)
        {
            // When ToleranceSettings is null the argument is null, and TryActivatedSTotal then
            // treats the dS total as not allowed.
            TryActivatedSTotal(StandardFascade.ToleranceSettings?.dETotal);
        }

        internal void TryActivatedSTotal(ScaleSettingsLimit dEtotal)
        {
            // Only group and individual standards are handled; other types leave dSTotal untouched
            // and raise no property change.
            if (StandardFascade.StandardFascadeType != StandardFascadeType.Group && StandardFascade.StandardFascadeType != StandardFascadeType.IndividualStandard)
                return;
            // Example: dE total is enabled with a limit and two of the effect scales are enabled,
            // so the result is true; with only one enabled scale it is false.
            bool bEnableSTotal = dEtotal?.Limit != null && dEtotal.IsEnabled && Children.OfType<EffectScaleSettings>().Count(s => s.IsEnabled) > 1;

            if (bEnableSTotal && !dSTotal.IsEnabled)
            {
                // Runs only on the change from disabled to enabled: defaults are restored first
                // and the dE total pass/fail value is copied, so a dS total that is already
                // enabled keeps its values.
                dSTotal.MakeDefault();
                if (dEtotal.PassFail != null && dSTotal.PassFail != null)
                    dSTotal.PassFail.Value = dEtotal.PassFail.Value;
                dSTotal.IsEnabled = true;
            }

            if (!bEnableSTotal && dSTotal.IsEnabled)
            {
                // Clearing the current values on disable means a later re-enable starts from the
                // defaults that MakeDefault writes.
                dSTotal.IsEnabled = false;
                dSTotal.ClearCurrent();
            }
            // Raised on every call that passes the type check, even when the enabled state did not
            // change.
            RaisePropertyChanged(nameof(dSTotal));
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            ClearCurrent();
        }

        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            // The dS total child is never reset here; its values come from TryActivatedSTotal and
            // ChangeDefaults.
            if (ReferenceEquals(child, dSTotal))
                return false;
            return base.OnCanMakeDefault(child);
        }

        protected override bool OnCanMergeChild(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceFascadeBase child)
        {
            if (!base.OnCanMergeChild(standard, type, options, child))
                return false;

            if (ReferenceEquals(child, dSTotal))
            {
                // The dS total child merges only if some property holds a current value or it is
                // enabled; every other child merges whenever the base allows it.
                return dSTotal.Properties.Any(p => p.CurrentValue != null) || dSTotal.IsEnabled;
            }

            return true;
        }

        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
        }

        internal void ChangeDefaults(UserTypeValue value, bool makeDefault)
        {
            if (value == null)
                return;

            // A null value returns before anything changes. An id that matches none of the three
            // methods leaves the limit defaults alone, but the grade section below still runs.
            if (value.Id == ToleranceMethodeEnum.dEFord.Id)
            {
                dSTotal.DefaultLimit.MaxFailed = 100;
                dSTotal.DefaultLimit.MaxWarning = 100;
            }
            else if (value.Id == ToleranceMethodeEnum.dE94met.Id)
            {
                Sparkle15.Limit.DefaultValue.MaxFailed = 0.8f;
                Sparkle45.Limit.DefaultValue.MaxFailed = 0.8f;
                Sparkle75.Limit.DefaultValue.MaxFailed = 0.8f;
                Graininess.Limit.DefaultValue.MaxFailed = 0.8f;

                Sparkle15.Limit.DefaultValue.MaxWarning = 0.6f;
                Sparkle45.Limit.DefaultValue.MaxWarning = 0.6f;
                Sparkle75.Limit.DefaultValue.MaxWarning = 0.6f;
                Graininess.Limit.DefaultValue.MaxWarning = 0.6f;

                Graininess.WeightedBy.DefaultValue = 1.5f;

                dSTotal.DefaultLimit.MaxFailed = 0.8f;
                dSTotal.DefaultLimit.MaxWarning = 0.6f;
            }
            else if (value.Id == ToleranceMethodeEnum.dEGM.Id)
            {
                dSTotal.DefaultLimit.MaxFailed = 1.4f;
                dSTotal.DefaultLimit.MaxWarning = 1f;

                Sparkle15.Limit.DefaultValue.MaxFailed = 1.4f;
                Sparkle45.Limit.DefaultValue.MaxFailed = 1.4f;
                Sparkle75.Limit.DefaultValue.MaxFailed = 1.4f;
                Graininess.Limit.DefaultValue.MaxFailed = 1.4f;

                Sparkle15.Limit.DefaultValue.MaxWarning = 1f;
                Sparkle45.Limit.DefaultValue.MaxWarning = 1f;
                Sparkle75.Limit.DefaultValue.MaxWarning = 1f;
                Graininess.Limit.DefaultValue.MaxWarning = 1f;

                Sparkle15.PassFail.DefaultValue = false;
                Sparkle45.PassFail.DefaultValue = false;
                Sparkle75.PassFail.DefaultValue = false;
                Graininess.PassFail.DefaultValue = false;
            }

            // This block overrides the graininess weighting set above. With sub-method C and
            // dE94met the grade fail limit becomes 1.8 and the weighting 1.3499999, which is 0.9
            // times the non-C values of 2 and 1.5.
            if (StandardFascade.ToleranceSettings.ToleranceSubMethode != null && ReferenceEquals(StandardFascade.ToleranceSettings.ToleranceSubMethode.Value, ToleranceSubMethodeEnum.C))
            {
                Sparkle15.Grade.DefaultValue.MaxFailed = 0.9f;
                Sparkle45.Grade.DefaultValue.MaxFailed = 0.9f;
                Sparkle75.Grade.DefaultValue.MaxFailed = 0.9f;

                Graininess.WeightedBy.DefaultValue = 0.9f;

                if (value.Id == ToleranceMethodeEnum.dE94met.Id)
                {
                    Sparkle15.Grade.DefaultValue.MaxFailed = 1.8f;
                    Sparkle45.Grade.DefaultValue.MaxFailed = 1.8f;
                    Sparkle75.Grade.DefaultValue.MaxFailed = 1.8f;
                    Graininess.WeightedBy.DefaultValue = 1.3499999f;
                }
            }
            else
            {
                Sparkle15.Grade.DefaultValue.MaxFailed = 1f;
                Sparkle45.Grade.DefaultValue.MaxFailed = 1f;
                Sparkle75.Grade.DefaultValue.MaxFailed = 1f;
                Graininess.WeightedBy.DefaultValue = 1f;

                if (value.Id == ToleranceMethodeEnum.dE94met.Id)
                {
                    Sparkle15.Grade.DefaultValue.MaxFailed = 2f;
                    Sparkle45.Grade.DefaultValue.MaxFailed = 2f;
                    Sparkle75.Grade.DefaultValue.MaxFailed = 2f;
                    Graininess.WeightedBy.DefaultValue = 1.5f;
                }
            }

            // Defaults are only pushed into the current values for group or individual standards
            // when makeDefault is set. dSTotal is reset only while it is enabled, and the effect
            // scales only for dEGM or dE94met.
            if ((StandardFascade.StandardFascadeType == StandardFascadeType.Group || StandardFascade.StandardFascadeType == StandardFascadeType.IndividualStandard) && makeDefault)
            {
                if (dSTotal.IsEnabled)
                {
                    dSTotal.MakeDefault();
                    dSTotal.Limit.RaisePropertyChanged();
                }

                if (value.Id == ToleranceMethodeEnum.dEGM.Id || value.Id == ToleranceMethodeEnum.dE94met.Id)
                {
                    Sparkle15.MakeDefault();
                    Sparkle45.MakeDefault();
                    Sparkle75.MakeDefault();
                    Graininess.MakeDefault();
                }
            }
        }

        /// <summary>
        /// Rescales the current grade fail limit and graininess weighting for the new sub-method.
        /// Switching to C multiplies by 0.9 and switching away divides by 0.9. Once an earlier change
        /// has been seen, a move between two non-C sub-methods leaves the values as they are.
        /// </summary>
        public void OnToleranceSubMethodeChanged(UserTypeValue newValue)
        {
            // Example: a grade fail limit of 1.0 becomes 0.9 on a change to C and returns to 1.0
            // on a change back. A first call with a non-C value also divides, so 1.0 becomes about
            // 1.111. Two C calls in a row leave 0.81 of the original value.
            if (ReferenceEquals(newValue, ToleranceSubMethodeEnum.C))
            {
                Sparkle15.Grade.MaxFailed *= 0.9f;
                Sparkle45.Grade.MaxFailed *= 0.9f;
                Sparkle75.Grade.MaxFailed *= 0.9f;

                Graininess.WeightedBy.Value *= 0.9f;
            }
            else if (_previousToleranceSubMethode == null || ReferenceEquals(_previousToleranceSubMethode, ToleranceSubMethodeEnum.C))
            {
                //from 0.9 to 1  (e.g. 90%  to 100%)
                float powBk = 1 / 0.9f;

                Sparkle15.Grade.MaxFailed *= powBk;
                Sparkle45.Grade.MaxFailed *= powBk;
                Sparkle75.Grade.MaxFailed *= powBk;

                Graininess.WeightedBy.Value *= powBk;
            }
            _previousToleranceSubMethode = newValue;
        }

        public EffectSparkleSettings GetSparkeSettings(ScaleAngle angle)
        {
            // Both spellings of each angle map to the same setting; any other angle throws
            // ArgumentOutOfRangeException.
            switch (angle)
            {
                case ScaleAngle.S15degA:
                case ScaleAngle.S15deg:
                    return Sparkle15;
                case ScaleAngle.S45:
                case ScaleAngle.S45deg:
                    return Sparkle45;
                case ScaleAngle.S75:
                case ScaleAngle.S75deg:
                    return Sparkle75;
                default:
                    throw new ArgumentOutOfRangeException("angle", angle, null);
            }
        }
    }
}
