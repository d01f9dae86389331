/*
 * Id, name and fixed subfamily list of one instrument family. The constructor copies the given
 * subfamilies, so later changes to the caller's array do not reach it, and a null list becomes an
 * empty array. GetSubfamily searches that copy by id and returns null when nothing matches.
 * IsClassicInstrument reads FamilyTypes.AutomatchicVision each time it is called.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.Hardware
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("A4013F8B-D2F5-49E5-B09F-86E6746F9243")]
    public class FamilyType
    {
        public uint Id { get; private set; }

        public string Name { get; private set; }

        public SubfamilyType[] SubFamilyTypes { get; private set; }

        /// <summary>
        /// Same rule as FamilyTypes.IsClassicInstrument: Ids below Automatchic Vision (22).
        /// </summary>
        public bool IsClassicInstrument => Id < FamilyTypes.AutomatchicVision.Id;

        public FamilyType(uint id, string name, params SubfamilyType[] subFamilies)
        {
            Id = id;
            Name = name;
            // An explicit null array becomes empty, so SubFamilyTypes is never null and
            // GetSubfamily never has to check it.
            SubFamilyTypes = subFamilies != null ? subFamilies.ToArray() : new SubfamilyType[0];
        }

        public SubfamilyType GetSubfamily(uint id)
        {
            // Subfamily ids restart at 0 in each family, so an id is only meaningful inside this
            // family's list.
            return SubFamilyTypes.FirstOrDefault(f => f.Id == id);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
