/*
 * Provides attached-property drag-and-drop plumbing for WPF. AllowDrag turns an element into a
 * drag source and DropHandler turns it into a drop target, while the UI handler properties let
 * per-control strategies build and refine the shared DropContext. A mouse press makes the element
 * a static drag candidate. Moving past the system drag distance builds a DropContext, from the UI
 * drag handler or from DragData, and runs DragDrop.DoDragDrop. On the target side, enter, over and
 * drop read that context back, let the UI drop handler fill in target details, consult the
 * IDropTargetHandler and mirror the outcome into DropIdentifier.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace This.Behaviors.DragAndDrop;

public static class DragDropManager
{
    #region Public Dependency Properties

    public static readonly DependencyProperty DragDataProperty =
        DependencyProperty.RegisterAttached(
            "DragData",
            typeof(object),
            typeof(DragDropManager));

    /// <summary>
    /// Set on the drop target during drag-over to the offered DragTargetType or to None, and
    /// cleared to null on leave and drop.
    /// </summary>
    public static readonly DependencyProperty DropIdentifierProperty =
        DependencyProperty.RegisterAttached(
            "DropIdentifier",
            typeof(object),
            typeof(DragDropManager));

    public static readonly DependencyProperty AllowDragProperty =
        DependencyProperty.RegisterAttached(
            "AllowDrag",
            typeof(bool),
            typeof(DragDropManager),
            new PropertyMetadata(OnAllowDragChanged));

    public static readonly DependencyProperty DropHandlerProperty =
        DependencyProperty.RegisterAttached(
            "DropHandler",
            typeof(IDropTargetHandler),
            typeof(DragDropManager),
            new PropertyMetadata(OnDropHandlerChanged));

    public static readonly DependencyProperty UIDropHandlerProperty =
        DependencyProperty.RegisterAttached(
            "UIDropHandler",
            typeof(IUIElementDropHandler),
            typeof(DragDropManager));

    public static readonly DependencyProperty UIDragHandlerProperty =
        DependencyProperty.RegisterAttached(
            "UIDragHandler",
            typeof(IUIElementDragHandler),
            typeof(DragDropManager));

    /// <summary>
    /// Read by GetAncestorsAllowAutoExpand, which accepts the flag on the element itself or on any
    /// visual ancestor.
    /// </summary>
    public static readonly DependencyProperty AllowAutoExpandProperty =
        DependencyProperty.RegisterAttached(
            "AllowAutoExpand",
            typeof(bool),
            typeof(DragDropManager),
            new FrameworkPropertyMetadata(false));

    #endregion

    #region Handling Drag Candidates

    /// <summary>
    /// Static drag state shared by all elements: there is one candidate at a time, and further
    /// presses are ignored while dragElementCandidate is set.
    /// </summary>
    private static Point dragStartPoint;
    private static FrameworkElement dragElementCandidate;
    private static FrameworkElement dragElement;

    /// <summary>
    /// Cached so that AddHandler and RemoveHandler are given the same delegate instance.
    /// </summary>
    private static readonly MouseButtonEventHandler onElementMouseLeftButtonDownEventHandler =
        OnElementMouseLeftButtonDown;

    public static object GetDragData(FrameworkElement target)
    {
        return target.GetValue(DragDataProperty);
    }

    public static void SetDragData(FrameworkElement target, object dragData)
    {
        target.SetValue(DragDataProperty, dragData);
    }

    public static bool GetAllowDrag(FrameworkElement target)
    {
        return (bool)target.GetValue(AllowDragProperty);
    }

    public static void SetAllowDrag(FrameworkElement target, bool allowDrag)
    {
        target.SetValue(AllowDragProperty, allowDrag);
    }

    /// <summary>
    /// Throws for targets that are not FrameworkElements. The old handler is removed only when the
    /// previous value was true, so toggling leaves at most one subscription.
    /// </summary>
    private static void OnAllowDragChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not FrameworkElement element)
        {
            throw new InvalidOperationException(
                "DragDropManager.AllowDrag kann nur auf Elemente vom Typ FrameworkElement angewendet werden.");
        }

        if (e.OldValue is true)
        {
            element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, onElementMouseLeftButtonDownEventHandler);
        }

        if (e.NewValue is true)
        {
            // handledEventsToo is true, so the press is still seen when the element or a child has
            // already marked MouseLeftButtonDown handled.
            element.AddHandler(UIElement.MouseLeftButtonDownEvent, onElementMouseLeftButtonDownEventHandler, true);
        }
    }

    private static void OnElementMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // A press while a candidate already exists is ignored until CancelDrag clears it.
        if (dragElementCandidate != null)
        {
            return;
        }

        dragElementCandidate = (FrameworkElement)sender;
        dragStartPoint = e.GetPosition(dragElementCandidate);

        dragElementCandidate.PreviewMouseMove += OnDragCandidatePreviewMouseMove;
        dragElementCandidate.PreviewMouseLeftButtonUp += OnDragCandidatePreviewMouseLeftButtonUp;
        dragElementCandidate.MouseLeave += OnDragCandidateMouseLeave;
    }

    private static void CancelDrag()
    {
        if (dragElementCandidate == null)
        {
            return;
        }

        dragElementCandidate.PreviewMouseMove -= OnDragCandidatePreviewMouseMove;
        dragElementCandidate.PreviewMouseLeftButtonUp -= OnDragCandidatePreviewMouseLeftButtonUp;
        dragElementCandidate.MouseLeave -= OnDragCandidateMouseLeave;

        dragElementCandidate.ReleaseMouseCapture();

        dragElementCandidate = null;
    }

    /// <summary>
    /// Capturing the mouse once the pointer leaves keeps move and button-up events reaching the
    /// candidate. A fast drag out of the element therefore still starts, and a release outside
    /// still cancels.
    /// </summary>
    private static void OnDragCandidateMouseLeave(object sender, MouseEventArgs e)
    {
        // Handlers are only ever attached to the current candidate, so any other sender breaks
        // that rule.
        if (sender != dragElementCandidate)
        {
            throw new InvalidOperationException();
        }

        if (!dragElementCandidate.IsMouseCaptured)
        {
            dragElementCandidate.CaptureMouse();
        }
    }

    private static void OnDragCandidatePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (sender != dragElementCandidate)
        {
            throw new InvalidOperationException();
        }

        CancelDrag();
    }

    private static void OnDragCandidatePreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (sender != dragElementCandidate)
        {
            throw new InvalidOperationException();
        }

        var position = e.GetPosition(dragElementCandidate);

        // Either axis reaching its system threshold starts the drag: with a minimum of 4, moving 4
        // pixels right and 0 down qualifies.
        if (Math.Abs(position.X - dragStartPoint.X) >= SystemParameters.MinimumHorizontalDragDistance ||
            Math.Abs(position.Y - dragStartPoint.Y) >= SystemParameters.MinimumVerticalDragDistance)
        {
            // Saved before CancelDrag, which unsubscribes the candidate handlers, releases capture
            // and nulls the candidate field.
            dragElement = dragElementCandidate;

            CancelDrag();

            var uiDragHandler = GetUIDragHandler(dragElement);

            if (uiDragHandler != null)
            {
                // A null result from the UI drag handler falls back to a default context whose
                // single source item holds null data.
                var dropContext = uiDragHandler.GetDragData(dragElement, e) ?? CreateDefaultDragContext(null);

                if (dropContext.IsCanceled)
                {
                    return;
                }

                var data = new DataObject(typeof(DropContext), dropContext);

                // DoDragDrop blocks until the drop completes or is abandoned, and the allowed
                // effects come from the context.
                var result = DragDrop.DoDragDrop(dragElement, data, dropContext.Effects);

                // A result of None means nothing was dropped, and only UI drag handlers that also
                // implement IUIElementDragCancelHandler are told.
                if (result == DragDropEffects.None &&
                    uiDragHandler is IUIElementDragCancelHandler uiDragCacelHandler)
                {
                    uiDragCacelHandler.CancelDragDrop(dragElement, dropContext);
                }
            }
            else
            {
                // Without a UI drag handler, the element's DragData becomes the single source
                // item, and Scroll is allowed in addition to Copy and Move.
                var dropContext = CreateDefaultDragContext(GetDragData(dragElement));
                var data = new DataObject(typeof(DropContext), dropContext);

                DragDrop.DoDragDrop(
                    dragElement,
                    data,
                    DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
            }

            dragElement = null;
        }
    }

    #endregion

    #region Handling Drop Handlers

    public static IDropTargetHandler GetDropHandler(FrameworkElement target)
    {
        return (IDropTargetHandler)target.GetValue(DropHandlerProperty);
    }

    public static void SetDropHandler(FrameworkElement target, IDropTargetHandler dropHandler)
    {
        target.SetValue(DropHandlerProperty, dropHandler);
    }

    public static IUIElementDropHandler GetUIDropHandler(FrameworkElement target)
    {
        return (IUIElementDropHandler)target.GetValue(UIDropHandlerProperty);
    }

    public static void SetUIDropHandler(FrameworkElement target, IUIElementDropHandler dropHandler)
    {
        target.SetValue(UIDropHandlerProperty, dropHandler);
    }

    private static void OnDropHandlerChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not FrameworkElement element)
        {
            throw new InvalidOperationException(
                "DragDropManager.DropHandler kann nur auf Elemente vom Typ FrameworkElement angewendet werden.");
        }

        // Replacing one handler with another unsubscribes and then resubscribes, keeping exactly
        // one set of event handlers. The handler itself is looked up again on each event.
        if (e.OldValue != null)
        {
            element.DragEnter -= OnDropTargetDragEnter;
            element.DragOver -= OnDropTargetDragOver;
            element.DragLeave -= OnDropTargetDragLeave;
            element.Drop -= OnDrop;
        }

        if (e.NewValue != null)
        {
            // WPF raises no drag events on the element unless AllowDrop is true.
            element.AllowDrop = true;
            element.DragEnter += OnDropTargetDragEnter;
            element.DragOver += OnDropTargetDragOver;
            element.DragLeave += OnDropTargetDragLeave;
            element.Drop += OnDrop;
        }
    }

    private static void OnDropTargetDragEnter(object sender, DragEventArgs e)
    {
        // Enter is treated as the first drag-over, so effects and DropIdentifier are set
        // immediately.
        OnDropTargetDragOver(sender, e);
        e.Handled = true;
    }

    private static void OnDropTargetDragLeave(object sender, DragEventArgs e)
    {
        SetDropIdentifier((FrameworkElement)sender, null);

        e.Handled = true;
    }

    private static void OnDrop(object sender, DragEventArgs e)
    {
        var element = (FrameworkElement)sender;

        // Cleared before the handler check, so the indicator is reset even when no drop handler is
        // found.
        SetDropIdentifier(element, null);

        var dropHandler = GetDropHandler(element);
        var uiDropHandler = GetUIDropHandler(element);

        if (dropHandler == null)
        {
            return;
        }

        // The context is null when the data holds no DropContext, and the drop handler is still
        // called with that null.
        var dropContext = e.Data.GetData(typeof(DropContext)) as DropContext;

        if (uiDropHandler != null && dropContext != null)
        {
            // Passes finalDrop as true, which the ListBoxItem drop handler uses to skip
            // auto-scrolling.
            uiDropHandler.FillContext(element, e, dropContext, true);
        }

        dropHandler.Drop(dropContext);
        element.Focus();

        e.Handled = true;
    }

    private static void OnDropTargetDragOver(object sender, DragEventArgs e)
    {
        var element = (FrameworkElement)sender;

        var dropHandler = GetDropHandler(element);

        if (dropHandler == null)
        {
            return;
        }

        var uiDropHandler = GetUIDropHandler(element);
        var dropContext = e.Data.GetData(typeof(DropContext)) as DropContext;

        if (dropContext != null)
        {
            // The element's DataContext is the default target, which a UI drop handler may
            // overwrite with a more specific item.
            dropContext.TargetData = element.DataContext;

            if (uiDropHandler != null)
            {
                uiDropHandler.FillContext(element, e, dropContext, false);
            }

            dropHandler.DragOver(dropContext);

            // Only a single exact Move or Copy exposes the drag target. A combined Copy | Move,
            // Scroll or None all map to DragTargetType.None.
            if (dropContext.Effects == DragDropEffects.Move || dropContext.Effects == DragDropEffects.Copy)
            {
                SetDropIdentifier(element, dropContext.DragTarget);
            }
            else
            {
                SetDropIdentifier(element, DragTargetType.None);
            }

            // The handler's chosen effects are reported back as this drag-over's result.
            e.Effects = dropContext.Effects;
        }

        // Marked handled even without a DropContext, so an outer drop target does not also process
        // this drag.
        e.Handled = true;
    }

    #endregion

    #region UI Drag Handler

    public static IUIElementDragHandler GetUIDragHandler(FrameworkElement target)
    {
        return (IUIElementDragHandler)target.GetValue(UIDragHandlerProperty);
    }

    public static void SetUIDragHandler(FrameworkElement target, IUIElementDragHandler iuiElementDragHandler)
    {
        target.SetValue(UIDragHandlerProperty, iuiElementDragHandler);
    }

    #endregion

    #region Helper

    /// <summary>
    /// Creates a single source entry with no ParentData. It is used for DragData drags and as the
    /// fallback when a UI drag handler returns null.
    /// </summary>
    public static DropContext CreateDefaultDragContext(object dragData)
    {
        return new DropContext
        {
            SourceData = new List<DropContextSource> {new() {Data = dragData}},
            Effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll
        };
    }

    public static object GetDropIdentifier(FrameworkElement target)
    {
        return target.GetValue(DropIdentifierProperty);
    }

    public static void SetDropIdentifier(FrameworkElement target, object dropIdentifier)
    {
        target.SetValue(DropIdentifierProperty, dropIdentifier);
    }

    public static bool GetAllowAutoExpand(DependencyObject obj)
    {
        return (bool)obj.GetValue(AllowAutoExpandProperty);
    }

    public static void SetAllowAutoExpand(DependencyObject obj, bool value)
    {
        obj.SetValue(AllowAutoExpandProperty, value);
    }

    /// <summary>
    /// Checks the item, then each visual parent in turn, and returns false once the root's null
    /// parent is reached.
    /// </summary>
    internal static bool GetAncestorsAllowAutoExpand(DependencyObject item)
    {
        if (item == null)
        {
            return false;
        }

        if (GetAllowAutoExpand(item))
        {
            return true;
        }

        return GetAncestorsAllowAutoExpand(VisualTreeHelper.GetParent(item));
    }

    #endregion
}
