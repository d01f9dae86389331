namespace Lorvenex.Data.Math.SpectroGuide
{
	using System;
	using Lorvenex.Data;

	/// <summary>
	/// Values are sequential from None = 0, so adding a member anywhere but just before MAX shifts
	/// the numbers of all later members.
	/// </summary>
	public enum TSpectroGuideToleranceMethode
	{
		/// <summary>
		/// Is not set in the option!
		/// </summary>
		None,

		/// <summary>
		/// dE*ab to CIELAB 1976
		/// </summary>
		dEStar,

		/// <summary>
		/// dE to CMC
		/// </summary>
		dEcmc,

		/// <summary>
		/// dE*ab to CIELAB 1994
		/// </summary>
		dEStar94,
		
		/// <summary>
		/// dE*ab to CIELAB 2000
		/// </summary>
		dE_2000, 

		/// <summary>
		/// dE1999
		/// </summary>
		dE99,		
		
		/// <summary>
		/// dE1999Ordered
		/// </summary>
		dE99o,		
		/// <summary>
		/// Members from dEh onward carry no description here. Keep their order, because each value
		/// is its position.
		/// </summary>
		dEh, 
		XYZ, 
		/// <summary>
		/// MAX is 9, the number of members that come before it.
		/// </summary>
		MAX, 

	} //enum TSpectroGuideToleranceMethode

	/// <summary>
	/// There are two values: Standard = 0 and Sample = 1.
	/// </summary>
	public enum TSpectrumType
	{
		Standard,
		Sample
	}

	[Flags]
	public enum TLightSource
	{
		/// <summary>
		/// Even values pair an illuminant with the _2 suffix and the next odd value with _10. For
		/// example, D65_2 = 8 and D65_10 = 9, so value / 2 picks the illuminant and value % 2 picks
		/// the suffix.
		/// </summary>
		A_2	= 0,
		A_10 = 1,
		C_2	= 2,
		C_10 = 3,
		D50_2 = 4,
		D50_10 = 5,
		D55_2 = 6,
		D55_10 = 7,
		D65_2 = 8,
		D65_10 = 9,
		D75_2 = 10,
		D75_10 = 11,
		F2_2 = 12,
		F2_10 = 13,
		F6_2 = 14,
		F6_10 = 15,
		F7_2 = 16,
		F7_10 = 17,
		F8_2 = 18,
		F8_10 = 19,
		F10_2 = 20,
		F10_10 = 21,
		F11_2 = 22,
		F11_10 = 23,
		UL30_2 = 24,
		UL30_10 = 25,
		LORVENEX1_2 = 26,
		LORVENEX1_10 = 27,
		/// <summary>
		/// This is 28, the number of pairs before it, so it can serve as an upper bound for the
		/// values above.
		/// </summary>
		LICHTARTEN = 28
	}; //enum TLightSource

	internal struct TVersion
	{
		public int Major;
		public int Minor;
		public int Build;
		public int Revision;
	}; //struct TVersion

	/// <summary>
	/// These are fixed array sizes. Buffers built from them must match these counts exactly.
	/// </summary>
	public static class TSpectroGuideCounts
	{
		public const int Pack = 4; //number of spectra in one TChannelSpectrum ptr
		public const int Spectrum421 = 421; //number of spectral lines in a 400-7000 spectrum
		public const int Spectrum43 = 43; //number of spectral lines in an abstract spectrum
		public const int Spectrum31 = 31; //number of spectral lines in a ten degree spectrum
	}; //class TSpectroGuideCounts
}
