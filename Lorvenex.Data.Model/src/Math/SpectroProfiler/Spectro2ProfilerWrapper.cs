/*
 * Bridges managed profiler data to a native colour-math library loaded as a 32-bit or 64-bit DLL
 * to match the process. CheckEnvironment is meant to run before calculations: it confirms the math
 * DLL file exists, passes marshalled structure sizes to the native side for a layout check and
 * logs the native version. Calc turns illuminant/observer values into light-source enums and
 * spectra into 31-element float arrays, copies them into a native parameter structure and returns
 * the structure the native call fills. GetWeightedOptions reports, per tolerance method, whether
 * weighting is allowed and its default. Failures surface as exceptions, and native error codes are
 * logged first.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using Lorvenex.Data.Math.SpectroGuide;
using Lorvenex.Data.Math.SpectroProfiler.Native;
using Lorvenex.Data.Model;
using Lorvenex.Internal;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Math.SpectroProfiler
{
    public static class Spectro2ProfilerWrapper
    {
        /// <summary>
        /// Every spectrum handed to the native call must have exactly this many float values;
        /// shorter or longer arrays are rejected in Calc.
        /// </summary>
        public const int SPECTRUM_count = 31;

        private static readonly ILorvenexLogger logger = LoggerManager.CreateLogger(typeof(SpectroGuideWrapper));

        /// <summary>
        /// Reads the tolerance method from the facade's profiler settings, converts it through the
        /// shared table and returns the weighting options for the result.
        /// </summary>
        public static TWeightedOptions GetWeightedOptions(StandardFascade fascade)
        {
            return GetWeightedOptions(Spectro2ProfilerConversion.ConvertToleranceMethode(fascade.Spectro2ProfilerSettings.ToleranceMethode.Value));
        }

        /// <summary>
        /// Fills a fresh options value per method: every listed method defaults to weighting off,
        /// and only XYZ reports CanWeighted as 0, while the seven delta-E methods report 1.
        /// </summary>
        public static TWeightedOptions GetWeightedOptions(TSpectro2ProfilerToleranceMethode method)
        {
            TWeightedOptions options = new TWeightedOptions();
            switch (method)
            {
                case TSpectro2ProfilerToleranceMethode.dEStar:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dEcmc:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dEStar94:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dE_2000:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dE99:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dE99o:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.dEh:
                    options.CanWeighted = 1;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                case TSpectro2ProfilerToleranceMethode.XYZ:
                    options.CanWeighted = 0;
                    options.Default = TEnumCalcWeighted.cwOff;
                    break;
                // Any enum value without a case throws, so a method added to the conversion table
                // also needs a case here.
                default: throw new ArgumentOutOfRangeException(nameof(method), method, null);
            }

            return options;
        }

        /// <summary>
        /// Maps each known illuminant/observer value to its light-source enum, one comparison at a
        /// time in order; U30 becomes UL30 and the two Lorvenex1 variants map to their LORVENEX1
        /// counterparts.
        /// </summary>
        private static TLightSource ConvertIllObs(UserTypeValue illObs)
        {
            TLightSource lichtquelle;
            // The first equal value wins; a value that matches none of the branches ends in
            // ArgumentOutOfRangeException.
            if (illObs == IllObsEnum.A_2)
                lichtquelle = TLightSource.A_2;
            else if (illObs == IllObsEnum.A_10)
                lichtquelle = TLightSource.A_10;
            else if (illObs == IllObsEnum.C_2)
                lichtquelle = TLightSource.C_2;
            else if (illObs == IllObsEnum.C_10)
                lichtquelle = TLightSource.C_10;
            else if (illObs == IllObsEnum.D50_2)
                lichtquelle = TLightSource.D50_2;
            else if (illObs == IllObsEnum.D50_10)
                lichtquelle = TLightSource.D50_10;
            else if (illObs == IllObsEnum.D55_2)
                lichtquelle = TLightSource.D55_2;
            else if (illObs == IllObsEnum.D55_10)
                lichtquelle = TLightSource.D55_10;
            else if (illObs == IllObsEnum.D65_2)
                lichtquelle = TLightSource.D65_2;
            else if (illObs == IllObsEnum.D65_10)
                lichtquelle = TLightSource.D65_10;
            else if (illObs == IllObsEnum.D75_2)
                lichtquelle = TLightSource.D75_2;
            else if (illObs == IllObsEnum.D75_10)
                lichtquelle = TLightSource.D75_10;
            else if (illObs == IllObsEnum.F2_2)
                lichtquelle = TLightSource.F2_2;
            else if (illObs == IllObsEnum.F2_10)
                lichtquelle = TLightSource.F2_10;
            else if (illObs == IllObsEnum.F6_2)
                lichtquelle = TLightSource.F6_2;
            else if (illObs == IllObsEnum.F6_10)
                lichtquelle = TLightSource.F6_10;
            else if (illObs == IllObsEnum.F7_2)
                lichtquelle = TLightSource.F7_2;
            else if (illObs == IllObsEnum.F7_10)
                lichtquelle = TLightSource.F7_10;
            else if (illObs == IllObsEnum.F8_2)
                lichtquelle = TLightSource.F8_2;
            else if (illObs == IllObsEnum.F8_10)
                lichtquelle = TLightSource.F8_10;
            else if (illObs == IllObsEnum.F10_2)
                lichtquelle = TLightSource.F10_2;
            else if (illObs == IllObsEnum.F10_10)
                lichtquelle = TLightSource.F10_10;
            else if (illObs == IllObsEnum.F11_2)
                lichtquelle = TLightSource.F11_2;
            else if (illObs == IllObsEnum.F11_10)
                lichtquelle = TLightSource.F11_10;
            else if (illObs == IllObsEnum.U30_2)
                lichtquelle = TLightSource.UL30_2;
            else if (illObs == IllObsEnum.U30_10)
                lichtquelle = TLightSource.UL30_10;
            else if (illObs == IllObsEnum.Lorvenex1_10)
                lichtquelle = TLightSource.LORVENEX1_10;
            else if (illObs == IllObsEnum.Lorvenex1_2)
                lichtquelle = TLightSource.LORVENEX1_2;
            else
                throw new ArgumentOutOfRangeException(nameof(illObs));

            // Holds the light source chosen by the first matching branch.
            return lichtquelle;
        }

        /// <summary>
        /// illObs is the illumination for the calculation, illObs1 the reference illumination, and
        /// each of the two spectra pairs comes as a measurement under illObs plus one under
        /// illObs1.
        /// </summary>
        public static TSpectroGuideCalc Calc(UserTypeValue illObs1, UserTypeValue illObs, Spectrum illObs1Sample, Spectrum sample, Spectrum illObs1Standard, Spectrum standard)
        {
            // Both conversions run before any spectrum is read, so an unmapped illuminant fails
            // before array handling starts.
            TLightSource illumination = ConvertIllObs(illObs);
            TLightSource refIllumination = ConvertIllObs(illObs1);

            // When the cast of a spectrum yields null, a zero-filled array of 31 values takes its
            // place, so missing spectra reach the native call as all zeros rather than failing.
            float[] convertedSample = ((DataValueFloatCollection)sample)?.GetValues() ?? new float[SPECTRUM_count];
            float[] convertedIllObs1Sample = ((DataValueFloatCollection)illObs1Sample)?.GetValues() ?? new float[SPECTRUM_count];

            float[] convertedIllObs1Standard = ((DataValueFloatCollection)illObs1Standard)?.GetValues() ?? new float[SPECTRUM_count];
            float[] convertedStandard = ((DataValueFloatCollection)standard)?.GetValues() ?? new float[SPECTRUM_count];


            // The sample array fills both the mean and the sample parameters of the private
            // overload.
            return Calc(illumination, refIllumination, convertedSample, convertedSample, convertedIllObs1Sample, convertedStandard, convertedIllObs1Standard);
        }

        /// <summary>
        /// Builds the native parameter block from five spectra and runs the second-generation
        /// native calculation.
        /// </summary>
        private static TSpectroGuideCalc Calc(TLightSource illumination, TLightSource refIllumination, float[] mean, float[] sample, float[] sampleIllObs1, float[] standard, float[] standardIllObs1)
        {
            // mean, sample and standard must be non-null, and all five arrays must hold exactly 31
            // values; each failure throws ArgumentException whose message is the offending
            // parameter name.
            Guard.ThrowArgumentNullException(mean);
            Guard.ThrowArgumentNullException(sample);
            Guard.ThrowArgumentNullException(standard);
            if (mean.Length != SPECTRUM_count)
                throw new ArgumentException(nameof(mean));
            if (sample.Length != SPECTRUM_count)
                throw new ArgumentException(nameof(sample));
            if (sampleIllObs1.Length != SPECTRUM_count)
                throw new ArgumentException(nameof(sampleIllObs1));
            if (standard.Length != SPECTRUM_count)
                throw new ArgumentException(nameof(standard));
            if (standardIllObs1.Length != SPECTRUM_count)
                throw new ArgumentException(nameof(standardIllObs1));

            // Create() prepares the structure, including the per-spectrum buffers indexed below,
            // before the arrays are copied in.
            SpectroGuideCalcParameter2 parameter = SpectroGuideCalcParameter2.Create();
            // Marks the calculation as sample-based before filling the illuminations and spectra.
            parameter.St_Sp_M = TSpectrumType.Sample;
            parameter.illumination = illumination;
            parameter.refIllumination = refIllumination;
            // Copies value by value into the structure's own buffers, so the native side sees a
            // copy that later changes to the input arrays cannot affect.
            for (int i = 0; i < SPECTRUM_count; i++)
            {
                parameter.sample[i] = sample[i];
                parameter.sampleIllObs1[i] = sampleIllObs1[i];
                parameter.standard[i] = standard[i];
                parameter.standardIllObs1[i] = standardIllObs1[i];
            }

            TSpectroGuideCalc result = TSpectroGuideCalc.Create();
            // The native call fills result in place and returns 0 on success; any other code is
            // logged and turned into an InvalidOperationException, so callers never get a partly
            // filled result.
            int returnValue = Methods.CalcSpectroGuide2(ref parameter, ref result);
            if (returnValue != 0)
            {
                LogWrapperFunktionFailed("Calc", returnValue);
                throw new InvalidOperationException("SpectroGuideWrapper::Calc failed");
            }

            return result;
        }

        /// <summary>
        /// Checking environment
        /// 1. Check if math library is there
        /// 2. Check binary compatibility
        /// </summary>
        public static void CheckEnvironment()
        {
            // Runs first so a missing math DLL file is reported by name before any P/Invoke call
            // tries to load it.
            CheckMathEnvironment();

            // Managed sizes of the three marshalled structures go to the native side along with
            // instances of them, so a layout mismatch between this code and the DLL is caught here
            // instead of corrupting memory in a later calculation.
            int sizeCalc = Marshal.SizeOf(typeof(TSpectroGuideCalc));
            int sizeCalcParameter = Marshal.SizeOf(typeof(SpectroGuideCalcParameter));
            int sizeCalcParameter2 = Marshal.SizeOf(typeof(SpectroGuideCalcParameter2));
            TSpectroGuideCalc calc = TSpectroGuideCalc.Create();
            SpectroGuideCalcParameter calcParameter = SpectroGuideCalcParameter.Create();
            SpectroGuideCalcParameter2 calcParameter2 = SpectroGuideCalcParameter2.Create();
            // A nonzero code throws SpectroGuideInitException carrying that code.
            int returnValue = Methods.CheckSpectroGuideEnvironment(sizeCalc, ref calc, sizeCalcParameter, ref calcParameter, sizeCalcParameter2, ref calcParameter2);
            if (returnValue != 0)
            {
                throw new SpectroGuideInitException(returnValue);
            }

            // Version query runs only after the layout check passes; a nonzero return throws,
            // otherwise the loaded DLL name and its four version parts are logged.
            TVersion version = new TVersion();
            if (Methods.GetVersion(ref version) != 0)
            {
                throw new SpectroGuideInitException("failed to get version.");
            }

            logger.LogInformation("Wrapper: '{4}' Version {0}.{1}.{2}.{3} loaded.", Methods.DLL, version.Major, version.Minor, version.Build, version.Revision);
        }

        /// <summary>
        /// Looks for the math DLL in the application base directory, throws
        /// Spectro2ProfilerWrapperInitException with the full path if the file is absent, and
        /// otherwise logs its file version.
        /// </summary>
        private static void CheckMathEnvironment()
        {
            string mathDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MathDllWrapper.Dll);
            if (!File.Exists(mathDll))
            {
                throw new Spectro2ProfilerWrapperInitException("Can't find TAM math dll '" + mathDll + "'.");
            }

            var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(mathDll);
            logger.LogInformation("Wrapper: '" + MathDllWrapper.Dll + "' Version " + versionInfo.FileVersion + " loaded.");
        }

        /// <summary>
        /// Shared error log for failed native calls, recording the function name and the returned
        /// code.
        /// </summary>
        public static void LogWrapperFunktionFailed(string function, int result)
        {
            logger.LogError("SpectroGuideWrapper::{function}: operation failed with code: {result}.", function, result);
        }

        /// <summary>
        /// Chooses between the 32-bit and 64-bit import classes on each call by process bitness;
        /// since a DllImport binds its library on first call, only the DLL matching the process
        /// gets loaded.
        /// </summary>
        internal class Methods
        {
            /// <summary>
            /// Name of the native DLL for the current bitness, used for the version log line.
            /// </summary>
            public static string DLL
            {
                get
                {
                    if (Environment.Is64BitProcess)
                        return Spectro2ProfilerWrapper.Methods.Methods64.DLL;
                    return Spectro2ProfilerWrapper.Methods.Methods32.DLL;
                }
            }

            /// <summary>
            /// Bound to the native export GetMathVersion through the EntryPoint set in both import
            /// classes.
            /// </summary>
            public static int GetVersion([In, Out] ref TVersion version)
            {
                if (Environment.Is64BitProcess)
                    return Methods64.GetVersion(ref version);
                return Methods32.GetVersion(ref version);
            }

            /// <summary>
            /// Dispatch for the first-generation calculation, which takes the older parameter
            /// structure.
            /// </summary>
            public static int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result)
            {
                if (Environment.Is64BitProcess)
                    return Methods64.CalcSpectroGuide(ref parameter, ref result);
                return Methods32.CalcSpectroGuide(ref parameter, ref result);
            }

            /// <summary>
            /// Dispatch used by Calc.
            /// </summary>
            public static int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result)
            {
                if (Environment.Is64BitProcess)
                    return Methods64.CalcSpectroGuide2(ref parameter, ref result);
                return Methods32.CalcSpectroGuide2(ref parameter, ref result);
            }

            /// <summary>
            /// Dispatch for the layout check; each size argument pairs with the structure that
            /// follows it.
            /// </summary>
            public static int CheckSpectroGuideEnvironment(int size, [In, Out] ref TSpectroGuideCalc calc, int size2, [In, Out] ref SpectroGuideCalcParameter calc1, int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2)
            {
                if (Environment.Is64BitProcess)
                    return Methods64.CheckSpectroGuideEnvironment(size, ref calc, size2, ref calc1, size3, ref calc2);
                return Methods32.CheckSpectroGuideEnvironment(size, ref calc, size2, ref calc1, size3, ref calc2);
            }


            /// <summary>
            /// Imports for 32-bit processes; every entry uses the cdecl calling convention and
            /// names the same file as the DLL constant.
            /// </summary>
            internal class Methods32
            {
                public const string DLL = "Lorvenex.Data.Math.dll";

                [DllImport("Lorvenex.Data.Math.dll", EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
                public static extern int GetVersion([In, Out] ref TVersion version);

                [DllImport("Lorvenex.Data.Math.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result);

                [DllImport("Lorvenex.Data.Math.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result);

                [DllImport("Lorvenex.Data.Math.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CheckSpectroGuideEnvironment(int size, [In, Out] ref TSpectroGuideCalc calc, int size2, [In, Out] ref SpectroGuideCalcParameter calc1, int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2);
            }

            /// <summary>
            /// 64-bit twin of Methods32 with the same signatures, entry points and calling
            /// convention, differing only in the DLL file it loads.
            /// </summary>
            internal class Methods64
            {
                public const string DLL = "Lorvenex.Data.Math64.dll";

                [DllImport("Lorvenex.Data.Math64.dll", EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
                public static extern int GetVersion([In, Out] ref TVersion version);

                [DllImport("Lorvenex.Data.Math64.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result);

                [DllImport("Lorvenex.Data.Math64.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result);

                [DllImport("Lorvenex.Data.Math64.dll", CallingConvention = CallingConvention.Cdecl)]
                public static extern int CheckSpectroGuideEnvironment(int size, [In, Out] ref TSpectroGuideCalc calc, int size2, [In, Out] ref SpectroGuideCalcParameter calc1, int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2);

            }
        }
    }

    /// <summary>
    /// Raised when the math DLL file is missing; it writes its message to the error log as soon as
    /// it is constructed.
    /// </summary>
    public class Spectro2ProfilerWrapperInitException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Spectro2ProfilerWrapperInitException"/> class.
        /// </summary>
        /// <param name="message">message text</param>
        public Spectro2ProfilerWrapperInitException(string message) : base(message)
        {
            // Logging happens in the constructor, so merely creating the exception writes the
            // entry, whether or not it is thrown.
            ReportLog(Message);
        }

        /// <summary>
        /// Report Logging
        /// </summary>
        /// <param name="message">message text</param>
        private void ReportLog(string message)
        {
            // Creates a logger for the exception's runtime type on each call and logs the message
            // at error level.
            Logging.LoggerManager.CreateLogger(this.GetType()).LogError(message);
        }
    }
}
