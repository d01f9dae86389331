/*
 * Scrolls a ScrollViewer automatically while the pointer sits in a band along its edges.
 * CheckAutoScroll receives pointer positions, turns the depth into that band into a
 * per-millisecond speed for each axis, and starts or stops a DispatcherTimer. Each tick moves the
 * offsets by speed times elapsed milliseconds times SpeedFactor, then raises AutoScrolled with the
 * distances it applied. LeftControl arms a check that stops the timer once the pointer moves more
 * than 20 units from where it left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace This.Controls
{
    /// <summary>
    /// Carries the offset change applied in one tick; negative values mean scrolling toward the
    /// left or top.
    /// </summary>
    public class AutoScrollEventArgs : EventArgs
    {
        public double VerticalScrollAmount { get; private set; }

        public double HorizontalScrollAmount { get; private set; }

        public AutoScrollEventArgs(double horizontalAmount, double verticalAmount)
        {
            this.HorizontalScrollAmount = horizontalAmount;
            this.VerticalScrollAmount = verticalAmount;
        }
    }

    public class AutoScrollHelper
    {
        private DispatcherTimer timer;
        private ScrollViewer scrollViewer;
        private static int runCount;

        public event EventHandler<AutoScrollEventArgs>? AutoScrolled;

        /// <summary>
        /// Scroll speed per elapsed millisecond, set by CheckAutoScroll: negative toward the start,
        /// positive toward the end, zero for no movement.
        /// </summary>
        private double VerticalScrollAmount { get; set; }
        private double HorizontalScrollAmount { get; set; }

        public double ScrollZoneSize { get; set; } = 32;

        /// <summary>
        /// Environment.TickCount of the previous tick or of Start, so each step scales with real
        /// elapsed time.
        /// </summary>
        private int lastUpdate;

        /// <summary>
        /// Position recorded by LeftControl; while it is set, each tick stops scrolling once the
        /// pointer has moved away from it.
        /// </summary>
        private Point? leftAtPoint;

        public double SpeedFactor { get; set; }

        public AutoScrollHelper(ScrollViewer scrollViewer)
        {
            this.SpeedFactor = 1;

            this.scrollViewer = scrollViewer;

            this.timer = new DispatcherTimer(DispatcherPriority.Background);
            this.timer.Tick += this.OnTick;
        }

        public bool IsRunning => this.timer.IsEnabled;

        public bool CanHorizontalScroll =>
            this.scrollViewer.HorizontalOffset >= 0 &&
            this.scrollViewer.HorizontalOffset <= this.scrollViewer.ScrollableWidth;

        public bool CanVerticalScroll =>
            this.scrollViewer.VerticalOffset >= 0 &&
            this.scrollViewer.VerticalOffset <= this.scrollViewer.ScrollableHeight;

        public void Start()
        {
            // Resetting the baseline keeps the first step from covering time spent while stopped.
            this.lastUpdate = Environment.TickCount;
            this.leftAtPoint = null;
            if (!this.timer.IsEnabled)
            {
                this.timer.Start();
                runCount++;
            }
        }

        public void LeftControl()
        {
            this.leftAtPoint = MouseUtilities.GetMousePosition();
        }

        public void Stop()
        {
            if (this.timer.IsEnabled)
            {
                this.timer.Stop();
                runCount--;
                this.HorizontalScrollAmount = 0;
                this.VerticalScrollAmount = 0;
                this.leftAtPoint = null;
            }
        }

        public void CheckAutoScroll(Point position)
        {
            this.leftAtPoint = null;
            if (this.scrollViewer == null) return;

            var size = this.ScrollZoneSize;

            this.HorizontalScrollAmount = 0;
            this.VerticalScrollAmount = 0;

            // Depth into a zone sets the speed. For example, ScrollZoneSize 32 and X 10 give |10 -
            // 32| = 22, which Interpolate turns into 0.22, so the horizontal amount is -0.22 per
            // millisecond.
            if (position.X < size && this.CanHorizontalScroll)
                this.HorizontalScrollAmount = -this.Interpolate(Math.Abs(position.X - size));
            if (position.Y < size && this.CanVerticalScroll)
                this.VerticalScrollAmount = -this.Interpolate(Math.Abs(position.Y - size));

            // These checks run after the left and top ones, so in a viewer narrower or shorter
            // than two zones the far edge wins for a point inside both.
            if (position.X > this.scrollViewer.ActualWidth - size && this.CanHorizontalScroll)
                this.HorizontalScrollAmount =  this.Interpolate(Math.Abs(position.X - (this.scrollViewer.ActualWidth - size)));
            if (position.Y > this.scrollViewer.ActualHeight - size && this.CanVerticalScroll)
                this.VerticalScrollAmount =  this.Interpolate(Math.Abs(position.Y - (this.scrollViewer.ActualHeight - size)));

            // Only transitions start or stop the timer; a running timer keeps going with the new
            // amounts.
            var doScroll = this.HorizontalScrollAmount != 0 || this.VerticalScrollAmount != 0;
            if (!this.IsRunning && doScroll)
                this.Start();
            else if (this.IsRunning && !doScroll)
                this.Stop();
        }

        private double Interpolate(double value)
        {
            // Speed grows by 0.01 per unit of depth and is capped at 2, which is reached 200 units
            // in.
            return Math.Min(value*.01, 2);
        }

        private void OnTick(object? sender, EventArgs e)
        {
            var position = MouseUtilities.GetMousePosition();

            // check if we moved the mouse away from the detection point
            if (this.leftAtPoint != null)
            {
                if (Math.Abs(position.X - this.leftAtPoint.Value.X) > 20 || Math.Abs(position.Y - this.leftAtPoint.Value.Y) > 20)
                {
                    this.Stop();
                    return;
                }
            }

            var interval = Environment.TickCount - this.lastUpdate;

            var vertical = 0.0;
            var horizontal = 0.0;
            var didScroll = false;

            // Two ticks within the same millisecond still move by one millisecond's worth.
            if (interval == 0)
                interval = 1;

            // scroll horizontal
            if (this.HorizontalScrollAmount > 0 && this.scrollViewer.HorizontalOffset < this.scrollViewer.ScrollableWidth ||
                this.HorizontalScrollAmount < 0 && this.scrollViewer.HorizontalOffset > 0)
            {
                // For example, amount 0.22, 16 ms elapsed and SpeedFactor 1 move the offset by
                // 3.52.
                this.scrollViewer.ScrollToHorizontalOffset(this.scrollViewer.HorizontalOffset + this.HorizontalScrollAmount * interval * this.SpeedFactor);
                horizontal = this.HorizontalScrollAmount * interval * this.SpeedFactor;
                didScroll = true;
            }
            // scroll vertical
            if (this.VerticalScrollAmount > 0 && this.scrollViewer.VerticalOffset < this.scrollViewer.ScrollableHeight ||
                this.VerticalScrollAmount < 0 && this.scrollViewer.VerticalOffset > 0)
            {
                this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset + this.VerticalScrollAmount * interval * this.SpeedFactor);
                vertical = this.VerticalScrollAmount * interval * this.SpeedFactor;
                didScroll = true;
            }
            // When neither axis can move any further, the timer ends.
            if (!didScroll)
                this.Stop();
            else if (this.AutoScrolled != null)
                this.AutoScrolled(this, new AutoScrollEventArgs(horizontal, vertical));
            this.lastUpdate = Environment.TickCount;
        }
    }
}
