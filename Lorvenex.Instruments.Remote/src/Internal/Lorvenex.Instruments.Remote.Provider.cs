/*
 * Defines the XML wire format that carries instrument commands and their results. A request is the
 * XmlElementWriter serialization of an InstrumentEntry with one RemoteCommand child appended to
 * its root; attributes on that child say whether the payload is binary, whether a result is
 * wanted, whether data is sent and which special command it is. ParseRemoteEnvelope turns such a
 * request back into a RemoteEnvelope, and the RemoteCommandResult builders and
 * ParseRemoteCommandResult do the same for replies. Binary payloads travel as Base64 in a
 * BinaryData attribute, text payloads as a nested XML element.
 */
namespace Lorvenex.Internal
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Internal;

    /// <summary>
    /// Parsed form of a RemoteCommandResult element; BoolReturn stays null when the reply has no
    /// BoolReturn attribute, and Data is filled only for non-binary replies that contain a result.
    /// </summary>
    internal class RemoteCommandResult
    {
        public bool? BoolReturn  { get; set; }
        public string Data { get; set; }
        public byte[] BinaryData { get; set; }
       
        public bool IsBinary { get; set; }
        public bool ContainsResult { get; set; }
    }
    /// <summary>
    /// Parsed form of a RemoteCommand request; each property maps to one attribute except Data and
    /// Entry, which come from the nested element and from the rest of the document.
    /// </summary>
    internal class RemoteEnvelope
    {
        public string Data { get; set; }
        public byte[] BinaryData { get; set; }
        public bool IsBinary { get; set; }
        public uint CommandId { get; set; }
        public uint EventMessageParameter { get; set; }
        public uint DestinationId { get; set; }
        public InstrumentEntry Entry { get; set; }
        public bool ReceiveResult { get; set; }
        public bool SendData { get; set; }
        public bool IsInitConnection { get; set; }
        public bool IsDeInitConnection { get; set; }
        public bool IsIsConnected { get; set; }
        public bool IsRegisterEventMessage { get; set; }
        public bool IsUnregisterEventMessage { get; set; }
        public RemoteEnvelope()
        {
            // Defaults that remain when ParseRemoteEnvelope finds no matching attribute: the
            // mainboard as destination, and a request that both sends data and expects a result.
            DestinationId = (uint)SlaveBoardInfo.Mainboard.Id;
            ReceiveResult = true;
            SendData = true;
        }
    }
    internal class RemoteEnvelopOperations
    {
        /// <summary>
        /// Builds the connect request: no payload and no result requested, only the InitConnection
        /// flag. The output is the entry's own XML with a RemoteCommand element added as the last
        /// child of its root.
        /// </summary>
        public static string ToRemoteEnvelopeForInitConnection(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", false),
                new XAttribute("SendData", false),
                new XAttribute("InitConnection", true)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// Same layout as the connect request with DeInitConnection set instead;
        /// ParseRemoteEnvelope reports it through IsDeInitConnection.
        /// </summary>
        public static string ToRemoteEnvelopeForDeInitConnection(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", false),
                new XAttribute("SendData", false),
                new XAttribute("DeInitConnection", true)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// ReceiveResult is true here, unlike connect and disconnect, because the caller reads
        /// BoolReturn from the reply.
        /// </summary>
        public static string ToRemoteEnvelopeForIsConnected(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", true),
                new XAttribute("SendData", false),
                new XAttribute("IsConnected", true)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// EventMessageParameter is written as a decimal number, e.g. 42 becomes
        /// EventMessageParameter="42", and ParseRemoteEnvelope reads it back as uint.
        /// </summary>
        public static string ToRemoteEnvelopeRegisterEventMessage(InstrumentEntry entry, uint eventMessage)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", false),
                new XAttribute("SendData", false),
                new XAttribute("RegisterEventMessage", true),
                new XAttribute("EventMessageParameter", eventMessage)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }

        /// <summary>
        /// Mirror of the register request, flagged UnregisterEventMessage.
        /// </summary>
        public static string ToRemoteEnvelopeUnregisterEventMessage(InstrumentEntry entry, uint eventMessage)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", false),
                new XAttribute("SendData", false),
                new XAttribute("UnregisterEventMessage", true),
                new XAttribute("EventMessageParameter", eventMessage)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// Request with no command flag and no payload that only asks for a result.
        /// </summary>
        public static string ToRemoteEnvelope(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", true),
                new XAttribute("SendData", false)
                );
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// Text request: xmlData must parse as one XML document, and its root element becomes the
        /// single child of RemoteCommand, which ParseRemoteEnvelope later returns as Data.
        /// </summary>
        public static string ToRemoteEnvelope(InstrumentEntry entry, string xmlData, bool receiveResult)
        {
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(xmlData);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XDocument xDocument = XDocument.Parse(xmlData);
            // Because xDocument.Root already belongs to xDocument, LINQ to XML adds a copy of it
            // here.
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", false),
                new XAttribute("ReceiveResult", receiveResult),
                new XAttribute("SendData", true),
                xDocument.Root);
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// Binary request: the bytes are stored as Base64, e.g. {1, 2, 3} becomes
        /// BinaryData="AQID". With null data the conditional yields null, which XElement ignores,
        /// so the attribute is left out and the parsed envelope keeps BinaryData null.
        /// </summary>
        public static string ToRemoteEnvelope(InstrumentEntry entry, uint commandId, byte[] data, uint destinationId)
        {
            Guard.ThrowArgumentNullException(entry);
            var serializer = new Lorvenex.Data.Xml.XmlElementWriter();
            XDocument doc = serializer.ToXmlDocument(entry);
            XElement element = new XElement("RemoteCommand",
                new XAttribute("IsBinary", true),
                new XAttribute("DestinationId", destinationId),
                new XAttribute("CommandId", commandId),
                new XAttribute("ReceiveResult", true),
                new XAttribute("SendData", true),
                data != null ? new XAttribute("BinaryData", Convert.ToBase64String(data)) : null);
            doc.Root.Add(element);
            return XmlDocumentOperations.ToXml(doc);
        }
        /// <summary>
        /// Reads a request built by the ToRemoteEnvelope methods. A missing optional attribute
        /// keeps the RemoteEnvelope constructor default, so a missing ReceiveResult or SendData
        /// reads as true and a missing DestinationId as the mainboard.
        /// </summary>
        public static RemoteEnvelope ParseRemoteEnvelope(string input)
        {
            Guard.ThrowArgumentNullException(input);
            RemoteEnvelope result = new RemoteEnvelope();
            result.IsBinary = false;
            result.CommandId = 0;
            result.BinaryData = null;
            result.Data = null;



            XDocument doc = XDocument.Parse(input);
            // A document whose root has no RemoteCommand child makes First throw
            // InvalidOperationException.
            XElement element = doc.Root.Elements().First(e => e.Name == "RemoteCommand");
            if (element == null) { throw new FormatException(); }
            var isBinaryAttr = element.Attribute("IsBinary");
            // IsBinary is the only required attribute; without it the input is rejected with
            // FormatException.
            if (isBinaryAttr == null) { throw new FormatException(); }
            // The (bool) and (uint) casts on XAttribute go through XmlConvert and throw if the
            // attribute text is not a valid value of that type.
            result.IsBinary = (bool)isBinaryAttr;

            var commandIdAttr = element.Attribute("CommandId");
            if (commandIdAttr != null) { result.CommandId = (uint)commandIdAttr; }

            var eventAttr = element.Attribute("EventMessageParameter");
            if (eventAttr != null) { result.EventMessageParameter = (uint)eventAttr; }

            var destIdAttr = element.Attribute("DestinationId");
            if (destIdAttr != null) { result.DestinationId = (uint)destIdAttr; }

            var binattr = element.Attribute("BinaryData");
            if (binattr != null) { result.BinaryData = Convert.FromBase64String(binattr.Value); }

            var receiveAttr = element.Attribute("ReceiveResult");
            if (receiveAttr != null) { result.ReceiveResult = (bool)receiveAttr; }

            var sendAttr = element.Attribute("SendData");
            if (sendAttr != null) { result.SendData = (bool)sendAttr; }

            var initCommandAttr = element.Attribute("InitConnection");
            if (initCommandAttr != null) { result.IsInitConnection = (bool)initCommandAttr; }

            var deInitCommandAttr = element.Attribute("DeInitConnection");
            if (deInitCommandAttr != null) { result.IsDeInitConnection = (bool)deInitCommandAttr; }

            var registerCommandAttr = element.Attribute("RegisterEventMessage");
            if (registerCommandAttr != null) { result.IsRegisterEventMessage = (bool)registerCommandAttr; }

            var unregisterCommandAttr = element.Attribute("UnregisterEventMessage");
            if (unregisterCommandAttr != null) { result.IsUnregisterEventMessage = (bool)unregisterCommandAttr; }

 
            var isConnectedAttr = element.Attribute("IsConnected");
            if (isConnectedAttr != null) { result.IsIsConnected = (bool)isConnectedAttr; }

            // Only non-binary requests that send data carry a nested element; its text is prefixed
            // with XmlHeader because XElement.ToString writes no XML declaration.
            if (result.SendData && !result.IsBinary)
            {
                result.Data = XmlDocumentOperations.XmlHeader + element.Elements().First()?.ToString();
            }

            // Removing the command element first leaves doc as the entry serialization written by
            // XmlElementWriter, which is what Load<InstrumentEntry> reads.
            element.Remove();

            var entry = XmlDocumentOperations.Load<InstrumentEntry>(doc.ToString());
            result.Entry = entry;
            return result;
        }
        /// <summary>
        /// Reads a reply built by the ToRemoteCommandResult methods. The root's name is not
        /// checked, but ContainsResult and IsBinary must both be present or FormatException is
        /// thrown; BinaryData and BoolReturn are optional.
        /// </summary>
        public static RemoteCommandResult ParseRemoteCommandResult(string input)
        {
            Guard.ThrowArgumentNullException(input);
            RemoteCommandResult result = new RemoteCommandResult();

            result.IsBinary = false;
            result.BinaryData = null;
            result.Data = null;
            XElement element = XDocument.Parse(input).Root;
            if (element == null) { throw new FormatException(); }

            var containsResultAttr = element.Attribute("ContainsResult");
            if (containsResultAttr == null) { throw new FormatException(); }
            result.ContainsResult = (bool)containsResultAttr;

            var isBinaryAttr = element.Attribute("IsBinary");
            if (isBinaryAttr == null) { throw new FormatException(); }
            result.IsBinary = (bool)isBinaryAttr;

            var binattr = element.Attribute("BinaryData");
            if (binattr != null) { result.BinaryData = Convert.FromBase64String(binattr.Value); }

            // A text result is the root's first child element with XmlHeader prepended; a reply
            // with ContainsResult true, IsBinary false and no child makes First throw.
            if (result.ContainsResult && !result.IsBinary)
            {
                result.Data = XmlDocumentOperations.XmlHeader + element.Elements().First()?.ToString();
            }
            var  boolReturnData = element.Attribute("BoolReturn");
            if (boolReturnData != null){result.BoolReturn = (bool)boolReturnData;}
            return result;
        }


        /// <summary>
        /// Reply to a command that returns nothing: no result and no payload, so
        /// ParseRemoteCommandResult leaves Data, BinaryData and BoolReturn null.
        /// </summary>
        public static string ToRemoteCommandResult()
        {
  
            XElement element = new XElement("RemoteCommandResult",
                new XAttribute("IsBinary", false),
                new XAttribute("ContainsResult", false)
                );
            return XmlDocumentOperations.ToXml(element);
        }
        /// <summary>
        /// ContainsResult stays false because the answer travels only in the BoolReturn attribute,
        /// which ParseRemoteCommandResult reads regardless of that flag.
        /// </summary>
        public static string ToRemoteCommandResultForIsConnected(bool isConnected)
        {

            XElement element = new XElement("RemoteCommandResult",
                new XAttribute("IsBinary", false),
                new XAttribute("ContainsResult", false),
                new XAttribute("BoolReturn", isConnected)
                );
            return XmlDocumentOperations.ToXml(element);
        }

        /// <summary>
        /// Binary reply; null resultData drops the BinaryData attribute, so the parsed BinaryData
        /// stays null, while an empty array gives an empty attribute and an empty array back.
        /// </summary>
        public static string ToRemoteCommandResult(byte[] resultData)
        {
            XElement element = new XElement("RemoteCommandResult",
                new XAttribute("IsBinary", true),
                new XAttribute("ContainsResult", true),
                resultData != null ? new XAttribute("BinaryData", Convert.ToBase64String(resultData)) : null
               );
         
            return XmlDocumentOperations.ToXml(element);
        }
        /// <summary>
        /// Text reply: resultxml must parse as one XML document, and a copy of its root becomes the
        /// single child that ParseRemoteCommandResult returns as Data.
        /// </summary>
        public static string ToRemoteCommandResult(string resultxml)
        {


            XDocument document = XDocument.Parse(resultxml);
      
            XElement element = new XElement("RemoteCommandResult",
                new XAttribute("IsBinary", false),
                new XAttribute("ContainsResult", true),
                document.Root
                );
           
            return XmlDocumentOperations.ToXml(element);
        }


    }

}
