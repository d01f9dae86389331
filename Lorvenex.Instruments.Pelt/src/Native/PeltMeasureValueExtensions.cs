using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;

namespace Lorvenex.Instruments.Pelt.Native
{
    /// <summary>
    /// The gauge's own data on a measure value: the caliper (marker) positions of its layers, the
    /// gain, the pulser's serial number and the calibration expiry date. Each is kept as an item of
    /// the measure value under its own id, after the measure value items from 75000 (NumberRange).
    /// </summary>
    public static class PeltMeasureValueExtensions
    {
        private const int IdPeltCalipers = 75100;
        private const int IdPeltGain = 75101;
        private const int IdPeltPulserSerialNumber = 75102;
        private const int IdPeltCalibrationExpirationDate = 75103;

        /// <summary>
        /// Replaces the caliper positions, in layer order.
        /// </summary>
        public static void SetPeltCalipers(this MeasureValue value, List<int> calipers)
        {
            value.Items.Remove(value.GetItem<DataValueInt32Collection>(IdPeltCalipers));
            var collection = new DataValueInt32Collection(IdPeltCalipers);
            foreach (var caliper in calipers)
            {
                collection.Items.Add(new DataValueInt32 { Value = caliper });
            }

            value.Items.Add(collection);
        }

        /// <summary>
        /// The caliper positions in layer order; none when the measure value has no calipers.
        /// </summary>
        public static IEnumerable<int> GetPeltCalipers(this MeasureValue value)
        {
            return value.GetItem<DataValueInt32Collection>(IdPeltCalipers)?.Items.Select(i => i.Value) ?? Enumerable.Empty<int>();
        }

        /// <summary>
        /// The caliper position of the layer at index, or null when there is none.
        /// </summary>
        public static int? GetPeltCaliper(this MeasureValue value, int index)
        {
            var calipers = value.GetPeltCalipers().ToList();
            return index >= 0 && index < calipers.Count ? calipers[index] : (int?)null;
        }

        public static void SetPeltGain(this MeasureValue value, int gain)
        {
            value.SetValueInt32(IdPeltGain, gain);
        }

        public static int? GetPeltGain(this MeasureValue value)
        {
            return value.GetValueInt32(IdPeltGain);
        }

        public static void SetPeltPulserSerialNumber(this MeasureValue value, string serialNumber)
        {
            value.SetValueString(IdPeltPulserSerialNumber, serialNumber);
        }

        public static string GetPeltPulserSerialNumber(this MeasureValue value)
        {
            return value.GetValueString(IdPeltPulserSerialNumber);
        }

        public static void SetPeltCalibrationExpirationDate(this MeasureValue value, DateTime expirationDate)
        {
            value.SetValueDateTime(IdPeltCalibrationExpirationDate, new DateTimeOffset(expirationDate.Date, TimeSpan.Zero));
        }

        public static DateTime? GetPeltCalibrationExpirationDate(this MeasureValue value)
        {
            return value.GetValueDateTime(IdPeltCalibrationExpirationDate)?.DateTime;
        }
    }
}
