/*
 * Decides whether an exception may be swallowed. When isActive is true nothing is ignorable. When
 * it is false, the listed connection, communication, command and application exceptions, including
 * their subclasses, can be ignored. So can an ArgumentException whose message is exactly "No
 * responsible provider found.".
 */
using Lorvenex.Instruments;
using Lorvenex.Instruments.Core.Wrapper;
using System;

namespace Lorvenex.Internal
{
    public static class InstrumentExceptions
    {
        public static bool CanIgnoreException(Exception exception, Boolean isActive)
        {
            if(exception is InstrumentNotConnectedException || 
                exception is LORVENEXCommunicationException || 
                exception is InstrumentCommandException || 
                exception is System.ApplicationException)
            {
                return !isActive;
            }

            var argumentException = exception as System.ArgumentException;
            if (argumentException != null)
            {
                if (!isActive)
                {
                    return argumentException.Message == "No responsible provider found.";
                }
                return false;
            }

            return false;
        }

        public static void Throws(Exception exception, Boolean isActive)
        {
            // Only exceptions that CanIgnoreException rejects are rethrown; the rest return
            // silently.
            if (!CanIgnoreException(exception, isActive))
            {
                throw exception;
            }
        }
    }
}
