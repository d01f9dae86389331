/*
 * Links a PasswordBox's Password to the behavior's Password dependency property in both
 * directions, so the property can be data-bound. Changes to the property are pushed into the box,
 * and the box's PasswordChanged event writes the typed text back into the property.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace This.Behaviors
{
    /// <summary>
    /// Behavior that allows a PasswordBox to bind to a Password property.
    /// </summary>
    public class PasswordBindingBehavior : Behavior<PasswordBox>
    {
        #region Password (DependencyProperty)
        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(
                "Password",
                typeof(string),
                typeof(PasswordBindingBehavior),
                new UIPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnPasswordChanged)));

        /// <summary>
        /// The comparison breaks the loop that would otherwise form: typing sets Password through
        /// OnPasswordBoxValueChanged, which lands here, and writing the same text into the box
        /// would raise PasswordChanged again.
        /// </summary>
        protected virtual void OnPasswordChanged(string newValue, string oldValue)
        {
            // only handle this event when the property is attached to a PasswordBox
            // and when the new value is different than the current value.
            if (AssociatedObject != null)
            {
                if (AssociatedObject.Password != newValue)
                    AssociatedObject.Password = newValue;
            }
        }

        /// <summary>
        /// Static callback required by the property metadata. It forwards to the virtual instance
        /// overload, so a subclass can override the reaction to a new value.
        /// </summary>
        private static void OnPasswordChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is PasswordBindingBehavior behavior)
                behavior.OnPasswordChanged((string)e.NewValue, (string)e.OldValue);
        }
        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject != null)
            {
                // The current property value is pushed into the box before PasswordChanged is
                // hooked, so this initial write does not flow back into Password.
                AssociatedObject.Password = Password;
                AssociatedObject.PasswordChanged += OnPasswordBoxValueChanged;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
                AssociatedObject.PasswordChanged -= OnPasswordBoxValueChanged;

            base.OnDetaching();
        }

        private void OnPasswordBoxValueChanged(object sender, RoutedEventArgs e)
        {
            Password = AssociatedObject.Password;
        }
    }
}
