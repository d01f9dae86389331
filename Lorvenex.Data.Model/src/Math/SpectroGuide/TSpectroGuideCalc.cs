/*
 * Holds the output of the native calculation: absolute color coordinates, differences between
 * sample and standard, scalar difference and index values, and three LCh-shaped s-factor sets.
 * With sequential layout and Pack 4, the field order and alignment form the marshalled layout the
 * native library writes into. Fields cannot be reordered, added or removed without a matching
 * native change. CheckEnvironment passes this struct's Marshal.SizeOf to the native library.
 * Create returns an instance with every nested member assigned, ready to pass by ref.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Math.SpectroGuide
{
	/// <summary>
	/// Pack = 4 aligns each field on at most a 4-byte boundary, which is part of the layout both
	/// sides must agree on.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct TSpectroGuideCalc
	{
		public TSpectroGuideLab Lab;
		public TSpectroGuideLab Lab_99o;
		public TSpectroGuideLab Lab_h;
		public TSpectroGuideLCh LCh;
		public TSpectroGuideLCh LCh_99o;
		public TSpectroGuideXYZ XYZ;
		public TSpectroGuideYxy Yxy;

		public TSpectroGuidedLab dLab;
		public TSpectroGuidedLab dLab_99;
		public TSpectroGuidedLab dLab_h;
		public TSpectroGuidedLCH dLCH;
		public TSpectroGuidedLCH dLCH_99;
		public TSpectroGuidedXYZ dXYZ;
		public TSpectroGuidedYxy dYxy;

		/// <summary>
		/// Scalar results sit between the difference blocks and the s-factor sets; their order is
		/// part of the layout.
		/// </summary>
		public float dE;
		public float dE_94;
		public float dE_99;
		public float dE_00;
		public float dE_cmc;
		public float dE_h;
		public float WI_E313_73;
		public float WI_CIE_E313_96;
		public float WI_Berger;
		public float YI_E313_73;
		public float YI_CIE_E313_96;
		public float YI_D1925;
		public float SSR;
		public float GS;
		public float My;
		public float Mc;
		public float dM;
		public float MI;
		public float Opacity;

		public TSpectroGuideLCh sFactor_dE_94;
		public TSpectroGuideLCh sFactor_dEcmc;
		public TSpectroGuideLCh sFactor_dE2000;



		/// <summary>
		/// Erzeugt ein <see cref="TSpectroGuideCalc"/> Instanz mit dem Standard-Konstruktor
		/// </summary>
		public static TSpectroGuideCalc Create()
		{
			// Every nested member is assigned explicitly before the instance is handed to native
			// code by ref.
			TSpectroGuideCalc ret = new TSpectroGuideCalc();
			ret.Lab = new TSpectroGuideLab();
			ret.Lab_99o = new TSpectroGuideLab();
			ret.Lab_h = new TSpectroGuideLab();

			ret.LCh = new TSpectroGuideLCh();
			ret.LCh_99o = new TSpectroGuideLCh();

			ret.XYZ = new TSpectroGuideXYZ();

			ret.Yxy = new TSpectroGuideYxy();

			ret.dLab = new TSpectroGuidedLab();
			ret.dLab_99 = new TSpectroGuidedLab();
			ret.dLab_h = new TSpectroGuidedLab();

			ret.dLCH = new TSpectroGuidedLCH();
			ret.dLCH_99 = new TSpectroGuidedLCH();

			ret.dXYZ = new TSpectroGuidedXYZ();

			ret.dYxy = new TSpectroGuidedYxy();

			ret.sFactor_dE_94 = new TSpectroGuideLCh();
			ret.sFactor_dEcmc = new TSpectroGuideLCh();
			ret.sFactor_dE2000 = new TSpectroGuideLCh();
			return ret;
		}
	}
}
