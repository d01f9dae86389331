/*
 * Formats a TimeSpan for display, in milliseconds or seconds depending on its size.
 */
using System;

namespace Lorvenex.Internal
{
    public class DurationOperations
    {
        public static string GetDurationText(TimeSpan time)
        {
            var duration = String.Empty;
            if (time.TotalMilliseconds < 1.0)
            {
                duration += time.TotalMilliseconds.ToString() + " milliseconds";
            }
            else if (time.TotalSeconds < 1.0)
            {
                // Example: 0.4567 s gives "457 milliseconds"; below 1 ms the fraction is kept
                // unrounded.
                duration += ((Int64)Math.Round(time.TotalMilliseconds)).ToString() + " milliseconds";
            }
            else
            {
                // 1.5 s gives "1.50 seconds", using the current culture's decimal separator.
                duration += time.TotalSeconds.ToString("F2") + " seconds";
            }

            return duration;
        }
    }
}
