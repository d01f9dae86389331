/*
 * Registers the seven built-in HazeGard scales with consecutive ids and maps any scale back to
 * transmittance, haze or clarity by its id alone. AddAllHazeGardScales fills a list the caller
 * owns, and GetType must be edited whenever that id sequence changes.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Common
{
    public class HazeGardDeviceScaleParameters
    {
        public enum HazeGardDeviceScaleType
        {
            Transmittance, Haze, Clarity, Unknown
        }

        /// <summary>
        /// Appends without checking for existing entries, so calling it twice on one list adds
        /// every id twice.
        /// </summary>
        internal void AddAllHazeGardScales(List<DeviceScaleParameter> mScal)
        {
            // GetType relies on these ids, 500–506, and on this exact order, so they must stay in
            // step.
            var id = 500;

            // id++ yields the current value and then advances, so ASTMCT gets 500, ASTMCH 501, and
            // Clarity 506; T scales land on even ids and H scales on odd ones.
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ASTMCT", LongName = "ASTM-C T", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ASTMCH", LongName = "ASTM-C H", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ASTMAT", LongName = "ASTM-A T", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ASTMAH", LongName = "ASTM-A H", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ISOT", LongName = "ISO T", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "ISOH", LongName = "ISO H", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
            mScal.Add(new DeviceScaleParameter(id++) { ShortName = "Clarity", LongName = "Clarity", NeedsReference = false, Value = ScaleMeasureValue.HazeGard });
        }

        /// <summary>
        /// Classifies by id only, so a scale with another id, including a user-defined one with id
        /// 0, gives Unknown. A null scale throws.
        /// </summary>
        public static HazeGardDeviceScaleType GetType(DeviceScaleParameter scale)
        {
            switch (scale.Id)
            {
                // The ASTM-C, ASTM-A and ISO transmittance scales are registered at 500, 502 and
                // 504.
                case 500:
                case 502:
                case 504:
                    return HazeGardDeviceScaleType.Transmittance;
                // Their haze partners follow each at the next id.
                case 501:
                case 503:
                case 505:
                    return HazeGardDeviceScaleType.Haze;
                case 506:
                    return HazeGardDeviceScaleType.Clarity;
            }

            return HazeGardDeviceScaleType.Unknown;
        }
    }
}
