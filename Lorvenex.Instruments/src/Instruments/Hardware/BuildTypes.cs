/*
 * Static registry of the build types. The static constructor creates four fixed instances with ids
 * 0, 1, 2 and 99. All collects them once through EnumOperations.GetEnumItems and caches the array,
 * and GetBuildType searches that array.
 */
using System.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.Hardware
{
    public class BuildTypes
    {
        private static BuildType[] buildTypes;

        public static BuildType OfficialRelease { get; private set; }

        public static BuildType TestRelease { get; private set; }

        public static BuildType SkipVerification { get; private set; }

        public static BuildType NotApplicable { get; private set; }

        static BuildTypes()
        {
            OfficialRelease = new BuildType(0, "Customer Build");
            TestRelease = new BuildType(1, "Developer Build");
            SkipVerification = new BuildType(2, "Skip verification");
            NotApplicable = new BuildType(99, "Not applicable");
        }

        public static BuildType GetBuildType(uint id)
        {
            // FirstOrDefault yields null when no entry in All has the id, so callers must handle a
            // missing build type.
            return All.FirstOrDefault(f => f.Id == id);
        }

        public static BuildType[] All
        {
            get
            {
                // Not locked, so two threads reading for the first time may each build the array;
                // the last write wins.
                if (buildTypes == null)
                {
                    buildTypes = EnumOperations.GetEnumItems<BuildTypes, BuildType>().ToArray();
                }
                return buildTypes;
            }
        }
    }
}
