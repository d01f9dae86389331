/*
 * Exception for communication failures that carries the numeric error code and, unless a message
 * is supplied, builds its message from the text ReturnCodes.Lookup gives for that code.
 */
using System;

namespace Lorvenex.Instruments.Core.Wrapper
{
    public class LORVENEXCommunicationException : System.ApplicationException
    {
        public int ErrorCode { get; private set; }

        public LORVENEXCommunicationException(int errorCode)
            : base(GetMessage(errorCode))
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// A null message falls back to the generated text; an empty string is kept as given.
        /// </summary>
        public LORVENEXCommunicationException(int errorCode, string message)
            : base(message ?? GetMessage(errorCode))
        {
            ErrorCode = errorCode;
        }

        public LORVENEXCommunicationException(int errorCode, Exception inner, string message = null)
            : base(message ?? GetMessage(errorCode), inner)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Set where the failure lies with the user or the device's state rather than the software.
        /// </summary>
        public bool IsUserError { get; set; }

        /// <summary>
        /// With no looked-up text, code 42 gives "CommunicationException: error code: 42"; with
        /// text T it gives "CommunicationException 42: T".
        /// </summary>
        protected static string GetMessage(int errorCode)
        {
            var message = GetMessageText(errorCode);

            if (string.IsNullOrEmpty(message))
                return string.Format("CommunicationException: error code: {0}", errorCode);

            return string.Format("CommunicationException {0}: {1}", errorCode, message);
        }

        private static string GetMessageText(int errorCode)
        {
            return ReturnCodes.Lookup(errorCode);
        }
    }
}
