using System.Windows;
using System.Windows.Input;

namespace This.Behaviors
{
    /// <summary>
    /// Class sets up behavior for invoking a command.
    /// </summary>
    public static class InvokeCommandBehavior
    {
        #region Event Attached Property
        /// <summary>
        /// Event Attached property
        /// </summary>
        /// <remarks>
        /// Using a DependencyProperty as the backing store for Event.  This enables animation, styling, binding, etc...
        /// </remarks>
        public static readonly DependencyProperty EventProperty =
            DependencyProperty.RegisterAttached(
                "Event",
                typeof(RoutedEvent),
                typeof(InvokeCommandBehavior),
                new PropertyMetadata(OnEventChanged));
        #endregion

        #region Get Event - Element Extensions
        /// <summary>
        /// Get Event method for Event Attached Property
        /// </summary>
        /// <param name="element">The object to get the Event Attached property from.</param>
        /// <returns>The value of the Event Attached property.</returns>
        public static RoutedEvent GetEvent(UIElement element)
        {
            return (RoutedEvent)element.GetValue(EventProperty);
        }
        #endregion

        #region Set Event - Element Extensions
        /// <summary>
        /// Set Event method for Event Attached Property
        /// </summary>
        /// <param name="element">The object to set the Event Attached property upon.</param>
        /// <param name="ev">The value of the Event Attached property.</param>
        public static void SetEvent(UIElement element, RoutedEvent ev)
        {
            element.SetValue(EventProperty, ev);
        }
        #endregion

        #region OnEventChanged - DependecyObject
        /// <summary>
        /// EventChanged Callback.
        /// </summary>
        /// <param name="d">The DependencyObject.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement target = (UIElement)d;

            // The old event's handler is removed before the new one is added, so changing the
            // event never leaves two subscriptions on the element.
            var oldKey = e.OldValue as RoutedEvent;
            if (oldKey != null)
            {
                // One shared static delegate is used so RemoveHandler finds the same instance that
                // AddHandler registered.
                target.RemoveHandler(oldKey, executeCommandHandler);
            }

            var newKey = e.NewValue as RoutedEvent;
            if (newKey != null)
            {
                // Passing false means events already marked handled by another control do not run
                // the command.
                target.AddHandler(newKey, executeCommandHandler, false);
            }
        }
        #endregion

        #region Command Attached Property
        /// <summary>
        /// Command Attached Property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(InvokeCommandBehavior),
                new PropertyMetadata(null));
        #endregion

        #region Get Command - Element
        /// <summary>
        /// Get Command method for Command Attached Property
        /// </summary>
        /// <param name="element">The object to get the ICommand property from.</param>
        /// <returns>The value of the Command Attached property.</returns>
        public static ICommand GetCommand(UIElement element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }
        #endregion

        #region Set Command - Element
        /// <summary>
        /// Set Command method for Command Attached Property
        /// </summary>
        /// <param name="element">The object to set the Command property upon.</param>
        /// <param name="command">The value of the Command Attached property.</param>
        public static void SetCommand(UIElement element, ICommand command)
        {
            element.SetValue(CommandProperty, command);
        }
        #endregion

        #region CommandParameter Attached Property
        /// <summary>
        /// CommandParameter Attached Property
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "CommandParameter",
                typeof(object),
                typeof(InvokeCommandBehavior),
                new PropertyMetadata(null));
        #endregion

        #region Get CommandParameter - Element
        /// <summary>
        /// Get CommandParameter method for CommandParameter Attached Property.
        /// </summary>
        /// <param name="element">The object to get the CommandParameter Attached property from.</param>
        /// <returns>The value of the CommandParameter Attached property.</returns>
        public static object GetCommandParameter(UIElement element)
        {
            return element.GetValue(CommandParameterProperty);
        }
        #endregion

        #region Set CommandParameter - Element
        /// <summary>
        /// Set CommandParameter method for CommandParameter Attached Property.
        /// </summary>
        /// <param name="element">The object to set the CommandParameter Attached property upon.</param>
        /// <param name="parameter">The value of the CommandParameter Attached property.</param>
        public static void SetCommandParameter(UIElement element, object parameter)
        {
            element.SetValue(CommandParameterProperty, parameter);
        }
        #endregion

        #region RoutedEventHandler - Element Extensions
        /// <summary>
        /// Routed Event Handler.
        /// </summary>
        private static readonly RoutedEventHandler executeCommandHandler = ExecuteCommand;

        /// <summary>
        /// Execute the command on this element with the command parameter, if there is one.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="routedEventArgs">The event arguments.</param>
        private static void ExecuteCommand(object sender, RoutedEventArgs routedEventArgs)
        {
            // The command and parameter are read when the event fires, so a binding that changes
            // later is still honoured.
            UIElement senderTarget = sender as UIElement;
            var command = GetCommand(senderTarget);
            var commandParameter = GetCommandParameter(senderTarget);
            // A null command does nothing.
            var routed = command as RoutedCommand;
            // A RoutedCommand is executed with the event source as its target and without a
            // CanExecute check here; any other command runs only when CanExecute returns true.
            if (routed != null)
                routed.Execute(commandParameter, (IInputElement)routedEventArgs.Source);
            else if (command != null && command.CanExecute(commandParameter))
                command.Execute(commandParameter);
        }
        #endregion
    }
}
