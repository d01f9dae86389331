/*
 * A content control for one cell of a MatrixControl, placed by Grid row and column attached
 * properties and shifted on screen by a TranslateTransform on its content presenter. It forwards
 * Drop, DragEnter and DragLeave from its template drop-target parts, tagged with each part's
 * location, and mouse moves made with the left button held, to the MatrixControl given at
 * construction. MatrixCellMovement animates the Translation exposed here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace This.Controls
{
    public class MatrixCell : ContentControl
    {
        #region Fields

        /// <summary>
        /// Owning matrix that receives every drag, drop and mouse-move notification from this cell.
        /// </summary>
        private MatrixControl actualParent;
        private ContentPresenter contentPart;
        /// <summary>
        /// Created once per cell and attached as the content part's render transform whenever the
        /// template is applied.
        /// </summary>
        private TranslateTransform translation;

        #endregion

        #region Constructors

        static MatrixCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MatrixCell),
                new FrameworkPropertyMetadata(typeof(MatrixCell)));
        }

        public MatrixCell(MatrixControl actualParent)
        {
            this.actualParent = actualParent;

            MouseMove += OnMouseMove;

            translation = new TranslateTransform();
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Stored as the Grid.Column attached property, so a Grid parent places the cell by it.
        /// </summary>
        internal int Column
        {
            get
            {
                return Grid.GetColumn(this);
            }
            set
            {
                Grid.SetColumn(this, value);
            }
        }

        internal int Row
        {
            get
            {
                return Grid.GetRow(this);
            }
            set
            {
                Grid.SetRow(this, value);
            }
        }

        internal TranslateTransform Translation
        {
            get { return translation; }
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// Registered with a default of 0; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty DropAreaSizeProperty =
            DependencyProperty.Register("DropAreaSize",
                typeof(double),
                typeof(MatrixCell),
                new UIPropertyMetadata(0d));

        public double DropAreaSize
        {
            get { return (double)GetValue(DropAreaSizeProperty); }
            set { SetValue(DropAreaSizeProperty, value); }
        }

        public static readonly DependencyProperty PreviewLocationChangeProperty =
            DependencyProperty.Register("PreviewLocationChange",
                typeof(MatrixCellDropLocation),
                typeof(MatrixCell),
                new UIPropertyMetadata(MatrixCellDropLocation.None));

        /// <summary>
        /// Only used for previz animation mechanism.
        /// </summary>
        public MatrixCellDropLocation PreviewLocationChange
        {
            get { return (MatrixCellDropLocation)GetValue(PreviewLocationChangeProperty); }
            set { SetValue(PreviewLocationChangeProperty, value); }
        }

        #endregion

        #region Parts observation

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each named part is optional; parts missing from the template are skipped.
            ObserveDropTarget("PART_DropTargetCenter", MatrixCellDropLocation.Center);
            ObserveDropTarget("PART_DropTargetLeft", MatrixCellDropLocation.Left);
            ObserveDropTarget("PART_DropTargetTop", MatrixCellDropLocation.Top);
            ObserveDropTarget("PART_DropTargetRight", MatrixCellDropLocation.Right);
            ObserveDropTarget("PART_DropTargetBottom", MatrixCellDropLocation.Bottom);

            contentPart = GetTemplateChild("PART_Content") as ContentPresenter;
            if (contentPart != null)
                contentPart.RenderTransform = translation;
        }

        private void ObserveDropTarget(string partName, MatrixCellDropLocation location)
        {
            var dropTarget = GetTemplateChild(partName) as FrameworkElement;
            if (dropTarget != null)
            {
                // The lambdas capture location so each part reports its own side to the parent.
                dropTarget.Drop += (sender, e) => actualParent.OnDropOnCell(this, e, location);
                dropTarget.DragEnter += (sender, e) => actualParent.OnDragEnterOnCell(this, e, location);
                dropTarget.DragLeave += (sender, e) => actualParent.OnDragLeaveOnCell(this, e, location);
            }
        }

        #endregion

        #region Event listeners

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Every move with the left button held reports again, with the position relative to
            // this cell, so the parent receives repeated calls during one drag.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var position = e.GetPosition(this);
            actualParent.OnStartDraggingCell(this, position);
        }

        #endregion
    }
}
