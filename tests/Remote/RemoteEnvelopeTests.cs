/*
 * Round-trips RemoteEnvelopOperations' text and binary envelopes, and its command results, through
 * each To/Parse pair. The checks cover the flags that tell text from binary, the entry fields and
 * the carried data. A reply whose root is not a command result must raise FormatException.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// The XML envelopes that Lorvenex.Instruments.Remote's InstrumentRemoteConnection posts to data/instruments and reads
    /// back.
    /// </summary>
    public class RemoteEnvelopeTests
    {
        private static InstrumentEntry Entry() =>
            new InstrumentEntry(new InstrumentInfo { Name = "EFX", Identifier = "USB_1", SerialNumber = "123456", LinkType = LinkType.USB, FamilyType = 24 }, "remote");

        [Fact]
        public void CommandEnvelopeCarriesEntryAndCommandAndTheResultReadsBack()
        {
            const string command = "<Command Id=\"81\" Name=\"GetCalibrationInterval\" DestinationId=\"11\" />";

            // A text command gives IsBinary false, and both SendData and ReceiveResult true.
            var envelope = RemoteEnvelopOperations.ParseRemoteEnvelope(RemoteEnvelopOperations.ToRemoteEnvelope(Entry(), command, true));

            Assert.Equal((false, true, true), (envelope.IsBinary, envelope.SendData, envelope.ReceiveResult));
            Assert.Equal(("USB_1", "123456", 24), (envelope.Entry.InstrumentInfo.Identifier, envelope.Entry.InstrumentInfo.SerialNumber, envelope.Entry.InstrumentInfo.FamilyType));
            // The command XML survives intact enough to be parsed for its Name attribute.
            Assert.Equal("GetCalibrationInterval", System.Xml.Linq.XDocument.Parse(envelope.Data).Root.Attribute("Name").Value);

            const string reply = "<CommandResult Id=\"81\"><Data><Int32 Name=\"CalibrationInterval\" Value=\"30\" /></Data></CommandResult>";
            // A text reply gives ContainsResult true, IsBinary false and no BoolReturn.
            var result = RemoteEnvelopOperations.ParseRemoteCommandResult(RemoteEnvelopOperations.ToRemoteCommandResult(reply));

            Assert.Equal((true, false, null), (result.ContainsResult, result.IsBinary, result.BoolReturn));
            // The carried data still loads as a DataCommandResult with Id 81.
            var data = XmlDocumentOperations.Load<DataCommandResult>(result.Data);
            Assert.Equal(81, data.Id);
        }

        [Fact]
        public void BinaryEnvelopeAndResultKeepTheirBytes()
        {
            // 7 is the command id and 5 the destination id; a binary envelope carries no text
            // Data.
            var envelope = RemoteEnvelopOperations.ParseRemoteEnvelope(RemoteEnvelopOperations.ToRemoteEnvelope(Entry(), 7u, new byte[] { 1, 2, 3 }, 5u));

            Assert.Equal((true, 7u, 5u, null), (envelope.IsBinary, envelope.CommandId, envelope.DestinationId, envelope.Data));
            Assert.Equal(new byte[] { 1, 2, 3 }, envelope.BinaryData);

            var result = RemoteEnvelopOperations.ParseRemoteCommandResult(RemoteEnvelopOperations.ToRemoteCommandResult(new byte[] { 9, 8 }));
            Assert.Equal((true, true, null), (result.IsBinary, result.ContainsResult, result.Data));
            Assert.Equal(new byte[] { 9, 8 }, result.BinaryData);

            // The IsConnected result carries only its bool, which reads back as BoolReturn.
            var isConnected = RemoteEnvelopOperations.ParseRemoteCommandResult(RemoteEnvelopOperations.ToRemoteCommandResultForIsConnected(true));
            Assert.True(isConnected.BoolReturn);
        }

        [Fact]
        public void AReplyThatIsNoCommandResultIsRejected()
        {
            // a server error page or another reply must not pass as Send's bare acknowledgement
            Assert.Throws<FormatException>(() => RemoteEnvelopOperations.ParseRemoteCommandResult("<Error IsBinary=\"false\">failed</Error>"));
        }
    }
}
