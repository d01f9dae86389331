/*
 * Static argument checks that throw ArgumentNullException or ArgumentException. The overloads
 * without a parameter name build their text with CallerMessage from the stack trace.
 */
using System;

namespace Lorvenex.Internal
{
    /// <summary>
    /// Argument checks shared by the Lorvenex libraries (This.Internal.Guard is This's twin).
    /// </summary>
    public static class Guard
    {
        public static void ThrowArgumentNullException(object argument, string name)
        {
            if (argument == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>
        /// The message names the method that called the check.
        /// </summary>
        public static void ThrowArgumentNullException(object argument)
        {
            // The built text is passed as the exception's only string argument, which
            // ArgumentNullException takes as its parameter name.
            if (argument == null)
                throw new ArgumentNullException(CallerMessage("<null>"));
        }

        public static void ThrowArgumentNullOrEmptyException(string argument)
        {
            if (argument == null)
                throw new ArgumentNullException(CallerMessage("<null>"));
            if (argument.Length == 0)
                throw new ArgumentException(CallerMessage("empty"));
        }

        private static string CallerMessage(string what)
        {
            var st = new System.Diagnostics.StackTrace();
            // Frame 0 is CallerMessage and frame 1 is the Guard method, so frame 2 is the code
            // that called the check; with fewer frames the message is null.
            var method = st.FrameCount > 2 ? st.GetFrame(2).GetMethod() : null;
            return method == null ? null : string.Format("Methode '{0}.{1}' gets argument with {2} value.", method.ReflectedType?.FullName, method.Name, what);
        }
    }
}
