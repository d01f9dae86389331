/*
 * Keeps a static table of gloss-meter models keyed by catalog number, each with a flag set of the
 * measuring angles and thickness it supports. The static constructor creates the dictionary and
 * fills it before any member is used. GetDevice looks a model up and gives null for an unknown
 * number, while GetDefaultDevice builds a fresh entry with the three default angles plus thickness
 * for any number. HasCapability then tests whether every requested flag is present on an entry.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Data
{
    public class MicroGlossDevice
    {
        /// <summary>
        /// Each flag is a separate bit (powers of 16 in hex), so they combine with | without
        /// overlap; DefaultAngles works out to 0x111.
        /// </summary>
        [Flags]
        public enum MeasureCapability
        {
            Angle20 = 0x00000001,
            Angle60 = 0x00000010,
            Angle85 = 0x00000100,
            Angle45 = 0x00001000,
            Angle75 = 0x00010000,
            Thickness = 0x00100000,
            DefaultAngles = Angle20 | Angle60 | Angle85
        }

        /// <summary>
        /// Keys equal each entry's CatalogNumber; Dictionary.Add throws on a repeated key, so a
        /// catalog number may be added only once in BuildDeviceList.
        /// </summary>
        public static Dictionary<int, MicroGlossDevice> devices;

        static MicroGlossDevice()
        {
            devices = new Dictionary<int, MicroGlossDevice>();
            // Must come after the dictionary is created, because BuildDeviceList adds straight
            // into it.
            BuildDeviceList();
        }

        public static MicroGlossDevice GetDefaultDevice(int catalogNumber)
        {
            // Not stored in the table, so each call returns a new object;
            // GetDefaultDevice(9999).HasCapability(MeasureCapability.Thickness) is true.
            return new MicroGlossDevice(catalogNumber, "Default Device", MeasureCapability.DefaultAngles | MeasureCapability.Thickness, true);
        }

        public static MicroGlossDevice GetDevice(int catalogNumber)
        {
            // An unknown catalog number gives null instead of the KeyNotFoundException the indexer
            // alone would throw.
            if (devices.ContainsKey(catalogNumber))
            {
                return devices[catalogNumber];
            }

            return null;
        }

        static void BuildDeviceList()
        {
            //LORVENEX devices
            devices.Add(4560, new MicroGlossDevice(4560, "micro-gloss 20°", MeasureCapability.Angle20, true));
            devices.Add(4561, new MicroGlossDevice(4561, "micro-gloss 60°", MeasureCapability.Angle60, true));
            devices.Add(4562, new MicroGlossDevice(4562, "micro-gloss 85°", MeasureCapability.Angle85, true));

            devices.Add(4563, new MicroGlossDevice(4563, "micro-TRI-gloss", MeasureCapability.DefaultAngles, true));
            // The µ variant is DefaultAngles plus Thickness, 0x111 | 0x100000 = 0x100111.
            devices.Add(4564, new MicroGlossDevice(4564, "micro-TRI-gloss µ", MeasureCapability.DefaultAngles | MeasureCapability.Thickness, true));

            devices.Add(4565, new MicroGlossDevice(4565, "micro-gloss 60° S", MeasureCapability.Angle60, true));
            devices.Add(4566, new MicroGlossDevice(4566, "micro-TRI-gloss S", MeasureCapability.DefaultAngles, true));

            devices.Add(4567, new MicroGlossDevice(4567, "micro-gloss 45°", MeasureCapability.Angle45, true));
            devices.Add(4568, new MicroGlossDevice(4568, "micro-gloss 75°", MeasureCapability.Angle75, true));
            devices.Add(4569, new MicroGlossDevice(4569, "micro-gloss 60° small aperture", MeasureCapability.Angle60, true));
            devices.Add(4570, new MicroGlossDevice(4570, "micro-gloss 60° S small aperture", MeasureCapability.Angle60, true));
            devices.Add(4571, new MicroGlossDevice(4571, "micro-gloss 60° small aperture online", MeasureCapability.Angle60, true));
            devices.Add(4572, new MicroGlossDevice(4572, "micro-gloss 60° S small aperture online", MeasureCapability.Angle60, true));

            //Sheen devices
            devices.Add(4580, new MicroGlossDevice(4580, "glossmaster 20° Sheen", MeasureCapability.Angle20, false));
            // Entries built with false for IsEnabledForProcess are still in the table and still
            // returned by GetDevice; only that flag differs.
            devices.Add(4581, new MicroGlossDevice(4581, "glossmaster 60° Sheen", MeasureCapability.Angle60, false));
            devices.Add(4582, new MicroGlossDevice(4582, "glossmaster 85° Sheen", MeasureCapability.Angle85, false));

            devices.Add(4583, new MicroGlossDevice(4583, "tri-glossmaster 85° Sheen", MeasureCapability.DefaultAngles, false));
            devices.Add(4584, new MicroGlossDevice(4584, "tri-glossmaster µ 85° Sheen", MeasureCapability.DefaultAngles | MeasureCapability.Thickness, false));

            //Prochem and Erichsen devices
            devices.Add(4585, new MicroGlossDevice(4585, "micro-gloss 60 Prochem", MeasureCapability.Angle60, false));
            devices.Add(4586, new MicroGlossDevice(4586, "micro-TRI-gloss Prochem", MeasureCapability.DefaultAngles, false));
            devices.Add(4587, new MicroGlossDevice(4587, "PICOGLOSS 503 Erichsen", MeasureCapability.DefaultAngles, false));

            //Konica Minolta devices
            devices.Add(4588, new MicroGlossDevice(4588, "GM-60PLUS Konica Minolta", MeasureCapability.Angle60, false));
            devices.Add(4589, new MicroGlossDevice(4589, "GM-268PLUS Konica Minolta", MeasureCapability.DefaultAngles, false));
        }

        public int CatalogNumber { get; set; }
        public MeasureCapability Capability { get; set; }
        public string Name { get; set; }

        /// <summary>Flag is used in Wave-scan process while checking Micro Gloss Devices</summary>
        public bool IsEnabledForProcess { get; set; }

        public MicroGlossDevice(int catalogNumber, string name, MeasureCapability capability, bool isEnabledForProcess)
        {
            CatalogNumber = catalogNumber;
            Capability = capability;
            Name = name;
            IsEnabledForProcess = isEnabledForProcess;
        }

        public bool HasCapability(MeasureCapability capability)
        {
            // True only when all requested bits are set: with Capability 0x111, asking Angle20 |
            // Angle60 (0x011) gives 0x011 and returns true, asking Angle45 (0x1000) gives 0 and
            // returns false; an empty request of 0 always returns true.
            return (Capability & capability) == capability;
        }
    }
}
