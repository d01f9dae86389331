using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvenex.Windows.Controls
{

    /// <summary>
    /// Lays children out in equal-width cells. The column count is derived from the available width
    /// divided by ColumnWidth, and rows fill left to right.
    /// </summary>
    public class ResponsiveUniformGrid : Panel
    {
        private int rows;
        private int columns;

        public ResponsiveUniformGrid()
        {
        }

        /// <summary>
        /// Gets or sets the column width.
        /// </summary>
        /// <value>The column width.</value>
        public double ColumnWidth
        {
            get { return (double)GetValue(ColumnWidthProperty); }
            set { SetValue(ColumnWidthProperty, value); }
        }

        /// <summary>
        /// The column width property
        /// </summary>
        public static readonly DependencyProperty ColumnWidthProperty =
            DependencyProperty.Register("ColumnWidth", typeof(double), typeof(ResponsiveUniformGrid),
                new UIPropertyMetadata(250d, OnColumnWidthChanged));

        /// <summary>
        /// Called when [column width changed]
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="oldValue">The old value.</param>
        protected virtual void OnColumnWidthChanged(double newValue, double oldValue)
        {
        }

        /// <summary>
        /// Called when [column width changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnColumnWidthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ResponsiveUniformGrid p)
                p.OnColumnWidthChanged((double)e.NewValue, (double)e.OldValue);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow empty columns].
        /// </summary>
        /// <value><c>true</c> if [allow empty columns]; otherwise, <c>false</c>.</value>
        public bool AllowEmptyColumns
        {
            get { return (bool)GetValue(AllowEmptyColumnsProperty); }
            set { SetValue(AllowEmptyColumnsProperty, value); }
        }

        /// <summary>
        /// The allow empty columns property
        /// </summary>
        public static readonly DependencyProperty AllowEmptyColumnsProperty =
            DependencyProperty.Register("AllowEmptyColumns", typeof(bool), typeof(ResponsiveUniformGrid),
                new UIPropertyMetadata(false, AllowEmptyColumnsChanged));

        /// <summary>
        /// Called when [allow empty columns changed]
        /// </summary>
        /// <param name="newValue">if set to <c>true</c> [new value].</param>
        /// <param name="oldValue">if set to <c>true</c> [old value].</param>
        protected virtual void AllowEmptyColumnsChanged(bool newValue, bool oldValue)
        {
        }

        /// <summary>
        /// [allow empty columns changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void AllowEmptyColumnsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ResponsiveUniformGrid p)
                p.AllowEmptyColumnsChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Gets or sets the maximum columns.
        /// </summary>
        /// <value>The maximum columns.</value>
        public int MaxColumns
        {
            get { return (int)GetValue(MaxColumnsProperty); }
            set { SetValue(MaxColumnsProperty, value); }
        }

        /// <summary>
        /// The maximum columns property
        /// </summary>
        public static readonly DependencyProperty MaxColumnsProperty =
            DependencyProperty.Register("MaxColumns", typeof(int), typeof(ResponsiveUniformGrid),
                new UIPropertyMetadata(int.MaxValue, OnMaxColumnsChanged));

        /// <summary>
        /// Called when [maximum columns changed]
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="oldValue">The old value.</param>
        protected virtual void OnMaxColumnsChanged(int newValue, int oldValue)
        {
        }

        /// <summary>
        /// [maximum columns changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnMaxColumnsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ResponsiveUniformGrid p)
                p.OnMaxColumnsChanged((int)e.NewValue, (int)e.OldValue);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            UpdateComputedValues(constraint);

            // Under an infinite width, this division gives an infinite cell width constraint
            // instead of throwing.
            var childConstraint = new Size(constraint.Width / columns, constraint.Height / rows);
            double maxWidth = 0;
            double maxHeight = 0;

            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                var child = InternalChildren[i];

                child.Measure(childConstraint);

                var childSize = child.DesiredSize;

                if (maxWidth < childSize.Width)
                    maxWidth = childSize.Width;

                if (maxHeight < childSize.Height)
                    maxHeight = childSize.Height;
            }

            // The width is capped one pixel under the constraint. That pixel of headroom stops the
            // parent from re-measuring this panel at its exact width every time.
            return new Size(
                Math.Min(Math.Max(0, constraint.Width - 1), maxWidth * columns),
                maxHeight * rows);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Every child gets one cell. Collapsed children are still arranged, but they do not
            // advance the position.
            var childBounds = new Rect(0, 0, arrangeSize.Width / columns, arrangeSize.Height / rows);

            var actualChildWidth = childBounds.Width;
            var threshold = arrangeSize.Width - 1;

            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(childBounds);

                if (child.Visibility != Visibility.Collapsed)
                {
                    childBounds.X += actualChildWidth;

                    // Wraps once the next cell would start within one pixel of the right edge.
                    // This absorbs floating-point rounding, for example 3 × 333.33 against a width
                    // of 1000.
                    if (childBounds.X >= threshold)
                    {
                        childBounds.Y += childBounds.Height;
                        childBounds.X = 0;
                    }
                }
            }

            return arrangeSize;
        }

        private void UpdateComputedValues(Size constraint)
        {
            // With no finite width, the children are laid out in one row, capped by MaxColumns.
            if (double.IsInfinity(constraint.Width))
            {
                columns = Math.Max(1, Math.Min(MaxColumns, InternalChildren.Count));
                rows = Math.Max(1, (InternalChildren.Count + columns - 1) / columns);
                return;
            }

            var actualColumnWidth = ColumnWidth;
            // The count is rounded to the nearest whole number, so at width 600 and ColumnWidth
            // 250 it is 2 columns, and at 650 it is 3. Abs tolerates a negative width setting.
            var unroundedColumns = Math.Round(constraint.Width / Math.Abs(actualColumnWidth));
            unroundedColumns = Math.Min(MaxColumns, unroundedColumns);

            // At least one column even when the width is smaller than half a column.
            columns = Math.Max(1, (int)unroundedColumns);

            // The count is capped at the number of children so that cells don't sit empty. A
            // single child still gets 2 columns, which keeps it at half width.
            if (!AllowEmptyColumns)
                columns = Math.Min(columns,
                    InternalChildren.Count == 1 ? 2 : InternalChildren.Count);

            // Rows are always recomputed from the column count, so the branch below always runs.
            rows = 0;

            if (rows == 0 || columns == 0)
            {
                var visibleCount = 0;

                for (int i = 0, count = InternalChildren.Count; i < count; i++)
                {
                    if (InternalChildren[i].Visibility != Visibility.Collapsed)
                        visibleCount++;
                }

                // With everything collapsed, counting one item keeps rows at 1 or more.
                if (visibleCount == 0)
                    visibleCount = 1;

                if (rows == 0)
                {
                    if (columns > 0)
                    {
                        // Ceiling division, for example 7 visible items in 3 columns gives 3 rows.
                        rows = (visibleCount + (columns - 1)) / columns;
                    }
                    else
                    {
                        rows = (int)Math.Sqrt(visibleCount);
                        if (rows * rows < visibleCount) rows++;
                        columns = rows;
                    }
                }
                else if (columns == 0)
                    columns = (visibleCount + (rows - 1)) / rows;
            }
        }
    }
}
