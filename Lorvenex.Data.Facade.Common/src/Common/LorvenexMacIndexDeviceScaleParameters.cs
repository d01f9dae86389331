/*
 * Creates one scale for each LorvenexMacIndex enum value, in ascending enum order with ids from
 * 17000, adds it to the caller's list, and records it in both directions of the map.
 * GetNameShortName supplies the names through an explicit switch, so each enum member needs a case
 * there. The lookup methods work only after AddAllLorvenexMacIndexScales has run on the same
 * instance; a second run on one instance throws on the first duplicate key. DeviceScaleParameter
 * does not override equality, so reverse lookups need the very instance created here, not an
 * equal-looking copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Keeps a two-way map between each LorvenexMacIndex value and the scale parameter created for
    /// it, so lookups work in both directions after AddAllLorvenexMacIndexScales has run.
    /// </summary>
    public class LorvenexMacIndexDeviceScaleParameters
    {
        private readonly Dictionary<LorvenexMacIndex, DeviceScaleParameter> indexDictionary;
        private readonly Dictionary<DeviceScaleParameter, LorvenexMacIndex> reverseIndexDictionary;

        public LorvenexMacIndexDeviceScaleParameters()
        {
            indexDictionary = new Dictionary<LorvenexMacIndex, DeviceScaleParameter>();
            reverseIndexDictionary = new Dictionary<DeviceScaleParameter, LorvenexMacIndex>();
        }

        internal void AddAllLorvenexMacIndexScales(List<DeviceScaleParameter> scales)
        {
            var id = 17000;

            // Sorting by enum value fixes the id order. A new member with a low value shifts the
            // id of every member after it.
            foreach (var scaleType in Enum.GetValues(typeof(LorvenexMacIndex)).OfType<LorvenexMacIndex>().OrderBy(i => i))
            {
                // Item1 is the long name and Item2 the short name.
                var names = GetNameShortName(scaleType);

                var parameter = new DeviceScaleParameter(id)
                {
                    ShortName = names.Item2,
                    LongName = names.Item1,
                    Value = ScaleMeasureValue.LorvenexMacIndex,
                    NeedsReference = false,
                };

                scales.Add(parameter);
                // Both dictionaries are filled together so each stays the exact inverse of the
                // other. Dictionary.Add throws on a key already present.
                indexDictionary.Add(scaleType, parameter);
                reverseIndexDictionary.Add(parameter, scaleType);
                id++;
            }
        }

        /// <summary>
        /// Returns (long, short). For example, MetamerismIndexD6510 gives ("MI D65/10", "MID6510"),
        /// and TS gives ("TS", "TS").
        /// </summary>
        private static Tuple<string, string> GetNameShortName(LorvenexMacIndex value)
        {
            string longName, shortName;

            switch (value)
            {
                case LorvenexMacIndex.APPTS:
                    shortName = nameof(LorvenexMacIndex.APPTS);
                    longName = shortName;
                    break;
                case LorvenexMacIndex.TSMax:
                    shortName = nameof(LorvenexMacIndex.TSMax);
                    longName = shortName;
                    break;
                case LorvenexMacIndex.TS:
                    shortName = nameof(LorvenexMacIndex.TS);
                    longName = shortName;
                    break;
                case LorvenexMacIndex.VCIMIPA:
                    shortName = nameof(LorvenexMacIndex.VCIMIPA);
                    longName = "VCI MIPA";
                    break;
                case LorvenexMacIndex.MetamerismIndexA2:
                    shortName = "MIA2";
                    longName = "MI A/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexA10:
                    shortName = "MIA10";
                    longName = "MI A/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexC2:
                    shortName = "MIC2";
                    longName = "MI C/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexC10:
                    shortName = "MIC10";
                    longName = "MI C/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexD502:
                    shortName = "MID502";
                    longName = "MI D50/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexD5010:
                    shortName = "MID5010";
                    longName = "MI D50/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexD652:
                    shortName = "MID652";
                    longName = "MI D65/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexD6510:
                    shortName = "MID6510";
                    longName = "MI D65/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexF22:
                    shortName = "MIF22";
                    longName = "MI F2/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexF210:
                    shortName = "MIF210";
                    longName = "MI F2/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexF72:
                    shortName = "MIF72";
                    longName = "MI F7/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexF710:
                    shortName = "MIF710";
                    longName = "MI F7/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexF112:
                    shortName = "MIF112";
                    longName = "MI F11/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexF1110:
                    shortName = "MIF1110";
                    longName = "MI F11/10";
                    break;
                case LorvenexMacIndex.MetamerismIndexF122:
                    shortName = "MIF122";
                    longName = "MI F12/2";
                    break;
                case LorvenexMacIndex.MetamerismIndexF1210:
                    shortName = "MIF1210";
                    longName = "MI F12/10";
                    break;

                default:
                    // A member without a case throws here. By then the scales for lower enum
                    // values are already in the list and in both dictionaries.
                    throw new ArgumentOutOfRangeException();
            }

            return new Tuple<string, string>(longName, shortName);
        }

        public DeviceScaleParameter GetScaleForIndex(LorvenexMacIndex scaleType)
        {
            // Throws KeyNotFoundException for an index that was never registered on this instance.
            return indexDictionary[scaleType];
        }

        public LorvenexMacIndex GetIndexForScale(DeviceScaleParameter parameter)
        {
            // Matches by reference, so only parameters created by this instance are found. Any
            // other throws KeyNotFoundException.
            return reverseIndexDictionary[parameter];
        }
    }
}
