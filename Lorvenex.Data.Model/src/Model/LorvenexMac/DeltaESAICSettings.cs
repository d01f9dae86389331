/*
 * Assembles the GALBERA settings tree. It creates three factor entries (C, P and E), six angle
 * parameter sets that all start from the first entry, the sub-method property over the full list,
 * three limits (mean, total and dSE), two pass/fail flags and the S-factor settings.
 * OnLimitChanged applies the same interlock as the Lorvitra settings: an enabled dSE forces mean
 * off and total on. Changes to total are forwarded to the effect settings when they exist.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// GALBERA settings: three sub-methods (C, P, E), six angle sets, and mean, total and dSE
    /// limits with the same interlock rule as Lorvitra.
    /// </summary>
    public class DeltaESAICSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        /// <summary>
        /// These fields are not readonly, but they are assigned only in the constructor.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public DeltaESAICSettings(StandardFascade standardFascade) : base(standardFascade)
        {
            // C sets every factor to 1. P and E carry identical values, so they differ only in
            // EnumValue.
            var factorValues = new List<DeltaEToleranceSubMethode.FactorValue>
            {
                new DeltaEToleranceSubMethode.FactorValue
                { EnumValue = ToleranceSubMethodeEnum.C, L = 1, A = 1, B = 1, C = 1, H = 1 },
                new DeltaEToleranceSubMethode.FactorValue
                { EnumValue = ToleranceSubMethodeEnum.P, L = 2.0f, A = 1.2f, B = 1.2f, C=1.8f, H =1.2f},
                new DeltaEToleranceSubMethode.FactorValue
                {EnumValue=ToleranceSubMethodeEnum.E, L = 2.0f, A = 1.2f, B = 1.2f, C=1.8f, H =1.2f,}
            };

            // First() is the C entry, so each angle set starts with all factors at 1, sharing one
            // FactorValue instance.
            AngleMinus15 = Add(new DeltaESAICParameterSet(StandardFascade, this, -15, factorValues.First()));
            Angle15 = Add(new DeltaESAICParameterSet(StandardFascade, this, 15, factorValues.First()));
            Angle25 = Add(new DeltaESAICParameterSet(StandardFascade, this, 25, factorValues.First()));
            Angle45 = Add(new DeltaESAICParameterSet(StandardFascade, this, 45, factorValues.First()));
            Angle75 = Add(new DeltaESAICParameterSet(StandardFascade, this, 75, factorValues.First()));
            Angle110 = Add(new DeltaESAICParameterSet(StandardFascade, this, 110, factorValues.First()));

            // This must follow the six Add calls so that all the angle sets are collected.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            // C is the default here, while Lorvitra defaults to P.
            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factorValues));

            // GALBERA limits: mean and total fail at 1.7 and warn at 1.0. dSE fails at 2 and
            // warns at 1.4.
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean),
                new ScaleTolerance
                {
                    MaxFailed = 1.7f,
                    MaxWarning = 1,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, false, true));
            // Total shares mean's 1.7 fail and 1.0 warn limits. Only the first boolean argument
            // differs between the two.
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
                new ScaleTolerance
                {
                    MaxFailed = 1.7f,
                    MaxWarning = 1.0f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, true, true));
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE),
                new ScaleTolerance
                {
                    MaxFailed = 2,
                    MaxWarning = 1.4f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, true, true));

            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), false)); //passed,failed etc.
            // This flag is stored under the LabCh identifier, whereas the Lorvitra settings use
            // LabExEy.
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false)); //passed,failed etc.

            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        public override ScaleSettingsLimit dSE => _dSE;

        // IScaleSettingsLimitParent interface
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
           
            // Example: enabling dSE while mean is on and total is off results in mean off and
            // total on. A null limit or a disabled dSE leaves the other limits untouched.
            if (limit!=null && limit==this.dSE && this.dSE.IsEnabled)
            {
                if (this.dEmean.IsEnabled)
                {
                    this.dEmean.IsEnabled = false;
                }

                if (!this.dETotal.IsEnabled)
                {
                    this.dETotal.IsEnabled = true;
                }

            }

            // QS-4721/QS-6286
            if (this.StandardFascade.EffectSettings != null)
            {
                // This is reached only when the changed limit is total and effect settings exist.
                // A null limit skips both branches.
                if (limit == this.dETotal)
                {
                    this.StandardFascade.EffectSettings.TryActivatedSTotal(this.dETotal);
                }
            }
        }
    }
}
