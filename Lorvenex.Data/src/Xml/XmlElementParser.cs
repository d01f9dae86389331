/*
 * Turns XML text, an XDocument or an XElement into an object graph by walking elements recursively
 * in LoadElement. Each element gets a serializer, from its parent's serializer first and then from
 * the registry, and is parsed, attached to its parent and followed by its children. A top-level
 * element also opens a Scope of XmlSerializerContext that the rest of its subtree shares. Once its
 * children are loaded, the registry's top-level deserializers migrate the item, and then the scope
 * is closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
    public class XmlElementParser
    {
        /// <summary>
        /// Maps elements to serializers; only the constructors set it, and the setter is private,
        /// so it stays fixed for the parser's lifetime.
        /// </summary>
        public XmlElementSerializerRegistry SerializerRegistry { get; private set; }

        public XmlElementParser(XmlElementSerializerRegistry serializerRegistry)
        {
            Guard.ThrowArgumentNullException(serializerRegistry);

            this.SerializerRegistry = serializerRegistry;
        }

        public XmlElementParser()
        {
            this.SerializerRegistry = XmlElementSerializerRegistry.CompleteRegistry;
        }

        public object ParseXml(string xml)
        {
            return this.ParseXml(xml, false);
        }

        public object ParseXml(string xml, bool throwOnUnknownElements)
        {
            return this.ParseXml(xml, XmlOption.None, throwOnUnknownElements);
        }

        public object ParseXml(string xml, XmlOption xmlOption)
        {
            return this.ParseXml(xml, xmlOption, false);
        }

        public object ParseXml(string xml, XmlOption xmlOption, bool throwOnUnknownElements)
        {
            // The flag is tested bitwise, so it also applies when combined with other options; the
            // text then passes through EncodeXmlForInstrument before XDocument.Parse.
            if ((xmlOption & XmlOption.NoAttributeEscape) == XmlOption.NoAttributeEscape)
            {
                xml = XmlUtils.EncodeXmlForInstrument(xml);
            }

            Guard.ThrowArgumentNullException(xml);

            // XDocument.Parse throws XmlException on malformed text, and nothing here catches it.
            var document = XDocument.Parse(xml);
            return this.Load(document, throwOnUnknownElements);
        }

        public object Load(XDocument document)
        {
            return this.Load(document, false);
        }

        public object Load(XDocument document, bool throwOnUnknownElements)
        {
            Guard.ThrowArgumentNullException(document);

            if (this.SerializerRegistry == null)
                throw new InvalidOperationException("Missing SerializerRegistry: You must set SerializerRegistry before using Load().");

            // A document without a root element yields null rather than an error.
            if (document.Root == null)
                return null;

            return LoadElement(document.Root, null, null, throwOnUnknownElements);
        }

        public object Load(XElement element)
        {
            return Load(element, false);
        }

        public object Load(XElement element, bool throwOnUnknownElements)
        {
            Guard.ThrowArgumentNullException(element);

            if (this.SerializerRegistry == null)
                throw new InvalidOperationException("Missing SerializerRegistry: You must set SerializerRegistry befor using Load().");

            return LoadElement(element, null, null, throwOnUnknownElements);
        }

        private object LoadElement(
            XElement element,
            object parent,
            XmlElementSerializer parentSerializer,
            bool throwOnUnknownElements
        )
        {
            if (element == null)
                return null;

            XmlElementSerializer serializer = null;

            // The parent's serializer is asked first, so a child can be read according to its
            // container. Only when it returns null, or at the root where there is no parent, does
            // the registry choose by the element alone.
            if (parent != null && parentSerializer != null)
            {
                serializer = parentSerializer.GetChildParser(element, parent);
            }

            if (serializer == null)
            {
                serializer = this.SerializerRegistry.FindDeserializer(element, true);
            }

            // An unknown element either throws or returns null; in the second case, its whole
            // subtree is skipped and the parent is left unchanged.
            if (serializer == null)
            {
                if (throwOnUnknownElements)
                    throw new SerializationException("Could not load serializer for element "
                        + element.Name.LocalName);

                return null;
            }

            var isTopLevelElement = serializer.IsTopLevelParser;
            Scope<XmlSerializerContext> scope = null;

            try
            {
                // A top-level serializer opens a context scope for this subtree, and the
                // serializer is then looked up again with false while the scope exists; if none is
                // found, InvalidDataException reports the element name and the context's
                // TopLevelVersion.
                if (isTopLevelElement)
                {
                    // try to create the root serializer context
                    XmlSerializerContext rootContext = serializer.GetContext(element);
                    scope = new Scope<XmlSerializerContext>(rootContext);

                    // reload serializer version that matches with version
                    serializer = this.SerializerRegistry.FindDeserializer(element, false);

                    if (serializer == null)
                        throw new InvalidDataException(
                            string.Format(
                                "The version {1} of a '{0}' element is not supported by this parser.",
                                element.Name.LocalName,
                                rootContext.TopLevelVersion
                                )
                            );
                }

                // This is the two-argument form, which for data values creates a fresh object via
                // CreateData before filling it.
                object item = serializer.ParseElement(parent, element);

                // A null item ends this branch: the children are not visited, and nothing is added
                // to the parent.
                if (item == null)
                    return null;

                if (parent != null && parentSerializer != null)
                {
                    // When ParseElement returns the parent object itself, it is not added to
                    // itself.
                    if (parent != item)
                        parentSerializer.AddSubElement(parent, item);
                }

                // Children are parsed in document order with this element's serializer as their
                // parent serializer, so for a collection each parsed child reaches AddSubElement.
                var childElements = element.Elements().ToList();

                foreach (XElement child in childElements)
                {
                    this.LoadElement(child, item, serializer, throwOnUnknownElements);
                }

                // migrate if a serializer exists. Take the serializer from the root version and not from
                // the current maybe older version
                if (isTopLevelElement)
                {
                    // Migration runs only after all children are loaded, and it reads the major
                    // version from Scope.Current while this element's scope is still open.
                    var topLevelVersion = Scope<XmlSerializerContext>.Current.TopLevelVersion.Major;

                    var topLevelDeserializers = this.SerializerRegistry.GetAllTopLevelDeserializer(topLevelVersion, element);
                    foreach (var topLevelDeserializer in topLevelDeserializers)
                    {
                        // Each migrator receives the previous migrator's output, and the result
                        // must implement IVersioned. With a target major version of 3, a result at
                        // major 2 throws, while 3 or higher passes.
                        item = topLevelDeserializer.MigrateItem(item, element, topLevelVersion);

                        if (((IVersioned)item).Version.Major < topLevelVersion)
                        {
                            throw new InvalidOperationException(string.Format("The element {0} was migrated to an incorrect version by the {1} serializer.", element.Name.LocalName, serializer.GetType()));
                        }
                    }
                }

                return item;
            }
            finally
            {
                // Disposing in finally closes the scope even when parsing, the version check or a
                // migration throws.
                if (scope != null)
                {
                    scope.Dispose();
                }
            }
        }
    }
}
