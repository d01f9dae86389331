using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// Structure to hold all effect values (currently used for display and visualization purposes)
	/// </summary>
	public struct TTexture
	{
		/// <summary>
		/// Sequential float fields; the field order is the layout.
		/// </summary>
		public float Sparkle_area_15;
		public float Sparkle_area_45;
		public float Sparkle_area_75;
		public float Sparkle_Grade_15;
		public float Sparkle_Grade_45;
		public float Sparkle_Grade_75;
		public float Sparkle_int_15;
		public float Sparkle_int_45;
		public float Sparkle_int_75;
		public float Graininess_45;
		public float Graininess_Diff;
		public float Gl25;
		public float Gl45;
		public float Gl75;
		public float DC;
		public float c;
	}
}
