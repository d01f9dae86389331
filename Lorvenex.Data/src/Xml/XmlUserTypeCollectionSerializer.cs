/*
 * Serializes a UserTypeCollection as a "TypesCollection" element with no attributes of its own,
 * returning each UserType in Types as a child to write. On parse, UserType children are added to
 * the collection with AddType. Any other parent-child pair is handed to the base.
 */
using Lorvenex.Internal;

using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlUserTypeCollectionSerializer : XmlDataValueBaseSerializer
    {
        public XmlUserTypeCollectionSerializer() : base("TypesCollection", typeof(UserTypeCollection))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var userTypeCollection = (UserTypeCollection)element;

            // The base WriteElement is not called, so no base attributes are written for this
            // element.
            return userTypeCollection.Types;
        }

        public override object CreateData()
        {
            return new UserTypeCollection();
        }

        public override void AddSubElement(object parent, object child)
        {
            var type = child as UserType;
            var col = parent as UserTypeCollection;

            if (type != null && col != null)
            {
                col.AddType(type);

                return;
            }

            base.AddSubElement(parent, child);
        }
    }
}
