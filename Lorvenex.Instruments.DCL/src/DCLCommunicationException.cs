/*
 * Reports a connection error using the RCI_ERR_CONNECTIONERROR code. The message is prefixed with
 * "Instrument " or "DCL ", and FromInstrument keeps the same flag so callers can tell which side
 * failed.
 */
using Lorvenex.Instruments.Core.Wrapper;
using System;

namespace Lorvenex.Instruments
{
    public class DCLCommunicationException : LORVENEXCommunicationException
    {
        public DCLCommunicationException(bool fromInstrument) : 
            base(ReturnCodes.RCI_ERR_CONNECTIONERROR.Code, (fromInstrument ? "Instrument " : "DCL ") + GetMessage(ReturnCodes.RCI_ERR_CONNECTIONERROR.Code)) 
        {
            FromInstrument = fromInstrument;
        }

        public DCLCommunicationException(bool fromInstrument, Exception inner) : 
            base(ReturnCodes.RCI_ERR_CONNECTIONERROR.Code, inner, (fromInstrument ? "Instrument " : "DCL ") + GetMessage(ReturnCodes.RCI_ERR_CONNECTIONERROR.Code)) 
        {
            FromInstrument = fromInstrument;
        }

        /// <summary>
        /// Matches the flag that chose the message prefix, so a handler can branch without parsing
        /// the text.
        /// </summary>
        public bool FromInstrument { get; }
    }
}
