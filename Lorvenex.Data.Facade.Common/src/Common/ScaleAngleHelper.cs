/*
 * Sorts ScaleAngle values into families and converts them to and from numbers and display text.
 * The families are six plain color angles, three E angles, and three spectro-guide angles that
 * each have a base, a zero and an Fl variant. The GetAll iterators list each family and the Is
 * predicates test membership. GetZeroAngle, GetFlAngle and GetBaseAngle move between variants
 * within a spectro-guide family. The string methods build on each other:
 * GetAngleStringWithoutEPrefix gives the bare text, the degree variant appends a degree sign to
 * numeric angles, and AddEPrefixIfApplicable adds a leading E for E angles. Many methods throw
 * ArgumentOutOfRangeException for values outside the cases they switch on.
 */
using System;
using System.Collections.Generic;
namespace Lorvenex.Data.Common
{
    public static class ScaleAngleHelper
    {
        /// <summary>
        /// Yields six values in ascending order from -15 to 110, in the same order that
        /// GetColorAngleIndex numbers 0 to 5. Angle60 and Angle105 are not included. The iterator
        /// is lazy, so each enumeration runs the yields again.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllColorAngles()
        {
            yield return ScaleAngle.AngleMin15;
            yield return ScaleAngle.Angle15;
            yield return ScaleAngle.Angle25;
            yield return ScaleAngle.Angle45;
            yield return ScaleAngle.Angle75;
            yield return ScaleAngle.Angle110;
        }

        /// <summary>
        /// The three E angles; FromEToColorAngle maps each one to the plain angle with the same
        /// number.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllEffectAngles()
        {
            yield return ScaleAngle.E15;
            yield return ScaleAngle.E45;
            yield return ScaleAngle.E75;
        }

        /// <summary>
        /// Only the base variants of the three spectro-guide angles, the same set that
        /// IsBaseSpectroGuideAngle accepts.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllSolidColorAngles()
        {
            yield return ScaleAngle.D8Spin;
            yield return ScaleAngle.D8Spex;
            yield return ScaleAngle.Dir45To0;
        }

        /// <summary>
        /// Listed in the same order as GetAllSolidColorAngles, so element i here is GetZeroAngle of
        /// element i there.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllSolidColorZeroAngles()
        {
            yield return ScaleAngle.D8SpinZero;
            yield return ScaleAngle.D8SpexZero;
            yield return ScaleAngle.Dir45To0Zero;
        }

        /// <summary>
        /// Listed in the same order as GetAllSolidColorAngles, so element i here is GetFlAngle of
        /// element i there.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllSolidColorFlAngles()
        {
            yield return ScaleAngle.D8SpinFl;
            yield return ScaleAngle.D8SpexFl;
            yield return ScaleAngle.Dir45To0Fl;
        }

        /// <summary>
        /// All nine spectro-guide values, base then zero then Fl; this is exactly the set for which
        /// IsSpectroGuideAngle returns true.
        /// </summary>
        public static IEnumerable<ScaleAngle> GetAllSolidColorAnglesIncludingFlAndZero()
        {
            yield return ScaleAngle.D8Spin;
            yield return ScaleAngle.D8Spex;
            yield return ScaleAngle.Dir45To0;
            yield return ScaleAngle.D8SpinZero;
            yield return ScaleAngle.D8SpexZero;
            yield return ScaleAngle.Dir45To0Zero;
            yield return ScaleAngle.D8SpinFl;
            yield return ScaleAngle.D8SpexFl;
            yield return ScaleAngle.Dir45To0Fl;
        }

        /// <summary>
        /// True only for the three values that GetZeroAngle can return.
        /// </summary>
        public static bool IsZeroAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle == ScaleAngle.D8SpinZero
                   || scaleAngle == ScaleAngle.D8SpexZero
                   || scaleAngle == ScaleAngle.Dir45To0Zero;
        }

