/*
 * Exposes one angle column of a ColorResult as its own object. It holds no colour values itself:
 * L, a, b, c and h read and write slot `index` of the parent's matching ColorScaleResult arrays,
 * so changes made here show up in the parent. Angle is derived from the index once, at
 * construction.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data
{
    public class ColorAngleResult
    {
        private readonly ColorResult parent;
        private readonly int index;

        /// <summary>
        /// The index must lie in 0–5, the size of each ColorScaleResult array. Other values are not
        /// rejected here but fail on the first channel access.
        /// </summary>
        public ColorAngleResult(ColorResult parent, int index)
        {
            Angle = NumberRange.ColorIndexToAngle(index);
            this.parent = parent;
            this.index = index;
        }

        public int Angle { get; private set; }

        /// <summary>
        /// Selects one channel by ScaleMeasureValue; any value outside L, a, b, c and h throws.
        /// </summary>
        public float? GetLabCH(ScaleMeasureValue scaleMeasureValue)
        {
            switch (scaleMeasureValue)
            {
                case ScaleMeasureValue.L:
                    return L;
                case ScaleMeasureValue.a:
                    return a;
                case ScaleMeasureValue.b:
                    return b;
                case ScaleMeasureValue.c:
                    return c;
                case ScaleMeasureValue.h:
                    return h;
            }
            throw new System.ArgumentOutOfRangeException("scaleMeasureValue", scaleMeasureValue, null);
        }

        public float? L
        {
            get { return parent.L.Values[index]; }
            // Writes through to the parent array, so the parent's GetScaleValues and AngleResults
            // see the new value.
            set { parent.L.Values[index] = value; }
        }

        public float? a
        {
            get { return parent.a.Values[index]; }
            set { parent.a.Values[index] = value; }
        }

        public float? b
        {
            get { return parent.b.Values[index];}
            set { parent.b.Values[index] = value; }
        }

        public float? c
        {
            get { return parent.c.Values[index]; }
            set { parent.c.Values[index] = value; }
        }

        public float? h
        {
            get { return parent.h.Values[index]; }
            set { parent.h.Values[index] = value; }
        }
    }
}
