/*
 * Hands out loggers from one static factory. If none was registered, EmptyLoggerFacadeFactory is
 * installed on first use, so loggers are silent by default.
 */
using System;
using This.Logging;

namespace This.Logging {
    /// <summary>
    /// Stellt den Zugriff auf den Logger dar.
    /// </summary>
    public static class LoggerManagerFacade {
        private static ILoggerFacadeFactory factory;

        public static ILoggerFacade CreateLogger(string name) {
            ForceFactory();
            return factory.CreateLogger(name);
        }

        public static ILoggerFacade CreateLogger(Type type) {
            ForceFactory();
            return factory.CreateLogger(type);
        }

        /// <summary>
        /// Registering null resets the factory to the empty one rather than leaving it null.
        /// Loggers already returned are unaffected.
        /// </summary>
        public static void RegisterFactory(ILoggerFacadeFactory factory) {
            LoggerManagerFacade.factory = factory;
            ForceFactory();
        }

        private static void ForceFactory() {
            if (factory == null) {
                factory = new EmptyLoggerFacadeFactory();
            }
        }
    }
}
