/*
 * Static description of the PELT device and its family type; the module registers the instrument
 * constructor under this family type.
 */
using Lorvenex.Instruments.Hardware;
using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt
{
    public class PeltInstrumentFamilyTypes
    {
        public static DeviceDescription DevicePelt = new DeviceDescription(new Guid("02BD97EF-EC99-4FA7-B62F-C7BB24580ED7"),
            new int[] { 94000, 94002, 94004, 94006, 94200 }, "PELT", "DeviceNamePelt", (IList<DeviceGroupDescription>)null);

        public static FamilyType Pelt { get; private set; } = new FamilyType(28, "PELT");
    }
}
