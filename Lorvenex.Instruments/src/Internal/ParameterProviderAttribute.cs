/*
 * Method attribute that records a Type in ProviderType; allowed once per method and not inherited
 * by overrides.
 */
using System;

namespace Lorvenex.Internal
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public class ParameterProviderAttribute : Attribute
    {
        public Type ProviderType { get; set; }

        public ParameterProviderAttribute(Type providerType)
        {
            ProviderType = providerType;
        }
    }
}
