/*
 * Managed mirrors of the native SpectroGuide input and result structs. Sequential layout with
 * 4-byte packing makes the marshaller lay the fields out in declaration order, so the order and
 * types of every field here must match the native declarations. A reordered or inserted field
 * shifts every value after it. The spectrum arrays are marshalled inline as fixed blocks of
 * TSpectroGuideCounts.Spectrum31 floats rather than as pointers, which is why a Create method
 * fills them in. The small colour structs further down repeat the same layout rule for the value
 * groups that TSpectroGuideCalc contains.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data.Math.SpectroGuide
{
	/// <summary>
	/// Input of the native CalcSpectroGuide: one illuminant, the sample and standard spectra of
	/// TSpectroGuideCounts.Spectrum31 lines and the k and s weighting factors. Create allocates the
	/// fixed-size arrays.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct SpectroGuideCalcParameter
	{
		/// <summary>
		/// Set by the caller together with the illuminant; this field is marshalled first and its
		/// position is part of the native layout.
		/// </summary>
		public TSpectrumType St_Sp_M;
		public TLightSource illumination;
		/// <summary>
		/// ByValArray copies the elements into the struct itself, so the native side sees
		/// Spectrum31 consecutive floats here, not a reference.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] sample;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] standard;
		/// <summary>
		/// The weighting factors hold one set of s values, while SolidColorMathKSFactors keeps a
		/// spin/45 set and a spex set, so the caller copies in whichever set fits the call.
		/// </summary>
		public float kL;
		public float kC;
		public float kh;
		public float sL;
		public float sC;
		public float sh;

		/// <summary>
		/// default(SpectroGuideCalcParameter) leaves both arrays null; Create gives each one
		/// exactly the declared length so the struct can be marshalled as its fixed-size block.
		/// </summary>
		public static SpectroGuideCalcParameter Create()
		{
			return new SpectroGuideCalcParameter
			{
				sample = new float[TSpectroGuideCounts.Spectrum31],
				standard = new float[TSpectroGuideCounts.Spectrum31],
			};
		}
	}

	/// <summary>
	/// Input of the native CalcSpectroGuide2: as SpectroGuideCalcParameter, plus the reference
	/// illuminant and the spectra under it (IllObs1).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct SpectroGuideCalcParameter2
	{
		public TSpectrumType St_Sp_M;
		public TLightSource illumination;
		/// <summary>
		/// The reference illuminant sits between illumination and the spectra, so it is marshalled
		/// before any array.
		/// </summary>
		public TLightSource refIllumination;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] sample;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] sampleIllObs1;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] standard;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = TSpectroGuideCounts.Spectrum31)]
		public float[] standardIllObs1;
		public float kL;
		public float kC;
		public float kh;
		public float sL;
		public float sC;
		public float sh;

		/// <summary>
		/// All four arrays are created at the declared length, as in
		/// SpectroGuideCalcParameter.Create.
		/// </summary>
		public static SpectroGuideCalcParameter2 Create()
		{
			return new SpectroGuideCalcParameter2
			{
				sample = new float[TSpectroGuideCounts.Spectrum31],
				sampleIllObs1 = new float[TSpectroGuideCounts.Spectrum31],
				standard = new float[TSpectroGuideCounts.Spectrum31],
				standardIllObs1 = new float[TSpectroGuideCounts.Spectrum31],
			};
		}
	}

	/// <summary>
	/// The colour values and differences inside TSpectroGuideCalc; all floats, in native order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuideLab { public float L; public float a; public float b; }

	/// <summary>
	/// As with TSpectroGuideLab, each of these holds three floats in the native order, so their
	/// field names set only the managed names and not the layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuideLCh { public float L; public float C; public float h; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuideXYZ { public float X; public float Y; public float Z; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuideYxy { public float Y; public float x; public float y; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuidedLab { public float dL; public float da; public float db; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuidedLCH { public float dL; public float dC; public float dH; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuidedXYZ { public float dX; public float dY; public float dZ; }

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuidedYxy { public float dY; public float dx; public float dy; }
}
