/*
 * Represents a metamerism index scale chosen by a TIlluminationObserver value held in a
 * UserTypeValue. Two static maps run inside the base constructor call. One turns the value into
 * the scale's number-range id, and the other turns it into the LorvenexMacIndex used to look up
 * the device parameter. Both maps cover the same sixteen values and throw for anything else, so an
 * unsupported or null value stops construction before the base constructor runs.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using System;
  using Lorvenex.Data.Common;
  using Lorvenex.Data.Math;

  public class LorvenexMacScaleMetamerismIndexSettings : LorvenexMacColorIndexScaleSettings
  {
    /// <summary>
    /// Assigned only after the base constructor finishes, so it is still null while the base builds
    /// the tolerance groups.
    /// </summary>
    public UserTypeValue IllObs { get; }

    public LorvenexMacScaleMetamerismIndexSettings(LorvenexMacIndicesSettings parent, UserTypeValue illObs)
      : base(parent, GetNumberRangeId(illObs), GetIndex(illObs))
    {
      this.IllObs = illObs;
    }

    /// <summary>
    /// Example: D65_10 maps to MetamerismIndexD6510, and A2_2 maps to MetamerismIndexA2.
    /// </summary>
    private static LorvenexMacIndex GetIndex(UserTypeValue illObs)
    {
      if (illObs == null)
      {
        // Null is rejected here, before EnumValue is read.
        throw new ArgumentNullException(nameof(illObs));
      }

      switch ((TIlluminationObserver)illObs.EnumValue.Value)
      {
        case TIlluminationObserver.A2_2:
          return LorvenexMacIndex.MetamerismIndexA2;
        case TIlluminationObserver.A2_10:
          return LorvenexMacIndex.MetamerismIndexA10;
        case TIlluminationObserver.C_2:
          return LorvenexMacIndex.MetamerismIndexC2;
        case TIlluminationObserver.C_10:
          return LorvenexMacIndex.MetamerismIndexC10;
        case TIlluminationObserver.D50_2:
          return LorvenexMacIndex.MetamerismIndexD502;
        case TIlluminationObserver.D50_10:
          return LorvenexMacIndex.MetamerismIndexD5010;
        case TIlluminationObserver.D65_2:
          return LorvenexMacIndex.MetamerismIndexD652;
        case TIlluminationObserver.D65_10:
          return LorvenexMacIndex.MetamerismIndexD6510;
        case TIlluminationObserver.F2_2:
          return LorvenexMacIndex.MetamerismIndexF22;
        case TIlluminationObserver.F2_10:
          return LorvenexMacIndex.MetamerismIndexF210;
        case TIlluminationObserver.F7_2:
          return LorvenexMacIndex.MetamerismIndexF72;
        case TIlluminationObserver.F7_10:
          return LorvenexMacIndex.MetamerismIndexF710;
        case TIlluminationObserver.F11_2:
          return LorvenexMacIndex.MetamerismIndexF112;
        case TIlluminationObserver.F11_10:
          return LorvenexMacIndex.MetamerismIndexF1110;
        case TIlluminationObserver.F12_2:
          return LorvenexMacIndex.MetamerismIndexF122;
        case TIlluminationObserver.F12_10:
          return LorvenexMacIndex.MetamerismIndexF1210;
      }

      // Reached by any value outside the sixteen handled cases.
      throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Has the same cases as GetIndex in the same order; a value added to only one of the two maps
    /// makes construction throw. For example, A2_2 maps to Id_LorvenexMacMetamerismIndexA2.
    /// </summary>
    private static NumberRange.NumberRangeId GetNumberRangeId(UserTypeValue illObs)
    {
      if (illObs == null)
      {
        throw new ArgumentNullException(nameof(illObs));
      }

      switch ((TIlluminationObserver)illObs.EnumValue.Value)
      {
        case TIlluminationObserver.A2_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexA2;
        case TIlluminationObserver.A2_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexA10;
        case TIlluminationObserver.C_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexC2;
        case TIlluminationObserver.C_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexC10;
        case TIlluminationObserver.D50_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexD502;
        case TIlluminationObserver.D50_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexD5010;
        case TIlluminationObserver.D65_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexD652;
        case TIlluminationObserver.D65_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexD6510;
        case TIlluminationObserver.F2_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexF22;
        case TIlluminationObserver.F2_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexF210;
        case TIlluminationObserver.F7_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexF72;
        case TIlluminationObserver.F7_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexF710;
        case TIlluminationObserver.F11_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexF112;
        case TIlluminationObserver.F11_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexF1110;
        case TIlluminationObserver.F12_2:
          return NumberRange.Id_LorvenexMacMetamerismIndexF122;
        case TIlluminationObserver.F12_10:
          return NumberRange.Id_LorvenexMacMetamerismIndexF1210;
      }

      // Reached by any value outside the sixteen handled cases; it is thrown before the base
      // constructor runs.
      throw new ArgumentOutOfRangeException();
    }
  }
}
