/*
 * Defines the five display choices for device statistics as a UserType singleton with id 4833. The
 * values are built once in the static constructor and exposed through get-only static properties,
 * and Default is Delta.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class DeviceStatisticDisplayEnum : UserType
    {
        private static readonly DeviceStatisticDisplayEnum instance;

        static DeviceStatisticDisplayEnum()
        {
            instance = new DeviceStatisticDisplayEnum();

            // The counter starts at 1 and post-increments, so Delta gets 1 and
            // StandardAndSampleAbsoluteAndDelta gets 5. Reordering these lines renumbers the
            // values.
            var id = 1;
            // Captions come from Resources and are read once, when the type is first initialised;
            // the last argument is a fixed string.
            Delta = new UserTypeValue(instance, id++, Lorvenex.Properties.Resources.CaptionDeviceStatisticDelta, "delta*");
            SampleAbsoluteAndDelta = new UserTypeValue(instance, id++, Lorvenex.Properties.Resources.CaptionDeviceStatisticAbsoluteAndDelta, "sampleAbs/delta");
            StandardAndDelta = new UserTypeValue(instance, id++, Lorvenex.Properties.Resources.CaptionDeviceStatisticStandardAndDelta, "standard/delta");
            StandardAndSampleAbsolute = new UserTypeValue(instance, id++, Lorvenex.Properties.Resources.CaptionDeviceStatisticStandardAndSampleAbsolute, "standard/sampleAbs");
            StandardAndSampleAbsoluteAndDelta = new UserTypeValue(instance, id++, Lorvenex.Properties.Resources.CaptionDeviceStatisticStandardAndSampleAbsoluteAndDelta, "standard/sampleAbs/delta");

            instance.Values.Add(Delta);
            instance.Values.Add(SampleAbsoluteAndDelta);
            instance.Values.Add(StandardAndDelta);
            instance.Values.Add(StandardAndSampleAbsolute);
            instance.Values.Add(StandardAndSampleAbsoluteAndDelta);
        }

        /// <summary>
        /// The type's own caption also comes from Resources and is read when the static constructor
        /// creates the instance.
        /// </summary>
        private DeviceStatisticDisplayEnum() : base(4833, Lorvenex.Properties.Resources.CaptionDeviceStatisticDisplayEnum, "Statistic Display Device")
        {
        }

        public static UserTypeValue Delta { get; }
        public static UserTypeValue SampleAbsoluteAndDelta { get; }
        public static UserTypeValue StandardAndDelta { get; }
        public static UserTypeValue StandardAndSampleAbsolute { get; }
        public static UserTypeValue StandardAndSampleAbsoluteAndDelta { get; }

        public static DeviceStatisticDisplayEnum Instance
        {
            get { return instance; }
        }


        public override UserTypeValue Default
        {
            get { return Delta; }
        }
    }
}
