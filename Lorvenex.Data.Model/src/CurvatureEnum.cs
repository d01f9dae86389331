/*
 * Builds a singleton UserType of five curvature levels. The instance field initializer runs before
 * the static constructor body, so the values can take instance as owner. Codes follow creation
 * order, Off 0 through High 4, and Values lists them in that same order. Display captions come
 * from resources, while the second string is a fixed lower-case name.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class CurvatureEnum : UserType
    {
        private static readonly CurvatureEnum instance = new CurvatureEnum();

        public static UserTypeValue Off { get; }
        public static UserTypeValue Flat { get; }
        public static UserTypeValue Low { get; }
        public static UserTypeValue Medium { get; }
        public static UserTypeValue High { get; }

        /// <summary>
        /// ctr numbers the values in the order they are created, so inserting a new level in the
        /// middle would shift the codes of the levels after it.
        /// </summary>
        static CurvatureEnum()
        {
            var ctr = 0;
            Off = new UserTypeValue(instance, ctr++, Lorvenex.Properties.Resources.CaptionCurvatureEnumOff, "off");
            Flat = new UserTypeValue(instance, ctr++, Lorvenex.Properties.Resources.CaptionCurvatureEnumFlat, "flat");
            Low = new UserTypeValue(instance, ctr++, Lorvenex.Properties.Resources.CaptionCurvatureEnumLow, "low");
            Medium = new UserTypeValue(instance, ctr++, Lorvenex.Properties.Resources.CaptionCurvatureEnumMedium, "medium");
            High = new UserTypeValue(instance, ctr++, Lorvenex.Properties.Resources.CaptionCurvatureEnumHigh, "high");

            instance.Values.Add(Off);
            instance.Values.Add(Flat);
            instance.Values.Add(Low);
            instance.Values.Add(Medium);
            instance.Values.Add(High);
        }

        /// <summary>
        /// Private, so the static field holds the only instance; its Id is
        /// NumberRange.Id_SampleCurvature.
        /// </summary>
        private CurvatureEnum()
            : base(NumberRange.Id_SampleCurvature.Id, "Curvature", "Curvature")
        {
        }

        public static CurvatureEnum Instance { get { return instance; } }
    }
}
