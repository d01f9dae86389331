/*
 * Exposes a native color-math library to managed code, loading either a 32-bit or a 64-bit DLL
 * depending on Environment.Is64BitProcess. Each calculation wrapper prepares interop structures
 * and calls a private dispatcher, which picks the Methods or Methods64 import class. The wrapper
 * then logs any nonzero status code through BYKmacMathGuard and throws InvalidOperationException.
 * Most dispatchers hold one shared lock, so only one of their native calls runs at a time.
 * Tolerance parameter sets are kept in a full layout in managed code: they are converted to the
 * library's layout before a call and back after CalcSFactors. CheckEnvironment must be called on
 * its own to verify the library's replies and record its version; the static constructor only
 * reads default limits.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Lorvenex.Data.Model;
using Lorvenex.Internal;

namespace Lorvenex.Data.Math
{
    /// <summary>
    /// Stateless apart from the default limits, the version and the lock, so every method can be
    /// called from any thread; the native calls made under mathLock are serialized.
    /// </summary>
    public static class BYKmacWrapper
    {
        /// <summary>
        /// Fixed capacity of the measure-value arrays in TSMCCalcParameter. CalcSMC pads its input
        /// up to this length, and CheckEnvironment fills every slot.
        /// </summary>
        public const int MAX_MEASURE_VALUE_STATISIC = 20;
        /// <summary>
        /// Matches the six per-angle parameter sets ps_45asN15 through ps_45as110 and the six cases
        /// of AngleToDisplayAngle.
        /// </summary>
        public const int ANGLE_count = 6;
        public const int SPECTRUM_count = 31;
        /// <summary>
        /// Passed by CheckEnvironment as the illumination/observer count argument of the native
        /// CheckEnvironment call.
        /// </summary>
        public const int SPECTRUM_count_G630 = 16;
        /// <summary>
        /// Used only by CheckEnvironment, to report which DLL and which version were loaded.
        /// </summary>
        private static readonly Lorvenex.Logging.ILorvenexLogger logger;

        /// <summary>
        /// Runs on the first use of any member and already calls into the native library. If the
        /// DLL cannot be loaded, that first access fails with a TypeInitializationException, and
        /// the type stays unusable for the life of the process. Static field initializers run
        /// before this body, so mathLock already exists when the getters below lock on it.
        /// </summary>
        static BYKmacWrapper()
        {
            // The logger is created before the native calls, so it is available even when a later
            // step fails.
            logger = Lorvenex.Logging.LoggerManager.CreateLogger(typeof(BYKmacWrapper));
            DefaultLimitFluoro = GetDefaultLimitFluoro();
            DefaultIntEmission = GetDefaultLimitIntEmission();
        }

        /// <summary>
        /// Fallback threshold for the CalcFluoroFlag overload that takes a nullable limit; it is
        /// read once here and never refreshed.
        /// </summary>
        internal static float DefaultLimitFluoro { get; private set; }

        /// <summary>
        /// Read once from the library at type initialization, like DefaultLimitFluoro.
        /// </summary>
        internal static float DefaultIntEmission { get; private set; }

        /// <summary>
        /// Holds its default value until CheckEnvironment has passed every check; it is assigned
        /// nowhere else.
        /// </summary>
        internal static TVersion Version { get; private set; }

        #region Macro

        /// <summary>
        /// Imports for the 32-bit library. Every entry point has a twin with the same signature in
        /// Methods64, and a private dispatcher below chooses between the two. Adding a native
        /// function therefore means touching both classes and adding a dispatcher.
        /// </summary>
        private static class Methods
        {
            /// <summary>
            /// A process can only load a native DLL built for its own bitness, which is why the two
            /// import classes use different file names.
            /// </summary>
            public const string DLL = "Lorvenex.Data.Math.dll";

            /// <summary>
            /// The library fills the caller's TVersion in place and returns a status code, where 0
            /// means success.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetVersion([In, Out] ref TVersion version);

            /// <summary>
            /// All four structures are marshalled in both directions, so the library can write
            /// results back into them; CheckEnvironment in the outer class relies on this.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CheckEnvironment", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CheckEnvironment([In, Out] ref TMeasureValue value, [In, Out] ref TParameter parameter, [In, Out] ref TSettings settings, [In, Out] ref TSMCCalcParameter smcParameter, short IlluminationObserverCount, short ToleranceMethodeCount);

            [DllImport(Methods.DLL, EntryPoint = "GetDefaultLimitFluoro", CallingConvention = CallingConvention.Cdecl)]
            public static extern float GetDefaultLimitFluoro();

            [DllImport(Methods.DLL, EntryPoint = "GetDefaultLimitIntEmission", CallingConvention = CallingConvention.Cdecl)]
            public static extern float GetDefaultLimitIntEmission();

            /// <summary>
            /// The short argument receives the TIlluminationObserver value cast by the CalcColor
            /// wrapper.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcColor", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcColor([In] ref TSpectrumValue value, short illuminationObserverCount, [In, Out] ref TColor color);

            [DllImport(Methods.DLL, EntryPoint = "CalcFlopIndex", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFlopIndex([In, Out] ref TColor color);

            /// <summary>
            /// Status is returned separately from the grade, which comes back through the ref
            /// float.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcSparkleGrade", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSparkleGrade(float si, float sa, [In, Out] ref float result);

            [DllImport(Methods.DLL, EntryPoint = "CalcIntEmission", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcIntEmission([In] ref TSpectrum spectrum_CEm, [In, Out] ref float result);

            /// <summary>
            /// The parameter structure is both input and output: the weights go in and the computed
            /// factors come back in the library's layout.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcSFactors", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactors([In] ref TColor color, short toleranceMethode, short angles, [In, Out] ref TParameter parameter);

            /// <summary>
            /// result is set by the library; the wrapper treats any nonzero value as "supported".
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CanCalcSFactors", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CanCalcSFactors(short toleranceMethode, [In, Out] ref int result);

            /// <summary>
            /// The overload that takes settings and parameter; it shares its managed name with the
            /// one below but binds to a different entry point.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcFluoroFlag", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFluoroFlag([In] ref TColor uncorrColor, [In] ref TColor corrColor, [In] ref TSettings settings, [In] ref TParameter parameter, short angles, ref int result);

            /// <summary>
            /// Same managed name as above. C# overload resolution picks between them by parameter
            /// list: this one takes an explicit limit instead of settings and parameter.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcFluoroFlagWithoutStandard", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFluoroFlag([In] ref TColor uncorrColor, [In] ref TColor corrColor, short angles, float limitFluoro, ref int result);

            /// <summary>
            /// The Intern suffix keeps these names apart from the public wrappers in the outer
            /// class, which take the same arguments but throw on failure.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcUnweighedDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcUnweighedDeltaEcompIntern(float standardC, float standardH, float rotationAngle, float dC, float dH, ref float resultA, ref float resultB);

            [DllImport(Methods.DLL, EntryPoint = "CalcSFactorABDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactorABDeltaEcompIntern(float standardC, float standardH, float SC, float SH, ref float resultA, ref float resultB, ref float resultMinusA, ref float resultMinusB);

            [DllImport(Methods.DLL, EntryPoint = "CalcSFactorABDeltaE94Met", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactorABDeltaE94MetIntern(float SC, float SH, ref float resultA, ref float resultB, ref float resultMinusA, ref float resultMinusB);

            [DllImport(Methods.DLL, EntryPoint = "CalcSigmaDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSigmaDeltaEcompIntern(float standardC, float standardA, float standardB, ref float resultB);

            [DllImport(Methods.DLL, EntryPoint = "CalcSigmaDeltaE94Met", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSigmaDeltaE94MetIntern(float standardC, ref float resultSigma);

            /// <summary>
            /// The difference values are written into the caller's TDifferenceValue through the
            /// In/Out ref.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcDifference", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcDifference([In] ref TSettings settings, [In] ref TParameter parameter, [In] ref TColor templateColor, [In] ref TTexture templateTexture, [In] ref TSpectrumValue zoneSpectrum, [In] ref TTexture zoneTexure, [In, Out] ref TDifferenceValue value, ref int result);

            /// <summary>
            /// The tolerance method arrives as a short; the wrappers cast TToleranceMethode to it.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "GetWeightedOptions", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetWeightedOptions(short toleranceMethode, [In, Out] ref TWeightedOptions value);

            /// <summary>
            /// The whole SMC parameter block, inputs and results alike, travels through this single
            /// In/Out ref.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcSMC", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSMC([In, Out] ref TSMCCalcParameter parameter);

            /// <summary>
            /// The x, y and z results come back as out parameters; unlike CalcColor, the observer
            /// is passed as the enum itself rather than cast to short.
            /// </summary>
            [DllImport(Methods.DLL, EntryPoint = "CalcXYZfromSpectrum", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcXYZFromSpectrum([In] ref TSpectrum spectrum, TIlluminationObserver illuminationObserver, out float x, out float y, out float z);
        }

        /// <summary>
        /// Imports for the 64-bit library, entry point for entry point the same as Methods; keep
        /// both lists in sync.
        /// </summary>
        private static class Methods64
        {
            /// <summary>
            /// Written out again in CheckEnvironment's log message, so a rename must change both
            /// places.
            /// </summary>
            public const string DLL = "Lorvenex.Data.Math64.dll";

            [DllImport(Methods64.DLL, EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetVersion([In, Out] ref TVersion version);

            [DllImport(Methods64.DLL, EntryPoint = "CheckEnvironment", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CheckEnvironment([In, Out] ref TMeasureValue value, [In, Out] ref TParameter parameter, [In, Out] ref TSettings settings, [In, Out] ref TSMCCalcParameter smcParameter, short IlluminationObserverCount, short ToleranceMethodeCount);

            [DllImport(Methods64.DLL, EntryPoint = "GetDefaultLimitFluoro", CallingConvention = CallingConvention.Cdecl)]
            public static extern float GetDefaultLimitFluoro();

            [DllImport(Methods64.DLL, EntryPoint = "GetDefaultLimitIntEmission", CallingConvention = CallingConvention.Cdecl)]
            public static extern float GetDefaultLimitIntEmission();

            [DllImport(Methods64.DLL, EntryPoint = "CalcColor", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcColor([In] ref TSpectrumValue value, short illuminationObserverCount, [In, Out] ref TColor color);

            [DllImport(Methods64.DLL, EntryPoint = "CalcFlopIndex", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFlopIndex([In, Out] ref TColor color);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSparkleGrade", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSparkleGrade(float si, float sa, [In, Out] ref float result);

            [DllImport(Methods64.DLL, EntryPoint = "CalcIntEmission", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcIntEmission([In] ref TSpectrum spectrum_CEm, [In, Out] ref float result);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSFactors", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactors([In] ref TColor color, short toleranceMethode, short angles, [In, Out] ref TParameter parameter);

            [DllImport(Methods64.DLL, EntryPoint = "CanCalcSFactors", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CanCalcSFactors(short toleranceMethode, [In, Out] ref int result);

            [DllImport(Methods64.DLL, EntryPoint = "CalcFluoroFlag", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFluoroFlag([In] ref TColor uncorrColor, [In] ref TColor corrColor, [In] ref TSettings settings, [In] ref TParameter parameter, short angles, ref int result);

            [DllImport(Methods64.DLL, EntryPoint = "CalcFluoroFlagWithoutStandard", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcFluoroFlag([In] ref TColor uncorrColor, [In] ref TColor corrColor, short angles, float limitFluoro, ref int result);

            [DllImport(Methods64.DLL, EntryPoint = "CalcUnweighedDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcUnweighedDeltaEcompIntern(float standardC, float standardH, float rotationAngle, float dC, float dH, ref float resultA, ref float resultB);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSFactorABDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactorABDeltaEcompIntern(float standardC, float standardH, float SC, float SH, ref float resultA, ref float resultB, ref float resultMinusA, ref float resultMinusB);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSFactorABDeltaE94Met", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSFactorABDeltaE94MetIntern(float SC, float SH, ref float resultA, ref float resultB, ref float resultMinusA, ref float resultMinusB);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSigmaDeltaEcomp", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSigmaDeltaEcompIntern(float standardC, float standardA, float standardB, ref float resultB);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSigmaDeltaE94Met", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSigmaDeltaE94MetIntern(float standardC, ref float resultSigma);

            [DllImport(Methods64.DLL, EntryPoint = "CalcDifference", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcDifference([In] ref TSettings settings, [In] ref TParameter parameter, [In] ref TColor templateColor, [In] ref TTexture templateTexture, [In] ref TSpectrumValue zoneSpectrum, [In] ref TTexture zoneTexure, [In, Out] ref TDifferenceValue value, ref int result);

            [DllImport(Methods64.DLL, EntryPoint = "GetWeightedOptions", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetWeightedOptions(short toleranceMethode, [In, Out] ref TWeightedOptions value);

            [DllImport(Methods64.DLL, EntryPoint = "CalcSMC", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcSMC([In, Out] ref TSMCCalcParameter parameter);

            [DllImport(Methods64.DLL, EntryPoint = "CalcXYZfromSpectrum", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcXYZFromSpectrum([In] ref TSpectrum spectrum, TIlluminationObserver illuminationObserver, out float x, out float y, out float z);
        }
        #endregion

        #region PublicApi

        /// <summary>
        /// True only when every bit of value is also set in source. For example, source DA_15|DA_45
        /// with value DA_45 gives true, and with value DA_15|DA_25 gives false. A value of None
        /// always gives true, because x &amp; 0 == 0.
        /// </summary>
        private static bool HasDisplayAngles(TDisplayAngles source, TDisplayAngles value)
        {
            return (source & value) == value;
        }
        /// <summary>
        /// Returns the grade computed by the library from the two inputs; a nonzero status is
        /// logged and thrown as InvalidOperationException.
        /// </summary>
        public static float CalcSparkleGrade(float si, float sa)
        {
            int ret = 0;
            float result = 0.0f;

            // Binds to the private three-argument dispatcher, not to this method, so there is no
            // recursion.
            ret = CalcSparkleGrade(si, sa, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSparkleGrade", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSparkleGrade failed");
            }

            return result;
        }

        /// <summary>
        /// The spectrum is taken by ref only so it can be passed straight to the native call, which
        /// marks it [In] and does not write to it.
        /// </summary>
        public static float CalcIntEmission(ref TSpectrum spectrumCEm)
        {
            int ret = 0;
            float result = 0.0f;

            // result keeps 0.0f unless the library writes it; on a nonzero status it is never
            // returned, because the exception comes first.
            ret = CalcIntEmission(ref spectrumCEm, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcIntEmission", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcIntEmission failed");
            }

            return result;
        }

        /// <summary>
        /// A nonzero status code from the library is logged and turned into
        /// InvalidOperationException, like the other wrappers.
        /// </summary>
        public static Tuple<float, float, float> CalcXYZFromSpectrum(ref TSpectrum spectrumCEm, TIlluminationObserver illObs)
        {
            // The out variables are definitely assigned by the dispatcher on both of its branches,
            // so they can be used directly after the call.
            float x, y, z;
            int ret = CalcXYZFromSpectrum(ref spectrumCEm, illObs, out x, out y, out z);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcXYZFromSpectrum", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcXYZFromSpectrum failed");
            }

            // Item1, Item2 and Item3 carry x, y and z in that order.
            return new Tuple<float, float, float>(x,y,z);
        }


        /// <summary>
        /// Computes the color values for a spectrum under one illumination/observer combination; on
        /// failure it throws, and on success it returns the filled color.
        /// </summary>
        public static TColor CalcColor(
            ref TSpectrumValue value,
            TIlluminationObserver observer
            )
        {
            int ret = 0;

            // The color starts from TColor.Create() and is filled in place by the library through
            // the ref argument.
            TColor color = TColor.Create();

            // The observer enum travels to the library as a short.
            ret = CalcColor(ref value, (short)observer, ref color);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcColor", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcColor failed");
            }

            return color;
        }

        /// <summary>
        /// Derives tolerance factors for a measured spectrum. First the color is computed; if that
        /// fails, the exception from CalcColor ends the call. Then the same gL, gC and gH weights
        /// are written into all six angle sets, the library computes the factors, and the result is
        /// converted to the full layout callers work with.
        /// </summary>
        public static TParameter CalcSFactors(
            ref TSpectrumValue value,
            TIlluminationObserver observer,
            TToleranceMethode toleranceMethode,
            float gL,
            float gC,
            float gH)
        {
            TColor color = CalcColor(ref value, observer);

            TParameter result = TParameter.Create();
            result.MakeFloatNull();

            // The same weight goes to every angle, so the angles differ only in what the library
            // derives from the color.
            result.ps_45asN15.gC = gC;
            result.ps_45as15.gC = gC;
            result.ps_45as25.gC = gC;
            result.ps_45as45.gC = gC;
            result.ps_45as75.gC = gC;
            result.ps_45as110.gC = gC;

            result.ps_45asN15.gH = gH;
            result.ps_45as15.gH = gH;
            result.ps_45as25.gH = gH;
            result.ps_45as45.gH = gH;
            result.ps_45as75.gH = gH;
            result.ps_45as110.gH = gH;

            result.ps_45asN15.gL = gL;
            result.ps_45as15.gL = gL;
            result.ps_45as25.gL = gL;
            result.ps_45as45.gL = gL;
            result.ps_45as75.gL = gL;
            result.ps_45as110.gL = gL;

            // The spectrum's own Angles value goes to the library, so only the angles that
            // measurement holds are calculated.
            int ret = CalcSFactors(ref color, (short)toleranceMethode, value.Angles, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSFactors", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSFactors failed");
            }

            // The library answers in its device layout; this must run after the native call,
            // because it reads sigma, mC and mL as the library left them.
            ConvertTParameterToFullFormat(toleranceMethode, ref result);

            return result;
        }

        /// <summary>
        /// Asks the library whether it can derive tolerance factors for the given method; a failed
        /// query throws instead of answering false.
        /// </summary>
        public static bool CanCalcSFactors(TToleranceMethode toleranceMethode)
        {

            int ret = 0;
            int result = 0;

            ret = CanCalcSFactors((short)toleranceMethode, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CanCalcSFactors", ret);
                throw new InvalidOperationException("BYKmacWrapper::CanCalcSFactors failed");
            }

            // The status code and the answer are separate: ret reports whether the query worked,
            // and result carries the yes/no.
            return result != 0;
        }

        /// <summary>
        /// Decides from uncorrected and corrected colors whether fluorescence is flagged, limited
        /// to the angles present both in the measurement and in the settings.
        /// </summary>
        public static bool CalcFluoroFlag(
            ref TColor uncorrColor,
            ref TColor corrColor,
            TSettings settings,
            TParameter parameter,
            TDisplayAngles valueAngles)
        {
            // The parameters are converted to the library's layout before the call, because the
            // native function reads the device fields.
            ConvertTParameterToDeviceFormat(settings.ToleranceMethode, ref parameter);

            // Builds the intersection of the two angle masks bit by bit. For example, valueAngles
            // DA_15|DA_45|DA_75 and settings DA_45|DA_75|DA_110 give DA_45|DA_75. With no overlap,
            // None is sent.
            TDisplayAngles angles = TDisplayAngles.None;

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_n15) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_n15))
            {
                angles |= TDisplayAngles.DA_n15;
            }

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_15) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_15))
            {
                angles |= TDisplayAngles.DA_15;
            }

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_25) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_25))
            {
                angles |= TDisplayAngles.DA_25;
            }

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_45) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_45))
            {
                angles |= TDisplayAngles.DA_45;
            }

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_75) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_75))
            {
                angles |= TDisplayAngles.DA_75;
            }

            if (HasDisplayAngles(valueAngles, TDisplayAngles.DA_110) && HasDisplayAngles(settings.DisplayAnglesFlag, TDisplayAngles.DA_110))
            {
                angles |= TDisplayAngles.DA_110;
            }

            int result = 0;

            // The mask is sent as a short, so the TDisplayAngles bits have to fit in 16 bits.
            int ret = CalcFluoroFlag(ref uncorrColor, ref corrColor, ref settings, ref parameter, (short)angles, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcFluoroFlag", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcFluoroFlag failed");
            }

            // Nonzero from the library means the flag is set.
            return result != 0;
        }

        /// <summary>
        /// Variant without a standard: it uses an explicit threshold and sends the angle mask
        /// unchanged, with no intersection against settings.
        /// </summary>
        public static bool CalcFluoroFlag(
            ref TColor uncorrColor,
            ref TColor corrColor,
            TDisplayAngles angles,
            float? limitFluoro)
        {

            // A null limit falls back to the library default read at type initialization, so a
            // call like CalcFluoroFlag(ref u, ref c, angles, null) uses DefaultLimitFluoro.
            if (limitFluoro == null)
                limitFluoro = DefaultLimitFluoro;

            int result = 0;

            int ret = CalcFluoroFlag(
                ref uncorrColor, 
                ref corrColor, 
                (short)angles, 
                limitFluoro.Value, 
                ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcFluoroFlag", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcFluoroFlag failed");
            }

            return result != 0;
        }

        /// <summary>
        /// Maps an angle index to its display-angle flag in the same order as the parameter sets: 0
        /// is -15°, then 15°, 25°, 45°, 75° and 110°. Any other index throws.
        /// </summary>
        private static TDisplayAngles AngleToDisplayAngle(short angle)
        {
            switch (angle)
            {
                case 0: return TDisplayAngles.DA_n15;
                case 1: return TDisplayAngles.DA_15;
                case 2: return TDisplayAngles.DA_25;
                case 3: return TDisplayAngles.DA_45;
                case 4: return TDisplayAngles.DA_75;
                case 5: return TDisplayAngles.DA_110;
                default: throw new IndexOutOfRangeException("angle");
            }
        }

        /// <summary>
        /// Computes the differences between a template and a measured zone and flattens them into a
        /// list of ScaleValue. The order is: per-angle L, a, b, C, H and E entries, then the three
        /// sparkle arrays, then the single totals. Entries the library marks as absent are dropped,
        /// so a position in the list does not identify a value; use ScaleId. Unlike the overload
        /// that fills a TDifferenceValue, this one does not compute sigma from the template color
        /// before the call.
        /// </summary>
        public static List<ScaleValue> CalcDifference(
            TSettings settings, 
            TParameter parameter,
            ref TColor templateColor,
            ref TTexture templateTexture,
            ref TSpectrumValue zoneSpectrum,
            ref TTexture zoneTexure)
        {
            // The parameters are converted to the device layout before the native call reads them.
            ConvertTParameterToDeviceFormat(settings.ToleranceMethode, ref parameter);

            TDifferenceValue tdiff = new TDifferenceValue();

            int result = 0;

            int ret = CalcDifference(
                ref settings, 
                ref parameter, 
                ref templateColor, 
                ref templateTexture, 
                ref zoneSpectrum, 
                ref zoneTexure, 
                ref tdiff, 
                ref result);

            // On failure nothing is collected; the exception leaves no partial list behind.
            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcDifference", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcDifference failed");
            }

            // Every AddScale call filters on the library's HasValue flag.
            var scaleValues = new List<ScaleValue>();

            tdiff.DeltaL.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaA.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaB.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaC.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaH.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaE.ForEach(v => AddScale(scaleValues, v));

            tdiff.DeltaSparkle.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaSparkleInt.ForEach(v => AddScale(scaleValues, v));
            tdiff.DeltaSparkleArea.ForEach(v => AddScale(scaleValues, v));

            // These totals are single values, not per-angle arrays, so each adds at most one
            // entry.
            AddScale(scaleValues, tdiff.DeltaGraininess);
            AddScale(scaleValues, tdiff.DeltaETotal);
            AddScale(scaleValues, tdiff.DeltaEAvg);
            AddScale(scaleValues, tdiff.DeltaSTotal);
            AddScale(scaleValues, tdiff.DeltaSETotal);
            AddScale(scaleValues, tdiff.DeltaFlop);
            AddScale(scaleValues, tdiff.Flop);
            AddScale(scaleValues, tdiff.XValue);

            return scaleValues;
        }

        /// <summary>
        /// Same difference calculation, written into the caller's TDifferenceValue. Before the
        /// call, the per-angle sigma is computed from the template color for the combined, 94met
        /// and DIN2019 method families.
        /// </summary>
        public static void CalcDifference(
            TSettings settings,
            TParameter parameter,
            ref TColor templateColor,
            ref TTexture templateTexture,
            ref TSpectrumValue zoneSpectrum,
            ref TTexture zoneTexure,
            ref TDifferenceValue result)
        {
            ConvertTParameterToDeviceFormat(settings.ToleranceMethode, ref parameter);

            // The three method groups do not overlap, so at most one sigma pass runs. It runs
            // after the device-format conversion and overwrites sigma on each angle where it
            // computes a value; angles whose template values are missing keep what the conversion
            // left.
            if (settings.ToleranceMethode == TToleranceMethode.dEcComb || settings.ToleranceMethode == TToleranceMethode.dEeComb || settings.ToleranceMethode == TToleranceMethode.dEpComb)
            {
                CalcSigmaDeltaEcomp(templateColor, ref parameter);
            }

            if (settings.ToleranceMethode == TToleranceMethode.dEc94met || settings.ToleranceMethode == TToleranceMethode.dEe94met || settings.ToleranceMethode == TToleranceMethode.dEp94met)
            {
                CalcSigmaDeltaE94Met(templateColor, ref parameter);
            }

            if (settings.ToleranceMethode == TToleranceMethode.dEcDIN2019 || settings.ToleranceMethode == TToleranceMethode.dEeDIN2019 || settings.ToleranceMethode == TToleranceMethode.dEpDIN2019)
            {
                CalcSigmaDeltaEDIN2019(templateColor, ref parameter);
            }

            // Only the status code decides success here.
            int calcResult = 0;

            int ret = CalcDifference(
                ref settings, 
                ref parameter, 
                ref templateColor, 
                ref templateTexture, 
                ref zoneSpectrum, 
                ref zoneTexure, 
                ref result, 
                ref calcResult);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcDifference", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcDifference failed");
            }
        }

        /// <summary>
        /// Indexes 0 to 5 of the color arrays feed the -15°, 15°, 25°, 45°, 75° and 110° sets in
        /// that order.
        /// </summary>
        public static void CalcSigmaDeltaEcomp(
            TColor color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaEcomp(color.c[0], color.a[0], color.b[0], ref parameter.ps_45asN15);
            CalcSigmaDeltaEcomp(color.c[1], color.a[1], color.b[1], ref parameter.ps_45as15);
            CalcSigmaDeltaEcomp(color.c[2], color.a[2], color.b[2], ref parameter.ps_45as25);
            CalcSigmaDeltaEcomp(color.c[3], color.a[3], color.b[3], ref parameter.ps_45as45);
            CalcSigmaDeltaEcomp(color.c[4], color.a[4], color.b[4], ref parameter.ps_45as75);
            CalcSigmaDeltaEcomp(color.c[5], color.a[5], color.b[5], ref parameter.ps_45as110);
        }

        /// <summary>
        /// Uses only the chroma of each angle; the hue and the a and b values are not needed for
        /// this sigma.
        /// </summary>
        public static void CalcSigmaDeltaE94Met(
            TColor color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaE94Met(color.c[0], ref parameter.ps_45asN15);
            CalcSigmaDeltaE94Met(color.c[1], ref parameter.ps_45as15);
            CalcSigmaDeltaE94Met(color.c[2], ref parameter.ps_45as25);
            CalcSigmaDeltaE94Met(color.c[3], ref parameter.ps_45as45);
            CalcSigmaDeltaE94Met(color.c[4], ref parameter.ps_45as75);
            CalcSigmaDeltaE94Met(color.c[5], ref parameter.ps_45as110);
        }

        /// <summary>
        /// Fills each angle's sigma from that angle's chroma, in the same index order as the other
        /// TColor overloads.
        /// </summary>
        public static void CalcSigmaDeltaEDIN2019(
            TColor color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaEDIN2019(color.c[0], ref parameter.ps_45asN15);
            CalcSigmaDeltaEDIN2019(color.c[1], ref parameter.ps_45as15);
            CalcSigmaDeltaEDIN2019(color.c[2], ref parameter.ps_45as25);
            CalcSigmaDeltaEDIN2019(color.c[3], ref parameter.ps_45as45);
            CalcSigmaDeltaEDIN2019(color.c[4], ref parameter.ps_45as75);
            CalcSigmaDeltaEDIN2019(color.c[5], ref parameter.ps_45as110);
        }

        /// <summary>
        /// Same as the TColor overload, but the angles are read through named properties N15 to
        /// P110 instead of indexes.
        /// </summary>
        public static void CalcSigmaDeltaEcomp(
            ColorResult color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaEcomp(color.c.N15, color.a.N15, color.b.N15, ref parameter.ps_45asN15);
            CalcSigmaDeltaEcomp(color.c.P15, color.a.P15, color.b.P15, ref parameter.ps_45as15);
            CalcSigmaDeltaEcomp(color.c.P25, color.a.P25, color.b.P25, ref parameter.ps_45as25);
            CalcSigmaDeltaEcomp(color.c.P45, color.a.P45, color.b.P45, ref parameter.ps_45as45);
            CalcSigmaDeltaEcomp(color.c.P75, color.a.P75, color.b.P75, ref parameter.ps_45as75);
            CalcSigmaDeltaEcomp(color.c.P110, color.a.P110, color.b.P110, ref parameter.ps_45as110);
        }

        /// <summary>
        /// Chroma-only variant for ColorResult, one call per angle.
        /// </summary>
        public static void CalcSigmaDeltaE94Met(
            ColorResult color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaE94Met(color.c.N15, ref parameter.ps_45asN15);
            CalcSigmaDeltaE94Met(color.c.P15, ref parameter.ps_45as15);
            CalcSigmaDeltaE94Met(color.c.P25, ref parameter.ps_45as25);
            CalcSigmaDeltaE94Met(color.c.P45, ref parameter.ps_45as45);
            CalcSigmaDeltaE94Met(color.c.P75, ref parameter.ps_45as75);
            CalcSigmaDeltaE94Met(color.c.P110, ref parameter.ps_45as110);
        }

        /// <summary>
        /// ColorResult variant, with one chroma value feeding each angle set.
        /// </summary>
        public static void CalcSigmaDeltaEDIN2019(
            ColorResult color,
            ref TParameter parameter)
        {
            CalcSigmaDeltaEDIN2019(color.c.N15, ref parameter.ps_45asN15);
            CalcSigmaDeltaEDIN2019(color.c.P15, ref parameter.ps_45as15);
            CalcSigmaDeltaEDIN2019(color.c.P25, ref parameter.ps_45as25);
            CalcSigmaDeltaEDIN2019(color.c.P45, ref parameter.ps_45as45);
            CalcSigmaDeltaEDIN2019(color.c.P75, ref parameter.ps_45as75);
            CalcSigmaDeltaEDIN2019(color.c.P110, ref parameter.ps_45as110);
        }

        /// <summary>
        /// An angle whose chroma, a or b is missing is skipped, and its sigma keeps its previous
        /// value. The result goes through tempSigma, so paramSet.sigma is only written after the
        /// call has returned without throwing.
        /// </summary>
        private static void CalcSigmaDeltaEcomp(
            float? colorC,
            float? colorA,
            float? colorB,
            ref TParameterSet paramSet)
        {
            if (!colorC.HasValue || !colorA.HasValue || !colorB.HasValue)
            {
                return;
            }

            float tempSigma = 0.0f;
            CalcSigmaDeltaEcomp(colorC.Value, colorA.Value, colorB.Value, ref tempSigma);
            paramSet.sigma = tempSigma;
        }

        /// <summary>
        /// Skips the angle when there is no chroma; otherwise sigma is replaced only after a
        /// successful call.
        /// </summary>
        private static void CalcSigmaDeltaE94Met(
            float? colorC,
            ref TParameterSet paramSet)
        {
            if (!colorC.HasValue)
            {
                return;
            }

            float tempSigma = 0.0f;
            CalcSigmaDeltaE94Met(colorC.Value, ref tempSigma);
            paramSet.sigma = tempSigma;
        }

        /// <summary>
        /// Same null handling as the 94met helper: a missing chroma leaves sigma untouched.
        /// </summary>
        private static void CalcSigmaDeltaEDIN2019(
            float? colorC,
            ref TParameterSet paramSet)
        {
            if (!colorC.HasValue)
            {
                return;
            }

            float tempSigma = 0.0f;
            CalcSigmaDeltaEDIN2019(colorC.Value, ref tempSigma);
            paramSet.sigma = tempSigma;
        }

        /// <summary>
        /// The library writes resultSigma directly; a nonzero status is logged and thrown.
        /// </summary>
        public static void CalcSigmaDeltaEcomp(
            float standardC,
            float standardA,
            float standardB,
            ref float resultSigma)
        {
            int ret = CalcSigmaDeltaEcompIntern(standardC, standardA, standardB, ref resultSigma);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSigmaDeltaEcomp", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSigmaDeltaEcomp failed");
            }
        }

        /// <summary>
        /// Single-angle sigma from the standard's chroma; failure throws InvalidOperationException.
        /// </summary>
        public static void CalcSigmaDeltaE94Met(
            float standardC,
            ref float resultSigma)
        {
            int ret = CalcSigmaDeltaE94MetIntern(standardC, ref resultSigma);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSigmaDeltaE94Met", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSigmaDeltaE94Met failed");
            }
        }

        /// <summary>
        /// Failure is logged and thrown under the name CalcSigmaDeltaEDIN2019.
        /// </summary>
        public static void CalcSigmaDeltaEDIN2019(
            float standardC,
            ref float resultSigma)
        {
            int ret = CalcSigmaDeltaEDIN2019Intern(standardC, ref resultSigma);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSigmaDeltaEDIN2019", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSigmaDeltaEDIN2019 failed");
            }
        }

        /// <summary>
        /// Takes the standard's chroma and hue, a rotation angle and the chroma and hue
        /// differences, and returns two values through resultA and resultB. A nonzero status
        /// throws.
        /// </summary>
        public static void CalcUnweighedDeltaEcomp(
            float standardC,
            float standardH,
            float rotationAngle,
            float dC,
            float dH,
            ref float resultA,
            ref float resultB)
        {
            int ret = CalcUnweighedDeltaEcompIntern(standardC, standardH, rotationAngle, dC, dH, ref resultA, ref resultB);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcUnweighedDeltaEcomp", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcUnweighedDeltaEcomp failed");
            }
        }

        /// <summary>
        /// For each angle, uses the standard's chroma and hue together with that set's pC and pH,
        /// and stores four results in pa, ma, pb and mb. Angles that lack chroma or hue are left
        /// unchanged.
        /// </summary>
        public static void CalcSFactorABDeltaEcomp(
            ColorResult color,
            ref TParameter parameter)
        {
            CalcSFactorABDeltaEcomp(color.c.N15, color.h.N15, ref parameter.ps_45asN15);
            CalcSFactorABDeltaEcomp(color.c.P15, color.h.P15, ref parameter.ps_45as15);
            CalcSFactorABDeltaEcomp(color.c.P25, color.h.P25, ref parameter.ps_45as25);
            CalcSFactorABDeltaEcomp(color.c.P45, color.h.P45, ref parameter.ps_45as45);
            CalcSFactorABDeltaEcomp(color.c.P75, color.h.P75, ref parameter.ps_45as75);
            CalcSFactorABDeltaEcomp(color.c.P110, color.h.P110, ref parameter.ps_45as110);
        }

        /// <summary>
        /// Runs all six angle sets from each set's own pC and pH; no angle is skipped.
        /// </summary>
        public static void CalcSFactorABDeltaE94Met(
            ColorResult color,
            ref  TParameter parameter)
        {
            CalcSFactorABDeltaE94Met(ref parameter.ps_45asN15);
            CalcSFactorABDeltaE94Met(ref parameter.ps_45as15);
            CalcSFactorABDeltaE94Met(ref parameter.ps_45as25);
            CalcSFactorABDeltaE94Met(ref parameter.ps_45as45);
            CalcSFactorABDeltaE94Met(ref parameter.ps_45as75);
            CalcSFactorABDeltaE94Met(ref parameter.ps_45as110);
        }

        /// <summary>
        /// pC and pH of the set are the inputs, and the four outputs are stored in pa, ma, pb and
        /// mb. Locals start at 0.0f, so the set's fields are only overwritten after the call has
        /// returned without throwing.
        /// </summary>
        private static void CalcSFactorABDeltaEcomp(
            float? standardC,
            float? standardH,
            ref TParameterSet ps)
        {
            if (!standardC.HasValue || !standardH.HasValue)
            {
                return;
            }

            float resultA = 0.0f;
            float resultB = 0.0f;
            float resultMinusA = 0.0f;
            float resultMinusB = 0.0f;


            // Argument positions follow the public wrapper's order: resultA, resultB,
            // resultMinusA, resultMinusB.
            CalcSFactorABDeltaEcomp(standardC.Value, standardH.Value, ps.pC, ps.pH,
                ref resultMinusA, ref resultA, ref resultMinusB, ref resultB);

            ps.pa = resultMinusA;
            ps.ma = resultMinusB;
            ps.pb = resultA;
            ps.mb = resultB;
        }

        /// <summary>
        /// No null check is needed, because pC and pH are read straight from the set.
        /// </summary>
        private static void CalcSFactorABDeltaE94Met(
            ref TParameterSet ps)
        {
            float resultA = 0.0f;
            float resultB = 0.0f;
            float resultMinusA = 0.0f;
            float resultMinusB = 0.0f;


            CalcSFactorABDeltaE94Met(ps.pC, ps.pH,
                ref resultMinusA, ref resultA, ref resultMinusB, ref resultB);

            ps.pa = resultMinusA;
            ps.ma = resultMinusB;
            ps.pb = resultA;
            ps.mb = resultB;
        }

        /// <summary>
        /// Public form of the four-result calculation; the library writes all four refs directly.
        /// </summary>
        public static void CalcSFactorABDeltaEcomp(
            float standardC,
            float standardH,
            float SC,
            float SH,
            ref float resultA,
            ref float resultB,
            ref float resultMinusA,
            ref float resultMinusB)
        {
            int ret = CalcSFactorABDeltaEcompIntern(standardC, standardH, SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSFactorABDeltaEcomp", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSFactorABDeltaEcomp failed");
            }
        }

        /// <summary>
        /// Same as the combined variant but without standard chroma and hue; it needs only SC and
        /// SH.
        /// </summary>
        public static void CalcSFactorABDeltaE94Met(
            float SC,
            float SH,
            ref float resultA,
            ref float resultB,
            ref float resultMinusA,
            ref float resultMinusB)
        {
            int ret = CalcSFactorABDeltaE94MetIntern(SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSFactorABDeltaE94Met", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSFactorABDeltaE94Met failed");
            }
        }

        /// <summary>
        /// Runs the SMC evaluation over up to MAX_MEASURE_VALUE_STATISIC measure values, optionally
        /// against a standard. It writes one flag per measure value into smcCalcResults and returns
        /// the overall flag. Both arrays must be non-null and of equal length.
        /// </summary>
        internal static bool CalcSMC(TMeasureValue[] measureValues,
                  TSettings standardSettings,
                  TParameter standardParameter,
                  TColor? standardColor,
                  TTexture? standardTexture,
                  ref bool[] smcCalcResults)
        {
            Guard.ThrowArgumentNullException(measureValues);
            Guard.ThrowArgumentNullException(smcCalcResults);
            if (measureValues.Length != smcCalcResults.Length)
                throw new System.ArgumentException("Invalid array sizes.");

            // The library always receives a full array, and CountOfMeasureValues tells it how many
            // entries are real. With 3 values, 17 default entries are appended. More than 20
            // values give a negative array length, which throws OverflowException before anything
            // is sent.
            int count = measureValues.Length;
            var tmpArray = new TMeasureValue[MAX_MEASURE_VALUE_STATISIC - count];

            TSMCCalcParameter smcCalcParam = new TSMCCalcParameter();
            // Concat builds a new array, so the caller's measureValues array is not handed to the
            // native call itself.
            smcCalcParam.MeasureValues = measureValues.Concat(tmpArray).ToArray();
            smcCalcParam.StandardSettings = standardSettings;
            smcCalcParam.StandardParameter = standardParameter;
            smcCalcParam.ResultSMCMeasureValues = new byte[MAX_MEASURE_VALUE_STATISIC];
            smcCalcParam.ResultSMC = 0;
            smcCalcParam.CountOfMeasureValues = count;
            smcCalcParam.StandardColor = standardColor ?? TColor.Create();
            smcCalcParam.StandardTexture = standardTexture ?? new TTexture();
            // The standard counts as present only when both color and texture are given. If either
            // is missing, the flag is 0, even though the other is filled from its default.
            smcCalcParam.HasStandardMeasureValue = (byte)((standardColor.HasValue && standardTexture.HasValue) ? 1 : 0);

            int ret = CalcSmc(ref smcCalcParam);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("CalcSMC", ret);
                throw new InvalidOperationException("BYKmacWrapper::CalcSMC failed");
            }

            // Only the first count entries are copied back; the padded slots are ignored.
            for (int i = 0; i < count; i++)
            {
                smcCalcResults[i] = smcCalcParam.ResultSMCMeasureValues[i] != 0;
            }

            return smcCalcParam.ResultSMC != 0;
        }

        /// <summary>
        /// Resolves the tolerance method and optional sub-method of the facade into a
        /// TToleranceMethode before asking the library. A missing ToleranceSettings or sub-method
        /// passes null to the conversion.
        /// </summary>
        public static TWeightedOptions GetWeightedOptions(StandardFascade fascade)
        {
            if(fascade == null) throw new ArgumentNullException(nameof(fascade));
            return GetWeightedOptions(BYKmacConversion.ConvertToleranceMethode(fascade.ToleranceMethode.Value, fascade.ToleranceSettings?.ToleranceSubMethode?.Value));
        }

        /// <summary>
        /// Returns the library's weighting options for one method; a nonzero status throws.
        /// </summary>
        public static TWeightedOptions GetWeightedOptions(TToleranceMethode methode)
        {
            int ret = 0;
            TWeightedOptions result = new TWeightedOptions();

            ret = GetWeightedOptions((short) methode, ref result);

            if (ret != 0)
            {
                BYKmacMathGuard.LogWrapperFunctionFailed("GetWeightedOptions", ret);
                throw new InvalidOperationException("BYKmacWrapper::GetWeightedOptions failed");
            }

            return result;
        }

        #endregion

        #region PrivateImpl helper functions
        /// <summary>
        /// Adds the value only when the library's HasValue flag is nonzero; ScaleId and Value are
        /// copied as they are.
        /// </summary>
        private static void AddScale(List<ScaleValue> list, TDifferenceScaleValue value)
        {
            if (value.HasValue != 0)
                list.Add(new ScaleValue(value.ScaleId, value.Value));
        }

        /// <summary>
        /// Maps the full parameter layout onto the fields the library reads. For the combined,
        /// 94met and Lorvitra methods, the rotation angle travels in sigma and the coo/loo values
        /// travel in mC/mL. For DIN2019, only coo moves into mC. Other methods pass through
        /// unchanged.
        /// </summary>
        public static void ConvertTParameterSetToDeviceFormat(TToleranceMethode toleranceMethode, ref TParameterSet parameterSet)
        {
            // Example with dEcComb: rotationAngle 12, coo 0.5 and loo 0.8 become sigma 12, mC 0.5
            // and mL 0.8. The previous sigma, mC and mL are overwritten in place.
            if (toleranceMethode == TToleranceMethode.dEcComb ||
                toleranceMethode == TToleranceMethode.dEpComb ||
                toleranceMethode == TToleranceMethode.dEeComb ||
                toleranceMethode == TToleranceMethode.dEc94met ||
                toleranceMethode == TToleranceMethode.dEp94met ||
                toleranceMethode == TToleranceMethode.dEe94met ||
                toleranceMethode == TToleranceMethode.dEpLorvitra)
            {
                parameterSet.sigma = parameterSet.rotationAngle;
                parameterSet.mC = parameterSet.coo;
                parameterSet.mL = parameterSet.loo;
            }

            // The DIN2019 group is disjoint from the one above, so at most one branch runs; here
            // sigma and mL stay as they are.
            if (toleranceMethode == TToleranceMethode.dEcDIN2019 ||
                toleranceMethode == TToleranceMethode.dEpDIN2019 ||
                toleranceMethode == TToleranceMethode.dEeDIN2019)
            {
                parameterSet.mC = parameterSet.coo;
            }
        }

        /// <summary>
        /// Converts all six angle sets in place, with the same method applied to each.
        /// </summary>
        public static void ConvertTParameterToDeviceFormat(TToleranceMethode toleranceMethode, ref TParameter parameter)
        {
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45asN15);
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45as15);
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45as25);
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45as45);
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45as75);
            ConvertTParameterSetToDeviceFormat(toleranceMethode, ref parameter.ps_45as110);
        }

        /// <summary>
        /// Applies ConvertTParameterSetToFullFormat to all six angle sets in place, the reverse
        /// direction of ConvertTParameterToDeviceFormat.
        /// </summary>
        public static void ConvertTParameterToFullFormat(TToleranceMethode toleranceMethode, ref TParameter parameter)
        {
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45asN15);
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45as15);
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45as25);
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45as45);
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45as75);
            ConvertTParameterSetToFullFormat(toleranceMethode, ref parameter.ps_45as110);
        }

        /// <summary>
        /// Turns a set from the library's layout back into the full layout. rotationAngle, coo and
        /// loo are taken from where the device layout carried them, sigma is reset to
        /// NumberRange.SigmaLCH, and mC and mL become the negatives of pC and pL.
        /// </summary>
        public static void ConvertTParameterSetToFullFormat(TToleranceMethode toleranceMethode, ref TParameterSet parameterSet)
        {
            if (toleranceMethode == TToleranceMethode.dEcComb ||
                toleranceMethode == TToleranceMethode.dEpComb ||
                toleranceMethode == TToleranceMethode.dEeComb ||
                toleranceMethode == TToleranceMethode.dEc94met ||
                toleranceMethode == TToleranceMethode.dEp94met ||
                toleranceMethode == TToleranceMethode.dEe94met ||
                toleranceMethode == TToleranceMethode.dEpLorvitra)
            {
                // The order matters: sigma and mC/mL are read before they are overwritten.
                // Example: sigma 12, mC 0.5, mL 0.8, pC 1.2 and pL 1.5 give rotationAngle 12,
                // sigma SigmaLCH, coo 0.5, loo 0.8, mC -1.2 and mL -1.5.
                parameterSet.rotationAngle = parameterSet.sigma;
                parameterSet.sigma = NumberRange.SigmaLCH;
                parameterSet.coo = parameterSet.mC;
                parameterSet.loo = parameterSet.mL;
                parameterSet.mC = -parameterSet.pC;
                parameterSet.mL = -parameterSet.pL;
            }

            // For DIN2019, coo is recovered from mC before mC is mirrored from pC; sigma, mL and
            // loo are not touched.
            if (toleranceMethode == TToleranceMethode.dEcDIN2019 ||
                toleranceMethode == TToleranceMethode.dEpDIN2019 ||
                toleranceMethode == TToleranceMethode.dEeDIN2019)
            {
                parameterSet.coo = parameterSet.mC;
                parameterSet.mC = -parameterSet.pC;
            }
        }

        /// <summary>
        /// Sends freshly created test structures to the library and checks the fields it is
        /// expected to write back. Any mismatch throws BYKmacWrapperInitException naming the type
        /// involved. Only after every check has passed are the version read, stored and logged.
        /// Nothing else in the class calls this method, so it has to be invoked on its own.
        /// </summary>
        public static void CheckEnvironment()
        {
            var mValue = TMeasureValue.Create();
            var mParam = TParameter.Create();
            // The only input field set by hand; everything else comes from the Create factories
            // and the default SMC setup below.
            mParam.ps_45as25.stdErr = 101.0f;
            var mSettings = TSettings.Create();
            var smcParameter = new TSMCCalcParameter();
            smcParameter.MeasureValues = new TMeasureValue[MAX_MEASURE_VALUE_STATISIC];
            smcParameter.StandardSettings = TSettings.Create();
            smcParameter.StandardParameter = TParameter.Create();
            smcParameter.ResultSMCMeasureValues = new byte[MAX_MEASURE_VALUE_STATISIC];
            smcParameter.ResultSMC = 0;
            // All slots are declared real, so the loop further down checks every one of the
            // MAX_MEASURE_VALUE_STATISIC result bytes.
            smcParameter.CountOfMeasureValues = MAX_MEASURE_VALUE_STATISIC;
            smcParameter.StandardColor = TColor.Create();
            smcParameter.StandardTexture = new TTexture();
            smcParameter.HasStandardMeasureValue = 1;

            // A nonzero status is thrown with the code itself rather than a message.
            int ret = CheckEnvironment(ref mValue, ref mParam, ref mSettings, ref smcParameter, SPECTRUM_count_G630, 57);
            if (ret != 0)
                throw new BYKmacWrapperInitException(ret);

            // Each check compares against a fixed value exactly. 1000.0f is exactly representable,
            // so a plain equality test works.
            if (mValue.TrafoTexture.Graininess_Diff != 1000.0f)
                throw new BYKmacWrapperInitException("invalid return value for type TMeasureValue.");

            if (mSettings.calcWeighted != TEnumCalcWeighted.cwOff)
                throw new BYKmacWrapperInitException("invalid return value for type TSettings.");

            // stdErr is compared with a double literal; the float is widened, and 2000 is exactly
            // representable, so the comparison is exact.
            if (mParam.ps_45as110.stdErr != 2000.0d)
                throw new BYKmacWrapperInitException("invalid return value for type TParameter.");

            if (smcParameter.ResultSMC != 99)
                throw new BYKmacWrapperInitException("invalid return value for TSMCCalcParameter.ResultSMC.");

            // Every result byte must equal 77; the first slot that differs ends the check.
            for (int i = 0; i < smcParameter.CountOfMeasureValues; i++)
            {
                if (smcParameter.ResultSMCMeasureValues[i] != 77)
                    throw new BYKmacWrapperInitException("invalid return value for TSMCCalcParameter.ResultSMCMeasureValues.");
            }

            // The version is read last, so Version stays at its default whenever any earlier check
            // fails.
            TVersion v = new TVersion();
            if (GetVersion(ref v) != 0)
                throw new BYKmacWrapperInitException("failed to get version.");
            Version = v;
            logger.LogInformation("Wrapper: '{4}' Version {0}.{1}.{2}.{3} loaded.", v.Major, v.Minor, v.Build, v.Revision, Environment.Is64BitProcess ? "Lorvenex.Data.Math64.dll" : "Lorvenex.Data.Math.dll");
        }
        #endregion

        #region Direct interop call helper
        /// <summary>
        /// Picks the import class by process bitness. Every dispatcher below follows the same
        /// pattern.
        /// </summary>
        private static int GetVersion(ref TVersion version)
        {
            if (!Environment.Is64BitProcess)
                return Methods.GetVersion(ref version);

            return Methods64.GetVersion(ref version);
        }


        /// <summary>
        /// Passes all structures by ref, so the library's writes reach CheckEnvironment's locals.
        /// </summary>
        private static int CheckEnvironment(ref TMeasureValue value, ref TParameter parameter, ref TSettings settings, ref TSMCCalcParameter smcParameter, short IlluminationObserverCount, short ToleranceMethodeCount)
        {
            if (!Environment.Is64BitProcess)
                return Methods.CheckEnvironment(ref value, ref parameter, ref settings, ref smcParameter, IlluminationObserverCount, ToleranceMethodeCount);

            return Methods64.CheckEnvironment(ref value, ref parameter, ref settings, ref smcParameter, IlluminationObserverCount, ToleranceMethodeCount);
        }

        /// <summary>
        /// One lock shared by the locked dispatchers, so at most one of their native calls runs at
        /// a time across threads. It is a static field initializer, so it is set before the static
        /// constructor first uses it.
        /// </summary>
        private static object mathLock = new object();

        /// <summary>
        /// Locked dispatch for the SMC calculation; the whole parameter block is updated in place.
        /// </summary>
        private static int CalcSmc(ref TSMCCalcParameter smcParameter)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSMC(ref smcParameter);

                return Methods64.CalcSMC(ref smcParameter);
            }
        }

        /// <summary>
        /// Called from the static constructor; the lock is valid then because of static initializer
        /// order.
        /// </summary>
        private static float GetDefaultLimitFluoro()
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.GetDefaultLimitFluoro();

                return Methods64.GetDefaultLimitFluoro();
            }
        }

        /// <summary>
        /// Also called during type initialization; it returns the library default directly, with no
        /// status code.
        /// </summary>
        private static float GetDefaultLimitIntEmission()
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.GetDefaultLimitIntEmission();

                return Methods64.GetDefaultLimitIntEmission();
            }
        }

        /// <summary>
        /// The short carries the observer selection cast by the public CalcColor.
        /// </summary>
        private static int CalcColor(
             ref TSpectrumValue value,
             short illuminationObserverCount,
             ref TColor color)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcColor(ref value, illuminationObserverCount, ref color);

                return Methods64.CalcColor(ref value, illuminationObserverCount, ref color);
            }
        }

        /// <summary>
        /// Lets the library update the color in place under the shared lock.
        /// </summary>
        private static int CalcFlopIndex(
            ref TColor color)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcFlopIndex(ref color);

                return Methods64.CalcFlopIndex(ref color);
            }
        }

        /// <summary>
        /// Dispatches the sparkle-grade calculation under the shared lock.
        /// </summary>
        private static int CalcSparkleGrade(float si, float sa, ref float result)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSparkleGrade(si, sa, ref result);

                return Methods64.CalcSparkleGrade(si, sa, ref result);
            }
        }

        /// <summary>
        /// The result is written through the ref float on either branch.
        /// </summary>
        private static int CalcIntEmission(ref TSpectrum spectrum_CEm, ref float result)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcIntEmission(ref spectrum_CEm, ref result);

                return Methods64.CalcIntEmission(ref spectrum_CEm, ref result);
            }
        }

        /// <summary>
        /// The parameter is updated in place by the library before ConvertTParameterToFullFormat
        /// runs in the caller.
        /// </summary>
        private static int CalcSFactors(
            ref TColor color,
            short toleranceMethode,
            short angles,
            ref TParameter parameter)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSFactors(ref color, toleranceMethode, angles, ref parameter);

                return Methods64.CalcSFactors(ref color, toleranceMethode, angles, ref parameter);
            }
        }

        /// <summary>
        /// Locked dispatch; result holds the library's yes/no answer.
        /// </summary>
        private static int CanCalcSFactors(short toleranceMethode, ref int result)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CanCalcSFactors(toleranceMethode, ref result);

                return Methods64.CanCalcSFactors(toleranceMethode, ref result);
            }
        }

        /// <summary>
        /// Dispatch for the overload with settings and parameter; the overload chosen in Methods
        /// and Methods64 follows from this argument list.
        /// </summary>
        private static int CalcFluoroFlag(
            ref TColor uncorrColor,
            ref TColor corrColor,
            ref TSettings settings,
            ref TParameter parameter,
            short angles,
            ref int result)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcFluoroFlag(ref uncorrColor, ref corrColor, ref settings, ref parameter, angles, ref result);

                return Methods64.CalcFluoroFlag(ref uncorrColor, ref corrColor, ref settings, ref parameter, angles, ref result);
            }
        }

        /// <summary>
        /// Dispatch for the overload with an explicit limit, which binds to the
        /// CalcFluoroFlagWithoutStandard entry point.
        /// </summary>
        private static int CalcFluoroFlag(
            ref TColor uncorrColor,
            ref TColor corrColor,
            short angles,
            float limitFluoro,
            ref int result)
        {

            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcFluoroFlag(ref uncorrColor, ref corrColor, angles, limitFluoro, ref result);

                return Methods64.CalcFluoroFlag(ref uncorrColor, ref corrColor, angles, limitFluoro, ref result);
            }
        }

        /// <summary>
        /// Passes the two result refs straight through to the library under the shared lock.
        /// </summary>
        private static int CalcUnweighedDeltaEcompIntern(
            float standardC,
            float standardH,
            float rotationAngle,
            float dC,
            float dH,
            ref float resultA,
            ref float resultB)
        {

            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcUnweighedDeltaEcompIntern(standardC, standardH, rotationAngle, dC, dH, ref resultA, ref resultB);

                return Methods64.CalcUnweighedDeltaEcompIntern(standardC, standardH, rotationAngle, dC, dH, ref resultA, ref resultB);
            }

        }

        /// <summary>
        /// The four result refs keep their order from caller to library.
        /// </summary>
        private static int CalcSFactorABDeltaEcompIntern(
            float standardC,
            float standardH,
            float SC,
            float SH,
            ref float resultA,
            ref float resultB,
            ref float resultMinusA,
            ref float resultMinusB)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSFactorABDeltaEcompIntern(standardC, standardH, SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);

                return Methods64.CalcSFactorABDeltaEcompIntern(standardC, standardH, SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);
            }
        }

        /// <summary>
        /// Dispatches by bitness while holding mathLock, like the other calculation helpers.
        /// </summary>
        private static int CalcSFactorABDeltaE94MetIntern(
            float SC,
            float SH,
            ref float resultA,
            ref float resultB,
            ref float resultMinusA,
            ref float resultMinusB)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSFactorABDeltaE94MetIntern(SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);

                return Methods64.CalcSFactorABDeltaE94MetIntern(SC, SH, ref resultA, ref resultB, ref resultMinusA, ref resultMinusB);
            }

        }

        /// <summary>
        /// The ref parameter named resultB receives the sigma written by the library.
        /// </summary>
        private static int CalcSigmaDeltaEcompIntern(
            float standardC,
            float standardA,
            float standardB,
            ref float resultB)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSigmaDeltaEcompIntern(standardC, standardA, standardB, ref resultB);

                return Methods64.CalcSigmaDeltaEcompIntern(standardC, standardA, standardB, ref resultB);
            }
        }

        /// <summary>
        /// Locked dispatch of the 94met sigma calculation.
        /// </summary>
        private static int CalcSigmaDeltaE94MetIntern(
           float standardC,
           ref float resultSigma)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSigmaDeltaE94MetIntern(standardC, ref resultSigma);

                return Methods64.CalcSigmaDeltaE94MetIntern(standardC, ref resultSigma); ;
            }
        }

        private static int CalcSigmaDeltaEDIN2019Intern(
           float standardC,
           ref float resultSigma)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcSigmaDeltaE94MetIntern(standardC, ref resultSigma);

                return Methods64.CalcSigmaDeltaE94MetIntern(standardC, ref resultSigma);
            }
        }

        /// <summary>
        /// Every structure is passed by ref; only value and result are written by the library.
        /// </summary>
        private static int CalcDifference(
            ref TSettings settings,
            ref TParameter parameter,
            ref TColor templateColor,
            ref TTexture templateTexture,
            ref TSpectrumValue zoneSpectrum,
            ref TTexture zoneTexure,
            ref TDifferenceValue value,
            ref int result)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcDifference(
                        ref settings,
                        ref parameter,
                        ref templateColor,
                        ref templateTexture,
                        ref zoneSpectrum,
                        ref zoneTexure,
                        ref value,
                        ref result);

                return Methods64.CalcDifference(
                        ref settings,
                        ref parameter,
                        ref templateColor,
                        ref templateTexture,
                        ref zoneSpectrum,
                        ref zoneTexure,
                        ref value,
                        ref result);
            }
        }

        /// <summary>
        /// The options structure is filled in place by the library.
        /// </summary>
        private static int GetWeightedOptions(short toleranceMethode, ref TWeightedOptions value)
        {

            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.GetWeightedOptions(toleranceMethode, ref value);

                return Methods64.GetWeightedOptions(toleranceMethode, ref value);
            }
        }

        /// <summary>
        /// Both branches assign x, y and z through out parameters while holding the lock.
        /// </summary>
        private static int CalcXYZFromSpectrum(ref TSpectrum spectrum, TIlluminationObserver illuminationObserver, out float x, out float y, out float z)
        {
            lock (mathLock)
            {
                if (!Environment.Is64BitProcess)
                    return Methods.CalcXYZFromSpectrum(ref spectrum, illuminationObserver, out x, out y, out z);

                return Methods64.CalcXYZFromSpectrum(ref spectrum, illuminationObserver, out x, out y, out z);
            }
        }
        #endregion

    }
}
