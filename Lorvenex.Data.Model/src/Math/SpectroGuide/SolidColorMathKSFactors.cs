using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Math.SpectroGuide
{
	/// <summary>
	/// The weighting factors handed to SpectroGuideWrapper.Calc, read from a solid colour
	/// standard: k from the Factor of the reference angle's dL, dC and dH tolerances, s from their
	/// MaxFailed (where CalcSFactors stores them). Spin and 45/0 share the reference angle; spex has
	/// its own set when the standard has one. An unset value counts as 1.
	/// </summary>
	public class SolidColorMathKSFactors
	{
		public SolidColorMathKSFactors(ISolidColorSettings settings)
		{
			var tolerances = settings.ToleranceSettings;
			var reference = tolerances.ReferenceParameterSet;
			var spex = (settings.Is45To0Standard ? null : tolerances.GetParameterSet(ScaleAngle.D8Spex)) ?? reference;

			kL = Get(reference?.DeltaL?.Factor);
			kC = Get(reference?.DeltaC?.Factor);
			kh = Get(reference?.DeltaH?.Factor);
			sLSpin45 = Get(reference?.DeltaL?.MaxFailed);
			sCSpin45 = Get(reference?.DeltaC?.MaxFailed);
			shSpin45 = Get(reference?.DeltaH?.MaxFailed);
			sLSpex = Get(spex?.DeltaL?.MaxFailed);
			sCSpex = Get(spex?.DeltaC?.MaxFailed);
			shSpex = Get(spex?.DeltaH?.MaxFailed);
		}

		public float kL { get; }
		public float kC { get; }
		public float kh { get; }
		public float sLSpin45 { get; }
		public float sCSpin45 { get; }
		public float shSpin45 { get; }
		public float sLSpex { get; }
		public float sCSpex { get; }
		public float shSpex { get; }

		private static float Get(float? value)
		{
			return value.HasValue && !float.IsNaN(value.Value) ? value.Value : 1f;
		}
	}
}
