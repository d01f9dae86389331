/*
 * Builds the Suzuki color-tolerance settings. The settings constructor creates six per-angle
 * parameter sets (-15, 15, 25, 45, 75, 110) and seeds each with the factors of the first
 * sub-method entry. It then collects those sets as angle children and adds the sub-method
 * property, the dE mean, total and dSE limits, the pass/fail switches and the S-factor settings.
 * OnLimitChanged keeps dSE, mean and total consistent and forwards total changes to the effect
 * settings. A sub-method change rewrites all pass/fail switches before handing over to the base
 * handler.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    using System.Collections.Generic;
    using System.Linq;

    using Lorvenex.Data.Common;

    /// <summary>
    /// Parameter set for one viewing angle under the Suzuki method; components start symmetric,
    /// with factors taken from the sub-method passed in.
    /// </summary>
    public class DeltaESuzukiParameterSet : DeltaEColorParameterSet
    {
        /// <summary>
        /// defaultFactor supplies only the Factor of the five components; dE keeps its own fixed
        /// limits and gets no factor from it.
        /// </summary>
        public DeltaESuzukiParameterSet(StandardFascade standardFascade, DeltaESuzukiSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor)
            : base(standardFascade, parent, angle)
        {
            // dE here is a relative factor that fails above 1.2 and warns above 0.7.
            ScaleTolerance dEDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = false,
                                                MaxFailed = 1.2f,
                                                MaxWarning = 0.7f,
                                            };
            // The five component defaults start symmetric, unlike dE, and each carries the
            // matching L, C, H, A or B factor from defaultFactor.
            ScaleTolerance dLDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true,
                                                Factor = defaultFactor.L
                                            };
            ScaleTolerance dCDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true,
                                                Factor = defaultFactor.C,
                                            };
            ScaleTolerance dHDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true,
                                                Factor = defaultFactor.H
                                            };
            ScaleTolerance dadDefaultValue = new ScaleTolerance()
                                             {
                                                 Mode = ScaleToleranceMode.RelativeFactor,
                                                 IsSymmetric = true,
                                                 Factor = defaultFactor.A
                                             };
            ScaleTolerance dbDefaultValue = new ScaleTolerance()
                                            {
                                                Mode = ScaleToleranceMode.RelativeFactor,
                                                IsSymmetric = true,
                                                Factor = defaultFactor.B
                                            };
            // Per-angle fail limits for L, C and H only. For example, at -15 they are 2.5, 1.5 and
            // 1.0, and from 25 on they are 1.0, 0.7 and 0.5. da and db get no MaxFailed here.
            switch (angle)
            {
                // An angle outside these six cases leaves L, C and H with no MaxFailed default,
                // just as da and db always have none.
                case -15:
                    dLDefaultValue.MaxFailed = 2.5f;
                    dCDefaultValue.MaxFailed = 1.5f;
                    dHDefaultValue.MaxFailed = 1.0f;
                    break;
                // At 15 the limits sit between the -15 values and the later angles: L 2.0, C 1.0,
                // H 0.7.
                case 15:
                    dLDefaultValue.MaxFailed = 2.0f;
                    dCDefaultValue.MaxFailed = 1.0f;
                    dHDefaultValue.MaxFailed = 0.7f;
                    break;
                // Cases 25, 45, 75 and 110 carry identical values, so only -15 and 15 need
                // different limits.
                case 25:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 0.7f;
                    dHDefaultValue.MaxFailed = 0.5f;
                    break;
                case 45:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 0.7f;
                    dHDefaultValue.MaxFailed = 0.5f;
                    break;
                case 75:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 0.7f;
                    dHDefaultValue.MaxFailed = 0.5f;
                    break;
                case 110:
                    dLDefaultValue.MaxFailed = 1.0f;
                    dCDefaultValue.MaxFailed = 0.7f;
                    dHDefaultValue.MaxFailed = 0.5f;
                    break;
            }

            // The false flag is passed only for dE; the component properties use the default.
            this.DeltaE = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEDefaultValue, false));
            // The component properties omit the last constructor argument, unlike dE, which passes
            // false.
            this.DeltaL = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLDefaultValue));
            this.DeltaC = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCDefaultValue));
            this.DeltaH = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHDefaultValue));
            this.DeltaA = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), dadDefaultValue));
            this.DeltaB = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), dbDefaultValue));
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
            // Rotation angle, Coo and Loo all start at 0 for every angle.
            this.RotationAngle = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0.0f));
            this.Coo = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0.0f));
            this.Loo = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0.0f));
            // The S-factor percentage takes the settings parent as well as this set's property
            // collection, so it is built with a link back to the whole Suzuki settings.
            this.SFactorPercentage = this.AddProp(new SFactorPercentageFloat(standardFascade, parent, this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }

    /// <summary>
    /// Suzuki settings, including the dE mean, total and dSE limits, which interact through
    /// OnLimitChanged.
    /// </summary>
    public class DeltaESuzukiSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        /// <summary>
        /// These fields are assigned once in the constructor and returned by the dETotal, dEmean
        /// and dSE overrides, which OnLimitChanged compares against by reference.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public DeltaESuzukiSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Sub-method C uses 1.0 for every component, while P and E share 2.0 for L, 1.8 for C
            // and 1.2 for H, A and B. Taking the first entry therefore gives every angle a factor
            // of 1.0 on each component.
            List<DeltaEToleranceSubMethode.FactorValue> factors = new List<DeltaEToleranceSubMethode.FactorValue>() {
                                                                  new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.C, L = 1.0f, C = 1.0f, H = 1.0f, A = 1.0f, B = 1.0f },
                                                                  new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.P, L = 2.0f, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f },
                                                                  new DeltaEToleranceSubMethode.FactorValue() { EnumValue = ToleranceSubMethodeEnum.E, L = 2.0f, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f }};
            // Every angle starts with the factors of sub-method C, the first entry and the default
            // passed at line 425.
            this.AngleMinus15 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, -15, factors.First()));
            this.Angle15 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, 15, factors.First()));
            this.Angle25 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, 25, factors.First()));
            this.Angle45 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, 45, factors.First()));
            this.Angle75 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, 75, factors.First()));
            this.Angle110 = this.Add(new DeltaESuzukiParameterSet(this.StandardFascade, this, 110, factors.First()));

            // This must come after the six angle sets are added, because it collects them from
            // Children; at this point those sets are the only children added.
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            // The sub-method defaults to C, which matches the factors the angle sets were seeded
            // with, and it receives the same factors list.
            this.ToleranceSubMethode = this.AddProp(new DeltaEToleranceSubMethode(this, this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factors));
            // Mean fails at 1.4, total at 1.2 and dSE at 1.5, all relative.
            this._dEMean = this.Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean), new ScaleTolerance() { MaxFailed = 1.4f, MaxWarning = 1.0f, IsSymmetric = false, Mode = ScaleToleranceMode.RelativeFactor }, false, false));
            // Mean is created with both trailing flags false, while total and dSE get both flags
            // true.
            this._dETotal = this.Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal), new ScaleTolerance() { MaxFailed = 1.2f, MaxWarning = 0.7f, IsSymmetric = false, Mode = ScaleToleranceMode.RelativeFactor }, true, true));
            this._dSE = this.Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE), new ScaleTolerance() { MaxFailed = 1.5f, MaxWarning = 1.0f, IsSymmetric = false, Mode = ScaleToleranceMode.RelativeFactor }, true, true));
            // Both switches start true, the same state that the C branch of
            // OnToleranceSubMethodeChanged sets.
            this.PassFaildE = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            this.PassFaildLabCh = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), true));
            // This is the plain SFactorsSettings, so unlike the STLA settings, no component lean
            // is snapshotted and restored around the S-factor calculation.
            this.SFactorsSettings = this.Add(new SFactorsSettings(this.StandardFascade, this, this.StandardFascade.RootCollection, true));
        }

        public override ScaleSettingsLimit dETotal
        {
            get => this._dETotal;
        }

        public override ScaleSettingsLimit dEmean
        {
            get => this._dEMean;
        }

        public override ScaleSettingsLimit dSE
        {
            get => this._dSE;
        }

        /// <summary>
        /// Example: enabling dSE while mean is on and total is off turns mean off and total on.
        /// Disabling dSE, or changing mean, runs neither step of the first branch.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            // Turning on dSE forces mean off and total on, so dSE is never active together with
            // mean or without total.
            if (limit != null && limit == this.dSE && this.dSE.IsEnabled)
            {
                // Each flag is written only when it differs, so a flag that is already correct is
                // not assigned again.
                if (this.dEmean.IsEnabled)
                {
                    this.dEmean.IsEnabled = false;
                }

                if (!this.dETotal.IsEnabled)
                {
                    this.dETotal.IsEnabled = true;
                }
            }

            // Any change to the total limit is passed to the effect settings when they exist.
            if (this.StandardFascade.EffectSettings != null && limit == this.dETotal)
            {
                // The call happens on any total change, whether total was enabled or disabled.
                // When dSE switches total on above, this branch is skipped in that same call,
                // because limit is dSE and not total.
                this.StandardFascade.EffectSettings.TryActivatedSTotal(this.dETotal);
            }
        }

        /// <summary>
        /// Sub-method C turns on every pass/fail switch, including the sparkle and graininess ones;
        /// any other sub-method turns them all off. EffectSettings is dereferenced here without a
        /// null check.
        /// </summary>
        internal override void OnToleranceSubMethodeChanged(UserTypeValue newValue, UserTypeValue prevValue)
        {
            // The choice is binary: only C counts as on, so P and E both go to the else branch.
            if (newValue == ToleranceSubMethodeEnum.C)
            {
                this.PassFaildE.Value = true;
                this.PassFaildLabCh.Value = true;
                // Only the total limit's pass/fail follows the sub-method; the mean and dSE
                // pass/fail values are left unchanged.
                this.dETotal.PassFail.Value = true;
                this.StandardFascade.EffectSettings.Sparkle15.PassFail.Value = true;
                this.StandardFascade.EffectSettings.Sparkle45.PassFail.Value = true;
                this.StandardFascade.EffectSettings.Sparkle75.PassFail.Value = true;
                this.StandardFascade.EffectSettings.Graininess.PassFail.Value = true;
            }
            else
            {
                // The else branch mirrors the C branch exactly, setting the same seven switches to
                // false.
                this.PassFaildE.Value = false;
                this.PassFaildLabCh.Value = false;
                this.dETotal.PassFail.Value = false;
                this.StandardFascade.EffectSettings.Sparkle15.PassFail.Value = false;
                this.StandardFascade.EffectSettings.Sparkle45.PassFail.Value = false;
                this.StandardFascade.EffectSettings.Sparkle75.PassFail.Value = false;
                this.StandardFascade.EffectSettings.Graininess.PassFail.Value = false;
            }

            // The switches are set before the base handler runs.
            base.OnToleranceSubMethodeChanged(newValue, prevValue);
        }
    }
}
