/*
 * Holds three process-wide lock objects, created once in the static constructor, for code that
 * synchronizes on them.
 */
using System;

namespace Lorvenex.Internal
{
    internal class ThreadOperations
    {
        static ThreadOperations()
        {
            InstrumentLockProviderObject = new object();
            InstrumentLockManagerObject = new object();
            InstrumentLockObject = new object();
        }

        /// <summary>
        /// Private setters keep each reference fixed, so all lockers share one instance.
        /// </summary>
        public static Object InstrumentLockProviderObject { get; private set; }
        public static Object InstrumentLockManagerObject { get; private set; }
        public static Object InstrumentLockObject { get; private set; }
    }
}
