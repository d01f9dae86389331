/*
 * Builds the DIN 6175 delta-E settings. It uses the same three weighting factor sets and six angle
 * parameter sets as the other DIN variants, plus a sub-method selector, dEmean and dETotal limits,
 * and a delta-E pass/fail flag that defaults to true. Unlike the 2019 and mod variants, it has no
 * dSE limit, no LabCh pass/fail flag and no S-factor settings. The trailing flags of dEmean and
 * dETotal are also swapped, to true and false. OnLimitChanged only passes dETotal changes on to
 * the effect settings.
 */
using System.Collections.Generic;
using System.Linq;
using static Lorvenex.Data.Model.LorvenexMac.DeltaEToleranceSubMethode;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDIN6175Settings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        public DeltaEDIN6175Settings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // C keeps every component at 1, while P and E are identical (L 2, a, b and H 1.2, C
            // 1.8). The list is handed to ToleranceSubMethode, whose default is C.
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

            // Each angle set receives the first factor entry (C). The DIN 6175 parameter set uses
            // only its L value, 1, for all five component tolerances.
            AngleMinus15 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, -15, factorsL.First()));
            Angle15 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, 15, factorsL.First()));
            Angle25 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, 25, factorsL.First()));
            Angle45 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, 45, factorsL.First()));
            Angle75 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, 75, factorsL.First()));
            Angle110 = Add(new DeltaEDIN6175ParameterSet(StandardFascade, this, 110, factorsL.First()));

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
                }, true));

            // dETotal
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption,
                new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
                new ScaleTolerance
                {
                    MaxFailed = 1.4f,
                    MaxWarning = 1f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.MaxOnly,
                }, false));

            // Common
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
        }

        /// <summary>
        /// Set once by the constructor and exposed through the dETotal and dEmean overrides. Both
        /// use 1.4 fail and 1 warn in MaxOnly mode.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        /// <summary>
        /// With no dSE limit there is nothing to reconcile. A dETotal change is passed on only when
        /// effect settings exist, and any other limit, or null, is ignored.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            if (StandardFascade.EffectSettings != null && limit == dETotal)
            {
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
