/*
 * Lists the colour, gloss, appearance and difference quantities that a scale value can report,
 * with Display attributes giving short labels to some of them. Values are implicit and follow
 * member order, with Unknown at 0, so each number is tied to its position. Many names differ only
 * in letter case, so a lookup by name must be case-sensitive to keep them apart.
 */
using System.ComponentModel.DataAnnotations;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// AG and G both show as "G", and DS and DSa differ in display only by a letter.
    /// </summary>
    public enum ScaleMeasureValue
    {
        /// <summary>
        /// Unknown is 0, so an unset field reads as Unknown rather than as any measured quantity.
        /// </summary>
        Unknown,
        [Display(Name = "dL")]
        DL,
        [Display(Name = "da")]
        DA,
        [Display(Name = "db")]
        DB,
        [Display(Name = "dC")]
        DC,
        [Display(Name = "dH")]
        DH,
        [Display(Name = "dE")]
        DE,
        /// <summary>
        /// Members without Display, such as L, C and H, have no display-name attribute.
        /// </summary>
        L,
        [Display(Name = "a")]
        A,
        [Display(Name = "b")]
        B,
        /// <summary>
        /// C and H have no label, unlike DC and DH above, and lower-case c and h come later as
        /// separate members.
        /// </summary>
        C,
        H,
        [Display(Name = "dS")]
        DS,
        [Display(Name = "dSi")]
        DSi,
        [Display(Name = "dSa")]
        DSa,
        [Display(Name = "dG")]
        DG,
        [Display(Name = "G")]
        AG,
        Sa,
        Si,
        [Display(Name = "G")]
        G,
        WaveScan,
        CloudRunner,

        /// <summary>
        /// The label "dE Mean" holds a space, unlike the other labels, so code that splits or keys
        /// on labels must allow for it.
        /// </summary>
        [Display(Name = "dE Mean")]
        DeMean,   
        /// <summary>
        /// DeTotal is labelled "dEt", while dETotal further down has no label. The two names match
        /// when case is ignored, as do DsTotal and dSTotal.
        /// </summary>
        [Display(Name = "dEt")]
        DeTotal,
        [Display(Name = "dTt")]
        DTTotal,
        [Display(Name = "dSt")]
        DsTotal,
        [Display(Name = "dSE")]
        DSE,    
        Xvalue,
        DFlop,
        Flop,
        [Display(Name = "Int Emission")]
        IntEmi,
        MicroGloss,
        SpectroGuide,
        LorvenexMacIndex,
        UserDefined,
        X,
        Y,
        Z,
        /// <summary>
        /// Lower-case x, y and z are distinct members from X, Y and Z because C# names are
        /// case-sensitive; parsing names without regard to case merges them.
        /// </summary>
        x,
        y,
        z,
        DX,
        DY,
        DZ,
        Dx,
        Dy,
        Dz,
        FilmThickness,
        Appearance,
        HazeGard,
        /// <summary>
        /// Lower-case a, like b, c and h below, matches A, B, C and H when case is ignored. Da, Db
        /// and Dx pair with DA, DB and DX the same way.
        /// </summary>
        a,
        a_CHLDiff,
        a_LabDiff,
        AbsChroma,
        AbsChromaZone,
        AbsHue,
        AbsHueZone,
        AbsLightness,
        AbsLightnessZone,
        AbsRedGreen,
        AbsRedGreenZone,
        AbsYellowBlue,
        AbsYellowBlueZone,
        AlphaFlop,
        b,
        b_CHLDiff,
        b_LabDiff,
        c,
        C_CHLDiff,
        C_LabDiff,
        Da,
        Db,
        DB99A,
        DB99B,
        DB99C,
        DB99H,
        DCH,
        dEAvg,
        DeLabCh,
        DeltaA,
        DeltaB,
        DeltaC,
        DeltaE,
        DeltaE_CHLDiff,
        DeltaH,
        DeltaL,
        DeltaXYZ_X,
        DeltaXYZ_Y,
        DeltaXYZ_Z,
        DeltaYxy_x,
        DeltaYxy_y,
        DeSpectroGuide,
        dETotal,
        DeXyY_0,
        DeXyz,
        DeXyz_0,
        Dk,
        DOI,
        dSAvg,
        dSETotal,
        dSTotal,
        FlopIndexSpectroGuide,
        GL,
        Gloss,
        Gloss60,
        Graininess,
        GraininessDetectionLimit,
        GraininessZone,
        h,
        H_CHLDiff,
        H_LabDiff,
        IntensityIndex,
        L_CHLDiff,
        L_LabDiff,
        Lab_a,
        Lab_b,
        Lab_L,
        LCh_C,
        LCh_H,
        SolidColorParameterDa,
        SolidColorParameterDb,
        SolidColorParameterDC,
        SolidColorParameterDE,
        SolidColorParameterDH,
        SolidColorParameterDL,
        SolidColorParameterWPAb,
        SpectroGuideValue,
        TintingStrength,
        WaveScanBasic,
        WPAb,
        WPCh,
        WPCie0Z,
        WPdw,
        WPHh,
        WPLab0Z,
        WPuj,
        WPvy,
        WPwl,
        WPX,
        WPxj,
        WPxy,
        WPY,
        WPYx,
        WPZ,
        XYZ_X,
        XYZ_Y,
        XYZ_Z,
        Yxy_x,
        Yxy_y,
    }

}
