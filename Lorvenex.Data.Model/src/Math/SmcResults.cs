/*
 * Carries a success flag, two float arrays of angles and an optional graininess value as plain
 * settable properties.
 */
namespace Lorvenex.Data.Math
{
    public class SmcResults
    {
        public bool SmcSuccess { get; set; }

        public float[] SmcColorAngles { get; set; }

        public float[] SmcEffectAngles { get; set; }

        public float? SmcGraininess { get; set; }
    }
}
