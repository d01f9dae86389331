
namespace Lorvenex.Data
{
    /// <summary>
    /// Class MeasurementGlassCalibrationEnum.
    /// </summary>
    /// <seealso cref="Lorvenex.Common.UserType" />
    public class MeasurementGlassCalibrationEnum : UserType
    {
        /// <summary>
        /// The glass 17 mm
        /// </summary>
        public static UserTypeValue Glass17Mm { get; }

        /// <summary>
        /// The mixed calibration
        /// </summary>
        public static UserTypeValue Mixed { get; }

        /// <summary>
        /// Statics the measurement glass calibration enum.
        /// </summary>
        static MeasurementGlassCalibrationEnum()
        {
            // Instance has to exist before the values are built against it.
            Instance = new MeasurementGlassCalibrationEnum();
            // Glass17Mm carries 17, its size in millimetres, as both its code and its trailing
            // number.
            Glass17Mm = new UserTypeValue(Instance, 17, "17mm", "17mm", 17);
            // Mixed uses 255, which lies outside the millimetre sizes, so it cannot collide with a
            // real size.
            Mixed = new UserTypeValue(Instance, 255, "mixed", "mixed", 255);

            Instance.Values.Add(Glass17Mm);
            Instance.Values.Add(Mixed);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="MeasurementGlassCalibrationEnum"/> class from being created.
        /// </summary>
        private MeasurementGlassCalibrationEnum()
            : base(3405, "Glass Calibration", "Glass Calibration")
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MeasurementGlassCalibrationEnum Instance { get; }
    }
}
