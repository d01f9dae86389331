/*
 * Defines colour-difference tolerance settings in DIN2019, SCM and 2000Pf variants for the
 * SpectroGuide and Spectro2Profiler model namespaces, plus gloss and scale settings. Each settings
 * constructor adds two pass/fail flags, then one parameter set per angle, then adds its children
 * of type LorvenexMac.DeltaEColorParameterSet to AngleChildren, and last adds an SFactorsSettings
 * child. Each parameter set builds its own ScaleTolerance objects: an asymmetric TargetMaxMin
 * tolerance for dE and symmetric Factor tolerances of 1 for the component deltas, each wrapped in
 * a property registered through AddProp. MakeStandardForGroup later clears the dE target wherever
 * a current collection exists. SpectroGuideScaleGloss20Settings rewrites every tolerance group's
 * limits when IsRelative changes.
 */
using System.Linq;
using Lorvenex.Common.Settings;
using Lorvenex.Data.Model.Spectro2Profiler;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.SpectroGuide {// Eigene DeltaE-Settings für DIN2019, spezielle Bezeichnungen von Toleranzen und Parametersets (auch mit besonderen Winkeln)
  /// <summary>
  /// DIN2019 parameter set for one angle: dE gets an asymmetric TargetMaxMin tolerance, and dL, dC,
  /// dH, da and db each get a symmetric factor tolerance.
  /// </summary>
  public class SpectroGuideDeltaEDIN2019ParameterSet : SpectroGuideDeltaEColorParameterSet {
    
    /// <summary>
    /// Public, static and writable; the constructor reads both defaults when it runs, so changing
    /// them affects only parameter sets built afterwards.
    /// </summary>
    public static float MaxFailedDefault = 1;
    public static float MaxWarningDefault = 0.7F;
    
    public SpectroGuideDeltaEDIN2019ParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEDIN2019Settings parent, InheritancePropertyCollection propertyCollection, int angle)
      : base(standardFascade, parent, propertyCollection, angle) 
    {
      // Starts at MaxFailed 1, MaxWarning 0.7 and Target 1; IsSymmetric is false, so only the max
      // values are given here and no matching min values.
      var deltaEtolerance = new ScaleTolerance() {
        Mode = ScaleToleranceMode.TargetMaxMin,
        IsSymmetric = false,
        MaxFailed = MaxFailedDefault,
        MaxWarning = MaxWarningDefault,
        Target = 1
      };
      // Each component delta gets its own ScaleTolerance instance, so no two properties share one
      // tolerance object; all start at Factor 1.
      var factorTolerance = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance2 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance3 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance4 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance5 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };

      // The dE property is the only one built with DeltaESyncDeltaEAndTargetScaleTolerance; every
      // component property uses DeltaESyncFactorScaleTolerance.
      DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEtolerance));
      DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), factorTolerance));
      DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), factorTolerance2));
      DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), factorTolerance3));
      DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), factorTolerance4));
      DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), factorTolerance5));
      
      // Sigma is a plain float property on this set's collection, using the SigmaLCH number range
      // and no ScaleTolerance.
      Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));

    }
    /// <summary>
    /// Runs the base step first; if GetCurrentCollection(false) returns null it stops there,
    /// otherwise it drops the dE target of 1 that the constructor set.
    /// </summary>
    internal override void MakeStandardForGroup()
    {
      base.MakeStandardForGroup();
      if (PropertyCollection.GetCurrentCollection(false) == null) return;

      // Wenn Standard ''normal'', dann verwenden wir nicht unsere spezielle DeltaE-Empfehlung
      if (DeltaE != null)
        DeltaE.Target = null;
    }
  }
}


