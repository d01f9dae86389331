/*
 * Animates one MatrixCell's Translation toward an offset and, on a full run, commits the move by
 * writing the target row and column into the cell and resetting the offset to zero. Preview runs
 * nudge the cell a tenth of the way toward the offset and back, leaving the nudge in place in
 * between. Every animation uses FillBehavior.Stop, so each completion handler writes the final
 * offset as the base value itself; only the Y animation's completion is hooked, as X and Y share
 * one duration.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace This.Controls
{    
    internal class MatrixCellMovement
    {
        private readonly TimeSpan duration;
        private readonly TimeSpan previewDuration;
        /// <summary>
        /// Fraction of the target offset used by previews, 0.1, so an offset of (200, 0) previews
        /// at (20, 0).
        /// </summary>
        private readonly double previewFactor;
        private readonly IEasingFunction easingFunction;

        private readonly MatrixCell cell;
        private readonly MatrixCellLocation targetLocation;
        /// <summary>
        /// Offset from the cell's grid slot, applied as the translation of its content.
        /// </summary>
        private readonly Point targetPoint;
        /// <summary>
        /// Optional; called with the cell after a full run has committed its new row and column.
        /// </summary>
        private readonly Action<MatrixCell> completedCallback;

        public MatrixCellMovement(MatrixCell cell,
                                  MatrixCellLocation targetLocation,
                                  Point targetPoint,
                                  Action<MatrixCell> completedCallback = null)
        {
            duration = TimeSpan.FromMilliseconds(250);
            previewDuration = TimeSpan.FromMilliseconds(125);
            previewFactor = 0.1;

            easingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut };

            this.cell = cell;
            this.targetLocation = targetLocation;
            this.targetPoint = targetPoint;
            this.completedCallback = completedCallback;
        }

        public MatrixCell Cell
        {
            get { return cell; }
        }

        public MatrixCellLocation TargetLocation
        {
            get { return targetLocation; }
        }

        public void Execute()
        {
            // Starting a new animation on each property replaces any running preview, continuing
            // from the current animated offset.
            var animX = new DoubleAnimation(targetPoint.X, duration, FillBehavior.Stop);
            animX.EasingFunction = easingFunction;
            var animY = new DoubleAnimation(targetPoint.Y, duration, FillBehavior.Stop);
            animY.Completed += OnAnimationCompleted;
            animY.EasingFunction = easingFunction;

            cell.Translation.BeginAnimation(TranslateTransform.XProperty, animX);
            cell.Translation.BeginAnimation(TranslateTransform.YProperty, animY);
        }

        public void StartPreview()
        {
            // Eases over 125 ms to a tenth of the target offset.
            var animX = new DoubleAnimation(targetPoint.X * previewFactor, previewDuration, FillBehavior.Stop);
            animX.EasingFunction = easingFunction;
            var animY = new DoubleAnimation(targetPoint.Y * previewFactor, previewDuration, FillBehavior.Stop);
            animY.Completed += OnStartPreviewCompleted;
            animY.EasingFunction = easingFunction;

            cell.Translation.BeginAnimation(TranslateTransform.XProperty, animX);
            cell.Translation.BeginAnimation(TranslateTransform.YProperty, animY);
        }

        public void StopPreview()
        {
            // Eases back to zero offset over 125 ms.
            var animX = new DoubleAnimation(0, previewDuration, FillBehavior.Stop);
            animX.EasingFunction = easingFunction;
            var animY = new DoubleAnimation(0, previewDuration, FillBehavior.Stop);
            animY.Completed += OnStopPreviewCompleted;
            animY.EasingFunction = easingFunction;

            cell.Translation.BeginAnimation(TranslateTransform.XProperty, animX);
            cell.Translation.BeginAnimation(TranslateTransform.YProperty, animY);
        }

        private void OnStopPreviewCompleted(object sender, EventArgs e)
        {
            // With FillBehavior.Stop the animated value is dropped when done, so the base offset
            // is set to zero here.
            cell.Translation.X = 0;
            cell.Translation.Y = 0;
        }

        private void OnStartPreviewCompleted(object sender, EventArgs e)
        {
            // Keeps the nudge after the preview animation stops, until StopPreview or Execute
            // runs.
            cell.Translation.X = targetPoint.X * previewFactor;
            cell.Translation.Y = targetPoint.Y * previewFactor;
        }
        
        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            // The grid slot changes at the same moment the offset returns to zero, so the cell
            // stays where the animation ended.
            cell.Column = targetLocation.Column;
            cell.Row = targetLocation.Row;
            cell.Translation.X = 0;
            cell.Translation.Y = 0;

            completedCallback?.Invoke(cell);
        }
    }
}
