/*
 * Adds attached properties and a setup routine for AvalonEdit's TextEditor. SearchBoxEnabled
 * installs the built-in search panel. AutoScroll keeps the editor pinned to the end of its text
 * until the user scrolls up, and keeps its per-editor state in two more attached properties,
 * IsScrolledToEnd and TextScrollViewer. InitHighlighting registers two syntax definitions embedded
 * as resources, once per process, and must run before those names are looked up in
 * HighlightingManager.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Search;
using This.Internal;

namespace Lorvenex.Windows.Controls
{
    public static class AvalonEditExtensions
    {
        /// <summary>
        /// Shared by every caller of InitHighlighting. It is set only after both registrations
        /// return, so an exception leaves it false and the next call tries again.
        /// </summary>
        private static bool wasHighlightingInitDone = false;

        private static void OnSearchBoxEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textEditor = d as TextEditor;
            if (textEditor != null)
            {
                // Acts only on a false-to-true change; setting the property back to false leaves
                // an installed panel in place.
                if ((bool)e.NewValue == true && (bool)e.OldValue == false)
                {
                    SearchPanel.Install(textEditor.TextArea);
                }
            }
        }

        public static readonly DependencyProperty SearchBoxEnabledProperty =
            DependencyProperty.RegisterAttached("SearchBoxEnabled", typeof(bool),
            typeof(AvalonEditExtensions), new PropertyMetadata(false, OnSearchBoxEnabledChanged));

        public static bool GetSearchBoxEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(SearchBoxEnabledProperty);
        }

        public static void SetSearchBoxEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(SearchBoxEnabledProperty, value);
        }

        private static void OnAutoScrollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textEditor = d as TextEditor;
            if (textEditor != null)
            {
                if ((bool)e.NewValue == true && (bool)e.OldValue == false)
                {
                    // Starts in the following state so that the first text change scrolls to the
                    // end.
                    textEditor.SetValue(IsScrolledToEndProperty, true);
                    // Each false-to-true change adds another handler. It runs on every text change
                    // and scrolls only while IsScrolledToEnd is true.
                    textEditor.TextChanged += (object sender, EventArgs args) =>
                    {
                        if ((bool)textEditor.GetValue(IsScrolledToEndProperty) == true)
                        {
                            textEditor.ScrollToEnd();
                            // The ScrollViewer is looked up on the first text change, when the
                            // editor's template has produced it. Once found it is cached, so the
                            // lookup and the ScrollChanged subscription happen only once; if none
                            // is found, null is stored and the lookup repeats on the next change.
                            if (textEditor.GetValue(TextScrollViewerProperty) == null)
                            {
                                var visualChildren = textEditor.GetDescendants();
                                var scrollViewer = visualChildren.OfType<ScrollViewer>().FirstOrDefault();
                                textEditor.SetValue(TextScrollViewerProperty, scrollViewer);
                                if (scrollViewer != null)
                                {
                                    scrollViewer.ScrollChanged += new ScrollChangedEventHandler((object scrollSender, ScrollChangedEventArgs scrollArgs) =>
                                    {
                                        // Only events in which the content height did not change
                                        // are considered, so growth from appended text does not
                                        // toggle the following state.
                                        if (scrollArgs.ExtentHeightChange == 0)
                                        {
                                            // Any upward move while following stops following, so
                                            // new text no longer pulls the view down.
                                            if (scrollArgs.VerticalChange < 0 && (bool)textEditor.GetValue(IsScrolledToEndProperty) == true)
                                            {
                                                textEditor.SetValue(IsScrolledToEndProperty, false);
                                                return;
                                            }
                                            // Following resumes only when the offset exactly
                                            // equals the bottom position: with ExtentHeight 500
                                            // and ViewportHeight 200, that is a VerticalOffset of
                                            // 300.
                                            if ((bool)textEditor.GetValue(IsScrolledToEndProperty) == false && scrollArgs.VerticalOffset == scrollArgs.ExtentHeight - scrollArgs.ViewportHeight)
                                            {
                                                textEditor.SetValue(IsScrolledToEndProperty, true);
                                            }
                                        }
                                    });
                                }
                            }
                        }
                    };
                }
            }
        }

        public static readonly DependencyProperty AutoScrollProperty =
            DependencyProperty.RegisterAttached("AutoScroll", typeof(bool),
            typeof(AvalonEditExtensions), new PropertyMetadata(false, OnAutoScrollChanged));

        public static bool GetAutoScroll(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoScrollProperty);
        }

        public static void SetAutoScroll(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoScrollProperty, value);
        }

        /// <summary>
        /// Per-editor flag that the AutoScroll handlers read and write; true means text changes
        /// scroll to the end.
        /// </summary>
        public static readonly DependencyProperty IsScrolledToEndProperty =
            DependencyProperty.RegisterAttached("IsScrolledToEnd", typeof(bool),
            typeof(AvalonEditExtensions), new PropertyMetadata(false));

        public static bool GetIsScrolledToEnd(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsScrolledToEndProperty);
        }

        public static void SetIsScrolledToEnd(DependencyObject obj, bool value)
        {
            obj.SetValue(IsScrolledToEndProperty, value);
        }

        /// <summary>
        /// Per-editor cache of the ScrollViewer found by the AutoScroll handler; it stays null
        /// until one is found.
        /// </summary>
        public static readonly DependencyProperty TextScrollViewerProperty =
            DependencyProperty.RegisterAttached("TextScrollViewer", typeof(ScrollViewer),
            typeof(AvalonEditExtensions), new PropertyMetadata());

        public static ScrollViewer GetTextScrollViewer(DependencyObject obj)
        {
            return (ScrollViewer)obj.GetValue(TextScrollViewerProperty);
        }

        public static void SetTextScrollViewer(DependencyObject obj, ScrollViewer value)
        {
            obj.SetValue(TextScrollViewerProperty, value);
        }

        /// <summary>
        /// Loads both XSHD definitions, using the manager itself as resolver, and registers them
        /// under the names Logger and XUnit with no file extensions, so they can be reached only by
        /// name.
        /// </summary>
        public static void InitHighlighting()
        {
            if (wasHighlightingInitDone == true)
            {
                return;
            }
            // Resources are read from the assembly that holds this code, so the .xshd files must
            // be embedded there under these exact names.
            var assembly = Assembly.GetExecutingAssembly();
            string loggerHighlighting = $"Lorvenex.Resources.LoggerTextHighlighting.xshd";
            string xunitHighlighting = $"Lorvenex.Resources.XUnitTextHighlighting.xshd";

            using (var s = assembly.GetManifestResourceStream(loggerHighlighting))
            using (var reader = new System.Xml.XmlTextReader(s))
                HighlightingManager.Instance.RegisterHighlighting("Logger", null, HighlightingLoader.Load(reader, HighlightingManager.Instance));

            using (var s = assembly.GetManifestResourceStream(xunitHighlighting))
            using (var reader = new System.Xml.XmlTextReader(s))
                HighlightingManager.Instance.RegisterHighlighting("XUnit", null, HighlightingLoader.Load(reader, HighlightingManager.Instance));

            wasHighlightingInitDone = true;
        }
    }
}
