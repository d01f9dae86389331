/*
 * Serializes a UserTypeValue as a "TypeValue" element with optional Id, Value, Caption and
 * EnumValue attributes and no children. Parsing constructs the value directly. It requires a
 * non-empty Value, reads the other attributes, chooses one of three constructors, then passes the
 * result to the three-argument ParseElement. The parent element is passed to the constructor as
 * the owning UserType.
 */
using Lorvenex.Internal;
using System;
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlUserTypeValueSerializer : XmlElementSerializer
    {
        public XmlUserTypeValueSerializer() : base("TypeValue", typeof(UserTypeValue))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var userTypeValue = (UserTypeValue)element;

            if (userTypeValue.Id.HasValue)
            {
                WriteAttributeInt32(xmlElement, "Id", userTypeValue.Id.Value);
            }

            if (!string.IsNullOrEmpty(userTypeValue.Value))
            {
                WriteAttributeString(xmlElement, "Value", userTypeValue.Value);
            }

            if (!string.IsNullOrEmpty(userTypeValue.Caption))
            {
                WriteAttributeString(xmlElement, "Caption", userTypeValue.Caption);
            }

            if (userTypeValue.EnumValue.HasValue)
            {
                WriteAttributeInt32(xmlElement, "EnumValue", userTypeValue.EnumValue.Value);
            }

            // No child elements are produced for this element.
            return null;
        }

        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            // If the parent is not a UserType, this is null and null is passed to the constructor.
            var userType = parent as UserType;

            string value = null;
            ReadAttributeString(element, "Value", v => value = v);

            if (string.IsNullOrEmpty(value))
            {
                throw new FormatException("UserTypeValue needs attribute 'value'.");
            }

            int? id = null;
            ReadAttributeInt32(element, "Id", v => id = v);

            int? enumValue = null;
            ReadAttributeInt32(element, "EnumValue", v => enumValue = v);

            string caption = null;
            ReadAttributeString(element, "Caption", v => caption = v);

            UserTypeValue result = null;

            // EnumValue is used only together with an Id. Example: Id="2" EnumValue="5" uses this
            // constructor. EnumValue="5" without an Id falls to the last branch, and the 5 is not
            // kept.
            if (id.HasValue && enumValue.HasValue)
            {
                result = new UserTypeValue(userType, id.Value, caption, value, enumValue.Value);
            }
            else if (id.HasValue)
            {
                result = new UserTypeValue(userType, id.Value, caption, value);
            }
            else
            {
                result = new UserTypeValue(userType, caption, value);
            }

            ParseElement(parent, element, result);

            return result;
        }
    }
}
