/*
 * Fills every static scale definition of PhysicalDeviceDictionary inside one static constructor,
 * which the runtime runs once before the class is first used. Each entry is a DeviceScaleParameter
 * built from a numeric id plus object-initializer properties: ShortName and LongName for display,
 * a PropName key, the ScaleMeasureValue it belongs to, and, where relevant, an Angle,
 * IsSpectrumScale or NeedsReference setting. Single-angle entries are created first. Group entries
 * then receive those already-built entries as an array, so the order of assignments is part of the
 * contract. All later readers of these fields see the instances built here.
 */
using System;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Reference list to all available device scales.
    /// </summary>
    public partial class PhysicalDeviceDictionary : IPhysicalDeviceDictionary
    {
        /// <summary>
        /// The CLR runs this once, before any static member is read or any instance is created. If
        /// any initializer below throws, the type fails to initialize, and every later access
        /// raises TypeInitializationException. Every constructor call and property setter here
        /// therefore has to succeed.
        /// </summary>
        static PhysicalDeviceDictionary()
        {
            // The id passed to DeviceScaleParameter differs on every entry in this constructor,
            // and it is the only value that does. ShortName, LongName and PropName repeat across
            // some entries, so a new scale must get an id that appears nowhere else in this list.
            WaveScanLongwave = new DeviceScaleParameter(1) { ShortName = "LW", LongName = "Longwave", PropName = "Longwave", Value = ScaleMeasureValue.WaveScan };
            WaveScanShortwave = new DeviceScaleParameter(2) { ShortName = "SW", LongName = "Shortwave", PropName = "Shortwave", Value = ScaleMeasureValue.WaveScan };
            // Ids are not in ascending order. This entry takes 64 between 2 and 31, so the
            // uniqueness of a new id must be checked against the whole constructor, not just the
            // previous line.
            WaveScanBalance = new DeviceScaleParameter(64) { ShortName = "B", LongName = "B Structure Balance", PropName = "Structure_Balance", Value = ScaleMeasureValue.WaveScan };
            // ShortName "DOI" is also used by WaveScanGMDOI further down. Only the id, PropName
            // and LongName tell the two apart.
            WaveScanDorigon = new DeviceScaleParameter(31) { ShortName = "DOI", LongName = "DOI (Dorigon)", PropName = "DOI_Dorigon", Value = ScaleMeasureValue.WaveScan };
            // The ShortName here is "BOI", while the LongName carries both "BOI" and "DOI". Code
            // that matches on ShortName finds this entry under "BOI" only.
            WaveScanDorigonLORVENEX = new DeviceScaleParameter(25) { ShortName = "BOI", LongName = "BOI DOI (LORVENEX)", PropName = "DOI_LORVENEX", Value = ScaleMeasureValue.WaveScan };
            // IsSpectrumScale is set to true only on this entry and the five Wa–We entries below.
            // Every other entry keeps the DeviceScaleParameter default. The ids of these six run
            // downward from 24 to 19 as the band in the LongName widens.
            WaveScanDullness = new DeviceScaleParameter(24) { ShortName = "du", LongName = "du dullness", PropName = "du_dullness", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };
            // LongName writes the band with decimal commas, as in "0,1-0,3mm". PropName replaces
            // commas, spaces and hyphens with underscores, giving "Wa_0_1_0_3mm". The two strings
            // are not interchangeable as keys.
            WaveScanWa = new DeviceScaleParameter(23) { ShortName = "Wa", LongName = "Wa 0,1-0,3mm", PropName = "Wa_0_1_0_3mm", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };
            WaveScanWb = new DeviceScaleParameter(22) { ShortName = "Wb", LongName = "Wb 0,3-1,0mm", PropName = "Wb_0_3_1_0mm", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };
            WaveScanWc = new DeviceScaleParameter(21) { ShortName = "Wc", LongName = "Wc 1-3mm", PropName = "Wc_1_3mm", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };
            WaveScanWd = new DeviceScaleParameter(20) { ShortName = "Wd", LongName = "Wd 3-10mm", PropName = "Wd_3_10mm", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };
            WaveScanWe = new DeviceScaleParameter(19) { ShortName = "We", LongName = "We 10-30mm", PropName = "We_10_30mm", Value = ScaleMeasureValue.WaveScan, IsSpectrumScale = true };

            // The entries from here to Note 3m set only names, PropName and Value. Angle,
            // IsSpectrumScale and NeedsReference keep their defaults, and ids are spread between 3
            // and 66.
            WaveScanChryslerGlossDCA = new DeviceScaleParameter(38) { ShortName = "GL", LongName = "GL Gloss DCA", PropName = "GL_Gloss_DCA", Value = ScaleMeasureValue.WaveScan };
            WaveScanChryslerDoriDCA = new DeviceScaleParameter(39) { ShortName = "DI", LongName = "DI Dori DCA", PropName = "DI_Dori_DCA", Value = ScaleMeasureValue.WaveScan };
            // Ids 38 to 41 are consecutive for these four entries, in GL, DI, OP, OA order.
            WaveScanChryslerOrangePeelDCA = new DeviceScaleParameter(40) { ShortName = "OP", LongName = "OP Orange Peel DCA", PropName = "OP_Orange_Peel_DCA", Value = ScaleMeasureValue.WaveScan };
            WaveScanChryslerOverAllDCA = new DeviceScaleParameter(41) { ShortName = "OA", LongName = "OA Over All DCA", PropName = "OA_Over_All_DCA", Value = ScaleMeasureValue.WaveScan };
            WaveScanFordLuster = new DeviceScaleParameter(26) { ShortName = "LU", LongName = "LU Luster", PropName = "LU_Luster", Value = ScaleMeasureValue.WaveScan };
            WaveScanFordSharpness = new DeviceScaleParameter(27) { ShortName = "SH", LongName = "SH Sharpness", PropName = "SH_Sharpness", Value = ScaleMeasureValue.WaveScan };
            // ShortName "Op" differs from the "OP" two entries above only by letter case. An
            // ordinal comparison separates them, but a case-insensitive comparison treats them as
            // equal.
            WaveScanFordOrangePeel = new DeviceScaleParameter(28) { ShortName = "Op", LongName = "OP Orange Peel", PropName = "OP_Orange_Peel", Value = ScaleMeasureValue.WaveScan };
            WaveScanFordComp = new DeviceScaleParameter(29) { ShortName = "CF", LongName = "CF Comb FORD", PropName = "CF_Comb_FORD", Value = ScaleMeasureValue.WaveScan };
            // This is the second entry with ShortName "DOI", after WaveScanDorigon with id 31.
            // Here the id is 34 and the PropName is "DOI_GM".
            WaveScanGMDOI = new DeviceScaleParameter(34) { ShortName = "DOI", LongName = "DOI (GM)", PropName = "DOI_GM", Value = ScaleMeasureValue.WaveScan };
            WaveScanGMRating = new DeviceScaleParameter(4) { ShortName = "R", LongName = "Rating", PropName = "Rating", Value = ScaleMeasureValue.WaveScan };
            WaveScanIsuzuGDValue = new DeviceScaleParameter(56) { ShortName = "GD", LongName = "GD ISUZU value", PropName = "GD_ISUZU_value", Value = ScaleMeasureValue.WaveScan };
            WaveScanNissanNID2 = new DeviceScaleParameter(42) { ShortName = "NID", LongName = "NID Nissan NID2", PropName = "NID_Nissan_NID2", Value = ScaleMeasureValue.WaveScan };
            // The four tension entries use ids 3, 7, 8 and 9. Ids 5 and 6 are not assigned
            // anywhere in this constructor.
            WaveScanTension = new DeviceScaleParameter(3) { ShortName = "T", LongName = "Tension", PropName = "Tension", Value = ScaleMeasureValue.WaveScan };
            WaveScanTensionMB = new DeviceScaleParameter(7) { ShortName = "M", LongName = "MB-Tension", PropName = "MB_Tension", Value = ScaleMeasureValue.WaveScan };
            WaveScanTensionGM = new DeviceScaleParameter(8) { ShortName = "G", LongName = "GM-Tension", PropName = "GM_Tension", Value = ScaleMeasureValue.WaveScan };
            WaveScanTensionP = new DeviceScaleParameter(9) { ShortName = "P", LongName = "P-Tension", PropName = "P_Tension", Value = ScaleMeasureValue.WaveScan };
            WaveScanFiatAppearanceMatrix = new DeviceScaleParameter(65) { ShortName = "FAM", LongName = "Fiat Appearance Matrix", PropName = "Fiat_Appearance_Matrix", Value = ScaleMeasureValue.WaveScan };
            WaveScanFiatAccuracy = new DeviceScaleParameter(66) { ShortName = "ACY", LongName = "Accuracy", PropName = "Accuracy", Value = ScaleMeasureValue.WaveScan };
            // The Note entries take ids 50 and 51, and their PropName keeps the unit suffix, as in
            // "Note_1m".
            WaveScanNote1m = new DeviceScaleParameter(50) { ShortName = "N1", LongName = "Note 1m", PropName = "Note_1m", Value = ScaleMeasureValue.WaveScan };
            WaveScanNote3m = new DeviceScaleParameter(51) { ShortName = "N3", LongName = "Note 3m", PropName = "Note_3m", Value = ScaleMeasureValue.WaveScan };

            // Ids 80 to 87 are contiguous across this block. The sequence continues at 88 with
            // WaveScanAOP at the end of the constructor.
            WaveScanSBI = new DeviceScaleParameter(80) { ShortName = "SBI", LongName = "SBI", PropName = "SBI", Value = ScaleMeasureValue.WaveScan };
            WaveScanPAQ = new DeviceScaleParameter(81) { ShortName = "PAQ", LongName = "PAQ", PropName = "PAQ", Value = ScaleMeasureValue.WaveScan };
            WaveScanWcd = new DeviceScaleParameter(82) { ShortName = "Wcd", LongName = "Wcd", PropName = "Wcd", Value = ScaleMeasureValue.WaveScan };
            // The rescaled du, Wa and Wb entries do not set IsSpectrumScale, unlike their plain
            // counterparts above. Spectrum checks include the originals but not these.
            WaveScanDuR = new DeviceScaleParameter(83) { ShortName = "duR", LongName = "du Rescaled", PropName = "du_Rescaled", Value = ScaleMeasureValue.WaveScan };
            WaveScanWaR = new DeviceScaleParameter(84) { ShortName = "WaR", LongName = "Wa Rescaled", PropName = "Wa_Rescaled", Value = ScaleMeasureValue.WaveScan };
            WaveScanWbR = new DeviceScaleParameter(85) { ShortName = "WbR", LongName = "Wb Rescaled", PropName = "Wb_Rescaled", Value = ScaleMeasureValue.WaveScan };
            WaveScanAPI = new DeviceScaleParameter(86) { ShortName = "API", LongName = "Apple Polish Index", PropName = "Apple_Polish_Index", Value = ScaleMeasureValue.WaveScan };
            WaveScanFGD = new DeviceScaleParameter(87) { ShortName = "FGD", LongName = "FGD", PropName = "FGD", Value = ScaleMeasureValue.WaveScan };

            // PropName here does not follow ShortName. A lookup by PropName must use "MEH_ptvalue"
            // or "MEH_ptwavelength", not "PT" or "PTW".
            WaveScanPT = new DeviceScaleParameter(62) { ShortName = "PT", LongName = "PT-Value", PropName = "MEH_ptvalue", Value = ScaleMeasureValue.WaveScan };
            WaveScanPTW = new DeviceScaleParameter(63) { ShortName = "PTW", LongName = "PT-Wavelength", PropName = "MEH_ptwavelength", Value = ScaleMeasureValue.WaveScan };
            // PropName equals LongName and contains spaces, unlike the underscore style used
            // elsewhere. Ids 68 and 67 are assigned in reverse of the declaration order, so mxA
            // has the lower id.
            WaveScanMxW = new DeviceScaleParameter(68) { ShortName = "mxW", LongName = "dominant Wavelength", PropName = "dominant Wavelength", Value = ScaleMeasureValue.WaveScan };
            WaveScanMxA = new DeviceScaleParameter(67) { ShortName = "mxA", LongName = "max Amplitude", PropName = "max Amplitude", Value = ScaleMeasureValue.WaveScan };
            WaveScanXW2 = new DeviceScaleParameter(69) { ShortName = "xW2", LongName = "2nd dominant Wavelength", PropName = "2nd dominant Wavelength", Value = ScaleMeasureValue.WaveScan };
            // ShortName and LongName are written in capitals here while PropName repeats LongName,
            // so all three strings differ from one another in this entry.
            WaveScanBRATAVIK = new DeviceScaleParameter(70) { ShortName = "BRATAVIK", LongName = "BRATAVIK OP", PropName = "BRATAVIK OP", Value = ScaleMeasureValue.WaveScan };
            WaveScanXA2 = new DeviceScaleParameter(71) { ShortName = "xA2", LongName = "2nd max Amplitude", PropName = "2nd max Amplitude", Value = ScaleMeasureValue.WaveScan };

            // The angle-specific M entries form three blocks of six bands, d through i: ids
            // 131–136 at Angle15, 145–150 at Angle45 and 170–175 at Angle60. A band keeps its
            // position in every block. For example, band f is the third entry: 133, 147 and 172.
            CloudRunnerM15d = new DeviceScaleParameter(131) { ShortName = "M15d", LongName = "M15d 6-13mm", PropName = "M15d", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerM15e = new DeviceScaleParameter(132) { ShortName = "M15e", LongName = "M15e 11-24mm", PropName = "M15e", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerM15f = new DeviceScaleParameter(133) { ShortName = "M15f", LongName = "M15f 19-42mm", PropName = "M15f", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerM15g = new DeviceScaleParameter(134) { ShortName = "M15g", LongName = "M15g 33-72mm", PropName = "M15g", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerM15h = new DeviceScaleParameter(135) { ShortName = "M15h", LongName = "M15h 57-126mm", PropName = "M15h", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerM15i = new DeviceScaleParameter(136) { ShortName = "M15i", LongName = "M15i 100-200mm", PropName = "M15i", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            // The 45° block repeats the six band ranges of the 15° block exactly, with only the
            // id, names and Angle changed.
            CloudRunnerM45d = new DeviceScaleParameter(145) { ShortName = "M45d", LongName = "M45d 6-13mm", PropName = "M45d", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM45e = new DeviceScaleParameter(146) { ShortName = "M45e", LongName = "M45e 11-24mm", PropName = "M45e", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM45f = new DeviceScaleParameter(147) { ShortName = "M45f", LongName = "M45f 19-42mm", PropName = "M45f", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM45g = new DeviceScaleParameter(148) { ShortName = "M45g", LongName = "M45g 33-72mm", PropName = "M45g", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM45h = new DeviceScaleParameter(149) { ShortName = "M45h", LongName = "M45h 57-126mm", PropName = "M45h", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM45i = new DeviceScaleParameter(150) { ShortName = "M45i", LongName = "M45i 100-200mm", PropName = "M45i", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerM60d = new DeviceScaleParameter(170) { ShortName = "M60d", LongName = "M60d 6-13mm", PropName = "M60d", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerM60e = new DeviceScaleParameter(171) { ShortName = "M60e", LongName = "M60e 11-24mm", PropName = "M60e", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerM60f = new DeviceScaleParameter(172) { ShortName = "M60f", LongName = "M60f 19-42mm", PropName = "M60f", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerM60g = new DeviceScaleParameter(173) { ShortName = "M60g", LongName = "M60g 33-72mm", PropName = "M60g", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerM60h = new DeviceScaleParameter(174) { ShortName = "M60h", LongName = "M60h 57-126mm", PropName = "M60h", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerM60i = new DeviceScaleParameter(175) { ShortName = "M60i", LongName = "M60i 100-200mm", PropName = "M60i", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            // Group entries take the already-built per-angle entries as an array in 15, 45, 60
            // order. They must stay below those assignments. Static fields start out null, so
            // moving a group above its children would store nulls in the array. Groups set no
            // Angle of their own.
            CloudRunnerMd = new DeviceScaleParameter(210, new DeviceScaleParameter[] { CloudRunnerM15d, CloudRunnerM45d, CloudRunnerM60d }) { ShortName = "Md", LongName = "Md 6-13mm", PropName = "Md", Value = ScaleMeasureValue.CloudRunner };
            CloudRunnerMe = new DeviceScaleParameter(211, new DeviceScaleParameter[] { CloudRunnerM15e, CloudRunnerM45e, CloudRunnerM60e }) { ShortName = "Me", LongName = "Me 11-24mm", PropName = "Me", Value = ScaleMeasureValue.CloudRunner };
            CloudRunnerMf = new DeviceScaleParameter(212, new DeviceScaleParameter[] { CloudRunnerM15f, CloudRunnerM45f, CloudRunnerM60f }) { ShortName = "Mf", LongName = "Mf 19-42mm", PropName = "Mf", Value = ScaleMeasureValue.CloudRunner };
            // The group ids run 210 to 215 for bands d to i. For example, Mg is 213 and holds the
            // entries with ids 134, 148 and 173.
            CloudRunnerMg = new DeviceScaleParameter(213, new DeviceScaleParameter[] { CloudRunnerM15g, CloudRunnerM45g, CloudRunnerM60g }) { ShortName = "Mg", LongName = "Mg 33-72mm", PropName = "Mg", Value = ScaleMeasureValue.CloudRunner };
            CloudRunnerMh = new DeviceScaleParameter(214, new DeviceScaleParameter[] { CloudRunnerM15h, CloudRunnerM45h, CloudRunnerM60h }) { ShortName = "Mh", LongName = "Mh 57-126mm", PropName = "Mh", Value = ScaleMeasureValue.CloudRunner };
            CloudRunnerMi = new DeviceScaleParameter(215, new DeviceScaleParameter[] { CloudRunnerM15i, CloudRunnerM45i, CloudRunnerM60i }) { ShortName = "Mi", LongName = "Mi 100-200mm", PropName = "Mi", Value = ScaleMeasureValue.CloudRunner };

            // The angle-specific texture entries prefix PropName with the angle, as in "15_Mcov".
            // The group below uses the bare "Mcov". ShortName likewise drops the angle, going from
            // "15 T" to "T".
            CloudRunnerTexture15 = new DeviceScaleParameter(183) { ShortName = "15 T", LongName = "15 Texture", PropName = "15_Mcov", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerTexture45 = new DeviceScaleParameter(184) { ShortName = "45 T", LongName = "45 Texture", PropName = "45_Mcov", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerTexture60 = new DeviceScaleParameter(185) { ShortName = "60 T", LongName = "60 Texture", PropName = "60_Mcov", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            // Id 216 follows the six M-band groups, and this group's children are ids 183, 184 and
            // 185. It must come after those three assignments for the same reason as the band
            // groups.
            CloudRunnerTextureGroup = new DeviceScaleParameter(216, new DeviceScaleParameter[] { CloudRunnerTexture15, CloudRunnerTexture45, CloudRunnerTexture60 }) { ShortName = "T", LongName = "Texture", PropName = "Mcov", Value = ScaleMeasureValue.CloudRunner };

            // Mottling follows the texture pattern: ids 186 to 188 per angle, PropName prefixed by
            // the angle ("15_Mw"), and group 217 with PropName "Mw".
            CloudRunnerMottling15 = new DeviceScaleParameter(186) { ShortName = "15 M", LongName = "15 Mottling", PropName = "15_Mw", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerMottling45 = new DeviceScaleParameter(187) { ShortName = "45 M", LongName = "45 Mottling", PropName = "45_Mw", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerMottling60 = new DeviceScaleParameter(188) { ShortName = "60 M", LongName = "60 Mottling", PropName = "60_Mw", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            CloudRunnerMottlingGroup = new DeviceScaleParameter(217, new DeviceScaleParameter[] { CloudRunnerMottling15, CloudRunnerMottling45, CloudRunnerMottling60 }) { ShortName = "M", LongName = "Mottling", PropName = "Mw", Value = ScaleMeasureValue.CloudRunner };

            // In the striping entries, LongName joins angle and word with an underscore
            // ("15_Striping"), whereas the texture and mottling LongNames use a space. ShortName
            // and PropName are identical here.
            CloudRunnerStriping15 = new DeviceScaleParameter(189) { ShortName = "15STR", LongName = "15_Striping", PropName = "15STR", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle15 };
            CloudRunnerStriping45 = new DeviceScaleParameter(190) { ShortName = "45STR", LongName = "45_Striping", PropName = "45STR", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle45 };
            CloudRunnerStriping60 = new DeviceScaleParameter(191) { ShortName = "60STR", LongName = "60_Striping", PropName = "60STR", Value = ScaleMeasureValue.CloudRunner, Angle = ScaleAngle.Angle60 };
            // The striping group's PropName is "St" while its ShortName is "S". Matching between
            // the two therefore cannot use one string for both.
            CloudRunnerStripingGroup = new DeviceScaleParameter(218, new DeviceScaleParameter[] { CloudRunnerStriping15, CloudRunnerStriping45, CloudRunnerStriping60 }) { ShortName = "S", LongName = "Striping", PropName = "St", Value = ScaleMeasureValue.CloudRunner };

            // Gloss ids 101 to 105 follow the angle order 20, 60, 85, 45, 75, not ascending angle.
            // The reflectivity ids 106 to 110 repeat that same order. Angle is not set on any of
            // these entries, so the angle appears only in the name strings.
            MicroGlossGloss20 = new DeviceScaleParameter(101) { ShortName = "R20 GU", LongName = "20° GU", PropName = "R20 gloss", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossGloss60 = new DeviceScaleParameter(102) { ShortName = "R60 GU", LongName = "60° GU", PropName = "R60 gloss", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossGloss85 = new DeviceScaleParameter(103) { ShortName = "R85 GU", LongName = "85° GU", PropName = "R85 gloss", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossGloss45 = new DeviceScaleParameter(104) { ShortName = "R45 GU", LongName = "45° GU", PropName = "R45 gloss", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossGloss75 = new DeviceScaleParameter(105) { ShortName = "R75 GU", LongName = "75° GU", PropName = "R75 gloss", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossReflectivity20 = new DeviceScaleParameter(106) { ShortName = "r20 %", LongName = "20° %", PropName = "Refl20", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossReflectivity60 = new DeviceScaleParameter(107) { ShortName = "r60 %", LongName = "60° %", PropName = "Refl60", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossReflectivity85 = new DeviceScaleParameter(108) { ShortName = "r85 %", LongName = "85° %", PropName = "Refl85", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossReflectivity45 = new DeviceScaleParameter(109) { ShortName = "r45 %", LongName = "45° %", PropName = "Refl45", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossReflectivity75 = new DeviceScaleParameter(110) { ShortName = "r75 %", LongName = "75° %", PropName = "Refl75", Value = ScaleMeasureValue.MicroGloss };

            // The two thickness entries take ids 111 and 112. They differ only in names: LongName
            // is "mil" or "µm", and the ShortName is plain ASCII "mic".
            MicroGlossThicknessMil = new DeviceScaleParameter(111) { ShortName = "mil", LongName = "mil", PropName = "mil", Value = ScaleMeasureValue.MicroGloss };
            MicroGlossThicknessMic = new DeviceScaleParameter(112) { ShortName = "mic", LongName = "µm", PropName = "mic", Value = ScaleMeasureValue.MicroGloss };

            // Each difference entry reuses the PropName of its absolute counterpart and adds
            // NeedsReference = true. "R20 gloss" therefore names both id 101 and id 113, and only
            // the id or the flag distinguishes them. The offset between counterparts is always 12:
            // 101 pairs with 113, and 106 pairs with 118.
            MicroGlossdGloss20 = new DeviceScaleParameter(113) { ShortName = "dR20 GU", LongName = "d20° GU", PropName = "R20 gloss", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdGloss60 = new DeviceScaleParameter(114) { ShortName = "dR60 GU", LongName = "d60° GU", PropName = "R60 gloss", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdGloss85 = new DeviceScaleParameter(115) { ShortName = "dR85 GU", LongName = "d85° GU", PropName = "R85 gloss", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdGloss45 = new DeviceScaleParameter(116) { ShortName = "dR45 GU", LongName = "d45° GU", PropName = "R45 gloss", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdGloss75 = new DeviceScaleParameter(117) { ShortName = "dR75 GU", LongName = "d75° GU", PropName = "R75 gloss", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            // The difference reflectivity block, ids 118 to 122, mirrors ids 106 to 110 in the
            // same 20, 60, 85, 45, 75 angle order.
            MicroGlossdReflectivity20 = new DeviceScaleParameter(118) { ShortName = "dr20 %", LongName = "d20° %", PropName = "Refl20", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdReflectivity60 = new DeviceScaleParameter(119) { ShortName = "dr60 %", LongName = "d60° %", PropName = "Refl60", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdReflectivity85 = new DeviceScaleParameter(120) { ShortName = "dr85 %", LongName = "d85° %", PropName = "Refl85", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdReflectivity45 = new DeviceScaleParameter(121) { ShortName = "dr45 %", LongName = "d45° %", PropName = "Refl45", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };
            MicroGlossdReflectivity75 = new DeviceScaleParameter(122) { ShortName = "dr75 %", LongName = "d75° %", PropName = "Refl75", Value = ScaleMeasureValue.MicroGloss, NeedsReference = true };

            // The two Temp entries set only ShortName and LongName. PropName, Value, Angle and the
            // flags are whatever DeviceScaleParameter gives by default.
            BYKmacTempC = new DeviceScaleParameter(92) { ShortName = "Temp C", LongName = "Temperature C" };
            BYKmacTempF = new DeviceScaleParameter(93) { ShortName = "Temp F", LongName = "Temperature F" };

            // The color entries set Angle and a Value of L, A, B, C or H, but no PropName. Each
            // angle takes five consecutive ids in L, a, b, C, h order. For example, the 105 block
            // uses 989 to 993, so C*105 is 989 + 3 = 992.
            BYKmacColorL105 = new DeviceScaleParameter(989) { ShortName = "L*105", LongName = "L*105", Angle = ScaleAngle.Angle105, Value = ScaleMeasureValue.L };
            BYKmacColorA105 = new DeviceScaleParameter(990) { ShortName = "a*105", LongName = "a*105", Angle = ScaleAngle.Angle105, Value = ScaleMeasureValue.A };
            BYKmacColorB105 = new DeviceScaleParameter(991) { ShortName = "b*105", LongName = "b*105", Angle = ScaleAngle.Angle105, Value = ScaleMeasureValue.B };
            BYKmacColorC105 = new DeviceScaleParameter(992) { ShortName = "C*105", LongName = "C*105", Angle = ScaleAngle.Angle105, Value = ScaleMeasureValue.C };
            BYKmacColorH105 = new DeviceScaleParameter(993) { ShortName = "h 105", LongName = "h 105", Angle = ScaleAngle.Angle105, Value = ScaleMeasureValue.H };

            // The minus-15 block uses AngleMin15 and writes its names with no space before the
            // sign ("L*-15"). The positive 15 block writes "L* 15" with a space, so the two
            // strings never collide.
            BYKmacColorLMinus15 = new DeviceScaleParameter(1001) { ShortName = "L*-15", LongName = "L*-15", Angle = ScaleAngle.AngleMin15, Value = ScaleMeasureValue.L };
            BYKmacColorAMinus15 = new DeviceScaleParameter(1002) { ShortName = "a*-15", LongName = "a*-15", Angle = ScaleAngle.AngleMin15, Value = ScaleMeasureValue.A };
            BYKmacColorBMinus15 = new DeviceScaleParameter(1003) { ShortName = "b*-15", LongName = "b*-15", Angle = ScaleAngle.AngleMin15, Value = ScaleMeasureValue.B };
            BYKmacColorCMinus15 = new DeviceScaleParameter(1004) { ShortName = "C*-15", LongName = "C*-15", Angle = ScaleAngle.AngleMin15, Value = ScaleMeasureValue.C };
            BYKmacColorHMinus15 = new DeviceScaleParameter(1005) { ShortName = "h -15", LongName = "h -15", Angle = ScaleAngle.AngleMin15, Value = ScaleMeasureValue.H };

            // The Angle15 block uses ids 1032 to 1036. This Angle value is the same one the 15°
            // cloud entries use, so filtering by Angle alone returns both kinds of entry.
            BYKmacColorL15 = new DeviceScaleParameter(1032) { ShortName = "L* 15", LongName = "L* 15", Angle = ScaleAngle.Angle15, Value = ScaleMeasureValue.L };
            BYKmacColorA15 = new DeviceScaleParameter(1033) { ShortName = "a* 15", LongName = "a* 15", Angle = ScaleAngle.Angle15, Value = ScaleMeasureValue.A };
            BYKmacColorB15 = new DeviceScaleParameter(1034) { ShortName = "b* 15", LongName = "b* 15", Angle = ScaleAngle.Angle15, Value = ScaleMeasureValue.B };
            BYKmacColorC15 = new DeviceScaleParameter(1035) { ShortName = "C* 15", LongName = "C* 15", Angle = ScaleAngle.Angle15, Value = ScaleMeasureValue.C };
            BYKmacColorH15 = new DeviceScaleParameter(1036) { ShortName = "h 15", LongName = "h 15", Angle = ScaleAngle.Angle15, Value = ScaleMeasureValue.H };

            // The blocks for angles 25, 45, 75 and 110 follow the same five-id layout. For
            // example, h 45 is 1094 + 4 = 1098.
            BYKmacColorL25 = new DeviceScaleParameter(1063) { ShortName = "L* 25", LongName = "L* 25", Angle = ScaleAngle.Angle25, Value = ScaleMeasureValue.L };
            BYKmacColorA25 = new DeviceScaleParameter(1064) { ShortName = "a* 25", LongName = "a* 25", Angle = ScaleAngle.Angle25, Value = ScaleMeasureValue.A };
            BYKmacColorB25 = new DeviceScaleParameter(1065) { ShortName = "b* 25", LongName = "b* 25", Angle = ScaleAngle.Angle25, Value = ScaleMeasureValue.B };
            BYKmacColorC25 = new DeviceScaleParameter(1066) { ShortName = "C* 25", LongName = "C* 25", Angle = ScaleAngle.Angle25, Value = ScaleMeasureValue.C };
            BYKmacColorH25 = new DeviceScaleParameter(1067) { ShortName = "h 25", LongName = "h 25", Angle = ScaleAngle.Angle25, Value = ScaleMeasureValue.H };

            BYKmacColorL45 = new DeviceScaleParameter(1094) { ShortName = "L* 45", LongName = "L* 45", Angle = ScaleAngle.Angle45, Value = ScaleMeasureValue.L };
            BYKmacColorA45 = new DeviceScaleParameter(1095) { ShortName = "a* 45", LongName = "a* 45", Angle = ScaleAngle.Angle45, Value = ScaleMeasureValue.A };
            BYKmacColorB45 = new DeviceScaleParameter(1096) { ShortName = "b* 45", LongName = "b* 45", Angle = ScaleAngle.Angle45, Value = ScaleMeasureValue.B };
            BYKmacColorC45 = new DeviceScaleParameter(1097) { ShortName = "C* 45", LongName = "C* 45", Angle = ScaleAngle.Angle45, Value = ScaleMeasureValue.C };
            BYKmacColorH45 = new DeviceScaleParameter(1098) { ShortName = "h 45", LongName = "h 45", Angle = ScaleAngle.Angle45, Value = ScaleMeasureValue.H };

            BYKmacColorL75 = new DeviceScaleParameter(1125) { ShortName = "L* 75", LongName = "L* 75", Angle = ScaleAngle.Angle75, Value = ScaleMeasureValue.L };
            BYKmacColorA75 = new DeviceScaleParameter(1126) { ShortName = "a* 75", LongName = "a* 75", Angle = ScaleAngle.Angle75, Value = ScaleMeasureValue.A };
            BYKmacColorB75 = new DeviceScaleParameter(1127) { ShortName = "b* 75", LongName = "b* 75", Angle = ScaleAngle.Angle75, Value = ScaleMeasureValue.B };
            BYKmacColorC75 = new DeviceScaleParameter(1128) { ShortName = "C* 75", LongName = "C* 75", Angle = ScaleAngle.Angle75, Value = ScaleMeasureValue.C };
            BYKmacColorH75 = new DeviceScaleParameter(1129) { ShortName = "h 75", LongName = "h 75", Angle = ScaleAngle.Angle75, Value = ScaleMeasureValue.H };

            // The Angle110 block, ids 1156 to 1160, is the last color block. Its names contain
            // "110", one digit longer than the names of the other blocks.
            BYKmacColorL110 = new DeviceScaleParameter(1156) { ShortName = "L* 110", LongName = "L* 110", Angle = ScaleAngle.Angle110, Value = ScaleMeasureValue.L };
            BYKmacColorA110 = new DeviceScaleParameter(1157) { ShortName = "a* 110", LongName = "a* 110", Angle = ScaleAngle.Angle110, Value = ScaleMeasureValue.A };
            BYKmacColorB110 = new DeviceScaleParameter(1158) { ShortName = "b* 110", LongName = "b* 110", Angle = ScaleAngle.Angle110, Value = ScaleMeasureValue.B };
            BYKmacColorC110 = new DeviceScaleParameter(1159) { ShortName = "C* 110", LongName = "C* 110", Angle = ScaleAngle.Angle110, Value = ScaleMeasureValue.C };
            BYKmacColorH110 = new DeviceScaleParameter(1160) { ShortName = "h 110", LongName = "h 110", Angle = ScaleAngle.Angle110, Value = ScaleMeasureValue.H };

            // The W1–W4, G and F entries use contiguous ids 13 to 18, just below the spectrum ids
            // that start at 19.
            WaveScanTW1 = new DeviceScaleParameter(13) { ShortName = "W1", LongName = "W1", PropName = "W1", Value = ScaleMeasureValue.WaveScan };
            WaveScanTW2 = new DeviceScaleParameter(14) { ShortName = "W2", LongName = "W2", PropName = "W2", Value = ScaleMeasureValue.WaveScan };
            WaveScanTW3 = new DeviceScaleParameter(15) { ShortName = "W3", LongName = "W3", PropName = "W3", Value = ScaleMeasureValue.WaveScan };
            WaveScanTW4 = new DeviceScaleParameter(16) { ShortName = "W4", LongName = "W4", PropName = "W4", Value = ScaleMeasureValue.WaveScan };
            // ShortName is lowercase "g" here, while LongName and PropName are uppercase "G".
            // Matching on ShortName must respect that case.
            WaveScanTG = new DeviceScaleParameter(17) { ShortName = "g", LongName = "G", PropName = "G", Value = ScaleMeasureValue.WaveScan };
            WaveScanTF = new DeviceScaleParameter(18) { ShortName = "F", LongName = "F", PropName = "F", Value = ScaleMeasureValue.WaveScan };
            // The mH and mT entries take ids 60 and 61, directly before the PT entries at 62 and
            // 63.
            WaveScanTmH = new DeviceScaleParameter(60) { ShortName = "mH", LongName = "mH", PropName = "mH", Value = ScaleMeasureValue.WaveScan };
            WaveScanTmT = new DeviceScaleParameter(61) { ShortName = "mT", LongName = "mT", PropName = "mT", Value = ScaleMeasureValue.WaveScan };
            // AOP and D-OP are measured against a reference; they take the free ids after FGD.
            WaveScanAOP = new DeviceScaleParameter(88) { ShortName = "AOP", LongName = "AOP", PropName = "AOP", Value = ScaleMeasureValue.WaveScan, NeedsReference = true };
            // Id 89 is not assigned anywhere in this constructor. ShortName and PropName are "dOP"
            // while LongName is "D-OP", so the displayed text does not match the key.
            WaveScandOP = new DeviceScaleParameter(90) { ShortName = "dOP", LongName = "D-OP", PropName = "dOP", Value = ScaleMeasureValue.WaveScan, NeedsReference = true };
        }
    }
}
