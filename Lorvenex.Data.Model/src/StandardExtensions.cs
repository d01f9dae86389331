namespace Lorvenex.Data
{
    using System;

    /// <summary>
    /// Define extension methods for the standard class.
    /// </summary>
    public static class StandardExtensions
    {
        /// <summary>
        /// Check if the standard and his collection are valid.
        /// </summary>
        /// <param name="value">The value.</param>
        private static void CheckThis(Standard value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Standard is null.");
            }
        }
    }
}
