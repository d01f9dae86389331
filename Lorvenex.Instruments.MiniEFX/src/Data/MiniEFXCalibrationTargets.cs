/*
 * Holds four calibration targets as static instances that the static constructor creates. Two
 * lists expose them: a full list, and a basic list without Effect. Each list is built on first
 * read and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
    public class MiniEFXCalibrationTargets
    {
        private static IEnumerable<CalibrationTarget> targets;
        private static IEnumerable<CalibrationTarget> targetsBasic;

        public static CalibrationTarget All { get; private set; }
        public static CalibrationTarget Effect { get; private set; }
        public static CalibrationTarget Color { get; private set; }
        public static CalibrationTarget Pins { get; private set; }

        /// <summary>
        /// Built on first read with EnumOperations.GetEnumItems over this class, then stored as a
        /// List that later reads reuse.
        /// </summary>
        public static IEnumerable<CalibrationTarget> Targets
        {
            get
            {
                if (targets == null)
                    targets = EnumOperations.GetEnumItems<MiniEFXCalibrationTargets, CalibrationTarget>().ToList();
                return targets;
            }
        }

        /// <summary>
        /// Reads Targets first, removes the Effect instance, and caches the result.
        /// </summary>
        public static IEnumerable<CalibrationTarget> TargetsBasic
        {
            get
            {
                if (targetsBasic == null)
                    targetsBasic = Targets.Where(c => c != Effect).ToList();
                return targetsBasic;
            }
        }

        /// <summary>
        /// Runs before any static member is used, so Effect is already set when TargetsBasic
        /// filters on it.
        /// </summary>
        static MiniEFXCalibrationTargets()
        {
            All = new CalibrationTarget("All");
            Effect = new CalibrationTarget("Effect");
            Color = new CalibrationTarget("Color");
            Pins = new CalibrationTarget("Pins");
        }
    }
}
