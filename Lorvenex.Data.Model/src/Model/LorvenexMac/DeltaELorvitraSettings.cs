/*
 * Assembles the Lorvitra settings tree. It creates one factor entry, six angle parameter sets that
 * share it, the sub-method property built on the same list, three limits (mean, total and dSE),
 * two pass/fail flags and the S-factor settings. OnLimitChanged is the callback these limits reach
 * through IScaleSettingsLimitParent. It keeps the limits consistent: an enabled dSE forces mean
 * off and total on. A change to total is passed on to the effect settings when they exist.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Lorvitra settings: six angle parameter sets, plus mean, total and dSE limits that keep each
    /// other consistent through OnLimitChanged.
    /// </summary>
    public class DeltaELorvitraSettings : DeltaEColorSettings,IScaleSettingsLimitParent
    {
        /// <summary>
        /// These are assigned only in the constructor and exposed through the dETotal, dEmean and
        /// dSE overrides.
        /// </summary>
        private readonly ScaleSettingsLimit _dEMean;
        private readonly ScaleSettingsLimit _dETotal;
        private readonly ScaleSettingsLimit _dSE;

        public DeltaELorvitraSettings(StandardFascade standardFascade) : base(standardFascade)
        {
            // The list holds only the P entry, so every factorValues.First() below returns that
            // same object.
            var factorValues = new List<DeltaEToleranceSubMethode.FactorValue>
            {
                new DeltaEToleranceSubMethode.FactorValue
                { EnumValue = ToleranceSubMethodeEnum.P, L = 2.0f, C=1.8f, H =1.2f},
            };



            // All six angle sets receive the same FactorValue instance as their starting L, C and
            // H factors.
            AngleMinus15 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, -15,
               factorValues.First()));
            Angle15 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, 15,
                factorValues.First()));
            Angle25 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, 25,
                factorValues.First()));
            Angle45 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, 45,
                factorValues.First()));
            Angle75 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, 75,
                factorValues.First()));
            Angle110 = Add(new DeltaELorvitraParameterSet(StandardFascade, this, 110,
                factorValues.First()));

            // This must run after the six Add calls. It gathers every DeltaEColorParameterSet
            // already in Children, which includes all six angle sets.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            // P is both the default here and the only entry in the list handed over.
            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.P, factorValues));

            // Mean starts with the same 1.4 fail and 1.0 warn limits as each angle's dE. Only the
            // first boolean argument differs from the total limit.
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean),
                new ScaleTolerance
                {
                    MaxFailed = 1.4f,
                    MaxWarning = 1.0f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, false, true));
            _dETotal=Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
                new ScaleTolerance
                {
                    MaxFailed = 1.4f,
                    MaxWarning = 1.0f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, true, true));
            // dSE is the loosest limit: it fails at 1.7 and warns at 1.4.
            _dSE =Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption,  new PropertyCollectionIdentifier(NumberRange.Id_dSE),
                new ScaleTolerance
                {
                    MaxFailed = 1.7f,
                    MaxWarning = 1.4f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.Fix
                }, true, true));

            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), false)); //passed,failed etc.
            // This method stores its pass/fail flag under the LabExEy identifier, not the LabCh
            // one the GALBERA settings use.
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabExEyPassFail), false)); //passed,failed etc.

            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        public override ScaleSettingsLimit dSE => _dSE;

        // IScaleSettingsLimitParent interface
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {

            // Example: a user enables dSE while mean is on and total is off. This branch turns
            // mean off and total on. A null limit or a disabled dSE skips the branch entirely.
            if (limit != null && limit == this.dSE && this.dSE.IsEnabled)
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
                // This only happens when the limit passed in is total itself. The dSE branch above
                // may switch total on, but within that call the limit argument is dSE, so this
                // line is not reached there.
                if (limit == this.dETotal)
                {
                    this.StandardFascade.EffectSettings.TryActivatedSTotal(this.dETotal);
                }
            }
        }
    }
}
