/*
 * Holds a rectangle as four doubles, X, Y, Width and Height, each with its own SetProperty-backed
 * setter; no constructor sets them, so all start at 0.
 */
namespace Lorvenex.Data
{
    public class DataValueRect : DataValueBase
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public DataValueRect()
        {
        }

        public DataValueRect(int id)
            : base(id)
        {
        }

        public double X
        {
            get { return x; }
            set { SetProperty(value, out x, nameof(X)); }
        }

        public double Y
        {
            get { return y; }
            set { SetProperty(value, out y, nameof(Y)); }
        }

        /// <summary>
        /// The setter stores any double, negative or NaN included, without checking it against X or
        /// the other sides.
        /// </summary>
        public double Width
        {
            get { return width; }
            set { SetProperty(value, out width, nameof(Width)); }
        }

        public double Height
        {
            get { return height; }
            set { SetProperty(value, out height, nameof(Height)); }
        }
    }
}