namespace Lorvenex.Data.Model.SpectroGuide {// Eigene DeltaE-Settings für DIN2019, spezielle Bezeichnungen von Toleranzen und Parametersets (auch mit besonderen Winkeln)
  /// <summary>
  /// DIN2019 settings for SpectroGuide, holding three angle parameter sets and the SFactors
  /// settings.
  /// </summary>
  public class SpectroGuideDeltaEDIN2019Settings : SpectroGuideDeltaEColorSettings {
    /// <summary>
    /// The four true flags and two nulls go straight to the base constructor; the pass/fail flags
    /// below are then created on StandardFascade.RootCollection, not on the passed collection.
    /// </summary>
    public SpectroGuideDeltaEDIN2019Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)// ohne Kalibrierung
      : base(standardFascade, propertyCollection, true, 
      true, true, true, null, null) // Parent,...
    {
      // dE pass/fail starts true and LabCh pass/fail starts false.
      PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                   new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
      PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                   new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
      // Each angle gets its own parameter set on the same property collection; the angle values
      // 108, 92 and 4500 are passed through unchanged.
      D8Spin = Add(new SpectroGuideDeltaEDIN2019ParameterSet(StandardFascade, this, propertyCollection, 108));
      D8Spex = Add(new SpectroGuideDeltaEDIN2019ParameterSet(StandardFascade, this, propertyCollection, 92));
      Dir45To0 = Add(new SpectroGuideDeltaEDIN2019ParameterSet(StandardFascade, this, propertyCollection, 4500));
      // Placed after the three parameter sets are added so the Children query sees them, and
      // before SFactorsSettings is added.
      AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
      // The true argument goes to the SFactors settings constructor as is.
      SFactorsSettings = Add(new SpectroGuideSFactorsSettings(StandardFascade, this, propertyCollection, true));
    }
  }
}
namespace Lorvenex.Data.Model.Spectro2Profiler {// Eigene DeltaE-Settings für DIN2019, spezielle Bezeichnungen von Toleranzen und Parametersets (auch mit besonderen Winkeln)
 /// <summary>
 /// Same tolerance layout as the SpectroGuide DIN2019 parameter set, but derived from the
 /// Spectro2Profiler base and tied to a Spectro2Profiler settings parent.
 /// </summary>
 public class Spectro2ProfilerDeltaEDIN2019ParameterSet : Spectro2ProfilerDeltaEColorParameterSet {
    
    /// <summary>
    /// These statics are separate from the SpectroGuide class's, so changing one pair leaves the
    /// other's defaults at 1 and 0.7.
    /// </summary>
    public static float MaxFailedDefault = 1;
    public static float MaxWarningDefault = 0.7F;
    
    public Spectro2ProfilerDeltaEDIN2019ParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEDIN2019Settings parent, InheritancePropertyCollection propertyCollection, int angle)
      : base(standardFascade, parent, propertyCollection, angle) 
    {
      // dE starts as an asymmetric TargetMaxMin tolerance with failed 1, warning 0.7 and target 1,
      // read from the statics above.
      var deltaEtolerance = new ScaleTolerance() {
        Mode = ScaleToleranceMode.TargetMaxMin,
        IsSymmetric = false,
        MaxFailed = MaxFailedDefault,
        MaxWarning = MaxWarningDefault,
        Target = 1
      };
      // dL, dC, dH, da and db each receive an independent symmetric factor tolerance of 1.
      var factorTolerance = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance2 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance3 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance4 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };
      var factorTolerance5 = new ScaleTolerance() {
        Mode = ScaleToleranceMode.Factor,
        IsSymmetric = true,
        Factor = 1
      };

      DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEtolerance));
      DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), factorTolerance));
      DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), factorTolerance2));
      DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), factorTolerance3));
      DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), factorTolerance4));
      // da and db are registered here as in the SpectroGuide DIN2019 set; the SCM and 2000Pf sets
      // stop at dH.
      DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), factorTolerance5));
      
      // Sigma uses the SigmaLCH range and carries no tolerance.
      Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));

    }
    /// <summary>
    /// Clears the dE target only after the base step, and only when a current collection exists.
    /// </summary>
    internal override void MakeStandardForGroup()
    {
      base.MakeStandardForGroup();
      if (PropertyCollection.GetCurrentCollection(false) == null) return;

      // Wenn Standard ''normal'', dann verwenden wir nicht unsere spezielle DeltaE-Empfehlung
      if (DeltaE != null)
        DeltaE.Target = null;
    }
  }
}


namespace Lorvenex.Data.Model.Spectro2Profiler {// Eigene DeltaE-Settings für DIN2019, spezielle Bezeichnungen von Toleranzen und Parametersets (auch mit besonderen Winkeln)
  /// <summary>
  /// Spectro2Profiler DIN2019 settings build a single parameter set, for angle 4500, instead of the
  /// three in the SpectroGuide variant.
  /// </summary>
  public class Spectro2ProfilerDeltaEDIN2019Settings : Spectro2ProfilerDeltaEColorSettings {
    public Spectro2ProfilerDeltaEDIN2019Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)// ohne Kalibrierung
      : base(standardFascade, propertyCollection, true, 
      true, true, true, null, null) // Parent,...
    {
      // As in the SpectroGuide DIN2019 settings, both pass/fail flags are created on the standard
      // fascade's root collection.
      PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                   new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
      PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                   new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
      Dir45To0 = Add(new Spectro2ProfilerDeltaEDIN2019ParameterSet(StandardFascade, this, propertyCollection, 4500));
      // Must follow the parameter set's Add so that it is among Children when the query runs.
      AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
      SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
    }
  }
}
namespace Lorvenex.Data.Model.SpectroGuide {// Eigene DeltaE-Settings für SCM

