/*
 * Builds one shared MeasureModeEnum holding the Absolute, Difference and PassFail values, indexed
 * 1 to 3 in that order. Both the type caption and the value captions are read from the resource
 * class when the static constructor runs.
 */
using Lorvenex.Data;
using Lorvenex.Properties;

namespace Lorvenex.Data
{
	/// <summary>
	/// Specific Enumeration values for MeasureModeEnum
	/// </summary>
	public class MeasureModeEnum : UserType
	{
		public static UserTypeValue AbsoluteMode { get; private set; }
		public static UserTypeValue DifferenceMode { get; private set; }
		public static UserTypeValue PassFailMode { get; private set; }

		private MeasureModeEnum()
			: base(1, Lorvenex.Properties.Resources.CaptionMeasureModeEnumCaption, "Measure Mode")
		{
		}

		static MeasureModeEnum()
		{
			m_instance = new MeasureModeEnum();

			int index = 1;
			// The first text argument is a resource caption, while the second text is a fixed
			// string that does not depend on the resources.
			AbsoluteMode = new UserTypeValue(m_instance, index++, Lorvenex.Properties.Resources.CaptionMeasureModeEnumAbsoluteMode, "Absolute");
			DifferenceMode = new UserTypeValue(m_instance, index++, Lorvenex.Properties.Resources.CaptionMeasureModeEnumDifferenceMode, "Difference");
			PassFailMode = new UserTypeValue(m_instance, index++, Lorvenex.Properties.Resources.CaptionMeasureModeEnumPassFailMode, "PassFail");

			m_instance.Values.Add(AbsoluteMode);
			m_instance.Values.Add(DifferenceMode);
			m_instance.Values.Add(PassFailMode);
		}

		public static MeasureModeEnum Instance => m_instance;

		static MeasureModeEnum m_instance;
	}
}
