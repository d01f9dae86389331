using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt
{
    /// <summary>
    /// Describes a device model: its id, the catalog numbers it is sold under, its name, the
    /// resource key of its display name and its groups, if any.
    /// </summary>
    public class DeviceDescription
    {
        public DeviceDescription(Guid id, int[] catalogNumbers, string name, string nameResourceKey, IList<DeviceGroupDescription> groups)
        {
            Id = id;
            CatalogNumbers = catalogNumbers;
            Name = name;
            NameResourceKey = nameResourceKey;
            Groups = groups;
        }

        public Guid Id { get; }

        public int[] CatalogNumbers { get; }

        public string Name { get; }

        public string NameResourceKey { get; }

        public IList<DeviceGroupDescription> Groups { get; }
    }

    /// <summary>
    /// A group of catalog numbers within a device description; the PELT description has none.
    /// </summary>
    public class DeviceGroupDescription
    {
    }
}
