/*
 * Builds two fixed sets of reference spectra and scalar values, plus a list of measure values, and
 * uses them to check results from BYKmacWrapper and BYKmacMath. The static constructor fills the
 * shared static state once: first BYKmac23mm and BYKmacI23mm, then MeasureValues. MeasureValues is
 * built from XML files under the asset folder, followed by one generated reference value per
 * catalog number in the BYKmac family. RunTest then runs the individual checks in a fixed order;
 * most of them fill a spectrum object from the reference data, call a wrapper calculation and
 * compare the result with expected numbers after truncation. XML loading runs LoadTestData, then
 * LoadMeasureValue, which uses GetResolution, GetStartValue and GetScaleId for the attribute
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Math.Test
{
    public class BYKmacWrapperTest
    {
        /// <summary>
        /// Shared by every check and used only to log an error just before an
        /// InvalidProgramException is thrown.
        /// </summary>
        private static ILorvenexLogger logger = LoggerManager.CreateLogger(typeof(BYKmacWrapperTest));

        /// <summary>
        /// Holds the file-based values first and the generated reference values after them, so
        /// index 0 and 1 come from files whenever at least two files load.
        /// </summary>
        public static List<MeasureValue> MeasureValues { get; private set; }
        /// <summary>
        /// Built from six 31-point arrays, two null arrays and ten scalar values; RunEffectTest
        /// reads its sparkle intensity, area and grade properties.
        /// </summary>
        public static BYKmacTestData BYKmac23mm { get; private set; }
        /// <summary>
        /// Built from eight 31-point arrays and ten scalar values; unlike BYKmac23mm, no array
        /// argument is null, and RunColorITest reads its CEm array.
        /// </summary>
        public static BYKmacTestData BYKmacI23mm { get; private set; }

        /// <summary>
        /// The runtime runs this once, before RunTest or any static member is first used, so the
        /// data is in place when the checks read it. If anything here throws, for example in
        /// generating reference values, using the type later fails with a
        /// TypeInitializationException.
        /// </summary>
        static BYKmacWrapperTest()
        {
            // Every array holds 31 points, matching the fixed loop length in both FillSpectrum
            // overloads.
            BYKmac23mm = new BYKmacTestData
                (new float[] { 
                    198.614f,   206.5348f,  210.1875f,  212.4358f,  214.3971f,  215.7659f,  216.9034f,
	                217.5998f,  217.6692f,  217.8791f,  218.3781f,  218.0947f,  217.198f ,  216.861f ,
	                215.7078f,  214.6849f,  213.2301f,  211.4547f,  210.0264f,  208.9023f,  208.6407f,
	                208.2931f,  208.533f ,  208.971f ,  209.5041f,  209.6461f,  209.3456f,  208.5734f,
	                207.8408f,  208.1602f,  208.5801f },
                new float[] { 
		            176.1153f,  181.7845f,  183.6717f,  185.6647f,  186.827f ,  188.1952f,  189.2181f,
		            189.7077f,  189.6312f,  189.2413f,  189.0893f,  189.3306f,  189.435f ,  189.3242f,
		            188.4458f,  187.487f ,  186.3216f,  185.2329f,  184.1759f,  183.2916f,  182.759f ,
		            182.7737f,  182.8625f,  182.9894f,  183.1825f,  183.1402f,  182.8352f,  182.2582f,
		            181.7059f,  181.9379f,  182.311f },
                new float[] { 
		            107.7443f,  110.8709f,  111.8927f,  113.0566f,  113.6119f,  114.0651f,  114.4767f,
		            114.5829f,  114.2705f,  113.8463f,  113.6436f,  113.6496f,  113.7206f,  113.6837f,
		            112.9957f,  112.2429f,  111.357f ,  110.5886f,  109.9066f,  109.3767f,  109.0061f,
		            108.9415f,  108.9089f,  108.9375f,  108.9303f,  108.6892f,  108.4432f,  108.1765f,
		            107.9112f,  108.0882f,  108.2953f },
                new float[] { 
		             36.01127f,  36.91443f,  37.13235f,  37.23116f,  37.27849f,  37.25545f,  37.2202f , 
		             37.15036f,  37.00597f,  36.83485f,  36.67303f,  36.50055f,  36.33992f,  36.10352f,
		             35.87106f,  35.56224f,  35.1759f ,  34.78983f,  34.51537f,  34.32118f,  34.10139f,
		             33.94415f,  33.83595f,  33.92596f,  34.01414f,  33.90674f,  33.78719f,  33.6575f ,
		             33.54748f,  33.59399f,  33.65236f },
                new float[] { 
		             13.55077f,  13.98298f,  14.06345f,  14.05235f,  14.00235f,  13.94666f,  13.88688f ,
		             13.79174f,  13.65185f,  13.51287f,  13.40623f,  13.27964f,  13.13622f,  13.00142f,
		             12.78315f,  12.57618f,  12.31986f,  12.0879f ,  11.90274f,  11.75376f,  11.66442f,
		             11.58718f,  11.57695f,  11.61042f,  11.64276f,  11.6188f ,  11.57642f,  11.51568f,
		             11.45666f,  11.46812f,  11.48808f },
                new float[] { 
		              9.312077f,  9.692464f,  9.794752f,  9.814801f,  9.758985f,  9.666342f,  9.59037f ,
		              9.512649f,  9.410515f,  9.304595f,  9.205609f,  9.085522f,  8.916377f,  8.750879f,
		              8.556225f,  8.337684f,  8.10163f ,  7.876466f,  7.697901f,  7.562243f,  7.470977f,
		              7.409121f,  7.409882f,  7.44799f ,  7.485995f,  7.488785f,  7.456496f,  7.392406f,
		              7.337208f,  7.364677f,  7.398753f },
                null, null, 
                7.726545f, 10.94325f, 14.73668f, 15.33749f, 27.0067f, 31.13629f,
                26.47672f, 5.216957f, 6.697237f, 6.253053f
                );

            // Each of the eight arrays also holds 31 points; the last of the ten scalar values is
            // 0.
            BYKmacI23mm = new BYKmacTestData
                (new float[] { 
		             91.16671f,   89.8212f ,   87.89321f,   77.281525f,  63.27423f,   55.749634f,  51.93948f,
		             44.052296f,  40.917538f,  43.098976f,  45.47705f,   45.02768f,   41.134884f,  43.194378f,
		             44.88908f,   37.031998f,  30.537752f,  32.616104f,  41.423885f,  69.669136f, 104.172806f,
		            124.13161f,  134.31508f,  140.63258f,  146.71957f,  150.85791f,  154.8421f,  158.32913f,
		            161.69313f,  163.71489f,  165.81279f },
                new float[] { 
		             77.390236f,  75.60192f,   73.33521f,   64.534424f,  52.08952f,   45.090473f,  40.91694f,
		             33.385708f,  31.485289f,  34.599174f,  36.82782f,   36.54648f,   32.515343f,  34.413536f,
		             36.10877f,   28.79507f,   22.865902f,  25.117184f,  33.47719f,   60.019386f,  90.26821f,
		            106.536896f, 114.33408f,  118.98538f,  123.43876f,  126.334915f, 128.9934f,  130.97684f,
		            132.87804f,  134.13599f,  135.4973f },
                new float[] { 
		             44.47226f,   42.364033f,  40.0702f,    34.323948f,  26.91016f,   22.808985f,  20.158596f,
		             15.913025f,  15.013929f,  17.027956f,  18.369022f,  17.967997f,  15.809174f,  17.022049f,
		             17.93164f,   13.549622f,  10.264563f,  12.368043f,  18.953236f,  38.747547f,  60.592655f,
		             70.59209f,   74.17082f,   75.71546f,   77.13082f,   77.801926f,  78.4387f,    78.84848f,
		             79.199776f,  79.30219f,   79.42629f },
                new float[] { 
		             20.651678f,  18.717182f,  16.728773f,  14.062437f,  11.019091f,   9.47863f,    8.367718f,
		              6.839881f,   6.698234f,   7.685259f,   8.185178f,   7.907476f,   7.0911202f,  7.722222f,
		              7.928488f,   5.992583f,   4.909874f,   6.7908597f, 11.631376f,  25.022678f,  38.712906f,
		             43.106483f,  43.19314f,   42.404747f,  41.617252f,  40.757957f,  39.909184f,  39.103764f,
		             38.29661f,   37.672375f,  37.059467f },
                new float[] { 
		             10.059808f,   8.734855f,   7.388049f,   6.00584f,    4.8453193f,  4.300973f,   3.912078f,
		              3.43405f,    3.4790921f,  3.874028f,   4.0392637f,  3.833278f,   3.5870743f,  3.891528f,
		              3.8769686f,  3.113938f,   2.93229f,    4.4460716f,  8.007474f,  18.410698f,  29.513836f,
		             32.436962f,  31.578678f,  30.115627f,  28.683212f,  27.385216f,  26.163836f,  25.128004f,
		             24.072622f,  23.160673f,  22.26496f },
                new float[] { 
		              6.394216f,   5.328661f,   4.276358f,   3.4721537f,  2.8810103f,  2.627266f,   2.46184f,
		              2.288409f,   2.3684042f,  2.590569f,   2.6611748f,  2.530012f,   2.4233143f,  2.610645f,
		              2.5550406f,  2.158098f,   2.2095191f,  3.4685237f,  6.3655972f, 15.688518f,  26.817406f,
		             30.448421f,  29.99999f,   28.758516f,  27.525581f,  26.300837f,  25.126945f,  24.096613f,
		             23.059343f,  22.120283f,  21.197659f },
                new float[] { 
		             -0.0001869202f, -0.0002784729f, -0.0003738403f, -0.0002794266f, -0.0002794266f, -0.0001859665f,  0.001681328f,
		              0.003363132f,   0.003546238f,   0.003544807f,   0.001680374f,   0.005136013f,   0.007003307f,   0.006539345f,
		              0.005605221f,   0.03522444f,    0.3237238f  ,   0.3237834f  ,   0.3232155f  ,   0.3227711f  ,   0.3222618f  ,
		              0.2611847f  ,   0.4776726f  ,   0.6343651f  ,   0.767704f   ,   0.766819f   ,   0.7666397f  ,   0.7664261f  ,
                      0.7655983f  ,   0.7655411f  ,   0.7656403f  },
                new float[] { 
		             -0.2682266f   , -0.2737865f   , -0.2800598f   , -0.3014154f   , -0.3308668f   , -0.3449936f   , -0.3490324f   , 
		             -0.3681455f   , -0.3807616f   , -0.4113903f   , -0.3890858f   , -0.3875437f   , -0.3948903f   , -0.3774228f   ,
		             -0.3166728f   , -0.1862116f   , -0.2036357f   , -0.1982517f   , -0.1713285f   , -0.1080894f   , -0.04665375f  ,
		              0.0005607605f,  0.0004653931f,  0.0004653931f,  0.0002784729f,  0.0002784729f,  0.0002784729f,  0.0002784729f,
                      9.536743e-05f,  9.155273e-05f,  0.0001869202f },
				  1.912974f,
				  3.600003f,
				  1.530783f,
				  1.093726f,
				  10.90053f,
				  3.31971f,
				  0.4231771f,
				  1.456133f,
				  0.03313122f,
				  0f
                ); 

            // Runs last in the static constructor, because the generated reference values read
            // BYKmac23mm and BYKmacI23mm assigned above.
            InitializeMeasureValues();
        }

        /// <summary>
        /// The spectrum value is passed by ref, so the writes reach the caller's variable even if
        /// TSpectrumValue is a value type. The Spectrum collection it creates needs at least six
        /// entries, each with at least 31 values.
        /// </summary>
        internal static void FillSpectrum(ref TSpectrumValue value, BYKmacTestData data)
        {
            // Exactly 31 points are copied into each of the six angle channels, so every array in
            // the test data must hold at least 31 values or this throws.
            for (int i = 0; i < 31; i++)
            {
                // Channel index 0 to 5 is filled from N15, P15, P25, P45, P75 and P110 in that
                // order, so changing this order changes which expected values each index is
                // checked against.
                value.Spectrum[0].Value[i] = data.N15[i];
                value.Spectrum[1].Value[i] = data.P15[i];
                value.Spectrum[2].Value[i] = data.P25[i];
                value.Spectrum[3].Value[i] = data.P45[i];
                value.Spectrum[4].Value[i] = data.P75[i];
                value.Spectrum[5].Value[i] = data.P110[i];
            }
            // The angle mask is set after the spectra are filled; 63 has the low six bits set,
            // matching the six channels written above.
            value.Angles = 63;
        }


        /// <summary>
        /// Each check logs and throws InvalidProgramException on mismatch, so the first failing
        /// check stops the later ones.
        /// </summary>
        public static void RunTest()
        {
            // RunDifferenceTest comes first and depends on MeasureValues, which the static
            // constructor has already filled by the time this body runs.
            RunDifferenceTest();
            RunColorTest();
            RunColorITest();
            RunEffectTest();
            RunSFactorsTest();
        }

        /// <summary>
        /// The result of GetDifference is discarded, so this check fails only if building the
        /// standard or computing the difference throws.
        /// </summary>
        private static void RunDifferenceTest()
        {
            var config = StandardOperations.CreateDefaultIndividualStandard("test", DeviceFamily.DefaultFamilies);

            // The cursor wraps the single default configuration in one part, created with the flag
            // set to true; the facade is then built over it as an individual standard.
            var setCurser = new Model.StandardFascadeCursor(new[] { new Model.StandardFascadeCursorPart(config, true) });
            var standard = new Model.StandardFascade(Model.StandardFascadeType.IndividualStandard, setCurser, DeviceFamily.DefaultFamilies);
            standard.MakeDefault();

            // Uses the first two loaded values, so at least two must be present before this runs.
            BYKmacMath.Instance.GetDifference(standard, MeasureValues[0], MeasureValues[1]);
        }

        private static void RunEffectTest()
        {
            // Each grade is computed from the stored intensity and area for one angle and checked
            // against the stored grade for the same angle. For example, a computed 5.8 matches a
            // stored 5.2, because both truncate to 5.
            var sparkle15 = BYKmacWrapper.CalcSparkleGrade(BYKmac23mm.SparkleInt15, BYKmac23mm.SparkleArea15);
            var sparkle45 = BYKmacWrapper.CalcSparkleGrade(BYKmac23mm.SparkleInt45, BYKmac23mm.SparkleArea45);
            var sparkle75 = BYKmacWrapper.CalcSparkleGrade(BYKmac23mm.SparkleInt75, BYKmac23mm.SparkleArea75);

            if (!Compare(sparkle15, BYKmac23mm.SparkleGrade15)
                || !Compare(sparkle45, BYKmac23mm.SparkleGrade45)
                || !Compare(sparkle75, BYKmac23mm.SparkleGrade75)
                )
            {
                logger.LogError("BYKmacWrapperTest::RunEffectTest(): CalcSparkleGrade() failed.");
                throw new InvalidProgramException("BYKmacWrapperTest::RunEffectTest() failed.");
            }
        }

        private static void RunSFactorsTest()
        {
            // No result is compared here, so this check only fails if filling the spectrum or
            // CalcSFactors throws.
            TSpectrumValue spectrum = TSpectrumValue.Create();

            FillSpectrum(ref spectrum, BYKmac23mm);

            // The spectrum is passed by ref, so CalcSFactors can work on the same object
            // FillSpectrum filled; the three 1f arguments are passed as given.
            BYKmacWrapper.CalcSFactors(ref spectrum, TIlluminationObserver.D65_10, TToleranceMethode.dEpDIN_mod, 1f, 1f, 1f);
        }

        private static void RunColorITest()
        {
            TSpectrumValue spectrum = TSpectrumValue.Create();

            // phase 1
            FillSpectrum(ref spectrum, BYKmacI23mm);
            // Uses the same illuminant/observer setting as RunColorTest, so both checks run
            // CalcColor under the same conditions. For example, L[0] passes for any computed value
            // from 80 up to but not including 81.
            var color = BYKmacWrapper.CalcColor(ref spectrum, TIlluminationObserver.D65_10);
            // Expected values are whole numbers and are compared after truncation, so each
            // computed value only has to fall in the same integer interval.
            if (!Compare(color.L[0], 80)
                || !Compare(color.L[1], 74)
                || !Compare(color.L[2], 58)
                || !Compare(color.L[3], 44)
                || !Compare(color.L[4], 36)
                || !Compare(color.L[5], 34)
                || !Compare(color.a[0], 46)
                || !Compare(color.a[1], 46)
                || !Compare(color.a[2], 46)
                || !Compare(color.a[3], 41)
                || !Compare(color.a[4], 40)
                || !Compare(color.a[5], 41)
                || !Compare(color.h[0], 357)
                || !Compare(color.h[1], 358)
                || !Compare(color.h[2], 4)
                || !Compare(color.h[3], 14)
                || !Compare(color.h[4], 25)
                || !Compare(color.h[5], 30))
            {
                logger.LogError("BYKmacWrapperTest::RunColorITest(): CalcColor() failed.");
                throw new InvalidProgramException("BYKmacWrapperTest::RunColorITest() failed.");
            }

            // phase 2
            TSpectrum spectrumCEm = TSpectrum.Create();
            // Only the I23mm data carries the CEm spectrum; the 23mm data passes null there and
            // would fail here.
            FillSpectrum(ref spectrumCEm, BYKmacI23mm.CEm);
            // The emission result passes for any value from 27 up to but not including 28.
            if (!Compare(BYKmacWrapper.CalcIntEmission(ref spectrumCEm), 27))
            {
                logger.LogError("BYKmacWrapperTest::RunColorITest(): CalcIntEmission() failed.");
                throw new InvalidProgramException("BYKmacWrapperTest::RunColorITest() failed.");
            }
        }

        /// <summary>
        /// Copies the first 31 values only, so the source array must hold at least 31 entries.
        /// </summary>
        private static void FillSpectrum(ref TSpectrum spectrumCEm, float[] values)
        {
            // Unlike the TSpectrumValue overload, this one fills a single spectrum and sets no
            // angle mask.
            for (int i = 0; i < 31; i++)
                spectrumCEm.Value[i] = values[i];
        }

        private static void RunColorTest()
        {
            TSpectrumValue spectrum = TSpectrumValue.Create();

            FillSpectrum(ref spectrum, BYKmac23mm);
            // Only this check tests Flop; RunColorITest leaves it unchecked. For a negative
            // expectation such as a[1] = -1, any value above -2 and up to -1 passes, because
            // truncation moves toward zero.
            var color = BYKmacWrapper.CalcColor(ref spectrum, TIlluminationObserver.D65_10);
            if (   !Compare(color.L[0], 133) 
                || !Compare(color.L[1], 126) 
                || !Compare(color.L[2], 104) 
                || !Compare(color.L[3],  66) 
                || !Compare(color.L[4],  42) 
                || !Compare(color.L[5],  34) 
                || !Compare(color.a[0],  -2)
                || !Compare(color.a[1],  -1)
                || !Compare(color.a[2],  -1)
                || !Compare(color.a[3],  -1)
                || !Compare(color.a[4],  -1)
                || !Compare(color.a[5],  -1)
                || !Compare(color.h[0], 194)
                || !Compare(color.h[1], 193)
                || !Compare(color.h[2], 216)
                || !Compare(color.h[3], 238)
                || !Compare(color.h[4], 246)
                || !Compare(color.h[5], 245)
                || !Compare(color.Flop,  11)
                )
            {
                logger.LogError("BYKmacWrapperTest::RunColorTest(): CalcColor() failed.");
                throw new InvalidProgramException("BYKmacWrapperTest::RunColorTest() failed.");
            }
        }


        /// <summary>
        /// Both floats are widened to double before truncation. A NaN result never passes, because
        /// Truncate keeps NaN and NaN never equals any value.
        /// </summary>
        private static bool Compare(float p1, float p2)
        {
            // Both values are truncated toward zero before comparing, so only the integer parts
            // must match: 133.9 and 133.1 pass, 133.9 and 134.0 fail, and -1.9 matches -1.2
            // because both truncate to -1.
            return System.Math.Truncate(p1) == System.Math.Truncate(p2);
        }

        private static void InitializeMeasureValues()
        {
            MeasureValues = new List<MeasureValue>();

            // The folder is looked up relative to the application's base directory, not the
            // current working directory.
            var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets\\MeasureValues");
            // Without the asset folder no file data is loaded and the reference values are skipped
            // too, leaving MeasureValues empty; RunDifferenceTest then fails on index access.
            if (!Directory.Exists(directory))
                return;

            // The query is lazy and runs when AddRange enumerates it. Files are taken in the order
            // GetFiles returns them and are not sorted, so that order decides which files become
            // MeasureValues[0] and [1].
            var list = Directory.GetFiles(directory, "*.xml")
                .Select(file => new { file = file, data = BYKmacWrapperTest.LoadTestData(file) })
                .Where(a => a.data != null)
                .Select(a => a.data);

            MeasureValues.AddRange(list);

            // Each generated reference value gets a consecutive serial number, starting from this
            // value and increasing by one per catalog number.
            int serialNumber = 1029298;
            // Each catalog number adds one value with a new Guid, the current time and the fixed
            // name. Example: the first catalog number gets serial 1029298 and the second 1029299.
            foreach (int catalogNumber in DeviceFamily.BYKmacFamily.CatalogNumbers)
            {
                var measValue = new MeasureValue(Guid.NewGuid());
                measValue.CatalogNumber = catalogNumber;
                measValue.SerialNumber= serialNumber.ToString();
                measValue.TimestampWithOffset = DateTime.Now;
                measValue.Name = "Reference Data";
                // Catalog numbers in the I23mm group take the I23mm reference data; every other
                // catalog number in the family falls back to the 23mm data.
                if (DeviceGroup.BYKmacI23mm.CatalogNumbers.Contains(catalogNumber))
                {
                    // Writes the I23mm reference data into the new value; the 23mm branch below
                    // does the same with the other data set.
                    BYKmacI23mm.FillMeasureValue(measValue);
                }
                else
                {
                    BYKmac23mm.FillMeasureValue(measValue);
                }

                MeasureValues.Add(measValue);
                serialNumber++;
            }
        }

        private static MeasureValue LoadTestData(string fileName)
        {
            // Any failure to read or map a file, such as bad XML or a missing Type or Resolution
            // attribute, turns into null so that one broken file is dropped instead of stopping
            // the whole load.
            try
            {
                // Any exception from loading or mapping reaches the catch below, including format
                // errors from an integer cast on a non-numeric attribute.
                return LoadMeasureValue(System.Xml.Linq.XDocument.Load(fileName));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new value with a fresh Guid and the current time, then fills it from the root
        /// element's attributes, then adds spectra and, after them, scale values to Items in that
        /// order.
        /// </summary>
        private static MeasureValue LoadMeasureValue(System.Xml.Linq.XDocument document)
        {
            var root = document.Root;

            var measureValue = new MeasureValue();
            measureValue.Guid = Guid.NewGuid();
            measureValue.TimestampWithOffset = DateTime.Now;

            {
                // Each block reads one optional root attribute and leaves the property unset when
                // the attribute is absent. If DeviceCatalogNumber is present but not an integer,
                // the cast throws and the whole file is dropped.
                var attribute = root.Attribute("Name");
                if (attribute != null)
                    measureValue.Name = (string)attribute;
            }

            {
                var attribute = root.Attribute("DeviceSerialNumber");
                if (attribute != null)
                    measureValue.SerialNumber = (string)attribute;
            }

            {
                var attribute = root.Attribute("DeviceCatalogNumber");
                if (attribute != null)
                    measureValue.CatalogNumber = (int)attribute;
            }


            // Only Spectrum elements directly under a Spectrums child of the root are read.
            foreach (var element in root.XPathSelectElements(string.Format("{0}/{1}", "Spectrums", "Spectrum")))
            {
                int type = (int)element.Attribute("Type");
                // Descendants also picks up Value elements nested at any depth, and each one is
                // parsed as a float; text that cannot be parsed throws and drops the file.
                var values = element.Descendants("Value").Select(c => (float)c).ToArray();
                // FirstOrDefault returns 0 both when no Value elements exist and when every value
                // is zero, so empty and all-zero spectra are skipped alike.
                if(values.FirstOrDefault(v => v != 0) == 0)
                    continue;

                Spectrum spectrum = new Spectrum(type, values);
                // Resolution and StartValue must both be present even though 0 is allowed. For
                // example, Resolution="0" and StartValue="0" become 10 and 400, while
                // Resolution="20" stays 20.
                spectrum.Resolution = GetResolution((int)element.Attribute("Resolution"));
                spectrum.StartValue = GetStartValue((int)element.Attribute("StartValue"));

                measureValue.Items.Add(spectrum);
            }


            // Scale values are kept only for raw device scale ids; each one takes the first Avg
            // descendant, which must exist or First throws.
            var list = root.XPathSelectElements(string.Format("{0}/{1}", "ScalesValues", "ScalesValue"))
                .Select(d => new { d, id = GetScaleId(d) })
                .Where(a => NumberRange.IsRawDeviceScale(a.id))
                .Select(a => new ScaleValue(a.id, (float)a.d.Descendants("Avg").First()));

            // Enumerating the lazy scale query happens here, so a scale element with no Avg, or
            // with no id and no ScaleId, throws at this point and drops the file.
            measureValue.Items.AddRange(list);
            return measureValue;
        }

        /// <summary>
        /// A stored start value of 0 stands for 400, and a resolution of 0 stands for 10; any other
        /// value is used unchanged.
        /// </summary>
        private static int GetStartValue(int res)
        {
            if (res == 0) return 400;
            return res;
        }
        private static int GetResolution(int res)
        {
            if (res == 0) return 10;
            return res;
        }

        /// <summary>
        /// Reads the "id" attribute and falls back to "ScaleId"; if neither is present, the
        /// explicit int cast throws.
        /// </summary>
        private static int GetScaleId(System.Xml.Linq.XElement element)
        {
            // "id" takes precedence, so an element that has both attributes uses "id" and ignores
            // "ScaleId".
            var attr = element.Attribute("id");
            if (attr != null)
                return (int)attr;

            return (int)element.Attribute("ScaleId");
        }

    }
}
