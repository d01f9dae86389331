/*
 * Internal subset of texture values: sparkle area and intensity per angle, graininess difference,
 * and a short catNo.
 */
using System;

namespace Lorvenex.Data.Math
{
	struct TTrafoTexture
	{
		public float Sparkle_area_15;
		public float Sparkle_area_45;
		public float Sparkle_area_75;
		public float Sparkle_int_15;
		public float Sparkle_int_45;
		public float Sparkle_int_75;
		public float Graininess_Diff;
		public short catNo;
	}
}
