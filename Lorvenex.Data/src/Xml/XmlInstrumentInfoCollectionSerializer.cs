/*
 * Maps an instrument info collection to an Instruments element, mirroring the instrument entry
 * collection serializer. On writing, the element gets no attributes of its own, and the collection
 * is returned so that XmlElementWriter emits one child element per info object. On parsing, a
 * fresh collection is given to the three-argument ParseElement, and AddSubElement adds each
 * InstrumentInfo child to it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes and deserializes <see cref="Communication.InstrumentInfoCollection"/> elements.
    /// </summary>
    [Serializer]
    public class XmlInstrumentInfoCollectionSerializer : XmlElementSerializer
    {
        public XmlInstrumentInfoCollectionSerializer() 
            : base("Instruments", typeof(Lorvenex.Data.Communication.InstrumentInfoCollection))
        {
        }

        public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var data = (Data.Communication.InstrumentInfoCollection)element;

            // Each non-null item becomes a child element, written by whatever serializer the
            // registry finds for its type.
            return data;
        }

        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            var data = new Communication.InstrumentInfoCollection();
            // The new collection is the parent object that later InstrumentInfo children are added
            // to.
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
            var instrumentInfo = child as Data.Communication.InstrumentInfo;
            var collection = parent as Data.Communication.InstrumentInfoCollection;

            // Only an InstrumentInfo child under this collection type is added here; anything else
            // falls through to the base.
            if (instrumentInfo != null && collection != null)
            {
                collection.Add(instrumentInfo);
            }
            else
            {
                base.AddSubElement(parent, child);
            }
        }
    }
}
