namespace Lorvenex.Data
{
    /// <summary>
    /// Defines the spectro guide tolerance methodes.
    /// </summary>
    public class SpectroGuideToleranceMethodeEnum : UserType
    {
        /// <summary>
        /// Gets the instance of the SpectroGuideToleranceMethodeEnum.
        /// </summary>
        public static SpectroGuideToleranceMethodeEnum Instance { get; }

        /// <summary>
        /// Gets the dEStar value.
        /// </summary>
        public static UserTypeValue dEStar { get; }

        /// <summary>
        /// Gets the dEStar94 value.
        /// </summary>
        public static UserTypeValue dEStar94 { get; }

        /// <summary>
        /// Gets the dE99 value.
        /// </summary>
        public static UserTypeValue dE99 { get; }

        /// <summary>
        /// Gets the dE99o value.
        /// </summary>
        public static UserTypeValue dE99o { get; }

        /// <summary>
        /// Gets the dE2000 value.
        /// </summary>
        public static UserTypeValue dE2000 { get; }

        /// <summary>
        /// Gets the dEcmc value.
        /// </summary>
        public static UserTypeValue dEcmc { get; }

        /// <summary>
        /// Gets the dEh value.
        /// </summary>
        public static UserTypeValue dEh { get; }

        /// <summary>
        /// Gets the Xyz value.
        /// </summary>
        public static UserTypeValue Xyz { get; }

        /// <summary>
        /// Initializes static members of the <see cref="SpectroGuideToleranceMethodeEnum"/> class.
        /// </summary>
        static SpectroGuideToleranceMethodeEnum()
        {
            Instance = new SpectroGuideToleranceMethodeEnum();
            // Ids follow the order of construction, from 1 to 8. The last argument sets a separate
            // ordering from 0 to 7, and that order differs. For example dEcmc has id 2 but 5 as
            // its last argument.
            int count = 1;
            dEStar = new UserTypeValue(Instance, count++, "dE*", "dE*", 0);
            dEcmc = new UserTypeValue(Instance, count++, "dE cmc", "dE cmc", 5);
            dEStar94 = new UserTypeValue(Instance, count++, "dE* 94", "dEStar94", 1);
            dE2000 = new UserTypeValue(Instance, count++, "dE 2000", "dE2000", 4);
            dE99 = new UserTypeValue(Instance, count++, "dE 99", "dE99", 2);
            dEh = new UserTypeValue(Instance, count++, "dE(h)", "dEh", 6);
            // The display text is "(None)" while the second name is "XYZ".
            Xyz = new UserTypeValue(Instance, count++, "(None)", "XYZ", 7);
            dE99o = new UserTypeValue(Instance, count++, "dE 99o", "dE99o", 3);

            // Values are added in the order of their ids, not in the order of the last argument.
            Instance.Values.Add(dEStar);
            Instance.Values.Add(dEcmc);
            Instance.Values.Add(dEStar94);
            Instance.Values.Add(dE2000);
            Instance.Values.Add(dE99);
            Instance.Values.Add(dEh);
            Instance.Values.Add(Xyz);
            Instance.Values.Add(dE99o);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SpectroGuideToleranceMethodeEnum"/> class from being created.
        /// </summary>
        private SpectroGuideToleranceMethodeEnum()
            : base(1, "Spectro Guide Tolerance Methode", "Spectro Guide Tolerance Methode")
        {
        }
    }
}
