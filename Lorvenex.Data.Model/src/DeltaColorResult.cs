/*
 * Extends ColorResult with E, a ColorScaleResult set in the constructor, and a nullable EAverage.
 */
namespace Lorvenex.Data
{
    public class DeltaColorResult : ColorResult
    {
        public DeltaColorResult()
        {
            E = new ColorScaleResult();
        }

        public ColorScaleResult E { get; private set; }
        public float? EAverage { get; set; }
    }
}
