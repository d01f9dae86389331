/*
 * Numbers sixteen illuminant/observer pairs 0 to 15; COUNT is 16, the number of entries, not a
 * pair.
 */
using System;

namespace Lorvenex.Data.Math
{
	public enum TIlluminationObserver : int
	{
		A2_2 = 0,
		A2_10 = 1,
		C_2 = 2,
		C_10 = 3,
		D50_2 = 4,
		D50_10 = 5,
		D65_2 = 6,
		D65_10 = 7,
		F2_2 = 8,
		F2_10 = 9,
		F7_2 = 10,
		F7_10 = 11,
		F11_2 = 12,
		F11_10 = 13,
		F12_2 = 14,
		F12_10 = 15,
		COUNT = 16
	};
}
