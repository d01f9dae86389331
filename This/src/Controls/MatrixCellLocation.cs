/*
 * Holds a row and column and produces neighbouring locations as new objects, leaving the original
 * unchanged. Moves left and up stop at zero, e.g. (0, 3).MoveUp() gives row 0 again, while moves
 * right and down grow without bound.
 */
namespace This.Controls
{    
    internal class MatrixCellLocation
    {
        /// <summary>
        /// Takes row first, then column.
        /// </summary>
        public MatrixCellLocation(int row, int column)
        {
            Column = column;
            Row = row;
        }

        public int Column { get; set; }
        public int Row { get; set; }

        public MatrixCellLocation MoveLeft()
        {
            return new MatrixCellLocation(Row, Column == 0 ? 0 : Column - 1);
        }

        public MatrixCellLocation MoveUp()
        {
            return new MatrixCellLocation(Row == 0 ? 0 : Row - 1, Column);
        }

        public MatrixCellLocation MoveRight()
        {
            return new MatrixCellLocation(Row, Column + 1);
        }

        public MatrixCellLocation MoveDown()
        {
            return new MatrixCellLocation(Row + 1, Column);
        }
    }
}
