/*
 * Default combines bits 0, 1, 3 and 8: 1 + 2 + 8 + 256 = 267. PassFailAll is 1022, bits 1 to 9:
 * every pass/fail flag, without TransfareSpectrum.
 */
using System;

namespace Lorvenex.Data.Math
{
	[Flags()]
	public enum TSettingsFlag
	{
		None = 0,
		TransfareSpectrum = 1 << 0,
		PassFaildE = 1 << 1,
		PassFailLabCh = 1 << 2,
		PassFaildS = 1 << 3,
		PassFaildEAvg = 1 << 4,
		PassFaildEtotal = 1 << 5,
		PassFaildStotal = 1 << 6,
		PassFaildSEtotal = 1 << 7,
		PassFaildG = 1 << 8,
		PassFaildEMax = 1 << 9,

		Default = PassFaildG | PassFaildS | PassFaildE | TransfareSpectrum,
		PassFailAll = 1022
	}
}
