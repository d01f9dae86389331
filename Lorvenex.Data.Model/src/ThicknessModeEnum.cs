/*
 * Builds a single shared list of three coating-thickness modes, Fe, Nfe and Auto, each with a
 * localized caption and a fixed key. The static constructor creates the instance first, then the
 * values against it, then adds them to Values in id order.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    /// <summary>
    /// Singleton option list of coating-thickness modes.
    /// </summary>
    public class ThicknessModeEnum : UserType
    {
        private static ThicknessModeEnum m_instance;

        #region Public Static Propertys

        public static ThicknessModeEnum Instance { get { return m_instance; } }

        public static UserTypeValue Fe { get; private set; }
        public static UserTypeValue Nfe { get; private set; }
        public static UserTypeValue Auto { get; private set; }

        #endregion

        #region construction

        static ThicknessModeEnum()
        {
            m_instance = new ThicknessModeEnum();

            // Unlike the statistic and temperature lists, ids here start at 0: Fe is 0, Nfe 1,
            // Auto 2.
            int ii = 0;

            // These values take no fifth numeric code argument, unlike the statistic and
            // temperature values.
            Fe = new UserTypeValue(m_instance, ii++, Lorvenex.Properties.Resources.CaptionThicknessModeEnumFE, "FE");
            Nfe = new UserTypeValue(m_instance, ii++, Lorvenex.Properties.Resources.CaptionThicknessModeEnumNFE, "nFE");
            Auto = new UserTypeValue(m_instance, ii++, Lorvenex.Properties.Resources.CaptionThicknessModeEnumAuto, "Auto");

            m_instance.Values.Add(Fe);
            m_instance.Values.Add(Nfe);
            m_instance.Values.Add(Auto);
        }

        /// <summary>
        /// Private, so the static constructor's instance is the only one.
        /// </summary>
        private ThicknessModeEnum()
            : base(1, "Thickness Mode", "Thickness Mode")
        {
        }
        #endregion construction

    }
}
