/*
 * TextBlock that shows a backslash-separated path shortened to fit its parent's width. The final
 * segment always stays whole, and dropped segments are replaced by an ellipsis. After loading it
 * listens to the parent's SizeChanged and recomputes the text on each size or Path change,
 * measuring candidates with FormattedText. By default leading segments are kept; with
 * ExpandFromEnd the first segment plus as many trailing segments as fit are kept.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lorvenex.Windows.Controls
{

    public class PathTextBlock : TextBlock
    {
        private FrameworkElement container;

        /// <summary>
        /// Passed to FormattedText so measured widths match the DPI the control is rendered at.
        /// </summary>
        protected double PixelsPerDip => VisualTreeHelper.GetDpi(this).PixelsPerDip;

        public PathTextBlock()
        {
            Loaded += HandleLoaded;
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // The logical parent is preferred and the visual parent is the fallback. Its width,
            // not this control's, is what the text must fit.
            container = (FrameworkElement)(Parent ?? VisualTreeHelper.GetParent(this)) ?? throw new InvalidOperationException("Container required.");
            container.SizeChanged += HandleContainerSizeChanged;
            UpdateText();
        }

        private void HandleContainerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateText();
        }

        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register("Path", typeof(string), typeof(PathTextBlock),
                new UIPropertyMetadata(null, OnPathChanged));

        protected virtual void OnPathChanged(string newValue, string oldValue)
        {
            UpdateText();
        }

        /// <summary>
        /// The static callback routes the change to the overridable instance method, which rebuilds
        /// the text.
        /// </summary>
        private static void OnPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is PathTextBlock p)
                p.OnPathChanged((string)e.NewValue, (string)e.OldValue);
        }


        public bool ExpandFromEnd
        {
            get { return (bool)GetValue(ExpandFromEndProperty); }
            set { SetValue(ExpandFromEndProperty, value); }
        }

        public static readonly DependencyProperty ExpandFromEndProperty =
            DependencyProperty.Register("ExpandFromEnd", typeof(bool), typeof(PathTextBlock),
                new UIPropertyMetadata(false, OnExpandFromEndChanged));

        protected virtual void OnExpandFromEndChanged(bool newValue, bool oldValue)
        {
        }

        private static void OnExpandFromEndChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is PathTextBlock p)
                p.OnExpandFromEndChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        private void UpdateText()
        {
            Text = GetTrimmedPath();
            InvalidateArrange();
        }

        private string GetTrimmedPath()
        {
            // Before layout, or without a measured container, there is no width to fit, so the
            // full path is shown.
            if (double.IsNaN(ActualWidth) || double.IsInfinity(ActualWidth) || container == null || container.ActualWidth == 0)
            {
                return Path;
            }

            if (Path == null)
            {
                return Path;
            }

            var builder = new System.Text.StringBuilder();
            var parts = Path.Split('\\').ToList();
            // The last segment, usually the file name, is always kept whole. It is removed by
            // position, so a path like "a\b\a" keeps its earlier "a" segment.
            var last = parts.Last();
            parts.RemoveAt(parts.Count - 1);
            var appendLeft = true;

            if (ExpandFromEnd)
            {
                // A path without backslashes has nothing to drop and is shown unchanged.
                if (!parts.Any())
                {
                    builder.Append(last);
                    return builder.ToString();
                }

                var first = parts[0];

                // Each trailing segment whose candidate fits moves from parts to the front of
                // builder. The loop stops at the first candidate that does not fit, or when only
                // the first segment remains.
                while (parts.Count > 1)
                {
                    var text = first + '\\';
                    text += @"...";
                    text += '\\';
                    text += parts[parts.Count - 1];
                    text += builder;
                    text += last;
                    // Three extra characters are measured with each candidate, so a string is
                    // accepted only with some width to spare.
                    text += "XYZ";

                    if (!CheckSize(text))
                    {
                        break;
                    }

                    builder.Insert(0, '\\');
                    builder.Insert(0, parts[parts.Count - 1]);
                    parts.RemoveAt(parts.Count - 1);
                    appendLeft = false;
                }

                // Example: C:\a\b\c\f.txt with only c fitting leaves parts [C:, a, b] and gives
                // C:\...\c\f.txt. If all fit, parts shrinks to [C:] and the full path results.
                if (parts.Count > 1 && !appendLeft)
                {
                    first += '\\';
                    first += @"...";
                    first += '\\';
                }
                else
                {
                    first += '\\';
                }

                builder.Insert(0, first);
                builder.Append(last);

                return builder.ToString();
            }

            // Example: C:\a\b\f.txt tries C:\...\f.txt, then C:\a\...\f.txt, appending each
            // fitting leading segment to builder.
            while (parts.Count > 0)
            {
                var text = builder.ToString();
                text += parts[0];
                text += '\\';
                text += @"...";
                text += '\\';
                text += last;
                text += "XYZ";

                if (!CheckSize(text))
                {
                    break;
                }

                builder.Append(parts[0]);
                builder.Append('\\');
                parts.RemoveAt(0);
                appendLeft = false;
            }

            // The ellipsis is added only if at least one leading segment fit and some remain. If
            // none fit, just the last segment is shown.
            if (parts.Count > 0 && !appendLeft)
            {
                builder.Append(@"...");
                builder.Append('\\');
            }

            builder.Append(last);

            return builder.ToString();
        }

        private bool CheckSize(string text)
        {
            var ft = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                FontFamily.GetTypefaces().First(),
                FontSize,
                Brushes.Black,
                PixelsPerDip);

            // Measurement uses the first typeface of FontFamily and the current FontSize. The
            // brush only satisfies the constructor. A candidate fits only when it is strictly
            // narrower than the container.
            return ft.Width < container.ActualWidth;
        }
    }
}
