/*
 * Defines the gloss units as a UserType singleton with two values, GU and R, whose captions come
 * from Resources.
 */
using Lorvenex.Data;
using Lorvenex.Properties;

namespace Lorvenex.Data
{

    public class GlossUnitEnum : UserType
    {
        private static GlossUnitEnum m_instance;

        public static UserTypeValue Gu { get; private set; }
        public static UserTypeValue R { get; private set; }


        static GlossUnitEnum()
        {
            m_instance = new GlossUnitEnum();
            // Ids start at 0 here, so Gu is 0 and R is 1. This class declares no Default override.
            var id = 0;
            Gu = new UserTypeValue(m_instance, id++, Lorvenex.Properties.Resources.CaptionGlossReflectionEnumGu, "GU");
            R = new UserTypeValue(m_instance, id++, Lorvenex.Properties.Resources.CaptionGlossReflectionEnumR, "R");


            m_instance.Values.Add(Gu);
            m_instance.Values.Add(R);
        }

        private GlossUnitEnum()
            : base(1, "Gloss Unit", "Gloss Unit")
        {
        }

        public static GlossUnitEnum Instance
        {
            get { return m_instance; }
        }
    }
}
