/*
 * Lets a string property request multi-line input through AcceptsReturn.
 */
using System;

namespace Lorvenex.Windows.DataForms
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class DataFormTextAttribute : Attribute
    {
        public bool AcceptsReturn { get; set; }
    }
}
