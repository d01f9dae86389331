/*
 * Holds the XML mapping shared by every data value serializer: the Id, Name and Description
 * attributes. Writing goes through WriteElement and the virtual WriteDescription. Reading goes
 * through the sealed two-argument ParseElement, which gets an empty object from CreateData and
 * then fills it through the overridable three-argument ParseElement. Subclasses add their own
 * attributes after calling these base methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
    public abstract class XmlDataValueBaseSerializer : XmlElementSerializer
    {
        public XmlDataValueBaseSerializer(string elementName, Type elementType)
            : base(elementName, elementType)
        {
        }

        /// <summary>
        /// Must return a new, empty instance of the value type this serializer handles; the sealed
        /// ParseElement fills it in place, so each call should hand back a fresh object.
        /// </summary>
        public abstract object CreateData();

        public override IEnumerable WriteElement(
            XElement xmlElement,
            object element,
            XmlOption xmlOption,
            FormatOption formatOption
        )
        {
            DataValueBase dataValue = (DataValueBase) element;
            // Id is written only when it has a value, and Name only when it is non-empty.
            if (dataValue.Id.HasValue)
                WriteAttributeInt32(xmlElement, "Id", dataValue.Id.Value);

            if (!string.IsNullOrEmpty(dataValue.Name))
                WriteAttributeString(xmlElement, "Name", dataValue.Name);

            WriteDescription(dataValue, xmlElement, formatOption);
            // Returns null because a plain value has no child items; the collection serializers
            // return their item list from this same method instead.
            return null;
        }

        protected virtual void WriteDescription(DataValueBase item, XElement xmlElement, FormatOption formatOption)
        {
            Guard.ThrowArgumentNullException(item);

            if (string.IsNullOrEmpty(item.Description))
                return;

            // In FullDocumented mode the description becomes an XML comment placed before the
            // element, and no attribute is written; if the element has no parent yet, no comment
            // is placed and the description is left out entirely.
            if (formatOption == FormatOption.FullDocumented && xmlElement.Parent != null)
                xmlElement.AddBeforeSelf(new XComment(item.Description));

            if (formatOption != FormatOption.FullDocumented)
                WriteAttributeString(xmlElement, "Description", item.Description);
        }

        protected virtual void ParseDescription(DataValueBase item, XElement xmlElement)
        {
            Guard.ThrowArgumentNullException(item);

            // Reads only the Description attribute, so a description written as a comment in
            // FullDocumented mode is not restored by this method.
            ReadAttributeString(xmlElement, "Description", v =>  item.Description = v);
        }

        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            // The object is created first, so the three-argument overload always receives a
            // non-null target; subclasses override that overload and CreateData, since this one is
            // sealed.
            object dataValue = CreateData();
            ParseElement(parent, element, dataValue);
            return dataValue;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            Guard.ThrowArgumentNullException(element);
            Guard.ThrowArgumentNullException(item);

            DataValueBase data = (DataValueBase) item;

            ReadAttributeInt32(element, "Id", i => data.Id = i);
            ReadAttributeString(element, "Name", data.SetNameUnsafe);
            ParseDescription(data, element);
        }
    }
}
