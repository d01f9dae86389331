using System;

namespace This.Controls
{
    /// <summary>
    /// The drop zone of a matrix cell the pointer is over.
    /// </summary>
    public enum MatrixCellDropLocation
    {
        None,
        Center,
        Left,
        Top,
        Right,
        Bottom
    }

    /// <summary>
    /// Answer of a drop callback: Default lets the control rearrange the cells, Cancel keeps them.
    /// </summary>
    public enum MatrixCellDropResponse
    {
        Default,
        Cancel
    }

    /// <summary>
    /// Asked on a drop, or a drop preview, with the location, the dragged data and the target
    /// cell's data context.
    /// </summary>
    public delegate MatrixCellDropResponse MatrixCellDropHandler(MatrixCellDropLocation location, object dataObject, object targetDataContext);

    /// <summary>
    /// Raised for every cell the control creates, with the item it shows.
    /// </summary>
    public class MatrixControlItemDroppedEventArgs : EventArgs
    {
        public MatrixControlItemDroppedEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
