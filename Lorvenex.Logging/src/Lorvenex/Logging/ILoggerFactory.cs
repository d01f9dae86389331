using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    /// <summary>
    /// ILoggerFactory
    /// </summary>
    [Obsolete]
    public interface ILoggerFactory
    {
        /// <summary>
        /// CreateLogger
        /// </summary>
        /// <param name="name"></param>
        /// <returns>instance of ILogger</returns>
        ILogger CreateLogger(string name);

        /// <summary>
        /// Takes a Type as the category, unlike the string overload.
        /// </summary>
        ILogger CreateLogger(Type type);
    }
}
