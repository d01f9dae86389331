/*
 * Builds one shared LabColorSystemEnum holding two values, LabCh* and Lab(h), in the static
 * constructor, with LabCh* as the default.
 */
namespace Lorvenex.Data
{
	/// <summary>
	/// Specific Enumeration values for LabColorSystemEnum
	/// </summary>
	public class LabColorSystemEnum : UserType
	{
		public static UserTypeValue LabChStar { get; }
		public static UserTypeValue LabHunter { get; }

		private LabColorSystemEnum()
			: base(1,"LabColorSystem", "LabColorSystem")
		{
		}

		static LabColorSystemEnum()
		{
			m_instance = new LabColorSystemEnum();

			// The indices start at 1, so LabChStar gets 1 and LabHunter gets 2.
			int index = 1;
			LabChStar = new UserTypeValue(m_instance, index++, "LabCh*", "LabCh*");
			LabHunter = new UserTypeValue(m_instance, index++, "Lab(h)", "Lab(h)");

			m_instance.Values.Add(LabChStar);
			m_instance.Values.Add(LabHunter);
		}

		public static LabColorSystemEnum Instance => m_instance;

		public override UserTypeValue Default => LabChStar;

		static LabColorSystemEnum	m_instance;
	}
}
