/*
 * Describes one scale a device reports: names, unit, angle, measure value and method, plus
 * optional group items that act as per-angle children. The id constructors take Description from a
 * resource keyed by id, the string constructor takes it directly, and all of them set the same
 * defaults. User-defined scales are created on demand and cached by name in a static concurrent
 * dictionary, so repeated lookups of one name return the same instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Common
{
    public class DeviceScaleParameter
    {
        /// <summary>
        /// Shared by all threads and never cleared, so every distinct name passed to GetUserDefined
        /// stays cached for the life of the process.
        /// </summary>
        private static readonly ConcurrentDictionary<string, DeviceScaleParameter> userDefinedParameterDictionary;

        static DeviceScaleParameter()
        {
            userDefinedParameterDictionary = new ConcurrentDictionary<string, DeviceScaleParameter>();
        }

        public DeviceScaleParameter(string description)
        {
            Description = description;
            Angle = ScaleAngle.Unkown;
            Value = ScaleMeasureValue.Unknown;
            Method = MeasureMethod.Unknown;
            SolidColorMethod = SolidColorMeasureMethod.Unknown;
            GroupItems = new List<DeviceScaleParameter>();
            IsToleranceOne = false;
            IsSpectrumScale = false;
            TypName = typeof(float);
            ShortName = string.Empty;
        }

        public DeviceScaleParameter(int id)
        {
            Id = id;
            // For id 3300 the key is "DeviceScaleParameter_3300". A key with no resource gives a
            // null Description.
            Description = Properties.PhysicalDeviceDictionaryResources.ResourceManager.
                GetString($"DeviceScaleParameter_{id}");
            Angle = ScaleAngle.Unkown;
            Value = ScaleMeasureValue.Unknown;
            Method = MeasureMethod.Unknown;
            SolidColorMethod = SolidColorMeasureMethod.Unknown;
            GroupItems = new List<DeviceScaleParameter>();
            IsToleranceOne = false;
            IsSpectrumScale = false;
            TypName = typeof(float);
            ShortName = string.Empty;
        }

        /// <summary>
        /// A null params array leaves GroupItems as the empty list from this(id).
        /// </summary>
        public DeviceScaleParameter(int id, params DeviceScaleParameter[] groupItems) : this(id)
        {
            if (groupItems != null)
                GroupItems.AddRange(groupItems);
        }

        public string Description { get; }
        public Type TypName { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Read-only alias of ShortName.
        /// </summary>
        public string Name => ShortName;
        public string PropName { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
        public string Unit { get; set; }
        public List<DeviceScaleParameter> GroupItems { get; set; }

        public DeviceScaleParameter GetGroupItem(ScaleAngle angle)
        {
            // Returns the first child with that angle, or null if none matches.
            return GroupItems.FirstOrDefault(g => g.Angle == angle);
        }

        public bool IsGroupScale => GroupItems.Count > 0;

        public MeasureMethod Method { get; set; }
        public SolidColorMeasureMethod SolidColorMethod { get; set; }
        public ScaleAngle Angle { get; set; }
        public ScaleMeasureValue Value { get; set; }

        public bool IsToleranceOne { get; set; }

        public bool IsSpectrumScale { get; set; }

        public bool NeedsReference { get; set; }

        public static DeviceScaleParameter GetUserDefined(string name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            // Every user-defined scale has id 0, so only the name tells them apart. Under
            // contention, GetOrAdd may run the factory more than once, but only one instance is
            // stored and returned.
            return userDefinedParameterDictionary.GetOrAdd(name, n => new DeviceScaleParameter(0)
            {
                ShortName = n,
                LongName = n,
                Value = ScaleMeasureValue.UserDefined
            });
        }

        public override string ToString()
        {
            // Null unless LongName was set after construction.
            return LongName;
        }
    }
}
