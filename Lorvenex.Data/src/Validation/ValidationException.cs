/*
 * Exception carrying only a message, thrown by NameValidator on rejected names.
 */
using System;

namespace Lorvenex.Data.Validation
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
