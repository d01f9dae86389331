/*
 * Defines the closed set of date filter kinds as a UserType singleton. The static constructor
 * creates the single instance, builds nine UserTypeValue objects bound to it and registers them in
 * Values, and Default reports Nothing. DateFilterConfiguration maps its own enum onto these static
 * values and passes Instance when writing its Type entry.
 */
namespace Lorvenex.Data
{

    public class DateFilterConfigurationTypeEnum : UserType
    {


        private static DateFilterConfigurationTypeEnum m_instance;


        public static UserTypeValue Nothing { get; private set; }
        public static UserTypeValue ThisWeek { get; private set; }
        public static UserTypeValue ThisMonth { get; private set; }
        public static UserTypeValue LastImport { get; private set; }
        public static UserTypeValue Delta { get; private set; }
        public static UserTypeValue BeginEnd { get; private set; }
        public static UserTypeValue Today { get; private set; }
        public static UserTypeValue LatestN { get; private set; }
        public static UserTypeValue DeltaHours { get; private set; }

        /// <summary>
        /// The instance must exist before the values are built, because each value takes it as its
        /// owner. Ids run from 0 to 8 in declaration order, each value's id equals its final
        /// constructor argument, and Values is filled in that same order.
        /// </summary>
        static DateFilterConfigurationTypeEnum()
        {
            m_instance = new DateFilterConfigurationTypeEnum();

            Nothing = new UserTypeValue(m_instance, 0, "Nothing", "Nothing", 0);
            ThisWeek = new UserTypeValue(m_instance, 1, "ThisWeek", "ThisWeek", 1);
            ThisMonth = new UserTypeValue(m_instance, 2, "ThisMonth", "ThisMonth", 2);
            LastImport = new UserTypeValue(m_instance, 3, "LastImport", "LastImport", 3);
            Delta = new UserTypeValue(m_instance, 4, "Delta", "Delta", 4);
            BeginEnd = new UserTypeValue(m_instance, 5, "BeginEnd", "BeginEnd", 5);
            Today = new UserTypeValue(m_instance, 6, "Today", "Today", 6);
            LatestN = new UserTypeValue(m_instance, 7, "LatestN", "LatestN", 7);
            DeltaHours = new UserTypeValue(m_instance, 8, "DeltaHours", "DeltaHours", 8);

            m_instance.Values.Add(Nothing);
            m_instance.Values.Add(ThisWeek);
            m_instance.Values.Add(ThisMonth);
            m_instance.Values.Add(LastImport);
            m_instance.Values.Add(Delta);
            m_instance.Values.Add(BeginEnd);
            m_instance.Values.Add(Today);
            m_instance.Values.Add(LatestN);
            m_instance.Values.Add(DeltaHours);
        }

        /// <summary>
        /// Private, so the object built in the static constructor is the only instance.
        /// </summary>
        private DateFilterConfigurationTypeEnum()
            : base(1, "DateFilterConfigurationType", "DateFilterConfigurationType")
        {
        }

        public static DateFilterConfigurationTypeEnum Instance
        {
            get { return m_instance; }
        }

        public override UserTypeValue Default
        {
            get { return Nothing; }
        }
    }
}
