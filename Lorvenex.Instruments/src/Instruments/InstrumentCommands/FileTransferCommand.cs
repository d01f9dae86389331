/*
 * Sends the binary file-transfer command, id 0x0C, with the caller's bytes and checks the reply. A
 * null or empty reply counts as success. Otherwise the reply is first tried as an XML command
 * result, where a non-zero error code throws. If it gets past that check, the reply text must read
 * "ok".
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using System;
    using System.Text;
    using System.Xml.Linq;
    using System.IO;

    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Data.Xml;

    internal class FileTransferCommand : InstrumentBinaryCommand
    {
        public FileTransferCommand(Instrument instrument)
            : base(instrument, 0x0C,"CCommandFileTransfer")
        {
        }

        public void Run(byte[] data)
        {
             byte[] result = this.DoRun(data);
            if(result != null && result.Length > 0)
            {
                DataCommandResult dataResult = GetDataCommandResult(result);
                // Error code 609 ends the run without an exception; any other non-zero code throws
                // with the parsed error.
                if (dataResult != null && dataResult.Error != null && dataResult.Error.Code != 0)
                {
                    if (dataResult.Error.Code == 609)
                    {
                        return;
                    }
                    throw new InstrumentCommandException(this, dataResult.Error);
                }
                // Trailing NUL characters are trimmed and case is ignored, so "OK" followed by two
                // NUL bytes passes.
                string resultstring = Encoding.Default.GetString(result).TrimEnd(new char[]{'\0'});
                if (!string.Equals("ok", resultstring, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new InstrumentCommandException(this, $"File transfer failed: {resultstring}");
                }
            }
        }
        /// <summary>
        /// Any failure yields null, so the text check alone decides. This covers a reply that is
        /// not XML and a parse that gives some other type, since the failed cast is caught too.
        /// </summary>
        private DataCommandResult GetDataCommandResult(byte[] text)
        {
            try
            {
                XDocument xdoc = XDocument.Load(new MemoryStream(text));
                return (DataCommandResult)new XmlElementParser().Load(xdoc);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