        /// <summary>
        /// True only for the three values that GetFlAngle can return.
        /// </summary>
        public static bool IsFlAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle == ScaleAngle.D8SpinFl
                   || scaleAngle == ScaleAngle.D8SpexFl
                   || scaleAngle == ScaleAngle.Dir45To0Fl;
        }

        /// <summary>
        /// True only for the three values that GetZeroAngle and GetFlAngle accept without throwing.
        /// </summary>
        public static bool IsBaseSpectroGuideAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle == ScaleAngle.D8Spin
                   || scaleAngle == ScaleAngle.D8Spex
                   || scaleAngle == ScaleAngle.Dir45To0;
        }

        /// <summary>
        /// Matches the six values of GetAllColorAngles. Angle60 and Angle105 return false here,
        /// even though the string methods format them as numeric angles.
        /// </summary>
        public static bool IsColorAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle == ScaleAngle.AngleMin15
                   || scaleAngle == ScaleAngle.Angle15
                   || scaleAngle == ScaleAngle.Angle25 || scaleAngle == ScaleAngle.Angle45
                   || scaleAngle == ScaleAngle.Angle75 || scaleAngle == ScaleAngle.Angle110;
        }

        /// <summary>
        ///     Determines whether the specified scale angle is an "e-Color" angle.
        /// </summary>
        /// <param name="scaleAngle">The scale angle.</param>
        /// <returns>
        ///     <c>true</c> if the specified scale angle is an "e-Color" angle; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEColorAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle == ScaleAngle.E15
                   || scaleAngle == ScaleAngle.E45
                   || scaleAngle == ScaleAngle.E75;
        }

        /// <summary>
        ///     Converts the specified scale angle from "e-Color" to a regular color angle.
        /// </summary>
        /// <param name="scaleAngle">The scale angle.</param>
        /// <returns>The converted scale angle.</returns>
        public static ScaleAngle FromEToColorAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.E15:
                    return ScaleAngle.Angle15;
                case ScaleAngle.E45:
                    return ScaleAngle.Angle45;
                case ScaleAngle.E75:
                    return ScaleAngle.Angle75;
                default:
                    // Any value that is not an E angle throws instead of passing through, and this
                    // includes the plain color angles.
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// The union of the three variant tests, so it accepts the nine values of
        /// GetAllSolidColorAnglesIncludingFlAndZero.
        /// </summary>
        public static bool IsSpectroGuideAngle( this ScaleAngle scaleAngle )
        {
            return scaleAngle.IsBaseSpectroGuideAngle() || scaleAngle.IsFlAngle() || scaleAngle.IsZeroAngle();
        }

        /// <summary>
        /// Only base spectro-guide values are accepted. A value that is already a zero or Fl
        /// variant throws, and so does any other angle.
        /// </summary>
        public static ScaleAngle GetZeroAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.D8Spin:
                    return ScaleAngle.D8SpinZero;

                case ScaleAngle.D8Spex:
                    return ScaleAngle.D8SpexZero;

                case ScaleAngle.Dir45To0:
                    return ScaleAngle.Dir45To0Zero;

                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ) );
            }
        }

        /// <summary>
        /// Same contract as GetZeroAngle, so only base values are accepted. For example, Dir45To0
        /// gives Dir45To0Fl, but Dir45To0Zero throws.
        /// </summary>
        public static ScaleAngle GetFlAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.D8Spin:
                    return ScaleAngle.D8SpinFl;

                case ScaleAngle.D8Spex:
                    return ScaleAngle.D8SpexFl;

                case ScaleAngle.Dir45To0:
                    return ScaleAngle.Dir45To0Fl;

                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ) );
            }
        }

        /// <summary>
        /// Reverses GetZeroAngle and GetFlAngle. Base values and all other angles fall to the
        /// default and come back unchanged, so this never throws. For example, D8SpexFl and
        /// D8SpexZero both give D8Spex.
        /// </summary>
        public static ScaleAngle GetBaseAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.D8SpinZero:
                case ScaleAngle.D8SpinFl:
                    return ScaleAngle.D8Spin;
                case ScaleAngle.D8SpexZero:
                case ScaleAngle.D8SpexFl:
                    return ScaleAngle.D8Spex;
                case ScaleAngle.Dir45To0Zero:
                case ScaleAngle.Dir45To0Fl:
                    return ScaleAngle.Dir45To0;
                default:
                    return scaleAngle;
            }
        }

        /// <summary>
        /// Example: for E45, GetAngleStringWithoutEPrefix gives "45", the degree step makes it
        /// "45°", and the prefix step makes it "E45°". Angle45 gives "45°", so the two results
        /// differ only by the E.
        /// </summary>
        public static string GetAngleStringWithDegreeSymbol( this ScaleAngle scaleAngle )
        {
            return scaleAngle.AddEPrefixIfApplicable( scaleAngle.GetAngleStringWithDegreeSymbolWithoutEPrefix() );
        }

        public static string GetAngleStringWithDegreeSymbolWithoutEPrefix( this ScaleAngle scaleAngle )
        {
            string angleString = scaleAngle.GetAngleStringWithoutEPrefix();
            // Only the purely numeric texts get the symbol. The spectro-guide texts already
            // contain degree signs, and "unknown" and "all" stay bare. The call above runs first,
            // so any value that GetAngleStringWithoutEPrefix rejects throws before this test is
            // reached.
            if ( scaleAngle == ScaleAngle.AngleMin15 
                 || scaleAngle == ScaleAngle.Angle15
                 || scaleAngle == ScaleAngle.Angle25 
                 || scaleAngle == ScaleAngle.Angle45
                 || scaleAngle == ScaleAngle.Angle60 
                 || scaleAngle == ScaleAngle.Angle75
                 || scaleAngle == ScaleAngle.Angle110 
                 || scaleAngle == ScaleAngle.Angle105
                 || scaleAngle == ScaleAngle.E15 
                 || scaleAngle == ScaleAngle.E45
                 || scaleAngle == ScaleAngle.E75 )
            {
                angleString += "°";
            }

            return angleString;
        }

        /// <summary>
        /// Same chain as GetAngleStringWithDegreeSymbol but without the degree step, so E75 gives
        /// "E75" and AngleMin15 gives "-15".
        /// </summary>
        public static string GetAngleString( this ScaleAngle scaleAngle )
        {
            return scaleAngle.AddEPrefixIfApplicable( scaleAngle.GetAngleStringWithoutEPrefix() );
        }

        public static string GetAngleStringWithoutEPrefix( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.Unkown:
                    return "unknown";
                case ScaleAngle.AngleMin15:
                case ScaleAngle.Angle15:
                case ScaleAngle.Angle25:
                case ScaleAngle.Angle45:
                case ScaleAngle.Angle60:
                case ScaleAngle.Angle75:
                case ScaleAngle.Angle110:
                    // The text comes from GetColorAngleValue, so AngleMin15 gives "-15".
                    // int.ToString uses the current culture's number format.
                    return scaleAngle.GetColorAngleValue().ToString();
                case ScaleAngle.E15:
                case ScaleAngle.E45:
                case ScaleAngle.E75:
                    return scaleAngle.GetEColorAngleValue().ToString();
                case ScaleAngle.All:
                    return "all";
                case ScaleAngle.D8Spin:
                    return "d:8° spin";
                case ScaleAngle.D8Spex:
                    return "d:8° spex";
                case ScaleAngle.Dir45To0:
                    return "45°c:0°";
                case ScaleAngle.D8SpinZero:
                    return "d:8° spin zero";
                case ScaleAngle.D8SpexZero:
                    return "d:8° spex zero";
                case ScaleAngle.Dir45To0Zero:
                    return "45°c:0° zero";
                case ScaleAngle.D8SpinFl:
                    return "d:8° spin Fl";
                case ScaleAngle.D8SpexFl:
                    return "d:8° spex Fl";
                case ScaleAngle.Dir45To0Fl:
                    return "45°c:0° Fl";
                // Angle105 is returned as a literal because GetColorAngleValue has no case for it
                // and would throw.
                case ScaleAngle.Angle105:
                    return "105";
                // Any value without a case throws here, so every formatting method in this class
                // fails for it too.
                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// Gives the position of a value within GetAllColorAngles. Angle60, Angle105 and the E
        /// angles throw. An E value such as E45 has to go through FromEToColorAngle first, which
        /// gives Angle45 and index 3.
        /// </summary>
        public static int GetColorAngleIndex( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.AngleMin15:
                    return 0;
                case ScaleAngle.Angle15:
                    return 1;
                case ScaleAngle.Angle25:
                    return 2;
                case ScaleAngle.Angle45:
                    return 3;
                case ScaleAngle.Angle75:
                    return 4;
                case ScaleAngle.Angle110:
                    return 5;
                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// Signed degrees of the plain color angles. Angle60 is included, but Angle105 and the E
        /// angles throw.
        /// </summary>
        public static int GetColorAngleValue( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.AngleMin15:
                    return -15;
                case ScaleAngle.Angle15:
                    return 15;
                case ScaleAngle.Angle25:
                    return 25;
                case ScaleAngle.Angle45:
                    return 45;
                case ScaleAngle.Angle60:
                    return 60;
                case ScaleAngle.Angle75:
                    return 75;
                case ScaleAngle.Angle110:
                    return 110;
                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// Gives the number of an E angle without the E. Plain angles throw here, so E15 and
        /// Angle15 reach the value 15 through different methods.
        /// </summary>
        public static int GetEColorAngleValue( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.E15:
                    return 15;
                case ScaleAngle.E45:
                    return 45;
                case ScaleAngle.E75:
                    return 75;
                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// Covers plain and E angles in one switch, so E45 and Angle45 both return 45 and can't be
        /// told apart by the result. Angle105 and every spectro-guide value throw.
        /// </summary>
        public static int GetAngleValue( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.Unkown:
                    // Unkown and All return -100 and 1000, which lie below and above the -15 to
                    // 110 range of the listed angles.
                    return -100;
                case ScaleAngle.AngleMin15:
                    return -15;
                case ScaleAngle.Angle15:
                    return 15;
                case ScaleAngle.Angle25:
                    return 25;
                case ScaleAngle.Angle45:
                    return 45;
                case ScaleAngle.Angle60:
                    return 60;
                case ScaleAngle.Angle75:
                    return 75;
                case ScaleAngle.Angle110:
                    return 110;
                case ScaleAngle.E15:
                    return 15;
                case ScaleAngle.E45:
                    return 45;
                case ScaleAngle.E75:
                    return 75;
                case ScaleAngle.All:
                    return 1000;
                default:
                    throw new ArgumentOutOfRangeException( nameof( scaleAngle ), scaleAngle, null );
            }
        }

        /// <summary>
        /// Covers the spex family across its base, zero and Fl variants. The Dir45To0 family
        /// matches neither this test nor IsSpinAngle.
        /// </summary>
        public static bool IsSpexAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.D8Spex:
                case ScaleAngle.D8SpexZero:
                case ScaleAngle.D8SpexFl:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The spin counterpart of IsSpexAngle, true for D8Spin and its zero and Fl variants.
        /// </summary>
        public static bool IsSpinAngle( this ScaleAngle scaleAngle )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.D8Spin:
                case ScaleAngle.D8SpinZero:
                case ScaleAngle.D8SpinFl:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs after the text is built, so the E goes in front of any degree sign, as in "E15°".
        /// </summary>
        private static string AddEPrefixIfApplicable( this ScaleAngle scaleAngle, string value )
        {
            switch ( scaleAngle )
            {
                case ScaleAngle.E15:
                case ScaleAngle.E45:
                case ScaleAngle.E75:
                    return "E" + value;
                default:
                    return value;
            }
        }
    }
}
