
namespace Lorvenex.Data
{
    /// <summary>
    /// Class MeasurementApertureEnum.
    /// </summary>
    /// <seealso cref="Lorvenex.Common.UserType" />
    public class MeasurementApertureEnum : UserType
    {
        /// <summary>
        /// The none
        /// </summary>
        public static UserTypeValue None { get; }

        /// <summary>
        /// The aperture55 mm
        /// </summary>
        public static UserTypeValue Aperture5Mm { get; }

        /// <summary>
        /// The aperture1212 mm
        /// </summary>
        public static UserTypeValue Aperture12Mm { get; }

        /// <summary>
        /// The aperture3232 mm
        /// </summary>
        public static UserTypeValue Aperture32Mm { get; }

        /// <summary>
        /// Statics the measure value aperture enum.
        /// </summary>
        static MeasurementApertureEnum()
        {
            // Instance has to be created first, because every value below is constructed against
            // it.
            Instance = new MeasurementApertureEnum();
            // The numeric code and the trailing number are both the aperture diameter in
            // millimetres, and None uses 0. For example, Aperture12Mm carries 12 in both places.
            None = new UserTypeValue(Instance, 0, "None", "None", 0);
            Aperture5Mm = new UserTypeValue(Instance, 5, "5mm", "5mm", 5);
            Aperture12Mm = new UserTypeValue(Instance, 12, "12mm", "12mm", 12);
            Aperture32Mm = new UserTypeValue(Instance, 32, "32mm", "32mm", 32);

            // Values are listed in the order they are added, so callers that enumerate them see
            // None first and then ascending sizes.
            Instance.Values.Add(None);
            Instance.Values.Add(Aperture5Mm);
            Instance.Values.Add(Aperture12Mm);
            Instance.Values.Add(Aperture32Mm);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="MeasurementApertureEnum"/> class from being created.
        /// </summary>
        private MeasurementApertureEnum()
            : base(3404, "Measurement Aperture", "Measurement Aperture")
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MeasurementApertureEnum Instance { get; }
    }
}
