/*
 * Lays out at most the first two visible children, the first at the top-left and the second either
 * on the same row flush right or on a second row below the first. Which layout is used depends on
 * whether the two desired widths plus VerticalMargin exceed the width given, and measure and
 * arrange apply the same test so they stay in agreement. Negative margins count as zero, collapsed
 * children are skipped, and children past the second are neither measured nor arranged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace This.Controls;

public class LeftRightPanel : Panel
{
    #region Constructors

    public LeftRightPanel() { }

    #endregion Constructors    

    #region Properties

    /// <summary>
    /// Gap added between the two children's widths when deciding whether they fit on one row.
    /// </summary>
    public static readonly DependencyProperty VerticalMarginProperty =
            DependencyProperty.Register(
                nameof(VerticalMargin), typeof(double), typeof(LeftRightPanel),
                new UIPropertyMetadata(0.0,
                    new PropertyChangedCallback(OnVerticalMarginChanged)));

    public double VerticalMargin
    {
        get
        {
            return (double)GetValue(VerticalMarginProperty);
        }
        set
        {
            SetValue(VerticalMarginProperty, value);
        }
    }


    /// <summary>
    /// Empty hook for subclasses, called by the static callback with the new and old margin.
    /// </summary>
    protected virtual void OnVerticalMarginChanged(double newValue, double oldValue)
    {
    }

    private static void OnVerticalMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is LeftRightPanel _this)
        {
            _this.OnVerticalMarginChanged((double)e.NewValue, (double)e.OldValue);
        }
    }

    /// <summary>
    /// Vertical gap between the first and second child when they are stacked on two rows.
    /// </summary>
    public static readonly DependencyProperty HorizontalMarginProperty =
            DependencyProperty.Register(
                nameof(HorizontalMargin), typeof(double), typeof(LeftRightPanel),
                new UIPropertyMetadata(0.0,
                    new PropertyChangedCallback(OnHorizontalMarginChanged)));

    public double HorizontalMargin
    {
        get
        {
            return (double)GetValue(HorizontalMarginProperty);
        }
        set
        {
            SetValue(HorizontalMarginProperty, value);
        }
    }


    protected virtual void OnHorizontalMarginChanged(double newValue, double oldValue)
    {
    }

    private static void OnHorizontalMarginChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is LeftRightPanel _this)
        {
            _this.OnHorizontalMarginChanged((double)e.NewValue, (double)e.OldValue);
        }
    }

    #endregion // Properties

    #region Methods

    protected override Size MeasureOverride(Size availableSize)
    {
        var children = InternalChildren.OfType<UIElement>()
            .Where(e => e.Visibility != Visibility.Collapsed).Take(2).ToList();

        var hMargin = Math.Max(0, HorizontalMargin);
        var vMargin = Math.Max(0, VerticalMargin);

        switch (children.Count)
        {
            case 0:
                return new Size(0, 0);

            case 1:
                // A single child gets the full available size to measure and the panel wants
                // exactly its desired size.
                children[0].Measure(availableSize);
                return children[0].DesiredSize;

            default:
                children[0].Measure(availableSize);
                var left = new Size(children[0].DesiredSize.Width, children[0].DesiredSize.Height);

                children[1].Measure(availableSize);
                var right = new Size(children[1].DesiredSize.Width, children[1].DesiredSize.Height);

                // E.g. widths 100 and 80 with VerticalMargin 10 need 190: given 150 they stack at
                // width 150 and height left + HorizontalMargin + right; given 300 they share a row
                // at width 300; given infinite width the row asks for 190.
                var desired =
                    DoubleUtil.GreaterThan(left.Width + vMargin + right.Width, availableSize.Width)
                        ? new Size(availableSize.Width, left.Height + hMargin + right.Height)
                        : new Size(double.IsInfinity(availableSize.Width) ? left.Width + vMargin + right.Width : availableSize.Width, Math.Max(left.Height, right.Height));

                // Caps each dimension at double.MaxValue so an infinite value is never returned as
                // the desired size.
                return new(
                    Math.Min(desired.Width, double.MaxValue),
                    Math.Min(desired.Height, double.MaxValue));
        }
    }

    /// <summary>
    /// Children are sized from the DesiredSize of the last measure, not from finalSize, and the
    /// panel always claims all of finalSize.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
        var children = InternalChildren.OfType<UIElement>()
            .Where(e => e.Visibility != Visibility.Collapsed).Take(2).ToList();

        var hMargin = Math.Max(0, HorizontalMargin);
        var vMargin = Math.Max(0, VerticalMargin);

        if (children.Count == 0)
        {
            return finalSize;
        }

        var left = children[0].DesiredSize;

        if (children.Count == 1)
        {
            children[0].Arrange(new Rect(left));
            return finalSize;
        }

        var right = children[1].DesiredSize;

        if (DoubleUtil.GreaterThan(left.Width + vMargin + right.Width, finalSize.Width))
        {
            // two rows
            children[0].Arrange(new Rect(left));
            // The second child starts at the left edge, one HorizontalMargin below the first
            // child's bottom.
            children[1].Arrange(new Rect(0, hMargin + left.Height, right.Width, right.Height));
        }
        else
        {
            // one row
            children[0].Arrange(new Rect(left));
            // Placed so its right edge meets the panel's right edge, leaving any spare width
            // between the two.
            children[1].Arrange(new Rect(finalSize.Width - right.Width, 0, right.Width, right.Height));
        }

        return finalSize;
    }

    #endregion // Methods
}
