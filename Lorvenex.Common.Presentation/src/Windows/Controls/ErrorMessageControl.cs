using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Lorvenex.Windows.Controls
{
    /// <summary>
    /// Banner that stays collapsed until Exception is set, then shows that exception's message. A
    /// PART_ShowDetails button in the template, if present, opens the detail window.
    /// </summary>
    public class ErrorMessageControl : Control
    {
        #region Static Constructor

        static ErrorMessageControl()
        {
            //Sets the default value of the Exception property to null and
            //registers OnExceptionChanged method as the PropertyChangedCallback
            //notification process
            ExceptionProperty = DependencyProperty.Register(
                "Exception",
                typeof(Exception),
                typeof(ErrorMessageControl),
                new UIPropertyMetadata(null, OnExceptionChanged));

            //Sets the default value of the ErrorMessage property to null
            ErrorMessageProperty = DependencyProperty.Register(
                "ErrorMessage",
                typeof(string),
                typeof(ErrorMessageControl),
                new UIPropertyMetadata(null));

            // Makes the control look up its theme style under its own type instead of Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ErrorMessageControl),
                                                        new FrameworkPropertyMetadata(typeof(ErrorMessageControl)));
        }

        public ErrorMessageControl()
        {
            //Specifies the default state of the control
            Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Private Fields

        private Button showDetailButton;

        #endregion

        #region Bindable Properties

        public static readonly DependencyProperty ExceptionProperty;

        public Exception Exception
        {
            get { return (Exception)GetValue(ExceptionProperty); }
            set { SetValue(ExceptionProperty, value); }
        }

        #region OnExceptionChanged Method

        private static void OnExceptionChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is ErrorMessageControl)
            {
                ((ErrorMessageControl)sender).OnExceptionChanged(
                    (Exception)e.NewValue,
                    (Exception)e.OldValue);
            }
        }

        /// <summary>
        /// Visibility follows Exception: null collapses the banner and any exception shows it.
        /// </summary>
        protected virtual void OnExceptionChanged(Exception newValue, Exception oldValue)
        {
            //Show the control if the Exception is not null
            Visibility = (newValue != null) ? Visibility.Visible : Visibility.Collapsed;

            var exception = newValue;

            // Reflection calls wrap the real failure in TargetInvocationException, so its inner
            // exception carries the useful message. Only one level is unwrapped. A wrapper with no
            // inner exception keeps its own message.
            if (exception is TargetInvocationException)
            {
                if (newValue.InnerException != null)
                {
                    exception = newValue.InnerException;
                }
            }
            //Set the default error message
            ErrorMessage = (exception != null) ? exception.Message : null;

        }

        #endregion

        public static readonly DependencyProperty ErrorMessageProperty;

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        #endregion

        #region public override void OnApplyTemplate()

        /// <summary>
        /// When the template is applied the event handler for the Click event 
        /// is registered
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Get the reference of Show Detail button
            showDetailButton = GetTemplateChild("PART_ShowDetails") as Button;

            // The part is optional. Without it the message still shows, but there is no way to
            // open the details.
            if (showDetailButton != null)
            {
                //Register the Click event handler with the button
                showDetailButton.Click += OnShowDetails;
            }
        }
        #endregion

        #region private void OnShowDetails(object sender, RoutedEventArgs e)

        /// <summary>
        /// Event handler for the Click event of the Show Details
        /// button. It calls the static ShowDetails method of the 
        /// ErrorDetailWindow class
        /// </summary>
        private void OnShowDetails(object sender, RoutedEventArgs e)
        {
            // Passes the stored Exception, not the unwrapped one, so the detail window receives
            // the whole chain.
            ErrorDetailWindow.ShowDetails(Exception);
        }
        #endregion

    }
}
