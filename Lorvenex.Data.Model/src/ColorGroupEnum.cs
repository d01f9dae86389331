/*
 * Builds a singleton UserType of six colour groups. The instance field initializer runs before the
 * static constructor body, so instance is ready when the values are created. Codes follow creation
 * order: Green 0, Yellow 1, Orange 2, Red 3, Purple 4, Blue 5. Captions are literal strings, not
 * resources.
 */
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class ColorGroupEnum : UserType
    {
        private static readonly ColorGroupEnum instance = new ColorGroupEnum();

        public static UserTypeValue Blue { get; }
        public static UserTypeValue Yellow { get; }
        public static UserTypeValue Green { get; }
        public static UserTypeValue Purple { get; }
        public static UserTypeValue Orange { get; }
        public static UserTypeValue Red { get; }

        static ColorGroupEnum()
        {
            var ctr = 0;
            Green = new UserTypeValue(instance, ctr++, "green", "green");
            Yellow = new UserTypeValue(instance, ctr++, "yellow", "yellow");
            Orange = new UserTypeValue(instance, ctr++, "orange", "orange");
            Red = new UserTypeValue(instance, ctr++, "red", "red");
            Purple = new UserTypeValue(instance, ctr++, "purple", "purple");
            Blue = new UserTypeValue(instance, ctr++, "blue", "blue");

            // Values is filled in a different order from the codes. For example, Blue is first in
            // the list but has code 5, so list position cannot stand in for the code.
            instance.Values.Add(Blue);
            instance.Values.Add(Yellow);
            instance.Values.Add(Green);
            instance.Values.Add(Purple);
            instance.Values.Add(Orange);
            instance.Values.Add(Red);
        }

        /// <summary>
        /// Private, so the static field holds the only instance; its Id is
        /// NumberRange.Id_ColorGroup.
        /// </summary>
        private ColorGroupEnum()
            : base(NumberRange.Id_ColorGroup.Id, "ColorGroup", "ColorGroup")
        {
        }

        public static ColorGroupEnum Instance { get { return instance; } }
    }
}
