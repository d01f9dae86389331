/*
 * Builds a single shared list of two thickness units, Mic and Mil, each with a localized caption
 * and a fixed key; the static constructor creates the instance before the values that reference
 * it.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    /// <summary>
    /// Singleton option list of thickness units.
    /// </summary>
    public class ThicknessUnitEnum : UserType
    {
        private static ThicknessUnitEnum m_instance;

        #region Public Static Propertys

        public static ThicknessUnitEnum Instance { get { return m_instance; } }

        public static UserTypeValue Mic { get; private set; }
        public static UserTypeValue Mil { get; private set; }
        #endregion

        #region construction

        static ThicknessUnitEnum()
        {
            m_instance = new ThicknessUnitEnum();

            // Ids start at 0, so Mic is 0 and Mil is 1.
            int ii = 0;

            // As with the thickness modes, no numeric code is passed, only the id, caption and
            // key.
            Mic = new UserTypeValue(m_instance, ii++, Lorvenex.Properties.Resources.CaptionThicknessUnitEnumMic, "Mic");
            Mil = new UserTypeValue(m_instance, ii++, Lorvenex.Properties.Resources.CaptionThicknessUnitEnumMil, "Mil");

            m_instance.Values.Add(Mic);
            m_instance.Values.Add(Mil);
        }

        /// <summary>
        /// Private, so no second instance can be made.
        /// </summary>
        private ThicknessUnitEnum()

            : base(1, "Thickness Unit", "Thickness Unit")
        {
        }
        #endregion construction

    }
}
