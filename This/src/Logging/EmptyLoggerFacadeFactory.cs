/*
 * Returns a new silent EmptyLoggerFacade for any name or type; the argument is not used.
 */
using System;

namespace This.Logging {
    internal class EmptyLoggerFacadeFactory : ILoggerFacadeFactory {

        public ILoggerFacade CreateLogger(string name) {
            return new EmptyLoggerFacade();
        }

        public ILoggerFacade CreateLogger(Type type) {
            return new EmptyLoggerFacade();
        }
    }
}
