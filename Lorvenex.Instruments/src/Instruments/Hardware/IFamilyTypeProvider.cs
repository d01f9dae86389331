using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Hardware
{
    /// <summary>
    /// Supplies family types defined outside this assembly. A class that implements it and carries
    /// FamilyTypeProviderAttribute is found by FamilyTypes.All in every loaded assembly.
    /// </summary>
    public interface IFamilyTypeProvider
    {
        IEnumerable<FamilyType> GetFamilyTypes();
    }

    /// <summary>
    /// Marks an IFamilyTypeProvider with a public parameterless constructor for FamilyTypes.All.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class FamilyTypeProviderAttribute : Attribute
    {
    }
}
