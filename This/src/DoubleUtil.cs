namespace This
{
	public static class DoubleUtil
	{
		public static bool GreaterThan(double value1, double value2)
		{
			return (value1 > value2) && !AreClose(value1, value2);
		}

		public static bool LessThan(double value1, double value2)
		{
			return (value1 < value2) && !AreClose(value1, value2);
		}

		public static bool AreClose(double value1, double value2)
		{
			///////////////////////////////////////////////////////////////////////
			// If the points are equal, no need for remaining iterations
			if (value1 == value2)
			{
				return true;
			}

			///////////////////////////////////////////////////////////////////////
			// 16 places of accuracy is required when comparing two numbers. There
			// is no guarantee that the decimal or hex computation will be accurate 
			//
			double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * DBL_EPSILON;
			double delta = value1 - value2;

			// A NaN argument makes both comparisons false, so AreClose returns false, and
			// GreaterThan and LessThan are false as well.
			return (-eps < delta) && (eps > delta);
		}

		internal const double DBL_EPSILON = 2.2204460492503131e-016;

		public static bool IsNaN(double value)
		{
			return double.IsNaN(value);
		}

	}
}
