/*
 * Lays out child elements one after another in a single column or row, with InnerMargin between
 * each pair of visible neighbours. MeasureOverride measures every child with the full available
 * size. It adds up their sizes along the stacking axis and keeps the largest size across it.
 * ArrangeOverride then walks the children in the same order, placing each at a running offset and
 * using its alignment to position it across the axis. Collapsed children get neither a gap nor a
 * slot, and both passes swallow any exception.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace This.Controls;

public class SpacedStackPanel: Panel
{
    /// <summary>
    /// Gap between neighbouring visible children; AffectsMeasure makes a change re-run measure and
    /// arrange.
    /// </summary>
    public static readonly DependencyProperty InnerMarginProperty = DependencyProperty.Register(
        nameof(InnerMargin), typeof(double), typeof(SpacedStackPanel),
        new FrameworkPropertyMetadata(0d /*defaultValue*/, FrameworkPropertyMetadataOptions.AffectsMeasure)
    );

    /// <summary>
    /// Stacking direction, Vertical by default; a change re-runs layout.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
        nameof(Orientation), typeof(Orientation), typeof(SpacedStackPanel),
        new FrameworkPropertyMetadata(Orientation.Vertical /*defaultValue*/, FrameworkPropertyMetadataOptions.AffectsMeasure)
    );

    /// <summary>
    /// LengthConverter lets XAML give the value with a unit such as px, in, cm or pt as well as a
    /// plain number.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
    public double InnerMargin
    {
        get => (double)GetValue(InnerMarginProperty);
        set => SetValue(InnerMarginProperty, value);
    }

    public Orientation Orientation
    {
        get => (Orientation)GetValue(OrientationProperty);
        set => SetValue(OrientationProperty, value);
    }

    /// <summary>
    /// Returns the summed extent along the stacking axis plus one gap per pair of visible children,
    /// and the largest extent across it. For example, vertical children of 50x20 and 80x30 with
    /// InnerMargin 10 give 80 wide and 20 + 30 + 10 = 60 high.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
        try
        {
            var calculatedWidth = 0d;
            var calculatedHeight = 0d;

            if (Orientation == Orientation.Vertical)
            {
                foreach (UIElement child in InternalChildren)
                {
                    // Each child is offered the whole available size, not what is left over, so
                    // later children are not squeezed as the stack fills; collapsed children
                    // report a zero desired size and add nothing.
                    child.Measure(availableSize);
                    var reqdS = child.DesiredSize;

                    calculatedWidth = Math.Max(reqdS.Width, calculatedWidth);
                    calculatedHeight += reqdS.Height;
                }

                // Gaps come only between visible children: n of them need n - 1 gaps, and zero or
                // one visible child needs none.
                if (InternalChildren.OfType<UIElement>().Count(c => c.Visibility != Visibility.Collapsed) > 1)
                {
                    calculatedHeight += (InternalChildren.OfType<UIElement>().Count(c => c.Visibility != Visibility.Collapsed) - 1) *
                        InnerMargin;
                }
            }
            else if (Orientation == Orientation.Horizontal)
            {
                foreach (UIElement child in InternalChildren)
                {
                    child.Measure(availableSize);
                    var reqdS = child.DesiredSize;

                    calculatedWidth += reqdS.Width;
                    calculatedHeight = Math.Max(reqdS.Height, calculatedHeight);
                }

                if (InternalChildren.OfType<UIElement>().Count(c => c.Visibility != Visibility.Collapsed) > 1)
                {
                    calculatedWidth += (InternalChildren.OfType<UIElement>().Count(c => c.Visibility != Visibility.Collapsed) - 1) *
                        InnerMargin;
                }
            }
            else
            {
                // Thrown for an Orientation value outside the enum; the catch below turns it into
                // a zero size.
                throw new ArgumentOutOfRangeException();
            }

            return new Size(calculatedWidth, calculatedHeight);
        }
        catch (Exception)
        {
            // Any failure while measuring makes the panel ask for no space instead of propagating
            // the exception.
            return new Size(0d, 0d);
        }
    }

    /// <summary>
    /// Places children at a running offset along the stacking axis using the DesiredSize values
    /// left by MeasureOverride, so measure must have run first.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
        try
        {
            if (Orientation == Orientation.Vertical)
            {
                var offset = 0d;

                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var child = InternalChildren[i];
                    // Skipping here keeps collapsed children from taking a slot or a gap, matching
                    // the visible count used in MeasureOverride.
                    if (child.Visibility == Visibility.Collapsed)
                    {
                        continue;
                    }

                    if (child is FrameworkElement elementChild)
                    {
                        Rect rect;
                        // In a vertical stack the child's HorizontalAlignment picks the x
                        // position: with finalSize.Width 100 and desired width 40, Center gives x
                        // = 30 and Right gives x = 60, while Stretch widens the child to the full
                        // 100.
                        switch (elementChild.HorizontalAlignment)
                        {
                            case HorizontalAlignment.Left:
                                rect = new Rect(0d, offset, elementChild.DesiredSize.Width, elementChild.DesiredSize.Height);
                                break;
                            case HorizontalAlignment.Center:
                                rect = new Rect((finalSize.Width - elementChild.DesiredSize.Width) / 2, offset,
                                    elementChild.DesiredSize.Width, elementChild.DesiredSize.Height);
                                break;
                            case HorizontalAlignment.Right:
                                rect = new Rect(finalSize.Width - elementChild.DesiredSize.Width, offset, elementChild.DesiredSize.Width,
                                    elementChild.DesiredSize.Height);
                                break;
                            case HorizontalAlignment.Stretch:
                                rect = new Rect(0d, offset, finalSize.Width, elementChild.DesiredSize.Height);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        elementChild.Arrange(rect);
                    }
                    else
                    {
                        // Elements that are not FrameworkElement have no alignment and are
                        // stretched across the full width.
                        child.Arrange(new Rect(0d, offset, finalSize.Width, child.DesiredSize.Height));
                    }

                    // The gap is added after every visible child, the last included, and is taken
                    // back off once in the returned size.
                    offset += child.DesiredSize.Height + InnerMargin;
                }

                // With heights 20 and 30 and InnerMargin 10 the offset ends at 70, so the panel
                // reports 60. With no visible child the offset stays 0, and Max keeps the height
                // at 0 instead of -InnerMargin.
                return new Size(finalSize.Width, Math.Max(offset - InnerMargin, 0d));
            }

            if (Orientation == Orientation.Horizontal)
            {
                var offset = 0d;
                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var child = InternalChildren[i];
                    if (child.Visibility == Visibility.Collapsed)
                    {
                        continue;
                    }

                    if (child is FrameworkElement elementChild)
                    {
                        Rect itemRect;
                        // Same scheme turned sideways: VerticalAlignment picks the y position, and
                        // Stretch gives the child the full finalSize.Height.
                        switch (elementChild.VerticalAlignment)
                        {
                            case VerticalAlignment.Top:
                                itemRect = new Rect(offset, 0, elementChild.DesiredSize.Width, elementChild.DesiredSize.Height);
                                break;
                            case VerticalAlignment.Center:
                                itemRect = new Rect(offset, (finalSize.Height - elementChild.DesiredSize.Height) / 2.0,
                                    elementChild.DesiredSize.Width, elementChild.DesiredSize.Height);
                                break;
                            case VerticalAlignment.Bottom:
                                itemRect = new Rect(offset, finalSize.Height - elementChild.DesiredSize.Height, elementChild.DesiredSize.Width,
                                    elementChild.DesiredSize.Height);
                                break;
                            case VerticalAlignment.Stretch:
                                itemRect = new Rect(offset, 0, elementChild.DesiredSize.Width, finalSize.Height);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        elementChild.Arrange(itemRect);
                    }
                    else
                    {
                        // Non-FrameworkElement children fill the full height of the row.
                        child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, finalSize.Height));
                    }

                    offset += child.DesiredSize.Width + InnerMargin;
                }

                return new Size(Math.Max(offset - InnerMargin, 0d), finalSize.Height);
            }

            // Reached only when Orientation is neither value; the catch then reports finalSize
            // unchanged.
            throw new ArgumentOutOfRangeException();
        }
        catch (Exception)
        {
            return finalSize;
        }
    }
}
