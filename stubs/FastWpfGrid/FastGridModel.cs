// Stand-in for the FastWpfGrid package's model types (the package is not served here): a grid model
// gives its size and, for each cell and header, a cell made of text blocks. The grid control itself
// is not part of this stand-in, as no view of the project places one.
using System.Collections.Generic;

namespace FastWpfGrid
{
    /// <summary>A view that shows a grid model; the callers pass null where they have none.</summary>
    public interface IFastGridView
    {
    }

    /// <summary>One block of a cell's content.</summary>
    public interface IFastGridCellBlock
    {
        string TextData { get; }
    }

    /// <summary>A cell (or header) made of blocks.</summary>
    public interface IFastGridCell
    {
        /// <summary>The block at that index, or null when the cell has fewer blocks.</summary>
        IFastGridCellBlock GetBlock(int blockIndex);
    }

    public interface IFastGridModel
    {
        int ColumnCount { get; }

        int RowCount { get; }

        IFastGridCell GetCell(IFastGridView view, int row, int column);

        /// <summary>The header of a row, or null when rows have none.</summary>
        IFastGridCell GetRowHeader(IFastGridView view, int row);

        /// <summary>The header of a column, or null when columns have none.</summary>
        IFastGridCell GetColumnHeader(IFastGridView view, int column);
    }

    public class FastGridBlockImpl : IFastGridCellBlock
    {
        public string TextData { get; set; }
    }

    public class FastGridCellImpl : IFastGridCell
    {
        public List<FastGridBlockImpl> Blocks { get; } = new List<FastGridBlockImpl>();

        public IFastGridCellBlock GetBlock(int blockIndex)
        {
            return blockIndex >= 0 && blockIndex < Blocks.Count ? Blocks[blockIndex] : null;
        }
    }

    /// <summary>
    /// A model that gives each cell as one text block from <see cref="GetCellText"/>; rows and
    /// columns have no headers unless a subclass gives them.
    /// </summary>
    public abstract class FastGridModelBase : IFastGridModel
    {
        public abstract int ColumnCount { get; }

        public abstract int RowCount { get; }

        public abstract string GetCellText(int row, int column);

        public virtual IFastGridCell GetCell(IFastGridView view, int row, int column)
        {
            return new FastGridCellImpl { Blocks = { new FastGridBlockImpl { TextData = GetCellText(row, column) } } };
        }

        public virtual IFastGridCell GetRowHeader(IFastGridView view, int row)
        {
            return null;
        }

        public virtual IFastGridCell GetColumnHeader(IFastGridView view, int column)
        {
            return null;
        }
    }
}
