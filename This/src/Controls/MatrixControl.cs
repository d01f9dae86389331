/*
 * Shows data items as cells in a WPF Grid of fixed-size rows and columns, and lets the user
 * rearrange them or add new ones by drag and drop. A MatrixConfiguration (a two-dimensional item
 * array) is turned into MatrixCell children whenever it changes or the template is applied. After
 * a completed drop, the cells are read back into a new configuration. During a drag, the dragged
 * cell is taken off the panel and a MatrixDragContext tracks it, while the internal per-cell
 * handlers compute which neighbours must shift, preview those shifts, and finally execute them.
 * The template must have been applied before any drag, because the panel, drag context and scroll
 * helper all come from its named parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace This.Controls
{
    public class MatrixControl : Control
    {
        /// <summary>
        /// Consulted when an item is actually dropped on a cell; null counts as Default. Any other
        /// response skips all cell movements and puts the dragged cell back at its source location.
        /// </summary>
        public static readonly DependencyProperty MatrixCellDropResponseCallbackProperty = DependencyProperty.Register("MatrixCellDropResponseCallback", typeof(MatrixCellDropHandler), typeof(MatrixControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Consulted when a drag enters a cell; a response other than Default suppresses the
        /// movement preview for that cell.
        /// </summary>
        public static readonly DependencyProperty MatrixCellDropResponsePreviewCallbackProperty = DependencyProperty.Register("MatrixCellDropResponsePreviewCallback", typeof(MatrixCellDropHandler), typeof(MatrixControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Attached property: a non-None value turns any FrameworkElement into a drag source whose
        /// DataContext is dragged with this effect, and None removes that behaviour again.
        /// </summary>
        public static readonly DependencyProperty DragDropEffectProperty = DependencyProperty.RegisterAttached("DragDropEffect", typeof(DragDropEffects), typeof(MatrixControl), new FrameworkPropertyMetadata(DragDropEffects.None, OnDragDropEffectChanged));

        /// <summary>
        /// Setting a configuration that differs from the old one rebuilds every cell; after each
        /// completed drop the control writes a fresh configuration built from its cells back into
        /// this property.
        /// </summary>
        public static readonly DependencyProperty CurrentConfigurationProperty = DependencyProperty.Register("CurrentConfiguration", typeof(MatrixConfiguration), typeof(MatrixControl), new UIPropertyMetadata(null, OnCurrentConfigurationChanged));
        /// <summary>
        /// Pixel width of one grid column; 0 means UpdatePanelLayout does nothing in fixed-size
        /// mode, and in auto-size mode the value is computed and overwritten there.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(MatrixControl), new UIPropertyMetadata(0.0, OnItemWidthChanged));
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(MatrixControl), new UIPropertyMetadata(0.0, OnItemHeightChanged));
        /// <summary>
        /// Used as the format key when reading the dragged object from the drag data; a drop on the
        /// panel throws while it is null, and cell drags only start once it is set.
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty = DependencyProperty.Register("ItemType", typeof(Type), typeof(MatrixControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(MatrixControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ItemContainerStyleProperty = DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(MatrixControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ItemContainerDragStyleProperty = DependencyProperty.Register("ItemContainerDragStyle", typeof(Style), typeof(MatrixControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DropPreviewStyleProperty = DependencyProperty.Register("DropPreviewStyle", typeof(Style), typeof(MatrixControl), new UIPropertyMetadata(null));
        /// <summary>
        /// When true, UpdatePanelLayout divides the control's actual size by the configuration's
        /// column and row counts to get the item size.
        /// </summary>
        public static readonly DependencyProperty IsItemAutoSizeProperty = DependencyProperty.Register("IsItemAutoSize", typeof(bool), typeof(MatrixControl), new UIPropertyMetadata(false, OnIsItemAutoSizeChanged));


        /// <summary>
        /// Raised by every CreateNewCell call, so it also fires while a configuration is rebuilt
        /// and when a cancelled drag restores its source cell, not only for user drops.
        /// </summary>
        public event EventHandler<MatrixControlItemDroppedEventArgs> NewItemDropped;

        /// <summary>
        /// Same element as itemsPanelPart; all drag positions used for cell math are measured
        /// relative to it.
        /// </summary>
        private FrameworkElement dropTargetPart;
        private Grid itemsPanelPart;
        /// <summary>
        /// Created in OnApplyTemplate only when PART_DropPreview exists; holds the dragged cell,
        /// its source location, the drag offset and the preview movements of the current drag.
        /// </summary>
        private MatrixDragContext dragContext;
        private Control dropPreviewPart;
        private ScrollViewer scrollViewerPart;
        /// <summary>
        /// Created only when PART_ScrollViewer exists; it is fed pointer positions during a drag
        /// and stopped when a drop ends.
        /// </summary>
        private AutoScrollHelper autoScrollHelper;

        static MatrixControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MatrixControl), new FrameworkPropertyMetadata(typeof(MatrixControl)));
        }
        public MatrixControl()
        {
            // A new size changes how many rows and columns fit in view and, in auto-size mode, the
            // item size, so the grid definitions are rebuilt.
            SizeChanged += (sender, e) =>
            {
                UpdatePanelLayout();
            };
        }

        internal FrameworkElement DropTargetPart => dropTargetPart;
        public MatrixCellDropHandler MatrixCellDropResponseCallback
        {
            get => (MatrixCellDropHandler)GetValue(MatrixCellDropResponseCallbackProperty);
            set => SetValue(MatrixCellDropResponseCallbackProperty, value);
        }
        public MatrixCellDropHandler MatrixCellDropResponsePreviewCallback
        {
            get => (MatrixCellDropHandler)GetValue(MatrixCellDropResponsePreviewCallbackProperty);
            set => SetValue(MatrixCellDropResponsePreviewCallbackProperty, value);
        }
        public static DragDropEffects GetDragDropEffect(DependencyObject obj) => (DragDropEffects)obj.GetValue(DragDropEffectProperty);
        public static void SetDragDropEffect(DependencyObject obj, DragDropEffects value) => obj.SetValue(DragDropEffectProperty, value);
        private static void OnDragDropEffectChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Switching to None detaches the drag-start handler; any other value attaches it.
            if ((DragDropEffects)e.NewValue == DragDropEffects.None)
                (obj as FrameworkElement).MouseMove -= OnStartDraggingFromOutside;
            else
                (obj as FrameworkElement).MouseMove += OnStartDraggingFromOutside;
        }

        public MatrixConfiguration CurrentConfiguration
        {
            get => (MatrixConfiguration)GetValue(CurrentConfigurationProperty);
            set => SetValue(CurrentConfigurationProperty, value);
        }
        protected virtual void OnCurrentConfigurationChanged(MatrixConfiguration newValue, MatrixConfiguration oldValue)
        {
            // A null configuration leaves the existing cells in place; an equal one skips the
            // costly rebuild.
            if (newValue != null && !newValue.Equals(oldValue))
            {
                BuildCellsFromMatrixConfiguration(newValue);
                UpdatePanelLayout();
            }
        }
        private static void OnCurrentConfigurationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as MatrixControl;
            if (control != null) control.OnCurrentConfigurationChanged((MatrixConfiguration)e.NewValue, (MatrixConfiguration)e.OldValue);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }
        protected virtual void OnItemWidthChanged(double newValue, double oldValue)
        {
            // In auto-size mode UpdatePanelLayout sets ItemWidth itself, so skipping here prevents
            // it from re-entering itself through this handler.
            if (!IsItemAutoSize)
                UpdatePanelLayout();
        }
        private static void OnItemWidthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as MatrixControl;
            if (control != null) control.OnItemWidthChanged((double)e.NewValue, (double)e.OldValue);
        }
        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }
        protected virtual void OnItemHeightChanged(double newValue, double oldValue)
        {
            // Same guard as for the width: auto-size mode assigns ItemHeight inside
            // UpdatePanelLayout.
            if (!IsItemAutoSize)
                UpdatePanelLayout();
        }
        private static void OnItemHeightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as MatrixControl;
            if (control != null) control.OnItemHeightChanged((double)e.NewValue, (double)e.OldValue);
        }
        public Type ItemType
        {
            get => (Type)GetValue(ItemTypeProperty);
            set => SetValue(ItemTypeProperty, value);
        }
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }
        public Style ItemContainerStyle
        {
            get => (Style)GetValue(ItemContainerStyleProperty);
            set => SetValue(ItemContainerStyleProperty, value);
        }
        public Style ItemContainerDragStyle
        {
            get => (Style)GetValue(ItemContainerDragStyleProperty);
            set
            {
                SetValue(ItemContainerDragStyleProperty, value);
            }
        }
        public Style DropPreviewStyle
        {
            get => (Style)GetValue(DropPreviewStyleProperty);
            set => SetValue(DropPreviewStyleProperty, value);
        }
        public bool IsItemAutoSize
        {
            get => (bool)GetValue(IsItemAutoSizeProperty);
            set => SetValue(IsItemAutoSizeProperty, value);
        }
        protected virtual void OnIsItemAutoSizeChanged(bool newValue, bool oldValue)
        {
            // Toggling modes always relayouts, because the item size source switches between the
            // properties and the control size.
            UpdatePanelLayout();
        }
        private static void OnIsItemAutoSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as MatrixControl;
            if (control != null) control.OnIsItemAutoSizeChanged((bool)e.NewValue, (bool)e.OldValue);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template parts are looked up by name; a missing part leaves its field null.
            itemsPanelPart = GetTemplateChild("PART_ItemsPanel") as Grid;
            scrollViewerPart = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (scrollViewerPart != null)
            {
                // Only created when the template has a scroll viewer, since the helper scrolls
                // that viewer while dragging.
                autoScrollHelper = new AutoScrollHelper(scrollViewerPart);
                autoScrollHelper.SpeedFactor = 0.5;
            }
            // The items panel doubles as the drop target, so drag positions and grid coordinates
            // share one origin.
            dropTargetPart = itemsPanelPart;
            if (dropTargetPart != null)
            {
                // PreviewDragOver starts and updates drags, DragLeave aborts them,
                // QueryContinueDrag cancels aborted ones and Drop handles drops on empty panel
                // space.
                dropTargetPart.PreviewDragOver += OnDragOverPanel;
                dropTargetPart.DragLeave += OnDragLeave;
                dropTargetPart.QueryContinueDrag += OnQueryContinueDrag;
                dropTargetPart.Drop += OnDropOnPanel;
            }
            dropPreviewPart = GetTemplateChild("PART_DropPreview") as Control;
            if (dropPreviewPart != null)
            {
                dragContext = new MatrixDragContext(this, dropPreviewPart);
            }
            // Cells can only be added once the panel exists, so a configuration assigned before
            // the template was applied is built here.
            if (CurrentConfiguration != null)
                BuildCellsFromMatrixConfiguration(CurrentConfiguration);


            UpdatePanelLayout();
        }

        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            //
            // cancels the drag operation once it has been stopped in OnDragLeave
            // because the mouse left the control.
            //
            if (!dragContext.IsDragging)
            {
                e.Action = DragAction.Cancel;
            }
        }
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            // DragLeave also fires when the pointer crosses between child elements, so the pointer
            // is tested against the control's own visible bounds before the drag is aborted.
            var currentMousePosition = MouseUtilities.GetMousePosition(this);
            // The strip covered by a visible scroll bar counts as outside; for example, with
            // ActualWidth 400 and a 17-wide vertical bar, any X of 383 or more aborts the drag.
            var horizontalScrollbarOffset = scrollViewerPart.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? SystemParameters.HorizontalScrollBarHeight : 0;
            var verticalScrollbarOffset = scrollViewerPart.ComputedVerticalScrollBarVisibility == Visibility.Visible ? SystemParameters.VerticalScrollBarWidth : 0;

            if (currentMousePosition.X <= 0 ||
                currentMousePosition.Y <= 0 ||
                currentMousePosition.X >= ActualWidth - verticalScrollbarOffset ||
                currentMousePosition.Y >= ActualHeight - horizontalScrollbarOffset)
            {
                // The dragged cell was removed from the panel when the drag started, so it is
                // recreated at its source location; a drag from outside has no source cell and
                // nothing is restored.
                if (dragContext.SourceCell != null)
                    CreateNewCell(dragContext.SourceCell.Content, dragContext.SourceLocation);
                dragContext.StopDrag();
            }
        }
        /// <summary>
        /// Starts the drag on its first DragOver, then keeps auto-scrolling and moving the drag
        /// visual on every later one.
        /// </summary>
        private void OnDragOverPanel(object sender, DragEventArgs e)
        {
            var dragPosition = e.GetPosition(dropTargetPart);
            if (!dragContext.IsDragging)
            {
                // The dragged cell is found by its Content; for an item dragged in from outside no
                // cell matches, and the context then starts with no source cell, which later code
                // treats as a new item.
                var dataObject = e.Data.GetData(ItemType);
                var sourceCell = GetCellFromItem(dataObject);
                // The source cell leaves the panel while it is dragged, freeing its slot so swaps
                // and shifts can move into it.
                itemsPanelPart.Children.Remove(sourceCell);
                dragContext.StartDrag(sourceCell, dataObject);
            }
            else
            {
                autoScrollHelper.CheckAutoScroll(e.GetPosition(scrollViewerPart));
            }
            dragContext.UpdateDrag(dragPosition);
        }
        private void OnDropOnPanel(object sender, DragEventArgs e)
        {
            // Throws when ItemType is unset or the drop carries no effect.
            if (ItemType == null)
                throw new InvalidOperationException("ItemType needs to be set.");
            if (e.Effects == DragDropEffects.None)
                throw new InvalidOperationException("DragDropEffects needs to be set.");

            var dataObject = e.Data.GetData(ItemType);
            var dragPosition = e.GetPosition(dropTargetPart);

            // No target cell is passed, so GetCellMovements moves no neighbours and only the
            // dropped cell is placed at the slot under the pointer.
            ProcessDrop(dataObject, null, dragPosition);
        }
        internal void OnDropOnCell(object sender, DragEventArgs e, MatrixCellDropLocation location)
        {
            // Marked handled so the same Drop event, bubbling from the cell up to the panel, is
            // not processed a second time by OnDropOnPanel.
            e.Handled = true;

            var dataObject = e.Data.GetData(ItemType);
            var dragPosition = e.GetPosition(dropTargetPart);

            var targetCell = sender as MatrixCell;
            var responsePreview = MatrixCellDropResponseCallback == null ?
                MatrixCellDropResponse.Default :
                MatrixCellDropResponseCallback(location, dataObject, targetCell.DataContext);

            // Clears the cell's edge or centre highlight set on drag enter.
            targetCell.PreviewLocationChange = MatrixCellDropLocation.None;

            if (responsePreview == MatrixCellDropResponse.Default)
            {
                ProcessDrop(dataObject, targetCell, dragPosition, location);
            }
            else
            {
                // A non-Default response cancels this drop: the source cell is restored where it
                // was and the drag ends without adding the item.
                if (dragContext.SourceCell != null)
                    CreateNewCell(dragContext.SourceCell.Content, dragContext.SourceLocation);
                EndProcessDrop();
            }
        }
        /// <summary>
        /// The shared drop preview is shown only for centre drops; for edge drops it is hidden and
        /// the cell shows the location itself through PreviewLocationChange.
        /// </summary>
        internal void OnDragEnterOnCell(object sender, DragEventArgs e, MatrixCellDropLocation location)
        {
            var dataObject = e.Data.GetData(ItemType);
            var dragPosition = e.GetPosition(dropTargetPart);

            var targetCell = sender as MatrixCell;
            var responsePreview = MatrixCellDropResponsePreviewCallback == null ?
                MatrixCellDropResponse.Default :
                MatrixCellDropResponsePreviewCallback(location, dataObject, targetCell.DataContext);

            targetCell.PreviewLocationChange = location;
            (dropPreviewPart).Visibility = location == MatrixCellDropLocation.Center ? Visibility.Visible : Visibility.Collapsed;

            // Only a Default response starts animated previews of the neighbour shifts this drop
            // would cause.
            if (responsePreview == MatrixCellDropResponse.Default)
            {
                StartDropPreview(dataObject, targetCell, dragPosition, location);
            }
        }
        /// <summary>
        /// Undoes what OnDragEnterOnCell showed: clears the highlight, shows the shared preview
        /// again and reverts the previewed movements.
        /// </summary>
        internal void OnDragLeaveOnCell(object sender, DragEventArgs e, MatrixCellDropLocation location)
        {
            var dataObject = e.Data.GetData(ItemType);
            var dragPosition = e.GetPosition(dropTargetPart);

            var targetCell = sender as MatrixCell;
            targetCell.PreviewLocationChange = MatrixCellDropLocation.None;
            (dropPreviewPart).Visibility = Visibility.Visible;

            StopDropPreview(dataObject, targetCell, dragPosition, location);
        }
        internal void OnStartDraggingCell(MatrixCell cell, Point dragOffset)
        {
            // Without a drag context (no PART_DropPreview) cells cannot be dragged.
            if (dragContext == null)
                return;

            // Stored before the drag starts so the drag visual can keep the grab point under the
            // pointer.
            dragContext.DragOffset = dragOffset;

            if (ItemType != null)
                DragDrop.DoDragDrop(cell, cell.Content, DragDropEffects.Move);
        }
        private static void OnStartDraggingFromOutside(object sender, MouseEventArgs e)
        {
            // Every mouse move with the left button held over a registered source starts a drag of
            // its DataContext, using the effect stored on that element.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (sender is FrameworkElement fe && fe.DataContext != null)
                {
                    var dragDropEffectSource = MatrixControl.GetDragDropEffect(fe);
                    DragDrop.DoDragDrop(fe, fe.DataContext, dragDropEffectSource);
                }
            }
        }

        /// <summary>
        /// Drops the item at the slot under the pointer, shifts neighbours as needed, grows the
        /// grid to fit and then runs the moves.
        /// </summary>
        private void ProcessDrop(object item, MatrixCell targetCell, Point panelPosition, MatrixCellDropLocation dropLocation = MatrixCellDropLocation.Center)
        {
            // Integer division maps the pointer to a slot: with items 100 by 50, a drop at (250,
            // 120) gives column 2 and row 2.
            var column = (int)(panelPosition.X / ItemWidth);
            var row = (int)(panelPosition.Y / ItemHeight);

            // No source cell means the item came from outside the control rather than from an
            // existing cell.
            var isNewCell = dragContext.SourceCell == null;
            var sourceLocation = GetCellLocation(dragContext.SourceCell);
            var targetLocation = new MatrixCellLocation(row, column);

            // The new cell is already in the panel here, so GetGridSizeAfterMove's item-extent
            // checks count it.
            var droppedCell = CreateNewCell(item, targetLocation);

            var cellMovements = GetCellMovements(targetCell, droppedCell, isNewCell, sourceLocation, targetLocation, dropLocation);

            // The grid must already have the rows and columns that movements target before they
            // execute, otherwise cells moved past the last row or column would have no slot.
            var gridSize = GetGridSizeAfterMove(cellMovements);
            UpdatePanelLayout(gridSize.Column, gridSize.Row);

            cellMovements.ForEach(movement => movement.Execute());
            
            EndProcessDrop();
        }
        private void EndProcessDrop()
        {
            dragContext.StopDrag();
            autoScrollHelper.Stop();
        }
        /// <summary>
        /// Uses the same slot math as ProcessDrop but without a dropped cell, so only neighbour
        /// shifts are previewed; they are stored so StopDropPreview can revert exactly these.
        /// </summary>
        private void StartDropPreview(object item, MatrixCell targetCell, Point panelPosition, MatrixCellDropLocation dropLocation = MatrixCellDropLocation.Center)
        {
            var column = (int)(panelPosition.X / ItemWidth);
            var row = (int)(panelPosition.Y / ItemHeight);

            var isNewCell = dragContext.SourceCell == null;
            var sourceLocation = GetCellLocation(dragContext.SourceCell);
            var targetLocation = new MatrixCellLocation(row, column);

            dragContext.CurrentPreviewMovements = GetCellMovements(targetCell, null, isNewCell, sourceLocation, targetLocation, dropLocation);
            dragContext.CurrentPreviewMovements.ForEach(movement => movement.StartPreview());
        }
        private void StopDropPreview(object item, MatrixCell targetCell, Point panelPosition, MatrixCellDropLocation dropLocation = MatrixCellDropLocation.Center)
        {
            var column = (int)(panelPosition.X / ItemWidth);
            var row = (int)(panelPosition.Y / ItemHeight);

            var isNewCell = dragContext.SourceCell == null;
            var sourceLocation = GetCellLocation(dragContext.SourceCell);
            var targetLocation = new MatrixCellLocation(row, column);

            // Reverts each stored preview and empties the list so the next cell entered starts
            // from a clean state.
            dragContext.CurrentPreviewMovements.ForEach(movement => movement.StopPreview());
            dragContext.CurrentPreviewMovements.Clear();
        }
        /// <summary>
        /// Each dimension is the largest of the farthest movement target plus one, the extent of
        /// existing cells and what fits in view. For example, a move to column 4 needs 5 columns
        /// even if only 3 fit and cells reach column 3. The result carries the height as Row and
        /// the width as Column.
        /// </summary>
        private MatrixCellLocation GetGridSizeAfterMove(IEnumerable<MatrixCellMovement> cellMovements)
        {
            var targetWidth = cellMovements.Any() ? cellMovements.Max(movement => movement.TargetLocation.Column) + 1 : 0;
            var targetHeight = cellMovements.Any() ? cellMovements.Max(movement => movement.TargetLocation.Row) + 1 : 0;

            var gridWidth = Math.Max(targetWidth, Math.Max(GetColumnsFromItems(), GetColumnsFromSize()));
            var gridHeight = Math.Max(targetHeight, Math.Max(GetRowsFromItems(), GetRowsFromSize()));

            return new MatrixCellLocation(gridHeight, gridWidth);
        }
        /// <summary>
        /// Builds the list of cell moves a drop implies, plus the dropped cell's own move when one
        /// is given. Right and Bottom are normalised into Left and Top of the next cell, because
        /// dropping on the right half of (r, c) is the same as inserting before (r, c+1).
        /// </summary>
        private List<MatrixCellMovement> GetCellMovements(MatrixCell targetCell, MatrixCell droppedCell, bool isNewCell, MatrixCellLocation sourceLocation, MatrixCellLocation targetLocation, MatrixCellDropLocation dropLocation)
        {
            var cellMovements = new List<MatrixCellMovement>();
            if (dropLocation == MatrixCellDropLocation.Right)
            {
                dropLocation = MatrixCellDropLocation.Left;
                targetLocation = targetLocation.MoveRight();
                targetCell = GetCellAt(targetLocation);
            }
            else if (dropLocation == MatrixCellDropLocation.Bottom)
            {
                dropLocation = MatrixCellDropLocation.Top;
                targetLocation = targetLocation.MoveDown();
                targetCell = GetCellAt(targetLocation);
            }

            // With no cell at the resolved slot nothing needs to make room, so no neighbour moves.
            if (targetCell == null)
                dropLocation = MatrixCellDropLocation.None;

            if (dropLocation == MatrixCellDropLocation.Center)
            {
                // A new item takes the target's slot, and the target cell is pushed to a free
                // neighbour.
                if (isNewCell)
                {
                    var location = GetFreeNeighborLocation(targetLocation);
                    // All four neighbours are occupied, so the run of cells from the target down
                    // the column shifts one row down instead.
                    if (location == null)
                    {
                        var contiguousCells = GetContiguousCellsInColumn(targetLocation.Column, targetLocation.Row);
                        foreach (var cell in contiguousCells)
                        {
                            var cellTargetLocation = GetCellLocation(cell).MoveDown();
                            var relativeMovement = GetRelativeMovement(GetCellLocation(cell), cellTargetLocation);

                            cellMovements.Add(new MatrixCellMovement(cell, cellTargetLocation, relativeMovement));
                        }
                    }
                    else
                    {
                        var relativeMovement = GetRelativeMovement(GetCellLocation(targetCell), location);
                        cellMovements.Add(new MatrixCellMovement(targetCell, location, relativeMovement));
                    }
                }
                else
                {
                    // An existing item swaps with the target cell, which moves into the slot the
                    // dragged cell vacated.
                    var relativeMovement = GetRelativeMovement(GetCellLocation(targetCell), sourceLocation);
                    cellMovements.Add(new MatrixCellMovement(targetCell, sourceLocation, relativeMovement));
                }
            }
            else if (dropLocation == MatrixCellDropLocation.Left)
            {
                // Inserting before a cell shifts the unbroken run from it rightwards by one
                // column. For example, with cells at columns 1, 2 and 3 and column 4 empty, a drop
                // on the left of column 1 moves them to 2, 3 and 4.
                var contiguousCells = GetContiguousCellsInRow(targetLocation.Row, targetLocation.Column);
                foreach (var cell in contiguousCells)
                {
                    var cellTargetLocation = GetCellLocation(cell).MoveRight();
                    var relativeMovement = GetRelativeMovement(GetCellLocation(cell), cellTargetLocation);
                    cellMovements.Add(new MatrixCellMovement(cell, cellTargetLocation, relativeMovement));
                }
            }
            else if (dropLocation == MatrixCellDropLocation.Top)
            {
                // Inserting above a cell shifts the unbroken run from it downwards by one row.
                var contiguousCells = GetContiguousCellsInColumn(targetLocation.Column, targetLocation.Row);
                foreach (var cell in contiguousCells)
                {
                    var cellTargetLocation = GetCellLocation(cell).MoveDown();
                    var relativeMovement = GetRelativeMovement(GetCellLocation(cell), cellTargetLocation);
                    cellMovements.Add(new MatrixCellMovement(cell, cellTargetLocation, relativeMovement));
                }
            }

            if (droppedCell != null)
            {
                // The dropped cell's own move is only added when the drag context reports ready.
                if (dragContext?.IsReady == true)
                {
                    cellMovements.Add(GetDroppedCellMovement(droppedCell, targetLocation));
                }
            }

            return cellMovements;
        }
        /// <summary>
        /// The new cell is placed in its final slot but offset back to where the drag visual
        /// currently is, then moved toward zero offset so it appears to glide into place. For
        /// example, with the visual at (130, 60) and items 100 by 50, slot (1, 1) sits at (100,
        /// 50), giving a starting offset of (30, 10).
        /// </summary>
        private MatrixCellMovement GetDroppedCellMovement(MatrixCell droppedCell, MatrixCellLocation targetLocation)
        {
            var relativeOrigin = dragContext.CurrentDragVisualPosition;
            var gridTargetLocation = GetPointFromCellLocation(targetLocation);

            droppedCell.Translation.X = relativeOrigin.X - gridTargetLocation.X;
            droppedCell.Translation.Y = relativeOrigin.Y - gridTargetLocation.Y;

            SetCellLocation(droppedCell, targetLocation);

            var target = new Point(0, 0);
            return new MatrixCellMovement(droppedCell, targetLocation, target, MoveCellsCompleted);
        }
        /// <summary>
        /// Runs when the dropped cell's move completes; the configuration is rebuilt at Background
        /// priority so it happens after the dispatcher's pending higher-priority work.
        /// </summary>
        private void MoveCellsCompleted(MatrixCell droppedCell)
        {
            droppedCell.BringIntoView();

            Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateMatrixConfiguration();
            }), System.Windows.Threading.DispatcherPriority.Background);

        }
        /// <summary>
        /// Checks right, then down, then left, then up, and returns the first empty neighbour slot;
        /// it returns null only when all four are occupied.
        /// </summary>
        private MatrixCellLocation GetFreeNeighborLocation(MatrixCellLocation centerLocation)
        {
            var leftCell = GetCellAt(centerLocation.MoveLeft());
            var topCell = GetCellAt(centerLocation.MoveUp());
            var rightCell = GetCellAt(centerLocation.MoveRight());
            var bottomCell = GetCellAt(centerLocation.MoveDown());

            if (rightCell != null)
            {
                if (bottomCell != null)
                {
                    if (leftCell != null)
                    {
                        if (topCell != null)
                            return null;
                        return centerLocation.MoveUp();
                    }
                    return centerLocation.MoveLeft();
                }
                return centerLocation.MoveDown();
            }
            return centerLocation.MoveRight();
        }

        /// <summary>
        /// Content and DataContext both hold the item; Content is what GetCellFromItem and
        /// UpdateMatrixConfiguration read back.
        /// </summary>
        private MatrixCell CreateNewCell(object dataObject, MatrixCellLocation location)
        {
            var newCell = new MatrixCell(this)
            {
                Style = ItemContainerStyle,
                ContentTemplate = ItemTemplate,
                Content = dataObject,
                DataContext = dataObject
            };

            SetCellLocation(newCell, location);

            // Without a panel the cell is built but never shown, although NewItemDropped is still
            // raised.
            itemsPanelPart?.Children?.Add(newCell);

            NewItemDropped?.Invoke(this, new MatrixControlItemDroppedEventArgs(dataObject));

            return newCell;
        }
        /// <summary>
        /// Writes the cells back as an array sized to their extent, with empty slots as null; for
        /// example, cells at (0, 0) and (2, 1) give a 3-by-2 array holding four nulls.
        /// </summary>
        private void UpdateMatrixConfiguration()
        {
            var cells = GetCells();
            if (!cells.Any())
            {
                // With no cells the configuration becomes a 0-by-0 array.
                CurrentConfiguration = new MatrixConfiguration(new object[0, 0]);
                return;
            }

            var columns = GetColumnsFromItems();
            var items = new object[GetRowsFromItems(), columns];
            foreach (var cell in cells)
            {
                items[cell.Row, cell.Column] = cell.Content;
            }
            CurrentConfiguration = new MatrixConfiguration(items);

        }
        /// <summary>
        /// Clears the panel first, then creates one cell per non-null entry; null entries stay
        /// empty slots.
        /// </summary>
        private void BuildCellsFromMatrixConfiguration(MatrixConfiguration configuration)
        {
            itemsPanelPart?.Children?.Clear();
            for (int c = 0; c < configuration.Columns; c++)
            {
                for (int r = 0; r < configuration.Rows; r++)
                {
                    var data = configuration.Items[r, c];
                    if (data != null)
                        CreateNewCell(data, new MatrixCellLocation(r, c));
                }
            }
        }
        /// <summary>
        /// Rebuilds the Grid's row and column definitions; the optional overrides replace the
        /// computed counts, as ProcessDrop does with its grown size.
        /// </summary>
        private void UpdatePanelLayout(int? overrideColumns = null, int? overrideRows = null)
        {
            if (itemsPanelPart == null)
                return;

            if (!IsItemAutoSize)
            {
                // In fixed-size mode a zero item size means the control is not configured yet, so
                // there is nothing to lay out.
                if (ItemWidth == 0 || ItemHeight == 0)
                    return;
            }

            if (IsItemAutoSize)
            {
                var maxRows = CurrentConfiguration?.Rows ?? 0;
                var maxColumns = CurrentConfiguration?.Columns ?? 0;
                // Auto size splits the control evenly: 600 wide with 3 configuration columns gives
                // 200 per column.
                ItemWidth = maxColumns == 0 ? 0 : (ActualWidth / maxColumns);
                ItemHeight = maxRows == 0 ? 0 : (ActualHeight / maxRows);

                // A zero size arises with an empty or missing configuration; layout is skipped
                // rather than creating zero-sized slots.
                if (double.IsNaN(ItemWidth) || double.IsNaN(ItemHeight) || ItemWidth == 0 || ItemHeight == 0)
                    return;
            }

            // At least as many rows as fill the view are created, so empty space stays droppable;
            // for example, ActualHeight 230 with ItemHeight 50 gives 5 rows even for a single
            // item.
            var rows = overrideRows != null ? overrideRows.Value : Math.Max(GetRowsFromSize(), GetRowsFromItems());
            var columns = overrideColumns != null ? overrideColumns.Value : Math.Max(GetColumnsFromSize(), GetColumnsFromItems());

            itemsPanelPart.RowDefinitions.Clear();
            itemsPanelPart.ColumnDefinitions.Clear();

            for (int i = 0; i < columns; i++)
                itemsPanelPart.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(ItemWidth) });
            for (int i = 0; i < rows; i++)
                itemsPanelPart.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(ItemHeight) });

            // The panel is sized explicitly so the scroll viewer can scroll over grids larger than
            // the view.
            itemsPanelPart.Width = ItemWidth * columns;
            itemsPanelPart.Height = ItemHeight * rows;

            // Forces layout right away so the new rows and columns exist before callers continue,
            // such as ProcessDrop executing its moves.
            UpdateLayout();
        }

        /// <summary>
        /// Top-left pixel of a slot; row 2, column 3 with items 100 by 50 gives (300, 100).
        /// </summary>
        private Point GetPointFromCellLocation(MatrixCellLocation location)
        {
            return new Point(location.Column * ItemWidth, location.Row * ItemHeight);
        }
        /// <summary>
        /// Pixel offset between two slots; moving from column 1 to column 2 with width 100 gives
        /// (100, 0).
        /// </summary>
        private Point GetRelativeMovement(MatrixCellLocation sourceLocation, MatrixCellLocation targetLocation)
        {
            var sourcePoint = GetPointFromCellLocation(sourceLocation);
            var targetPoint = GetPointFromCellLocation(targetLocation);

            return new Point(targetPoint.X - sourcePoint.X, targetPoint.Y - sourcePoint.Y);
        }
        /// <summary>
        /// Linear search over all panel children on every call.
        /// </summary>
        private MatrixCell GetCellAt(int column, int row) => GetCells().FirstOrDefault(cell => cell.Column == column && cell.Row == row);
        private MatrixCell GetCellAt(MatrixCellLocation location) => GetCellAt(location.Column, location.Row);
        private List<MatrixCell> GetContiguousCellsInColumn(int column, int startRow = 0)
        {
            // The range is lazy and effectively unbounded; TakeWhile stops at the first empty
            // slot, so cells at rows 2, 3 and 5 searched from row 2 return only rows 2 and 3.
            return Enumerable
                .Range(startRow, int.MaxValue - startRow - 1)
                .Select(i => GetCellAt(column, i))
                .TakeWhile(c => c != null)
                .ToList();
        }
        private List<MatrixCell> GetContiguousCellsInRow(int row, int startColumn = 0)
        {
            return Enumerable
                .Range(startColumn, int.MaxValue - startColumn - 1)
                .Select(i => GetCellAt(i, row))
                .TakeWhile(c => c != null)
                .ToList();
        }
        private List<MatrixCell> GetCells()
        {
            // Returns a snapshot list, so callers can change the panel's children while using it.
            return itemsPanelPart.Children.OfType<MatrixCell>().ToList();
        }
        private MatrixCellLocation GetCellLocation(MatrixCell cell)
        {
            if (cell != null)
                return new MatrixCellLocation(cell.Row, cell.Column);
            // A null cell, as for items dragged in from outside, has no location.
            return null;
        }
        private void SetCellLocation(MatrixCell cell, MatrixCellLocation location)
        {
            cell.Column = location.Column;
            cell.Row = location.Row;
        }
        private MatrixCell GetCellFromItem(object item)
        {
            // Compares by reference, so only the very object used as a cell's Content matches.
            return GetCells().FirstOrDefault(c => c.Content == item);
        }
        private int GetRowsFromSize()
        {
            // Rows needed to fill the visible height, counting a final partial row as one.
            return (int)Math.Ceiling(ActualHeight / ItemHeight);
        }
        private int GetColumnsFromSize()
        {
            return (int)Math.Ceiling(ActualWidth / ItemWidth);
        }
        private int GetRowsFromItems()
        {
            var items = GetCells();
            if (!items.Any())
                return 0;

            // Uses extent, not count: a single cell at row 4 still needs 5 rows.
            return items.Max(cell => cell.Row) + 1;
        }
        private int GetColumnsFromItems()
        {
            var items = GetCells();
            if (!items.Any())
                return 0;

            return items.Max(cell => cell.Column) + 1;
        }
    }
}
