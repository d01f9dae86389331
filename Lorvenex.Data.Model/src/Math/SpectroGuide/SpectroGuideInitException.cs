using System;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Math.SpectroGuide
{
    /// <summary>
    /// Thrown when the native SpectroGuide math library fails its environment or version check;
    /// logs its message as it is created.
    /// </summary>
    public class SpectroGuideInitException : Exception
    {
        private const string BaseMessage = "SpectroGuideWrapper::CheckEnvironment()";

        public SpectroGuideInitException(int errorCode)
            : base($"{BaseMessage}: failed with code {errorCode}")
        {
            ReportLog(Message);
        }

        public SpectroGuideInitException(string message)
            : base($"{BaseMessage}: {message}")
        {
            ReportLog(Message);
        }

        private void ReportLog(string message)
        {
            LoggerManager.CreateLogger(GetType()).LogError(message);
        }
    }
}
