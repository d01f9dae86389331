/*
 * Builds a delta-E settings tree in its constructor. The tree holds three weighting factor sets,
 * six angle parameter sets, a sub-method selector, the dEmean, dETotal and dSE limits, delta-E and
 * LabCh pass/fail flags, and S-factor settings. The constructor fills the fields that the dETotal,
 * dEmean and dSE overrides return, so those overrides are only meaningful once it has finished.
 * OnLimitChanged keeps the limits consistent. Enabling dSE forces dEmean off and dETotal on, and a
 * change to dETotal is passed on to the effect settings.
 */
using System.Collections.Generic;
using System.Linq;
using static Lorvenex.Data.Model.LorvenexMac.DeltaEToleranceSubMethode;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDIN2019Settings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        public DeltaEDIN2019Settings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Weighting factors per sub-method. C weights every component by 1, while P and E
            // carry identical values (L 2, a, b and H 1.2, C 1.8). The whole list goes to
            // ToleranceSubMethode below, but only its first entry seeds the angle sets.
            var factorsL = new List<FactorValue>()
            {
                new FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.C,
                    L = 1,
                    A = 1,
                    B = 1,
                    C = 1,
                    H = 1
                },
                new FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.P,
                    L = 2,
                    A = 1.2f,
                    B = 1.2f,
                    C = 1.8f,
                    H = 1.2f
                },
                new FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.E,
                    L = 2,
                    A = 1.2f,
                    B = 1.2f,
                    C = 1.8f,
                    H = 1.2f
                }
            }.ToList();

            // Each angle set starts from factorsL.First(), the C entry, so every component factor
            // begins at 1. This matches the C default given to ToleranceSubMethode.
            AngleMinus15 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, -15, factorsL.First()));
            Angle15 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, 15, factorsL.First()));
            Angle25 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, 25, factorsL.First()));
            Angle45 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, 45, factorsL.First()));
            Angle75 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, 75, factorsL.First()));
            Angle110 = Add(new DeltaEDIN2019ParameterSet(StandardFascade, this, 110, factorsL.First()));

            // Has to follow the six Add calls so that the angle sets are already among Children
            // when they are filtered by type.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            // ToleranceSubMethode
            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode),
                ToleranceSubMethodeEnum.C, factorsL));

            // dEmean
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption,
                new PropertyCollectionIdentifier(NumberRange.Id_dEmean),
                new ScaleTolerance
                {
                    MaxFailed = 1.4f,
                    MaxWarning = 1f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.MaxOnly,
                }, false));

            // dETotal
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption,
                new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
                new ScaleTolerance
                {
                    MaxFailed = 1.4f,
                    MaxWarning = 1f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.MaxOnly,
                }, true));

            // dSE
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption,
                new PropertyCollectionIdentifier(NumberRange.Id_dSE),
                new ScaleTolerance
                {
                    MaxFailed = 1.7f,
                    MaxWarning = 1.4f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.MaxOnly,
                }, true));

            // Common
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                        new PropertyIdentifier(NumberRange.Id_dEPassFail), false));

            // Common LabCh
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                        new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            // S-factor settings are attached last and use the same root property collection as the
            // sub-method selector and the pass/fail flags.
            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        /// <summary>
        /// Backing fields for the limit overrides, assigned once in the constructor. dEmean and
        /// dETotal use 1.4 fail and 1 warn, while dSE uses 1.7 and 1.4. The trailing constructor
        /// flag is false for dEmean and true for the other two.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        public override ScaleSettingsLimit dSE => _dSE;

        /// <summary>
        /// Callback for a changed limit. A null limit skips the dSE handling. Only switching dSE on
        /// changes other limits; switching it off leaves dEmean and dETotal as they are.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            if (limit != null)
            {
                if (limit == dSE)
                {
                    // dSE on implies dEmean off and dETotal on. Each is written only if it
                    // differs, so a limit already in the right state is not reassigned.
                    if (dSE.IsEnabled)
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
                }
            }
            // Runs after the dSE block and independently of it. It is reached only when dETotal
            // itself is the changed limit and effect settings exist; the effect settings then try
            // to activate their S total against dETotal.
            if (StandardFascade.EffectSettings != null && limit == dETotal)
            {
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
