/*
 * Serializes commands built on DataCommandBase. SourceId and DestinationId become attributes, and
 * a non-empty description becomes a "Description" child. The payload goes inside a "Data" child,
 * and any DataCommandError is yielded as a child item. On parse, GetChildParser hands "Data" and
 * "Description" elements to two nested serializers. AddSubElement then routes each parsed child to
 * the right command property. Concrete serializers for commands, results, errors and tag values
 * follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml {
    public abstract class XmlDataCommandBaseSerializer : XmlDataValueCollectionSerializer {
        private XmlDataSerializer dataChildSerializer;
        private XmlDescriptionSerializer descriptionChildSerializer;

        public XmlDataCommandBaseSerializer(string elementName, Type elementType)
            : base(elementName, elementType) {
            this.dataChildSerializer = new XmlDataSerializer();
            this.descriptionChildSerializer = new XmlDescriptionSerializer();
        }

        /// <summary>
        /// Errors and Description wrappers are unwrapped into command properties. Anything else
        /// falls through to the base collection handling.
        /// </summary>
        public override void AddSubElement(object parent, object child) {
            if (child is DataCommandError) {
                ((DataCommandBase)parent).Error = (DataCommandError)child;
            } else if (child is Description) {
                ((DataCommandBase)parent).Description = ((Description)child).Value;
            } else {
                base.AddSubElement(parent, child);
            }
        }

        public override void ParseElement(object parent, XElement element, object item) {
            base.ParseElement(parent, element, item);
            var command = (DataCommandBase)item;
            ReadAttributeInt32(element, "SourceId", v => command.SourceId = v);
            ReadAttributeInt32(element, "DestinationId", v => command.DestinationId = v);
        }

        /// <summary>
        /// This is an iterator: the base call and the attribute writes run only when a caller
        /// enumerates the result, not when the method is called.
        /// </summary>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            var command = (DataCommandBase)element;
            var error = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            // Null ids are left out entirely rather than written as a default.
            if (command.SourceId != null)
                WriteAttributeInt32(xmlElement, "SourceId", command.SourceId.Value);
            if (command.DestinationId != null)
                WriteAttributeInt32(xmlElement, "DestinationId", command.DestinationId.Value);

            if (error != null)
                foreach (var item in error)
                    yield return item;

            // The error is yielded after the base items, as its own child item.
            if (command.Error != null)
                yield return command.Error;
            yield break;
        }

        /// <summary>
        /// Only "Data" and "Description" children get a parser; any other child element gets null
        /// here.
        /// </summary>
        public override XmlElementSerializer GetChildParser(XElement xmlElement, object parent) {
            if (xmlElement.Name == dataChildSerializer.ElementName)
                return dataChildSerializer;
            if (xmlElement.Name == descriptionChildSerializer.ElementName)
                return descriptionChildSerializer;
            return null;
        }

        /// <summary>
        /// The Data writer is offered only when a payload exists, so a command without Data gets no
        /// empty "Data" element.
        /// </summary>
        public override IEnumerable<XmlElementSerializer> GetChildrenWriters(object element) {
            var cmd = (DataCommandBase)element;
            if (cmd.Data != null)
                yield return dataChildSerializer;
        }

        /// <summary>
        /// Writes the description as a child element and skips it when null or empty.
        /// </summary>
        protected override void WriteDescription(DataValueBase item, XElement xmlElement, FormatOption formatOption) {
            Guard.ThrowArgumentNullException(item);
            Guard.ThrowArgumentNullException(xmlElement);
            if (string.IsNullOrEmpty(item.Description))
                return;
            xmlElement.Add(new XElement("Description", item.Description));
        }

        /// <summary>
        /// Left empty because the description comes back through the Description child parser and
        /// AddSubElement instead.
        /// </summary>
        protected override void ParseDescription(DataValueBase item, XElement xmlElement) {
        }

        /// <summary>
        /// The "Data" element has no object of its own.
        /// </summary>
        internal class XmlDataSerializer : XmlElementSerializer {
            public XmlDataSerializer()
                : base("Data") {
            }

            /// <summary>
            /// Returns the enclosing command rather than a new object, so the parsed payload is
            /// attached through AddSubElement below.
            /// </summary>
            public override object ParseElement(object parent, XElement element) {
                return parent;
            }

            /// <summary>
            /// Also an iterator: the base result is discarded and only the payload, when present,
            /// is yielded as the element's single child.
            /// </summary>
            public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
                base.WriteElement(xmlElement, element, xmlOption, formatOption);
                var cmd = (DataCommandBase)element;
                if (cmd.Data != null)
                    yield return cmd.Data;
                yield break;
            }

            /// <summary>
            /// Stores whatever child was parsed inside "Data" as the command's payload.
            /// </summary>
            public override void AddSubElement(object parent, object child) {
                ((DataCommandBase)parent).Data = (DataValueBase)child;
            }
        }

        internal class XmlDescriptionSerializer : XmlElementSerializer {
            public XmlDescriptionSerializer()
                : base("Description", typeof(string)) {
            }

            /// <summary>
            /// Wraps the element's text so the enclosing AddSubElement can recognise it and copy it
            /// to the command.
            /// </summary>
            public override object ParseElement(object parent, XElement element) {
                Guard.ThrowArgumentNullException(element);
                return new Description() { Value = element.Value };
            }

            /// <summary>
            /// Returns null because the description element is written by WriteDescription instead.
            /// </summary>
            public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
                return null;
            }

            public override void AddSubElement(object parent, object child) {
                ((DataCommandBase)parent).Description = (string)child;
            }
        }

        // artificial class needed because parser will indicate the string value of the Description element as an attribute of the parent element.
        // we need the AddSubElement() method to assign this to the correct command. for this reason we need the Description wrapping class.
        internal class Description {
            public string Value { get; set; }
        }
    }

    /// <summary>
    /// Writes Code as an attribute and Text as the element value. Unlike the other serializers
    /// here, it calls neither the base WriteElement nor the base ParseElement.
    /// </summary>
    [Serializer]
    public class XmlDataCommandErrorSerializer : XmlDataValueBaseSerializer {
        public XmlDataCommandErrorSerializer()
            : base("Error", typeof(DataCommandError)) {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            var data = (DataCommandError)element;
            WriteAttributeInt32(xmlElement, "Code", data.Code);
            WriteElementValue(xmlElement, data.Text);
            return null;
        }

        public override object CreateData() {
            return new DataCommandError();
        }

        public override void ParseElement(object parent, XElement element, object item) {
            var dataValue = (DataCommandError)item;
            ReadAttributeInt32(element, "Code", v => dataValue.Code = v);
            // Reading goes through ReadAttributeOrElementValueString under the name "Text", while
            // writing always puts the text in the element value.
            ReadAttributeOrElementValueString(element, "Text", v => dataValue.Text = v);
        }
    }

    /// <summary>
    /// Results reuse all command handling and differ only in the object created for parsing.
    /// </summary>
    [Serializer]
    public class XmlDataCommandResultSerializer : XmlDataCommandBaseSerializer {
        public XmlDataCommandResultSerializer()
            : base("CommandResult", typeof(DataCommandResult)) {
        }

        /// <summary>
        /// The parsed object starts from 0 and is then filled from the XML.
        /// </summary>
        public override object CreateData() {
            return new DataCommandResult(0);
        }
    }

    [Serializer]
    public class XmlDataCommandSerializer : XmlDataCommandBaseSerializer {
        public XmlDataCommandSerializer()
            : base("Command", typeof(DataCommand)) {
        }

        public override object CreateData() {
            return new DataCommand(0);
        }

        /// <summary>
        /// A ParameterCollection child becomes the command's Parameters. All other children follow
        /// the base routing.
        /// </summary>
        public override void AddSubElement(object parent, object child) {
            if (child is ParameterCollection)
                ((DataCommand)parent).Parameters = (ParameterCollection)child;
            else
                base.AddSubElement(parent, child);
        }

        /// <summary>
        /// Yields the base items first, including any error, then the parameter collection, so the
        /// parameters come last among the children.
        /// </summary>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            var command = (DataCommand)element;
            var error = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            if (error != null)
                foreach (var item in error)
                    yield return item;

            if (command.Parameters != null)
                yield return command.Parameters;

            yield break;
        }
    }

    /// <summary>
    /// Serializes DataTagValue with Catalog and Value attributes on top of the base value handling.
    /// It returns null from the write, so the element has no child items.
    /// </summary>
    [Serializer]
    public class XmlDataTagValueSerializer : XmlDataValueBaseSerializer {
        public XmlDataTagValueSerializer()
            : base("TagValue", typeof(DataTagValue)) {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var tagValue = (DataTagValue)element;
            WriteAttributeString(xmlElement, "Catalog", tagValue.Catalog);
            WriteAttributeString(xmlElement, "Value", tagValue.Value);
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item) {
            var dataValue = (DataTagValue)item;
            base.ParseElement(parent, element, item);
            ReadAttributeString(element, "Value", v => dataValue.Value = v);
            ReadAttributeString(element, "Catalog", v => dataValue.Catalog = v);
        }

        public override object CreateData() {
            return new DataTagValue();
        }
    }
}
