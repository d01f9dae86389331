/*
 * Defines a singleton UserType with three fixed values, which the static constructor creates and
 * registers in Values when the class is first used.
 */
namespace Lorvenex.Data
{
    public class ToleranceSubMethodeEnum : UserType
    {
        private static ToleranceSubMethodeEnum m_instance;

        #region Public Static Propertys

        public static ToleranceSubMethodeEnum Instance { get { return m_instance; } }

        public static UserTypeValue P { get; private set; }
        public static UserTypeValue C { get; private set; }
        public static UserTypeValue E { get; private set; }
        #endregion

        #region construction

        static ToleranceSubMethodeEnum()
        {
            m_instance = new ToleranceSubMethodeEnum();

            int ii = 1;

            // Ids follow creation order, not declaration order: C gets 1, P gets 2 and E gets 3.
            // Values is filled in the same C, P, E order.
            C = new UserTypeValue(m_instance, ii++, "dEc", "dEc");
            P = new UserTypeValue(m_instance, ii++, "dEp", "dEp");
            E = new UserTypeValue(m_instance, ii++, "dEe", "dEe");

            m_instance.Values.Add(C);
            m_instance.Values.Add(P);
            m_instance.Values.Add(E);
        }

        private ToleranceSubMethodeEnum()
            : base(1, "Tolerance SubMethode", "Tolerance SubMethode")
        {
        }
        #endregion construction

    }
}
