/*
 * Exception for a failed environment check. Each constructor prefixes its text with a fixed tag
 * and logs the final message at error level as soon as the instance is built.
 */
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using System;

namespace Lorvenex.Data.Math
{
    public class BYKmacWrapperInitException : Exception
    {
        private const string BaseMessage = "BYKmacWrapper::CheckEnvironment()";

        public BYKmacWrapperInitException(int errorCode)
            : base($"{BaseMessage}: failed with code {errorCode}")
        {
            // Logging happens at construction, so an instance that is created but never thrown
            // still writes a log entry.
            ReportLog(Message);
        }

        public BYKmacWrapperInitException(string message)
            : base($"{BaseMessage}: {message}")
        {
            ReportLog(Message);
        }

        private void ReportLog(string message)
        {
            var logger = LoggerManager.CreateLogger(GetType());
            logger.LogError(message);
        }
    }
}
