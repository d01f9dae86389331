/*
 * Edits a value in place in a TextBox. Setting IsEditing to true copies EditStartText into the
 * box, then focuses it and selects all of its text. Enter or loss of focus copies Text into
 * EditText and then clears IsEditing. Escape clears IsEditing and leaves EditText as it was. The
 * control only reads EditStartText and only writes EditText, so the two can be bound to different
 * sources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Lorvenex.Windows.Controls
{
    public class InlineTextBox : TextBox
    {
        #region 构造函数

        static InlineTextBox()
        {
            // IsEditing defaults to false, and its change callback is what starts an edit.
            IsEditingProperty = DependencyProperty.Register(
                    "IsEditing",
                    typeof(bool),
                    typeof(InlineTextBox),
                    new UIPropertyMetadata(false, OnIsEditingChanged));


            EditTextProperty = DependencyProperty.Register(
                    "EditText",
                    typeof(string),
                    typeof(InlineTextBox),
                    new UIPropertyMetadata(null, OnEditTextChanged));

            EditStartTextProperty = DependencyProperty.Register(
                  "EditStartText",
                  typeof(string),
                  typeof(InlineTextBox),
                  new UIPropertyMetadata(null, OnEditStartTextChanged));

            // Makes the control look up a theme style keyed by InlineTextBox instead of inheriting
            // the TextBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InlineTextBox),
                                                    new FrameworkPropertyMetadata(typeof(InlineTextBox)));
        }


        public InlineTextBox()
        {
        }

        /// <summary>
        /// Called only through the dispatcher after IsEditing turns true. It overwrites whatever
        /// Text held with EditStartText before focusing, and selecting everything means the first
        /// keystroke replaces the whole starting value.
        /// </summary>
        private void OnStarting()
        {
            Text = EditStartText;
            this.Focus();
            this.SelectAll();
        }
        #endregion

        #region 重写基类成员
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The base TextBox handling runs first. Enter then commits the edit and Escape ends it
            // without writing EditText.
            if (e.Key == Key.Enter)
            {
                EndEdit(true);
            }
            else if (e.Key == Key.Escape)
            {
                EndEdit(false);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Because the check is on IsEditing, a focus loss that follows Enter or Escape does
            // not commit a second time. EndEdit has already cleared the flag by then.
            if (IsEditing)
            {
                EndEdit(true);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 编辑结束
        /// </summary>
        /// <param name="transfer"></param>
        private void EndEdit(bool transfer)
        {
            // EditText is written before IsEditing turns false, so anything that reacts to the end
            // of editing already sees the committed value.
            if (transfer == true) EditText = this.Text;

            IsEditing = false;
        }

        #region IsEdting
        public static readonly DependencyProperty IsEditingProperty;

        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        protected virtual void OnIsEditingChanged(bool newValue, bool oldValue)
        {
            // Only the false-to-true change starts an edit, and turning IsEditing off does nothing
            // here. Background priority queues OnStarting behind layout and rendering work, so any
            // layout caused by the change has run before focus and selection are taken.
            if (newValue == true)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate ()
                {
                    OnStarting();
                }));
            }
        }

        private static void OnIsEditingChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is InlineTextBox)
            {
                ((InlineTextBox)sender).OnIsEditingChanged(
                    (bool)e.NewValue,
                    (bool)e.OldValue);
            }
        }

        #endregion

        #region EditText属性
        public static readonly DependencyProperty EditTextProperty;

        public string EditText
        {
            get { return (string)GetValue(EditTextProperty); }
            set { SetValue(EditTextProperty, value); }
        }

        /// <summary>
        /// The EditText and EditStartText callbacks are empty virtual hooks that derived controls
        /// can override.
        /// </summary>
        protected virtual void OnEditTextChanged(string newValue, string oldValue)
        {
        }

        private static void OnEditTextChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is InlineTextBox)
            {
                ((InlineTextBox)sender).OnEditTextChanged(
                    (string)e.NewValue,
                    (string)e.OldValue);
            }
        }

        #endregion

        #region EditStartText
        public static readonly DependencyProperty EditStartTextProperty;

        public string EditStartText
        {
            get { return (string)GetValue(EditStartTextProperty); }
            set { SetValue(EditStartTextProperty, value); }
        }

        protected virtual void OnEditStartTextChanged(string newValue, string oldValue)
        {
        }

        private static void OnEditStartTextChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is InlineTextBox)
            {
                ((InlineTextBox)sender).OnEditStartTextChanged(
                    (string)e.NewValue,
                    (string)e.OldValue);
            }
        }

        #endregion

        #endregion
    }
}
