/*
 * Stores six nullable values, one per measuring angle. The named properties are fixed aliases for
 * array slots, N15 at 0 through P110 at 5. ColorResult and ColorAngleResult index Values directly
 * by the same positions. The array is created once and cannot be replaced from outside.
 */
namespace Lorvenex.Data
{
    public class ColorScaleResult
    {
        public ColorScaleResult()
        {
            Values = new float?[6];
        }

        public float?[] Values { get; private set; }

        public float? N15
        {
            get { return Values[0]; }
            set { Values[0] = value; }
        }

        public float? P15
        {
            get { return Values[1]; }
            set { Values[1] = value; }
        }

        public float? P25
        {
            get { return Values[2]; }
            set { Values[2] = value; }
        }

        public float? P45
        {
            get { return Values[3]; }
            set { Values[3] = value; }
        }

        public float? P75
        {
            get { return Values[4]; }
            set { Values[4] = value; }
        }

        public float? P110
        {
            get { return Values[5]; }
            set { Values[5] = value; }
        }
    }
}
