/*
 * Builds one shared instance of a user type named MeasureType in the static constructor, creates
 * its four values None, Haze, Trans and Clarity, and adds them to the instance's value list; None
 * is the default.
 */
using Lorvenex.Data;

namespace Lorvenex.Data.Communication
{
	/// <summary>
	/// Defines the measure type that is used with the device
	/// </summary>
	public class MeasureTypeEnum : UserType
	{
 
		private static MeasureTypeEnum m_instance;

		public static UserTypeValue None { get; private set; }
		public static UserTypeValue Haze { get; private set; }
		public static UserTypeValue Trans { get; private set; }
		public static UserTypeValue Clarity { get; private set; }

		static MeasureTypeEnum()
		{
			m_instance = new MeasureTypeEnum();
			// The index++ calls number the values 0, 1, 2, 3 in source order, so reordering these
			// lines renumbers them.
			int index = 0;
			None = new UserTypeValue(m_instance, index++, "None", "None");
			Haze = new UserTypeValue(m_instance, index++, "Haze", "Haze");
			Trans = new UserTypeValue(m_instance, index++, "Trans", "Trans");
			Clarity = new UserTypeValue(m_instance, index++, "Clarity", "Clarity");

			m_instance.Values.Add(None);
			m_instance.Values.Add(Haze);
			m_instance.Values.Add(Trans);
			m_instance.Values.Add(Clarity);
		}


		private MeasureTypeEnum() : base(1, "MeasureType", "MeasureType") { }

		public static MeasureTypeEnum Instance
		{
			get { return m_instance; }
		}

		public override Data.UserTypeValue Default
		{
			get { return None; }
		}
	}
}
