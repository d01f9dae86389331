namespace Lorvenex.Data
{
    /// <summary>
    /// Can select which measurement results are belonging together.
    /// </summary>
    public class SpinSpexEnum : UserType
    {
        /// <summary>
        /// The values for spin.
        /// </summary>
        public static UserTypeValue Spin { get; }

        /// <summary>
        /// The values for spex.
        /// </summary>
        public static UserTypeValue Spex { get; }

        /// <summary>
        /// The values for spin and spex.
        /// </summary>
        public static UserTypeValue SpinSpex { get; }

        /// <summary>
        /// The instance.
        /// </summary>
        private static SpinSpexEnum m_instance;

        /// <summary>
        /// Initializes static members of the <see cref="SpinSpexEnum"/> class.
        /// </summary>
        static SpinSpexEnum()
        {
            m_instance = new SpinSpexEnum();
            // Ids are 1 for Spin, 2 for Spex and 3 for SpinSpex, taken from the order of
            // construction.
            int count = 1;
            Spin = new UserTypeValue(m_instance, count++, "Spin", "Spin");
            Spex = new UserTypeValue(m_instance, count++, "Spex", "Spex");
            SpinSpex = new UserTypeValue(m_instance, count++, "Spin/Spex", "Spin/Spex");

            m_instance.Values.Add(Spin);
            m_instance.Values.Add(Spex);
            m_instance.Values.Add(SpinSpex);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SpinSpexEnum"/> class from being created.
        /// </summary>
        private SpinSpexEnum() : base(1, "SpinSpex", "SpinSpex") 
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static SpinSpexEnum Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        public override UserTypeValue Default
        {
            get
            {
                // Spin and Spex together is the default and not the first value.
                return SpinSpex;
            }
        }
    }
}
