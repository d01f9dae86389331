using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace This.Controls
{
    /// <summary>
    /// A TextBox control that only allows double values to be typed in.
    /// </summary>
    public class DoubleNumericTextBox : TextBox
    {
        /// <summary>
        /// Identifies the <see cref="Increment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty
            = DependencyProperty.Register("Increment", typeof(double),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = 0.1
                });

        /// <summary>
        /// Identifies the <see cref="NumericValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumericValueProperty
            = DependencyProperty.Register("NumericValue", typeof(double?),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = 0d,
                    BindsTwoWayByDefault = true,
                    PropertyChangedCallback = OnNumericValueChanged
                });


        /// <summary>
        /// Identifies the <see cref="EmptyValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyValueProperty
            = DependencyProperty.Register("EmptyValue", typeof(double?),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = 0d,
                    PropertyChangedCallback = OnEmptyValueChanged
                });

        /// <summary>
        /// Identifies the <see cref="IsPercentage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsPercentageProperty
            = DependencyProperty.Register("IsPercentage", typeof(bool),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = false,
                    PropertyChangedCallback = OnIsPercentageChanged
                });

        /// <summary>
        /// Identifies the <see cref="DecimalPlaces"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty
            = DependencyProperty.Register("DecimalPlaces", typeof(int?),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = 2,
                    PropertyChangedCallback = OnDecimalPlacesChanged
                });

        /// <summary>
        /// Identifies the <see cref="MinValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty
            = DependencyProperty.Register("MinValue", typeof(double),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = double.MinValue
                });

        /// <summary>
        /// Identifies the <see cref="MaxValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty
            = DependencyProperty.Register("MaxValue", typeof(double),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = double.MaxValue
                });

        public static readonly DependencyProperty RoundToSignificantDigitsProperty
            = DependencyProperty.Register("RoundToSignificantDigits", typeof(bool),
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = true,
                    PropertyChangedCallback = OnRoundToSignificantDigitsChanged
                });

        /// <summary>
        /// Routed commands command used to handle pressing "up" button on the keyboard
        /// </summary>
        public static readonly RoutedCommand IncrementUp
            = new("IncrementUp", typeof(DoubleNumericTextBox));

        /// <summary>
        /// Routed commands command used to handle pressing "down" button on the keyboard
        /// </summary>
        public static readonly RoutedCommand IncrementDown
            = new("IncrementDown", typeof(DoubleNumericTextBox));

        private bool isDirty;

        private bool isUpdatingText;

        public static readonly DependencyProperty UpdateOnTextChangedProperty
            = DependencyProperty.Register("UpdateOnTextChanged", typeof(bool),
                typeof(DoubleNumericTextBox),
                new UIPropertyMetadata(false,
                    OnUpdateOnTextChangedChanged));

        /// <summary>
        /// static constructor
        /// </summary>
        static DoubleNumericTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DoubleNumericTextBox),
                new FrameworkPropertyMetadata(typeof(DoubleNumericTextBox)));
            // The pasting handler is registered at class level, so every instance filters
            // clipboard input.
            EventManager.RegisterClassHandler(typeof(DoubleNumericTextBox),
                DataObject.PastingEvent, new DataObjectPastingEventHandler(OnPasting));
        }

        /// <summary>
        /// constructor
        /// </summary>
        public DoubleNumericTextBox()
        {
            // The text is first formatted on Loaded, because a NumericValue set before loading
            // only takes effect once the control has loaded.
            Loaded += OnLoaded;

            CommandBindings.Add(new CommandBinding(IncrementUp,
                IncrementUpExecuted, IncrementUpCanExecute));

            CommandBindings.Add(new CommandBinding(IncrementDown,
                IncrementDownExecuted, IncrementDownCanExecute));
        }

        /// <summary>
        /// Specifies whether the value of NumericValue (and therefore the control's Text) should be
        /// updated when the user types in the control.
        /// </summary>
        public bool UpdateOnTextChanged
        {
            get => (bool)GetValue(UpdateOnTextChangedProperty);
            set => SetValue(UpdateOnTextChangedProperty, value);
        }

        /// <summary>
        /// Called when [update on text changed changed]. (UpdateOnTextChanged)
        /// </summary>
        /// <param name="newValue"> The new value. </param>
        /// <param name="oldValue"> The old value. </param>
        protected virtual void OnUpdateOnTextChangedChanged(bool newValue, bool oldValue) { }

        /// <summary>
        /// Called when [update on text changed changed]. (UpdateOnTextChanged)
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="DependencyPropertyChangedEventArgs" /> instance containing
        /// the event data. </param>
        private static void OnUpdateOnTextChangedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is DoubleNumericTextBox doubleNumericTextBox)
            {
                doubleNumericTextBox.OnUpdateOnTextChangedChanged((bool)e.NewValue, (bool)e.OldValue);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value allowed for this double.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public double MaxValue
        {
            get => (double)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        /// <summary>
        /// Gets or sets the minimum value allowed for this double.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [round to significant digits].
        /// </summary>
        /// <value>
        /// <c>true</c> if [round to significant digits]; otherwise, <c>false</c>.
        /// </value>
        public bool RoundToSignificantDigits
        {
            get => (bool)GetValue(RoundToSignificantDigitsProperty);
            set => SetValue(RoundToSignificantDigitsProperty, value);
        }

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value> The decimal places. </value>
        public int? DecimalPlaces
        {
            get => (int?)GetValue(DecimalPlacesProperty);
            set => SetValue(DecimalPlacesProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextBox" /> is percentage.
        /// </summary>
        /// <value> <c> true </c> if this instance is percentage; otherwise, <c> false </c>. </value>
        public bool IsPercentage
        {
            get => (bool)GetValue(IsPercentageProperty);
            set => SetValue(IsPercentageProperty, value);
        }

        /// <summary>
        /// Gets or sets the empty value.
        /// </summary>
        /// <value> The empty value. </value>
        public double? EmptyValue
        {
            get => (double?)GetValue(EmptyValueProperty);
            set => SetValue(EmptyValueProperty, value);
        }

        /// <summary>
        /// Backing property for NumericValue
        /// </summary>
        public double? NumericValue
        {
            get => (double?)GetValue(NumericValueProperty);
            set => SetValue(NumericValueProperty, value);
        }

        /// <summary>
        /// Gets or sets double which will be added (or removed)
        /// to current value, when user presses the arrow key/wheel.
        /// </summary>
        public double Increment
        {
            get => (double)GetValue(IncrementProperty);
            set => SetValue(IncrementProperty, value);
        }

        /// <summary>
        /// Called when [pasting].
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="DataObjectPastingEventArgs" /> instance containing the
        /// event data. </param>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Invalid pasted data is replaced with empty text, so the paste inserts nothing and
            // the existing text stays as it was.
            if (!IsDataValid(e.DataObject))
            {
                var dataObject = new DataObject();
                dataObject.SetText(string.Empty);
                e.DataObject = dataObject;
                e.Handled = false;
            }
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.UIElement.Drop" /> routed event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.Windows.DragEventArgs" /> that contains the event data.
        /// </param>
        protected override void OnDrop(DragEventArgs e)
        {
            IDataObject dataObj = e.Data;
            if (IsDataValid(e.Data))
            {
                // IsDataValid has already confirmed that the Text format holds a parsable,
                // non-blank string, so this cast yields a string.
                var data = (string)dataObj.GetData(DataFormats.Text);
                Text = data.Trim();

                // Setting Text marked the control dirty, so this call parses the dropped text. The
                // following call then reformats the text to the display rules.
                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();
            }
            // Drops are always marked handled, so the base TextBox never inserts text, whether or
            // not the data is valid.
            e.Handled = true;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.DragOver" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="DragEventArgs" /> instance containing the event data. </param>
        protected override void OnDragOver(DragEventArgs e)
        {
            // Non-numeric data shows the no-drop cursor. Valid data keeps the default effect.
            if (!IsDataValid(e.Data))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Called when the control loses focus
        /// </summary>
        /// <param name="e"> arguments </param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Parsing and then reformatting commits the typed text, clamps it to the limits and
            // shows it in canonical form before focus leaves.
            UpdateNumericValueFromText();
            UpdateTextFromNumericValue();
            SelectionStart = 0;
            SelectionLength = 0;
            // The caret is hidden when focus is lost and shown again in OnGotFocus.
            CaretBrush = System.Windows.Media.Brushes.Transparent;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Called when the control gets focus
        /// </summary>
        /// <param name="e"> arguments </param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The text is selected only for keyboard focus. During a mouse click, selecting
            // everything would conflict with the caret placement from that click.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                SelectAll();
            }

            CaretBrush = System.Windows.Media.Brushes.Black;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Handles input - cancels it when it is wrong
        /// </summary>
        /// <param name="e"> TextCompositionEventArgs </param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            //check argument
            if (string.IsNullOrEmpty(e.Text))
            {
                e.Handled = false;
                return;
            }

            // Only the first character is tested for a digit. Composed input with more than one
            // character is judged by its first character, or matched whole against the separator
            // and sign strings below.
            char inputChar = e.Text.First();

            var numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;

            string negativeSymbol = numberFormatInfo.NegativeSign;
            int negativeSymbolIndex = Text.IndexOf(negativeSymbol, StringComparison.OrdinalIgnoreCase);

            if (char.IsDigit(inputChar))
            {
                // If the selection covers the minus sign, the typed digit replaces it normally.
                if (negativeSymbolIndex >= 0)
                    if (negativeSymbolIndex >= SelectionStart
                        && negativeSymbolIndex < SelectionStart + SelectionLength)
                    {
                        e.Handled = false;
                        return;
                    }

                // insert the new char right after the negative symbol.
                if (Text.StartsWith(negativeSymbol) && CaretIndex == 0)
                {
                    Text = negativeSymbol + inputChar + Text.Substring(negativeSymbol.Length);
                    CaretIndex = Math.Min(negativeSymbol.Length + 1, Text.Length);
                    e.Handled = true;
                    return;
                }

                e.Handled = false;
                return;
            }

            //DECIMAL SEPARATOR
            string separator = numberFormatInfo.NumberDecimalSeparator;
            // The separator is accepted only once. Typing it again either replaces a selection
            // that includes it or moves the caret past the existing one.
            if (e.Text == separator)
            {
                // decimal symbol not in text
                if (Text == null || !Text.Contains(separator))
                {
                    e.Handled = false;
                    return;
                }

                // skip cursor to the right side of the decimal symbol if user types it and it already exists
                int separatorCharIndex = Text.IndexOf(separator, StringComparison.OrdinalIgnoreCase);
                if (separatorCharIndex >= 0
                    && separatorCharIndex >= SelectionStart
                    && separatorCharIndex < SelectionStart + SelectionLength)
                {
                    e.Handled = false;
                    return;
                }

                // Typing the separator just before the existing one moves the caret past it, which
                // lets a user type through it.
                if (separatorCharIndex >= 0 && CaretIndex == separatorCharIndex)
                    CaretIndex = Math.Min(CaretIndex + separator.Length, Text.Length);

                e.Handled = true;
                return;
            }

            // NEGATIVE SYMBOL
            if (e.Text == negativeSymbol)
            {
                //text is empty
                if (string.IsNullOrEmpty(Text))
                {
                    Text = negativeSymbol;
                    SelectionLength = 0;
                    CaretIndex = Math.Min(negativeSymbol.Length, Text.Length);
                }
                //text is already negative
                else if (Text.StartsWith(negativeSymbol))
                {
                    int ci = CaretIndex;
                    Text = Text.Substring(negativeSymbol.Length);
                    SelectionLength = 0;
                    CaretIndex = Math.Max(ci - negativeSymbol.Length, 0);
                }
                else
                {
                    int ci = CaretIndex;
                    Text = negativeSymbol + Text;
                    SelectionLength = 0;
                    CaretIndex = Math.Min(ci + negativeSymbol.Length, Text.Length);
                }

                e.Handled = true;
                return;
            }

            // Any other character, such as a letter or a space, is rejected.
            e.Handled = true;
        }

        /// <summary>
        /// Handles keyboard hits, ENTER commits the typed value
        /// </summary>
        /// <param name="e"> KeyEventArgs reference </param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Enter commits the text in the same way as losing focus, and is marked handled so it
            // does not reach the base TextBox.
            if (e.Key == Key.Enter)
            {
                UpdateNumericValueFromText();
                UpdateTextFromNumericValue();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handle the Loaded event
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateTextFromNumericValue();
        }

        /// <summary>
        /// NumericValue dependency property change handler.
        /// </summary>
        /// <param name="e"> Event args. </param>
        private void OnNumericValueChanged(DependencyPropertyChangedEventArgs e)
        {
            // A value parsed live from typed text leaves the text as typed; Enter, a drop or loss
            // of focus reformats it afterwards.
            if (UpdateOnTextChanged && isDirty) return;
            UpdateTextFromNumericValue();
        }

        /// <summary>
        /// DecimalPlaces dependency property change handler.
        /// </summary>
        /// <param name="e"> Event args. </param>
        private void OnDecimalPlacesChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateTextFromNumericValue();
        }

        /// <summary>
        /// IsPercentage dependency property change handler.
        /// </summary>
        /// <param name="e"> Event args. </param>
        private void OnIsPercentageChanged(DependencyPropertyChangedEventArgs e)
        {
            // Turning percentage mode on sets whole-number display and steps of 1. Turning it off
            // leaves both values as they are.
            if ((bool)e.NewValue)
            {
                DecimalPlaces = 0;
                Increment = 1;
            }
        }

        /// <summary>
        /// EmptyValue dependency property change handler.
        /// </summary>
        /// <param name="e"> Event args. </param>
        private void OnEmptyValueChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// RoundToSignificantDigits dependency property change handler.
        /// </summary>
        /// <param name="e"> Event args. </param>
        private void OnRoundToSignificantDigitsChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Updates the numeric value from text.
        /// </summary>
        private void UpdateNumericValueFromText()
        {
            // Parsing runs only after the text has changed. A LostFocus or Enter that follows no
            // edit does not overwrite NumericValue.
            if (!isDirty) return;

            double? newNumericValue = null;

            if (string.IsNullOrEmpty(Text))
            {
                newNumericValue = EmptyValue;
            }
            else if (double.TryParse(Text, out var val))
            {
                // The parsed value is passed through the display format before the limits are
                // applied, so the stored value keeps only the shown decimals. For example,
                // "1.2345" with 2 places stores 1.23.
                var formattedValue = double.Parse(GetValueAsString(val));

                if (IsPercentage)
                {
                    // The limits are checked against the fraction after the typed percentage is
                    // divided. With MaxValue 1, typing 150 stores 1.0.
                    newNumericValue = EnsureMinMaxLimits(formattedValue / 100);
                }
                else
                {
                    newNumericValue = EnsureMinMaxLimits(formattedValue);
                }
            }
            else
            {
                // Text that cannot be parsed falls back to EmptyValue, just as empty text does.
                newNumericValue = EmptyValue;
            }

            if (newNumericValue != NumericValue)
            {
                NumericValue = newNumericValue;
            }

            // The flag is cleared only after NumericValue has been set, once the text has been
            // parsed.
            isDirty = false;
        }

        /// <summary>
        /// Updates the text in the TextBox from the numeric value.
        /// </summary>
        private void UpdateTextFromNumericValue()
        {
            // The caret position is saved before Text is replaced, because replacing Text moves
            // the caret.
            int cachedCaretIndex = CaretIndex;
            isUpdatingText = true;
            if (NumericValue == null || double.IsNaN(NumericValue.Value))
            {
                Text = string.Empty;
            }
            else
            {
                if (IsPercentage)
                {
                    // NumericValue stores a fraction, so it is scaled to display as a percentage.
                    // For example, 0.25 is shown as 25.
                    double value = NumericValue.Value * 100d;
                    Text = GetValueAsString(value);
                }
                else
                {
                    Text = GetValueAsString(NumericValue.Value);
                }
            }
            isUpdatingText = false;

            // When a zero value is shown as "0" and EmptyValue is also 0, the whole text is
            // selected so the next keystroke replaces it. Otherwise the saved caret is clamped to
            // the new text length.
            if (Text == "0" && EmptyValue == 0d) SelectAll();
            else CaretIndex = Math.Min(Math.Max(cachedCaretIndex, 0), Text.Length);
        }

        /// <summary>
        /// Validates data given during the Paste operation.
        /// </summary>
        /// <param name="data"> beginning of the text </param>
        /// <returns>
        /// <c>true</c> if data object is correct; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDataValid(IDataObject data)
        {
            bool isValid = false;

            if (data != null)
            {
                var text = data.GetData(DataFormats.Text) as string;
                if (!string.IsNullOrEmpty(text?.Trim()) && double.TryParse(text, out _))
                {
                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Numeric value property changed.
        /// </summary>
        /// <param name="d"> target object </param>
        /// <param name="e"> arguments </param>
        private static void OnNumericValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleNumericTextBox)d).OnNumericValueChanged(e);
        }

        /// <summary>
        /// EmptyValue property changed.
        /// </summary>
        /// <param name="d"> target object. </param>
        /// <param name="e"> arguments. </param>
        private static void OnEmptyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleNumericTextBox)d).OnEmptyValueChanged(e);
        }

        /// <summary>
        /// IsPercentage property changed
        /// </summary>
        /// <param name="d"> target object. </param>
        /// <param name="e"> arguments. </param>
        private static void OnIsPercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleNumericTextBox)d).OnIsPercentageChanged(e);
        }

        /// <summary>
        /// DecimalPlaces property changed
        /// </summary>
        /// <param name="d"> target object </param>
        /// <param name="e"> arguments </param>
        private static void OnDecimalPlacesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleNumericTextBox)d).OnDecimalPlacesChanged(e);
        }

        /// <summary>
        /// RoundToSignificantDigits property changed.
        /// </summary>
        /// <param name="d"> target object</param>
        /// <param name="e"> arguments</param>
        private static void OnRoundToSignificantDigitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleNumericTextBox)d).OnRoundToSignificantDigitsChanged(e);
        }

        /// <summary>
        /// Change handler for the Text dependency property. Ensure that values are synched back
        /// to the corresponding NumericValue (nullable double) dependency property.
        /// </summary>
        /// <param name="e"> Event args. </param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Each text change, except one made by the control itself, marks the text as
            // needing to be parsed.
            if (isUpdatingText) return;
            isDirty = true;

            // With live updates on, each keystroke pushes its value. Reformatting still waits
            // until Enter or loss of focus.
            if (UpdateOnTextChanged) UpdateNumericValueFromText();
        }

        /// <summary>
        /// Handles CanExecute event of IncrementUp command
        /// </summary>
        /// <param name="sender"> The command target. </param>
        /// <param name="e"> <see cref="CanExecuteRoutedEventArgs" /> instance. </param>
        private void IncrementUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Handles Executed event of IncrementUp command
        /// </summary>
        /// <param name="sender"> The command target. </param>
        /// <param name="e"> <see cref="ExecutedRoutedEventArgs" /> instance. </param>
        private void IncrementUpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            double increment = Increment;
            if (IsPercentage)
            {
                // Increment is given in percent, while NumericValue holds a fraction. For example,
                // an Increment of 1 becomes 0.01.
                increment /= 100;
            }

            if (NumericValue == null || double.IsNaN(NumericValue.Value))
            {
                // With no current value, the step starts from zero. The result is also not passed
                // through the display format here.
                NumericValue = EnsureMinMaxLimits(increment);
            }
            else
            {
                double newVal = NumericValue.Value + increment;

                if (IsPercentage)
                {
                    // In percentage mode the stepped fraction is stored without rounding to the
                    // display format, because that format applies to the scaled percentage and not
                    // to the fraction.
                    NumericValue = EnsureMinMaxLimits(newVal);
                }
                else
                {
                    // In normal mode the sum is rounded through the display format. This keeps
                    // floating-point sums such as 0.1 + 0.2 at the shown precision.
                    var formatted = GetValueAsString(newVal);
                    NumericValue = EnsureMinMaxLimits(Double.Parse(formatted));
                }
            }
        }

        /// <summary>
        /// Handles CanExecute event of IncrementDown command
        /// </summary>
        /// <param name="sender"> The command target. </param>
        /// <param name="e"> <see cref="CanExecuteRoutedEventArgs" /> instance. </param>
        private void IncrementDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Handles Execute event of IncrementDown command.
        /// </summary>
        /// <param name="sender"> The command target. </param>
        /// <param name="e"> <see cref="ExecutedRoutedEventArgs" /> instance. </param>
        private void IncrementDownExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            double increment = Increment;
            if (IsPercentage)
            {
                increment /= 100;
            }

            if (NumericValue == null || double.IsNaN(NumericValue.Value))
            {
                // With no current value, stepping down starts from zero, so the result is the
                // negative increment, clamped to the limits.
                NumericValue = EnsureMinMaxLimits(-increment);
            }
            else
            {
                double newVal = NumericValue.Value - increment;

                if (IsPercentage)
                {
                    NumericValue = EnsureMinMaxLimits(newVal);
                }
                else
                {
                    // The difference is rounded through the display format before clamping, as in
                    // IncrementUpExecuted.
                    var formatted = GetValueAsString(newVal);
                    NumericValue = EnsureMinMaxLimits(Double.Parse(formatted));
                }
            }
        }

        /// <summary>
        /// Ensures that value lies between data-bound maximum and minimum values
        /// </summary>
        /// <param name="val"> value to test </param>
        /// <returns> </returns>
        private double EnsureMinMaxLimits(double val)
        {
            // NaN is passed through unchanged, because Math.Max and Math.Min with a NaN argument
            // return NaN.
            return double.IsNaN(val) ? double.NaN : Math.Min(MaxValue, Math.Max(MinValue, val));
        }

        /// <summary>
        /// Gets the format string used to display the double.
        /// </summary>
        /// <param name="value"> value to format </param>
        /// <param name="decimalPlaces"> maximum number of decimal places </param>
        /// <param name="roundToSignificantDigits"> whether insignificant trailing zeros are dropped </param>
        /// <returns> </returns>
        private static string GetStringFormat(double value, int? decimalPlaces, bool roundToSignificantDigits)
        {
            string valueAsString;

            // Trailing zeros are dropped only when a place count is set, rounding is on and the
            // value is finite. NaN and infinity fall through to the fixed format.
            if (decimalPlaces.HasValue && roundToSignificantDigits && !(double.IsNaN(value) || double.IsInfinity(value)))
            {
                // Get number of significant decimals
                valueAsString = value.ToString("F" + decimalPlaces);

                // Trim out negative signs as well as leading and trailing zeros
                // from string which we don't need for this calculation
                NumberFormatInfo nfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
                // Trimming '0' from both ends leaves only the significant fraction digits to
                // count, for example "0.1250" with 4 places becomes ".125", which gives three
                // decimals. Only the first character of the culture's negative sign is stripped,
                // so a sign longer than one character would be counted as part of the digits.
                valueAsString = valueAsString.Trim('0', nfo.NegativeSign.First());

                // Count number of digits after decimal point
                var indexOfDec = valueAsString.IndexOf(nfo.NumberDecimalSeparator, StringComparison.Ordinal);
                // No separator remains after trimming when the value formats as a whole number,
                // for example "5.00" becomes "5.", so no fraction digits are shown.
                if (indexOfDec < 0)
                    return "F0";

                // This counts the characters after the separator, for example ".125" has its
                // separator at index 0, so 4 - 0 - 1 = 3.
                var length = valueAsString.Length - indexOfDec - 1;

                // Last, use the smallest size which has to be either 0 or length. This will ensure
                // that negative exponents are handled correctly and we don't lose all our digits
                return "F" + Math.Min(length, decimalPlaces.Value);
            }
            else if (decimalPlaces <= 0)
            {
                return "F0";
            }
            else
            {
                return "F" + decimalPlaces;
            }
        }

        /// <summary>
        /// Formats a double into the format governed by the supplied properties.
        /// </summary>
        /// <param name="numericValue"></param>
        /// <returns></returns>
        private string GetValueAsString(double numericValue)
        {
            // When DecimalPlaces is null, the value uses the default ToString with no fixed-point
            // format.
            return !DecimalPlaces.HasValue ?
                numericValue.ToString() :
                numericValue.ToString(GetStringFormat(numericValue, DecimalPlaces, RoundToSignificantDigits));
        }
    }
}
