using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Base of the serializers the registry holds: each one writes and reads one element name for
    /// one type. XmlElementWriter and XmlElementParser walk the children through the hooks here.
    /// </summary>
    public abstract class XmlElementSerializer
    {
        /// <summary>
        /// Name of the attribute that carries the version of a versioned element.
        /// </summary>
        public const string VersionAttributeName = "Version";

        protected XmlElementSerializer(string elementName)
            : this(elementName, null)
        {
        }

        protected XmlElementSerializer(string elementName, Type elementType)
        {
            ElementName = elementName;
            ElementType = elementType;
        }

        public string ElementName { get; }

        public Type ElementType { get; }

        /// <summary>
        /// A top-level serializer handles the outermost element of a document; it must carry
        /// SerializerVersionAttribute and its type must implement IVersioned.
        /// </summary>
        public virtual bool IsTopLevelParser => false;

        /// <summary>
        /// The context that a top-level element opens for its children: this serializer's type and
        /// the element's Version attribute (null when the element has none).
        /// </summary>
        public virtual XmlSerializerContext GetContext(XElement element)
        {
            Version version = null;
            ReadAttributeVersion(element, v => version = v);
            return new XmlSerializerContext { TopLevelElement = ElementType, TopLevelVersion = version };
        }

        /// <summary>
        /// Writes the attributes of <paramref name="element"/> to <paramref name="xmlElement"/> and
        /// returns the objects to write as its child elements (null for none).
        /// </summary>
        public virtual IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            return null;
        }

        /// <summary>
        /// Serializers that write further child elements for the same object.
        /// </summary>
        public virtual IEnumerable<XmlElementSerializer> GetChildrenWriters(object element)
        {
            return null;
        }

        /// <summary>
        /// Creates the object for <paramref name="element"/>; returning <paramref name="parent"/>
        /// makes the children load into the parent.
        /// </summary>
        public abstract object ParseElement(object parent, XElement element);

        /// <summary>
        /// Reads the attributes of <paramref name="element"/> into <paramref name="item"/>.
        /// </summary>
        public virtual void ParseElement(object parent, XElement element, object item)
        {
        }

        /// <summary>
        /// The serializer for a child element, or null to let the registry choose.
        /// </summary>
        public virtual XmlElementSerializer GetChildParser(XElement xmlElement, object parent)
        {
            return null;
        }

        /// <summary>
        /// Attaches a parsed child to its parent. A child the serializer does not take is dropped.
        /// </summary>
        public virtual void AddSubElement(object parent, object child)
        {
        }

        /// <summary>
        /// Brings an item read from a file of version <paramref name="sourceVersion"/> up to date.
        /// </summary>
        public virtual object MigrateItem(object item, XElement xElement, int sourceVersion)
        {
            return item;
        }

        #region writing

        protected void WriteAttributeString(XElement xmlElement, string name, string value)
        {
            if (value != null)
                xmlElement.SetAttributeValue(name, value);
        }

        protected void WriteAttributeInt32(XElement xmlElement, string name, int value)
        {
            xmlElement.SetAttributeValue(name, XmlConvert.ToString(value));
        }

        protected void WriteAttributeBool(XElement xmlElement, string name, bool value)
        {
            xmlElement.SetAttributeValue(name, XmlConvert.ToString(value));
        }

        protected void WriteAttributeBool(XElement xmlElement, string name, bool? value)
        {
            if (value.HasValue)
                WriteAttributeBool(xmlElement, name, value.Value);
        }

        protected void WriteAttributeFloat(XElement xmlElement, XmlOption xmlOption, string name, float value)
        {
            xmlElement.SetAttributeValue(name, FormatNumber(value, XmlConvert.ToString(value), xmlOption));
        }

        protected void WriteAttributeFloat(XElement xmlElement, XmlOption xmlOption, string name, float? value)
        {
            if (value.HasValue)
                WriteAttributeFloat(xmlElement, xmlOption, name, value.Value);
        }

        protected void WriteAttributeDouble(XElement xmlElement, XmlOption xmlOption, string name, double value)
        {
            xmlElement.SetAttributeValue(name, FormatNumber(value, XmlConvert.ToString(value), xmlOption));
        }

        protected void WriteAttributeGuid(XElement xmlElement, string name, Guid value)
        {
            xmlElement.SetAttributeValue(name, XmlConvert.ToString(value));
        }

        protected void WriteAttributeGuid(XElement xmlElement, string name, Guid? value)
        {
            if (value.HasValue)
                WriteAttributeGuid(xmlElement, name, value.Value);
        }

        /// <summary>
        /// Writes the guids separated by ';'; null writes nothing.
        /// </summary>
        protected void WriteAttributeGuids(XElement xmlElement, string name, IEnumerable<Guid> value)
        {
            if (value != null)
                xmlElement.SetAttributeValue(name, string.Join(";", value.Select(XmlConvert.ToString)));
        }

        protected void WriteAttributeDateTimeOffset(XElement xmlElement, string name, DateTimeOffset value)
        {
            xmlElement.SetAttributeValue(name, XmlConvert.ToString(value));
        }

        protected void WriteAttributeDateTime(XElement xmlElement, string name, DateTime value)
        {
            xmlElement.SetAttributeValue(name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }

        protected void WriteAttributeVersion(XElement xmlElement, string name, Version value)
        {
            if (value != null)
                xmlElement.SetAttributeValue(name, value.ToString());
        }

        protected void WriteAttributeVersion(XElement xmlElement, Version value)
        {
            WriteAttributeVersion(xmlElement, VersionAttributeName, value);
        }

        /// <summary>
        /// Writes the text as the element's content; null writes nothing.
        /// </summary>
        protected void WriteElementValue(XElement xmlElement, string value)
        {
            if (value != null)
                xmlElement.Add(new XText(value));
        }

        /// <summary>
        /// With DisableScientificFormat a number that XmlConvert would write with an exponent is
        /// written in plain decimal notation.
        /// </summary>
        private static string FormatNumber(double value, string text, XmlOption xmlOption)
        {
            if ((xmlOption & XmlOption.DisableScientificFormat) == XmlOption.DisableScientificFormat
                && text.IndexOf('E') >= 0 && !double.IsNaN(value) && !double.IsInfinity(value))
            {
                return value.ToString("0.#############################", CultureInfo.InvariantCulture);
            }

            return text;
        }

        #endregion

        #region reading

        /// <summary>
        /// Hands the attribute's text to <paramref name="setter"/>; false when there is no such
        /// attribute.
        /// </summary>
        protected bool ReadAttributeString(XElement element, string name, Action<string> setter)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
                return false;
            setter(attribute.Value);
            return true;
        }

        protected bool ReadAttributeInt32(XElement element, string name, Action<int> setter)
        {
            return ReadAttributeString(element, name, v => setter(XmlConvert.ToInt32(v.Trim())));
        }

        /// <summary>
        /// Accepts true/false in any case as well as 1/0.
        /// </summary>
        protected bool ReadAttributeBool(XElement element, string name, Action<bool> setter)
        {
            return ReadAttributeString(element, name, v => setter(bool.TryParse(v.Trim(), out var b) ? b : XmlConvert.ToBoolean(v)));
        }

        protected bool ReadAttributeFloat(XElement element, string name, Action<float> setter)
        {
            return ReadAttributeString(element, name, v => setter(XmlConvert.ToSingle(v.Trim())));
        }

        protected bool ReadAttributeDouble(XElement element, string name, Action<double> setter)
        {
            return ReadAttributeString(element, name, v => setter(XmlConvert.ToDouble(v.Trim())));
        }

        protected bool ReadAttributeGuid(XElement element, string name, Action<Guid> setter)
        {
            return ReadAttributeString(element, name, v => setter(Guid.Parse(v)));
        }

        /// <summary>
        /// Reads guids separated by ';'; an empty attribute gives an empty array.
        /// </summary>
        protected bool ReadAttributeGuids(XElement element, string name, Action<Guid[]> setter)
        {
            return ReadAttributeString(element, name,
                v => setter(v.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToArray()));
        }

        protected bool ReadAttributeDateTimeOffset(XElement element, string name, Action<DateTimeOffset> setter)
        {
            return ReadAttributeString(element, name, v => setter(DateTimeOffset.Parse(v, CultureInfo.InvariantCulture)));
        }

        protected bool ReadAttributeDateTime(XElement element, string name, Action<DateTime> setter)
        {
            return ReadAttributeString(element, name, v => setter(XmlConvert.ToDateTime(v, XmlDateTimeSerializationMode.RoundtripKind)));
        }

        protected bool ReadAttributeVersion(XElement element, string name, Action<Version> setter)
        {
            return ReadAttributeString(element, name, v => setter(Version.Parse(v)));
        }

        protected bool ReadAttributeVersion(XElement element, Action<Version> setter)
        {
            return ReadAttributeVersion(element, VersionAttributeName, setter);
        }

        /// <summary>
        /// Takes the attribute when present, otherwise the element's text content (the form
        /// WriteElementValue writes); false when there is neither.
        /// </summary>
        protected bool ReadAttributeOrElementValueString(XElement element, string name, Action<string> setter)
        {
            if (ReadAttributeString(element, name, setter))
                return true;
            if (element.IsEmpty || element.HasElements)
                return false;
            setter(element.Value);
            return true;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0} <{1}> {2}", GetType().Name, ElementName, ElementType);
        }
    }
}
