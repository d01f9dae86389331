/*
 * Orders device scales for display, either directly or by identifier through the injected
 * IPhysicalDeviceDictionary. Scales are ranked first by measurement angle, then by measure value
 * with absolute and delta kinds sharing a rank, and SpectroGuide index scales among themselves by
 * their index's numeric value. Null scales sort before all others.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Data.Common {
    public class SpectroGuideDisplayScaleComparer : IComparer<DeviceScaleParameter>, IComparer<int> {
        private readonly IPhysicalDeviceDictionary physicalDeviceDictionary;

        public SpectroGuideDisplayScaleComparer(IPhysicalDeviceDictionary physicalDeviceDictionary) {
            this.physicalDeviceDictionary = physicalDeviceDictionary;
        }

        /// <summary>
        /// Example: dE* at D8Spex sorts after every D8Spin scale because angle rank 1 follows 0;
        /// within one angle, dE* (rank 0) precedes L* and dL* (both rank 1), which compare equal to
        /// each other.
        /// </summary>
        public int Compare(DeviceScaleParameter x, DeviceScaleParameter y) {
            if (x == null && y == null) {
                return 0;
            }
            if (x == null) {
                return -1;
            }
            if (y == null) {
                return 1;
            }
            var comparison = this.GetIndex(x.Angle) - this.GetIndex(y.Angle);
            if (comparison != 0) {
                return comparison;
            }
            comparison = this.GetIndex(x.Value) - this.GetIndex(y.Value);
            if (comparison != 0) {
                return comparison;
            }
            // Rank 11 belongs only to SpectroGuide, so reaching here with that value means both
            // scales are index scales; any other tie returns 0 and imposes no further order.
            if (x.Value == ScaleMeasureValue.SpectroGuide) {
                return comparison = this.GetIndex(x) - this.GetIndex(y);
            }
            return 0;
        }

        /// <summary>
        /// Requires a scale the dictionary knows as an index scale; if
        /// GetSpectroGuideIndexForParameter returns null, reading Value throws
        /// InvalidOperationException.
        /// </summary>
        public int GetIndex(DeviceScaleParameter x) {
            return (int)this.physicalDeviceDictionary.GetSpectroGuideIndexForParameter(x).Value;
        }

        /// <summary>
        /// Unknown angles rank 9, after all nine listed ones, instead of throwing.
        /// </summary>
        public int GetIndex(ScaleAngle angle) {
            switch (angle) {
                case ScaleAngle.D8Spin:
                    return 0;
                case ScaleAngle.D8Spex:
                    return 1;
                case ScaleAngle.Dir45To0:
                    return 2;
                case ScaleAngle.D8SpinZero:
                    return 3;
                case ScaleAngle.D8SpexZero:
                    return 4;
                case ScaleAngle.Dir45To0Zero:
                    return 5;
                case ScaleAngle.D8SpinFl:
                    return 6;
                case ScaleAngle.D8SpexFl:
                    return 7;
                case ScaleAngle.Dir45To0Fl:
                    return 8;
                default:
                    return 9;
            }
        }

        /// <summary>
        /// Absolute and delta variants share a rank so they sort side by side, with x and y ranked
        /// before X, Y and Z. Values not listed throw ArgumentOutOfRangeException, which makes
        /// Compare throw as well.
        /// </summary>
        public int GetIndex(ScaleMeasureValue scale) {
            switch (scale) {
                case ScaleMeasureValue.DE:
                    return 0;
                case ScaleMeasureValue.DL:
                case ScaleMeasureValue.L:
                    return 1;
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.A:
                    return 2;
                case ScaleMeasureValue.DB:
                case ScaleMeasureValue.B:
                    return 3;
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.C:
                    return 4;
                case ScaleMeasureValue.DH:
                case ScaleMeasureValue.H:
                    return 5;
                case ScaleMeasureValue.x:
                case ScaleMeasureValue.Dx:
                    return 6;
                case ScaleMeasureValue.y:
                case ScaleMeasureValue.Dy:
                    return 7;
                case ScaleMeasureValue.X:
                case ScaleMeasureValue.DX:
                    return 8;
                case ScaleMeasureValue.Y:
                case ScaleMeasureValue.DY:
                    return 9;
                case ScaleMeasureValue.Z:
                case ScaleMeasureValue.DZ:
                    return 10;
                case ScaleMeasureValue.SpectroGuide:
                    return 11;
                case ScaleMeasureValue.MicroGloss:
                    return 12;
                case ScaleMeasureValue.UserDefined:
                    return 13;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scale), scale, null);
            }
        }

        /// <summary>
        /// Resolves both identifiers through the dictionary before comparing; if a lookup yields
        /// null, the null ordering of the scale overload applies.
        /// </summary>
        public int Compare(int x, int y) {
            return this.Compare(this.physicalDeviceDictionary.GetDeviceScale(x), this.physicalDeviceDictionary.GetDeviceScale(y));
        }
    }
}
