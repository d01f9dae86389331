namespace Lorvenex.Data
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Lorvenex.Data.Common;
  using Lorvenex.Properties;

  /// <summary>
  /// Provides static access to the color and other parameter that are available in the wbdb.c3f and mbk.bmd files.
  ///
  ///  Number can not be randomly changed!!! Entity Framework will save this in
  ///              the database and we have to provide a migration for these changed.
  /// </summary>
  public static class NumberRange
  {
    /// <summary>
    /// Identifies one scale, setting or group by its number. The Id is the persisted key; the other
    /// fields are only for display. Many instances reuse the same Id in different contexts (1, 2
    /// and 3 recur often), so an Id is unique only within its own table or dictionary.
    /// </summary>
    public struct NumberRangeId
    {
      #region Consructors

      /// <summary>
      /// Every other constructor chains to this one. This ensures Description and an empty
      /// AdditionalGroupNames list are always set, even on the shortest overload.
      /// </summary>
      public NumberRangeId(int id, string name)
        : this()
      {
        this.Id = id;
        this.Name = name;
        // The description resource key is built from the id, for example
        // "NumberRange_Description_959" for id 959. Instances that share an id also share a
        // description. The fallback text is used when no resource exists.
        this.Description = NumberRangeResources.ResourceManager.GetString("NumberRange_Description_" + id) ??
                           "No description set";
        // Every instance gets its own list. Because the struct is copied by value but the list is
        // shared by reference, copies of one instance see the same additions.
        this.AdditionalGroupNames = new List<string>();
      }

      /// <summary>
      /// The caption may be a resource string or a literal. If it is omitted, Caption stays null.
      /// </summary>
      public NumberRangeId(int id, string name, string caption)
        : this(id, name)
      {
        this.Caption = caption;
      }

      /// <summary>
      /// Note the argument order: shortName comes before caption.
      /// </summary>
      public NumberRangeId(int id, string name, string shortName, string caption)
        : this(id, name)
      {
        this.Caption = caption;
        this.ShortName = shortName;
      }

      /// <summary>
      /// Additional group names are appended after the main group, in the order given. An empty
      /// params array leaves the list empty. A null array would throw in the foreach.
      /// </summary>
      public NumberRangeId(int id, string name, string shortName, string groupName, string caption, params string[] additionalGroupNames)
        : this(id, name)
      {
        this.Caption = caption;
        this.ShortName = shortName;
        this.GroupName = groupName;
        // Copied element by element into the list created in the base constructor. The caller's
        // array is not kept.
        foreach (var c in additionalGroupNames)
        {
          this.AdditionalGroupNames.Add(c);
        }
      }

      #endregion

      #region Properties

      /// <summary>
      /// The id as contained in the c3f and bmk file
      /// </summary>
      public int Id { get; private set; }

      /// <summary>
      /// Name that will be used in the GUI
      /// </summary>
      public string Name { get; private set; }

      /// <summary>
      /// Optional short name of the scale. Can
      /// be used in combination with scale grouping.
      /// </summary>
      public string ShortName { get; private set; }

      /// <summary>
      /// Optional group name shows up in the title
      /// bar of grouped scale widgets
      /// </summary>
      public string GroupName { get; private set; }

      /// <summary>
      /// Optional additional group names.
      /// </summary>
      public IList<string> AdditionalGroupNames { get; private set; }

      /// <summary>
      /// Caption that will be used in the GUI
      /// </summary>
      public string Caption { get; private set; }

      /// <summary>
      /// Description that will be used in the GUI
      /// </summary>
      public string Description { get; private set; }

      #endregion
    }

    /// <summary>
    /// An immutable pair of a display caption and a default sigma number, used in SigmaValues and
    /// XYZSigmaValues.
    /// </summary>
    public class SigmaValue
    {
      public SigmaValue(string caption, float value)
      {
        this.Value = value;
        this.Caption = caption;
      }

      public float Value { get; private set; }
      public string Caption { get; private set; }
    }

    #region Public Constants

    /// <summary>
    /// Definition of double NULL value. Needed since
    /// all double NULL values are treated as 0. This is impossible
    /// in Nunit asserts.
    /// </summary>
    public const float FloatNull = Single.NaN;

    /// <summary>
    /// Scalenumber for a temperature deg. C.
    /// </summary>
    public const Int32 ScaleIdBYKmacTempC = 92;

    /// <summary>
    /// Scalenumber for a tempearture deg. F.
    /// </summary>
    public const Int32 ScaleIdBYKmacTempF = 93;

    /// <summary>
    /// Scalenumbe for a measure date.
    /// </summary>
    public const Int32 ScaleIdDate = 94;

    /// <summary>
    /// The scale id transmittance astmc.
    /// </summary>
    public const Int32 ScaleIdTransmittanceASTMC = 500;

    /// <summary>
    /// The scale id haze astmc.
    /// </summary>
    public const Int32 ScaleIdHazeASTMC = 501;

    /// <summary>
    /// The scale id transmittance astma.
    /// </summary>
    public const Int32 ScaleIdTransmittanceASTMA = 502;

    /// <summary>
    /// The scale id haze astma.
    /// </summary>
    public const Int32 ScaleIdHazeASTMA = 503;

    /// <summary>
    /// The scale id transmittance iso.
    /// </summary>
    public const Int32 ScaleIdTransmittanceISO = 504;

    /// <summary>
    /// The scale id haze iso.
    /// </summary>
    public const Int32 ScaleIdHazeISO = 505;

    /// <summary>
    /// The scale id clarity.
    /// </summary>
    public const Int32 ScaleIdClarity = 506;
   /// <summary>
    /// Id from Cloudrunner Graininess Scale
    /// </summary>
    public const Int32 ScaleIdGraininess = 1207;

    /// <summary>
    /// Number of sparkle sensor at 15 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleInt15 = 1210;

    /// <summary>
    /// Number of sparkle sensor at 45 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleInt45 = 1212;

    /// <summary>
    /// Number of sparkle sensor at 75 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleInt75 = 1214;

    /// <summary>
    /// Number of the scale for flop.
    /// </summary>
    public const Int32 ScaleIdFlop = 1193;

    /// <summary>
    /// Number of the scale for dFlop.
    /// </summary>
    public const Int32 ScaleIdDFlop = 1194;

    /// <summary>
    /// Number of sparkle sensor at 15 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleArea15 = 1195;

    /// <summary>
    /// Number of sparkle sensor at 45 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleArea45 = 1198;

    /// <summary>
    /// Number of sparkle sensor at 75 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleArea75 = 1201;
        
    /// <summary>
    /// Number of sparkle trafo scale at 15 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoGraininess = 1773;

    /// <summary>
    /// Number of sparkle trafo scale at 15 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleInt15 = 1770;

    /// <summary>
    /// Number of sparkle trafo scale at 45 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleInt45 = 1771;

    /// <summary>
    /// Number of sparkle trafo scale at 75 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleInt75 = 1772;

    /// <summary>
    /// Number of sparkle trafo scale at 15 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleArea15 = 1767;

    /// <summary>
    /// Number of sparkle trafo scale at 45 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleArea45 = 1768;

    /// <summary>
    /// Number of sparkle trafo scale at 75 degree.
    /// </summary>
    public const Int32 ScaleIdTrafoSparkleArea75 = 1769;

    /// <summary>
    /// Number of sparkle grade tolerance sensor at 15 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleGrade15 = 1234;

    /// <summary>
    /// Number of sparkle grade tolerance sensor at 45 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleGrade45 = 1236;

    /// <summary>
    /// Number of sparkle grade tolerance sensor at 75 degree.
    /// </summary>
    public const Int32 ScaleIdSparkleGrade75 = 1238;

      /// <summary>
      /// Number of the scale for fluorescence.
      /// </summary>
      public const Int32 ScaleIdFluoro = 1764;

      /// <summary>
      /// Number of the scale for IntEmission.
      /// </summary>
      public const Int32 ScaleIdIntEmission = 1766;

      /// <summary>
      /// Offset between color angle spectra sensitivities
      /// </summary>
      public const Int32 ScaleIdCABSpecOffset = 1000;

      /// <summary>
      /// Offset between color emission spectra sensitivities
      /// </summary>
      public const Int32 ScaleIdCEmSpecOffset = 2000;

      /// <summary>
      /// Offset between color emission  spectra sensitivities
      /// </summary>
      public const Int32 ScaleIdCTrafoSpecOffset = 3000;

      /// <summary>
      /// Spectrum id's of corrected spectrum
      /// </summary>
      public const Int32 ScaleIdCorrSpec = 1765;

      // meta tag statistic scales
      public const Int32 ScaleIdXValue = 1684;
      #endregion

      #region Public Constants Spectra - STRICT - no offset for angle
    //--> against any naming conventions: This part corresponds 1:1 with  the bmk database table "CDEF" <--
    public const Int32 SpectrumCABOffset = 1000;
    /// <summary>
    /// The offsets are 1000 apart, so any angle from -15 to 110 stays inside its own thousand. For
    /// example CEm -15 is 1985, still below Trafo -15 at 2985.
    /// </summary>
    public const Int32 SpectrumCEmOffset = 2000;
    public const Int32 SpectrumTrafoOffset = 3000;

    /// <summary>
    /// These are the raw viewing angles. They are used directly as scale ids and as the keys of
    /// ColorAngleToIndex.
    /// </summary>
    public const Int32 SpectrumN15 = -15;
    public const Int32 SpectrumP15 = 15;
    public const Int32 SpectrumP25 = 25;
    public const Int32 SpectrumP45 = 45;
    public const Int32 SpectrumP75 = 75;
    public const Int32 SpectrumP110 = 110;

    /// <summary>
    /// Adds the angle to the CAB offset: 1000 - 15 = 985, and 1000 + 110 = 1110.
    /// </summary>
    public const Int32 SpectrumCABN15 = SpectrumCABOffset -15;
    public const Int32 SpectrumCABP15 = SpectrumCABOffset + 15;
    public const Int32 SpectrumCABP25 = SpectrumCABOffset + 25;
    public const Int32 SpectrumCABP45 = SpectrumCABOffset + 45;
    public const Int32 SpectrumCABP75 = SpectrumCABOffset + 75;
    public const Int32 SpectrumCABP110 = SpectrumCABOffset + 110;

    /// <summary>
    /// The same pattern with the 2000 offset: 1985 to 2110.
    /// </summary>
    public const Int32 SpectrumCEmN15 = SpectrumCEmOffset + -15;
    public const Int32 SpectrumCEmP15 = SpectrumCEmOffset + 15;
    public const Int32 SpectrumCEmP25 = SpectrumCEmOffset + 25;
    public const Int32 SpectrumCEmP45 = SpectrumCEmOffset + 45;
    public const Int32 SpectrumCEmP75 = SpectrumCEmOffset + 75;
    public const Int32 SpectrumCEmP110 = SpectrumCEmOffset + 110;

    /// <summary>
    /// The same pattern with the 3000 offset: 2985 to 3110. Some of these values equal other ids,
    /// for example 3015 and 3025, which are also SpectroGuide spin spectrum ids.
    /// </summary>
    public const Int32 SpectrumTrafoN15 = SpectrumTrafoOffset + -15;
    public const Int32 SpectrumTrafoP15 = SpectrumTrafoOffset + 15;
    public const Int32 SpectrumTrafoP25 = SpectrumTrafoOffset + 25;
    public const Int32 SpectrumTrafoP45 = SpectrumTrafoOffset + 45;
    public const Int32 SpectrumTrafoP75 = SpectrumTrafoOffset + 75;
    public const Int32 SpectrumTrafoP110 = SpectrumTrafoOffset + 110;


    /// <summary>
    /// All four arrays list the angles in the same order, -15, 15, 25, 45, 75, 110. Position i
    /// matches ColorIndexToAngle(i). These are public mutable static arrays, so an element written
    /// by any caller changes them for all.
    /// </summary>
    public static Int32[] SpectrumIndices = new[] { SpectrumN15, SpectrumP15, SpectrumP25, SpectrumP45, SpectrumP75, SpectrumP110 };
    public static Int32[] SpectrumCABIndices = new[] { SpectrumCABN15, SpectrumCABP15, SpectrumCABP25, SpectrumCABP45, SpectrumCABP75, SpectrumCABP110 };
    public static Int32[] SpectrumCEmIndices = new[] { SpectrumCEmN15, SpectrumCEmP15, SpectrumCEmP25, SpectrumCEmP45, SpectrumCEmP75, SpectrumCEmP110 };
    public static Int32[] SpectrumTrafoIndices = new[] { SpectrumTrafoN15, SpectrumTrafoP15, SpectrumTrafoP25, SpectrumTrafoP45, SpectrumTrafoP75, SpectrumTrafoP110 };
    #endregion

    #region Public Static Fields

    //Used in the source code
    //NumberRange.Id_dEmean 
    //NumberRange.Id_dEtotal 
    //NumberRange.Id_dSE
    //NumberRange.Id_dStotal 
    //NumberRange.Id_dEPassFail 
    public static NumberRangeId Id_dEmean = new NumberRangeId(959, "dE mean", Lorvenex.Properties.Resources.CaptiondEMean);

    /// <summary>
    /// 959 to 962 are consecutive ids for the dE and dS aggregate values.
    /// </summary>
    public static NumberRangeId Id_dEtotal = new NumberRangeId(960, "dE total", Lorvenex.Properties.Resources.CaptiondEtotal);

    public static NumberRangeId Id_dSE = new NumberRangeId(961, "dSE", Lorvenex.Properties.Resources.CaptiondSE);

    public static NumberRangeId Id_dStotal = new NumberRangeId(962, "dStotal", Lorvenex.Properties.Resources.CaptiondsTotal);
    

    /// <summary>
    /// Ids 18 to 20 are reused elsewhere, for example by Id_ColorParameterSet_dZ and the XYZSigma
    /// and DirectWarningMode sets, so their meaning depends on the table they are stored in.
    /// </summary>
    public static NumberRangeId Id_dEPassFail = new NumberRangeId(18, "Pass/Fail/dE", Lorvenex.Properties.Resources.CaptionPassFaildE);  

    //Used in the source code
    //NumberRange.Id_LabChPassFail
    public static NumberRangeId Id_LabChPassFail = new NumberRangeId(19, "Pass/Fail/LabCh", Lorvenex.Properties.Resources.CaptionPassFailLabCh);  

    //Used in the source code
    //NumberRange.Id_xyXYZPassFail 
    public static NumberRangeId Id_xyXYZPassFail = new NumberRangeId(20, "Pass/Fail/xyXYZ", Lorvenex.Properties.Resources.CaptionPassFailxyXYZ);

    //Used in the source code
    //NumberRange.Id_LabExEyPassFail
    public static NumberRangeId Id_LabExEyPassFail = new NumberRangeId(20, "Pass/Fail/LabExEy", Lorvenex.Properties.Resources.CaptionPassFailLabExEy);
    
    //Used in the source code
    //NumberRange.Id_ColorParameterSetsN15 
    public static NumberRangeId Id_ColorParameterSetsN15 = new NumberRangeId(85, "45as-15", "-15°");
    //Used in the source code
    //NumberRange.Id_ColorParameterSets15 
    public static NumberRangeId Id_ColorParameterSets15 = new NumberRangeId(115, "45as15", "15°");

    //Used in the source code
    //NumberRange.Id_ColorParameterSets25
    public static NumberRangeId Id_ColorParameterSets25 = new NumberRangeId(125, "45as25", "25°");

    //Used in the source code
    //NumberRange.Id_ColorParameterSets45 
    public static NumberRangeId Id_ColorParameterSets45 = new NumberRangeId(145, "45as45", "45°");

    //Used in the source code
    //NumberRange.Id_ColorParameterSets75 
    public static NumberRangeId Id_ColorParameterSets75 = new NumberRangeId(175, "45as75", "75°");

    //Used in the source code
    //NumberRange.Id_ColorParameterSets110 
    public static NumberRangeId Id_ColorParameterSets110 = new NumberRangeId(210, "45as110", "110°");

    //Used in the source code
    //NumberRange.Id_ColorParameterSetsD8Spin 
    public static NumberRangeId Id_ColorParameterSetsD8Spin = new NumberRangeId(108, "d/8Spin", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupD8Spin);

    //Used in the source code
    //NumberRange.Id_ColorParameterSetsD8Spex 
    public static NumberRangeId Id_ColorParameterSetsD8Spex = new NumberRangeId(NumberRange.ScaleIdBYKmacTempC, "d/8Spex", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupD8Spex);

    //Used in the source code
    //NumberRange.Id_ColorParameterSets45To0 
    public static NumberRangeId Id_ColorParameterSets45To0 = new NumberRangeId(4500, "45/0", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupDir45To0);

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumSpinZero
    public static NumberRangeId Id_SpectroGuideSpectrumSpinZero = new NumberRangeId(108, "d/8SpinZero", "d:8° spin zero");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumSpexZero 
    public static NumberRangeId Id_SpectroGuideSpectrumSpexZero = new NumberRangeId(NumberRange.ScaleIdBYKmacTempC, "d/8SpexZero", "d:8° spex zero");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumDir45To0Zero 
    public static NumberRangeId Id_SpectroGuideSpectrumDir45To0Zero = new NumberRangeId(4500, "45/0Zero", "45°c:0° zero");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumASpin
    public static NumberRangeId Id_SpectroGuideSpectrumASpin = new NumberRangeId(3000, "ASpin", "ASpin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumCSpin 
    public static NumberRangeId Id_SpectroGuideSpectrumCSpin = new NumberRangeId(3001, "CSpin", "CSpin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD50Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumD50Spin = new NumberRangeId(3002, "D50Spin", "D50Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD55Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumD55Spin = new NumberRangeId(3003, "D55Spin", "D55Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD65Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumD65Spin = new NumberRangeId(3004, "D65Spin", "D65Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD75Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumD75Spin = new NumberRangeId(3005, "D75Spin", "D75Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF2Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF2Spin = new NumberRangeId(3006, "F2Spin", "F2Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF6Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF6Spin = new NumberRangeId(3007, "F6Spin", "F6Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF7Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF7Spin = new NumberRangeId(3008, "F7Spin", "F7Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF8Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF8Spin = new NumberRangeId(3009, "F8Spin", "F8Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF10Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF10Spin = new NumberRangeId(3010, "F10Spin", "F10Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF11Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumF11Spin = new NumberRangeId(3011, "F11Spin", "F11Spin");
        
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumU30Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumU30Spin = new NumberRangeId(3012, "U30Spin", "U30Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex1Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex1Spin = new NumberRangeId(3013, "Lorvenex1Spin", "Lorvenex1Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex2Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex2Spin = new NumberRangeId(3014, "Lorvenex2Spin", "Lorvenex2Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex3Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex3Spin = new NumberRangeId(3015, "Lorvenex3Spin", "Lorvenex3Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined1Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined1Spin = new NumberRangeId(3016, "UserDefined1Spin", "UserDefined1Spin");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined2Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined2Spin = new NumberRangeId(3017, "UserDefined2Spin", "UserDefined2Spin");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined3Spin 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined3Spin = new NumberRangeId(3018, "UserDefined3Spin", "UserDefined3Spin");


    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumASpex 
    public static NumberRangeId Id_SpectroGuideSpectrumASpex = new NumberRangeId(3100, "ASpex", "ASpex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumCSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumCSpex = new NumberRangeId(3101, "CSpex", "CSpex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD50Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumD50Spex = new NumberRangeId(3102, "D50Spex", "D50Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD55Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumD55Spex = new NumberRangeId(3103, "D55Spex", "D55Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD65Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumD65Spex = new NumberRangeId(3104, "D65Spex", "D65Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD75Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumD75Spex = new NumberRangeId(3105, "D75Spex", "D75Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF2Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF2Spex = new NumberRangeId(3106, "F2Spex", "F2Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF6Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF6Spex = new NumberRangeId(3107, "F6Spex", "F6Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF7Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF7Spex = new NumberRangeId(3108, "F7Spex", "F7Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF8Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF8Spex = new NumberRangeId(3109, "F8Spex", "F8Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF10Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF10Spex = new NumberRangeId(3110, "F10Spex", "F10Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF11Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumF11Spex = new NumberRangeId(3111, "F11Spex", "F11Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumU30Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumU30Spex = new NumberRangeId(3112, "U30Spex", "U30Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex1Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex1Spex = new NumberRangeId(3113, "Lorvenex1Spex", "Lorvenex1Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex2Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex2Spex = new NumberRangeId(3114, "Lorvenex2Spex", "Lorvenex2Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex3Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex3Spex = new NumberRangeId(3115, "Lorvenex3Spex", "Lorvenex3Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined1Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined1Spex = new NumberRangeId(3116, "UserDefined1Spex", "UserDefined1Spex");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined2Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined2Spex = new NumberRangeId(3117, "UserDefined2Spex", "UserDefined2Spex");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined3Spex 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined3Spex = new NumberRangeId(3118, "UserDefined3Spex", "UserDefined3Spex");


    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumA45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumA45To0 = new NumberRangeId(3200, "A45To0", "A45To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumC45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumC45To0 = new NumberRangeId(3201, "C45To0", "C45To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD5045To0 
    public static NumberRangeId Id_SpectroGuideSpectrumD5045To0 = new NumberRangeId(3202, "D5045To0", "D5045To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD5545To0 
    public static NumberRangeId Id_SpectroGuideSpectrumD5545To0 = new NumberRangeId(3203, "D5545To0", "D5545To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD6545To0 
    public static NumberRangeId Id_SpectroGuideSpectrumD6545To0 = new NumberRangeId(3204, "D6545To0", "D6545To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumD7545To0 
    public static NumberRangeId Id_SpectroGuideSpectrumD7545To0 = new NumberRangeId(3205, "D7545To0", "D7545To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF245To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF245To0 = new NumberRangeId(3206, "F245To0", "F245To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF645To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF645To0 = new NumberRangeId(3207, "F645To0", "F645To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF745To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF745To0 = new NumberRangeId(3208, "F745To0", "F745To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF845To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF845To0 = new NumberRangeId(3209, "F845To0", "F845To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF1045To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF1045To0 = new NumberRangeId(3210, "F1045To0", "F1045To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumF1145To0 
    public static NumberRangeId Id_SpectroGuideSpectrumF1145To0 = new NumberRangeId(3211, "F1145To0", "F1145To0");
        
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumU3045To0 
    public static NumberRangeId Id_SpectroGuideSpectrumU3045To0 = new NumberRangeId(3212, "U3045To0", "U3045To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex145To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex145To0 = new NumberRangeId(3213, "Lorvenex145To0", "Lorvenex145To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex245To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex245To0 = new NumberRangeId(3214, "Lorvenex245To0", "Lorvenex245To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLorvenex345To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLorvenex345To0 = new NumberRangeId(3215, "Lorvenex345To0", "Lorvenex345To0");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined145To0 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined145To0 = new NumberRangeId(3216, "UserDefined145To0", "UserDefined145To0");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined245To0 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined245To0 = new NumberRangeId(3217, "UserDefined245To0", "UserDefined245To0");
     
    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumUserDefined345To0 
    public static NumberRangeId Id_SpectroGuideSpectrumUserDefined345To0 = new NumberRangeId(3218, "UserDefined345To0", "UserDefined345To0");


    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed1SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed1SpinSpex = new NumberRangeId(360, "d8LED1", "d8LED1");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed2SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed2SpinSpex = new NumberRangeId(380, "d8LED2", "d8LED2");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed3SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed3SpinSpex = new NumberRangeId(410, "d8LED3", "d8LED3");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed4SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed4SpinSpex = new NumberRangeId(430, "d8LED4", "d8LED4");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed5SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed5SpinSpex = new NumberRangeId(460, "d8LED5", "d8LED5");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed6SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed6SpinSpex = new NumberRangeId(490, "d8LED6", "d8LED6");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed7SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed7SpinSpex = new NumberRangeId(520, "d8LED7", "d8LED7");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed8SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed8SpinSpex = new NumberRangeId(540, "d8LED8", "d8LED8");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed9SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed9SpinSpex = new NumberRangeId(570, "d8LED9", "d8LED9");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed10SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed10SpinSpex = new NumberRangeId(595, "d8LED10", "d8LED10");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed11SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed11SpinSpex = new NumberRangeId(630, "d8LED11", "d8LED11");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed12SpinSpex 
    public static NumberRangeId Id_SpectroGuideSpectrumLed12SpinSpex = new NumberRangeId(660, "d8LED12", "d8LED12");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed1Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed1Dir45To0 = new NumberRangeId(5360, "45To0LED1", "45To0LED1");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed2Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed2Dir45To0 = new NumberRangeId(5380, "45To0LED2", "45To0LED2");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed3Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed3Dir45To0 = new NumberRangeId(5410, "45To0LED3", "45To0LED3");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed4Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed4Dir45To0 = new NumberRangeId(5430, "45To0LED4", "45To0LED4");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed5Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed5Dir45To0 = new NumberRangeId(5460, "45To0LED5", "45To0LED5");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed6Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed6Dir45To0 = new NumberRangeId(5490, "45To0LED6", "45To0LED6");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed7Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed7Dir45To0 = new NumberRangeId(5520, "45To0LED7", "45To0LED7");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed8Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed8Dir45To0 = new NumberRangeId(5540, "45To0LED8", "45To0LED8");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed9Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed9Dir45To0 = new NumberRangeId(5570, "45To0LED9", "45To0LED9");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed10Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed10Dir45To0 = new NumberRangeId(5595, "45To0LED10", "45To0LED10");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed11Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed11Dir45To0 = new NumberRangeId(5630, "45To0LED11", "45To0LED11");

    //Used in the source code
    //NumberRange.Id_SpectroGuideSpectrumLed12Dir45To0 
    public static NumberRangeId Id_SpectroGuideSpectrumLed12Dir45To0 = new NumberRangeId(5660, "45To0LED12", "45To0LED12");

    //Used in the source code
    //NumberRange.Id_WaveScan3FftSpectrum 
    public static NumberRangeId Id_WaveScan3FftSpectrum = new NumberRangeId(6221, "Fft", "Fft");


    //All emission spectrum ids for spin mode, needed in measure series
    public static IList<NumberRangeId> Id_SpectroGuideSpectrumsSpin = new List<NumberRangeId>()
    {
      Id_SpectroGuideSpectrumASpin,
      Id_SpectroGuideSpectrumCSpin, 
      Id_SpectroGuideSpectrumD50Spin, 
      Id_SpectroGuideSpectrumD55Spin, 
      Id_SpectroGuideSpectrumD65Spin, 
      Id_SpectroGuideSpectrumD75Spin, 
      Id_SpectroGuideSpectrumF2Spin,
      Id_SpectroGuideSpectrumF6Spin,
      Id_SpectroGuideSpectrumF7Spin,
      Id_SpectroGuideSpectrumF8Spin,
      Id_SpectroGuideSpectrumF10Spin,
      Id_SpectroGuideSpectrumF11Spin,
      Id_SpectroGuideSpectrumU30Spin,
      Id_SpectroGuideSpectrumLorvenex1Spin,
      Id_SpectroGuideSpectrumLorvenex2Spin,
      Id_SpectroGuideSpectrumLorvenex3Spin,
      Id_SpectroGuideSpectrumUserDefined1Spin,
      Id_SpectroGuideSpectrumUserDefined2Spin,
      Id_SpectroGuideSpectrumUserDefined3Spin
    };


    //All emission spectrum ids for spex mode, needed in measure series
    public static IList<NumberRangeId> Id_SpectroGuideSpectrumsSpex = new List<NumberRangeId>()
    {
      Id_SpectroGuideSpectrumASpex,
      Id_SpectroGuideSpectrumCSpex, 
      Id_SpectroGuideSpectrumD50Spex, 
      Id_SpectroGuideSpectrumD55Spex, 
      Id_SpectroGuideSpectrumD65Spex, 
      Id_SpectroGuideSpectrumD75Spex, 
      Id_SpectroGuideSpectrumF2Spex,
      Id_SpectroGuideSpectrumF6Spex,
      Id_SpectroGuideSpectrumF7Spex,
      Id_SpectroGuideSpectrumF8Spex,
      Id_SpectroGuideSpectrumF10Spex,
      Id_SpectroGuideSpectrumF11Spex,
      Id_SpectroGuideSpectrumU30Spex,
      Id_SpectroGuideSpectrumLorvenex1Spex,
      Id_SpectroGuideSpectrumLorvenex2Spex,
      Id_SpectroGuideSpectrumLorvenex3Spex,
      Id_SpectroGuideSpectrumUserDefined1Spex,
      Id_SpectroGuideSpectrumUserDefined2Spex,
      Id_SpectroGuideSpectrumUserDefined3Spex
    };


    //All emission spectrum ids for 45/0 mode, needed in measure series
    public static IList<NumberRangeId> Id_SpectroGuideSpectrums45To0 = new List<NumberRangeId>()
    {
      Id_SpectroGuideSpectrumA45To0,
      Id_SpectroGuideSpectrumC45To0, 
      Id_SpectroGuideSpectrumD5045To0, 
      Id_SpectroGuideSpectrumD5545To0, 
      Id_SpectroGuideSpectrumD6545To0, 
      Id_SpectroGuideSpectrumD7545To0, 
      Id_SpectroGuideSpectrumF245To0,
      Id_SpectroGuideSpectrumF645To0,
      Id_SpectroGuideSpectrumF745To0,
      Id_SpectroGuideSpectrumF845To0,
      Id_SpectroGuideSpectrumF1045To0,
      Id_SpectroGuideSpectrumF1145To0,
      Id_SpectroGuideSpectrumU3045To0,
      Id_SpectroGuideSpectrumLorvenex145To0,
      Id_SpectroGuideSpectrumLorvenex245To0,
      Id_SpectroGuideSpectrumLorvenex345To0,
      Id_SpectroGuideSpectrumUserDefined145To0,
      Id_SpectroGuideSpectrumUserDefined245To0,
      Id_SpectroGuideSpectrumUserDefined345To0
    };

    //All led spectrum ids for spin and spex mode, needed in measure series
    public static IList<NumberRangeId> Id_SpectroGuideSpectrumsLedSpinSpex = new List<NumberRangeId>()
    {
      Id_SpectroGuideSpectrumLed1SpinSpex, 
      Id_SpectroGuideSpectrumLed2SpinSpex,
      Id_SpectroGuideSpectrumLed3SpinSpex,
      Id_SpectroGuideSpectrumLed4SpinSpex,
      Id_SpectroGuideSpectrumLed5SpinSpex,
      Id_SpectroGuideSpectrumLed6SpinSpex,
      Id_SpectroGuideSpectrumLed7SpinSpex,
      Id_SpectroGuideSpectrumLed8SpinSpex,
      Id_SpectroGuideSpectrumLed9SpinSpex,
      Id_SpectroGuideSpectrumLed10SpinSpex,
      Id_SpectroGuideSpectrumLed11SpinSpex,
      Id_SpectroGuideSpectrumLed12SpinSpex 
    };

    //All led spectrum ids for 45To0 mode, needed in measure series
    public static IList<NumberRangeId> Id_SpectroGuideSpectrumsLedDir45To0 = new List<NumberRangeId>()
    {
      Id_SpectroGuideSpectrumLed1Dir45To0, 
      Id_SpectroGuideSpectrumLed2Dir45To0,
      Id_SpectroGuideSpectrumLed3Dir45To0,
      Id_SpectroGuideSpectrumLed4Dir45To0,
      Id_SpectroGuideSpectrumLed5Dir45To0,
      Id_SpectroGuideSpectrumLed6Dir45To0,
      Id_SpectroGuideSpectrumLed7Dir45To0,
      Id_SpectroGuideSpectrumLed8Dir45To0,
      Id_SpectroGuideSpectrumLed9Dir45To0,
      Id_SpectroGuideSpectrumLed10Dir45To0,
      Id_SpectroGuideSpectrumLed11Dir45To0,
      Id_SpectroGuideSpectrumLed12Dir45To0 
    };

    // Caption = "Pass/Fail" and "Limit" are equal with different Number Ids over 1000
    public static NumberRangeId Id_ScalePassFail = new NumberRangeId(1, "Pass/Fail", Lorvenex.Properties.Resources.CaptionPassFail);

    /// <summary>
    /// It shares id 2 with the two Limit ids below, but it has no caption, so its Caption is null.
    /// </summary>
    public static NumberRangeId Id_ScaleLimit = new NumberRangeId(2, "Limit");

    /// <summary>
    /// Ids 2 to 4 repeat the Pass/Fail and Limit numbering under sparkle. They are told apart by
    /// context, not by number.
    /// </summary>
    public static NumberRangeId Id_EffectSparkleLimit = new NumberRangeId(2, "Limit", Lorvenex.Properties.Resources.CaptionLimit);

    /// <summary>
    /// Id 3 also appears as WeightedBy for graininess and as Adjust for tinting strength.
    /// </summary>
    public static NumberRangeId Id_EffectSparkleGrade = new NumberRangeId(3, "Tol Grade", Lorvenex.Properties.Resources.CaptionTolGrade);

    /// <summary>
    /// Id 4 is shared with the gloss tolerance group and the da color parameter.
    /// </summary>
    public static NumberRangeId Id_EffectSparkleGF = new NumberRangeId(4, "Tol GF", Lorvenex.Properties.Resources.CaptionTolGF);
    // For sparkle, the items color not specified into Result set.
    public static NumberRangeId Id_EffectSparkle15 = new NumberRangeId(815, "Sparkle 15", Lorvenex.Properties.Resources.CaptionSparkle15);

    /// <summary>
    /// The sparkle ids are 800 plus the viewing angle: 815, 845, 875.
    /// </summary>
    public static NumberRangeId Id_EffectSparkle45 = new NumberRangeId(845, "Sparkle 45", Lorvenex.Properties.Resources.CaptionSparkle45);

    /// <summary>
    /// It follows the same 800 + angle rule as Sparkle 15 and 45.
    /// </summary>
    public static NumberRangeId Id_EffectSparkle75 = new NumberRangeId(875, "Sparkle 75", Lorvenex.Properties.Resources.CaptionSparkle75);
    // Graininess
    public static NumberRangeId Id_EffectGraininess = new NumberRangeId(800, "Graininess", Lorvenex.Properties.Resources.CaptionGraininess);
    /// <summary>
    /// The same id 2 as the sparkle limit, with its own instance for the graininess group.
    /// </summary>
    public static NumberRangeId Id_EffectGraininessLimit = new NumberRangeId(2, "Limit", Lorvenex.Properties.Resources.CaptionLimit);
    /// <summary>
    /// Id 3 with a scaling-factor caption. Only the name separates it from Tol Grade.
    /// </summary>
    public static NumberRangeId Id_EffectGraininessWeightedBy = new NumberRangeId(3, "WeightedBy", Lorvenex.Properties.Resources.CaptionScalingFactor);

    /// <summary>
    /// ShowAbsolutScalleValue color parameter scale number int the C3F file.
    /// </summary>
    public static NumberRangeId Id_ScaleShowAbsolute = new NumberRangeId(901, "ShowAbsolut", Lorvenex.Properties.Resources.CaptionShowAbsolute);
    /// <summary>
    /// ShowDeltaScallValue color parameter scale number int the C3F file.
    /// </summary>
    public static NumberRangeId Id_ScaleShowDelta = new NumberRangeId(902, "ShowDelta", Lorvenex.Properties.Resources.CaptionShowDelta);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMottling
    public static NumberRangeId Id_CloudRunnerMottling = new NumberRangeId(1217, "Mottling", "M", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleScaleGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMottling);

    //Used in the source code
    //NumberRange.Id_CloudRunnerTexture 
    public static NumberRangeId Id_CloudRunnerTexture = new NumberRangeId(1216, "Texture", "T", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleScaleGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerTexture);

    //Used in the source code
    //NumberRange.Id_CloudRunnerStriping 
    public static NumberRangeId Id_CloudRunnerStriping = new NumberRangeId(1218, "Striping", "S", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleScaleGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerStriping);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMe 
    public static NumberRangeId Id_CloudRunnerMe = new NumberRangeId(1211, "Me 11-24mm", "Me", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMe);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMi 
    public static NumberRangeId Id_CloudRunnerMi = new NumberRangeId(1215, "Mi 100-200mm", "Mi", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMi);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMd 
    public static NumberRangeId Id_CloudRunnerMd = new NumberRangeId(ScaleIdSparkleInt15, "Md 6-13mm", "Md", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMd);


    //Used in the source code
    //NumberRange.Id_CloudRunnerMf
    public static NumberRangeId Id_CloudRunnerMf = new NumberRangeId(ScaleIdSparkleInt45, "Mf 19-42mm", "Mf", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMf);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMg
    public static NumberRangeId Id_CloudRunnerMg = new NumberRangeId(1213, "Mg 33-72mm", "Mg", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMg);

    //Used in the source code
    //NumberRange.Id_CloudRunnerMh
    public static NumberRangeId Id_CloudRunnerMh = new NumberRangeId(ScaleIdSparkleInt75, "Mh 57-126mm", "Mh", Lorvenex.Properties.Resources.CaptionCloudRunnerMottleSpectrumGroup, Lorvenex.Properties.Resources.CaptionCloudRunnerMh);

    //Used in the source code
    //NumberRange.Id_CloudRunnerScaleGroupAngle15 
    public static NumberRangeId Id_CloudRunnerScaleGroupAngle15 = new NumberRangeId(SpectrumP15, null, "15°", "15°");

    //Used in the source code
    //NumberRange.Id_CloudRunnerScaleGroupAngle45
    public static NumberRangeId Id_CloudRunnerScaleGroupAngle45 = new NumberRangeId(SpectrumP45, null, "45°", "45°");

    //Used in the source code
    //NumberRange.Id_CloudRunnerScaleGroupAngle60
    public static NumberRangeId Id_CloudRunnerScaleGroupAngle60 = new NumberRangeId(60, null, "60°", "60°");

    //Used in the source code
    //NumberRange.CloudRunnerScaleIds
    public static Dictionary<int, NumberRangeId> CloudRunnerScaleIds = new List<NumberRangeId>() { Id_CloudRunnerMottling, Id_CloudRunnerTexture, Id_CloudRunnerStriping, Id_CloudRunnerMe, Id_CloudRunnerMi, Id_CloudRunnerMd, Id_CloudRunnerMf, Id_CloudRunnerMg, Id_CloudRunnerMh }.ToDictionary(g => g.Id, g => g);

    //Used in the source code
    //NumberRange.Id_WaveScanScaleGroupTolerance 
    public static NumberRangeId Id_WaveScanScaleGroupTolerance = new NumberRangeId(1, null, "Tol", "Tolerance");

    //Used in the source code
    //NumberRange.Id_MicroGlossScaleGroupTolerance 
    public static NumberRangeId Id_MicroGlossScaleGroupTolerance = new NumberRangeId(16999, null, "Tol", "Tolerance");

    //Used in the source code
    //NumberRange.Id_FilmThicknessScaleGroupTolerance 
    public static NumberRangeId Id_FilmThicknessScaleGroupTolerance = new NumberRangeId(17999, null, "Tol", "Tolerance");

    //Used in the source code
    //NumberRange.Id_WaveScanScaleGroupStdError 
    public static NumberRangeId Id_WaveScanScaleGroupStdError = new NumberRangeId(2, "StdError", Lorvenex.Properties.Resources.CaptionColorParameterSetStdError);

    //Used in the source code
    //NumberRange.CloudRunnerWaveScanScaleIdOffset 
    public static int CloudRunnerWaveScanScaleIdOffset = 1000;

    //Used in the source code
    //NumberRange.Id_WaveScanLongwave 
    public static NumberRangeId Id_WaveScanLongwave = new NumberRangeId(1001, "Longwave", "LW", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanLongwave);

    //Used in the source code
    //NumberRange.Id_WaveScanShortwave 
    public static NumberRangeId Id_WaveScanShortwave = new NumberRangeId(1002, "Shortwave", "SW", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanShortwave);

    //Used in the source code
    //NumberRange.Id_WaveScanPT 
    public static NumberRangeId Id_WaveScanPT = new NumberRangeId(1062, "PT", "PT-Value", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanPT);

    //Used in the source code
    //NumberRange.Id_WaveScanPTW 
    public static NumberRangeId Id_WaveScanPTW = new NumberRangeId(1063, "PTW", "PT-Wavelength", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanPTW);

    //Used in the source code
    //NumberRange.Id_WaveScanBalance 
    public static NumberRangeId Id_WaveScanBalance = new NumberRangeId(1064, "Balance", "B", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanBalance);

    //Used in the source code
    //NumberRange.Id_WaveScanMxW
    public static NumberRangeId Id_WaveScanMxW = new NumberRangeId(1067, "mxW", "dominant Wavelength", Lorvenex.Properties.Resources.CaptionWaveScanGroupFft, Lorvenex.Properties.Resources.CaptionWaveScanMxW);

    //Used in the source code
    //NumberRange.Id_WaveScanMxA 
    public static NumberRangeId Id_WaveScanMxA = new NumberRangeId(1068, "mxA", "max Amplitude 88 keine", Lorvenex.Properties.Resources.CaptionWaveScanGroupFft, Lorvenex.Properties.Resources.CaptionWaveScanMxA);

    //Used in the source code
    //NumberRange.Id_WaveScanXW2 
    public static NumberRangeId Id_WaveScanXW2 = new NumberRangeId(1069, "xW2", "2nd dominant Wavelength", Lorvenex.Properties.Resources.CaptionWaveScanGroupFft, Lorvenex.Properties.Resources.CaptionWaveScanXW2);

    //Used in the source code
    //NumberRange.Id_WaveScanXA2 
    public static NumberRangeId Id_WaveScanXA2 = new NumberRangeId(1071, "xA2", "2nd max Amplitude", Lorvenex.Properties.Resources.CaptionWaveScanGroupFft, Lorvenex.Properties.Resources.CaptionWaveScanXA2);

    //Used in the source code
    //NumberRange.Id_WaveScanDorigon 
    public static NumberRangeId Id_WaveScanDorigon = new NumberRangeId(1031, "DOI (Dorigon)", "DOI", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanDorigon);

    //Used in the source code
    //NumberRange.Id_WaveScanDorigonLORVENEX
    public static NumberRangeId Id_WaveScanDorigonLORVENEX = new NumberRangeId(SpectrumCABP25, "BOI DOI (LORVENEX)", "BOI", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanDorigonLORVENEX);

    //Used in the source code
    //NumberRange.Id_WaveScanDullness 
    public static NumberRangeId Id_WaveScanDullness = new NumberRangeId(1024, "du dullness", "du", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanDullness);

    //Used in the source code
    //NumberRange.Id_WaveScanWa 
    public static NumberRangeId Id_WaveScanWa = new NumberRangeId(1023, "Wa 0,1-0,3mm", "Wa", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanWa);

    //Used in the source code
    //NumberRange.Id_WaveScanWb 
    public static NumberRangeId Id_WaveScanWb = new NumberRangeId(1022, "Wb 0,3-1,0mm", "Wb", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanWb);

    //Used in the source code
    //NumberRange.Id_WaveScanWc 
    public static NumberRangeId Id_WaveScanWc = new NumberRangeId(1021, "Wc 1-3mm", "Wc", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanWc);

    //Used in the source code
    //NumberRange.Id_WaveScanWd 
    public static NumberRangeId Id_WaveScanWd = new NumberRangeId(1020, "Wd 3-10mm", "Wd", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanWd);

    //Used in the source code
    //NumberRange.Id_WaveScanWe 
    public static NumberRangeId Id_WaveScanWe = new NumberRangeId(1019, "We 10-30mm", "We", Lorvenex.Properties.Resources.CaptionWaveScanGroupStructureSpectrum, Lorvenex.Properties.Resources.CaptionWaveScanWe);

    //Used in the source code
    //NumberRange.Id_WaveScanChryslerGlossDCA
    public static NumberRangeId Id_WaveScanChryslerGlossDCA = new NumberRangeId(1038, "GL Gloss DCA", "Gl", Lorvenex.Properties.Resources.CaptionWaveScanGroupChrysler, Lorvenex.Properties.Resources.CaptionWaveScanChryslerGlossDCA);

    //Used in the source code
    //NumberRange.Id_WaveScanChryslerDoriDCA 
    public static NumberRangeId Id_WaveScanChryslerDoriDCA = new NumberRangeId(1039, "DI Dori DCA", "DI", Lorvenex.Properties.Resources.CaptionWaveScanGroupChrysler, Lorvenex.Properties.Resources.CaptionWaveScanChryslerDoriDCA);

    //Used in the source code
    //NumberRange.Id_WaveScanChryslerOrangePeel 
    public static NumberRangeId Id_WaveScanChryslerOrangePeel = new NumberRangeId(1040, "OP Orange Peel DCA", "OP", Lorvenex.Properties.Resources.CaptionWaveScanGroupChrysler, Lorvenex.Properties.Resources.CaptionWaveScanChryslerOrangePeel);

    //Used in the source code
    //NumberRange.Id_WaveScanChryslerChryslerOverAll 
    public static NumberRangeId Id_WaveScanChryslerChryslerOverAll = new NumberRangeId(1041, "OA Over All DCA", "OA", Lorvenex.Properties.Resources.CaptionWaveScanGroupChrysler, Lorvenex.Properties.Resources.CaptionWaveScanChryslerOverAll);

    //Used in the source code
    //NumberRange.Id_WaveScanFordLuster 
    public static NumberRangeId Id_WaveScanFordLuster = new NumberRangeId(1026, "LU Luster", "LU", Lorvenex.Properties.Resources.CaptionWaveScanGroupFord, Lorvenex.Properties.Resources.CaptionWaveScanFordLuster);

    //Used in the source code
    //NumberRange.Id_WaveScanFordSharpness 
    public static NumberRangeId Id_WaveScanFordSharpness = new NumberRangeId(1027, "SH Sharpness", "SH", Lorvenex.Properties.Resources.CaptionWaveScanGroupFord, Lorvenex.Properties.Resources.CaptionWaveScanFordSharpness);

    //Used in the source code
    //NumberRange.Id_WaveScanFordOrangePeel 
    public static NumberRangeId Id_WaveScanFordOrangePeel = new NumberRangeId(1028, "OP Orange Peel", "Op", Lorvenex.Properties.Resources.CaptionWaveScanGroupFord, Lorvenex.Properties.Resources.CaptionWaveScanFordOrangePeel);

    //Used in the source code
    //NumberRange.Id_WaveScanFordComp
    public static NumberRangeId Id_WaveScanFordComp = new NumberRangeId(1029, "CF Comb FORD", "CF", Lorvenex.Properties.Resources.CaptionWaveScanGroupFord, Lorvenex.Properties.Resources.CaptionWaveScanFordComp, Lorvenex.Properties.Resources.CaptionWaveScanGroupHyundai);

    //Used in the source code
    //NumberRange.Id_WaveScanGMDOI 
    public static NumberRangeId Id_WaveScanGMDOI = new NumberRangeId(1034, "DOI (GM)", "DOI", Lorvenex.Properties.Resources.CaptionWaveScanGroupGM, Lorvenex.Properties.Resources.CaptionWaveScanGMDOI);

    //Used in the source code
    //NumberRange.Id_WaveScanGMRating
    public static NumberRangeId Id_WaveScanGMRating = new NumberRangeId(1004, "Rating", "R", Lorvenex.Properties.Resources.CaptionWaveScanGroupGM, Lorvenex.Properties.Resources.CaptionWaveScanGMRating, Lorvenex.Properties.Resources.CaptionWaveScanGroupChrysler);

    //Used in the source code
    //NumberRange.Id_WaveScanIsuzuGD 
    public static NumberRangeId Id_WaveScanIsuzuGD = new NumberRangeId(1056, "GD ISUZU value", "GD", Lorvenex.Properties.Resources.CaptionWaveScanGroupISUZU, Lorvenex.Properties.Resources.CaptionWaveScanIsuzuGD);

    //Used in the source code
    //NumberRange.Id_WaveScanNissanNID2 
    public static NumberRangeId Id_WaveScanNissanNID2 = new NumberRangeId(1042, "NID Nissan NID2", "NID", Lorvenex.Properties.Resources.CaptionWaveScanGroupNissan, Lorvenex.Properties.Resources.CaptionWaveScanNissanNID2);

    //Used in the source code
    //NumberRange.Id_WaveScanTension 
    public static NumberRangeId Id_WaveScanTension = new NumberRangeId(1003, "Tension", "T", Lorvenex.Properties.Resources.CaptionWaveScanGroupTension, Lorvenex.Properties.Resources.CaptionWaveScanTension);

    //Used in the source code
    //NumberRange.Id_WaveScanTensionMB 
    public static NumberRangeId Id_WaveScanTensionMB = new NumberRangeId(1007, "MB Tension", "M", Lorvenex.Properties.Resources.CaptionWaveScanGroupTension, Lorvenex.Properties.Resources.CaptionWaveScanTensionMB);

    //Used in the source code
    //NumberRange.Id_WaveScanTensionGM 
    public static NumberRangeId Id_WaveScanTensionGM = new NumberRangeId(1008, "GM Tension", "G", Lorvenex.Properties.Resources.CaptionWaveScanGroupTension, Lorvenex.Properties.Resources.CaptionWaveScanTensionGM);

    //Used in the source code
    //NumberRange.Id_WaveScanTensionP 
    public static NumberRangeId Id_WaveScanTensionP = new NumberRangeId(1009, "P Tension", "P", Lorvenex.Properties.Resources.CaptionWaveScanGroupTension, Lorvenex.Properties.Resources.CaptionWaveScanTensionP);

    //Used in the source code
    //NumberRange.Id_WaveScanFiatAppearanceMatrix 
    public static NumberRangeId Id_WaveScanFiatAppearanceMatrix = new NumberRangeId(1065, "Fiat Appearance Matrix", "FAM", Lorvenex.Properties.Resources.CaptionWaveScanGroupFiat, Lorvenex.Properties.Resources.CaptionWaveScanFiatAppearanceMatrix);

    //Used in the source code
    //NumberRange.Id_WaveScanFiatAccuracy 
    public static NumberRangeId Id_WaveScanFiatAccuracy = new NumberRangeId(1066, "Accuracy", "ACY", Lorvenex.Properties.Resources.CaptionWaveScanGroupFiat, Lorvenex.Properties.Resources.CaptionWaveScanFiatAccuracy);

    //Used in the source code
    //NumberRange.Id_WaveScanIXVIVANNote1m 
    public static NumberRangeId Id_WaveScanIXVIVANNote1m = new NumberRangeId(1050, "Note 1m", "N1", Lorvenex.Properties.Resources.CaptionWaveScanGroupIXVIVAN, Lorvenex.Properties.Resources.CaptionWaveScanIXVIVANNote1m);

    //Used in the source code
    //NumberRange.Id_WaveScanIXVIVANNote3m 
    public static NumberRangeId Id_WaveScanIXVIVANNote3m = new NumberRangeId(1051, "Note 3m", "N3", Lorvenex.Properties.Resources.CaptionWaveScanGroupIXVIVAN, Lorvenex.Properties.Resources.CaptionWaveScanIXVIVANNote3m);

    //Used in the source code
    //NumberRange.Id_WaveScanBRATAVIK 
    public static NumberRangeId Id_WaveScanBRATAVIK = new NumberRangeId(1070, "BRATAVIK", "BRATAVIK OP", Lorvenex.Properties.Resources.CaptionWaveScanGroupBRATAVIK, Lorvenex.Properties.Resources.CaptionWaveScanBRATAVIK);

    //Used in the source code
    //NumberRange.Id_WaveScanSBI 
    public static NumberRangeId Id_WaveScanSBI = new NumberRangeId(1080, "SBI", "SBI", Lorvenex.Properties.Resources.CaptionWaveScanGroupPiaggio, Lorvenex.Properties.Resources.CaptionWaveScanSBI);

    //Used in the source code
    //NumberRange.Id_WaveScanPAQ 
    public static NumberRangeId Id_WaveScanPAQ = new NumberRangeId(1081, "PAQ", "PAQ", Lorvenex.Properties.Resources.CaptionWaveScanGroupHyundai, Lorvenex.Properties.Resources.CaptionWaveScanPAQ);

    //Used in the source code
    //NumberRange.Id_WaveScanWcd 
    public static NumberRangeId Id_WaveScanWcd = new NumberRangeId(1082, "Wcd", "Wcd", Lorvenex.Properties.Resources.CaptionWaveScanGroupPiaggio, Lorvenex.Properties.Resources.CaptionWaveScanWcd);

    //Used in the source code
    //NumberRange.Id_WaveScanDuR 
    public static NumberRangeId Id_WaveScanDuR = new NumberRangeId(1083, "du Rescaled", "duR", Lorvenex.Properties.Resources.CaptionWaveScanGroupApple, Lorvenex.Properties.Resources.CaptionWaveScanDuR);

    //Used in the source code
    //NumberRange.Id_WaveScanWaR 
    public static NumberRangeId Id_WaveScanWaR = new NumberRangeId(1084, "Wa Rescaled", "WaR", Lorvenex.Properties.Resources.CaptionWaveScanGroupApple, Lorvenex.Properties.Resources.CaptionWaveScanWaR);

    //Used in the source code
    //NumberRange.Id_WaveScanWbR 
    public static NumberRangeId Id_WaveScanWbR = new NumberRangeId(1085, "Wb Rescaled", "WbR", Lorvenex.Properties.Resources.CaptionWaveScanGroupApple, Lorvenex.Properties.Resources.CaptionWaveScanWbR);

    //Used in the source code
    //NumberRange.Id_WaveScanAPI 
    public static NumberRangeId Id_WaveScanAPI = new NumberRangeId(1086, "Apple Polish Index", "API", Lorvenex.Properties.Resources.CaptionWaveScanGroupApple, Lorvenex.Properties.Resources.CaptionWaveScanAPI);

    //Used in the source code
    //NumberRange.Id_WaveScanFGD 
    public static NumberRangeId Id_WaveScanFGD = new NumberRangeId(1087, "FGD", "FGD", Lorvenex.Properties.Resources.CaptionWaveScanGroupSubaru, Lorvenex.Properties.Resources.CaptionWaveScanFGD);


    //Used in the source code
    //NumberRange.Id_WaveScanTW1 
    public static NumberRangeId Id_WaveScanTW1 = new NumberRangeId(1013, "W1", "W1", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanTW1);

    //Used in the source code
    //NumberRange.Id_WaveScanTW2 
    public static NumberRangeId Id_WaveScanTW2 = new NumberRangeId(1014, "W2", "W2", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanTW2);

    //Used in the source code
    //NumberRange.Id_WaveScanTW3 
    public static NumberRangeId Id_WaveScanTW3 = new NumberRangeId(SpectrumCABP15, "W3", "W3", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanTW3);

    //Used in the source code
    //NumberRange.Id_WaveScanTW4 
    public static NumberRangeId Id_WaveScanTW4 = new NumberRangeId(1016, "W4", "W4", Lorvenex.Properties.Resources.CaptionWaveScanGroupGeneral, Lorvenex.Properties.Resources.CaptionWaveScanTW4);

    //Used in the source code
    //NumberRange.Id_WaveScanTF 
    public static NumberRangeId Id_WaveScanTF = new NumberRangeId(1017, "F", "F", Lorvenex.Properties.Resources.CaptionWaveScanGroupT, Lorvenex.Properties.Resources.CaptionWaveScanTF);

    //Used in the source code
    //NumberRange.Id_WaveScanTG 
    public static NumberRangeId Id_WaveScanTG = new NumberRangeId(1018, "G", "G", Lorvenex.Properties.Resources.CaptionWaveScanGroupT, Lorvenex.Properties.Resources.CaptionWaveScanTG);

    //Used in the source code
    //NumberRange.Id_WaveScanTmH 
    public static NumberRangeId Id_WaveScanTmH = new NumberRangeId(1060, "mH", "mH", Lorvenex.Properties.Resources.CaptionWaveScanGroupMicroT, Lorvenex.Properties.Resources.CaptionWaveScanTmH);

    //Used in the source code
    //NumberRange.Id_WaveScanTmT 
    public static NumberRangeId Id_WaveScanTmT = new NumberRangeId(1061, "mT", "mT", Lorvenex.Properties.Resources.CaptionWaveScanGroupMicroT, Lorvenex.Properties.Resources.CaptionWaveScanTmT);
    #endregion

      // Node ID's from cloudrunner
    #region Spectro2Profiler

    //NumberRange.Id_LorvenexMacDFlop
    public static NumberRangeId Id_LorvenexMacDFlop = new NumberRangeId(ScaleIdDFlop, "Flop", "Flop", "Color Indices", Lorvenex.Properties.Resources.CaptionFlop);
    //NumberRange.Id_Fd
    public static NumberRangeId Id_Fd = new NumberRangeId(ScaleIdFlop, "Flop", "Flop", "Color Indices", Lorvenex.Properties.Resources.CaptionFlop);
    //NumberRange.Id_dLminus15 .. Id_dL110: the dL, da, db, dC, dH block that follows each angle's L, a, b, C, h block
    public static NumberRangeId Id_dLminus15 = new NumberRangeId(1006, "dL-15");
    public static NumberRangeId Id_dL15 = new NumberRangeId(1037, "dL15");
    public static NumberRangeId Id_dL25 = new NumberRangeId(1068, "dL25");
    public static NumberRangeId Id_dL45 = new NumberRangeId(1099, "dL45");
    public static NumberRangeId Id_dL75 = new NumberRangeId(1130, "dL75");
    public static NumberRangeId Id_dL110 = new NumberRangeId(1161, "dL110");

    //NumberRange.Id_LorvenexMacIntEmission
    public static NumberRangeId Id_LorvenexMacIntEmission = new NumberRangeId(ScaleIdIntEmission, "IntEmi", "IntEmi", "Color Indices", Lorvenex.Properties.Resources.CaptionIntEmission);

    //NumberRange.Id_LorvenexMacVciMipa
    public static NumberRangeId Id_LorvenexMacVciMipa = new NumberRangeId(17017, "VCIMIPA", "VCIMIPA", "Color Indices", Lorvenex.Properties.Resources.CaptionVciMipa);

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexA2
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexA10
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexC2
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexC10
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexD502
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexD5010
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexD652
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexD6510
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF22
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF210
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF72
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF710
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF112
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF1110
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF122
    //NumberRange.NumberRange.Id_LorvenexMacMetamerismIndexF1210
    public static NumberRangeId Id_LorvenexMacMetamerismIndexA2 = new NumberRangeId(17018, "MIA_2", "MIA_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " A/2");
    /// <summary>
    /// Ids 17018 to 17033 run in pairs, one for the 2° observer and one for the 10° observer, per
    /// illuminant. The order is A, C, D50, D65, F2, F7, F11, F12.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexA10 = new NumberRangeId(17019, "MIA_10", "MIA_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " A/10");
    /// <summary>
    /// This continues the pairs: C/2 is 17020 and C/10 is 17021.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexC2 = new NumberRangeId(17020, "MIC_2", "MIC_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " C/2");
    /// <summary>
    /// It is the 10° partner of 17020.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexC10 = new NumberRangeId(17021, "MIC_10", "MIC_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " C/10");
    /// <summary>
    /// The D50 pair starts at 17022.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexD502 = new NumberRangeId(17022, "MID50_2", "MID50_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " D50/2");
    /// <summary>
    /// This is the 10° partner of 17022.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexD5010 = new NumberRangeId(17023, "MID50_10", "MID50_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " D50/10");
    /// <summary>
    /// There is no D55 or D75 pair. D65 follows D50 directly at 17024.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexD652 = new NumberRangeId(17024, "MID65_2", "MID65_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " D65/2");
    /// <summary>
    /// This is the 10° partner of 17024.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexD6510 = new NumberRangeId(17025, "MID65_10", "MID65_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " D65/10");
    /// <summary>
    /// The F2 pair starts at 17026. F6 and F8 do not occur in this series.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF22 = new NumberRangeId(17026, "MIF2_2", "MIF2_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F2/2");
    /// <summary>
    /// This is the 10° partner of 17026.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF210 = new NumberRangeId(17027, "MIF2_10", "MIF2_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F2/10");
    /// <summary>
    /// The F7 pair is at 17028/17029.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF72 = new NumberRangeId(17028, "MIF7_2", "MIF7_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F7/2");
    /// <summary>
    /// This is the 10° partner of 17028.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF710 = new NumberRangeId(17029, "MIF7_10", "MIF7_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F7/10");
    /// <summary>
    /// The F11 pair is at 17030/17031.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF112 = new NumberRangeId(17030, "MIF11_2", "MIF11_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F11/2");
    /// <summary>
    /// This is the 10° partner of 17030.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF1110 = new NumberRangeId(17031, "MIF11_10", "MIF11_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F11/10");
    /// <summary>
    /// F12 occurs only here, not in the SpectroGuide spectrum lists.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF122 = new NumberRangeId(17032, "MIF12_2", "MIF12_2", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F12/2");
    /// <summary>
    /// This is the last of the series. A new pair would start at 17034.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacMetamerismIndexF1210 = new NumberRangeId(17033, "MIF12_10", "MIF12_10", "Color Indices", Lorvenex.Properties.Resources.CaptionMI + " F12/10");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthSettings45
    public static NumberRangeId Id_LorvenexMacTintingStrengthSettings45 = new NumberRangeId(9045, "Tinting Strength 45°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthSettings75
    public static NumberRangeId Id_LorvenexMacTintingStrengthSettings75 = new NumberRangeId(9075, "Tinting Strength 75°");

    //Used in the source code
    //NumberRange.Id_SpectroGuideTintingStrengthSettingsD8Spin
    public static NumberRangeId Id_SpectroGuideTintingStrengthSettingsD8Spin = new NumberRangeId(9108, "Tinting Strength d/8Spin");

    //Used in the source code
    //NumberRange.Id_SpectroGuideTintingStrengthSettingsD8Spex 
    public static NumberRangeId Id_SpectroGuideTintingStrengthSettingsD8Spex = new NumberRangeId(9092, "Tinting Strength d/8Spex");

    //Used in the source code
    //NumberRange.Id_SpectroGuideTintingStrengthSettings45To0
    public static NumberRangeId Id_SpectroGuideTintingStrengthSettings45To0 = new NumberRangeId(13500, "Tinting Strength 45/0");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthApparent45
    public static NumberRangeId Id_LorvenexMacTintingStrengthApparent45 = new NumberRangeId(9020, "AppTs45", "AppTs45", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideAPPTS + " 45°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthMaxAbsorption45
    public static NumberRangeId Id_LorvenexMacTintingStrengthMaxAbsorption45 = new NumberRangeId(9021, "TSmax45", "TSmax45", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTSMax + " 45°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthUserWavelength45
    public static NumberRangeId Id_LorvenexMacTintingStrengthUserWavelength45 = new NumberRangeId(9022, "TS45", "TS45", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTS + " 45°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthApparent75
    public static NumberRangeId Id_LorvenexMacTintingStrengthApparent75 = new NumberRangeId(9023, "AppTs75", "AppTs75", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideAPPTS + " 75°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthMaxAbsorption75
    public static NumberRangeId Id_LorvenexMacTintingStrengthMaxAbsorption75 = new NumberRangeId(9024, "TSmax75", "TSmax75", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTSMax + " 75°");

    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacTintingStrengthUserWavelength75
    public static NumberRangeId Id_LorvenexMacTintingStrengthUserWavelength75 = new NumberRangeId(9025, "TS75", "TS75", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTS + " 75°");

    /// <summary>
    /// Ids 3 to 5 are sub-settings of a tinting strength settings entry. They overlap ids in other
    /// tables, such as the color parameter set and sparkle.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacTintingStrengthAdjust = new NumberRangeId(3, "Adjust");

    /// <summary>
    /// Id 4 holds the adjust value that belongs to the Adjust flag above.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacTintingStrengthAdjustValue = new NumberRangeId(4, "Adjust Value");

    /// <summary>
    /// Id 5 matches Id_ColorParameterSet_db and Id_StandardToleranceMethode numerically.
    /// </summary>
    public static NumberRangeId Id_LorvenexMacTintingStrengthWavelength = new NumberRangeId(5, "Wavelength");

    /// <summary>
    /// The leading zeros have no effect. The literals are plain decimal 6 and 7, not octal.
    /// </summary>
    public static NumberRangeId Id_FilmThicknessAllowFailures = new NumberRangeId(006, "AllowedFailures", Lorvenex.Properties.Resources.CaptionFilmThicknessAllowedFailures);
    /// <summary>
    /// Id 7 is next to AllowedFailures. It is not used by any other entry in the tinting strength
    /// region.
    /// </summary>
    public static NumberRangeId Id_FilmThicknessAllowWarnings = new NumberRangeId(007, "AllowedWarnings", Lorvenex.Properties.Resources.CaptionFilmThicknessAllowedWarnings);
    #endregion

    #region WaveScan

    //Used in the source code
    //NumberRange.NumberRange.WaveScanScaleIds
    public static Dictionary<int, NumberRangeId> WaveScanScaleIds
        = new List<NumberRangeId>() 
      { 
        Id_WaveScanLongwave, Id_WaveScanShortwave, Id_WaveScanBalance, Id_WaveScanDorigon, Id_WaveScanDorigonLORVENEX, 
        Id_WaveScanDullness, Id_WaveScanWa,  Id_WaveScanWb, Id_WaveScanWc, Id_WaveScanWd, Id_WaveScanWe, Id_WaveScanChryslerGlossDCA, 
        Id_WaveScanChryslerDoriDCA, Id_WaveScanChryslerOrangePeel, Id_WaveScanChryslerChryslerOverAll, 
        Id_WaveScanFordLuster, Id_WaveScanFordSharpness, Id_WaveScanFordOrangePeel, Id_WaveScanFordComp, 
        Id_WaveScanGMDOI, Id_WaveScanGMRating, Id_WaveScanIsuzuGD, Id_WaveScanNissanNID2, 
        Id_WaveScanTension, Id_WaveScanTensionMB, Id_WaveScanTensionGM, Id_WaveScanTensionP, 
        Id_WaveScanFiatAppearanceMatrix, Id_WaveScanFiatAccuracy, Id_WaveScanIXVIVANNote1m, Id_WaveScanIXVIVANNote3m, 
        Id_WaveScanSBI, Id_WaveScanPAQ, Id_WaveScanWcd, Id_WaveScanDuR, Id_WaveScanWaR, 
        Id_WaveScanWbR, Id_WaveScanAPI, Id_WaveScanFGD, Id_WaveScanBRATAVIK, Id_WaveScanTW1, Id_WaveScanTW2, 
        Id_WaveScanTW3, Id_WaveScanTW4, Id_WaveScanTF, Id_WaveScanTG, Id_WaveScanTmH, Id_WaveScanTmT, 
        Id_WaveScanPT, Id_WaveScanPTW, 
        Id_WaveScanMxW, Id_WaveScanMxA, Id_WaveScanXA2, Id_WaveScanXW2
      }.ToDictionary(id => id.Id, id => id);
    #endregion

    #region MicroGloss

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossGloss20 
    public static NumberRangeId Id_MicroGlossGloss20 = new NumberRangeId(101, "20", "R20", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossGloss20);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossGloss60 
    public static NumberRangeId Id_MicroGlossGloss60 = new NumberRangeId(102, "60", "R60", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossGloss60);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossGloss85 
    public static NumberRangeId Id_MicroGlossGloss85 = new NumberRangeId(103, "85", "R85", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossGloss85);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossGloss45 
    public static NumberRangeId Id_MicroGlossGloss45 = new NumberRangeId(104, "45", "R45", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossGloss45);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossGloss75 
    public static NumberRangeId Id_MicroGlossGloss75 = new NumberRangeId(105, "75", "R75", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossGloss75);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossReflectivity20 
    public static NumberRangeId Id_MicroGlossReflectivity20 = new NumberRangeId(106, "20", "r20", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossReflectivity20);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossReflectivity60 
    public static NumberRangeId Id_MicroGlossReflectivity60 = new NumberRangeId(107, "60", "r60", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossReflectivity60);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossReflectivity85 
    public static NumberRangeId Id_MicroGlossReflectivity85 = new NumberRangeId(108, "85", "r85", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossReflectivity85);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossReflectivity45 
    public static NumberRangeId Id_MicroGlossReflectivity45 = new NumberRangeId(109, "45", "r45", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossReflectivity45);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossReflectivity75 
    public static NumberRangeId Id_MicroGlossReflectivity75 = new NumberRangeId(110, "75", "r75", Lorvenex.Properties.Resources.CaptionMicroGlossGroupGloss, Lorvenex.Properties.Resources.CaptionMicroGlossReflectivity75);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossThicknessMil 
    public static NumberRangeId Id_MicroGlossThicknessMil = new NumberRangeId(111, "mil", "mil", Lorvenex.Properties.Resources.CaptionMicroGlossGroupThickness, Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_MicroGlossThicknessMic 
    public static NumberRangeId Id_MicroGlossThicknessMic = new NumberRangeId(112, "mic", "mic", Lorvenex.Properties.Resources.CaptionMicroGlossGroupThickness, Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessTotalMil 
    public static NumberRangeId Id_FilmThicknessTotalMil = new NumberRangeId(3300, "total_mil", "total_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerTotal, "total " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessTotalMic 
    public static NumberRangeId Id_FilmThicknessTotalMic = new NumberRangeId(3301, "total_mic", "total_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerTotal, "total " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC1Mil 
    public static NumberRangeId Id_FilmThicknessCC1Mil = new NumberRangeId(3302, "CC1_mil", "CC1_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC1Mic 
    public static NumberRangeId Id_FilmThicknessCC1Mic = new NumberRangeId(3303, "CC1_mic", "CC1_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC2Mil
    public static NumberRangeId Id_FilmThicknessCC2Mil = new NumberRangeId(3304, "CC2_mil", "CC2_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC2Mic
    public static NumberRangeId Id_FilmThicknessCC2Mic = new NumberRangeId(3305, "CC2_mic", "CC2_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC3Mil
    public static NumberRangeId Id_FilmThicknessCC3Mil = new NumberRangeId(3306, "CC3_mil", "CC3_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessCC3Mic
    public static NumberRangeId Id_FilmThicknessCC3Mic = new NumberRangeId(3307, "CC3_mic", "CC3_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerClearCoat, "CC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);
    
    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC1Mil
    public static NumberRangeId Id_FilmThicknessBC1Mil = new NumberRangeId(3308, "BC1_mil", "BC1_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC1Mic
    public static NumberRangeId Id_FilmThicknessBC1Mic = new NumberRangeId(3309, "BC1_mic", "BC1_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC2Mil 
    public static NumberRangeId Id_FilmThicknessBC2Mil = new NumberRangeId(3310, "BC2_mil", "BC2_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC2Mic
    public static NumberRangeId Id_FilmThicknessBC2Mic = new NumberRangeId(3311, "BC2_mic", "BC2_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC3Mil
    public static NumberRangeId Id_FilmThicknessBC3Mil = new NumberRangeId(3312, "BC3_mil", "BC3_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessBC3Mic
    public static NumberRangeId Id_FilmThicknessBC3Mic = new NumberRangeId(3313, "BC3_mic", "BC3_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerBaseCoat, "BC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR1Mil
    public static NumberRangeId Id_FilmThicknessPR1Mil = new NumberRangeId(3314, "PR1_mil", "PR1_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR1Mic 
    public static NumberRangeId Id_FilmThicknessPR1Mic = new NumberRangeId(3315, "PR1_mic", "PR1_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR2Mil 
    public static NumberRangeId Id_FilmThicknessPR2Mil = new NumberRangeId(3316, "PR2_mil", "PR2_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR2Mic 
    public static NumberRangeId Id_FilmThicknessPR2Mic = new NumberRangeId(3317, "PR2_mic", "PR2_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR3Mil 
    public static NumberRangeId Id_FilmThicknessPR3Mil = new NumberRangeId(3318, "PR3_mil", "PR3_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessPR3Mic
    public static NumberRangeId Id_FilmThicknessPR3Mic = new NumberRangeId(3319, "PR3_mic", "PR3_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerPrimer, "PR3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);
    
    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC1Mil
    public static NumberRangeId Id_FilmThicknessEC1Mil = new NumberRangeId(3320, "EC1_mil", "EC1_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC1Mic
    public static NumberRangeId Id_FilmThicknessEC1Mic = new NumberRangeId(3321, "EC1_mic", "EC1_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC1 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC2Mil
    public static NumberRangeId Id_FilmThicknessEC2Mil = new NumberRangeId(3322, "EC2_mil", "EC2_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC2Mic
    public static NumberRangeId Id_FilmThicknessEC2Mic = new NumberRangeId(3323, "EC2_mic", "EC2_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC2 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC3Mil
    public static NumberRangeId Id_FilmThicknessEC3Mil = new NumberRangeId(3324, "EC3_mil", "EC3_mil", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMil);

    //Used in the source code
    //NumberRange.NumberRange.Id_FilmThicknessEC3Mic
    public static NumberRangeId Id_FilmThicknessEC3Mic = new NumberRangeId(3325, "EC3_mic", "EC3_mic", Lorvenex.Properties.Resources.CaptionFilmThicknessGroupMultilayerECoat, "EC3 " + Lorvenex.Properties.Resources.CaptionMicroGlossThicknessMic);

    //NumberRange.NumberRange.Id_PeltWaveFormSpectrum (the echo waveform a PELT gauge records with a film thickness measurement)
    public static NumberRangeId Id_PeltWaveFormSpectrum = new NumberRangeId(3326, "PeltWaveForm", "PeltWaveForm");
    
    //Used in the source code
    //NumberRange.NumberRange.FilmThicknessScaleIds
    public static Dictionary<int, NumberRangeId> FilmThicknessScaleIds
      = new List<NumberRangeId>() 
      { 
        Id_FilmThicknessTotalMil, Id_FilmThicknessTotalMic, 
        Id_FilmThicknessCC1Mil, Id_FilmThicknessCC1Mic, Id_FilmThicknessCC2Mil, Id_FilmThicknessCC2Mic, Id_FilmThicknessCC3Mil, Id_FilmThicknessCC3Mic, 
        Id_FilmThicknessBC1Mil, Id_FilmThicknessBC1Mic, Id_FilmThicknessBC2Mil, Id_FilmThicknessBC2Mic, Id_FilmThicknessBC3Mil, Id_FilmThicknessBC3Mic, 
        Id_FilmThicknessPR1Mil, Id_FilmThicknessPR1Mic, Id_FilmThicknessPR2Mil, Id_FilmThicknessPR2Mic, Id_FilmThicknessPR3Mil, Id_FilmThicknessPR3Mic, 
        Id_FilmThicknessEC1Mil, Id_FilmThicknessEC1Mic, Id_FilmThicknessEC2Mil, Id_FilmThicknessEC2Mic, Id_FilmThicknessEC3Mil, Id_FilmThicknessEC3Mic, 
      }.ToDictionary(id => id.Id, id => id);

    //Used in the source code
    //NumberRange.NumberRange.FilmThicknessMicScaleIds
    public static Dictionary<int, NumberRangeId> FilmThicknessMicScaleIds
      = new List<NumberRangeId>() 
      { 
        Id_FilmThicknessTotalMic, Id_FilmThicknessCC1Mic, Id_FilmThicknessCC2Mic, Id_FilmThicknessCC3Mic, 
        Id_FilmThicknessBC1Mic, Id_FilmThicknessBC2Mic, Id_FilmThicknessBC3Mic, 
        Id_FilmThicknessPR1Mic, Id_FilmThicknessPR2Mic, Id_FilmThicknessPR3Mic, 
        Id_FilmThicknessEC1Mic, Id_FilmThicknessEC2Mic, Id_FilmThicknessEC3Mic, 
      }.ToDictionary(id => id.Id, id => id);

    //Used in the source code
    //NumberRange.NumberRange.FilmThicknessMilScaleIds
    public static Dictionary<int, NumberRangeId> FilmThicknessMilScaleIds
      = new List<NumberRangeId>() 
      { 
        Id_FilmThicknessTotalMil, Id_FilmThicknessCC1Mil, Id_FilmThicknessCC2Mil, Id_FilmThicknessCC3Mil, 
        Id_FilmThicknessBC1Mil, Id_FilmThicknessBC2Mil, Id_FilmThicknessBC3Mil, 
        Id_FilmThicknessPR1Mil, Id_FilmThicknessPR2Mil, Id_FilmThicknessPR3Mil, 
        Id_FilmThicknessEC1Mil, Id_FilmThicknessEC2Mil, Id_FilmThicknessEC3Mil, 
      }.ToDictionary(id => id.Id, id => id);

    //Used in the source code
    //NumberRange.NumberRange.MicroGlossScaleIds
    public static Dictionary<int, NumberRangeId> MicroGlossScaleIds
      = new List<NumberRangeId>() 
      { 
        Id_MicroGlossGloss20, Id_MicroGlossGloss60, Id_MicroGlossGloss85, Id_MicroGlossGloss45, Id_MicroGlossGloss75, 
        Id_MicroGlossReflectivity20, Id_MicroGlossReflectivity60, Id_MicroGlossReflectivity85, Id_MicroGlossReflectivity45, Id_MicroGlossReflectivity75, 
        Id_MicroGlossThicknessMil, Id_MicroGlossThicknessMic, 
      }.ToDictionary(id => id.Id, id => id);
    #endregion

    #region SpectroGuide

    //Scales
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleWIE313_73 
    public static NumberRangeId Id_SpectroGuideScaleWIE313_73 = new NumberRangeId(7700, "WIE313-73", "Whiteness Index ASTM E 313-73", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupWhitenessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideWIE313_73);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleWICIE_E313 
    public static NumberRangeId Id_SpectroGuideScaleWICIE_E313 = new NumberRangeId(7701, "WICIE/E313", "Whiteness Index CIE, ASTM E 313-98", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupWhitenessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideWICIE_E313);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleYIE313_73 
    public static NumberRangeId Id_SpectroGuideScaleYIE313_73 = new NumberRangeId(7702, "YIE313-73", "Yellowness Index ASTM E 313-73", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupYellownessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideYIE313_73);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleWIBerger 
    public static NumberRangeId Id_SpectroGuideScaleWIBerger = new NumberRangeId(7703, "WIBerger", "Whiteness Index Berger", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupWhitenessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideWIBerger);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleYICIEE313 
    public static NumberRangeId Id_SpectroGuideScaleYICIEE313 = new NumberRangeId(7704, "YICIE/E313", "Yellowness Index CIE, ASTM E 313-98", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupYellownessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideYICIEE313);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleYID1925 
    public static NumberRangeId Id_SpectroGuideScaleYID1925 = new NumberRangeId(7705, "YID1925", "Yellowness Index ASTM D1925", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupYellownessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideYID1925);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleGS 
    public static NumberRangeId Id_SpectroGuideScaleGS = new NumberRangeId(7706, "GS", "DIN EN ISO 105-A05 grey-scale rating", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupGreyScale, Lorvenex.Properties.Resources.CaptionSpectroGuideGS);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleSSR 
    public static NumberRangeId Id_SpectroGuideScaleSSR = new NumberRangeId(7707, "SSR", "DIN EN ISO 105-A04 staining-scale rating", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupGreyScale, Lorvenex.Properties.Resources.CaptionSpectroGuideSSR);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleMy 
    public static NumberRangeId Id_SpectroGuideScaleMy = new NumberRangeId(7708, "My", "Carbon Blackness [My]", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupJetness, Lorvenex.Properties.Resources.CaptionSpectroGuideMy);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleMc 
    public static NumberRangeId Id_SpectroGuideScaleMc = new NumberRangeId(7709, "Mc", "Jetness [Mc]", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupJetness, Lorvenex.Properties.Resources.CaptionSpectroGuideMc);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleDM 
    public static NumberRangeId Id_SpectroGuideScaleDM = new NumberRangeId(7710, "dM", "Undertone [dM]", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupJetness, Lorvenex.Properties.Resources.CaptionSpectroGuideDM);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleMIIllObs 
    public static NumberRangeId Id_SpectroGuideScaleMIIllObs = new NumberRangeId(7711, "MI Ill/Obs", "MI Ill/Obs", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupMetamerism, Lorvenex.Properties.Resources.CaptionSpectroGuideMIIllObs);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleOpacity 
    public static NumberRangeId Id_SpectroGuideScaleOpacity = new NumberRangeId(7712, "Opacity", "Opacity", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupOpacity, Lorvenex.Properties.Resources.CaptionSpectroGuideOpacity);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleAPPTS 
    public static NumberRangeId Id_SpectroGuideScaleAPPTS = new NumberRangeId(7713, "APPTS", "APPTS", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideAPPTS);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleTSMax
    public static NumberRangeId Id_SpectroGuideScaleTSMax = new NumberRangeId(7714, "TSMax", "TSMax", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTSMax);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleTS 
    public static NumberRangeId Id_SpectroGuideScaleTS = new NumberRangeId(7715, "TS", "TS", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupTS, Lorvenex.Properties.Resources.CaptionSpectroGuideTS);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleWITextil 
    public static NumberRangeId Id_SpectroGuideScaleWITextil = new NumberRangeId(7716, "WI Textil", "Whiteness Index Textile", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupWhitenessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideWITextil);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleWIPapier 
    public static NumberRangeId Id_SpectroGuideScaleWIPapier = new NumberRangeId(7717, "WI Papier", "Whiteness Index Paper", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupWhitenessIndex, Lorvenex.Properties.Resources.CaptionSpectroGuideWIPapier);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideGloss60 
    public static NumberRangeId Id_SpectroGuideGloss60 = new NumberRangeId(102, "d60", "dR60", Lorvenex.Properties.Resources.CaptionSpectroGuideGloss60, Lorvenex.Properties.Resources.CaptionSpectroGuideGloss60);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideDGloss60 
    public static NumberRangeId Id_SpectroGuideDGloss60 = new NumberRangeId(114, "d60", "dR60", Lorvenex.Properties.Resources.CaptionSpectroGuidedGloss60, Lorvenex.Properties.Resources.CaptionSpectroGuidedGloss60);

    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleGroupD8Spin 
    public static NumberRangeId Id_SpectroGuideScaleGroupD8Spin = new NumberRangeId(108, null, "d/8, spin", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupD8Spin);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleGroupD8Spex 
    public static NumberRangeId Id_SpectroGuideScaleGroupD8Spex = new NumberRangeId(ScaleIdBYKmacTempC, null, "d/8, spex", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupD8Spex);

    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideScaleGroupDir45To0 
    public static NumberRangeId Id_SpectroGuideScaleGroupDir45To0 = new NumberRangeId(4500, null, "45/0", Lorvenex.Properties.Resources.CaptionSpectroGuideGroupScaleGroupDir45To0);

    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideGlossScaleGroupTolerance 
    public static NumberRangeId Id_SpectroGuideGlossScaleGroupTolerance = new NumberRangeId(4, null, "Tol", "Tolerance");
    //Used in the source code
    //NumberRange.NumberRange.Id_LorvenexMacColorIndexScaleGroupTolerance 
    public static NumberRangeId Id_LorvenexMacColorIndexScaleGroupTolerance = new NumberRangeId(13998, null, "Tol", "Tolerance");
    //Used in the source code
    //NumberRange.NumberRange.Id_SpectroGuideAppearanceScaleGroupTolerance 
    public static NumberRangeId Id_SpectroGuideAppearanceScaleGroupTolerance = new NumberRangeId(13999, null, "Tol", "Tolerance");

    //Appearance
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceNumberOfCells 
    public static NumberRangeId Id_AppearanceNumberOfCells = new NumberRangeId(13000, "NumberOfCells", "NumberOfCells", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceNumberOfCells, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanCellSize 
    public static NumberRangeId Id_AppearanceMeanCellSize = new NumberRangeId(13001, "MeanCellSize", "MeanCellSize", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceMeanCellSize, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanCellAmplitude 
    public static NumberRangeId Id_AppearanceMeanCellAmplitude = new NumberRangeId(13002, "MeanCellAmplitude", "MeanCellAmplitude", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceMeanCellAmplitude, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanReflectivity 
    public static NumberRangeId Id_AppearanceMeanReflectivity = new NumberRangeId(13003, "MeanReflectivity", "MeanReflectivity", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceMeanReflectivity, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumIndicatrix);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceReflectivityContrast 
    public static NumberRangeId Id_AppearanceReflectivityContrast = new NumberRangeId(13004, "ReflectivityContrast", "ReflectivityContrast", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceReflectivityContrast, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumIndicatrix);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceReflectivityHills 
    public static NumberRangeId Id_AppearanceReflectivityHills = new NumberRangeId(13005, "ReflectivityHills", "ReflectivityHills", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceReflectivityHills);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceReflectivityValleys 
    public static NumberRangeId Id_AppearanceReflectivityValleys = new NumberRangeId(13006, "ReflectivityValleys", "ReflectivityValleys", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceReflectivityValleys);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanHillSize 
    public static NumberRangeId Id_AppearanceMeanHillSize = new NumberRangeId(13007, "MeanHillSize", "MeanHillSize", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceMeanHillSize);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceFillFactor 
    public static NumberRangeId Id_AppearanceFillFactor = new NumberRangeId(13008, "FillFactor", "FillFactor", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, Lorvenex.Properties.Resources.CaptionAppearanceFillFactor);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanPeakDistance 
    public static NumberRangeId Id_AppearanceMeanPeakDistance = new NumberRangeId(13009, "MeanPeakDistance", "MeanPeakDistance", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, Lorvenex.Properties.Resources.CaptionAppearanceMeanPeakDistance);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMeanLocalAmplitude 
    public static NumberRangeId Id_AppearanceMeanLocalAmplitude = new NumberRangeId(13010, "MeanLocalAmplitude", "MeanLocalAmplitude", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, Lorvenex.Properties.Resources.CaptionAppearanceMeanLocalAmplitude);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceMicroReflectivityContrast 
    public static NumberRangeId Id_AppearanceMicroReflectivityContrast = new NumberRangeId(13011, "MicroReflectivityContrast", "MicroReflectivityContrast", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, Lorvenex.Properties.Resources.CaptionAppearanceMicroReflectivityContrast);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceIndicatrixContrast 
    public static NumberRangeId Id_AppearanceIndicatrixContrast = new NumberRangeId(13012, "IndicatrixContrast", "IndicatrixContrast", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumIndicatrix, Lorvenex.Properties.Resources.CaptionAppearanceIndicatrixContrast);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceLargestCellSize 
    public static NumberRangeId Id_AppearanceLargestCellSize = new NumberRangeId(13013, "LargestCellSize", "LargestCellSize", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint, Lorvenex.Properties.Resources.CaptionAppearanceLargestCellSize);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceSmallestCellSize 
    public static NumberRangeId Id_AppearanceSmallestCellSize = new NumberRangeId(13014, "SmallestCellSize", "SmallestCellSize", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint, Lorvenex.Properties.Resources.CaptionAppearanceSmallestCellSize);
    //Used in the source code
    //NumberRange.NumberRange.Id_AppearanceCellSizeDispsersion 
    public static NumberRangeId Id_AppearanceCellSizeDispsersion = new NumberRangeId(13015, "CellSizeDispersion", "CellSizeDispersion", Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint, Lorvenex.Properties.Resources.CaptionAppearanceCellSizeDispersion);

    //Used in the source code
    //NumberRange.NumberRange.SpectroGuideScaleIds
    public static Dictionary<int, NumberRangeId> SpectroGuideScaleIds
        = new List<NumberRangeId>() { 
      Id_SpectroGuideScaleWIE313_73, Id_SpectroGuideScaleWICIE_E313, Id_SpectroGuideScaleYIE313_73, 
      Id_SpectroGuideScaleWIBerger, Id_SpectroGuideScaleYICIEE313, Id_SpectroGuideScaleYID1925, 
      Id_SpectroGuideScaleGS, Id_SpectroGuideScaleSSR, 
      Id_SpectroGuideScaleMy, Id_SpectroGuideScaleMc, Id_SpectroGuideScaleDM, Id_SpectroGuideScaleMIIllObs, 
      Id_SpectroGuideScaleOpacity, Id_SpectroGuideScaleAPPTS, Id_SpectroGuideScaleTSMax, Id_SpectroGuideScaleTS, 
      Id_SpectroGuideScaleWITextil, Id_SpectroGuideScaleWIPapier
      }.ToDictionary(id => id.Id, id => id);
    #endregion

    #region HazeGard

    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeASTMC 
    public static NumberRangeId Id_HazeGardHazeASTMC = new NumberRangeId(15000, "ASTM-C H", "ASTMCH", Lorvenex.Properties.Resources.LabelHazeGardASTMD1003, Lorvenex.Properties.Resources.CaptionHazeGardHazeASTMC);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeASTMCProperty 
    public static NumberRangeId Id_HazeGardHazeASTMCProperty = new NumberRangeId(1, "H", "H", Lorvenex.Properties.Resources.LabelHazeGardIlluminantC, Lorvenex.Properties.Resources.LabelHazeGardHaze);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceASTMC 
    public static NumberRangeId Id_HazeGardTransmittanceASTMC = new NumberRangeId(15001, "ASTM-C T", "ASTMCT", Lorvenex.Properties.Resources.LabelHazeGardASTMD1003, Lorvenex.Properties.Resources.CaptionHazeGardTransmittanceASTMC);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceASTMCProperty 
    public static NumberRangeId Id_HazeGardTransmittanceASTMCProperty = new NumberRangeId(1, "T", "T", Lorvenex.Properties.Resources.LabelHazeGardIlluminantC, Lorvenex.Properties.Resources.LabelHazeGardTransmittance);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeASTMA 
    public static NumberRangeId Id_HazeGardHazeASTMA = new NumberRangeId(15002, "ASTM-A H", "ASTMAH", Lorvenex.Properties.Resources.LabelHazeGardASTMD1003, Lorvenex.Properties.Resources.CaptionHazeGardHazeASTMA);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeASTMAProperty 
    public static NumberRangeId Id_HazeGardHazeASTMAProperty = new NumberRangeId(1, "H", "H", Lorvenex.Properties.Resources.LabelHazeGardIlluminantA, Lorvenex.Properties.Resources.LabelHazeGardHaze);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceASTMA 
    public static NumberRangeId Id_HazeGardTransmittanceASTMA = new NumberRangeId(15003, "ASTM-A T", "ASTMAT", Lorvenex.Properties.Resources.LabelHazeGardASTMD1003, Lorvenex.Properties.Resources.CaptionHazeGardTransmittanceASTMA);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceASTMAProperty 
    public static NumberRangeId Id_HazeGardTransmittanceASTMAProperty = new NumberRangeId(1, "T", "T", Lorvenex.Properties.Resources.LabelHazeGardIlluminantA, Lorvenex.Properties.Resources.LabelHazeGardTransmittance);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeISO 
    public static NumberRangeId Id_HazeGardHazeISO = new NumberRangeId(15004, "ISO H", "ISOH", Lorvenex.Properties.Resources.LabelHazeGardISO13468, Lorvenex.Properties.Resources.CaptionHazeGardHazeISO);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardHazeISOProperty 
    public static NumberRangeId Id_HazeGardHazeISOProperty = new NumberRangeId(1, "H", "H", null, Lorvenex.Properties.Resources.LabelHazeGardHaze);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceISO 
    public static NumberRangeId Id_HazeGardTransmittanceISO = new NumberRangeId(15005, "ISO T", "ISOT", Lorvenex.Properties.Resources.LabelHazeGardISO14782, Lorvenex.Properties.Resources.CaptionHazeGardTransmittanceISO);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardTransmittanceISOProperty 
    public static NumberRangeId Id_HazeGardTransmittanceISOProperty = new NumberRangeId(1, "T", "T", null, Lorvenex.Properties.Resources.LabelHazeGardTransmittance);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardClarity 
    public static NumberRangeId Id_HazeGardClarity = new NumberRangeId(15006, "Clarity", Lorvenex.Properties.Resources.LabelHazeGardClarity, Lorvenex.Properties.Resources.LabelHazeGardLORVENEX, Lorvenex.Properties.Resources.CaptionHazeGardClarity);
    //Used in the source code
    //NumberRange.NumberRange.Id_HazeGardClarityProperty 
    public static NumberRangeId Id_HazeGardClarityProperty = new NumberRangeId(1, "C", "C", null, Lorvenex.Properties.Resources.LabelHazeGardClarity);
    #endregion

    #region ColorParameterSet
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dE 
    public static NumberRangeId Id_ColorParameterSet_dE = new NumberRangeId(2, "dE", Lorvenex.Properties.Resources.CaptionColorParameterSet_dE);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dL 
    public static NumberRangeId Id_ColorParameterSet_dL = new NumberRangeId(3, "dL", Lorvenex.Properties.Resources.CaptionColorParameterSet_dL);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_da 
    public static NumberRangeId Id_ColorParameterSet_da = new NumberRangeId(4, "da", Lorvenex.Properties.Resources.CaptionColorParameterSet_da);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_db 
    public static NumberRangeId Id_ColorParameterSet_db = new NumberRangeId(5, "db", Lorvenex.Properties.Resources.CaptionColorParameterSet_db);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dC 
    public static NumberRangeId Id_ColorParameterSet_dC = new NumberRangeId(6, "dC", Lorvenex.Properties.Resources.CaptionColorParameterSet_dC);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dH 
    public static NumberRangeId Id_ColorParameterSet_dH = new NumberRangeId(7, "dH", Lorvenex.Properties.Resources.CaptionColorParameterSet_dH);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_SFactorPercentage 
    public static NumberRangeId Id_ColorParameterSet_SFactorPercentage = new NumberRangeId(8, "SFactorPercentage", Lorvenex.Properties.Resources.CaptionSFactorPercentage);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_Sigma 
    public static NumberRangeId Id_ColorParameterSet_Sigma = new NumberRangeId(9, "Sigma");
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_StdError 
    public static NumberRangeId Id_ColorParameterSet_StdError = new NumberRangeId(10, "StdError", Lorvenex.Properties.Resources.CaptionColorParameterSetStdError);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_RotationAngle 
    public static NumberRangeId Id_ColorParameterSet_RotationAngle = new NumberRangeId(11, "RotationAngle", Lorvenex.Properties.Resources.CaptionRotationAngle);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_Coo 
    public static NumberRangeId Id_ColorParameterSet_Coo = new NumberRangeId(12, "Coo", "kCop");
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_Loo 
    public static NumberRangeId Id_ColorParameterSet_Loo = new NumberRangeId(13, "Loo", "kLop");
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dx 
    public static NumberRangeId Id_ColorParameterSet_dx = new NumberRangeId(14, "dx", Lorvenex.Properties.Resources.CaptionColorParameterSet_dx);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dy 
    public static NumberRangeId Id_ColorParameterSet_dy = new NumberRangeId(15, "dy", Lorvenex.Properties.Resources.CaptionColorParameterSet_dy);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dX 
    public static NumberRangeId Id_ColorParameterSet_dX = new NumberRangeId(16, "dX", Lorvenex.Properties.Resources.CaptionColorParameterSet_dCapitalX);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dY 
    public static NumberRangeId Id_ColorParameterSet_dY = new NumberRangeId(17, "dY", Lorvenex.Properties.Resources.CaptionColorParameterSet_dCapitalY);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_dZ 
    public static NumberRangeId Id_ColorParameterSet_dZ = new NumberRangeId(18, "dZ", Lorvenex.Properties.Resources.CaptionColorParameterSet_dCapitalZ);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_XYZSigma 
    public static NumberRangeId Id_ColorParameterSet_XYZSigma = new NumberRangeId(19, "XYZSigma");

    //Used in the source code
    //NumberRange.NumberRange.Id_ColorParameterSet_DirectWarningMode  = 20;
    public static NumberRangeId Id_ColorParameterSet_DirectWarningMode = new NumberRangeId(20, "DirectAbsoluteMode");
    #endregion

    #region Standard
    //Used in the source code
    //NumberRange.NumberRange.Id_AutoCalcSFactors 
    public static NumberRangeId Id_AutoCalcSFactors = new NumberRangeId(10000, "AutoCalcSFactors", Lorvenex.Properties.Resources.CaptionAutoCalcSFactors);
    //Used in the source code
    //NumberRange.NumberRange.Id_AutoCalcSFactorsSource 
    public static NumberRangeId Id_AutoCalcSFactorsSource = new NumberRangeId(10001, "AutoCalcSFactorsSource");
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardStatisticDisplay 
    public static NumberRangeId Id_StandardStatisticDisplay = new NumberRangeId(0, "Statistic Display", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardCount_measure_std 
    public static NumberRangeId Id_StandardCount_measure_std = new NumberRangeId(1, "Count measure std", Lorvenex.Properties.Resources.CaptionStandardCountMeasureStd);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardCount_measure 
    public static NumberRangeId Id_StandardCount_measure = new NumberRangeId(2, "Count measure", Lorvenex.Properties.Resources.CaptionStandardCountMeasure);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSMC 
    public static NumberRangeId Id_StandardSMC = new NumberRangeId(3, "SMC", Lorvenex.Properties.Resources.CaptionStandardSMC);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTempControl 
    public static NumberRangeId Id_StandardTempControl = new NumberRangeId(4, "Temp Control", Lorvenex.Properties.Resources.CaptionStandardTempControl);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardToleranceMethode 
    public static NumberRangeId Id_StandardToleranceMethode = new NumberRangeId(5, "ToleranceMethode");
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardIllObs 
    public static NumberRangeId Id_StandardIllObs = new NumberRangeId(6, "Ill / Obs", Lorvenex.Properties.Resources.CaptionStandardIllObs);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTempAlarm_Min 
    public static NumberRangeId Id_StandardTempAlarm_Min = new NumberRangeId(15, "Temp Alarm min", Lorvenex.Properties.Resources.CaptionStandardTempAlarmMin);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTempAlarm_Max 
    public static NumberRangeId Id_StandardTempAlarm_Max = new NumberRangeId(16, "Temp Alarm max", Lorvenex.Properties.Resources.CaptionStandardTempAlarmMax);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardFlop 
    public static NumberRangeId Id_StandardFlop = new NumberRangeId(948, "Flop", Lorvenex.Properties.Resources.CaptionStandardFlop);
    //Used in the source code
    //NumberRange.NumberRange.Id_Standarddmax 
    public static NumberRangeId Id_Standarddmax = new NumberRangeId(949, "dmax", Lorvenex.Properties.Resources.CaptionStandarddmax);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSubToleranceMethode 
    public static NumberRangeId Id_StandardSubToleranceMethode = new NumberRangeId(950, "SubToleranceMethode");
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardFluoroLimitControl 
    public static NumberRangeId Id_StandardFluoroLimitControl = new NumberRangeId(27, "Fluoro Limit Control", Lorvenex.Properties.Resources.CaptionStandardFluoroLimitControl);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardFluoroLimit 
    public static NumberRangeId Id_StandardFluoroLimit = new NumberRangeId(28, "Fluoro Limit", Lorvenex.Properties.Resources.CaptionStandardFluoroLimit);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardMeasureMode 
    public static NumberRangeId Id_StandardMeasureMode = new NumberRangeId(30, "MeasureMode", Lorvenex.Properties.Resources.CaptionStandardMeasureMode);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardCountMeasureHaze 
    public static NumberRangeId Id_StandardCountMeasureHaze = new NumberRangeId(31, "Count measure", Lorvenex.Properties.Resources.CaptionStandardCountMeasure);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardMicroGlossScaleGlossUnit 
    public static NumberRangeId Id_StandardMicroGlossScaleGlossUnit = new NumberRangeId(32, "Scale Gloss Unit", Lorvenex.Properties.Resources.CaptionStandardMicroGlossScaleGlossUnit);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardMicroGlossScaleThicknessUnit
    public static NumberRangeId Id_StandardMicroGlossScaleThicknessUnit = new NumberRangeId(33, "Scale Thickness Unit", Lorvenex.Properties.Resources.CaptionStandardMicroGlossScaleThicknessUnit);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardCountMeasureMicroGloss
    public static NumberRangeId Id_StandardCountMeasureMicroGloss = new NumberRangeId(34, "Count measure", Lorvenex.Properties.Resources.CaptionStandardCountMeasure);
    //Used in the source code
    //NumberRange.NumberRange.Id_SingleToleranceMicroGloss
    public static NumberRangeId Id_SingleToleranceMicroGloss = new NumberRangeId(35, "Single Tolerance", Lorvenex.Properties.Resources.CaptionSingleTolerance);
    //Used in the source code
    //NumberRange.NumberRange.Id_ViewWeighted
    public static NumberRangeId Id_ViewWeighted = new NumberRangeId(36, "View Weighted", Lorvenex.Properties.Resources.CaptionViewWeighted);

    //Used in the source code
    //NumberRange.NumberRange.Id_UvCutOnly
    public static NumberRangeId Id_UvCutOnly = new NumberRangeId(37, "UvCutOnly", Lorvenex.Properties.Resources.CaptionUvCutOnly);

    //Used in the source code
    //NumberRange.NumberRange.Id_ColorSpaceLab
    public static NumberRangeId Id_ColorSpaceLab = new NumberRangeId(38, "ColorSpaceLab", Lorvenex.Properties.Resources.CaptionColorSpaceLab);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorSpaceLch
    public static NumberRangeId Id_ColorSpaceLch = new NumberRangeId(39, "ColorSpaceLch", Lorvenex.Properties.Resources.CaptionColorSpaceLch);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorSpaceXyz
    public static NumberRangeId Id_ColorSpaceXyz = new NumberRangeId(40, "ColorSpaceXyz", Lorvenex.Properties.Resources.CaptionColorSpaceXyz);
    //Used in the source code
    //NumberRange.NumberRange.Id_ColorSpaceXyy
    public static NumberRangeId Id_ColorSpaceXyy = new NumberRangeId(41, "ColorSpaceXyy", Lorvenex.Properties.Resources.CaptionColorSpaceXyy);

    // MultiIllObsTest
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTrippleIllObs1 
    public static NumberRangeId Id_StandardTrippleIllObs1 = new NumberRangeId(42, "Illuminant1", Lorvenex.Properties.Resources.CaptionStandardTrippleIllObs1);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTrippleIllObs2 
    public static NumberRangeId Id_StandardTrippleIllObs2 = new NumberRangeId(43, "Illuminant2", Lorvenex.Properties.Resources.CaptionStandardTrippleIllObs2);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardTrippleIllObs3 
    public static NumberRangeId Id_StandardTrippleIllObs3 = new NumberRangeId(44, "Illuminant3", Lorvenex.Properties.Resources.CaptionStandardTrippleIllObs3);

    //Used in the source code
    //NumberRange.NumberRange.Id_IllObs1PassFail 
    public static NumberRangeId Id_IllObs1PassFail = new NumberRangeId(45, "IlluminantPassFail1", Lorvenex.Properties.Resources.CaptionPassFail);
    //Used in the source code
    //NumberRange.NumberRange.Id_IllObs2PassFail 
    public static NumberRangeId Id_IllObs2PassFail = new NumberRangeId(46, "IlluminantPassFail2", Lorvenex.Properties.Resources.CaptionPassFail);
    //Used in the source code
    //NumberRange.NumberRange.Id_IllObs3PassFail 
    public static NumberRangeId Id_IllObs3PassFail = new NumberRangeId(47, "IlluminantPassFail3", Lorvenex.Properties.Resources.CaptionPassFail);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdditionalStatisticDisplay2 
    public static NumberRangeId Id_StandardAdditionalStatisticDisplay2 = new NumberRangeId(48, "Statistic Display 2", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdditionalStatisticDisplay3 
    public static NumberRangeId Id_StandardAdditionalStatisticDisplay3 = new NumberRangeId(49, "Statistic Display 3", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);
    //Used in the source code
    //NumberRange.NumberRange.Id_SpinSpexSelection 
    public static NumberRangeId Id_SpinSpexSelection = new NumberRangeId(50, "SpinSpexSelection", Lorvenex.Properties.Resources.SpinSpexSelection);
    //Used in the source code
    //NumberRange.NumberRange.Id_Is45To0Standard 
    public static NumberRangeId Id_Is45To0Standard = new NumberRangeId(51, "Is45To0Standard", Lorvenex.Properties.Resources.SpinSpexSelection);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardFluoroLimitAlarm 
    public static NumberRangeId Id_StandardFluoroLimitAlarm = new NumberRangeId(52, "Fluoro Limit Alarm", Lorvenex.Properties.Resources.CaptionStandardFluoroLimitAlarm);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardDeWithoutFluoroLimitEnabled 
    public static NumberRangeId Id_StandardDeWithoutFluoroLimitEnabled = new NumberRangeId(53, "dEZero", Lorvenex.Properties.Resources.CaptionStandardDeWithoutFluoroLimitEnabled);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardDeWithoutFluoroLimitPassFail 
    public static NumberRangeId Id_StandardDeWithoutFluoroLimitPassFail = new NumberRangeId(54, "dEZeroPassFail", Lorvenex.Properties.Resources.CaptionStandardDeWithoutFluoroLimitPassFail);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardDeWithoutFluoroLimit 
    public static NumberRangeId Id_StandardDeWithoutFluoroLimit = new NumberRangeId(55, "deZero Limit", Lorvenex.Properties.Resources.CaptionStandardDeWithoutFluoroLimit);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardFluoroLimitPassFail 
    public static NumberRangeId Id_StandardFluoroLimitPassFail = new NumberRangeId(56, "Fluoro Limit Pass Fail", Lorvenex.Properties.Resources.CaptionStandardFluoroLimitPassFail);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardIsOvermeasureAllowed 
    public static NumberRangeId Id_StandardIsOvermeasureAllowed = new NumberRangeId(57, "IsOverMeasureAllowed", Lorvenex.Properties.Resources.CaptionIsOvermeasureAllowed);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerAppearanceMethod 
    public static NumberRangeId Id_StandardSpectro2ProfilerAppearanceMethod = new NumberRangeId(58, "Spectro2ProfilerAppearanceMethod", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerAppearanceMethod);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerSave2D3DImages 
    public static NumberRangeId Id_StandardSpectro2ProfilerSave2D3DImages = new NumberRangeId(59, "Save2D3DImages", Lorvenex.Properties.Resources.Save2D3DImages);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardWaveScanCountMeasure 
    public static NumberRangeId Id_StandardWaveScanCountMeasure = new NumberRangeId(60, "Count measure", Lorvenex.Properties.Resources.CaptionStandardCountMeasure);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardWaveScanSMC 
    public static NumberRangeId Id_StandardWaveScanSMC = new NumberRangeId(61, "SMC", Lorvenex.Properties.Resources.CaptionStandardSMC);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardWaveScanStatisticDisplay 
    public static NumberRangeId Id_StandardWaveScanStatisticDisplay = new NumberRangeId(62, "Statistic Display", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardWaveScanAdditionalStatisticDisplay2 
    public static NumberRangeId Id_StandardWaveScanAdditionalStatisticDisplay2 = new NumberRangeId(63, "Statistic Display 2", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardWaveScanAdditionalStatisticDisplay3 
    public static NumberRangeId Id_StandardWaveScanAdditionalStatisticDisplay3 = new NumberRangeId(64, "Statistic Display 3", Lorvenex.Properties.Resources.CaptionStandardStatisticDisplay);




    // For migrations the start number 15000 is fix and can not be changed
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerIsReflectivityEnabled 
    public static NumberRangeId Id_StandardSpectro2ProfilerIsReflectivityEnabled = new NumberRangeId(15000, "IsReflectivityEnabled", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerIsReflectivityEnabled);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerIsTopographyEnabled 
    public static NumberRangeId Id_StandardSpectro2ProfilerIsTopographyEnabled = new NumberRangeId(15001, "IsTopographyEnabled", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerIsTopographyEnabled);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerFilterOffset 
    public static NumberRangeId Id_StandardSpectro2ProfilerFilterOffset = new NumberRangeId(15002, "FilterOffset", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerFilterOffset);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerPlateauOffset 
    public static NumberRangeId Id_StandardSpectro2ProfilerPlateauOffset = new NumberRangeId(15003, "PlateauOffset", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerPlateauOffset);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerReflectivityContrastThreshold 
    public static NumberRangeId Id_StandardSpectro2ProfilerReflectivityContrastThreshold = new NumberRangeId(15004, "ReflectivityContrastThreshold", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerReflectivityContrastThreshold);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerHillSizeThreshold 
    public static NumberRangeId Id_StandardSpectro2ProfilerHillSizeThreshold = new NumberRangeId(15005, "HillSizeThreshold", Lorvenex.Properties.Resources.CaptionSpectro2ProfilerHillSizeThreshold);
    
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSpectro2ProfilerMasterImageSource 
    public static NumberRangeId Id_StandardSpectro2ProfilerMasterImageSource = new NumberRangeId(15007, "MasterImageSource", Lorvenex.Properties.Resources.CaptionMasterImageSource);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardSolidColorDeviceStatisticDisplay 
    public static NumberRangeId Id_StandardSolidColorDeviceStatisticDisplay = new NumberRangeId(15008, "DeviceStatisticsDisplay", Lorvenex.Properties.Resources.CaptionDeviceStatisticDisplayEnum);

    // 100xx for migration don't change id numbers
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardPassword 
    public static NumberRangeId Id_StandardPassword = new NumberRangeId(10020, "Password", Lorvenex.Properties.Resources.CaptionStandardPassword);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardCurvature 
    public static NumberRangeId Id_StandardCurvature = new NumberRangeId(10050, "Curvature", Lorvenex.Properties.Resources.CaptionStandardCurvature);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardScanLength 
    public static NumberRangeId Id_StandardScanLength = new NumberRangeId(10051, "ScanLength", Lorvenex.Properties.Resources.CaptionStandardScanLength);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedInterrupt 
    public static NumberRangeId Id_StandardAdvancedInterrupt = new NumberRangeId(10030, "Interrupt", Lorvenex.Properties.Resources.CaptionStandardAdvancedInterrupt);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedInputId 
    public static NumberRangeId Id_StandardAdvancedInputId = new NumberRangeId(10031, "InputId", Lorvenex.Properties.Resources.CaptionStandardAdvancedInputId);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedInputComment 
    public static NumberRangeId Id_StandardAdvancedInputComment = new NumberRangeId(10032, "InputComment", Lorvenex.Properties.Resources.CaptionStandardAdvancedInputComment);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedTestSerieProtected 
    public static NumberRangeId Id_StandardAdvancedTestSerieProtected = new NumberRangeId(10033, "TestSerieProtected", Lorvenex.Properties.Resources.CaptionStandardAdvancedTestSerieProtected);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedPlausibilityControl 
    public static NumberRangeId Id_StandardAdvancedPlausibilityControl = new NumberRangeId(10034, "Plausibility Control", Lorvenex.Properties.Resources.CaptionStandardAdvancedPlausibilityControl);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedCorrection 
    public static NumberRangeId Id_StandardAdvancedCorrection = new NumberRangeId(10035, "Correction", Lorvenex.Properties.Resources.CaptionStandardAdvancedCorrection);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle15 
    public static NumberRangeId Id_StandardAdvancedCloudRunnerScaleAngle15 = new NumberRangeId(10036, "Angle15", Lorvenex.Properties.Resources.CaptionStandardAdvancedCloudRunnerScaleAngle15);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle45 
    public static NumberRangeId Id_StandardAdvancedCloudRunnerScaleAngle45 = new NumberRangeId(10037, "Angle45", Lorvenex.Properties.Resources.CaptionStandardAdvancedCloudRunnerScaleAngle45);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle60 
    public static NumberRangeId Id_StandardAdvancedCloudRunnerScaleAngle60 = new NumberRangeId(10038, "Angle60", Lorvenex.Properties.Resources.CaptionStandardAdvancedCloudRunnerScaleAngle60);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedStdError 
    public static NumberRangeId Id_StandardAdvancedStdError = new NumberRangeId(10039, "StdError", Lorvenex.Properties.Resources.CaptionColorParameterSetStdError);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedMicroGlossScaleAngle20 
    public static NumberRangeId Id_StandardAdvancedMicroGlossScaleAngle20 = new NumberRangeId(10040, "Angle20", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossScaleAngle20);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedMicroGlossScaleAngle60 
    public static NumberRangeId Id_StandardAdvancedMicroGlossScaleAngle60 = new NumberRangeId(10041, "Angle60", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossScaleAngle60);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedMicroGlossScaleAngle85 
    public static NumberRangeId Id_StandardAdvancedMicroGlossScaleAngle85 = new NumberRangeId(10042, "Angle85", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossScaleAngle85);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedMicroGlossThicknessFe 
    public static NumberRangeId Id_StandardAdvancedMicroGlossThicknessFe = new NumberRangeId(10043, "ThicknessFe", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossThicknessFe);
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedMicroGlossThicknessNfe 
    public static NumberRangeId Id_StandardAdvancedMicroGlossThicknessNfe = new NumberRangeId(10044, "ThicknessNfe", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossThicknessNfe);

    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedSpectroGuideLabColorSystem 
    public static NumberRangeId Id_StandardAdvancedSpectroGuideLabColorSystem = new NumberRangeId(10045, "Lab Color System", "Lab Color System");
    //Used in the source code
    //NumberRange.NumberRange.Id_StandardAdvancedSpectroGuideCameraPreview 
    public static NumberRangeId Id_StandardAdvancedSpectroGuideCameraPreview = new NumberRangeId(10046, "CameraPreview", Lorvenex.Properties.Resources.CaptionStandardAdvancedSpectroGuideCameraPreview);

    #endregion

    #region Measure
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureParameter1 
    public static NumberRangeId Id_MeasureParameter1 = new NumberRangeId(1, "Parameter1");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureParameter2 
    public static NumberRangeId Id_MeasureParameter2 = new NumberRangeId(2, "Parameter2");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureParameter3 
    public static NumberRangeId Id_MeasureParameter3 = new NumberRangeId(3, "Parameter3");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureParameter4 
    public static NumberRangeId Id_MeasureParameter4 = new NumberRangeId(4, "Parameter4");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureParameter5 
    public static NumberRangeId Id_MeasureParameter5 = new NumberRangeId(5, "Parameter5");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureCountMeasure 
    public static NumberRangeId Id_MeasureCountMeasure = new NumberRangeId(6, "CountMeasure");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureScanLength 
    public static NumberRangeId Id_MeasureScanLength = new NumberRangeId(7, "ScanLength");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureSMC 
    public static NumberRangeId Id_MeasureSMC = new NumberRangeId(8, "SMC");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureTemperatureControl 
    public static NumberRangeId Id_MeasureTemperatureControl = new NumberRangeId(9, "TemperatureControl");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureTempAlarmMin 
    public static NumberRangeId Id_MeasureTempAlarmMin = new NumberRangeId(10, "TempAlarmMin");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureTempAlarmMax 
    public static NumberRangeId Id_MeasureTempAlarmMax = new NumberRangeId(11, "TempAlarmMax");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureFluoroLimit 
    public static NumberRangeId Id_MeasureFluoroLimit = new NumberRangeId(12, "FluoroLimit");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureFluoroLimitControl 
    public static NumberRangeId Id_MeasureFluoroLimitControl = new NumberRangeId(13, "FluoroLimitControl");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureCurvature 
    public static NumberRangeId Id_MeasureCurvature = new NumberRangeId(14, "Curvature");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureIllObs 
    public static NumberRangeId Id_MeasureIllObs = new NumberRangeId(14, "IllObs");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureDeviceSerialNumber 
    public static NumberRangeId Id_MeasureDeviceSerialNumber = new NumberRangeId(15, "DeviceSerialNumber");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureSources 
    public static NumberRangeId Id_MeasureSources = new NumberRangeId(16, "MeasureSources");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureSource 
    public static NumberRangeId Id_MeasureSource = new NumberRangeId(17, "MeasureSource");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasurementsForSample 
    public static NumberRangeId Id_MeasurementsForSample = new NumberRangeId(18, "MeasurementsForSample");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureColorGroup 
    public static NumberRangeId Id_MeasureColorGroup = new NumberRangeId(19, "MeasureColorGroup");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureSeriesIsOpacitySeries 
    public static NumberRangeId Id_MeasureSeriesIsOpacitySeries = new NumberRangeId(129900, "OpacitySeries");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureValueToleranceGroup 
    public static NumberRangeId Id_MeasureValueToleranceGroup = new NumberRangeId(1, null);
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureValueForceCompensated 
    public static NumberRangeId Id_MeasureValueForceCompensated = new NumberRangeId(75000, "ForceCompensated");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureValueTargetDeviceGroupId 
    public static NumberRangeId Id_MeasureValueTargetDeviceGroupId = new NumberRangeId(75001, "TargetDeviceGroupId");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureValueBlackOpacityReference 
    public static NumberRangeId Id_MeasureValueBlackOpacityReference = new NumberRangeId(75002, "OpacityMeasureBlackReference");
    //Used in the source code
    //NumberRange.NumberRange.Id_MeasureValueAppearanceFile 
    public static NumberRangeId Id_MeasureValueAppearanceFile = new NumberRangeId(75003, "AppearanceFile");
    //NumberRange.NumberRange.Id_MeasureValueSpectrumShiftFlag 
    public static NumberRangeId Id_MeasureValueSpectrumShiftFlag = new NumberRangeId(75004, "SpectrumShiftFlag");
    //NumberRange.NumberRange.Id_AppearanceMethod 
    public static NumberRangeId Id_AppearanceMethod = new NumberRangeId(75005, "AppearanceMethod");
    //NumberRange.NumberRange.Id_SampleCurvature (the CurvatureEnum user type)
    public static NumberRangeId Id_SampleCurvature = new NumberRangeId(3406, "Curvature");
    //NumberRange.NumberRange.Id_ColorGroup (the ColorGroupEnum user type)
    public static NumberRangeId Id_ColorGroup = new NumberRangeId(3407, "ColorGroup");
    #endregion

    #region CheckZone
    //Used in the source code
    //NumberRange.NumberRange.Id_CheckZonePanelMatch 
    public static NumberRangeId Id_CheckZonePanelMatch = new NumberRangeId(10070, Lorvenex.Properties.Resources.CaptionPanelMatch);
    //Used in the source code
    //NumberRange.NumberRange.Id_CheckZoneGroup 
    public static NumberRangeId Id_CheckZoneGroup = new NumberRangeId(10071, "Group");
    //Used in the source code
    //NumberRange.NumberRange.Id_CheckZoneSchemaPosition 
    public static NumberRangeId Id_CheckZoneSchemaPosition = new NumberRangeId(10072, "SchemaPosition");
    //Used in the source code
    //NumberRange.NumberRange.Id_CheckZoneSchemaAngle 
    public static NumberRangeId Id_CheckZoneSchemaAngle = new NumberRangeId(10073, "SchemaAngle");
    #endregion

    /* Don't confuse this with dimensions 
   * I used those to represent principal ToolCatIds such as 
   * Model, Paintline, Serialnumber, ..
   */
    
    #region NumberRange - Organizer    
    //Used in the source code
    //NumberRange.Id_OrganizerParameter1
    public static NumberRangeId Id_OrganizerParameter1 = new NumberRangeId(11, null);
    //Used in the source code
    //NumberRange.Id_OrganizerParameter2
    public static NumberRangeId Id_OrganizerParameter2 = new NumberRangeId(12, "Standards");
    //Used in the source code
    //NumberRange.Id_OrganizerParameter3
    public static NumberRangeId Id_OrganizerParameter3 = new NumberRangeId(13, null);
    //Used in the source code
    //NumberRange.Id_OrganizerParameter4
    public static NumberRangeId Id_OrganizerParameter4 = new NumberRangeId(14, null);
    //Used in the source code
    //NumberRange.Id_OrganizerParameter5
    public static NumberRangeId Id_OrganizerParameter5 = new NumberRangeId(15, null);
    //Used in the source code
    //NumberRange.Id_OrganizerDevices
    public static NumberRangeId Id_OrganizerDevices = new NumberRangeId(2, "Devices");
    //Used in the source code
    //NumberRange.Id_OrganizerDeviceFamilyDrawingSchema
    public static NumberRangeId Id_OrganizerDeviceFamilyDrawingSchema = new NumberRangeId(10080, "DrawingSchema", "Schema");
    //Used in the source code
    //NumberRange.Id_OrganizerMicroGlossScaleThicknessMode
    public static NumberRangeId Id_OrganizerMicroGlossScaleThicknessMode = new NumberRangeId(10081, "ScaleThicknessMode", Lorvenex.Properties.Resources.CaptionStandardAdvancedMicroGlossThicknessMode);
    #endregion

    #region NumberRange - AnalysisFilter
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorIndividual
    public static NumberRangeId Id_AnalysisPropertyDescriptorIndividual = new NumberRangeId(6540, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorParameter1
    public static NumberRangeId Id_AnalysisPropertyDescriptorParameter1 = new NumberRangeId(6541, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorStandard
    public static NumberRangeId Id_AnalysisPropertyDescriptorStandard = new NumberRangeId(6542, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorParameter3
    public static NumberRangeId Id_AnalysisPropertyDescriptorParameter3 = new NumberRangeId(6543, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorParameter4
    public static NumberRangeId Id_AnalysisPropertyDescriptorParameter4 = new NumberRangeId(6544, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorParameter5
    public static NumberRangeId Id_AnalysisPropertyDescriptorParameter5 = new NumberRangeId(6545, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorCheckzone
    public static NumberRangeId Id_AnalysisPropertyDescriptorCheckzone = new NumberRangeId(6546, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorScale
    public static NumberRangeId Id_AnalysisPropertyDescriptorScale = new NumberRangeId(6547, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorDay
    public static NumberRangeId Id_AnalysisPropertyDescriptorDay = new NumberRangeId(6548, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorWeek
    public static NumberRangeId Id_AnalysisPropertyDescriptorWeek = new NumberRangeId(6549, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorMonth
    public static NumberRangeId Id_AnalysisPropertyDescriptorMonth = new NumberRangeId(6550, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorMeasureDate
    public static NumberRangeId Id_AnalysisPropertyDescriptorMeasureDate = new NumberRangeId(6551, null);
    //Used in the source code
    //NumberRange.Id_AnalysisPropertyDescriptorYear
    public static NumberRangeId Id_AnalysisPropertyDescriptorYear = new NumberRangeId(6552, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterRows
    public static NumberRangeId Id_AnalysisFilterRows = new NumberRangeId(6571, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterColumns
    public static NumberRangeId Id_AnalysisFilterColumns = new NumberRangeId(6572, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterData
    public static NumberRangeId Id_AnalysisFilterData = new NumberRangeId(6573, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateDeltaFrom
    public static NumberRangeId Id_AnalysisFilterDateDeltaFrom = new NumberRangeId(6574, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateDeltaTo
    public static NumberRangeId Id_AnalysisFilterDateDeltaTo = new NumberRangeId(6575, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateBegin
    public static NumberRangeId Id_AnalysisFilterDateBegin = new NumberRangeId(6576, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateEnd
    public static NumberRangeId Id_AnalysisFilterDateEnd = new NumberRangeId(6577, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterSkipEmptyRows
    public static NumberRangeId Id_AnalysisFilterSkipEmptyRows = new NumberRangeId(6578, null);
    //Used in the source code
    //NumberRange.Id_AnalysisFilterSkipEmptyColumns
    public static NumberRangeId Id_AnalysisFilterSkipEmptyColumns = new NumberRangeId(6579, null);

    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateLatestN
    public static NumberRangeId Id_AnalysisFilterDateLatestN = new NumberRangeId(6580, null);

    //Used in the source code
    //NumberRange.Id_AnalysisFilterDateDeltaFromInHours
    public static NumberRangeId Id_AnalysisFilterDateDeltaFromInHours = new NumberRangeId(6581, null);

    //NumberRange.Id_AnalysisFilterSearchString
    public static NumberRangeId Id_AnalysisFilterSearchString = new NumberRangeId(6582, "SearchString");
    #endregion

    #region NumberRange DrawingSchema

    //Used in the source code
    //NumberRange.DrawingSchemaNoGraphicId
    public static Guid DrawingSchemaNoGraphicId = new Guid("{80CBD7A7-70D4-4858-9500-F34C953FEFD2}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaVanId
    public static Guid DrawingSchemaVanId = new Guid("{4CDB4784-B5FA-4E9A-BDB9-E4F0E8433B84}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaSportSedanId
    public static Guid DrawingSchemaSportSedanId = new Guid("{59E37F67-806E-4300-B189-C2326E1BF64C}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaCompactId
    public static Guid DrawingSchemaCompactId = new Guid("{7EA15EA2-3124-43B2-B956-3DFC7B3D4340}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaTruckId
    public static Guid DrawingSchemaTruckId = new Guid("{E19B87D5-3342-4D03-ACAC-0E5B5D8B70E5}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaBumperId
    public static Guid DrawingSchemaBumperId = new Guid("{77076F6A-0FD5-4D03-A71B-B657A73E9F2E}");

    //Used in the source code
    //NumberRange.DrawingSchemaSedanId
    public static Guid DrawingSchemaSedanId = new Guid("{604AC440-A179-4437-8FB0-0B41EA8E807C}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaPickupId
    public static Guid DrawingSchemaPickupId = new Guid("{54453F27-75C1-464B-BC8E-71FD7D307256}");

    //Used in the source code
    //NumberRange.DrawingSchemaConvertibleId
    public static Guid DrawingSchemaConvertibleId = new Guid("{B19CD841-140E-4FF5-ADA4-ACE5F686FCBD}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaSuvId
    public static Guid DrawingSchemaSuvId = new Guid("{D2DB0544-EB1C-4416-9F7D-1057B2CB873D}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaStationWagonId
    public static Guid DrawingSchemaStationWagonId = new Guid("{0EC722C1-19EE-4679-8767-6B2B118BD6D4}");

    //Used in the source code
    //NumberRange.DrawingSchemaPanelId
    public static Guid DrawingSchemaPanelId = new Guid("{D2F28603-D9B8-48FC-8E98-3B05D6EA6612}");
        
    //Used in the source code
    //NumberRange.DrawingSchemaDictionary
    public static Dictionary<string, Guid> DrawingSchemaDictionary = new Dictionary<string, Guid>
    {
        {"No Graphic", DrawingSchemaNoGraphicId},
        {"Van", DrawingSchemaVanId},
        {"Sport Sedan", DrawingSchemaSportSedanId},
        {"Compact", DrawingSchemaCompactId},
        {"Truck", DrawingSchemaTruckId},
        {"Bumper", DrawingSchemaBumperId},              
        {"Sedan", DrawingSchemaSedanId},
        {"Pickup", DrawingSchemaPickupId},
        {"Convertible", DrawingSchemaConvertibleId},
        {"SUV", DrawingSchemaSuvId},
        {"Station Wagon", DrawingSchemaStationWagonId},
        {"Panel", DrawingSchemaPanelId}
    };


    #endregion

    /// <summary>
    /// The Guids and sigma defaults are set here, not in initializers. The static field
    /// initializers above run first in textual order, so every NumberRangeId already exists when
    /// this runs.
    /// </summary>
    static NumberRange()
    {
      // These properties have public setters, so any caller can replace them after this runs. The
      // values here are only the starting values.
      GuidIndividualGroup = new Guid("7755988C-6D2E-4EA6-86D7-A8A57C35A196");
      GuidCatalogModel = new Guid("9EA2E8E7-A956-48E8-A13D-156E8DB08DFF");
      GuidCatalogPaintline = new Guid("FBFD4359-0395-48DF-A0FD-680CBAFA6850");
      GuidCatalogComment = new Guid("85D0CFB0-C03A-44C3-99AA-AF861CA4FEF9");
      GuidCatalogSerialNo = new Guid("650F5413-F142-4216-994A-30DB876A6236");

      // Each sigma value is copied into SigmaValue as a float. Changing SigmaLab later would leave
      // the list holding the old number, but the private setter means only this constructor
      // assigns it.
      SigmaLab = 1f;
      SigmaLCH = 0f;
      SigmaValues = new List<SigmaValue>();
      // List order is Lab first, then LCH, pairing Lab with 1 and LCH with 0. Callers that look up
      // by index depend on this order.
      SigmaValues.Add(new SigmaValue("Lab", SigmaLab));
      SigmaValues.Add(new SigmaValue("LCH", SigmaLCH));

      SigmaxyY = 1f;
      SigmaXYZ = 0f;
      XYZSigmaValues = new List<SigmaValue>();
      // Same order convention as SigmaValues: xyY is 1 and XYZ is 0.
      XYZSigmaValues.Add(new SigmaValue("xyY", SigmaxyY));
      XYZSigmaValues.Add(new SigmaValue("XYZ", SigmaXYZ));
    }


    #region Device Catalog

    /// <summary>
    /// Retrieves the Guid of the 'Scale' measurement group in the device catalog
    /// </summary>
    public static Guid FakeScaleCatalogId
    {
      // A new Guid is built on every call. It compares equal by value, so this only costs an
      // allocation.
      get
      {
        return new Guid("{02223784-BAFA-4178-9DCE-5B474B9C12E2}");
      }
    }

    /// <summary>
    /// Guid of Catalog Category Individual Group
    /// </summary>
    public static Guid GuidIndividualGroup { get; set; }

    /// <summary>
    /// Guid of Catalog Category Model
    /// </summary>
    public static Guid GuidCatalogModel { get; set; }

    /// <summary>
    /// Guid of Catalog Category Paintline
    /// </summary>
    public static Guid GuidCatalogPaintline { get; set; }

    /// <summary>
    /// Guid of Catalog Category Comment
    /// </summary>
    public static Guid GuidCatalogComment { get; set; }

    /// <summary>
    /// Guid of Catalog Category Serial Number
    /// </summary>
    public static Guid GuidCatalogSerialNo { get; set; }

    /// <summary>
    /// GUID der Device-Standard.
    /// </summary>
    public static Guid GuidDefaultDeviceStandard
    {
      // Built on each get like FakeScaleCatalogId. Compare by value, not by reference.
      get
      {
        return new Guid("846ec484-b222-420f-b835-4a4a819f2666");
      }
    }
    #endregion

    #region Signma Colorspaces
    /// <summary>
    /// Default-Sigma für Lab-/XYZ-Berechnung
    /// </summary>
    public static float SigmaLab { get; private set; }

    /// <summary>
    /// Default-Sigma für LCH-Berechnung
    /// </summary>
    public static float SigmaLCH { get; private set; }

    /// <summary>
    /// Gibt die Sigma-Werte für LAB-/LCH-Berechnungen zurück.
    /// </summary>
    /// <value>The sigma values.</value>
    public static List<NumberRange.SigmaValue> SigmaValues { get; private set; }

    /// <summary>
    /// Default-Sigma für xyy-Berechnung
    /// </summary>
    public static float SigmaxyY { get; private set; }

    /// <summary>
    /// Default-Sigma für XYZ-Berechnung
    /// </summary>
    public static float SigmaXYZ { get; private set; }

    /// <summary>
    /// Gibt die Sigma-Werte für xyy-/XYZ-Berechnungen zurück.
    /// </summary>
    /// <value>The xyY XYZ sigma values.</value>
    public static List<NumberRange.SigmaValue> XYZSigmaValues { get; private set; }
    #endregion

    /// <summary>
    /// Maximum length of tag catalog name in database.
    /// </summary>
    public static int MaxLengthTagCatalogName { get { return 30; } }

    /// <summary>
    /// Maximum length of tag catalog value name in database.
    /// </summary>
    public static int MaxLengthTagCatalogValueName { get { return 30; } }

    /// <summary>
    /// Maximum length of tag catalog value name in project file.
    /// </summary>
    public static int MaxLengthTagCatalogValueNameNonDb { get { return 50; } }

    /// <summary>
    /// Maximum count for result set on laboratory project file.
    /// </summary>
    public static int MaxDataLimitLabProject { get { return 10000; } }

    /// <summary>
    /// Maximum length of Standard in database.
    /// </summary>
    public static int MaxLengthStandardName { get { return 30; } }

    /// <summary>
    /// Maximum length of checkzonegroup.
    /// </summary>
    public static int MaxLengthCheckZoneGroupName { get { return 30; } }

    /// <summary>
    /// Maximum length of checkzonesetting.
    /// </summary>
    public static int MaxLengthCheckZoneSettingName { get { return 20; } }

    /// <summary>
    /// Maximum length of DeviceCheckZone.
    /// </summary>
    public static int MaxLengthDeviceCheckZoneName { get { return 63; } }

    /// <summary>
    /// Maximum length of MeasureValue in database.
    /// </summary>
    public static int MaxLengthMeasureValueName { get { return 100; } }


    /// <summary>
    /// Maximum length of MeasureSeries in database.
    /// </summary>
    public static int MaxLengthMeasureSeriesName { get { return 30; } }

    /// <summary>
    /// Maximum length of the OrganizerName
    /// </summary>
    public static int MaxLengthOrganizerName { get { return 30; } }

    /// <summary>
    /// Maximum of loaded MeasureSeries in Lab
    /// </summary>
    public static int MaxLoadedMeasureSeriesInLab { get { return 2000; } }

    /// <summary>
    /// Maximum count of printable items in a scorecard.
    /// Switch canvas rendering to bitmap rendering for more items.
    /// </summary>
    public static int MaxPrintableItemsInScorecard { get { return 750; } }

    /// <summary>
    /// Maximum count of printable items in a trend.
    /// </summary>
     public static int MaxPrintableItemsInTrend { get { return 1000; } }

    /// <summary>
    /// Maximum count of printable items in a trend comparison.
    /// </summary>
     public static int MaxPrintableItemsInTrendComparison { get { return 1000; } }

    /// <summary>
    /// Maximum count of "Parameter1" values to be shown in organizer.
    /// </summary>
    public static int MaxParam1ValuesInOrganizer { get { return 50; } }

    /// <summary>
    /// Maximum count of "Parameter3" values to be shown in organizer.
    /// </summary>
    public static int MaxParam3ValuesInOrganizer { get { return 20; } }

    /// <summary>
    /// Maximum count for standards to be shown in organizer.
    /// </summary>
    public static int MaxStandardsInOrganizer { get { return 300; } }

    /// <summary>
    /// Maximum count of Parameter4 values to be shown in organizer.
    /// </summary>
    public static int MaxParam4ValuesInOrganizer { get { return 20; } }

    /// <summary>
    /// Maximum count of CheckZones to be shown in organizer.
    /// </summary>
    public static int MaxCheckzonesInOrganizer { get { return 100; } }

    /// <summary>
    /// Maximum count of CheckZones to be shown in the film thickness organizer.
    /// </summary>
    public static int MaxCheckzonesInFilmThicknessOrganizer { get { return 200; } }

    /// <summary>
    /// Maximum count of Blocks to be shown in organizer.
    /// </summary>
    public static int MaxBlocksInOrganizer { get { return 20; } }

    /// <summary>
    /// Max standard count for bykmac
    /// </summary>
    public static int MaxStandardsOnLorvenexMac { get { return 600; } }

    /// <summary>
    /// Max measurement limit for SpectroGuide
    /// </summary>
    public static int SpectroGuideMeasurementLimit { get { return 20; } }

    /// <summary>
    /// Max measurement limit for Spectro2Profiler
    /// </summary>
    public static int Spectro2ProfilerMeasurementLimit { get { return 20; } }

    /// <summary>
    /// Maximum length of CheckzoneNameSolidColor
    /// </summary>
    public static int MaxLengthOnlineModeCheckzoneNameSolidColor { get { return 63; } }


    /// <summary>
    /// Methode zum prüfen ob ein Floatwert eine NaN, (Not a Number) ist.
    /// </summary>
    /// <param name="value">Der Wert der geprüft werden soll.</param>
    /// <returns>True, wenn der Wert NaN ist, ansonsten false.</returns>
    public static bool IsFloatNull(float value)
    {
      // FloatNull is NaN, and NaN never equals itself. This is why a comparison such as value ==
      // FloatNull is always false and this check must be used instead.
      return Single.IsNaN(value);
    }

    /// <summary>
    /// Methode zum prüfen ob ein Floatwert eine NaN, (Not a Number) ist.
    /// </summary>
    /// <param name="value">Der Wert der geprüft werden soll.</param>
    /// <returns>True, wenn der Wert NaN ist, ansonsten false.</returns>
    public static bool IsFloatNull(float? value)
    {
      // A missing value (null) does not count as FloatNull. Only a present NaN returns true, so a
      // caller that also needs null must test HasValue itself.
      if (!value.HasValue)
      {
        return false;
      }
      return Single.IsNaN(value.Value);
    }

    /// <summary>
    /// This method checks if the ScaleValue refers to a raw device scale (i.e. an untransformed, direct device reading).
    /// </summary>
    /// <param name="value">The ScaleValue whose scale id is to be checked.</param>
    /// <returns>True, if the scale is a raw device scale, otherwise false.</returns>
    public static bool IsRawDeviceScale(ScaleValue value)
    {
      // A null value, or one without an id, is reported as not raw instead of throwing.
      if (value == null || !value.Id.HasValue)
      {
        return false;
      }

      return IsRawDeviceScale(value.Id.Value);
    }

    /// <summary>
    /// This method checks if the scale id refers to a raw device scale (i.e. an untransformed, direct device reading).
    /// </summary>
    /// <param name="id">The scale id to be checked.</param>
    /// <returns>True, if the scale is a raw device scale, otherwise false.</returns>
    public static bool IsRawDeviceScale(int id)
    {
      // Both the Trafo scale ids (1767 to 1773) and the untransformed sparkle and graininess ids
      // are counted as raw here. A new raw scale must be added to this list, or it is treated as
      // derived.
      switch (id)
      {
        case ScaleIdBYKmacTempC:
        case ScaleIdBYKmacTempF:
        case ScaleIdSparkleArea15:
        case ScaleIdSparkleArea45:
        case ScaleIdSparkleArea75:
        case ScaleIdGraininess:
        case ScaleIdSparkleInt15:
        case ScaleIdSparkleInt45:
        case ScaleIdSparkleInt75:
        case ScaleIdSparkleGrade15:
        case ScaleIdSparkleGrade45:
        case ScaleIdSparkleGrade75:
        case ScaleIdCorrSpec:
        case ScaleIdTrafoSparkleArea15:
        case ScaleIdTrafoSparkleArea45:
        case ScaleIdTrafoSparkleArea75:
        case ScaleIdTrafoSparkleInt15:
        case ScaleIdTrafoSparkleInt45:
        case ScaleIdTrafoSparkleInt75:
        case ScaleIdTrafoGraininess:
          return true;

        default:
          return false;
      }
    }
    /// <summary>
    /// Correlates C3F color angle to array index for sigma and standard compensation data
    /// </summary>
    /// <param name="angle">The angle.</param>
    /// <returns></returns>
    /// <exception cref="System.IndexOutOfRangeException">angle</exception>
    public static Int32 ColorAngleToIndex(Int32 angle)
    {
      // The indices follow the order of SpectrumIndices, 0 to 5. Any angle not among the six
      // spectrum angles throws, including 60.
      switch (angle)
      {
        case SpectrumN15:
          return 0;
        case SpectrumP15:
          return 1;
        case SpectrumP25:
          return 2;
        case SpectrumP45:
          return 3;
        case SpectrumP75:
          return 4;
        case SpectrumP110:
          return 5;
        default:
          throw new IndexOutOfRangeException("angle");
      }

    }
    /// <summary>
    /// Inverse of array index for sigma and standard compensation data to C3F color angle
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    /// <exception cref="System.IndexOutOfRangeException">index</exception>
    public static Int32 ColorIndexToAngle(Int32 index)
    {
      // Exact inverse of ColorAngleToIndex. Both switches must change together if an angle is
      // added, or arrays sized by these indices will misalign.
      switch (index)
      {
        case 0:
          return SpectrumN15;
        case 1:
          return SpectrumP15;
        case 2:
          return SpectrumP25;
        case 3:
          return SpectrumP45;
        case 4:
          return SpectrumP75;
        case 5:
          return SpectrumP110;
        default:
          throw new IndexOutOfRangeException("index");
      }
    }
    /// <summary>
    /// Converts the angle setting to the matching color angle value.
    /// Only settings configured as view geometry are valid.
    /// </summary>
    /// <param name="angle">The angle setting.</param>
    /// <returns>The bmac file based index</returns>
    public static Int32 AngleToValue(ScaleAngle angle)
    {
      // The spin angles return the same values as their standard angles, so this mapping cannot be
      // reversed. Standard60 returns 60, which has no SpectrumP constant and which
      // ColorAngleToIndex rejects with an exception.
      switch (angle)
      {
        case ScaleAngle.StandardNm15:
          return SpectrumN15;
        case ScaleAngle.Standard15:
          return SpectrumP15;
        case ScaleAngle.Standard25:
          return SpectrumP25;
        case ScaleAngle.Standard45:
          return SpectrumP45;
        case ScaleAngle.Standard60:
          return 60;
        case ScaleAngle.Standard75:
          return SpectrumP75;
        case ScaleAngle.Standard110:
          return SpectrumP110;
        case ScaleAngle.SpinStandard15:
          return SpectrumP15;
        case ScaleAngle.SpinStandard45:
          return SpectrumP45;
        case ScaleAngle.SpinStandard75:
          return SpectrumP75;
        default:
          throw new ArgumentOutOfRangeException("angle", angle, null);
      }

    }


    /// <summary>
    /// Gets the led spectrum identifier.
    /// </summary>
    /// <param name="ledId">The led id.</param>
    /// <param name="scaleAngle">The scale angle.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// ledId
    /// or
    /// ledId
    /// or
    /// scaleAngle
    /// </exception>
    public static NumberRangeId GetLedSpectrum(int ledId, ScaleAngle scaleAngle)
    {
      // Spin and spex share one set of LED ids (for example LED 1 is 360 in both). Only the 45/0
      // geometry has its own set, which is the spin/spex id plus 5000 (360 becomes 5360).
      if (scaleAngle == ScaleAngle.SpinSpectrumEmission || scaleAngle == ScaleAngle.SpexSpectrumEmission)
      {
        switch (ledId)
        {
          case 1: return Id_SpectroGuideSpectrumLed1SpinSpex;
          case 2: return Id_SpectroGuideSpectrumLed2SpinSpex;
          case 3: return Id_SpectroGuideSpectrumLed3SpinSpex;
          case 4: return Id_SpectroGuideSpectrumLed4SpinSpex;
          case 5: return Id_SpectroGuideSpectrumLed5SpinSpex;
          case 6: return Id_SpectroGuideSpectrumLed6SpinSpex;
          case 7: return Id_SpectroGuideSpectrumLed7SpinSpex;
          case 8: return Id_SpectroGuideSpectrumLed8SpinSpex;
          case 9: return Id_SpectroGuideSpectrumLed9SpinSpex;
          case 10: return Id_SpectroGuideSpectrumLed10SpinSpex;
          case 11: return Id_SpectroGuideSpectrumLed11SpinSpex;
          case 12: return Id_SpectroGuideSpectrumLed12SpinSpex;
          default:
            // Only LED numbers 1 to 12 are valid. The number is 1-based, not an index into
            // Id_SpectroGuideSpectrumsLedSpinSpex.
            throw new ArgumentOutOfRangeException("ledId", ledId, null);
        }
      }
      if (scaleAngle == ScaleAngle.DirSpectrumEmission)
      {
        switch (ledId)
        {
          case 1: return Id_SpectroGuideSpectrumLed1Dir45To0;
          case 2: return Id_SpectroGuideSpectrumLed2Dir45To0;
          case 3: return Id_SpectroGuideSpectrumLed3Dir45To0;
          case 4: return Id_SpectroGuideSpectrumLed4Dir45To0;
          case 5: return Id_SpectroGuideSpectrumLed5Dir45To0;
          case 6: return Id_SpectroGuideSpectrumLed6Dir45To0;
          case 7: return Id_SpectroGuideSpectrumLed7Dir45To0;
          case 8: return Id_SpectroGuideSpectrumLed8Dir45To0;
          case 9: return Id_SpectroGuideSpectrumLed9Dir45To0;
          case 10: return Id_SpectroGuideSpectrumLed10Dir45To0;
          case 11: return Id_SpectroGuideSpectrumLed11Dir45To0;
          case 12: return Id_SpectroGuideSpectrumLed12Dir45To0;
          default:
            throw new ArgumentOutOfRangeException("ledId", ledId, null);
        }
      }
      // Any scale angle other than the three emission angles is rejected here, including the
      // intensity angles.
      throw new ArgumentOutOfRangeException("scaleAngle", scaleAngle, null);
    }

    /// <summary>
    /// Gets zero spectrum scale equianty according to scaleAngle.
    /// </summary>
    /// <param name="angle">The scale angle id.</param>
    /// <returns>The zero spectrum scale identifier.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public static NumberRangeId GetZeroSpectroGuideSpectrumId(ScaleAngle angle)
    {
      // Each geometry has one zero spectrum id, whether emission or intensity is asked for. Any
      // other angle, including the viewing angles, throws.
      switch (angle)
      {
        case ScaleAngle.SpinSpectrumEmission:
        case ScaleAngle.SpinSpectrumIntensity:
          return Id_SpectroGuideSpectrumSpinZero;
        case ScaleAngle.SpexSpectrumEmission:
        case ScaleAngle.SpexSpectrumIntensity:
          return Id_SpectroGuideSpectrumSpexZero;
        case ScaleAngle.DirSpectrumEmission:
        case ScaleAngle.DirSpectrumIntensity:
          return Id_SpectroGuideSpectrumDir45To0Zero;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets the spectrum scale equianty according to ill obs and scaleAngle; SpectroGuide only.
    /// </summary>
    /// <param name="illObs">The usertype for Ill/Obs.</param>
    /// <param name="angle">The scale angle id.</param>
    /// <returns>The spectrum scale identifier.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public static NumberRangeId GetSpectroGuideSpectrumId(UserTypeValue illObs, ScaleAngle angle)
    {
      // Returns the emission spectrum id for the given illuminant and geometry. Spin ids run from
      // 3000, spex from 3100 and 45/0 from 3200, each in the order A, C, D50, D55, D65, D75, F2,
      // F6, F7, F8, F10, F11, U30, Lorvenex1-3, UserDefined1-3.
      switch (angle)
      {
        case ScaleAngle.SpinSpectrumEmission:
          // The 2° and 10° observer variants of one illuminant map to the same spectrum id, so the
          // observer never changes the result here.
          if (illObs == IllObsEnum.A_2 || illObs == IllObsEnum.A_10)
            return Id_SpectroGuideSpectrumASpin;
          if (illObs == IllObsEnum.C_2 || illObs == IllObsEnum.C_10)
            return Id_SpectroGuideSpectrumCSpin;
          if (illObs == IllObsEnum.D50_2 || illObs == IllObsEnum.D50_10)
            return Id_SpectroGuideSpectrumD50Spin;
          if (illObs == IllObsEnum.D55_2 || illObs == IllObsEnum.D55_10)
            return Id_SpectroGuideSpectrumD55Spin;
          if (illObs == IllObsEnum.D65_2 || illObs == IllObsEnum.D65_10)
            return Id_SpectroGuideSpectrumD65Spin;
          if (illObs == IllObsEnum.D75_2 || illObs == IllObsEnum.D75_10)
            return Id_SpectroGuideSpectrumD75Spin;
          if (illObs == IllObsEnum.F2_2 || illObs == IllObsEnum.F2_10)
            return Id_SpectroGuideSpectrumF2Spin;
          if (illObs == IllObsEnum.F6_2 || illObs == IllObsEnum.F6_10)
            return Id_SpectroGuideSpectrumF6Spin;
          if (illObs == IllObsEnum.F7_2 || illObs == IllObsEnum.F7_10)
            return Id_SpectroGuideSpectrumF7Spin;
          if (illObs == IllObsEnum.F8_2 || illObs == IllObsEnum.F8_10)
            return Id_SpectroGuideSpectrumF8Spin;
          if (illObs == IllObsEnum.F10_2 || illObs == IllObsEnum.F10_10)
            return Id_SpectroGuideSpectrumF10Spin;
          if (illObs == IllObsEnum.F11_2 || illObs == IllObsEnum.F11_10)
            return Id_SpectroGuideSpectrumF11Spin;
          if (illObs == IllObsEnum.U30_2 || illObs == IllObsEnum.U30_10)
            return Id_SpectroGuideSpectrumU30Spin;
          if (illObs == IllObsEnum.Lorvenex1_2 || illObs == IllObsEnum.Lorvenex1_10)
            return Id_SpectroGuideSpectrumLorvenex1Spin;
          if (illObs == IllObsEnum.Lorvenex2_2 || illObs == IllObsEnum.Lorvenex2_10)
            return Id_SpectroGuideSpectrumLorvenex2Spin;
          if (illObs == IllObsEnum.Lorvenex3_2 || illObs == IllObsEnum.Lorvenex3_10)
            return Id_SpectroGuideSpectrumLorvenex3Spin;
          if (illObs == IllObsEnum.UserDefined1_2 || illObs == IllObsEnum.UserDefined1_10)
            return Id_SpectroGuideSpectrumUserDefined1Spin;
          if (illObs == IllObsEnum.UserDefined2_2 || illObs == IllObsEnum.UserDefined2_10)
            return Id_SpectroGuideSpectrumUserDefined2Spin;
          if (illObs == IllObsEnum.UserDefined3_2 || illObs == IllObsEnum.UserDefined3_10)
            return Id_SpectroGuideSpectrumUserDefined3Spin;
          break;
        case ScaleAngle.SpexSpectrumEmission:
          if (illObs == IllObsEnum.A_2 || illObs == IllObsEnum.A_10)
            return Id_SpectroGuideSpectrumASpex;
          if (illObs == IllObsEnum.C_2 || illObs == IllObsEnum.C_10)
            return Id_SpectroGuideSpectrumCSpex;
          if (illObs == IllObsEnum.D50_2 || illObs == IllObsEnum.D50_10)
            return Id_SpectroGuideSpectrumD50Spex;
          if (illObs == IllObsEnum.D55_2 || illObs == IllObsEnum.D55_10)
            return Id_SpectroGuideSpectrumD55Spex;
          if (illObs == IllObsEnum.D65_2 || illObs == IllObsEnum.D65_10)
            return Id_SpectroGuideSpectrumD65Spex;
          if (illObs == IllObsEnum.D75_2 || illObs == IllObsEnum.D75_10)
            return Id_SpectroGuideSpectrumD75Spex;
          if (illObs == IllObsEnum.F2_2 || illObs == IllObsEnum.F2_10)
            return Id_SpectroGuideSpectrumF2Spex;
          if (illObs == IllObsEnum.F6_2 || illObs == IllObsEnum.F6_10)
            return Id_SpectroGuideSpectrumF6Spex;
          if (illObs == IllObsEnum.F7_2 || illObs == IllObsEnum.F7_10)
            return Id_SpectroGuideSpectrumF7Spex;
          if (illObs == IllObsEnum.F8_2 || illObs == IllObsEnum.F8_10)
            return Id_SpectroGuideSpectrumF8Spex;
          if (illObs == IllObsEnum.F10_2 || illObs == IllObsEnum.F10_10)
            return Id_SpectroGuideSpectrumF10Spex;
          if (illObs == IllObsEnum.F11_2 || illObs == IllObsEnum.F11_10)
            return Id_SpectroGuideSpectrumF11Spex;
          if (illObs == IllObsEnum.U30_2 || illObs == IllObsEnum.U30_10)
            return Id_SpectroGuideSpectrumU30Spex;
          if (illObs == IllObsEnum.Lorvenex1_2 || illObs == IllObsEnum.Lorvenex1_10)
            return Id_SpectroGuideSpectrumLorvenex1Spex;
          if (illObs == IllObsEnum.Lorvenex2_2 || illObs == IllObsEnum.Lorvenex2_10)
            return Id_SpectroGuideSpectrumLorvenex2Spex;
          if (illObs == IllObsEnum.Lorvenex3_2 || illObs == IllObsEnum.Lorvenex3_10)
            return Id_SpectroGuideSpectrumLorvenex3Spex;
          if (illObs == IllObsEnum.UserDefined1_2 || illObs == IllObsEnum.UserDefined1_10)
            return Id_SpectroGuideSpectrumUserDefined1Spex;
          if (illObs == IllObsEnum.UserDefined2_2 || illObs == IllObsEnum.UserDefined2_10)
            return Id_SpectroGuideSpectrumUserDefined2Spex;
          if (illObs == IllObsEnum.UserDefined3_2 || illObs == IllObsEnum.UserDefined3_10)
            return Id_SpectroGuideSpectrumUserDefined3Spex;
          break;
        case ScaleAngle.DirSpectrumEmission:
          if (illObs == IllObsEnum.A_2 || illObs == IllObsEnum.A_10)
            return Id_SpectroGuideSpectrumA45To0;
          if (illObs == IllObsEnum.C_2 || illObs == IllObsEnum.C_10)
            return Id_SpectroGuideSpectrumC45To0;
          if (illObs == IllObsEnum.D50_2 || illObs == IllObsEnum.D50_10)
            return Id_SpectroGuideSpectrumD5045To0;
          if (illObs == IllObsEnum.D55_2 || illObs == IllObsEnum.D55_10)
            return Id_SpectroGuideSpectrumD5545To0;
          if (illObs == IllObsEnum.D65_2 || illObs == IllObsEnum.D65_10)
            return Id_SpectroGuideSpectrumD6545To0;
          if (illObs == IllObsEnum.D75_2 || illObs == IllObsEnum.D75_10)
            return Id_SpectroGuideSpectrumD7545To0;
          if (illObs == IllObsEnum.F2_2 || illObs == IllObsEnum.F2_10)
            return Id_SpectroGuideSpectrumF245To0;
          if (illObs == IllObsEnum.F6_2 || illObs == IllObsEnum.F6_10)
            return Id_SpectroGuideSpectrumF645To0;
          if (illObs == IllObsEnum.F7_2 || illObs == IllObsEnum.F7_10)
            return Id_SpectroGuideSpectrumF745To0;
          if (illObs == IllObsEnum.F8_2 || illObs == IllObsEnum.F8_10)
            return Id_SpectroGuideSpectrumF845To0;
          if (illObs == IllObsEnum.F10_2 || illObs == IllObsEnum.F10_10)
            return Id_SpectroGuideSpectrumF1045To0;
          if (illObs == IllObsEnum.F11_2 || illObs == IllObsEnum.F11_10)
            return Id_SpectroGuideSpectrumF1145To0;
          if (illObs == IllObsEnum.U30_2 || illObs == IllObsEnum.U30_10)
            return Id_SpectroGuideSpectrumU3045To0;
          if (illObs == IllObsEnum.Lorvenex1_2 || illObs == IllObsEnum.Lorvenex1_10)
            return Id_SpectroGuideSpectrumLorvenex145To0;
          if (illObs == IllObsEnum.Lorvenex2_2 || illObs == IllObsEnum.Lorvenex2_10)
            return Id_SpectroGuideSpectrumLorvenex245To0;
          if (illObs == IllObsEnum.Lorvenex3_2 || illObs == IllObsEnum.Lorvenex3_10)
            return Id_SpectroGuideSpectrumLorvenex345To0;
          if (illObs == IllObsEnum.UserDefined1_2 || illObs == IllObsEnum.UserDefined1_10)
            return Id_SpectroGuideSpectrumUserDefined145To0;
          if (illObs == IllObsEnum.UserDefined2_2 || illObs == IllObsEnum.UserDefined2_10)
            return Id_SpectroGuideSpectrumUserDefined245To0;
          if (illObs == IllObsEnum.UserDefined3_2 || illObs == IllObsEnum.UserDefined3_10)
            return Id_SpectroGuideSpectrumUserDefined345To0;
          break;
        // The intensity angles ignore illObs and return the same zero spectrum ids that
        // GetZeroSpectroGuideSpectrumId gives for them.
        case ScaleAngle.SpinSpectrumIntensity:
          return Id_SpectroGuideSpectrumSpinZero;
        case ScaleAngle.SpexSpectrumIntensity:
          return Id_SpectroGuideSpectrumSpexZero;
        case ScaleAngle.DirSpectrumIntensity:
          return Id_SpectroGuideSpectrumDir45To0Zero;
        default:
          throw new ArgumentOutOfRangeException();
      }
      // Reached when a spin, spex or 45/0 emission angle is given with an illuminant/observer pair
      // not listed in that case; every emission case breaks here instead of returning a default.
      throw new ArgumentOutOfRangeException();
    }

  }

}
