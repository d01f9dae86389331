/*
 * Gives classes marked FamilyTypeProvider the PELT family types, read from
 * PeltInstrumentFamilyTypes by EnumOperations and returned as an array.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.Pelt
{
    [FamilyTypeProvider]
    public class PeltInstrumentFamilyTypesProvider : IFamilyTypeProvider
    {
        public IEnumerable<FamilyType> GetFamilyTypes()
        {
            return EnumOperations.GetEnumItems<PeltInstrumentFamilyTypes, FamilyType>().ToArray();
        }
    }
}