  /// <summary>
  /// SCM parameter set: dE plus dL, dC and dH only; no da or db properties are created.
  /// </summary>
  public class SpectroGuideDeltaEScmParameterSet : SpectroGuideDeltaEColorParameterSet {
    public SpectroGuideDeltaEScmParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEScmSettings parent, InheritancePropertyCollection propertyCollection, int angle)
      : base(standardFascade, parent, propertyCollection, angle) 
    {
        // dE limits here are literals, 1 and 0.7, rather than static defaults, so they cannot be
        // changed from outside the class.
        var deltaEtolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.TargetMaxMin,
          IsSymmetric = false,
          MaxFailed = 1f,
          MaxWarning = 0.7f,
          Target = 1
        };
        // Three separate symmetric factor tolerances, each Factor 1, for dL, dC and dH.
        var factorTolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };        
        var factorTolerance2 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };         
        var factorTolerance3 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };

        // Registered in order dE, the three component deltas, then Sigma.
        DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEtolerance));
        DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), factorTolerance));
        DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), factorTolerance2));
        DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), factorTolerance3));
        Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection,
                      new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
    }

    /// <summary>
    /// Same rule as the DIN2019 sets: after the base step, a set with a current collection loses
    /// its dE target.
    /// </summary>
    internal override void MakeStandardForGroup()
    {

      base.MakeStandardForGroup();
      if (PropertyCollection.GetCurrentCollection(false) == null) return;

      // Wenn Standard ''normal'', dann verwenden wir nicht unsere spezielle DeltaE-Empfehlung
      if (DeltaE != null)
        DeltaE.Target = null;
    }
  }
}
namespace Lorvenex.Data.Model.SpectroGuide {// Eigene DeltaE-Settings für SCM
  /// <summary>
  /// SCM settings for SpectroGuide, with three angle parameter sets.
  /// </summary>
  public class SpectroGuideDeltaEScmSettings : SpectroGuideDeltaEColorSettings {
    public SpectroGuideDeltaEScmSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)// ohne Kalibrierung
      : base(standardFascade, propertyCollection, true, true, true, true, 
          null, // Parent
          null)
    {
        // Unlike the DIN2019 settings, the pass/fail flags go into the passed property collection;
        // dE starts true, LabCh false.
        PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection,
                     new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
        PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection,
                     new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
      // Angles 108, 92 and 4500, each building an SCM parameter set on the shared collection.
      D8Spin = Add(new SpectroGuideDeltaEScmParameterSet(StandardFascade, this, propertyCollection, 108));
      D8Spex = Add(new SpectroGuideDeltaEScmParameterSet(StandardFascade, this, propertyCollection, 92));
      Dir45To0 = Add(new SpectroGuideDeltaEScmParameterSet(StandardFascade, this, propertyCollection, 4500));
      // Collected after all three angles are added and before the SFactors settings.
      AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
      SFactorsSettings = Add(new SpectroGuideSFactorsSettings(StandardFascade, this, propertyCollection, true));
    }
  }
}
namespace Lorvenex.Data.Model.SpectroGuide {

