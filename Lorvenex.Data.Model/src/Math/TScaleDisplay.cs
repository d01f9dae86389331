/*
 * Flags choosing which scales to display, bits 0 to 8; LabCH combines Lab and LCh, value 3.
 */
using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	[Flags]
	public enum TScaleDisplay
	{
		None = 0,
		Lab = 1 << 0,
		LCh = 1 << 1,
		Flop = 1 << 2,
		dMax = 1 << 3,
		dETotal = 1 << 4,
		dSETotal = 1 << 5,
		dEAvg = 1 << 6,
		XValue = 1 << 7,
		IntEm = 1 << 8,

		LabCH = Lab | LCh
	}
}
