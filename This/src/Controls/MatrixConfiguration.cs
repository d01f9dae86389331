/*
 * Wraps a two-dimensional object grid, with rows as the first dimension and columns as the second,
 * and offers a search for an item plus cell-by-cell equality and hashing.
 */
namespace This.Controls;

public class MatrixConfiguration
{
    public int Rows
        => Items.GetLength(0);
    public int Columns
        => Items.GetLength(1);
    public object[,] Items { private set; get; }

    public MatrixConfiguration(object[,] items)
    {
        // A null grid becomes an empty 0 by 0 array, so Rows and Columns return zero instead of
        // throwing.
        items = items ?? new object[0, 0];
        Items = items;
    }

    public bool Contains(object item)
    {
        // A null item is never reported as found, even when a cell holds null.
        if (item == null || Rows == 0 || Columns == 0)
            return false;
        for (var x = 0; x < Columns; x++)
            for (var y = 0; y < Rows; y++)
                if (Items[y, x]?.Equals(item) ?? false)
                    return true;
        return false;
    }

    public override bool Equals(object obj)
    {
        // Grids of different shape, such as 2x3 against 3x2, are unequal before any cell is
        // compared.
        if (!(obj is MatrixConfiguration configuration) || Rows != configuration.Rows || Columns != configuration.Columns)
            return false;

        for (var x = 0; x < Columns; x++)
            for (var y = 0; y < Rows; y++)
                if (Items[y, x] != configuration.Items[y, x])
                    return false;

        return true;
    }

    public override int GetHashCode()
    {
        var hash = 17;
        for (var x = 0; x < Columns; x++)
            for (var y = 0; y < Rows; y++)
                hash = (hash * 31) + Items[y, x]?.GetHashCode() ?? 17;
        return hash;
    }
}
