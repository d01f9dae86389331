/*
 * Adds item handling to the base data value mapping for collections whose items are TElement
 * values. On write, it returns the collection's items as the objects beneath this element. On
 * read, the parser passes each parsed child to AddSubElement, which appends it to Items in
 * document order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
    public abstract class XmlDataValueCollectionBaseSerializer<TElement>
        : XmlDataValueBaseSerializer
            where TElement : DataValueBase
    {
        public XmlDataValueCollectionBaseSerializer(string elementName, Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(
            XElement xmlElement,
            object element,
            XmlOption xmlOption,
            FormatOption formatOption
        )
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            DataValueCollectionBase<TElement> collection = ((DataValueCollectionBase<TElement>)element);
            // ToList copies the items at this moment, so later changes to Items do not alter the
            // list the caller iterates.
            return collection.Items.ToList();
        }

        public override void AddSubElement(object parent, object child)
        {
            Guard.ThrowArgumentNullException(parent);
            Guard.ThrowArgumentNullException(child);

            DataValueCollectionBase<TElement> valueCollection = (DataValueCollectionBase<TElement>)parent;
            // A child that is not a TElement throws InvalidCastException here instead of being
            // added.
            TElement item = (TElement)child;
            valueCollection.Items.Add(item);
        }
    }
}
