/*
 * Adorner that draws a red border 5 units wide around the adorned element, sized to its
 * ActualWidth and ActualHeight, with no fill.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace This.Modularity.Diagnostics {
    internal class ActivationElementAdorner : Adorner {
        public ActivationElementAdorner(UIElement adornedElement) : base(adornedElement) {
        }

        protected override void OnRender(DrawingContext drawingContext) {
            drawingContext.DrawRectangle(brush: null, pen, new Rect(0, 0, this.ActualWidth, this.ActualHeight));
        }

        /// <summary>
        /// One Pen is shared by every instance.
        /// </summary>
        private static Pen pen = new Pen(Brushes.Red, 5);
    }
}
