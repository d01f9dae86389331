/*
 * Wraps a native color calculation library. The Calc overloads turn illuminant/observer choices
 * and spectra into a fixed-size parameter struct. They then call the native CalcSpectroGuide2
 * through Methods, which picks the 32-bit or 64-bit library by process bitness. Calc returns the
 * result struct, or logs the nonzero code and throws. CheckEnvironment hands the native side the
 * managed sizes of the interop structs, then reads and logs the library version.
 * GetWeightedOptions reports, for a tolerance method, whether weighting is offered and what its
 * default is.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Internal;
using Microsoft.Extensions.Logging;
using Lorvenex.Logging;

namespace Lorvenex.Data.Math.SpectroGuide
{
	public static partial class SpectroGuideWrapper
	{
		/// <summary>
		/// A spectrum holds 31 values. Every array reaching the array overload of Calc must have
		/// exactly this length, and the UserTypeValue overload replaces a null Spectrum with 31
		/// zeros.
		/// </summary>
		public const int SPECTRUM_count = 31;

		/// <summary>
		/// Shared by CheckEnvironment and LogWrapperFunctionFailed.
		/// </summary>
		private static readonly ILorvenexLogger logger = LoggerManager.CreateLogger(typeof(SpectroGuideWrapper));

		/// <summary>
		/// Reads the tolerance method from the fascade's SpectroGuideSettings and converts it with
		/// SpectroGuideConversion before using the switch below.
		/// </summary>
		public static TWeightedOptions GetWeightedOptions(Data.Model.StandardFascade fascade)
		{
			return GetWeightedOptions(SpectroGuideConversion.ConvertToleranceMethode(fascade.SpectroGuideSettings.ToleranceMethode.Value));
		}

		/// <summary>
		/// Every listed method gets the default cwOff, and CanWeighted is a short used as 1 or 0. A
		/// method not listed throws ArgumentOutOfRangeException instead of getting a fallback.
		/// </summary>
		public static TWeightedOptions GetWeightedOptions(TSpectroGuideToleranceMethode method)
		{
			TWeightedOptions options = new TWeightedOptions();

			switch (method)
			{
				case TSpectroGuideToleranceMethode.dEStar:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dEcmc:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dEStar94:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dE_2000:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dE99:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dE99o:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				case TSpectroGuideToleranceMethode.dEh:
					options.CanWeighted = 1;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				// XYZ is the only listed method that reports no weighting (CanWeighted 0).
				case TSpectroGuideToleranceMethode.XYZ:
					options.CanWeighted = 0;
					options.Default = TEnumCalcWeighted.cwOff;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(method), method, null);
			}

			return options;
		}

		/// <summary>
		/// Maps each IllObsEnum value to the matching TLightSource by == comparison. U30 maps to
		/// UL30, and any value without a branch throws ArgumentOutOfRangeException.
		/// </summary>
		private static TLightSource ConvertIllObs(UserTypeValue illObs)
		{
			TLightSource source;
			if (illObs == IllObsEnum.A_2)
				source = TLightSource.A_2;
			else if (illObs == IllObsEnum.A_10)
				source = TLightSource.A_10;
			else if (illObs == IllObsEnum.C_2)
				source = TLightSource.C_2;
			else if (illObs == IllObsEnum.C_10)
				source = TLightSource.C_10;
			else if (illObs == IllObsEnum.D50_2)
				source = TLightSource.D50_2;
			else if (illObs == IllObsEnum.D50_10)
				source = TLightSource.D50_10;
			else if (illObs == IllObsEnum.D55_2)
				source = TLightSource.D55_2;
			else if (illObs == IllObsEnum.D55_10)
				source = TLightSource.D55_10;
			else if (illObs == IllObsEnum.D65_2)
				source = TLightSource.D65_2;
			else if (illObs == IllObsEnum.D65_10)
				source = TLightSource.D65_10;
			else if (illObs == IllObsEnum.D75_2)
				source = TLightSource.D75_2;
			else if (illObs == IllObsEnum.D75_10)
				source = TLightSource.D75_10;
			else if (illObs == IllObsEnum.F2_2)
				source = TLightSource.F2_2;
			else if (illObs == IllObsEnum.F2_10)
				source = TLightSource.F2_10;
			else if (illObs == IllObsEnum.F6_2)
				source = TLightSource.F6_2;
			else if (illObs == IllObsEnum.F6_10)
				source = TLightSource.F6_10;
			else if (illObs == IllObsEnum.F7_2)
				source = TLightSource.F7_2;
			else if (illObs == IllObsEnum.F7_10)
				source = TLightSource.F7_10;
			else if (illObs == IllObsEnum.F8_2)
				source = TLightSource.F8_2;
			else if (illObs == IllObsEnum.F8_10)
				source = TLightSource.F8_10;
			else if (illObs == IllObsEnum.F10_2)
				source = TLightSource.F10_2;
			else if (illObs == IllObsEnum.F10_10)
				source = TLightSource.F10_10;
			else if (illObs == IllObsEnum.F11_2)
				source = TLightSource.F11_2;
			else if (illObs == IllObsEnum.F11_10)
				source = TLightSource.F11_10;
			else if (illObs == IllObsEnum.U30_2)
				source = TLightSource.UL30_2;
			else if (illObs == IllObsEnum.U30_10)
				source = TLightSource.UL30_10;
			else if (illObs == IllObsEnum.Lorvenex1_10)
				source = TLightSource.LORVENEX1_10;
			else if (illObs == IllObsEnum.Lorvenex1_2)
				source = TLightSource.LORVENEX1_2;
			else
				throw new ArgumentOutOfRangeException(nameof(illObs));
			return source;
		}
		/// <summary>
		/// illObs is the main illumination and illObs1 the reference. Each of the sample and
		/// standard has a spectrum for each of the two.
		/// </summary>
		public static TSpectroGuideCalc Calc
			(
			Data.UserTypeValue illObs1,
			Data.UserTypeValue illObs,
			Spectrum illObs1Sample,
			Spectrum sample,
			Spectrum illObs1Standard,
			Spectrum standard,
			float kL,
			float kC,
			float kh,
			float sL,
			float sC,
			float sh)
		{
			// Both conversions run before any spectrum is read, so an unsupported illuminant
			// throws before other input is touched.
			TLightSource illumination = ConvertIllObs(illObs);
			TLightSource refIllumination = ConvertIllObs(illObs1);

			// A null spectrum becomes an array of 31 zeros, which passes the length checks in the
			// array overload.
			float[] sampleValues = sample?.GetValues() ?? new float[SPECTRUM_count];
			float[] sampleIllObs1Values = illObs1Sample?.GetValues() ?? new float[SPECTRUM_count];
			float[] standardIllObs1Values = illObs1Standard?.GetValues() ?? new float[SPECTRUM_count];
			float[] standardValues = standard?.GetValues() ?? new float[SPECTRUM_count];
			return Calc(illumination, refIllumination, sampleValues, sampleIllObs1Values, standardValues, standardIllObs1Values, kL, kC, kh, sL, sC, sh);
		}

		/// <summary>
		/// Requires sample and standard to be non-null. Each of the four arrays must hold exactly
		/// 31 values, or an ArgumentException names the one that does not.
		/// </summary>
		public static TSpectroGuideCalc Calc(
			TLightSource illumination,
			TLightSource refIllumination,
			float[] sample,
			float[] sampleIllObs1,
			float[] standard,
			float[] standardIllObs1,
			float kL,
			float kC,
			float kh,
			float sL,
			float sC,
			float sh)
		{
			Guard.ThrowArgumentNullException(sample);
			Guard.ThrowArgumentNullException(standard);
			if (sample.Length != SPECTRUM_count)
				throw new ArgumentException("sample");
			if (sampleIllObs1.Length != SPECTRUM_count)
				throw new ArgumentException("sampleIllObs1");
			if (standard.Length != SPECTRUM_count)
				throw new ArgumentException("standard");
			if (standardIllObs1.Length != SPECTRUM_count)
				throw new ArgumentException("standardIllObs1");

			// The loop below writes into the arrays inside the struct returned by Create. St_Sp_M
			// is always set to Sample here.
			SpectroGuideCalcParameter2 parameter = SpectroGuideCalcParameter2.Create();
			parameter.St_Sp_M = TSpectrumType.Sample;
			parameter.illumination = illumination;
			parameter.refIllumination = refIllumination;
			// Copies each value into the struct's own arrays, so the parameter does not refer to
			// the caller's arrays.
			for (int i = 0; i < SPECTRUM_count; i++)
			{
				parameter.sample[i] = sample[i];
				parameter.sampleIllObs1[i] = sampleIllObs1[i];
				parameter.standard[i] = standard[i];
				parameter.standardIllObs1[i] = standardIllObs1[i];
			}
			parameter.kL = kL;
			parameter.kC = kC;
			parameter.kh = kh;
			parameter.sL = sL;
			parameter.sC = sC;
			parameter.sh = sh;

			// Native code fills this struct through the ref argument.
			TSpectroGuideCalc result = TSpectroGuideCalc.Create();

			// A nonzero return means failure: the code is logged, InvalidOperationException is
			// thrown, and the partly filled result is dropped.
			int calcResult = Methods.CalcSpectroGuide2(ref parameter, ref result);
			if (calcResult != 0)
			{
				LogWrapperFunctionFailed(nameof(Calc), calcResult);
				throw new InvalidOperationException($"{nameof(SpectroGuideWrapper)}::{nameof(Calc)} failed");
			}

			return result;
		}

		/// <summary>
		/// Throws SpectroGuideInitException carrying the native code if the environment check
		/// fails. It throws with a message if the version query fails, and logs the version only
		/// when both succeed.
		/// </summary>
		public static void CheckEnvironment()
		{
			// Marshal.SizeOf gives the unmanaged size of each struct as it will be marshalled.
			// These sizes go to the native check together with a created instance of each struct.
			int sizeCalc = Marshal.SizeOf(typeof(TSpectroGuideCalc));
			int sizeParam = Marshal.SizeOf(typeof(SpectroGuideCalcParameter));
			int sizeParam2 = Marshal.SizeOf(typeof(SpectroGuideCalcParameter2));

			TSpectroGuideCalc calc = TSpectroGuideCalc.Create();
			SpectroGuideCalcParameter param = SpectroGuideCalcParameter.Create();
			SpectroGuideCalcParameter2 param2 = SpectroGuideCalcParameter2.Create();

			int result = Methods.CheckSpectroGuideEnvironment(sizeCalc, ref calc, sizeParam, ref param, sizeParam2, ref param2);
			if (result != 0)
			{
				throw new SpectroGuideInitException(result);
			}

			TVersion version = new TVersion();
			int versionResult = Methods.GetVersion(ref version);

			if (versionResult != 0)
				throw new SpectroGuideInitException("failed to get version.");

			logger.LogInformation("Wrapper: '{4}' Version {0}.{1}.{2}.{3} loaded.", version.Major, version.Minor, version.Build, version.Revision,Methods.DLL);
		}

		/// <summary>
		/// Calc calls this before throwing, so the native code reaches the log even though the
		/// exception only names the method.
		/// </summary>
		public static void LogWrapperFunctionFailed(string function, int result)
		{
			logger.LogError("SpectroGuideWrapper::{function}: operation failed with code: {result}.", function, result);
		}
	}

	partial class SpectroGuideWrapper
	{
		internal partial class Methods
		{
			/// <summary>
			/// Each member below chooses Methods32 or Methods64 by Environment.Is64BitProcess. DLL
			/// reports the library file for the current process.
			/// </summary>
			public static string DLL => Environment.Is64BitProcess ? Methods64.DLL : Methods32.DLL;

			public static int GetVersion([In, Out] ref TVersion version)
			{
				if (!Environment.Is64BitProcess)
					return Methods32.GetVersion(ref version);
				return Methods64.GetVersion(ref version);
			}

			/// <summary>
			/// Takes the first parameter struct layout; the Calc overloads above go through
			/// CalcSpectroGuide2 instead.
			/// </summary>
			public static int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result)
			{
				if (!Environment.Is64BitProcess)
					return Methods32.CalcSpectroGuide(ref parameter, ref result);
				return Methods64.CalcSpectroGuide(ref parameter, ref result);
			}

			public static int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result)
			{
				if (!Environment.Is64BitProcess)
					return Methods32.CalcSpectroGuide2(ref parameter, ref result);
				return Methods64.CalcSpectroGuide2(ref parameter, ref result);
			}

			public static int CheckSpectroGuideEnvironment(int size, [In, Out] ref TSpectroGuideCalc calc, int size2, [In, Out] ref SpectroGuideCalcParameter calc1, int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2)
			{
				if (!Environment.Is64BitProcess)
					return Methods32.CheckSpectroGuideEnvironment(size, ref calc, size2, ref calc1, size3, ref calc2);
				return Methods64.CheckSpectroGuideEnvironment(size, ref calc, size2, ref calc1, size3, ref calc2);
			}
		}
	}
}
