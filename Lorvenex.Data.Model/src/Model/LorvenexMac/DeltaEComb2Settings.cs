/*
 * Defines delta E settings for a combination of six measuring angles. Each angle gets a parameter
 * set whose dE, dL, da, db, dC and dH tolerances start from fixed reset values, with the dL, dC
 * and dH limits depending on the angle and the symmetric tolerances carrying factors from a
 * sub-method entry. The settings object builds the six sets, the sub-method property with its
 * factor table, three summary limits (mean, total and dSE) and two pass/fail switches. A changed
 * summary limit is reported back through OnLimitChanged, which keeps the dSE, mean and total
 * limits consistent and passes changes of the total limit on to the effect settings.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Provides a facade for the mac delta e two angles measuring object parameter set
    /// </summary>
    public class DeltaEComb2ParameterSet : DeltaEColorParameterSet
    {
        public DeltaEComb2ParameterSet(StandardFascade standardFascade, DeltaEComb2Settings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor): base(standardFascade, parent, angle)
        {            
            // Reset values for dE set only upper limits, failing above 1.4 and warning above 1,
            // and are not symmetric.
            var resetDeltaE = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = false,
                MaxFailed = 1.4f,
                MaxWarning = 1f,
            };


            // dL, da, db, dC and dH are symmetric and carry the factor of the given sub-method
            // entry; MaxFailed for dL, dC and dH is set below per angle, while da and db get none
            // here.
            var resetDeltaL = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = true,
                Factor = defaultFactor.L,
            };

            var resetDeltaA = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = true,
                Factor = defaultFactor.A,
            };
            var resetDeltaB = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = true,
                Factor = defaultFactor.B,
            };

            var resetDeltaC = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = true,
                Factor = defaultFactor.C,
            };

            var resetDeltaH = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.PassMinToFailMax,
                IsSymmetric = true,
                Factor = defaultFactor.H,
            };

           


                // Angles -15 and 15 get wider limits: -15 gives dL 2.5, dC 1.5, dH 1 and 15 gives
                // 2, 1, 0.7, while 25, 45, 75 and 110 all give 1, 0.7, 0.5. Any other angle leaves
                // these limits unset.
                switch (angle)
                {
                    case -15:
                        resetDeltaL.MaxFailed = 2.5f;
                        resetDeltaC.MaxFailed = 1.5f;
                        resetDeltaH.MaxFailed = 1f;
                        break;
                    case 15:
                        resetDeltaL.MaxFailed = 2f;
                        resetDeltaC.MaxFailed = 1f;
                        resetDeltaH.MaxFailed = 0.7f;
                        break;

                    case 25:
                        resetDeltaL.MaxFailed = 1f;
                        resetDeltaC.MaxFailed = 0.7f;
                        resetDeltaH.MaxFailed = 0.5f;
                        break;

                    case 45:
                        resetDeltaL.MaxFailed = 1f;
                        resetDeltaC.MaxFailed = 0.7f;
                        resetDeltaH.MaxFailed = 0.5f;
                        break;

                    case 75:
                        resetDeltaL.MaxFailed = 1f;
                        resetDeltaC.MaxFailed = 0.7f;
                        resetDeltaH.MaxFailed = 0.5f;
                        break;

                    case 110:
                        resetDeltaL.MaxFailed = 1f;
                        resetDeltaC.MaxFailed = 0.7f;
                        resetDeltaH.MaxFailed = 0.5f;

                        break;
                }
         

            // Each reset tolerance becomes the default of its property; dE is created with the
            // last flag false, the five component tolerances with it true.
            this.DeltaE = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), resetDeltaE, false));
            this.DeltaL = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), resetDeltaL, true));
            this.DeltaC = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), resetDeltaC, true));
            this.DeltaH = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), resetDeltaH, true));
            this.DeltaA = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), resetDeltaA, true));
            this.DeltaB = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), resetDeltaB, true));
            // Sigma defaults to the shared LCH sigma constant; rotation angle, Coo and Loo start
            // at 0.
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
            this.RotationAngle = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0));
            this.Coo = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0));
            this.Loo = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0));
            
            // add an extra property to store the sFactorPercentage
            this.SFactorPercentage = this.AddProp(new SFactorPercentageFloat(standardFascade, parent, this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));


        }      
    }

    public class DeltaEComb2Settings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
        public DeltaEComb2Settings (StandardFascade standardFascade) : base(standardFascade)
        {
            // Factor table for the three sub-methods: C leaves every component at 1, while P and E
            // share the same larger factors, for example L 2 and C 1.8.
            var factorValues = new List<DeltaEToleranceSubMethode.FactorValue>()
            {
                new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.C, L = 1, C = 1, H = 1, A = 1, B = 1 },
                new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.P, L = 2, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f },
                new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.E, L = 2, C = 1.8f, H = 1.2f, A = 1.2f, B = 1.2f },
            };
          
            // Every angle starts from the first entry, the C factors, which matches the default
            // sub-method given below.
            AngleMinus15 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, -15, factorValues.First()));
            Angle15 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, 15, factorValues.First()));
            Angle25 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, 25, factorValues.First()));
            Angle45 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, 45, factorValues.First()));
            Angle75 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, 75, factorValues.First()));
            Angle110 = this.Add(new DeltaEComb2ParameterSet(this.StandardFascade, this, 110, factorValues.First()));

            // Must follow the Adds: it collects every DeltaEColorParameterSet child present now,
            // including the six angle sets.
            this.AngleChildren.AddRange(this.Children.OfType<DeltaEColorParameterSet>());

            // The sub-method property receives the whole factor table, with C as its default.
            ToleranceSubMethode = this.AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection, new PropertyIdentifier (NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factorValues));

            // Scale setting
            _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean), new ScaleTolerance
            {
                MaxFailed = 1.4f,
                MaxWarning = 1f,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.PassMinToFailMax,
            }, false, true));


            // The total limit has the same reset values as the mean limit, 1.4 failed and 1
            // warning, but is created with its first flag true where the mean limit has false.
            _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal), new ScaleTolerance
            {
                MaxFailed = 1.4f,
                MaxWarning = 1f,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.PassMinToFailMax,
            }, true, true));


            // dSE allows more: it fails above 1.7 and warns above 1.4.
            _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE), new ScaleTolerance
            {
                MaxFailed = 1.7f,
                MaxWarning = 1.4f,
                IsSymmetric = false,
                Mode = ScaleToleranceMode.PassMinToFailMax,
            }, true, true));

            // pass fail setting
            PassFaildE = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), false));
            // Both pass/fail switches are stored in the root collection and default to off.
            PassFaildLabCh = this.AddProp(new InheritancePropertyBool(this.StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            this.SFactorsSettings = this.Add(new SFactorsSettings(this.StandardFascade, this, this.StandardFascade.RootCollection));

        }

        #region IScaleSettingsLimitParent

        /// <summary>
        /// Backing fields for the three summary limits, assigned once in the constructor and
        /// exposed through the overrides below.
        /// </summary>
        private ScaleSettingsLimit _dEMean;
        private ScaleSettingsLimit _dETotal;
        private ScaleSettingsLimit _dSE;

        public override ScaleSettingsLimit dETotal => _dETotal;

        public override ScaleSettingsLimit dEmean => _dEMean;

        public override ScaleSettingsLimit dSE => _dSE;

        public void OnLimitChanged(ScaleSettingsLimit limit)
        {

            // Enabling dSE turns the mean limit off and the total limit on, so dSE is never left
            // on together with mean while total is off.
            if (limit != null && limit == this.dSE && this.dSE.IsEnabled == true)
            {
                if (this.dEmean.IsEnabled == true)
                {
                    this.dEmean.IsEnabled = false;
                }
                if (this.dETotal.IsEnabled == false)
                {
                    this.dETotal.IsEnabled = true;
                }
              
            }

            // Only a change to the total limit reaches the effect settings, and only when they
            // exist; a dSE change that turned total on stops here because the limit passed in is
            // dSE.
            var effect = this.StandardFascade.EffectSettings;
            if (effect == null || limit != this.dETotal)
                return;

            // check if the group activator should be active 
            effect.TryActivatedSTotal(this.dETotal);     

        }
        #endregion
    }
}
