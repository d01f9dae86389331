/*
 * Arranges children row by row in a grid of equally sized cells, with ColumnMargin between columns
 * and RowMargin between rows. MeasureOverride first calls UpdateComputedValues, which fixes the
 * working _rows and _columns from Rows, Columns and the number of visible children. It then offers
 * every child an equal share of the space left after margins and sizes the grid from the largest
 * child. ArrangeOverride reuses those counts, so it depends on a prior measure pass, and starts
 * the first row at FirstColumn. Children counted as collapsed, optionally looking through a
 * ContentPresenter, take no cell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace This.Controls;

public class SpacedUniformGrid: Panel
{
    /// <summary>
    /// Working row and column counts set by UpdateComputedValues; they differ from Rows and Columns
    /// when either of those is 0.
    /// </summary>
    private int _rows;
    private int _columns;

    /// <summary>
    /// Vertical space between rows. Its metadata carries no layout flags, so a change only reaches
    /// the virtual OnRowMarginChanged hook.
    /// </summary>
    public static readonly DependencyProperty RowMarginProperty = DependencyProperty.Register("RowMargin",
        typeof(double), typeof(SpacedUniformGrid), new UIPropertyMetadata(0d, OnRowMarginChanged));

    public double RowMargin
    {
        get => (double)GetValue(RowMarginProperty);
        set => SetValue(RowMarginProperty, value);
    }

    /// <summary>
    /// Empty here; a derived panel can override it to react to a new RowMargin.
    /// </summary>
    protected virtual void OnRowMarginChanged(double newValue, double oldValue) { }

    private static void OnRowMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is SpacedUniformGrid s)
        {
            s.OnRowMarginChanged((double)e.NewValue, (double)e.OldValue);
        }
    }

    /// <summary>
    /// When true, a ContentPresenter child counts as collapsed if its first visual child is
    /// collapsed, so templated items that hide their content leave no empty cell.
    /// </summary>
    public static readonly DependencyProperty CheckForCollapsedContentPresenterChildrenProperty = DependencyProperty.Register(
        "CheckForCollapsedContentPresenterChildren", typeof(bool), typeof(SpacedUniformGrid),
        new PropertyMetadata(false));

    public bool CheckForCollapsedContentPresenterChildren
    {
        get => (bool)GetValue(CheckForCollapsedContentPresenterChildrenProperty);
        set => SetValue(CheckForCollapsedContentPresenterChildrenProperty, value);
    }

    /// <summary>
    /// Horizontal space between columns; like RowMargin, a change only reaches the
    /// OnColumnMarginChanged hook.
    /// </summary>
    public static readonly DependencyProperty ColumnMarginProperty = DependencyProperty.Register("ColumnMargin",
        typeof(double), typeof(SpacedUniformGrid), new UIPropertyMetadata(0d, OnColumnMarginChanged));

    public double ColumnMargin
    {
        get => (double)GetValue(ColumnMarginProperty);
        set => SetValue(ColumnMarginProperty, value);
    }

    protected virtual void OnColumnMarginChanged(double newValue, double oldValue) { }

    private static void OnColumnMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is SpacedUniformGrid s)
        {
            s.OnColumnMarginChanged((double)e.NewValue, (double)e.OldValue);
        }
    }

    /// <summary>
    /// Number of empty cells before the first child in the first row; the validator rejects
    /// negatives, and UpdateComputedValues resets it to 0 when it is not less than Columns.
    /// </summary>
    public static readonly DependencyProperty FirstColumnProperty = DependencyProperty.Register("FirstColumn",
        typeof(int), typeof(SpacedUniformGrid), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure), ValidateFirstColumn);

    public int FirstColumn
    {
        get => (int)GetValue(FirstColumnProperty);
        set => SetValue(FirstColumnProperty, value);
    }

    private static bool ValidateFirstColumn(object o)
    {
        return (int)o >= 0;
    }

    /// <summary>
    /// Fixed column count, or 0 to derive it from the visible children; negatives fail validation.
    /// </summary>
    public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns",
        typeof(int), typeof(SpacedUniformGrid),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure),
        ValidateColumns);

    public int Columns
    {
        get => (int)GetValue(ColumnsProperty);
        set => SetValue(ColumnsProperty, value);
    }

    private static bool ValidateColumns(object o)
    {
        return (int)o >= 0;
    }

    /// <summary>
    /// Fixed row count, or 0 to derive it; negatives fail validation.
    /// </summary>
    public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows",
        typeof(int), typeof(SpacedUniformGrid), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure), ValidateRows);

    public int Rows
    {
        get => (int)GetValue(RowsProperty);
        set => SetValue(RowsProperty, value);
    }

    private static bool ValidateRows(object o)
    {
        return (int)o >= 0;
    }

    #region Layout

    /// <summary>
    /// For constraint width 100, 3 columns and ColumnMargin 5, the margins take 10 and each cell is
    /// offered 30 wide; Math.Max keeps the share at 0 when the margins exceed the space.
    /// </summary>
    protected override Size MeasureOverride(Size constraint)
    {
        UpdateComputedValues();

        var cellWidth = constraint.Width;
        if (_columns > 1)
        {
            cellWidth = cellWidth - ((_columns - 1) * ColumnMargin);
        }

        var cellHeight = constraint.Height;
        if (_rows > 1)
        {
            cellHeight = cellHeight - ((_rows - 1) * RowMargin);
        }

        var childConstraint = new Size(Math.Max(0, cellWidth / _columns), Math.Max(0, cellHeight / _rows));

        var maxChildDesiredWidth = 0.0;
        var maxChildDesiredHeight = 0.0;

        // Every child is measured, collapsed ones included, and only the largest desired width and
        // height are kept, because all cells share one size.
        for (int i = 0, count = InternalChildren.Count; i < count; i++)
        {
            var child = InternalChildren[i];
            child.Measure(childConstraint);
            var childDesiredSize = child.DesiredSize;
            if (maxChildDesiredWidth < childDesiredSize.Width)
            {
                maxChildDesiredWidth = childDesiredSize.Width;
            }

            if (maxChildDesiredHeight < childDesiredSize.Height)
            {
                maxChildDesiredHeight = childDesiredSize.Height;
            }
        }

        // The largest child times the cell count, plus the margins between cells: a largest child
        // 40 wide, 3 columns and ColumnMargin 5 give 130.
        return new Size((maxChildDesiredWidth * _columns) + ((_columns - 1) * ColumnMargin),
            (maxChildDesiredHeight * _rows) + ((_rows - 1) * RowMargin));
    }

    /// <summary>
    /// Uses _rows and _columns from the last MeasureOverride instead of recomputing them.
    /// </summary>
    protected override Size ArrangeOverride(Size arrangeSize)
    {
        var cellWidth = arrangeSize.Width;
        if (_columns > 1)
        {
            cellWidth = cellWidth - ((_columns - 1) * ColumnMargin);
        }

        var cellHeight = arrangeSize.Height;
        if (_rows > 1)
        {
            cellHeight = cellHeight - ((_rows - 1) * RowMargin);
        }

        var rcChild = new Rect(0, 0, cellWidth / _columns, cellHeight / _rows);
        var offsetX = rcChild.Width;
        // A row ends once the next X reaches the panel width less one. For width 100, 3 columns
        // and margin 5, X runs 0, 35, 70, and 105 wraps to the next row.
        var lastX = arrangeSize.Width - 1;

        // FirstColumn shifts only the first row; after a wrap X goes back to 0.
        rcChild.X += (rcChild.Width + ColumnMargin) * FirstColumn;

        foreach (UIElement child in InternalChildren)
        {
            // Collapsed children are still arranged into the current cell but do not advance the
            // position, so the next visible child gets the same cell.
            child.Arrange(rcChild);

            if (IsChildCollapsed(child) == false)
            {
                rcChild.X += offsetX + ColumnMargin;

                if (rcChild.X >= lastX)
                {
                    rcChild.Y += rcChild.Height + RowMargin;
                    rcChild.X = 0;
                }
            }
        }

        return arrangeSize;
    }

    #endregion

    /// <summary>
    /// With the flag off, or for a child that is not a ContentPresenter with a visual child, only
    /// the child's own Visibility counts.
    /// </summary>
    private bool IsChildCollapsed(UIElement child)
    {
        if (CheckForCollapsedContentPresenterChildren)
        {
            var contentPresenter = child as ContentPresenter;
            if (contentPresenter != null && VisualTreeHelper.GetChildrenCount(contentPresenter) > 0)
            {
                if (VisualTreeHelper.GetChild(contentPresenter, 0) is UIElement presentedChild)
                {
                    return presentedChild.Visibility == Visibility.Collapsed || child.Visibility == Visibility.Collapsed;
                }
            }
        }

        return child.Visibility == Visibility.Collapsed;
    }

    private void UpdateComputedValues()
    {
        _columns = Columns;
        _rows = Rows;

        // This also fires whenever _columns is 0, so FirstColumn is 0 whenever the column count is
        // derived.
        if (FirstColumn >= _columns)
        {
            FirstColumn = 0;
        }

        if (_rows == 0 || _columns == 0)
        {
            // accommodate for FirstColumn
            var visibleCount = 0;
            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                var child = InternalChildren[i];
                if (IsChildCollapsed(child) == false)
                {
                    visibleCount += 1;
                }
            }

            // Treating an empty panel as one item keeps both derived counts at least 1, so the
            // later divisions by _columns and _rows never divide by 0.
            if (visibleCount == 0)
            {
                visibleCount = 1;
            }

            if (_rows == 0)
            {
                if (_columns > 0)
                {
                    // Ceiling of (visible + FirstColumn) / columns: 7 visible children,
                    // FirstColumn 1 and 3 columns give (7 + 1 + 2) / 3 = 3 rows.
                    _rows = (visibleCount + FirstColumn + _columns - 1) / _columns;
                }
                else // rows = 0, columns = 0
                {
                    // Rows * Colmuns should be >= visibleCount and almost the same
                    _rows = (int)Math.Sqrt(visibleCount);
                    // Rounds the square root up so the square grid holds every visible child: 5
                    // gives 2, raised to 3, so the grid is 3 by 3.
                    if (_rows * _rows < visibleCount)
                    {
                        ++_rows;
                    }

                    _columns = _rows;
                }
            }
            else if (_columns == 0)
            {
                // Ceiling of visible / rows, leaving FirstColumn out: 7 visible children over 2
                // rows give 4 columns.
                _columns = (visibleCount + _rows - 1) / _rows;
            }
        }
    }
}
