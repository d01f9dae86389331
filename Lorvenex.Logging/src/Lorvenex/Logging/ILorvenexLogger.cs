/*
 * Extends the standard ILogger with per-level flags that are kept only for older callers. The
 * generic variant is also an ILogger<T>, so it can stand wherever a category-typed logger is
 * expected.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    /// <summary>
    /// ILogger
    /// </summary>   
    public interface ILorvenexLogger : ILogger
    {
        [Obsolete("Use IsEnabled instead")]
        bool IsDebugEnabled { get; }
        [Obsolete("Use IsEnabled instead")]
        bool IsInfoEnabled { get; }
        [Obsolete("Use IsEnabled instead")]
        bool IsWarningEnabled { get; }
        [Obsolete("Use IsEnabled instead")]
        bool IsErrorEnabled { get; }
        /// <summary>
        /// The standard enum has no Fatal level, and the implementations in this code map this flag
        /// to LogLevel.Critical.
        /// </summary>
        [Obsolete("Use IsEnabled instead")]
        bool IsFatalEnabled { get; }

    }

    /// <summary>
    /// ILogger for the category T
    /// </summary>
    public interface ILorvenexLogger<out T> : ILorvenexLogger, ILogger<T>
    {
    }
}
