/*
 * Builds the ΔE94 settings: a settings object creates six per-angle parameter sets, seeds each
 * with the L, C and H factors of the first sub-method entry and with fail limits chosen by angle,
 * then registers a sub-method property holding the full factor list, three summary limits and two
 * pass/fail flags. Each parameter set gets the settings object as parent, and its ΔE, ΔL, ΔC and
 * ΔH properties are sync-factor tolerances bound to that parameter set. The settings object is
 * also the parent of its limits, and OnLimitChanged adjusts dEmean and dETotal after a dSE change
 * and passes dETotal changes to the effect settings. The angles must be added before AngleChildren
 * collects them.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.LorvenexMac;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model
{
    /// <summary>
    /// Per-angle ΔE94 parameter set. Its L, C and H factors come from the selected sub-method.
    /// </summary>
    public class DeltaE94metParameterSet : DeltaEColorParameterSet
    {
        /// <summary>
        /// The factor entry sets only the Factor of ΔL, ΔC and ΔH, and the angle sets only their
        /// MaxFailed. For example, angle 15 with entry C gives ΔL a factor of 1.0 and a fail limit
        /// of 2.0.
        /// </summary>
        public DeltaE94metParameterSet(StandardFascade standardFascade, DeltaE94metSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor)
            : base(standardFascade, parent, angle)
        {
            #region scaletolerances

            // ΔE is an absolute, one-sided limit: warning above 1.0 and fail above 1.4.
            var deltaEScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = false,
                MaxFailed = 1.4F,
                MaxWarning = 1.0F
            };
            // Unlike ΔE, the ΔL, ΔC and ΔH bands are symmetric, and each takes its Factor from the
            // matching field of the sub-method entry.
            var deltaLScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = defaultFactor.L
            };
            var deltaCScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = defaultFactor.C
            };
            var deltaHScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = defaultFactor.H
            };
            // Only the MaxFailed limits depend on the angle. The −15 and 15 angles get wider
            // bands, and 25 through 110 share 1.0, 0.7 and 0.5. Any other angle leaves MaxFailed
            // unset.
            switch (angle)
            {
                // The −15 angle has the widest limits, with ΔL at 2.5 against 1.0 for angles 25
                // and above.
                case -15:
                    deltaLScaleTolerance.MaxFailed = 2.5f;
                    deltaCScaleTolerance.MaxFailed = 1.5f;
                    deltaHScaleTolerance.MaxFailed = 1.0f;
                    break;
                // The 15 angle lies between −15 and the higher angles, for example ΔH at 0.7
                // against 1.0 and 0.5.
                case 15:
                    deltaLScaleTolerance.MaxFailed = 2.0f;
                    deltaCScaleTolerance.MaxFailed = 1.0f;
                    deltaHScaleTolerance.MaxFailed = 0.7f;
                    break;
                // Angles 25, 45, 75 and 110 use identical values, but each has its own case, so
                // one of them can be changed without touching the others.
                case 25:
                    deltaLScaleTolerance.MaxFailed = 1.0f;
                    deltaCScaleTolerance.MaxFailed = 0.7f;
                    deltaHScaleTolerance.MaxFailed = 0.5f;
                    break;
                case 45:
                    deltaLScaleTolerance.MaxFailed = 1.0f;
                    deltaCScaleTolerance.MaxFailed = 0.7f;
                    deltaHScaleTolerance.MaxFailed = 0.5f;
                    break;
                case 75:
                    deltaLScaleTolerance.MaxFailed = 1.0f;
                    deltaCScaleTolerance.MaxFailed = 0.7f;
                    deltaHScaleTolerance.MaxFailed = 0.5f;
                    break;
                case 110:
                    deltaLScaleTolerance.MaxFailed = 1.0f;
                    deltaCScaleTolerance.MaxFailed = 0.7f;
                    deltaHScaleTolerance.MaxFailed = 0.5f;
                    break;
            };

            #endregion

            // The false flag sets ΔE apart from ΔL, ΔC and ΔH, which pass true to the same sync
            // type.
            DeltaE =  AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEScaleTolerance, false));
            // Each of the four sync tolerances is built on this parameter set, while Sigma and the
            // later floats are built on PropertyCollection.
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLScaleTolerance, true));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), deltaCScaleTolerance, true));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), deltaHScaleTolerance, true));
            // Sigma defaults to NumberRange.SigmaLCH, and RotationAngle, Coo and Loo default to 0.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
            RotationAngle = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0.0f));
            Coo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0.0f));
            Loo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0.0f));

            // SFactorPercentage is the only property here that also receives the fascade and the
            // parent settings.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }

    /// <summary>
    /// ΔE94 settings with sub-method factors and the mean, total and dSE limits.
    /// </summary>
    public class DeltaE94metSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        /// <summary>
        /// These three limits are assigned once in the constructor, and the dETotal, dEmean and dSE
        /// overrides return them.
        /// </summary>
        private readonly ScaleSettingsLimit _dEMean;
        private readonly ScaleSettingsLimit _dETotal;
        private readonly ScaleSettingsLimit _dSE;

        /// <summary>
        /// The sub-method list is built first, because both the angle constructors and the
        /// ToleranceSubMethode property read it.
        /// </summary>
        public DeltaE94metSettings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            #region tolerancesubmethodes

            // C uses factors of 1/1/1. P and E share 2.0/1.8/1.2. Every angle is built with the
            // first entry, C, which matches the default sub-method below.
            var toleranceSubMethodes = new List<DeltaEToleranceSubMethode.FactorValue>
            {
                new DeltaEToleranceSubMethode.FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.C,
                    L = 1.0f,
                    C = 1.0f,
                    H = 1.0f
                },
                new DeltaEToleranceSubMethode.FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.P,
                    L = 2.0f,
                    C = 1.8f,
                    H = 1.2f
                },
                new DeltaEToleranceSubMethode.FactorValue
                {
                    EnumValue = ToleranceSubMethodeEnum.E,
                    L = 2.0f,
                    C = 1.8f,
                    H = 1.2f
                }
            };

            #endregion

            // All six angles must exist before AngleChildren collects them.
            AngleMinus15 = Add(new DeltaE94metParameterSet(StandardFascade, this, -15, toleranceSubMethodes.First()));
            // Every angle calls First(), so reordering the list changes the default factors of all
            // six angles together.
            Angle15 = Add(new DeltaE94metParameterSet(StandardFascade, this, 15, toleranceSubMethodes.First()));
            Angle25 = Add(new DeltaE94metParameterSet(StandardFascade, this, 25, toleranceSubMethodes.First()));
            Angle45 = Add(new DeltaE94metParameterSet(StandardFascade, this, 45, toleranceSubMethodes.First()));
            Angle75 = Add(new DeltaE94metParameterSet(StandardFascade, this, 75, toleranceSubMethodes.First()));
            Angle110 = Add(new DeltaE94metParameterSet(StandardFascade, this, 110, toleranceSubMethodes.First()));
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>().ToList());
            // ToleranceSubMethode is given the whole list and C as its default, and it lives on
            // the root collection rather than on any angle.
            ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C,
                toleranceSubMethodes));
            // The two boolean arguments differ between dEmean and the other two limits.
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean), new ScaleTolerance
            {
                MaxFailed = 1.4F,
                MaxWarning = 1.0F,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.AbsoluteValue
            }, false, true));
            // dETotal has the same warning and fail thresholds as dEmean, 1.0 and 1.4, which also
            // match the per-angle ΔE limit.
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal), new ScaleTolerance
            {
                MaxFailed = 1.4F,
                MaxWarning = 1.0F,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.AbsoluteValue
            }, true, true));
            // dSE is looser than the ΔE limits: warning above 1.4 and fail above 1.7.
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE), new ScaleTolerance
            {
                MaxFailed = 1.7F,
                MaxWarning = 1.4F,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.AbsoluteValue
            }, true, true));
            // Both pass/fail flags are stored on the root collection and default to false, so a
            // new ΔE94 settings object starts with ΔE and LabCh pass/fail turned off.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_dEPassFail), false));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            // The s-factor settings are added last with the same arguments as in the ΔE2000
            // settings.
            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }

        /// <summary>
        /// These overrides expose the constructor's fields, so after construction they return the
        /// same instances every time.
        /// </summary>
        public override ScaleSettingsLimit dETotal
        {
            get { return _dETotal; }
        }

        public override ScaleSettingsLimit dEmean
        {
            get { return _dEMean; }
        }

        public override ScaleSettingsLimit dSE
        {
            get { return _dSE; }
        }

        /// <summary>
        /// Enabling dSE forces dEmean off and dETotal on, so the two are never active together
        /// after a dSE change.
        /// </summary>
        public void OnLimitChanged(ScaleSettingsLimit limit)
        {
            // The comparison is by reference, so only the exact dSE instance starts this branch,
            // and a null limit skips it.
            if (limit != null && limit == dSE)
            {
                // Disabling dSE leaves dEmean and dETotal unchanged.
                if (dSE.IsEnabled)
                {
                    // Example: dSE turns on while dEmean is on and dETotal is off, so dEmean is
                    // switched off here and dETotal is switched on below.
                    if (dEmean.IsEnabled)
                    {
                        dEmean.IsEnabled = false;
                    }
                    // Each flag is written only when its value differs from the target.
                    if (!dETotal.IsEnabled)
                    {
                        dETotal.IsEnabled = true;
                    }
                }
            }
            // Any change to dETotal is passed on to the effect settings when they exist.
            if (StandardFascade.EffectSettings != null && limit == dETotal)
            {
                // This check is a separate if rather than an else. When the change came from dSE,
                // limit is dSE, so this call does not run even if dETotal was just switched on
                // above.
                StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
            }
        }
    }
}
