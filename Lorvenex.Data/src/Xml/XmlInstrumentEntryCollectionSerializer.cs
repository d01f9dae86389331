/*
 * Maps an instrument entry collection to an InstrumentEntries element. Writing adds no attributes
 * and hands back the collection, so XmlElementWriter writes each entry as a child element using
 * the serializer the registry finds for the entry's type. Parsing creates an empty collection and
 * passes it, with the element, to the three-argument ParseElement; AddSubElement appends each
 * InstrumentEntry child it receives.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes and deserializes <see cref="Communication.InstrumentEntryCollection"/> elements.
    /// </summary>
    [Serializer]
    public class XmlInstrumentEntryCollectionSerializer : XmlElementSerializer
    {
        public XmlInstrumentEntryCollectionSerializer() 
            : base("InstrumentEntries", typeof(Lorvenex.Data.Communication.InstrumentEntryCollection))
        {
        }

        public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var data = (Data.Communication.InstrumentEntryCollection)element;

            // Returning the collection itself turns every non-null entry into a child element; the
            // writer skips null entries.
            return data;
        }

        /// <summary>
        /// Sealed, so derived serializers cannot change which collection instance is created here.
        /// </summary>
        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            var data = new Data.Communication.InstrumentEntryCollection();
            this.ParseElement(parent, element, data);

            return data;
        }

        /// <summary>
        /// Adds a sub element to the parent.
        /// </summary>
        /// <param name="parent">The data object of the parent.</param>
        /// <param name="child">The data object of the child.</param>
        public override void AddSubElement(object parent, object child)
        {
            var instrumentEntry = child as Data.Communication.InstrumentEntry;
            var collection = parent as Data.Communication.InstrumentEntryCollection;

            // Both casts must succeed; any other child or parent combination is passed on to the
            // base handling.
            if (instrumentEntry != null && collection != null)
            {
                collection.Add(instrumentEntry);
            }
            else
            {
                base.AddSubElement(parent, child);
            }
        }
    }
}
