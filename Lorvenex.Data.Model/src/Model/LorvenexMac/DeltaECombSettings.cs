/*
 * Sets up the combined delta-E settings in its constructor: six angle parameter sets, a sub-method
 * selector over three factor entries, three limits (dEmean, dETotal, dSE), two pass/fail flags and
 * S-factor settings. The angle sets are added first so that AngleChildren can be filled from
 * Children before anything else is added. OnLimitChanged keeps the three limits consistent.
 * Enabling dSE switches dEmean off and dETotal on. A call for dETotal is also forwarded to the
 * effect settings when they exist.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaECombSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        public DeltaECombSettings(StandardFascade standardFascade) : base(standardFascade)
        {
            // Three factor entries: C has 1 for L, C and H, while P and E carry the same values (L
            // 2, C 1.8, H 1.2). The angle sets below receive only the first entry, C; the whole
            // list goes to the sub-method property with C as its default.
            List<DeltaEToleranceSubMethode.FactorValue> factors = new DeltaEToleranceSubMethode.FactorValue[]
            {
                new DeltaEToleranceSubMethode.FactorValue {EnumValue = ToleranceSubMethodeEnum.C, L = 1f, C = 1f, H = 1f},
                new DeltaEToleranceSubMethode.FactorValue {EnumValue = ToleranceSubMethodeEnum.P, L = 2f,C = 1.8f,H = 1.2f},
                new DeltaEToleranceSubMethode.FactorValue {EnumValue = ToleranceSubMethodeEnum.E, L = 2f,C = 1.8f,H = 1.2f}
            }.ToList();

            AngleMinus15 = Add(new DeltaECombParameterSet(StandardFascade, this, -15, factors.First()));
            Angle15 = Add(new DeltaECombParameterSet(StandardFascade, this, +15, factors.First()));
            Angle25 = Add(new DeltaECombParameterSet(StandardFascade, this, +25, factors.First()));
            Angle45 = Add(new DeltaECombParameterSet(StandardFascade, this, +45, factors.First()));
            Angle75 = Add(new DeltaECombParameterSet(StandardFascade, this, +75, factors.First()));
            Angle110 = Add(new DeltaECombParameterSet(StandardFascade, this, +110, factors.First()));

            // Runs right after the six angle sets are added and before the limits and
            // SFactorsSettings, so it collects the angle sets added above.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factors));
            // dEmean and dETotal share MaxFailed 1.4 and MaxWarning 1, and dSE uses 1.7 and 1.4.
            // dEmean differs from the other two only in its first bool argument, which is false.
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean), new ScaleTolerance { MaxFailed = 1.4f, MaxWarning = 1f, IsSymmetric = false, Mode = ScaleToleranceMode.Larger }, false, true));
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal), new ScaleTolerance { MaxFailed = 1.4f, MaxWarning = 1f, IsSymmetric = false, Mode = ScaleToleranceMode.Larger }, true, true));
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE), new ScaleTolerance { MaxFailed = 1.7f, MaxWarning = 1.4f, IsSymmetric = false, Mode = ScaleToleranceMode.Larger }, true, true));
            // Both pass/fail flags start false and are created on StandardFascade.RootCollection,
            // not on this object's collection.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), false));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        /// <summary>
        /// These overrides return the limits created in the constructor, so they stay null until
        /// the constructor has assigned them.
        /// </summary>
        public override ScaleSettingsLimit dETotal => _dETotal;

        private ScaleSettingsLimit _dETotal;
        public override ScaleSettingsLimit dEmean => _dEMean;

        private ScaleSettingsLimit _dEMean;
        public override ScaleSettingsLimit dSE => _dSE;
        private ScaleSettingsLimit _dSE;

        /// <summary>
        /// When the given limit is dSE and dSE is enabled, dEmean ends up disabled and dETotal
        /// enabled; each flag is written only if it is not already in that state. A null limit
        /// skips this branch.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            if (limit != null && ReferenceEquals(limit, dSE) && dSE.IsEnabled)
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

            // Any call with dETotal is passed to TryActivatedSTotal, whether dETotal was enabled
            // or disabled, but only when EffectSettings is not null.
            if (StandardFascade.EffectSettings != null && ReferenceEquals(limit, dETotal))
            {
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
