
namespace Lorvenex.Data
{
    /// <summary>
    /// Class MeasurementTraceabilityEnum.
    /// </summary>
    /// <seealso cref="Lorvenex.Common.UserType" />
    public class MeasurementTraceabilityEnum : UserType
    {
        /// <summary>
        /// The none
        /// </summary>
        public static UserTypeValue None { get; }

        /// <summary>
        /// The NRC
        /// </summary>
        public static UserTypeValue Nrc { get; }

        /// <summary>
        /// The NIST
        /// </summary>
        public static UserTypeValue Nist { get; }

        /// <summary>
        /// The BAM
        /// </summary>
        public static UserTypeValue Bam { get; }

        /// <summary>
        /// The NPL
        /// </summary>
        public static UserTypeValue Npl { get; }

        /// <summary>
        /// The customer
        /// </summary>
        public static UserTypeValue Customer { get; }

        /// <summary>
        /// Statics the measure value traceability enum.
        /// </summary>
        static MeasurementTraceabilityEnum()
        {
            // Instance has to exist before the values are built against it. The codes run from 0
            // to 5 without gaps, and each code is repeated as the trailing number.
            Instance = new MeasurementTraceabilityEnum();
            None = new UserTypeValue(Instance, 0, "None", "None", 0);
            Nrc = new UserTypeValue(Instance, 1, "Nrc", "Nrc", 1);
            Nist = new UserTypeValue(Instance, 2, "Nist", "Nist", 2);
            Bam = new UserTypeValue(Instance, 3, "Bam", "Bam", 3);
            Npl = new UserTypeValue(Instance, 4, "Npl", "Npl", 4);
            Customer = new UserTypeValue(Instance, 5, "Customer", "Customer", 5);

            // Values are added in code order, so enumerating them gives None through Customer in
            // sequence.
            Instance.Values.Add(None);
            Instance.Values.Add(Nrc);
            Instance.Values.Add(Nist);
            Instance.Values.Add(Bam);
            Instance.Values.Add(Npl);
            Instance.Values.Add(Customer);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="MeasurementTraceabilityEnum"/> class from being created.
        /// </summary>
        private MeasurementTraceabilityEnum()
            : base(3403, "Measurement Traceability", "Measurement Traceability")
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MeasurementTraceabilityEnum Instance { get; }
    }

    /// <summary>
    /// The traceability codes, numbered as the MeasurementTraceabilityEnum values.
    /// </summary>
    public enum MeasurementTraceability
    {
        None = 0,
        Nrc = 1,
        Nist = 2,
        Bam = 3,
        Npl = 4,
        Customer = 5,
    }

    /// <summary>
    /// Class MeasurementTraceabilityExtensions.
    /// </summary>
    public static class MeasurementTraceabilityExtensions
    {
        /// <summary>
        /// Fetches human readable value.
        /// </summary>
        /// <param name="traceability">The measurement traceability</param>
        /// <returns>A string.</returns>
        public static string ToHumanReadable(this MeasurementTraceability traceability)
        {
            // This switches on the MeasurementTraceability enum type, not on the UserTypeValue
            // entries above, so its members have to be kept in step with those entries separately.
            switch (traceability)
            {
                case MeasurementTraceability.None:
                    // None is displayed as a dash rather than an empty string.
                    return "-";
                case MeasurementTraceability.Nrc:
                    return "NRC";
                case MeasurementTraceability.Nist:
                    return "NIST";
                case MeasurementTraceability.Bam:
                    return "BAM";
                case MeasurementTraceability.Npl:
                    return "NPL";
                case MeasurementTraceability.Customer:
                    // The Customer label does not follow the pattern of the others, where the
                    // label is the upper-case member name.
                    return "color-view";
                default:
                    // An integer cast to the enum with no case here throws rather than producing
                    // an empty label.
                    throw new System.ArgumentOutOfRangeException(nameof(traceability), traceability, null);
            }
        }
    }
}
