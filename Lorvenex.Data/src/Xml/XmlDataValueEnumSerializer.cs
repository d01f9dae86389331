/*
 * Maps a DataValueEnum to an "Enum" element whose Enum and Value attributes carry the enum's name
 * and the chosen value as text. Parsing resolves those texts against EnumCollections, which must
 * be filled before parsing. When no entry matches, the texts are kept as TypeAsString and
 * ValueAsString. FixEnumValue rewrites certain value texts for a few enum names before that
 * lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    using System.Linq;

    [Serializer]
    public class XmlDataValueEnumSerializer : XmlDataValueBaseSerializer
    {
        /// <summary>
        /// Known enum types, searched by name in ParseElement; while the list is empty, every
        /// parsed enum takes the string fallback.
        /// </summary>
        public List<UserType> EnumCollections { get; private set; }

        public XmlDataValueEnumSerializer()
            : base("Enum", typeof(DataValueEnum))
        {
            this.EnumCollections = new List<UserType>();
        }

        protected XmlDataValueEnumSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
            this.EnumCollections = new List<UserType>();
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueEnum)element;

            // The resolved Type wins over TypeAsString, and when neither is set no Enum attribute
            // is written; Value and ValueAsString follow the same rule below.
            if (dataValue.Type != null)
            {
                WriteAttributeString(xmlElement, "Enum", dataValue.Type.Name);
            }
            else if (!string.IsNullOrEmpty(dataValue.TypeAsString))
            {
                WriteAttributeString(xmlElement, "Enum", dataValue.TypeAsString);
            }

            if (dataValue.Value != null)
            {
                WriteAttributeString(xmlElement, "Value", dataValue.Value.Value);
            }
            else if (!string.IsNullOrEmpty(dataValue.ValueAsString))
            {
                WriteAttributeString(xmlElement, "Value", dataValue.ValueAsString);
            }
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var dataValue = (DataValueEnum)item;
            base.ParseElement(parent, element, item);
            string enumValue = null;
            string value = null;
            ReadAttributeString(element, "Value", v => value = v);
            ReadAttributeString(element, "Enum", v => enumValue = v);
            // The rewrite runs before the lookup, so EnumCollections is matched against the new
            // text: Value "Leather" with Enum "Appearance Method" is looked up as "LeatherLike".
            value = FixEnumValue(value, enumValue);
            
            // If either attribute is missing, neither type nor value is set, and only the base
            // attributes are applied.
            if (enumValue != null && value != null)
            {
                // Names are compared with ==, so the match is exact and case-sensitive, and the
                // first matching entry is taken.
                UserType userType = EnumCollections.FirstOrDefault(e => e.Name == enumValue);

                if (userType != null)
                {
                    dataValue.Type = userType;                    
                    // When the type is found but no entry has this value text, Value becomes null
                    // and the text is not kept in ValueAsString.
                    dataValue.Value = userType.Values.FirstOrDefault(m => m.Value == value);                    
                }
                else
                {
                    dataValue.TypeAsString = enumValue;                    
                    dataValue.ValueAsString = value;
                }
            }
        }


        // correct wrong enum-values
        public static string FixEnumValue(string value, string enumValue)
        {
            // A null value is returned as is; a null or unlisted enumValue matches no case, and
            // the value comes back unchanged.
            if(value == null)
                return value;
            
                // Except for Appearance Method, each case chains Replace calls that rewrite
                // substrings anywhere in the value, so "average_range" under Statistic Display
                // becomes "average/range". Appearance Method instead matches the whole value: only
                // the exact texts "Leather" and "PowderCoat" are mapped, and any other value falls
                // through to the final return.
                switch (enumValue)
                {
                    case "Temperature":
                        return value.Replace("10C/42F", "10C/50F")
                            .Replace("20C/64F", "20C/68F")
                            .Replace("35C/93F", "35C/95F")
                            .Replace("55C/132F", "55C/131F");
                    case "Statistic Display":
                        return value.Replace("Off","off*")
                            .Replace("average_range", "average/range")
                            .Replace("average_std_dev", "average/std.dev.")
                            .Replace("average_std_error", "average/std.error");
                    case "Tolerance Methode":
                        return value.Replace("dE Comp", "dE Comb");
                    case "Measurement Aperture":
                        return value.Replace("24mm", "32mm");
                    case "Appearance Method":
                        switch(value)
                        {
                            case "Leather":
                                return "LeatherLike";
                            case "PowderCoat":
                                return "CoarsePaint";
                        }
                        break;
                }
            return value;
        }

        public override object CreateData()
        {
            return new DataValueEnum();
        }
    }
}
