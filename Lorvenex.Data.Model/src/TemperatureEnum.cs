/*
 * Builds a single shared list of ten fixed temperature choices, each pairing a running id, a
 * caption and key that are the same literal text, and the int code of the matching
 * Math.TTemperature member. The static constructor creates the instance, builds every value
 * against it and adds all ten to Values in id order. It then splits them into MinValues and
 * MaxValues for picking a lower and an upper bound. The private constructor only makes the two
 * empty lists, so nothing outside this class can create another instance.
 */
using System.Collections.Generic;

namespace Lorvenex.Data
{
    /// <summary>
    /// Singleton option list of fixed temperatures with captions and keys taken as literal text,
    /// not resources.
    /// </summary>
    public class TemperatureEnum : UserType
    {
        /// <summary>
        /// Set once in the static constructor; since C# runs that constructor before any static
        /// member is first used, Instance never returns null to outside callers.
        /// </summary>
        private static TemperatureEnum m_instance;

        #region Public Static Propertys

        public static TemperatureEnum Instance { get { return m_instance; } }

        /// <summary>
        /// Both lists hold the same UserTypeValue objects as Values, not copies, so a value found
        /// here is the very object held by the matching static property.
        /// </summary>
        public List<UserTypeValue> MinValues { get; private set; }
        public List<UserTypeValue> MaxValues { get; private set; }

        /// <summary>
        /// Each property is assigned only once, in the static constructor, and its setter is
        /// private.
        /// </summary>
        public static UserTypeValue Temp5C_41F { get; private set; }
        public static UserTypeValue Temp10C_50F { get; private set; }
        public static UserTypeValue Temp15C_59F { get; private set; }
        public static UserTypeValue Temp20C_68F { get; private set; }
        public static UserTypeValue Temp25C_77F { get; private set; }
        public static UserTypeValue Temp35C_95F { get; private set; }
        public static UserTypeValue Temp40C_104F { get; private set; }
        public static UserTypeValue Temp45C_113F { get; private set; }
        public static UserTypeValue Temp50C_122F { get; private set; }
        public static UserTypeValue Temp55C_131F { get; private set; }

        #endregion

        #region construction

        static TemperatureEnum()
        {
            // Built first because every UserTypeValue below takes the instance as its owner.
            m_instance = new TemperatureEnum();

            // Ids start at 1; there is no 30C step, so Temp35C_95F gets id 6.
            int ii = 1;

            // The same literal serves as caption and key, so changing the caption text here also
            // changes the key. Ids run from 1 to 10.
            Temp5C_41F = new UserTypeValue(m_instance, ii++, "5C/41F", "5C/41F", (int)Math.TTemperature.Temp5C_41F);
            Temp10C_50F = new UserTypeValue(m_instance, ii++, "10C/50F", "10C/50F", (int)Math.TTemperature.Temp10C_50F);
            Temp15C_59F = new UserTypeValue(m_instance, ii++, "15C/59F", "15C/59F", (int)Math.TTemperature.Temp15C_59F);
            Temp20C_68F = new UserTypeValue(m_instance, ii++, "20C/68F", "20C/68F", (int)Math.TTemperature.Temp20C_68F);
            Temp25C_77F = new UserTypeValue(m_instance, ii++, "25C/77F", "25C/77F", (int)Math.TTemperature.Temp25C_77F);
            Temp35C_95F = new UserTypeValue(m_instance, ii++, "35C/95F", "35C/95F", (int)Math.TTemperature.Temp35C_95F);
            Temp40C_104F = new UserTypeValue(m_instance, ii++, "40C/104F", "40C/104F", (int)Math.TTemperature.Temp40C_104F);
            Temp45C_113F = new UserTypeValue(m_instance, ii++, "45C/113F", "45C/113F", (int)Math.TTemperature.Temp45C_113F);
            Temp50C_122F = new UserTypeValue(m_instance, ii++, "50C/122F", "50C/122F", (int)Math.TTemperature.Temp50C_122F);
            Temp55C_131F = new UserTypeValue(m_instance, ii++, "55C/131F", "55C/131F", (int)Math.TTemperature.Temp55C_131F);

            // Values follows id order, 1 to 10.
            m_instance.Values.Add(Temp5C_41F);
            m_instance.Values.Add(Temp10C_50F);
            m_instance.Values.Add(Temp15C_59F);
            m_instance.Values.Add(Temp20C_68F);
            m_instance.Values.Add(Temp25C_77F);
            m_instance.Values.Add(Temp35C_95F);
            m_instance.Values.Add(Temp40C_104F);
            m_instance.Values.Add(Temp45C_113F);
            m_instance.Values.Add(Temp50C_122F);
            m_instance.Values.Add(Temp55C_131F);

            // MinValues holds the five lower temperatures and MaxValues the five upper ones; the
            // two never overlap, so any picked minimum is below any picked maximum.
            m_instance.MinValues.Add(Temp5C_41F);
            m_instance.MinValues.Add(Temp10C_50F);
            m_instance.MinValues.Add(Temp15C_59F);
            m_instance.MinValues.Add(Temp20C_68F);
            m_instance.MinValues.Add(Temp25C_77F);

            m_instance.MaxValues.Add(Temp35C_95F);
            m_instance.MaxValues.Add(Temp40C_104F);
            m_instance.MaxValues.Add(Temp45C_113F);
            m_instance.MaxValues.Add(Temp50C_122F);
            m_instance.MaxValues.Add(Temp55C_131F);
        }

        /// <summary>
        /// Only the two lists are made here; the values are added by the static constructor after
        /// this returns.
        /// </summary>
        private TemperatureEnum()
            : base(1, "Temperature", "Temperature")
        {
            MinValues = new List<UserTypeValue>();
            MaxValues = new List<UserTypeValue>();
        }
        #endregion construction

    }
}
