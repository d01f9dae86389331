/*
 * Marker attribute for interfaces that carries no data; allowed once per interface and not
 * inherited.
 */
using System;

namespace Lorvenex.Internal
{
    [AttributeUsage(AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
    public class RegisterForInjectionAttribute : Attribute
    {
    }
}
