/*
 * Checks that loggers from LoggerManager write through whichever factory is registered, and that a
 * logger created while none was registered stays off afterwards. The test clears the factory,
 * makes the early logger, then registers a factory whose provider appends "category:message" to a
 * shared list. It logs through a typed logger, the early logger and a SpyableLogger wrapper, then
 * checks the list and the spy's event. The finally block clears the factory again, because
 * LoggerManager is static and shared by every test.
 */
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// Tests in one named collection never run in parallel with each other, which matters because
    /// this test swaps LoggerManager's static factory.
    /// </summary>
    [Collection("LoggerManager")]
    public class LoggingTests
    {
        [Fact]
        public void LoggersReachTheRegisteredFactoryAndEarlierOnesStaySilent()
        {
            var entries = new List<string>();
            LoggerManager.RegisterFactory(null);
            // This logger is created with no factory registered; it must later report itself
            // disabled even at Critical.
            var early = LoggerManager.CreateLogger("early");
            // The Debug minimum lets both the Info and the Warning calls reach ListProvider.
            var factory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Debug).AddProvider(new ListProvider(entries)));
            LoggerManager.RegisterFactory(factory);
            try
            {
                ILogger<LoggingTests> typed = LoggerManager.CreateLogger<LoggingTests>();
                typed.Info("typed");
                early.Info("lost");
                // The wrapper raises Log with the formatted text, so "value {Number}" with 7
                // arrives as "value 7" both here and in the list.
                var spy = new SpyableLogger(LoggerManager.CreateLogger("spied"));
                string seen = null;
                spy.Log += (_, e) => seen = e.Message;
                spy.Warning("value {Number}", 7);

                // other tests may log at the same time: only this test's categories count
                Assert.Equal(new[] { typeof(LoggingTests).FullName + ":typed", "spied:value 7" },
                    Own(entries));
                Assert.Equal("value 7", seen);
                // Own drops "early:" entries, so this check, not the list comparison, is what
                // proves the early logger is off.
                Assert.False(early.IsEnabled(LogLevel.Critical));
            }
            finally
            {
                LoggerManager.RegisterFactory(null);
            }
        }

        private static string[] Own(List<string> entries)
        {
            // Locks the same list that ListLogger.Log locks while adding.
            lock (entries) return entries.Where(e => e.StartsWith("spied:") || e.StartsWith(typeof(LoggingTests).FullName)).ToArray();
        }

        private sealed class ListProvider : ILoggerProvider
        {
            private readonly List<string> entries;
            public ListProvider(List<string> entries) => this.entries = entries;
            public ILogger CreateLogger(string categoryName) => new ListLogger(categoryName, entries);
            public void Dispose() { }
        }

        private sealed class ListLogger : ILogger
        {
            private readonly string category;
            private readonly List<string> entries;
            public ListLogger(string category, List<string> entries) { this.category = category; this.entries = entries; }
            public IDisposable BeginScope<TState>(TState state) => null;
            /// <summary>
            /// Always enabled, so only the factory's minimum level filters.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => true;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                // Concurrent logging from other tests makes the lock necessary around List.Add.
                lock (entries) entries.Add(category + ":" + formatter(state, exception));
            }
        }
    }
}
