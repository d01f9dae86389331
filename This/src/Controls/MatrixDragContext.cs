using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace This.Controls
{
    /// <summary>
    /// State of one drag over a matrix control: the cell taken out at the start, the preview
    /// movements shown, and the drop preview control that follows the pointer over the panel.
    /// </summary>
    internal class MatrixDragContext
    {
        private readonly MatrixControl owner;
        private readonly Control dropPreview;
        private readonly TranslateTransform previewTranslation;

        public MatrixDragContext(MatrixControl owner, Control dropPreview)
        {
            this.owner = owner;
            this.dropPreview = dropPreview;
            previewTranslation = new TranslateTransform();
            dropPreview.RenderTransform = previewTranslation;
            dropPreview.IsHitTestVisible = false;
            dropPreview.Visibility = Visibility.Collapsed;
            CurrentPreviewMovements = new List<MatrixCellMovement>();
        }

        public bool IsDragging { get; private set; }

        /// <summary>
        /// True once the drop preview has been placed under the pointer, so a dropped cell can
        /// start its move from there.
        /// </summary>
        public bool IsReady { get; private set; }

        /// <summary>
        /// The cell being dragged, or null for an item dragged in from outside.
        /// </summary>
        public MatrixCell SourceCell { get; private set; }

        public MatrixCellLocation SourceLocation { get; private set; }

        /// <summary>
        /// Where the pointer grabbed the cell, relative to the cell.
        /// </summary>
        public Point DragOffset { get; set; }

        /// <summary>
        /// Top left of the drop preview on the panel.
        /// </summary>
        public Point CurrentDragVisualPosition { get; private set; }

        public List<MatrixCellMovement> CurrentPreviewMovements { get; set; }

        public void StartDrag(MatrixCell sourceCell, object dataObject)
        {
            IsDragging = true;
            IsReady = false;
            SourceCell = sourceCell;
            SourceLocation = sourceCell != null ? new MatrixCellLocation(sourceCell.Row, sourceCell.Column) : null;

            if (owner.DropPreviewStyle != null)
                dropPreview.Style = owner.DropPreviewStyle;
            dropPreview.Width = owner.ItemWidth;
            dropPreview.Height = owner.ItemHeight;
            if (dropPreview is ContentControl content)
            {
                content.ContentTemplate = owner.ItemTemplate;
                content.Content = dataObject;
            }
            dropPreview.Visibility = Visibility.Visible;
        }

        public void UpdateDrag(Point dragPosition)
        {
            if (!IsDragging)
                return;

            CurrentDragVisualPosition = new Point(dragPosition.X - DragOffset.X, dragPosition.Y - DragOffset.Y);
            previewTranslation.X = CurrentDragVisualPosition.X;
            previewTranslation.Y = CurrentDragVisualPosition.Y;
            IsReady = true;
        }

        public void StopDrag()
        {
            IsDragging = false;
            IsReady = false;
            SourceCell = null;
            SourceLocation = null;
            DragOffset = new Point();
            CurrentPreviewMovements.Clear();

            if (dropPreview is ContentControl content)
                content.Content = null;
            dropPreview.Visibility = Visibility.Collapsed;
        }
    }
}
