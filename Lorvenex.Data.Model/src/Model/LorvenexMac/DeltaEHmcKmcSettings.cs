/*
 * Builds the default tolerance model for one colour-difference standard. A settings object creates
 * six per-angle parameter sets (-15, 15, 25, 45, 75, 110), a tolerance sub-method selector fed
 * with three factor rows, three aggregate limits (mean, total, dSE) and pass/fail flags. Each
 * parameter set fills its dE, L, C, H, a and b tolerances from the factor row it receives and from
 * an angle table of fail limits. After construction, OnLimitChanged keeps the aggregate limits
 * consistent with each other. OnToleranceSubMethodeChanged switches the pass/fail flags here and
 * in the effect settings according to the selected sub-method.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using static Lorvenex.Data.Model.LorvenexMac.DeltaEToleranceSubMethode;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEHmcKmcParameterSet: DeltaEColorParameterSet
    {
      public DeltaEHmcKmcParameterSet(StandardFascade standardFascade, DeltaEHmcKmcSettings parent, int angle, FactorValue defaultFactor)
         : base(standardFascade, parent, angle)
      {
        // IMH 10
        var scaleTolerancedE = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = false, MaxFailed = 1.2F, MaxWarning = 1F };
        // L, C, H, a and b are symmetric tolerances that take their Factor from defaultFactor. The
        // settings constructor always passes the sub-method C row, so every factor starts at 1.
        var scaleToleranceL = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor =  defaultFactor.L  };
        var scaleToleranceC = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.C };
        var scaleToleranceH = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.H };
        var scaleToleranceA = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.A };
        var scaleToleranceB = new ScaleTolerance() { Mode = ScaleToleranceMode.Mean, IsSymmetric = true, Factor = defaultFactor.B };

        // Only L, C and H receive an angle-specific MaxFailed, so a and b keep the ScaleTolerance
        // default. An angle outside the six cases changes nothing. Example: angle 15 gives L 2, C
        // 1, H 0.7, while 25, 45, 75 and 110 all share L 1, C 0.7, H 0.5.
        switch (angle)
        {
          case -15:
            scaleToleranceL.MaxFailed = 2.5F;
            scaleToleranceC.MaxFailed = 1.5F;
            scaleToleranceH.MaxFailed = 1F;
            break;
          case 15:
            scaleToleranceL.MaxFailed = 2F;
            scaleToleranceC.MaxFailed = 1F;
            scaleToleranceH.MaxFailed = 0.7F;
            break;
          case 25:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 45:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 75:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
          case 110:
            scaleToleranceL.MaxFailed = 1F;
            scaleToleranceC.MaxFailed = 0.7F;
            scaleToleranceH.MaxFailed = 0.5F;
            break;
        }


        // dE is built without the trailing true argument that the five component tolerances pass,
        // so its fail 1.2 and warn 1 limits are registered differently from theirs.
        DeltaE  = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), scaleTolerancedE));
        DeltaL  = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), scaleToleranceL, true));
        DeltaC  = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), scaleToleranceC, true));
        DeltaH  = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), scaleToleranceH, true));
        DeltaA  =AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), scaleToleranceA, true));
        DeltaB  = AddProp<DeltaESyncFactorScaleTolerance>(new DeltaESyncFactorScaleTolerance(this,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), scaleToleranceB, true));

        // Sigma is SigmaLCH for every angle here, and rotation angle, Coo and Loo all start at 0.
        Sigma  = AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(PropertyCollection,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        RotationAngle = AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(PropertyCollection,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0));
        Coo  = AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(PropertyCollection,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0));
        Loo = AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(PropertyCollection,
         new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0));
        // SFactorPercentage is the only property here that also receives the parent settings
        // object.
        SFactorPercentage = AddProp<SFactorPercentageFloat>(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection,
          new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));

      }
    }



  public class DeltaEHmcKmcSettings : DeltaEColorSettings, IScaleSettingsLimitParent
  {

    #region DeltaESettings
    private ScaleSettingsLimit _dEMean;
    private ScaleSettingsLimit _dETotal;
    private ScaleSettingsLimit _dSE;

    public DeltaEHmcKmcSettings(StandardFascade standardFascade) : base(standardFascade)
    {
      // There is one factor row per sub-method: C is all 1, while P and E share identical values
      // (L 2, C 1.8, H/a/b 1.2). Only the first row (C) is handed to the parameter sets, which
      // matches the default sub-method C given to the selector below. The selector receives the
      // full list.
      var factors = new List<FactorValue>
                      {
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.C, L= 1F ,C = 1F , H= 1F , A = 1F , B = 1F },
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.P, L= 2F ,C = 1.8F,H = 1.2F , A = 1.2F, B = 1.2F},
                        new FactorValue
                        {
                          EnumValue = ToleranceSubMethodeEnum.E, L= 2F ,C = 1.8F,H = 1.2F , A = 1.2F , B = 1.2F},
                      };
      AngleMinus15 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, -15, factors.First()));
      Angle15 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, 15, factors.First()));
      Angle25 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, 25, factors.First()));
      Angle45 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, 45, factors.First()));
      Angle75 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, 75, factors.First()));
      Angle110 = Add(new DeltaEHmcKmcParameterSet(StandardFascade, this, 110, factors.First()));
      // This must run after the six Add calls, because OfType only gathers the parameter sets that
      // are among Children at this point.
      AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

      ToleranceSubMethode = AddProp<DeltaEToleranceSubMethode>(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
        new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode), ToleranceSubMethodeEnum.C, factors));

      // The aggregate limits are all asymmetric Mean tolerances: mean fails at 1.4 and warns at 1,
      // total fails at 1.2 and warns at 1, and dSE fails at 1.5 and warns at 1.3. Mean passes two
      // false flags, while total and dSE pass a single true.
      _dEMean = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEmean.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEmean),
        new ScaleTolerance { MaxFailed = 1.4F, MaxWarning = 1F, IsSymmetric = false, Mode = ScaleToleranceMode.Mean }, false, false));

      _dETotal = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dEtotal.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dEtotal),
        new ScaleTolerance { MaxFailed = 1.2F, MaxWarning = 1F, IsSymmetric = false, Mode = ScaleToleranceMode.Mean }, true));
      _dSE = Add(new ScaleSettingsLimit(standardFascade, this, NumberRange.Id_dSE.Caption, new PropertyCollectionIdentifier(NumberRange.Id_dSE),
        new ScaleTolerance { MaxFailed = 1.5F, MaxWarning = 1.3F, IsSymmetric = false, Mode = ScaleToleranceMode.Mean }, true));

      // on this state is the tolerancesubmethod Custom !
      PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
      // The initial flags, dE on and LabCh off, equal what OnToleranceSubMethodeChanged sets for
      // sub-method C, which is the selector's initial value.
      PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

      SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
    }

    public override ScaleSettingsLimit dETotal { get { return _dETotal; } }

    public override ScaleSettingsLimit dEmean { get { return _dEMean; } }

    public override ScaleSettingsLimit dSE { get { return _dSE; } }

    #endregion

    /// <summary>
    /// When dSE is enabled, this forces dEmean off and dETotal on, so after it runs dSE is never
    /// active alongside dEmean and always comes with dETotal. Each flag is written only when its
    /// state differs, and a null limit skips this block.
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

      // Without effect settings nothing further happens. Otherwise only a change to dETotal is
      // forwarded, so the effect side can try to activate its total.
      if (StandardFascade.EffectSettings == null)
        return;
      if (ReferenceEquals(limit, dETotal))
        StandardFascade.EffectSettings.TryActivatedSTotal(dETotal);
    }

    /// <summary>
    /// This compares by reference with ToleranceSubMethodeEnum.C. Sub-method C switches on
    /// pass/fail for dE, dETotal, Sparkle 15/45/75 and graininess, while P, E or any other value
    /// switches all of them off. LabCh pass/fail ends false in both branches, and the base handler
    /// runs only after these flags are set.
    /// </summary>
    internal override void OnToleranceSubMethodeChanged(UserTypeValue newValue, UserTypeValue prevValue)
    {
      if (ReferenceEquals(newValue, ToleranceSubMethodeEnum.C))
      {
        PassFaildE.Value = true;
        PassFaildLabCh.Value = false;
        this.dETotal.PassFail.Value = true;
        StandardFascade.EffectSettings.Sparkle15.PassFail.Value = true;
        StandardFascade.EffectSettings.Sparkle45.PassFail.Value = true;
        StandardFascade.EffectSettings.Sparkle75.PassFail.Value = true;
        StandardFascade.EffectSettings.Graininess.PassFail.Value = true;
      }
      else
      {
        PassFaildE.Value = false;
        PassFaildLabCh.Value = false;
        this.dETotal.PassFail.Value = false;
        StandardFascade.EffectSettings.Sparkle15.PassFail.Value = false;
        StandardFascade.EffectSettings.Sparkle45.PassFail.Value = false;
        StandardFascade.EffectSettings.Sparkle75.PassFail.Value = false;
        StandardFascade.EffectSettings.Graininess.PassFail.Value = false;
      }
      base.OnToleranceSubMethodeChanged(newValue, prevValue);
    }
  }
}
