/*
 * Id and display name of one subfamily inside a family. Ids are unique only within their
 * FamilyType. ToString returns Name, and the internal constructor limits creation to this
 * assembly.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.Hardware
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("532FD018-5CFE-45CD-A951-E7C5EC50A70F")]
    public class SubfamilyType
    {
        public uint Id { get; private set; }

        public string Name { get; private set; }

        internal SubfamilyType(uint id, string name)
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
