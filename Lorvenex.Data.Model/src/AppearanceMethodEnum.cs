/*
 * Defines the five appearance methods as a singleton user type. The static constructor creates the
 * instance, builds each value against it, and then registers every value in the instance's Values.
 * Callers use the static properties, and SetAppearanceType stores one of them on a measurement
 * under this type's Id.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    /// <summary>
    /// Singleton whose Id is NumberRange.Id_AppearanceMethod.Id, the same Id that SetAppearanceType
    /// writes under.
    /// </summary>
    public class AppearanceMethodEnum : UserType
    {
        public static UserTypeValue DefaultAppearance { get; }

        public static UserTypeValue LeatherLike { get; }

        public static UserTypeValue Fine { get; }

        public static UserTypeValue CoarsePaint { get; }

        public static UserTypeValue Indicatrix { get; }

        static AppearanceMethodEnum()
        {
            // The instance must exist before the values are built, because each value takes it as
            // its owner; building the values first would pass null.
            Instance = new AppearanceMethodEnum();

            // The counter gives values 0 to 4 in declaration order, matching the last argument of
            // each value; reordering these lines changes the stored numbers.
            var ctr = 0;
            DefaultAppearance = new UserTypeValue(Instance, ctr++, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumDefault, "Default", 0);
            LeatherLike = new UserTypeValue(Instance, ctr++, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumLeatherLike, "LeatherLike", 1);
            Fine = new UserTypeValue(Instance, ctr++, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumFine, "Fine", 2);
            CoarsePaint = new UserTypeValue(Instance, ctr++, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumCoarsePaint, "CoarsePaint", 3);
            Indicatrix = new UserTypeValue(Instance, ctr++, Lorvenex.Properties.Resources.CaptionAppeareanceTypeEnumIndicatrix, "Indicatrix", 4);

            Instance.Values.Add(DefaultAppearance);
            Instance.Values.Add(LeatherLike);
            Instance.Values.Add(Fine);
            Instance.Values.Add(CoarsePaint);
            Instance.Values.Add(Indicatrix);
        }

        /// <summary>
        /// A private constructor means the static constructor is the only place an instance can be
        /// created.
        /// </summary>
        private AppearanceMethodEnum() : base(NumberRange.Id_AppearanceMethod.Id, "Appearance Method", "Appearance Method")
        {
        }

        /// <summary>
        /// This is a getter-only static property, so it can only be assigned in the static
        /// constructor.
        /// </summary>
        public static AppearanceMethodEnum Instance { get; }
    }
}
