/*
 * Static registry of the component types. The static constructor creates every instance before any
 * member is read. All gathers them through EnumOperations.GetEnumItems on first use and caches the
 * array. Lookups search All by id or by case-insensitive name, and the three group properties
 * return cached, fixed subsets built from the same instances. Every cache is filled without a lock
 * and then handed out as a shared array.
 */
using System;
using System.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.Hardware
{
    public class ComponentTypes
    {
        public static ComponentType Bootloader { get; private set; }

        public static ComponentType MainApp { get; private set; }

        public static ComponentType Font { get; private set; }

        public static ComponentType Language { get; private set; }

        public static ComponentType Logo { get; private set; }

        public static ComponentType Icon { get; private set; }

        public static ComponentType FPGA { get; private set; }

        public static ComponentType CalibrationData { get; private set; }

        public static ComponentType ConfigData { get; private set; }

        public static ComponentType PlainFile { get; private set; }

        public static ComponentType Package { get; private set; }

        public static ComponentType Unknown { get; private set; }

        static ComponentTypes()
        {
            Bootloader = new ComponentType(0, "BOOTLOADER");
            MainApp = new ComponentType(1, "APPLICATION");
            Font = new ComponentType(2, "FONT");
            Language = new ComponentType(3, "LANGUAGE");
            Logo = new ComponentType(4, "LOGO");
            Icon = new ComponentType(5, "ICONS");
            FPGA = new ComponentType(6, "FPGA");
            CalibrationData = new ComponentType(7, "CALIBRATION DATA");
            ConfigData = new ComponentType(8, "CONFIGURATION DATA");
            PlainFile = new ComponentType(9, "PLAIN FILE");
            // Ids are not contiguous: 10 to 19 are unused and Unknown is 99. Entries must
            // therefore be found by id and not by position in All.
            Package = new ComponentType(20, "PACKAGE");
            Unknown = new ComponentType(99, "UNKNOWN");
        }

        /// <summary>
        /// Returns null for an id with no entry, such as 10.
        /// </summary>
        public static ComponentType GetComponentType(uint id)
        {
            return All.FirstOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Compares against the Name text, ignoring case under the invariant culture. "application"
        /// finds MainApp, while the property name "MainApp" finds nothing and returns null.
        /// </summary>
        public static ComponentType GetComponentType(string name)
        {
            return All.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Every caller gets the same cached array, so writing into it would change what all later
        /// callers see.
        /// </summary>
        public static ComponentType[] All
        {
            get
            {
                if (componentTypes == null)
                {
                    componentTypes = EnumOperations.GetEnumItems<ComponentTypes, ComponentType>().ToArray();
                }
                return componentTypes;
            }
        }
        private static ComponentType[] componentTypes;

        /// <summary>
        /// The three group arrays are independent of All and are filled on first read; they hold
        /// references to the same instances that All holds.
        /// </summary>
        public static ComponentType[] FirmwareComponents
        {
            get
            {
                if (firmwareComponents == null)
                {
                    // Safe to read here, because the static constructor has already assigned these
                    // properties before any static member runs.
                    firmwareComponents = new[]
                    {
                        Bootloader, MainApp
                    };
                }
                return firmwareComponents;
            }
        }
        private static ComponentType[] firmwareComponents;

        public static ComponentType[] GuiComponents
        {
            get
            {
                if (guiComponents == null)
                {
                    guiComponents = new[]
                    {
                        Font, Language, Logo, Icon
                    };
                }
                return guiComponents;
            }
        }
        private static ComponentType[] guiComponents;

        public static ComponentType[] ConfigCalibrationComponents
        {
            get
            {
                if (configCalibrationComponents == null)
                {
                    configCalibrationComponents = new[]
                    {
                        CalibrationData, ConfigData
                    };
                }
                return configCalibrationComponents;
            }
        }
        private static ComponentType[] configCalibrationComponents;
    }
}
