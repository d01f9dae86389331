/*
 * Sets up the BGW dE settings: three factor presets keyed by sub-method, six angle parameter sets
 * built from the C preset, the sub-method selector, and three limits (dE mean, dE total, dSE) with
 * their defaults. The class serves as parent of those limits, and OnLimitChanged keeps them
 * consistent: turning dSE on switches dE mean off and dE total on, and a dE total change is passed
 * to the effect settings when they exist. Construction order matters, because AngleChildren is
 * filled once from the children added up to that point.
 */
using System.Collections.Generic;
using System.Linq;


namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEBGWSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        /// <summary>
        /// Backing fields for the overridden limit properties; each is assigned once in the
        /// constructor.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public DeltaEBGWSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Factor presets per sub-method: C is 1.0 for every component, while P and E both use
            // L 2.0, A, B and H 1.2, and C 1.8. The same list is handed to
            // DeltaEToleranceSubMethode below.
            List<DeltaEToleranceSubMethode.FactorValue> factors = new[] {
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.C,
                            L = 1.0f,
                            A = 1.0f,
                            B = 1.0f,
                            C = 1.0f,
                            H = 1.0f
                        },
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.P,
                            L = 2.0f,
                            A = 1.2f,
                            B = 1.2f,
                            C = 1.8f,
                            H = 1.2f
                        },
                        new DeltaEToleranceSubMethode.FactorValue {
                            EnumValue = ToleranceSubMethodeEnum.E,
                            L = 2.0f,
                            A = 1.2f,
                            B = 1.2f,
                            C = 1.8f,
                            H = 1.2f
                        }
                        }.ToList();

            // Every angle starts from the C preset (factors.First()), which matches the default
            // sub-method C set below.
            AngleMinus15 = Add(new DeltaEBGWParameterSet(StandardFascade, this, -15, defaultFactor: factors.First()));
            Angle15 = Add(new DeltaEBGWParameterSet(StandardFascade, this, 15, defaultFactor: factors.First()));
            Angle25 = Add(new DeltaEBGWParameterSet(StandardFascade, this, 25, defaultFactor: factors.First()));
            Angle45 = Add(new DeltaEBGWParameterSet(StandardFascade, this, 45, defaultFactor: factors.First()));
            Angle75 = Add(new DeltaEBGWParameterSet(StandardFascade, this, 75, defaultFactor: factors.First()));
            Angle110 = Add(new DeltaEBGWParameterSet(StandardFascade, this, 110, factors.First()));

            // Runs once, right after the six angles are added; a parameter set added after this
            // line would not appear in AngleChildren.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection, NumberRange.Id_StandardSubToleranceMethode, ToleranceSubMethodeEnum.C, factors));

            // dE mean and dE total share a one-sided default of warning 1.0 and fail 1.7; this
            // object is passed as their parent.
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, NumberRange.Id_dEmean,
                    new ScaleTolerance()
                    {
                        MaxFailed = 1.7f,
                        MaxWarning = 1.0f,
                        IsSymmetric = false,
                        Mode = ScaleToleranceMode.Standard
                    }, true));
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, NumberRange.Id_dEtotal,
                    new ScaleTolerance()
                    {
                        MaxFailed = 1.7f,
                        MaxWarning = 1.0f,
                        IsSymmetric = false,
                        Mode = ScaleToleranceMode.Standard
                    }, true));

            // dSE gets a looser one-sided default: warning 1.4, fail 2.0.
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, NumberRange.Id_dSE,
                    new ScaleTolerance()
                    {
                        MaxFailed = 2.0f,
                        MaxWarning = 1.4f,
                        IsSymmetric = false,
                        Mode = ScaleToleranceMode.Standard
                    }, true));

            // Both pass/fail switches default to false and are stored in the root collection
            // rather than in an angle's collection.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, NumberRange.Id_dEPassFail, false));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, NumberRange.Id_LabChPassFail, false));
            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, parent: this, StandardFascade.RootCollection, autoCalcDefault: true));
        }

        public override ScaleSettingsLimit dETotal
        {
            get
            {
                return _dETotal;
            }
        }

        public override ScaleSettingsLimit dEmean
        {
            get
            {
                return _dEMean;
            }
        }

        public override ScaleSettingsLimit dSE
        {
            get
            {
                return _dSE;
            }
        }

        /// <summary>
        /// Reacts to a change of one of the limits owned by this settings object.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            // Enabling dSE forces dE total on and dE mean off; each flag is written only when it
            // differs. A null limit skips this block.
            if (limit != null && limit == dSE && dSE.IsEnabled)
            {
                if (dEmean.IsEnabled)
                {
                    dEmean.IsEnabled = false;
                }

                if (!dETotal.IsEnabled)
                {
                    dETotal.IsEnabled = true;
                }
            }

            // The dSE rule above runs even without effect settings; only the dE total hand-off
            // needs them.
            if (StandardFascade.EffectSettings == null)
            {
                return;
            }

            // Only a dE total change is forwarded, passing the dE total limit itself.
            if (limit == dETotal)
            {
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
