/*
 * Maps GroupData objects to a GroupData element. Writing returns the base collection's child
 * objects followed by the group's Standard, which XmlElementWriter turns into child elements in
 * that order. Parsing routes a Standard child into the Standard property and leaves every other
 * child to the base collection handling.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes and deserializes <see cref="GroupData"/> elements.
    /// </summary>
    [Serializer]
    public class XmlGroupDataSerializer : XmlDataValueCollectionSerializer
    {
        public XmlGroupDataSerializer()
            : base("GroupData", typeof(GroupData))
        {
        }

        public override void AddSubElement(object parent, object child)
        {
            // A later Standard child replaces an earlier one, since the property holds a single
            // value.
            if (child is Data.Standard)
            {
                ((Data.GroupData)parent).Standard = (Data.Standard)child;
            }
            else
            {
                base.AddSubElement(parent, child);
            }
        }

        public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var data = (GroupData)element;

            // This method is an iterator, so the base write runs only when XmlElementWriter starts
            // enumerating the result; yielding its items first puts the Standard last among the
            // children.
            var items = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            if (items != null)
            {
                foreach (var item in items)
                {
                    yield return item;
                }
            }

            if (data.Standard != null)
            {
                yield return data.Standard;
            }
        }

        public override object CreateData()
        {
            return new GroupData();
        }
    }
}
