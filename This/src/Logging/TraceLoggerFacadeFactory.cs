/*
 * Returns a new TraceLoggerFacade per call; the name or type argument has no effect.
 */
using System;

namespace This.Logging {
    internal class TraceLoggerFacadeFactory : ILoggerFacadeFactory {
        public ILoggerFacade CreateLogger(string name) {
            return new TraceLoggerFacade();
        }

        public ILoggerFacade CreateLogger(Type type) {
            return new TraceLoggerFacade();
        }
    }
}
