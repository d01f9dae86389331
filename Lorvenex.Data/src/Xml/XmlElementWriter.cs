using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Lorvenex.Data.Xml
{
    using Lorvenex.Internal;

    /// <summary>
    /// The xml element writer is able to create a xml representation for objects created using the CoreData
    /// API by using a <see cref="XmlElementSerializerRegistry"/>.
    /// </summary>
    public class XmlElementWriter
    {
        public XmlElementSerializerRegistry SerializerRegistry
        {
            get; 
            private set;
        }

        public XmlElementWriter(XmlElementSerializerRegistry serializerRegistry)
        {
            this.SerializerRegistry = serializerRegistry;
        }

        public XmlElementWriter()
        {
            // Uses the shared CompleteRegistry; building it the first time scans the assembly and
            // can throw if a serializer is invalid or a version chain has a gap.
            this.SerializerRegistry = XmlElementSerializerRegistry.CompleteRegistry;
        }

        /// <summary>
        /// xml for client means not-encoded in XmlOption.
        /// </summary>
        public string ToXml(object element, FormatOption formatOption = FormatOption.Full, bool sort = false)
        {
            return this.ToXml(element, XmlOption.None, formatOption, sort);
        }

        public string ToXml(object element, XmlOption xmlOption, FormatOption formatOption = FormatOption.Full, bool sort = false)
        {
            XDocument doc = this.ToXmlDocument(element, xmlOption, formatOption, sort);
            // The declaration is prepended by hand because XDocument.ToString() leaves it out.
            var xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + doc.ToString();
            if ((xmlOption & XmlOption.NoAttributeEscape) == XmlOption.NoAttributeEscape)
            {
                // Decoding runs on the whole finished text, declaration included, after XML
                // escaping has already been applied.
                xml = XmlUtils.DecodeXmlForInstrument(xml);
            }

            return xml;
        }

        /// <summary>
        /// Converts the object to xml
        /// </summary>
        /// <param name="element">The element to convert to XML.</param>
        /// <param name="xmlOption">The XML option.</param>
        /// <param name="formatOption">The format option</param>
        /// <param name="sort">If true, the element will be sorted before writing to XML</param>
        /// <returns>Xml representation of element.</returns>
        public XDocument ToXmlDocument(object element, XmlOption xmlOption = XmlOption.None, FormatOption formatOption = FormatOption.Full, bool sort = false)
        {
            Guard.ThrowArgumentNullException(element);

            if (this.SerializerRegistry == null)
            {
                throw new InvalidOperationException("Missing SerializerRegistry: You must set SerializerRegistry before using ToXml().");
            }

            XDocument doc = new XDocument();

            if (sort)
            {
                this.SortRoot(element);
            }

            // Passing the document as parent attaches the root element; an XDocument takes only
            // one root element.
            this.WriteElement(doc, element, null, xmlOption, formatOption);
            return doc;
        }

        /// <summary>
        /// Converts the object to xml
        /// </summary>
        /// <param name="element">The element to convert to XML.</param>
        /// <param name="xmlOption">The XML option.</param>
        /// <param name="formatOption">The format option.</param>
        /// <param name="sort">Not used.</param>
        /// <param name="parent">The container the element is added to (optional).</param>
        /// <returns>Xml representation of element.</returns>
        public XElement ToXmlElement(object element, XmlOption xmlOption = XmlOption.None, FormatOption formatOption = FormatOption.Full, bool sort = false, XContainer parent = null)
        {
            Guard.ThrowArgumentNullException(element);

            if (this.SerializerRegistry == null)
            {
                throw new InvalidOperationException("Missing SerializerRegistry: You must set SerializerRegistry before using ToXml().");
            }

            // With no parent the returned element is left unattached.
            return this.WriteElement(parent, element, null, xmlOption, formatOption);
        }

        private void SortRoot(object element)
        {
        }

        /// <summary>
        /// Sorts the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        private void Sort(object element)
        {
            // Cast the element as DataValueCollection
            DataValueCollection collection = element as DataValueCollection;

            // Check if element is DataValueCollection
            if (collection != null)
            {
                // Sort data value collection
                Sort(collection.Items, i => i.Id);

                // Iterate through all items
                foreach (var item in collection.Items)
                {
                    // Sort items
                    this.Sort(item);
                }
            }

            // Cast element as dataValueFloatCollection
            DataValueFloatCollection dataValueFloatCollection = element as DataValueFloatCollection;

            // Check if element is DataValueFloatCollection
            if (dataValueFloatCollection != null)
            {
                // Sort collection items
                Sort(dataValueFloatCollection.Items, i => i.Id);
            }

            // Cast element as DataValueInt32Collection
            DataValueInt32Collection dataValueInt32Collection = element as DataValueInt32Collection;

            // Check if element is DataValueInt32Collection
            if (dataValueInt32Collection != null)
            {
                // Sort collection items
                Sort(dataValueInt32Collection.Items, i => i.Id);
            }
        }

        /// <summary>
        /// Sorts the specified observable.
        /// </summary>
        /// <typeparam name="T">Type of the observable.</typeparam>
        /// <typeparam name="TKey">Type of the key to sort by.</typeparam>
        /// <param name="observable">The observable.</param>
        /// <param name="sortFunction">The sort function.</param>
        private static void Sort<T, TKey>(ObservableCollection<T> observable, Func<T, TKey> sortFunction)
        {
            // OrderBy is evaluated before the null check, so a null collection already throws
            // here.
            var ordered = observable.OrderBy(sortFunction).ToList();
            if (observable != null)
            {
                // Clearing and re-adding raises change notifications on the collection for every
                // item.
                observable.Clear();
            }

            if (observable != null && ordered != null)
            {
                foreach (T item in ordered)
                {
                    observable.Add(item);
                }
            }
        }

        /// <summary>
        /// Writes a single element to the xml.
        /// </summary>
        /// <param name="parent">The container the element is added to (if any).</param>
        /// <param name="element">The existing object fo the element (if any).</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns>The xml representation of the element.</returns>
        private XElement WriteElement(XContainer parent, object element, XmlElementSerializer serializer, XmlOption xmlOption, FormatOption formatOption)
        {
            if (element == null)
            {
                return null;
            }

            if (serializer == null)
            {
                serializer = this.SerializerRegistry.FindSerializer(element);
            }

            if (serializer == null || string.IsNullOrEmpty(serializer.ElementName))
            {
                return null;
            }

            // A serializer with an empty ElementName writes nothing; the check above returns null
            // because XName cannot be empty.
            var xmlElement = new XElement(serializer.ElementName);

            if (parent != null)
            {
                parent.Add(xmlElement);
            }

            // Objects returned here are written as child elements, each with its own serializer
            // looked up by runtime type.
            IEnumerable objectsToAdd = serializer.WriteElement(xmlElement, element, xmlOption, formatOption);
            if (objectsToAdd != null)
            {
                foreach (var o in objectsToAdd)
                {
                    // Null entries are skipped so that optional members write no element.
                    if (o != null)
                    {
                        this.WriteElement(xmlElement, o, null, xmlOption, formatOption);
                    }
                }
            }

            IEnumerable<XmlElementSerializer> xmlSerializers = serializer.GetChildrenWriters(element);
            if (xmlSerializers != null)
            {
                foreach (var xmlSerializer in xmlSerializers)
                {
                    // Child writers are given the same object, not a child, so several serializers
                    // can add sibling elements for one object.
                    this.WriteElement(xmlElement, element, xmlSerializer, xmlOption, formatOption);
                }
            }

            return xmlElement;
        }
    }
}
