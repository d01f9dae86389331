/*
 * Defines a singleton UserType whose eleven values are the statistic display choices, each tied to
 * a GlossUnitStatisticType member. The static field initializer builds the instance and its empty
 * default lists. The static constructor then creates the values, registers all of them in Values
 * and fills the five default lists from that same set of objects. Because the values are static
 * properties shared with the one instance, every list holds the same object references.
 */
using System.Collections.Generic;
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class StatisticEnum : UserType
    {
        #region Public Static Propertys

        public static StatisticEnum Instance { get { return instance; } }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance, and
        /// the lists its private constructor creates, exist by the time the values below are built
        /// and added.
        /// </summary>
        private static readonly StatisticEnum instance = new StatisticEnum();

        public static UserTypeValue Off { get; private set; }
        public static UserTypeValue Average { get; private set; }
        public static UserTypeValue AverageRange { get; private set; }
        public static UserTypeValue AverageStdDev { get; private set; }
        public static UserTypeValue AverageStdError { get; private set; }
        public static UserTypeValue Range { get; private set; }
        public static UserTypeValue StdDev { get; private set; }
        public static UserTypeValue StdError { get; private set; }
        public static UserTypeValue Min { get; private set; }
        public static UserTypeValue Max { get; private set; }
        public static UserTypeValue Value { get; private set; }

        /// <summary>
        /// Named subsets of the values, filled once by the static constructor; the getters hand out
        /// the lists themselves, not copies.
        /// </summary>
        public List<UserTypeValue> StandardDefaultValues { get; private set; }
        public List<UserTypeValue> StandardWaveScanDefaultValues { get; private set; }
        public List<UserTypeValue> StandardSpectroGuideDefaultValues { get; private set; }
        public List<UserTypeValue> StandardWaveScan3DefaultValues { get; private set; }
        public List<UserTypeValue> StandardSpectro2ProfilerDefaultValues { get; private set; }
        #endregion

        static StatisticEnum()
        {
            // Ids follow creation order: Off gets 1, Average 2, AverageRange 3, through Max 10 and
            // Value 11, so inserting a value in the middle shifts every later id. The last
            // argument casts the matching GlossUnitStatisticType member to int, with Value paired
            // to DIRECT.
            int ii = 1;

            Off = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumOff, "off*", (int)GlossUnitStatisticType.OFF);
            Average = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumAverage, "average", (int)GlossUnitStatisticType.AVERAGE);
            AverageRange = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumAverageRange, "average/range", (int)GlossUnitStatisticType.AVERAGE_RANGE);
            AverageStdDev = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumAverageStdDev, "average/std.dev.", (int)GlossUnitStatisticType.AVERAGE_STDDEV);
            AverageStdError = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumAverageStdError, "average/std.error", (int)GlossUnitStatisticType.AVERAGE_STDERROR);
            Range = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumRange, "range", (int)GlossUnitStatisticType.RANGE);
            StdDev = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumStdDev, "std.dev.", (int)GlossUnitStatisticType.STDDEV);
            StdError = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumStdError, "std.error", (int)GlossUnitStatisticType.STDERROR);
            Min = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumMin, "min", (int)GlossUnitStatisticType.MIN);
            Max = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumMax, "max", (int)GlossUnitStatisticType.MAX);
            Value = new UserTypeValue(instance, ii++, Lorvenex.Properties.Resources.CaptionStatisticEnumValue, "value", (int)GlossUnitStatisticType.DIRECT);

            // Values receives all eleven in the same order as their ids.
            instance.Values.Add(Off);
            instance.Values.Add(Average);
            instance.Values.Add(AverageRange);
            instance.Values.Add(AverageStdDev);
            instance.Values.Add(AverageStdError);
            instance.Values.Add(Range);
            instance.Values.Add(StdDev);
            instance.Values.Add(StdError);
            instance.Values.Add(Min);
            instance.Values.Add(Max);
            instance.Values.Add(Value);

            // StandardDefaultValues holds only Average, the same value Default returns; the wave
            // scan list below adds the three Average combinations.
            instance.StandardDefaultValues.Add(Average);

            instance.StandardWaveScanDefaultValues.Add(Average);
            instance.StandardWaveScanDefaultValues.Add(AverageRange);
            instance.StandardWaveScanDefaultValues.Add(AverageStdDev);
            instance.StandardWaveScanDefaultValues.Add(AverageStdError);

            // The SpectroGuide and WaveScan3 lists hold the same seven values in the same order
            // (Off, Average, Min, Max, Value, StdDev, Range), but they are separate lists.
            instance.StandardSpectroGuideDefaultValues.Add(Off);
            instance.StandardSpectroGuideDefaultValues.Add(Average);
            instance.StandardSpectroGuideDefaultValues.Add(Min);
            instance.StandardSpectroGuideDefaultValues.Add(Max);
            instance.StandardSpectroGuideDefaultValues.Add(Value);
            instance.StandardSpectroGuideDefaultValues.Add(StdDev);
            instance.StandardSpectroGuideDefaultValues.Add(Range);

            instance.StandardWaveScan3DefaultValues.Add(Off);
            instance.StandardWaveScan3DefaultValues.Add(Average);
            instance.StandardWaveScan3DefaultValues.Add(Min);
            instance.StandardWaveScan3DefaultValues.Add(Max);
            instance.StandardWaveScan3DefaultValues.Add(Value);
            instance.StandardWaveScan3DefaultValues.Add(StdDev);
            instance.StandardWaveScan3DefaultValues.Add(Range);

            // AddRange copies the current seven entries into a separate list, so it must run after
            // the SpectroGuide list is filled; later changes to either list do not reach the
            // other.
            instance.StandardSpectro2ProfilerDefaultValues.AddRange(instance.StandardSpectroGuideDefaultValues);
        }


        /// <summary>
        /// Runs once, from the field initializer, and creates the five default lists empty so the
        /// static constructor can add to them.
        /// </summary>
        private StatisticEnum()
            : base(1, Lorvenex.Properties.Resources.CaptionStatisticEnumCaption, "Statistic Display")
        {
            StandardDefaultValues = new List<UserTypeValue>();
            StandardWaveScanDefaultValues = new List<UserTypeValue>();
            StandardSpectroGuideDefaultValues = new List<UserTypeValue>();
            StandardSpectro2ProfilerDefaultValues = new List<UserTypeValue>();
            StandardWaveScan3DefaultValues = new List<UserTypeValue>();
        }

        /// <summary>
        /// Returns Average, id 2, rather than the first registered value, Off.
        /// </summary>
        public override UserTypeValue Default
        {
            get
            {
                return Average;
            }
        }
    }
}