  /// <summary>
  /// Gloss settings whose IsRelative switch rewrites every tolerance group's limits in place.
  /// </summary>
  public class SpectroGuideScaleGloss20Settings : SpectroGuideGlossScaleSettings, Common.Settings.IToleranceGroupedScaleSettingsWithPassFailFlag {
    /// <summary>
    /// Plain backing field; unlike PassFail and the Show flags it is not an InheritanceProperty.
    /// </summary>
    private bool isRelative;
    public bool IsRelative {
      get { return isRelative; }
      set {
        // Limits are rewritten only on a real change; assigning the current value leaves the
        // tolerances alone but still raises the notification below.
        if (isRelative != value) {
          isRelative = value;
          // First pass clears the allowed value range on every group.
          foreach (var group in ToleranceGroups) {
            group.Tolerance.MinValueAllowed = null;
            group.Tolerance.MaxValueAllowed = null;
          }
          // Second pass clears warning, failed and target limits on every group before any group
          // receives new ones.
          foreach (var group in ToleranceGroups) {
            group.Tolerance.MaxWarning = null;
            group.Tolerance.MinWarning = null;
            group.Tolerance.MaxFailed = null;
            group.Tolerance.MinFailed = null;
            group.Tolerance.Target = null;
          }
          // Third pass sets CanSetTarget to the new mode, then gives each group the limits for
          // that mode.
          foreach (var group in ToleranceGroups) {
            group.Tolerance.CanSetTarget = IsRelative;
            if (IsRelative) {
              // Relative mode uses Target mode with fixed symmetric limits: failed at -0.1 and
              // 0.1, warning at -0.07 and 0.07, target left empty.
              group.Tolerance.Mode = ScaleToleranceMode.Target;
              group.Tolerance.MaxFailed = 0.1f;
              group.Tolerance.MinFailed = -0.1f;
              group.Tolerance.MaxWarning = 0.07f;
              group.Tolerance.MinWarning = -0.07f;
              group.Tolerance.Target = null;
            } else {
              // Absolute mode caps values at 100 with no lower bound and restores warning and
              // failed limits from each tolerance's DefaultValue.
              group.Tolerance.MinValueAllowed = null;
              group.Tolerance.MaxValueAllowed = 100;
              group.Tolerance.Mode = ScaleToleranceMode.Factor;
              group.Tolerance.MaxWarning = group.Tolerance.DefaultValue.MaxWarning;
              group.Tolerance.MinWarning = group.Tolerance.DefaultValue.MinWarning;
              group.Tolerance.MaxFailed = group.Tolerance.DefaultValue.MaxFailed;
              group.Tolerance.MinFailed = group.Tolerance.DefaultValue.MinFailed;
              group.Tolerance.Target = null;
            }
          }
        }
        // Outside the change check, so every assignment raises the notification.
        RaisePropertyChanged("IsRelative");
      }
    }

    public bool CanAddDeltaOrAbsolute {
      get;
      private set;
    }

    public InheritancePropertyBool PassFail {
      get;
      private set;
    }

    public InheritancePropertyBool ShowDelta {
      get;
      private set;
    }

    public InheritancePropertyBool ShowAbsolute {
      get;
      private set;
    }

  }
}
namespace Lorvenex.Data.Model.SpectroGuide {
  /// <summary>
  /// The base constructor receives the Gy number-range id, the Gy index and true.
  /// </summary>
  public class SpectroGuideScaleGySettings : SpectroGuideScaleSettings {
    public SpectroGuideScaleGySettings(SpectroGuideSettings parent)
      : base(parent, NumberRange.Id_SpectroGuideScaleGy, SpectroGuideIndex.Gy, true) { }
  }
}
namespace Lorvenex.Data.Model.SpectroGuide {
  /// <summary>
  /// The base constructor receives the Gc number-range id, the Gc index and true.
  /// </summary>
  public class SpectroGuideScaleGcSettings : SpectroGuideScaleSettings {
    public SpectroGuideScaleGcSettings(SpectroGuideSettings parent)
      : base(parent, NumberRange.Id_SpectroGuideScaleGc, SpectroGuideIndex.Gc, true) { }
  }
}
namespace Lorvenex.Data.Model.SpectroGuide {
  /// <summary>
  /// The base constructor receives the dG number-range id, the dG index and true.
  /// </summary>
  public class SpectroGuideScaledGSettings : SpectroGuideScaleSettings {
    public SpectroGuideScaledGSettings(SpectroGuideSettings parent)
      : base(parent, NumberRange.Id_SpectroGuideScaledG, SpectroGuideIndex.dG, true) { }
  }
}
namespace Lorvenex.Data.Model.Spectro2Profiler {


