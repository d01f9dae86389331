/*
 * Serializes a UserType as a "Type" element with optional Id, Name and Caption attributes, and
 * writes its Values as child elements. Parsing builds the object itself rather than using
 * CreateData. It reads the attributes, requires a Name, picks a constructor by whether an Id is
 * present, then hands the new object to the three-argument ParseElement. Child UserTypeValue
 * objects are attached to the parent's Values in AddSubElement.
 */
using System;
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    using Lorvenex.Internal;

    [Serializer]
    public class XmlUserTypeSerializer : XmlElementSerializer
    {
        public XmlUserTypeSerializer() : base("Type", typeof(UserType))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var userType = (UserType)element;

            // Each attribute is written only when it has a value, so an element may carry none of
            // them.
            if (userType.Id.HasValue)
            {
                WriteAttributeInt32(xmlElement, "Id", userType.Id.Value);
            }

            if (!string.IsNullOrEmpty(userType.Name))
            {
                WriteAttributeString(xmlElement, "Name", userType.Name);
            }

            if (!string.IsNullOrEmpty(userType.Caption))
            {
                WriteAttributeString(xmlElement, "Caption", userType.Caption);
            }

            return userType.Values;
        }

        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            string name = null;
            ReadAttributeString(element, "Name", v => name = v);

            // An empty Name attribute fails the same way as a missing one.
            if (string.IsNullOrEmpty(name))
            {
                throw new FormatException("UserType needs attribute 'name'.");
            }

            int? id = null;
            ReadAttributeInt32(element, "Id", i => id = i);

            string caption = null;
            ReadAttributeString(element, "Caption", v => caption = v);

            // Example: Id="4" selects the constructor taking the number; without Id the other
            // constructor is used.
            var result = id.HasValue ? new UserType(id.Value, caption, name) : new UserType(caption, name);

            // Runs the remaining element handling on the object built here.
            ParseElement(parent, element, result);

            return result;
        }

        public override void AddSubElement(object parent, object child)
        {
            var typeValue = child as UserTypeValue;
            var type = parent as UserType;

            // Any other combination, such as a value whose parent is not a UserType, goes to the
            // base.
            if (typeValue != null && type != null)
            {
                type.Values.Add(typeValue);

                return;
            }

            base.AddSubElement(parent, child);
        }
    }
}
