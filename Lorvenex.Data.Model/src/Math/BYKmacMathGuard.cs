/*
 * Writes an error log entry, tagged with this class, naming the wrapper function that failed and
 * the result code it returned.
 */
using System;
using Microsoft.Extensions.Logging;
using Lorvenex.Logging;

namespace Lorvenex.Data.Math {
    internal class BYKmacMathGuard {
        public static void LogWrapperFunctionFailed(string function, int result) {
            LoggerManager.CreateLogger(typeof(BYKmacMathGuard)).LogError("BYKmacWrapper::{function}: operation failed with code: {result}.", function, result);
        }
    }
}
