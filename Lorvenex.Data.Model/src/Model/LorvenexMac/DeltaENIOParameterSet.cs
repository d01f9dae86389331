/*
 * Builds the default tolerance model for a second colour-difference standard with the same shape
 * as the first. A settings object creates six per-angle parameter sets, a sub-method selector with
 * three factor rows, mean, total and dSE limits, pass/fail flags and S-factor settings. Each
 * parameter set takes its L, a, b, C and H factors from the row it is given, its fail limits from
 * an angle table, and its Sigma from the angle. OnLimitChanged keeps the three aggregate limits
 * consistent and forwards changes to the total limit to the effect settings.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using static Lorvenex.Data.Model.LorvenexMac.DeltaEToleranceSubMethode;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaENIOParameterSet: DeltaEColorParameterSet
    {
      public DeltaENIOParameterSet(StandardFascade standardFascade, DeltaENIOSettings parent, int angle, FactorValue  defaultFactor)
         : base(standardFascade, parent, angle)
      {
        // IMH 2.0 => Tabelle L,A,B,C,H all 1,1
        var scaleTolerancedE = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = false, MaxFailed = 1.7F, MaxWarning = 1.4F };
        // All five component tolerances are symmetric with Factor taken from defaultFactor. That
        // is always the C row, so every factor starts at 1.
        var scaleToleranceL = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.L };
        var scaleToleranceA = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.A };
        var scaleToleranceB = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.B };
        var scaleToleranceC = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.C };
        var scaleToleranceH = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.H };

        // Here all five components get an angle-specific MaxFailed, and a always equals b.
        // Example: -15 gives L 2.5, a/b 1, C 1.5, H 1, while angles 25 to 110 all give L 1, a/b
        // 0.5, C 0.7, H 0.5. Any other angle leaves the defaults untouched.
        switch (angle)
        {
          case -15:
            scaleToleranceL.MaxFailed = 2.5F;
            scaleToleranceA.MaxFailed = 1F;
            scaleToleranceB.MaxFailed = 1F;
            scaleToleranceC.MaxFailed = 1.5F;
            scaleToleranceH.MaxFailed = 1F;
            break;
          case 15:
            scaleToleranceL.MaxFailed = 2F;
            scaleToleranceA.MaxFailed = 0.7F;
            scaleToleranceB.MaxFailed = 0.7F;
            scaleToleranceC.MaxFailed = 1F;
            scaleToleranceH.MaxFailed = 0.7F;
            break;
          case 25:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceA.MaxFailed = 0.5F;
            scaleToleranceB.MaxFailed = 0.5F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 45:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceA.MaxFailed = 0.5F;
            scaleToleranceB.MaxFailed = 0.5F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 75:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceA.MaxFailed = 0.5F;
            scaleToleranceB.MaxFailed = 0.5F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 110:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceA.MaxFailed = 0.5F;
            scaleToleranceB.MaxFailed = 0.5F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
        }

        // dE is a plain InheritancePropertyScaleTolerance on PropertyCollection (fail 1.7, warn
        // 1.4) rather than a DeltaESyncFactorScaleTolerance bound to this set. The component
        // tolerances below are built without a trailing flag.
        DeltaE = AddProp<InheritancePropertyScaleTolerance>(new InheritancePropertyScaleTolerance(PropertyCollection,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), scaleTolerancedE, true));
        DeltaL = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), scaleToleranceL));
        DeltaA = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), scaleToleranceA));
        DeltaB = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), scaleToleranceB));
        DeltaC = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), scaleToleranceC));
        DeltaH = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), scaleToleranceH));

        // Sigma depends on the angle: -15 and 15 satisfy angle <= 15 and get SigmaLab, while 25,
        // 45, 75 and 110 get SigmaLCH.
        Sigma = AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(PropertyCollection,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), angle <= 15 ? NumberRange.SigmaLab : NumberRange.SigmaLCH));
        // Unlike the other standard, no rotation angle, Coo or Loo properties are created here;
        // only SFactorPercentage follows Sigma.
        SFactorPercentage = AddProp<SFactorPercentageFloat>(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
      }
    }


    public class DeltaENIOSettings : DeltaEColorSettings, IScaleSettingsLimitParent
    {
      #region DeltaESettings

      private ScaleSettingsLimit _dEMean;
      private ScaleSettingsLimit _dETotal;
      private ScaleSettingsLimit _dSE;

      public DeltaENIOSettings(StandardFascade standardFascade) : base(standardFascade)
      {
        // The factor values match the other standard, given here in L, a, b, C, H order, and P and
        // E are again identical. Only the C row reaches the parameter sets, which matches the
        // selector's initial value C.
        var factors = new List<FactorValue>
                      {
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.C, L= 1F ,A= 1F ,B = 1F ,C = 1F ,H= 1F},
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.P, L= 2F ,A= 1.2F ,B = 1.2F ,C = 1.8F ,H = 1.2F},
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.E, L= 2F, A= 1.2F,B = 1.2F, C = 1.8F ,H = 1.2F},
                      };
        // Angles are passed as plain ints, and each must match a case in the parameter set's
        // switch to receive angle-specific limits.
        AngleMinus15 = Add(new DeltaENIOParameterSet(StandardFascade, this, -15, factors.First()));
        Angle15 = Add(new DeltaENIOParameterSet(StandardFascade, this, 15, factors.First()));
        Angle25 = Add(new DeltaENIOParameterSet(StandardFascade, this, 25, factors.First()));
        Angle45 = Add(new DeltaENIOParameterSet(StandardFascade, this, 45, factors.First()));
        Angle75 = Add(new DeltaENIOParameterSet(StandardFascade, this, 75, factors.First()));
        Angle110 = Add(new DeltaENIOParameterSet(StandardFascade, this, 110, factors.First()));
        // This collects the angle sets only after all six are added; placing it earlier would
        // gather fewer of them.
        AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

        ToleranceSubMethode = AddProp<DeltaEToleranceSubMethode>(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
          new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factors));

        // Mean passes a single false flag, while total and dSE pass true. As fail/warn pairs, mean
        // is 1.4/1, total 1.4/1 and dSE 1.7/1.4, all asymmetric Mean tolerances.
        _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean),
          new ScaleTolerance{ MaxFailed = 1.4F, MaxWarning = 1F, IsSymmetric = false, Mode= ScaleToleranceMode.Mean }, false));

        _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
        new ScaleTolerance { MaxFailed =1.4F , MaxWarning = 1F, IsSymmetric = false, Mode =  ScaleToleranceMode.Mean }, true));
        _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE),
          new ScaleTolerance { MaxFailed = 1.7F, MaxWarning = 1.4F, IsSymmetric = false, Mode = ScaleToleranceMode.Mean }, true));

        // on this state is the tolerancesubmethod Custom !
        PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), false));
        // Both pass/fail flags start false here, including dE, which the other standard starts as
        // true.
        PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

        SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
      }

      public override ScaleSettingsLimit dETotal { get { return _dETotal; } }

      public override ScaleSettingsLimit dEmean { get { return _dEMean; } }

      public override ScaleSettingsLimit dSE { get { return _dSE; } }
      #endregion

      /// <summary>
      /// The coupling is the same as in the other standard: enabling dSE disables dEmean and
      /// enables dETotal, and each flag is written only when its state differs. A null limit skips
      /// this block and cannot match the dETotal assigned in the constructor.
      /// </summary>
      public void OnLimitChanged(ScaleSettingsLimit limit)
      {
        if (limit != null)
        {
          if (ReferenceEquals(limit, dSE))
          {
            if (dSE.IsEnabled)
            {
              if (dEmean.IsEnabled)
                dEmean.IsEnabled = false;
              if (!dETotal.IsEnabled)
                dETotal.IsEnabled = true;
            }
          }
        }

        // Returns early when no effect settings exist; otherwise only a change to dETotal triggers
        // TryActivatedSTotal.
        if (StandardFascade.EffectSettings == null)
          return;
        if (ReferenceEquals(limit, dETotal))
          StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
      }

    }
}
