/*
 * Each time LoginFailed changes value, finds the PasswordBox among this control's descendants
 * whose Name equals PasswordBoxName, then selects all of its text and gives it focus. If
 * PasswordBoxName is null or empty, nothing happens. The PasswordBoxName change callback is an
 * empty virtual hook, so setting a new name does not move focus by itself.
 */
using System.Windows;
using System.Windows.Controls;
using This.Internal;

namespace Lorvenex.Windows.Controls
{
    public class PasswordStateControl : ContentControl
    {
        #region Static Constructor

        static PasswordStateControl()
        {
            //Sets the default value of the LoginFailed property to false and
            //registers OnLoginFailedChanged method as the PropertyChangedCallback
            //notification process
            LoginFailedProperty = DependencyProperty.Register(
                "LoginFailed",
                typeof(bool),
                typeof(PasswordStateControl),
                new UIPropertyMetadata(false, OnLoginFailedChanged));

            //Sets the default value of the PasswordBoxName property to null
            PasswordBoxNameProperty = DependencyProperty.Register(
                "PasswordBoxName",
                typeof(string),
                typeof(PasswordStateControl),
                new UIPropertyMetadata(null, OnPasswordBoxNameChanged));

            // Makes the control look up a theme style keyed by PasswordStateControl rather than
            // the ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordStateControl),
                                                        new FrameworkPropertyMetadata(typeof(PasswordStateControl)));
        }

        #endregion

        #region Bindable Properties

        public static readonly DependencyProperty LoginFailedProperty;

        public bool LoginFailed
        {
            get { return (bool)GetValue(LoginFailedProperty); }
            set { SetValue(LoginFailedProperty, value); }
        }

        #region OnLoginFailedChanged Method

        private static void OnLoginFailedChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is PasswordStateControl)
            {
                ((PasswordStateControl)sender).OnLoginFailedChanged(
                    (bool)e.NewValue,
                    (bool)e.OldValue);
            }
        }

        /// <summary>
        /// Runs on both transitions, true to false as well as false to true. Because the callback
        /// fires only on an actual change, setting true twice in a row does not refocus the box.
        /// </summary>
        protected virtual void OnLoginFailedChanged(bool newValue, bool oldValue)
        {
            if (string.IsNullOrEmpty(PasswordBoxName))
            {
                return;
            }


            // The name comparison uses string equality, so it is exact and case-sensitive. If no
            // descendant matches, the cast gives null and nothing is selected or focused.
            var passwordBox = VisualTreeHelperEx.GetDescendant(this, 
                d1 => d1 is PasswordBox && ((PasswordBox)d1).Name == PasswordBoxName) as PasswordBox;

            if (passwordBox != null)
            {
                // Selecting everything before focusing means the next keystrokes replace the
                // previous entry instead of adding to it.
                passwordBox?.SelectAll();
                passwordBox?.Focus();
            }

        }

        #endregion



        public static readonly DependencyProperty PasswordBoxNameProperty;

        public string PasswordBoxName
        {
            get { return (string)GetValue(PasswordBoxNameProperty); }
            set { SetValue(PasswordBoxNameProperty, value); }
        }

        private bool IsNamedPasswordBox(DependencyObject d)
        {
            return d is PasswordBox && ((PasswordBox)d).Name == PasswordBoxName;
        }
        #region OnPasswordBoxNameChanged Method

        private static void OnPasswordBoxNameChanged(DependencyObject sender,
           DependencyPropertyChangedEventArgs e)
        {
            if (sender is PasswordStateControl)
            {
                ((PasswordStateControl)sender).OnPasswordBoxNameChanged(
                    (string)e.NewValue,
                    (string)e.OldValue);
            }
        }

        protected virtual void OnPasswordBoxNameChanged(string newValue, string oldValue)
        {

        }

        #endregion

        #endregion

    }
}
