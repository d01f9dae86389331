/*
 * Returns the nested measure value stored under item id 6661, 6662 or 6663 for illumination id 1,
 * 2 or 3; any other id throws ArgumentOutOfRangeException.
 */
using System;

namespace Lorvenex.Data
{
    public static class MultipelIllObsMeasureValueHelper
    {
        public static MeasureValue GetMeasureValueForIllObs(this MeasureValue measurement, int illuminationId)
        {
            switch (illuminationId)
            {
                case 1:
                    return measurement.GetItem<MeasureValue>(6661);
                case 2:
                    return measurement.GetItem<MeasureValue>(6662);
                case 3:
                    return measurement.GetItem<MeasureValue>(6663);
                default:
                    throw new ArgumentOutOfRangeException(nameof(illuminationId));
            }
        }
    }
}
