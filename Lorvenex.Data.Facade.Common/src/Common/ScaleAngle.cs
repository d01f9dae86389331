/*
 * Names the measurement geometries, angle sets and scale variants that a value can belong to.
 * Display attributes give readable labels to some of the members. No member has an explicit value,
 * so each takes its position in the list: Unkown is 0, AngleMin15 is 1, and so on. Reordering or
 * inserting a member therefore changes every stored or cast number after it.
 */
using System.ComponentModel.DataAnnotations;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Several members share a display name, so Display text cannot be mapped back to a unique
    /// member.
    /// </summary>
    public enum ScaleAngle
    {
        /// <summary>
        /// Unkown, spelled as here, is 0, the value that any unset ScaleAngle field or
        /// default(ScaleAngle) holds. None and NotSpecified further down are separate, non-zero
        /// members.
        /// </summary>
        Unkown,
        [Display(Name = "-15°")]
        AngleMin15,
        [Display(Name = "15°")]
        Angle15,
        [Display(Name = "25°")]
        Angle25,
        [Display(Name = "45°")]
        Angle45,
        [Display(Name = "60°")]
        Angle60,
        [Display(Name = "75°")]
        Angle75,
        [Display(Name = "110°")]
        Angle110,
        [Display(Name = "15°")]
        E15,
        [Display(Name = "45°")]
        E45,
        [Display(Name = "75°")]
        E75,
        /// <summary>
        /// All and the Zero and Fl members have no Display name, so display code must handle a
        /// missing attribute.
        /// </summary>
        All,
        [Display(Name = "d:8° spin")]
        D8Spin,
        [Display(Name = "d:8° spex")]
        D8Spex,
        [Display(Name = "45°c:0°")]
        Dir45To0,
        /// <summary>
        /// Angle105 comes after Dir45To0 and has value 15, while Angle110 is 7, so ordering members
        /// by number does not follow the angle in the name.
        /// </summary>
        [Display(Name = "105°")]
        Angle105,
        D8SpinZero,
        D8SpexZero,
        Dir45To0Zero,
        D8SpinFl,
        D8SpexFl,
        Dir45To0Fl,
        As110,
        As15,
        As25,
        As45,
        As75,
        Dir45To0Base,
        DirSpectrumEmission,
        DirSpectrumIntensity,
        G,
        Measure110,
        Measure15,
        Measure25,
        Measure45,
        Measure75,
        Measurment,
        NAs15,
        None,
        NotSpecified,
        Oiis15,
        Oiis45,
        Oiis75,
        OO,
        Oo110,
        Oo15,
        Oo25,
        Oo45,
        Oo75,
        S15deg,
        S15degA,
        S45,
        S45deg,
        S75,
        S75deg,
        Specular15,
        Spex0,
        SpexBase,
        SpexSpectrumEmission,
        SpexSpectrumIntensity,
        Spin0,
        SpinBase,
        SpinSpectrumEmission,
        SpinSpectrumIntensity,
        SpinStandard15,
        SpinStandard45,
        SpinStandard75,
        Standard110,
        Standard15,
        Standard25,
        Standard45,
        Standard60,
        Standard75,
        StandardNm15,
        ZeroDegree,
    }

}
