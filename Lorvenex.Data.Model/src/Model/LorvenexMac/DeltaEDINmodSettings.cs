/*
 * Builds the DINmod delta-E settings tree. It holds three weighting factor sets, six angle
 * parameter sets with angle-dependent component limits, a sub-method selector, dEmean, dETotal and
 * dSE limits, delta-E and LabCh pass/fail flags, and S-factor settings. The layout matches the
 * 2019 variant, except that dSE here uses 1.4 fail and 1 warn instead of 1.7 and 1.4. The
 * constructor assigns the fields behind the limit overrides. OnLimitChanged then keeps them
 * consistent: it turns dEmean off and dETotal on when dSE is enabled and passes dETotal changes on
 * to the effect settings.
 */
using System.Collections.Generic;
using System.Linq;
using static Lorvenex.Data.Model.LorvenexMac.DeltaEToleranceSubMethode;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDINmodSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        public DeltaEDINmodSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // C weights every component by 1, while P and E carry identical values (L 2, a, b and
            // H 1.2, C 1.8). The full list goes to ToleranceSubMethode, whose default is C.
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

            // All angle sets receive the C entry, so each component factor starts at 1. The
            // per-component fail limits come from the parameter set's angle switch.
            AngleMinus15 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, -15, factorsL.First()));
            Angle15 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, 15, factorsL.First()));
            Angle25 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, 25, factorsL.First()));
            Angle45 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, 45, factorsL.First()));
            Angle75 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, 75, factorsL.First()));
            Angle110 = Add(new DeltaEDINmodParameterSet(StandardFascade, this, 110, factorsL.First()));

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
                    MaxFailed = 1.4f,
                    MaxWarning = 1f,
                    IsSymmetric = false,
                    Mode = ScaleToleranceMode.MaxOnly,
                }, true));

            // Common
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                        new PropertyIdentifier(NumberRange.Id_dEPassFail), false));

            // Common LabCh
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                        new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            // Attached last, on the same root property collection as the sub-method selector and
            // the pass/fail flags.
            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        /// <summary>
        /// Assigned once in the constructor, and all three use 1.4 fail and 1 warn in MaxOnly mode.
        /// The trailing flag is false for dEmean and true for dETotal and dSE.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        public override ScaleSettingsLimit dSE => _dSE;

        /// <summary>
        /// A null limit skips straight to the dETotal check. Only enabling dSE changes other
        /// limits; disabling it reverts nothing.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            if (limit != null)
            {
                if (limit == dSE)
                {
                    // With dSE on, dEmean is switched off and dETotal on, each only when not
                    // already in that state. For example, dSE on, dEmean on and dETotal off ends
                    // with dEmean off and dETotal on.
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
            // Checked after the dSE block and independently of it. It fires only when the changed
            // limit is dETotal and effect settings exist.
            if (StandardFascade.EffectSettings != null && limit == dETotal)
            {
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
