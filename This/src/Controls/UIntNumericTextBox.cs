using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace This.Controls
{
    /// <summary>
    /// Editable numeric text box that accepts only unsigned whole numbers.
    /// Supports MinValue and MaxValue properties.
    /// </summary>
    public class UIntNumericTextBox : TextBox
    {

        #region Dependency Property Fields

        const int maxDecimalPlaces = 8;
        public static readonly DependencyProperty IncrementProperty;
        public static readonly DependencyProperty NumericValueProperty;
        public static readonly DependencyProperty EmptyValueProperty;
        public static readonly DependencyProperty MinValueProperty;
        public static readonly DependencyProperty MaxValueProperty;
        public static readonly RoutedCommand IncrementUp;
        public static readonly RoutedCommand IncrementDown;

        private bool isDirty;

        public event EventHandler ValueChanged;

        #endregion

        #region Dependency Properties

        static UIntNumericTextBox()
        {
            // Increment defaults to 1 and is unsigned, so stepping can never move the value in the
            // wrong direction; a value of 0 makes the step commands leave the value unchanged
            // apart from clamping.
            IncrementProperty = DependencyProperty.Register("Increment", typeof(uint),
                typeof(UIntNumericTextBox), new FrameworkPropertyMetadata(1u));

            // NumericValue is nullable so an empty box can be told apart from zero, and it binds
            // two-way by default so a plain binding writes user edits back to the source.
            NumericValueProperty = DependencyProperty.Register("NumericValue", typeof(uint?),
                typeof(UIntNumericTextBox),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnNumericValueChanged));

            // EmptyValue is what an empty or unparsable text commits as; when it is null, clearing
            // the box clears NumericValue.
            EmptyValueProperty = DependencyProperty.Register("EmptyValue", typeof(uint?),
                typeof(UIntNumericTextBox), new FrameworkPropertyMetadata(null /* initial value */, OnEmptyValueChanged));

            MinValueProperty = DependencyProperty.Register("MinValue", typeof(uint),
                typeof(UIntNumericTextBox),
                new FrameworkPropertyMetadata(0u /* default min value */));

            // Nothing keeps MinValue at or below MaxValue; if they cross, EnsureMinMaxLimits
            // always returns MaxValue.
            MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(uint),
                typeof(UIntNumericTextBox),
                new FrameworkPropertyMetadata(uint.MaxValue /* default max value */));

            IncrementUp = new RoutedCommand("IncrementUp", typeof(UIntNumericTextBox));
            IncrementDown = new RoutedCommand("IncrementDown", typeof(UIntNumericTextBox));

            UpdateOnTextChangedProperty = DependencyProperty.Register("UpdateOnTextChanged", typeof(bool),
                typeof(UIntNumericTextBox), new UIPropertyMetadata(false, OnUpdateOnTextChangedChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(UIntNumericTextBox),
                new FrameworkPropertyMetadata(typeof(UIntNumericTextBox)));

            // Pasting is checked once per class here rather than per instance, so every
            // UIntNumericTextBox rejects non-numeric clipboard text.
            EventManager.RegisterClassHandler(typeof(UIntNumericTextBox), DataObject.PastingEvent,
                new DataObjectPastingEventHandler(OnPasting));
        }

        public UIntNumericTextBox()
        {
            // Text is written from NumericValue only after load, so a value bound before the
            // template exists is still shown.
            Loaded += OnLoaded;

            CommandBindings.Add(new CommandBinding(IncrementUp, IncrementUpExecuted, IncrementUpCanExecute));
            CommandBindings.Add(new CommandBinding(IncrementDown, IncrementDownExecuted,
                IncrementDownCanExecute));
        }
        /// <summary>
        /// This property specifies whether numeric value will be updated
        /// for each text change. This defaults to false.
        /// </summary>
        public bool UpdateOnTextChanged
        {
            get => (bool)GetValue(UpdateOnTextChangedProperty);
            set => SetValue(UpdateOnTextChangedProperty, value);
        }
        public static readonly DependencyProperty UpdateOnTextChangedProperty;
        protected virtual void OnUpdateOnTextChangedChanged(bool newValue, bool oldValue) { }
        private static void OnUpdateOnTextChangedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UIntNumericTextBox NumericTextBox) NumericTextBox.OnUpdateOnTextChangedChanged((bool)e.NewValue, (bool)e.OldValue);
        }
        /// <summary>
        /// Checks for valid input (currently only called on drop and paste operations).
        /// </summary>
        /// <param name="data">an IDataObject to check</param>
        /// <returns>true if the data is valid numeric input</returns>
        private static bool IsDataValid(IDataObject data)
        {
            // Text that parses as uint is accepted, which rules out signs, decimal points and
            // values above 4294967295; whitespace-only or missing text is refused.
            bool dataIsValid = false;

            if (data != null)
            {
                // grab the text, if dropped or pasted
                var text = data.GetData(DataFormats.Text) as string;

                // don't allow null/empty strings
                if (!string.IsNullOrEmpty(text?.Trim()))
                {
                    // check for valid input
                    if (uint.TryParse(text, out var result))
                    {
                        dataIsValid = true;
                    }
                }
            }

            return dataIsValid;
        }

        /// <summary>
        /// Prevent numeric value outside of the bounds of the min and max.
        /// </summary>
        public uint MaxValue
        {
            get => (uint)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        public uint MinValue
        {
            get => (uint)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public uint? EmptyValue
        {
            get => (uint?)GetValue(EmptyValueProperty);
            set => SetValue(EmptyValueProperty, value);
        }

        public uint? NumericValue
        {
            get => (uint?)GetValue(NumericValueProperty);
            set => SetValue(NumericValueProperty, value);
        }

        public uint Increment
        {
            get => (uint)GetValue(IncrementProperty);
            set => SetValue(IncrementProperty, value);
        }

        #endregion

        #region Events

        /// <summary>
        /// Prevent pasting of invalid content into this control.
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (!IsDataValid(e.DataObject))
            {
                // Invalid paste data is swapped for empty text rather than cancelled, so the paste
                // goes ahead but inserts nothing.
                var obj = new DataObject();
                obj.SetText(string.Empty);
                e.DataObject = obj;
                e.Handled = false;
            }
        }

        /// <summary>
        /// Prevent dropping of invalid content into this control.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            var data = e.Data;
            if (IsDataValid(e.Data))
            {
                string input = (string)data.GetData(DataFormats.Text);
                // The dropped text replaces the whole box instead of being inserted at the drop
                // point, then is committed and reformatted at once.
                Text = input.Trim(); // trim user input

                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();
            }

            // Marked handled even for invalid data so the base TextBox never inserts it.
            e.Handled = true;
        }

        /// <summary>
        /// Prevent drag and drop into this control when invalid input is detected.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            // if data is not valid, don't allow drop
            if (!IsDataValid(e.Data))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }

            // This forwards to OnDragEnter, not OnDragOver, so the base drag-over handling does
            // not run.
            base.OnDragEnter(e);
        }

        /// <summary>
        /// When we lose focus and the text has been updated, update our value.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Committing before reformatting matters: the reverse order would overwrite the typed
            // text with the old value before it was parsed.
            UpdateNumericValueFromText();
            UpdateTextFromNumericValue();

            SelectionStart = 0;
            SelectionLength = 0;
            // The caret is hidden while unfocused and restored as black in OnGotFocus.
            CaretBrush = Brushes.Transparent;

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Select all the text when we've got focus.
        /// Don't do this if we left button is pressed, because the caret will always be lost.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Selecting all while the mouse is down would be undone by the click that set the
            // caret, so it is skipped then.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                SelectAll();
            }

            CaretBrush = Brushes.Black;

            base.OnGotFocus(e);
        }

        /// <summary>
        /// Verifies that key presses are for numerics only.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Do not handle null/empty input of any kind
            if (string.IsNullOrEmpty(e.Text))
            {
                e.Handled = false;
                return;
            }

            // Map keys
            char current = e.Text.First();
            // The negative sign comes from the current culture, so its length can be more than one
            // character; the caret arithmetic below adds and subtracts its length for that reason.
            var numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            var negativeSign = numberFormatInfo.NegativeSign;
            int negativeSignLocation = Text.IndexOf(negativeSign, StringComparison.OrdinalIgnoreCase);

            if (Char.IsDigit(current))
            {
                // never insert before the negative sign
                if (negativeSignLocation >= 0 && (negativeSignLocation >= SelectionStart && negativeSignLocation < SelectionStart + SelectionLength))
                {
                    e.Handled = false;
                }
                // special case where we want to "overwrite" the negative sign
                else if (Text.StartsWith(negativeSign) && CaretIndex == 0)
                {
                    Text = negativeSign + current + Text.Substring(negativeSign.Length);
                    CaretIndex = Math.Min(negativeSign.Length + 1, Text.Length);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                // MinValue is unsigned, so this test is never true and a typed negative sign
                // always falls to the else branch and is swallowed.
                if (MinValue < 0 && e.Text == negativeSign)
                {
                    if (string.IsNullOrEmpty(Text))
                    {
                        Text = negativeSign;

                        // Move cursor in front of the negative sign.
                        SelectionLength = 0;
                        CaretIndex = Math.Min(negativeSign.Length, Text.Length);
                    }
                    else if (Text.StartsWith(negativeSign))
                    {
                        int caretIndex = CaretIndex;
                        Text = Text.Substring(negativeSign.Length);

                        // Move cursor in front of the negative sign.
                        SelectionLength = 0;
                        CaretIndex = Math.Max(caretIndex - negativeSign.Length, 0);
                    }
                    else
                    {
                        int caretIndex = CaretIndex;
                        Text = negativeSign + Text;

                        // Move cursor in front of the negative sign.
                        SelectionLength = 0;
                        CaretIndex = Math.Min(caretIndex + negativeSign.Length, Text.Length);
                    }

                    e.Handled = true;
                }
                else
                {
                    // Any non-digit character is blocked here, including separators and spaces.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Enter commits the typed text to the value and reformats it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Enter commits and reformats without leaving the box, and is marked handled so it
            // does not reach a default button.
            if (e.Key == Key.Enter)
            {
                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();

                e.Handled = true;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateTextFromNumericValue();
        }

        private void OnNumericValueChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateTextFromNumericValue();
        }

        private void OnEmptyValueChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Update our value according to what's in the text box.
        /// Raises the ValueChanged event if the value changed.
        /// </summary>
        private void UpdateNumericValueFromText()
        {
            // isDirty is set by every text change, including ones this control makes itself, so
            // this only skips work when nothing was typed since the last commit.
            if (!isDirty)
            {
                return;
            }

            uint? val = null;
            if (string.IsNullOrEmpty(Text))
            {
                val = EmptyValue;
            }
            else
            {
                if (uint.TryParse(Text, out var result))
                {
                    // Formatting with "G" and parsing again gives back the same number; the round
                    // trip leaves room for a different format from GetStringFormat.
                    uint formattedValue = uint.Parse(result.ToString(GetStringFormat(result)));
                    val = EnsureMinMaxLimits(formattedValue);
                }
                else
                {
                    // Unparsable text commits as EmptyValue, and the next reformat replaces what
                    // was typed.
                    val = EmptyValue;
                }
            }

            if (val != NumericValue)
            {
                NumericValue = val;
            }

            // ValueChanged fires on every commit of changed text, even when the parsed value
            // equals the current one.
            ValueChanged?.Invoke(this, EventArgs.Empty);

            isDirty = false;
        }

        /// <summary>
        /// Update the text to match our value.
        /// </summary>
        private void UpdateTextFromNumericValue()
        {
            // The caret is saved first because setting Text moves it; it is then clamped to the
            // new length, for example caret 5 in new text "12" lands at 2.
            int caretIndex = CaretIndex;

            if (!NumericValue.HasValue)
            {
                Text = string.Empty;
            }
            else
            {
                Text = NumericValue.Value.ToString(GetStringFormat(NumericValue));
            }

            // If value is zero and the empty value is zero, select all 
            // text so user can overwrite default easily.
            if (Text == 0.ToString() && EmptyValue == 0)
            {
                SelectAll();
                return;
            }

            // reposition caret, if necessary
            CaretIndex = Math.Min(Math.Max(caretIndex, 0), Text.Length);
        }

        #endregion

        #region Events

        #region NumericValueChanged

        private static void OnNumericValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UIntNumericTextBox)d).OnNumericValueChanged(e);
        }

        #endregion

        #region EmptyValueChanged

        private static void OnEmptyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UIntNumericTextBox)d).OnEmptyValueChanged(e);
        }

        #endregion

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Setting this flag after the base call marks even programmatic text writes as unsaved
            // until the next commit.
            isDirty = true;

            if (UpdateOnTextChanged)
            {
                UpdateNumericValueFromText();   
            }
        }

        #endregion

        #region Commands

        private void IncrementUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void IncrementUpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var incrementAmount = Increment;

            // starting from nothing
            if (!NumericValue.HasValue)
            {
                NumericValue = EnsureMinMaxLimits(incrementAmount);
            }
            else
            {
                // Compared before adding so uint cannot wrap: 4294967290 stepped by 10 stops at
                // 4294967295 rather than rolling over to 4.
                var newValue = incrementAmount > uint.MaxValue - NumericValue.Value
                    ? uint.MaxValue
                    : NumericValue.Value + incrementAmount;
                string roundValue = newValue.ToString(GetStringFormat(newValue));
                NumericValue = EnsureMinMaxLimits(uint.Parse(roundValue));
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void IncrementDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void IncrementDownExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var incrementAmount = Increment;

            // starting from nothing
            if (!NumericValue.HasValue)
            {
                // Stepping down from no value starts at MinValue, since 0 is clamped up to it.
                NumericValue = EnsureMinMaxLimits(0);
            }
            else
            {
                // Subtraction is guarded the same way, so 3 stepped down by 5 gives 0 and not a
                // wrapped large number.
                var newValue = NumericValue.Value >= incrementAmount
                    ? NumericValue.Value - incrementAmount
                    : 0u;
                string roundValue = newValue.ToString(GetStringFormat(newValue));
                NumericValue = EnsureMinMaxLimits(uint.Parse(roundValue));
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        // Prevent value outside max and min bounds
        private uint EnsureMinMaxLimits(uint val)
        {
            // Max is applied after Min, so MaxValue wins if the two limits cross.
            return Math.Min(MaxValue, Math.Max(MinValue, val));
        }

        private static string GetStringFormat(uint? value)
        {
            return "G";
        }
        #endregion
    }
}
