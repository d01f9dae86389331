using Lorvenex.Data.Communication;
using Lorvenex.Internal;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes and deserializes <see cref="InstrumentEntry"/> elements.
    /// </summary>
    [Serializer]
    public class XmlInstrumentEntrySerializer : XmlElementSerializer
    {
        public XmlInstrumentEntrySerializer()
            : base("InstrumentEntry", typeof(Lorvenex.Data.Communication.InstrumentEntry))
        {
        }

        public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var data = (Data.Communication.InstrumentEntry)element;

            // Null properties leave their attribute out, and ParseElement then leaves the property
            // unset.
            if (data.ProviderIdentifier != null)
            {
                this.WriteAttributeString(xmlElement, "ProviderIdentifier", data.ProviderIdentifier);
            }

            if (data.FamilyName != null)
            {
                this.WriteAttributeString(xmlElement, "FamilyName", data.FamilyName);
            }

            if (data.SubfamilyName != null)
            {
                this.WriteAttributeString(xmlElement, "SubfamilyName", data.SubfamilyName);
            }

            if (data.InstrumentInfo != null)
            {
                // InstrumentInfo is written as a child element, not an attribute, and comes back
                // through AddSubElement.
                yield return data.InstrumentInfo;
            }
        }

        /// <summary>
        /// Parses the element-node for attributes.
        /// </summary>
        /// <param name="parent">The data object of the parent.</param>
        /// <param name="element">The element to be parsed.</param>
        /// <returns>The data object for representation.</returns>
        public sealed override object ParseElement(object parent, XElement element)
        {
            Guard.ThrowArgumentNullException(element);

            var dataValue = new Data.Communication.InstrumentEntry();

            // Only the three attributes are read here; InstrumentInfo is set later, when its child
            // element is passed to AddSubElement.
            this.ReadAttributeString(element, "ProviderIdentifier", (v) => dataValue.ProviderIdentifier = v);
            this.ReadAttributeString(element, "FamilyName", (v) => dataValue.FamilyName = v);
            this.ReadAttributeString(element, "SubfamilyName", (v) => dataValue.SubfamilyName = v);

            return dataValue;
        }

        /// <summary>
        /// Adds a sub element to the parent.
        /// </summary>
        /// <param name="parent">The data object of the parent.</param>
        /// <param name="child">The data object of the child.</param>
        public override void AddSubElement(object parent, object child)
        {
            // A direct cast: a parent that is not an InstrumentEntry throws InvalidCastException.
            var entry = (Data.Communication.InstrumentEntry)parent;

            if (child is Data.Communication.InstrumentInfo)
            {
                entry.InstrumentInfo = (Data.Communication.InstrumentInfo)child;
            }
            else
            {
                base.AddSubElement(parent, child);
            }
        }
    }
}
