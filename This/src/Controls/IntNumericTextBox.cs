/*
 * A TextBox that accepts only whole numbers and keeps its text in step with a nullable int
 * NumericValue, with IncrementUp and IncrementDown commands to step the value. Edits only mark the
 * text dirty; the text is parsed into NumericValue on focus loss, Enter or a valid drop, or on
 * every change when UpdateOnTextChanged is set. Parsed and stepped values are clamped into
 * MinValue..MaxValue, and empty or unparsable text becomes EmptyValue. Any write to NumericValue,
 * from a binding or from the control, rewrites the text through its change callback.
 * OnPreviewTextInput admits digits and toggles the current culture's negative sign, and pastes or
 * drops whose text does not parse as an int are discarded.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace This.Controls
{
    public class IntNumericTextBox : TextBox
    {
        #region constants

        private const int maxDecimalPlaces = 8;

        #endregion constants

        /// <summary>
        /// Step size for IncrementUp and IncrementDown, 1 by default; a negative value reverses
        /// their direction.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register(
                nameof(Increment), typeof(int), typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(1));

        /// <summary>
        /// Binds two-way by default, so a committed edit flows back to the binding source; its
        /// callback reformats the text on every change, including changes the control makes itself.
        /// </summary>
        public static readonly DependencyProperty NumericValueProperty =
            DependencyProperty.Register(
                nameof(NumericValue), typeof(int?), typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback(OnNumericValueChanged)));

        /// <summary>
        /// Value taken when the text is empty or fails to parse; null by default, so clearing the
        /// box clears NumericValue.
        /// </summary>
        public static readonly DependencyProperty EmptyValueProperty =
            DependencyProperty.Register(
                nameof(EmptyValue), typeof(int?), typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnEmptyValueChanged)));

        /// <summary>
        /// Defaults to the full int range, so nothing is clamped until set; a value below zero is
        /// also what allows the negative sign to be typed.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(
                nameof(MinValue), typeof(int), typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(int.MinValue));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(
                nameof(MaxValue), typeof(int), typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(int.MaxValue));

        /// <summary>
        /// Both commands are bound per instance in the constructor and can always execute.
        /// </summary>
        public static readonly RoutedCommand IncrementUp = new("IncrementUp", typeof(IntNumericTextBox));
        public static readonly RoutedCommand IncrementDown = new("IncrementDown", typeof(IntNumericTextBox));

        /// <summary>
        /// Set by OnTextChanged and cleared at the end of UpdateNumericValueFromText, so a parse,
        /// and its ValueChanged, happens only when the text changed since the last parse.
        /// </summary>
        private bool isDirty;

        #region Constructors

        /// <summary>
        /// The default style key lets a theme style for this type apply, and the class handler vets
        /// pasted data for every instance.
        /// </summary>
        static IntNumericTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IntNumericTextBox),
                new FrameworkPropertyMetadata(typeof(IntNumericTextBox)));
            EventManager.RegisterClassHandler(typeof(IntNumericTextBox), DataObject.PastingEvent,
                new DataObjectPastingEventHandler(OnPasting));
        }

        public IntNumericTextBox()
        {
            // NumericValue may already be set by a binding before the control loads, so the text
            // is formatted from it once loaded.
            Loaded += OnLoaded;
            CommandBindings.Add(new CommandBinding(IncrementUp, IncrementUpExecuted, IncrementUpCanExecute));
            CommandBindings.Add(new CommandBinding(IncrementDown, IncrementDownExecuted, IncrementDownCanExecute));
        }

        #endregion Constructors


        /// <summary>
        /// When true, each text change is parsed at once instead of waiting for focus loss or
        /// Enter; false by default.
        /// </summary>
        public static readonly DependencyProperty UpdateOnTextChangedProperty =
            DependencyProperty.Register(
                nameof(UpdateOnTextChanged), typeof(bool), typeof(IntNumericTextBox),
                new UIPropertyMetadata(false,
                    new PropertyChangedCallback(OnUpdateOnTextChangedChanged)));

        public bool UpdateOnTextChanged
        {
            get
            {
                return (bool)GetValue(UpdateOnTextChangedProperty);
            }
            set
            {
                SetValue(UpdateOnTextChangedProperty, value);
            }
        }


        /// <summary>
        /// Empty hook for subclasses, called by the static callback below with the new and old flag
        /// values.
        /// </summary>
        protected virtual void OnUpdateOnTextChangedChanged(bool newValue, bool oldValue)
        {
        }

        private static void OnUpdateOnTextChangedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            IntNumericTextBox _this = sender as IntNumericTextBox;
            if (_this != null)
            {
                _this.OnUpdateOnTextChangedChanged((bool)e.NewValue, (bool)e.OldValue);
            }
        }

        public int MaxValue
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        public int MinValue
        {
            get
            {
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        public int? EmptyValue
        {
            get
            {
                return (int?)GetValue(EmptyValueProperty);
            }
            set
            {
                SetValue(EmptyValueProperty, value);
            }
        }

        public int? NumericValue
        {
            get
            {
                return (int?)GetValue(NumericValueProperty);
            }
            set
            {
                SetValue(NumericValueProperty, value);
            }
        }

        public int Increment
        {
            get
            {
                return (int)GetValue(IncrementProperty);
            }
            set
            {
                SetValue(IncrementProperty, value);
            }
        }

        #region event handlers

        /// <summary>
        /// Raised after each parse of dirty text and after each step command, even when
        /// NumericValue ends up unchanged.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion event handlers

        #region Methods

        /// <summary>
        /// Data that fails IsDataValid is swapped for an empty-text DataObject so the paste inserts
        /// nothing, e.g. "12a"; valid text is inserted as usual and is only checked again when
        /// parsed.
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (!IsDataValid(e.DataObject))
            {
                var dataObject = new DataObject();
                dataObject.SetText(string.Empty);
                e.DataObject = dataObject;
                e.Handled = false;
            }
        }

        /// <summary>
        /// A valid drop replaces the whole text with the trimmed dropped string rather than
        /// inserting it, then parses and reformats at once; marking the event handled keeps the
        /// base TextBox drop from also running, and invalid drops change nothing.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            var d = e.Data;
            if (IsDataValid(e.Data))
            {
                var s = (string)d.GetData(DataFormats.Text);

                Text = s.Trim();
                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();
            }

            e.Handled = true;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Data that does not parse as an int shows the no-drop cursor.
            if (!IsDataValid(e.Data))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }

            base.OnDragEnter(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Losing focus commits the text, then clears the selection and hides the caret with a
            // transparent brush until focus returns.
            UpdateNumericValueFromText();
            UpdateTextFromNumericValue();
            SelectionStart = 0;
            SelectionLength = 0;
            CaretBrush = System.Windows.Media.Brushes.Transparent;
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Focus by keyboard selects all text so typing replaces it; focus by a left click
            // skips this so the click can place the caret.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                SelectAll();
            }

            CaretBrush = System.Windows.Media.Brushes.Black;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Setting Handled to true blocks the typed text, false lets the TextBox insert it; only
        /// the first character of the composition is examined.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Text))
            {
                e.Handled = false;
                return;
            }

            var inputtedChar = e.Text.First();
            NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
            var negativeSignString = numberFormat.NegativeSign;
            var negativeSignIndex = Text.IndexOf(negativeSignString, StringComparison.OrdinalIgnoreCase);

            if (char.IsDigit(inputtedChar))
            {
                // A digit typed over a selection that includes the sign passes through and
                // replaces it, so selecting "-5" and typing 3 leaves "3".
                if (negativeSignIndex >= 0
                    && negativeSignIndex >= SelectionStart
                    && negativeSignIndex < SelectionStart + SelectionLength)
                {
                    e.Handled = false;
                    return;
                }

                // With the caret before a leading sign, the digit is placed after the sign
                // instead, e.g. "-5" with caret 0 and key 3 gives "-35" with caret 2.
                if (Text.StartsWith(negativeSignString)
                    && CaretIndex == 0)
                {
                    Text = negativeSignString + inputtedChar + Text.Substring(negativeSignString.Length);
                    CaretIndex = Math.Min(negativeSignString.Length + 1, Text.Length);
                    e.Handled = true;
                    return;
                }

                e.Handled = false;
                return;
            }

            // The sign is toggled at the front whatever the caret position, and only when MinValue
            // allows negatives; e.g. "42" with caret 1 becomes "-42" with caret 2.
            if (MinValue < 0
                && e.Text == negativeSignString)
            {
                if (string.IsNullOrEmpty(Text))
                {
                    Text = negativeSignString;
                    SelectionLength = 0;
                    CaretIndex = Math.Min(negativeSignString.Length, Text.Length);
                }
                else if (Text.StartsWith(negativeSignString))
                {
                    var oldCaretIndex = CaretIndex;
                    Text = Text.Substring(negativeSignString.Length);
                    SelectionLength = 0;
                    // The caret moves left by the sign's length but not past 0.
                    CaretIndex = Math.Max(oldCaretIndex - negativeSignString.Length, 0);
                }
                else
                {
                    var oldCaretIndex = CaretIndex;
                    Text = negativeSignString + Text;
                    SelectionLength = 0;
                    CaretIndex = Math.Min(oldCaretIndex + negativeSignString.Length, Text.Length);
                }

                e.Handled = true;
            }
            else
            {
                // Letters, separators and the sign when MinValue is zero or above are all rejected
                // here.
                e.Handled = true;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Enter commits the text without waiting for focus loss; the event is left unhandled.
            if (e.Key == Key.Enter)
            {
                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();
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

        /// <summary>
        /// Turns dirty text into NumericValue; clean text returns at once and raises no
        /// ValueChanged.
        /// </summary>
        private void UpdateNumericValueFromText()
        {
            if (!isDirty)
            {
                return;
            }

            int? result;

            if (string.IsNullOrEmpty(Text))
            {
                result = EmptyValue;
            }
            else
            if (int.TryParse(Text, out int val))
            {
                // Round if needed, parse and ensure min / max limits
                var roundParsed = int.Parse(val.ToString(GetStringFormat(val)));
                result = EnsureMinMaxLimits(roundParsed);
            }
            else
            {
                result = EmptyValue;
            }

            // NumericValue is written only when it differs; a write runs OnNumericValueChanged,
            // which rewrites the text.
            if (result != NumericValue)
            {
                NumericValue = result;
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);

            // Cleared after the NumericValue write because the text rewrite it triggers sets the
            // flag again through OnTextChanged.
            isDirty = false;
        }

        private void UpdateTextFromNumericValue()
        {
            // The caret is saved before Text is replaced and restored clamped to the new length,
            // e.g. caret 5 in "00012" becomes caret 2 in "12".
            var oldCaretIndex = CaretIndex;
            if (NumericValue == null)
            {
                Text = string.Empty;
            }
            else
            {
                Text = NumericValue.Value.ToString(GetStringFormat((int)NumericValue));
            }

            // When the value is 0 and EmptyValue is also 0, the zero is selected so the next
            // keystroke replaces it.
            if (Text == "0" && EmptyValue == 0)
            {
                SelectAll();
            }
            else
            {
                CaretIndex = Math.Min(Math.Max(oldCaretIndex, 0), Text.Length);
            }
        }

        /// <summary>
        /// Valid only when the data holds non-blank text that parses as an int in the current
        /// culture; surrounding whitespace is accepted, e.g. " 12 ".
        /// </summary>
        private static bool IsDataValid(System.Windows.IDataObject data)
        {
            var isValid = false;
            if (data != null)
            {
                if (data.GetData(DataFormats.Text) is string s
                    && !string.IsNullOrEmpty(s.Trim())
                    && int.TryParse(s, out _))
                {
                    isValid = true;
                }
            }

            return isValid;
        }

        private static void OnNumericValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IntNumericTextBox)d).OnNumericValueChanged(e);
        }

        private static void OnEmptyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IntNumericTextBox)d).OnEmptyValueChanged(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Every change marks the text dirty, including rewrites made by the control itself.
            isDirty = true;
            if (UpdateOnTextChanged)
            {
                // Parses immediately but does not call UpdateTextFromNumericValue itself; the text
                // is only reformatted when NumericValue actually changes.
                UpdateNumericValueFromText();
            }
        }

        #endregion // Methods

        #region Command handlers

        private void IncrementUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void IncrementUpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Works from NumericValue, not from text typed since the last parse; with no value the
            // step starts from zero, e.g. Increment 5 gives 5.
            var val = Increment;

            if (NumericValue == null)
            {
                NumericValue = EnsureMinMaxLimits(val);
            }
            else
            {
                var parsed = NumericValue.Value + val;
                var roundParsed = parsed.ToString(GetStringFormat(parsed));
                // Clamped after stepping, e.g. 98 plus 5 with MaxValue 100 gives 100; setting
                // NumericValue refreshes the text through its callback.
                NumericValue = EnsureMinMaxLimits(int.Parse(roundParsed));
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void IncrementDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void IncrementDownExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var val = Increment;

            if (NumericValue == null)
            {
                // With no value the result is -Increment clamped, e.g. Increment 1 and MinValue 0
                // give 0.
                NumericValue = EnsureMinMaxLimits(-val);
            }
            else
            {
                var parsed = NumericValue.Value - val;
                var roundParsed = parsed.ToString(GetStringFormat(parsed));
                NumericValue = EnsureMinMaxLimits(int.Parse(roundParsed));
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Max is applied after Min, so if MinValue exceeds MaxValue the result is MaxValue, e.g.
        /// Min 10, Max 5, value 7 gives 5.
        /// </summary>
        private int EnsureMinMaxLimits(int val)
        {
            return Math.Min(MaxValue, Math.Max(MinValue, val));
        }

        /// <summary>
        /// Returns the general "G" format for every value, including null.
        /// </summary>
        private static string GetStringFormat(int? value)
        {
            return "G";
        }

        #endregion // Command handlers
    }
}
