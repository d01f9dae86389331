using System.Windows;
using System.Windows.Input;

namespace This.Behaviors.DragAndDrop
{
    /// <summary>
    /// Decides on the effects while dragging over a target and does the drop.
    /// </summary>
    public interface IDropTargetHandler
    {
        void DragOver(DropContext context);

        void Drop(DropContext context);
    }

    /// <summary>
    /// Fills the drop context with what the pointer is over in the target element.
    /// </summary>
    public interface IUIElementDropHandler
    {
        void FillContext(FrameworkElement dropElement, DragEventArgs e, DropContext context, bool finalDrop);
    }

    /// <summary>
    /// Builds the drop context of a drag started on an element.
    /// </summary>
    public interface IUIElementDragHandler
    {
        DropContext GetDragData(FrameworkElement dragElement, MouseEventArgs e);
    }

    /// <summary>
    /// A drag handler that is told when its drag ended without a drop.
    /// </summary>
    public interface IUIElementDragCancelHandler
    {
        void CancelDragDrop(FrameworkElement dragElement, DropContext context);
    }

    /// <summary>
    /// Where the drop lands relative to the target item.
    /// </summary>
    public enum DragTargetType
    {
        None,
        Self,
        Above,
        Below
    }
}
