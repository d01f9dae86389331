/*
 * Attribute placed on an enum field to give it a display name; for example, WiFiSecurity.WEP_Open
 * carries "WEP (Open)".
 */
using System;

namespace Lorvenex.Data.Annotations
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumUserTypeValueAttribute : Attribute
    {
        public string Name { get; private set; }

        public EnumUserTypeValueAttribute(string name)
        {
            Name = name;
        }
    }
}
