/*
 * Static registry of instrument families. The static constructor creates the built-in families,
 * ids 0 to 31 and 255, and clears the cache whenever an assembly loads. All concatenates the
 * built-ins with families from provider classes and caches the result. Every lookup, including
 * subfamily lookups and the classic and common-settings checks, goes through All by id. The
 * null-accepting overloads return null or false instead of throwing, except IsClassicInstrument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.Hardware
{
    public class FamilyTypes
    {
        /// <summary>
        /// Holds built-in and provided families together. Set to null by the AssemblyLoad handler,
        /// so it can be rebuilt at any time.
        /// </summary>
        private static FamilyType[] families;
        
        public static FamilyType Computer { get; private set; }

        public static FamilyType ColorGuide_45_0 { get; private set; }

        public static FamilyType MicroFamily { get; private set; }

        public static FamilyType ColorGuideSphere { get; private set; }

        public static FamilyType WaveScan { get; private set; }

        public static FamilyType TempGard { get; private set; }

        public static FamilyType HazeGardDual { get; private set; }

        public static FamilyType MultiangleAcquireRx { get; private set; }

        public static FamilyType MicroFamilyNew { get; private set; }

        public static FamilyType MicroWaveScan { get; private set; }

        public static FamilyType SpectroGuide { get; private set; }

        public static FamilyType WaveScanDual { get; private set; }

        public static FamilyType LorvenexMacAM6I { get; private set; }

        public static FamilyType CloudRunner { get; private set; }

        public static FamilyType Automatchic_3 { get; private set; }

        public static FamilyType PriririoMultiangle { get; private set; }

        public static FamilyType RALLETECMultiangle { get; private set; }

        public static FamilyType MicroFamily_USB { get; private set; }

        public static FamilyType Acquire_II { get; private set; }

        public static FamilyType AcquireMac { get; private set; }

        public static FamilyType LorvenexTriColor { get; private set; }

        public static FamilyType GonioTalrifen { get; private set; }

        public static FamilyType AutomatchicVision { get; private set; }

        public static FamilyType HazeGard_I { get; private set; }

        public static MiniEFXFamilyType MiniEFX { get; private set; }

        public static FamilyType Spectro2Guide { get; private set; }

        public static FamilyType Spectro2Profiler { get; private set; }

        public static FamilyType MicroTriColor { get; private set; }

        public static FamilyType Unknown { get; private set; }

        public static FamilyType EconomyGeneric { get; private set; }

        public static FamilyType EconomyIxriza { get; private set; }

        public static FamilyType WaveScan3 { get; private set; }

        static FamilyTypes()
        {
            // The text is made by decoding one byte with Encoding.Default, so it depends on the
            // process's default encoding. It is appended to subfamily 4 of two families.
            var unitMicro = Encoding.Default.GetString(new byte[] { 181 });
            Computer = new FamilyType(0, "Computer");
            // Families are created with their subfamily lists; families given none, such as
            // Temp-Gard, get an empty list.
            ColorGuide_45_0 = new FamilyType(1, "Color-Guide 45/0",
                new SubfamilyType(0, "11mm area"),
                new SubfamilyType(1, "20mm area"),
                new SubfamilyType(2, "4mm area")
                );
            MicroFamily = new FamilyType(2, "Micro Family",
                new SubfamilyType(0, "Micro-Haze Plus"),
                new SubfamilyType(1, "Micro-Metallic Fe"),
                new SubfamilyType(2, "Micro-Metallic nFe"),
                new SubfamilyType(3, "Micro-TRI Gloss")
                );
            ColorGuideSphere = new FamilyType(3, "Color-Guide 45/0 Sphere",
                new SubfamilyType(0, "Specular Gloss Included"),
                new SubfamilyType(1, "Specular Gloss Excluded"),
                new SubfamilyType(2, "Specular Gloss Included, Gloss 60°")
                );
            WaveScan = new FamilyType(4, "Wave-Scan Family",
                new SubfamilyType(0, "Wave-Scan T"),
                new SubfamilyType(1, "Wave-Scan DOI")
                );
            TempGard = new FamilyType(5, "Temp-Gard");
            HazeGardDual = new FamilyType(6, "Haze-Gard Dual");
            MultiangleAcquireRx = new FamilyType(7, "Multiangel/AquireRx");
            MicroFamilyNew = new FamilyType(8, "Micro Family NEW",
                new SubfamilyType(0, "Micro-Gloss 20°"),
                new SubfamilyType(1, "Micro-Gloss 60°"),
                new SubfamilyType(2, "Micro-Gloss 85°"),
                new SubfamilyType(3, "Micro-TRI-Gloss"),
                new SubfamilyType(4, "Micro-TRI-Gloss " + unitMicro),
                new SubfamilyType(5, "Micro-Gloss 45°"),
                new SubfamilyType(6, "Micro-Gloss 75°")
                );
            MicroWaveScan = new FamilyType(9, "Micro Wave-Scan");
            SpectroGuide = new FamilyType(10, "Spectro-Guide",
                new SubfamilyType(0, "45/0x0"),
                new SubfamilyType(1, "Sphere"),
                new SubfamilyType(2, "45/0 Gloss Excluded"),
                new SubfamilyType(3, "Sphere Gloss Exluded")
                );
            WaveScanDual = new FamilyType(11, "Wave-Scan Dual");
            LorvenexMacAM6I = new FamilyType(12, "LORVENEX-Mac/AM6i",
                new SubfamilyType(0, "LORVENEX - Mac / AM6i(B / W Display)"),
                new SubfamilyType(1, "LORVENEX-Mac I (Color Display)")
                );
            CloudRunner = new FamilyType(13, "Cloudrunner");
            Automatchic_3 = new FamilyType(14, "Automatchic 3");
            PriririoMultiangle = new FamilyType(15, "Priririo Multiangle");
            RALLETECMultiangle = new FamilyType(16, "RALLETEC Multiangle");
            MicroFamily_USB = new FamilyType(17, "Micro Family USB",
                new SubfamilyType(0, "Micro-Gloss 20°"),
                new SubfamilyType(1, "Micro-Gloss 60°"),
                new SubfamilyType(2, "Micro-Gloss 85°"),
                new SubfamilyType(3, "Micro-TRI-Gloss"),
                new SubfamilyType(4, "Micro-TRI-Gloss " + unitMicro)
                );
            Acquire_II = new FamilyType(18, "Aquire II");
            AcquireMac = new FamilyType(19, "AquireMAC");
            LorvenexTriColor = new FamilyType(20, "LORVENEX-Tri Color");
            GonioTalrifen = new FamilyType(21, "Gonio (Talrifen)");
            // Ids 22 and 24 come from subclasses that fix their own id, name and static subfamily
            // instances.
            AutomatchicVision = new AutomatchicVisionFamilyType();
            HazeGard_I = new FamilyType(23, "haze-gard i");
            MiniEFX = new MiniEFXFamilyType();
            Spectro2Guide = new FamilyType(25, "Spectro2Guide");
            Spectro2Profiler = new FamilyType(26, "Spectro2Profiler");
            MicroTriColor = new FamilyType(27, "MicroTriColor");
            // Id 28 (PELT) comes from a family type provider. Unknown uses 255, outside the range of real families.
            EconomyGeneric = new FamilyType(29, "Economy Generic");
            WaveScan3 = new FamilyType(30, "WaveScan3");
            EconomyIxriza = new FamilyType(31, "Economy Ixriza");
            Unknown = new FamilyType(255, "Unknown");
            // A newly loaded assembly may hold a family type provider, so the cache is rebuilt.
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => families = null;
        }

        /// <summary>
        /// Families of every FamilyTypeProviderAttribute class in the loaded assemblies that
        /// reference this one, such as family 28 (PELT) of the Pelt instruments.
        /// </summary>
        private static IEnumerable<FamilyType> GetProvidedFamilies()
        {
            var self = typeof(FamilyType).Assembly.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == self))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(IFamilyTypeProvider).IsAssignableFrom(t) && t.IsDefined(typeof(FamilyTypeProviderAttribute), false))
                .SelectMany(t => ((IFamilyTypeProvider)Activator.CreateInstance(t)).GetFamilyTypes())
                .ToList();
        }

        public static FamilyType GetFamily(uint id)
        {
            // Returns null for an id with no family. Built-ins come first in All, so if a provider
            // reuses a built-in id, the built-in wins.
            return All.FirstOrDefault(f => f.Id == id);
        }

        public static FamilyType GetFamily(InstrumentInfo info)
        {
            if (info == null) { return null; }
            return GetFamily((uint)info.FamilyType);
        }

        public static FamilyType GetFamily(InstrumentEntry entry)
        {
            if (entry == null) { return null; }
            return GetFamily(entry.InstrumentInfo);
        }

        public static SubfamilyType GetSubfamily(InstrumentEntry entry)
        {
            if (entry == null) { return null; }
            return GetSubfamily(entry.InstrumentInfo);
        }

        public static SubfamilyType GetSubfamily(InstrumentInfo info)
        {
            if (info == null) { return null; }
            // Null when the family is unknown or lacks the subfamily. For example, any subfamily
            // id under Temp-Gard (5) gives null, because it has none.
            return GetFamily(info)?.GetSubfamily((uint)info.SubfamilyType);
        }

        public static SubfamilyType GetSubfamily(uint familyId, uint subFamilyId)
        {
            var family = GetFamily(familyId);
            return family?.GetSubfamily(subFamilyId);
        }

        /// <summary>
        /// Unlike the overloads above, a null entry is passed to Guard.ThrowArgumentNullException
        /// instead of producing null or false. An unknown family gives false; Spectro-Guide (10)
        /// gives true and MiniEFX (24) gives false.
        /// </summary>
        public static bool IsClassicInstrument(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            var family = GetFamily(entry);

            if (family == null)
                return false;

            return family.Id < AutomatchicVision.Id;
        }

        public static bool SupportsCommonSettings(InstrumentEntry entry)
        {
            return SupportsCommonSettings(entry?.InstrumentInfo);
        }

        /// <summary>
        /// Checks run in this order: no info or no family gives false; id 26 or above gives true
        /// whatever the firmware; below 22 gives false; 25 and 23 need firmware above a threshold;
        /// 22 and 24 give true. Ids 28 to 31 and Unknown (255) fall in the first true branch.
        /// </summary>
        public static bool SupportsCommonSettings(InstrumentInfo info)
        {
            if (info == null) { return false; }

            var fw = info.FirmwareVersion;
            var fwVersion = fw != null ? new Version(fw.Major, fw.Minor, fw.Build) : null;

            var family = FamilyTypes.GetFamily(info);
            if (family == null) { return false; }

            if (family.Id >= FamilyTypes.Spectro2Profiler.Id)
            {
                return true;
            }

            if (family.Id < FamilyTypes.AutomatchicVision.Id)
            {
                return false;
            }

            if (family.Id == FamilyTypes.Spectro2Guide.Id)
            {
                // Spectro2Guide with firmware 2.0.0 gives false, and with 2.0.1 gives true;
                // missing firmware counts as too old.
                if (fwVersion == null || fwVersion <= new Version("2.0.0"))
                {
                    return false;
                }
            }
            if (family.Id == FamilyTypes.HazeGard_I.Id)
            {
                // Haze-gard i needs at least 2.0.4; 2.0.3 and missing firmware give false.
                if (fwVersion == null || fwVersion <= new Version("2.0.3"))
                {
                    return false;
                }
            }
            return true;
        }

        public static FamilyType[] All
        {
            get
            {
                // Lazily cached without a lock, like the other registries.
                // Read once, because an assembly load on another thread may clear the field.
                var result = families;
                if (result == null)
                {
                    // Built-ins come before provided families, which sets the order of lookups and
                    // of the array.
                    families = result = EnumOperations.GetEnumItems<FamilyTypes, FamilyType>().Concat(GetProvidedFamilies()).ToArray();
                }
                return result;
            }
        }

    }

    /// <summary>
    /// Family 24, with subfamily instances held in static properties. GetSubfamily returns these
    /// same objects, so callers can compare against MiniEFXFamilyType.MiniEFX directly.
    /// </summary>
    public class MiniEFXFamilyType : FamilyType
    {
        public static SubfamilyType MiniEFX { get; private set; } = new SubfamilyType(0, "QuantumEFX");
        /// <summary>
        /// MiniRX
        /// </summary>
        public static SubfamilyType MiniEFXBasic { get; private set; } = new SubfamilyType(1, "MiniRX");

        /// <summary>
        /// The static initializers run before this constructor reads them, so the base receives
        /// non-null subfamilies.
        /// </summary>
        public MiniEFXFamilyType()
            : base(24, "MiniEFX", MiniEFX, MiniEFXBasic)
        { }
    }

    /// <summary>
    /// Family 22, the boundary that IsClassicInstrument and SupportsCommonSettings compare against.
    /// Its AMV and DEKO subfamilies are shared static instances.
    /// </summary>
    public class AutomatchicVisionFamilyType : FamilyType
    {
        public static SubfamilyType AMV { get; private set; } = new SubfamilyType(0, "AMV");
        public static SubfamilyType DEKO { get; private set; } = new SubfamilyType(1, "DEKO");

        public AutomatchicVisionFamilyType()
            : base(22, "Automatchic Vision", AMV, DEKO)
        {
        }
    }
}
