/*
 * Instrument-specific exception deriving from ApplicationException, with one constructor taking a
 * message and one taking a message and an inner exception.
 */
using System;

namespace Lorvenex.Instruments
{
    public class InstrumentException : ApplicationException
    {
        public InstrumentException(string message) : base(message)
        {
        }

        public InstrumentException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
