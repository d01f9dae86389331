/*
 * Marker attribute for properties that carries no data; allowed once per property and not
 * inherited.
 */
using System;

namespace Lorvenex.Internal
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class IsHeaderAttribute : Attribute
    {
    }
}
