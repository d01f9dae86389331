/*
 * Attribute placed on an enum to give it a user-type name, as PowerSaveModes, SystemState and
 * WiFiSecurity do.
 */
using System;

namespace Lorvenex.Data.Annotations
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumUserTypeAttribute : Attribute
    {
        public String Name { get; private set; }

        public EnumUserTypeAttribute(String name)
        {
            this.Name = name;
        }
    }
}
