/*
 * Generates random HazeGard measurement values for tests, based on tolerance limits in the
 * settings. CreateMeasureValue fills either the clarity scale alone or each enabled haze and
 * transmittance scale, then stamps the current time. Each value is drawn near its scale's failure
 * limit, so results fall on both sides of it. All draws share one Random created in the static
 * constructor.
 */
using System;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.HazeGard;

namespace Lorvenex.Data.Math.Test
{
    public static class HazeGardTestData
    {
        private static Random random;
        static HazeGardTestData()
        {
            random = new Random();
        }

        public static MeasureValue CreateMeasureValue(HazeGardSettings settings, bool measureClarity)
        {
            var measValue = new MeasureValue();

            // Clarity mode writes only the clarity scale; in the other branch, disabled scales are
            // never created here.
            if (measureClarity)
            {
                measValue.GetOrCreateScaleValue(NumberRange.ScaleIdClarity).Value =
                    GetRandomClarity(settings.Clarity.DefaultScaleGroup.Tolerance.MinFailed);
            }
            else
            {
                if (settings.HazeASTMA.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdHazeASTMA).Value = GetRandomHaze(settings.HazeASTMA.DefaultScaleGroup.Tolerance.MaxFailed);

                if (settings.HazeASTMC.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdHazeASTMC).Value = GetRandomHaze(settings.HazeASTMC.DefaultScaleGroup.Tolerance.MaxFailed);

                if (settings.HazeISO.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdHazeISO).Value = GetRandomHaze(settings.HazeISO.DefaultScaleGroup.Tolerance.MaxFailed);

                if (settings.TransmittanceISO.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdTransmittanceISO).Value = GetRandomTransmittance(settings.TransmittanceISO.DefaultScaleGroup.Tolerance.MinFailed);

                if (settings.TransmittanceASTMA.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdTransmittanceASTMA).Value = GetRandomTransmittance(settings.TransmittanceASTMA.DefaultScaleGroup.Tolerance.MinFailed);

                if (settings.TransmittanceASTMC.IsEnabled)
                    measValue.GetOrCreateScaleValue(NumberRange.ScaleIdTransmittanceASTMC).Value = GetRandomTransmittance(settings.TransmittanceASTMC.DefaultScaleGroup.Tolerance.MinFailed);
            }

            measValue.TimestampWithOffset = DateTime.Now;
            return measValue;
        }


        private static float GetRandomHaze(float? standardLimit)
        {
            float start = standardLimit ?? 15;

            // With limit 10, start is 10 and rand falls in [8, 11); the second draw then scales
            // rand by 0.95 to 1.05, so results span about 7.6 to 11.55 around the max failed
            // limit.
            var rand = start * 0.8 + random.NextDouble() * (0.3 * start);

            return (float)(rand * 0.95 + random.NextDouble() * (rand * 0.1));
        }

        private static float GetRandomTransmittance(float? standardLimit)
        {
            // The result lies in [limit - 2.4, limit + 4.4); with no limit, 80 gives 77.6 to 84.4.
            return (float)(((standardLimit ?? 80) - 2) + random.NextDouble() * 6 - 0.4 + random.NextDouble() * 0.8);
        }

        private static float GetRandomClarity(float? standardLimit)
        {
            // The 85 default is never null, so the transmittance default of 80 never applies on
            // this path.
            return GetRandomTransmittance(standardLimit ?? 85);
        }

        private static float GetValue()
        {
            int from = 67;
            int to = 102;

            // Next excludes its upper bound, so the integer part is 67 to 101 and the result falls
            // in [67, 102).
            return (float)(random.Next(from, to) + random.NextDouble());
        }
    }
}
