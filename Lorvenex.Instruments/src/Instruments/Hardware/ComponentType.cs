/*
 * Id and display name of one component kind, visible to COM with a dual interface. ToString
 * returns Name so the type reads as its name in lists and formatting. The setters are private and
 * the constructor is internal.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.Hardware
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("1F4F0B3D-ADA4-428F-8B58-8D9641BB4C0B")]
    public class ComponentType
    {
        public uint Id { get; private set; }

        public string Name { get; private set; }

        internal ComponentType(uint id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