  /// <summary>
  /// 2000Pf parameter set for Spectro2Profiler: same layout as the SCM set, with dE, dL, dC, dH and
  /// Sigma.
  /// </summary>
  public class Spectro2ProfilerDeltaE2000PfParameterSet : Spectro2ProfilerDeltaEColorParameterSet {
    public Spectro2ProfilerDeltaE2000PfParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaE2000PfSettings parent, InheritancePropertyCollection propertyCollection, int angle)
      : base(standardFascade, parent, propertyCollection, angle) 
    {
        // dE starts at target 1 with failed 1 and warning 0.7, given as literals.
        var deltaEtolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.TargetMaxMin,
          IsSymmetric = false,
          MaxFailed = 1f,
          MaxWarning = 0.7f,
          Target = 1
        };
        var factorTolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };        
        var factorTolerance2 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };         
        var factorTolerance3 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };

        // Each property wraps its own tolerance object created above.
        DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEtolerance));
        DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), factorTolerance));
        DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), factorTolerance2));
        DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), factorTolerance3));
        Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection,
                      new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
    }

    /// <summary>
    /// Drops the dE target once the base step has run and a current collection exists; returns
    /// early otherwise.
    /// </summary>
    internal override void MakeStandardForGroup()
    {

      base.MakeStandardForGroup();
      if (PropertyCollection.GetCurrentCollection(false) == null) return;

      // Wenn Standard ''normal'', dann verwenden wir nicht unsere spezielle DeltaE-Empfehlung
      if (DeltaE != null)
        DeltaE.Target = null;
    }
  }
}
namespace Lorvenex.Data.Model.Spectro2Profiler {
  /// <summary>
  /// 2000Pf settings: pass/fail flags on the passed collection, one parameter set at angle 4500,
  /// then SFactors.
  /// </summary>
  public class Spectro2ProfilerDeltaE2000PfSettings : Spectro2ProfilerDeltaEColorSettings {
    public Spectro2ProfilerDeltaE2000PfSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)// ohne Kalibrierung
      : base(standardFascade, propertyCollection, true, true, true, true, 
          null, // Parent
          null)
    {
      // dE pass/fail starts true, LabCh pass/fail false.
      PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection,
                   new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
      PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection,
                   new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
      // Only the 4500 angle gets a parameter set in this variant.
      Dir45To0 = Add(new Spectro2ProfilerDeltaE2000PfParameterSet(StandardFascade, this, propertyCollection, 4500));
      AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
      SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
    }
  }
}
namespace Lorvenex.Data.Model.Spectro2Profiler {// Eigene DeltaE-Settings für SCM

  /// <summary>
  /// SCM parameter set for Spectro2Profiler, matching the SpectroGuide SCM set property for
  /// property.
  /// </summary>
  public class Spectro2ProfilerDeltaEScmParameterSet : Spectro2ProfilerDeltaEColorParameterSet {
    public Spectro2ProfilerDeltaEScmParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEScmSettings parent, InheritancePropertyCollection propertyCollection, int angle)
      : base(standardFascade, parent, propertyCollection, angle) 
    {
        // dE starts at target 1, failed 1 and warning 0.7, as literals.
        var deltaEtolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.TargetMaxMin,
          IsSymmetric = false,
          MaxFailed = 1f,
          MaxWarning = 0.7f,
          Target = 1
        };
        var factorTolerance = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };        
        var factorTolerance2 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };         
        var factorTolerance3 = new ScaleTolerance() {
          Mode = ScaleToleranceMode.Factor,
          IsSymmetric = true,
          Factor = 1
        };

        DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEtolerance));
        DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), factorTolerance));
        DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), factorTolerance2));
        DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), factorTolerance3));
        Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection,
                      new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
    }

    /// <summary>
    /// Clears the dE target set to 1 above, once the base step has run and a current collection is
    /// present.
    /// </summary>
    internal override void MakeStandardForGroup()
    {

      base.MakeStandardForGroup();
      if (PropertyCollection.GetCurrentCollection(false) == null) return;

      // Wenn Standard ''normal'', dann verwenden wir nicht unsere spezielle DeltaE-Empfehlung
      if (DeltaE != null)
        DeltaE.Target = null;
    }
  }
}
namespace Lorvenex.Data.Model.Spectro2Profiler {// Eigene DeltaE-Settings für SCM
  /// <summary>
  /// Spectro2Profiler SCM settings create only the 4500 parameter set, unlike the three in the
  /// SpectroGuide SCM settings.
  /// </summary>
  public class Spectro2ProfilerDeltaEScmSettings : Spectro2ProfilerDeltaEColorSettings {
    public Spectro2ProfilerDeltaEScmSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)// ohne Kalibrierung
      : base(standardFascade, propertyCollection, true, true, true, true, 
          null, // Parent
          null)
    {
      // Pass/fail flags go into the passed collection, with dE on and LabCh off.
      PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection,
                   new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
      PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection,
                   new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
      Dir45To0 = Add(new Spectro2ProfilerDeltaEScmParameterSet(StandardFascade, this, propertyCollection, 4500));
      // Collects the parameter set before SFactorsSettings is added.
      AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());
      SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
    }
  }
}
