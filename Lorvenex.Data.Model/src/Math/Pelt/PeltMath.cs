using System.Collections.Generic;

namespace Lorvenex.Data.Math.Pelt
{
    /// <summary>
    /// Layer thicknesses from a PELT gauge's echo waveform. A marker is the sample position of the
    /// echo that ends a layer; the layer ended by marker i lies between markers i - 1 and i, and
    /// sound crosses it at the velocity paired with marker i.
    /// </summary>
    public class PeltMath
    {
        private const double MetresPerMil = 25.4e-6;

        public static PeltMath Instance { get; } = new PeltMath();

        /// <summary>
        /// One value per marker, in marker order: 0 for the first marker, which ends no layer, then
        /// the thickness of the layer each later marker ends. A sample lasts Resolution ns spread
        /// over the waveform's samples, as the gauge converters store it.
        /// </summary>
        /// <param name="markers">Marker positions (samples) with the sound velocity (m/s) of the layer each ends.</param>
        /// <param name="spectrum">The echo waveform the positions refer to.</param>
        /// <param name="inMils">Thicknesses in mils; otherwise in micrometres.</param>
        /// <param name="pulseEcho">The echo crosses each layer twice, so the path is halved.</param>
        /// <param name="cumulative">Each value is its marker's depth below the first marker instead of its own layer's thickness.</param>
        public IEnumerable<double> CalculatePeltThickness(IList<(int MarkerPos, int Velocity)> markers, Spectrum spectrum, bool inMils, bool pulseEcho, bool cumulative)
        {
            var samples = spectrum.GetValues().Length;
            var secondsPerSample = samples == 0 ? 0d : spectrum.Resolution * 1e-9 / samples;
            var depth = 0d;

            for (var i = 0; i < markers.Count; i++)
            {
                var metres = i == 0 ? 0d : markers[i].Velocity * (markers[i].MarkerPos - markers[i - 1].MarkerPos) * secondsPerSample;
                if (pulseEcho)
                {
                    metres /= 2;
                }

                var thickness = inMils ? metres / MetresPerMil : metres * 1e6;
                depth += thickness;
                yield return cumulative ? depth : thickness;
            }
        }
    }
}
