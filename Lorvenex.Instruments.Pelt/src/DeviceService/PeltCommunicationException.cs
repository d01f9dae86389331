using System;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
    /// <summary>
    /// Class representing an exception caused by communication errors with a
    /// connected device.
    /// </summary>
    public class PeltCommunicationException
        : Exception
    {
        /// <summary>
        /// Without an explicit id, ExceptionId is 0.
        /// </summary>
        public PeltCommunicationException(string message)
            : base(message)
        {
            ExceptionId = 0;
        }

        /// <summary>
        /// The id is stored as given; no range is enforced.
        /// </summary>
        public PeltCommunicationException(string message, int id)
            : base(message)
        {
            ExceptionId = id;
        }

        /// <summary>
        /// Id set at construction and readable by handlers; 0 when no id was supplied.
        /// </summary>
        public int ExceptionId { get; }
    }
}
