using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace This.Controls;

public class FloatNumericTextBox : TextBox
{
    /// <summary>
    /// Raised after each commit of typed text and after each increment or decrement.
    /// </summary>
    public event EventHandler? ValueChanged;

    /// <summary>
    /// The maximum decimal places allowed.  Note that this only affects user input.  Setting the NumericValue property is not subject
    /// to this limit.
    /// </summary>
    private const int maxDecimalPlaces = 8;

    /// <summary>
    /// Dependency ID for the increment value, which is what gets added or subtracted when the increment/decrement buttons are pressed
    /// </summary>
    public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
        nameof(Increment),
        typeof(float),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(0.1f));

    /// <summary>
    /// Dependency ID for the NumericValue property
    /// </summary>
    public static readonly DependencyProperty NumericValueProperty = DependencyProperty.Register(
        nameof(NumericValue),
        typeof(float?),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(0.0f, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnNumericValueChanged));

    /// <summary>
    /// Dependency ID for the EmptyValue property.  This determines what NumericValue will be set to if the textbox is empty or not a valid value.
    /// Setting this to null is perfectly valid.
    /// </summary>
    public static readonly DependencyProperty EmptyValueProperty = DependencyProperty.Register(
        nameof(EmptyValue),
        typeof(float?),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(0.0f, OnEmptyValueChanged));

    /// <summary>
    /// Dependency ID for the IsPercentage property
    /// </summary>
    public static readonly DependencyProperty IsPercentageProperty = DependencyProperty.Register(
        nameof(IsPercentage),
        typeof(bool),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(false, OnIsPercentageChanged));

    /// <summary>
    /// Dependency ID for the DecimalPlaces property
    /// </summary>
    public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
        nameof(DecimalPlaces),
        typeof(int?),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(2, OnDecimalPlacesChanged));

    /// <summary>
    /// Dependency ID for the MinValue property.  This is the minimum value NumericValue can ever be.
    /// </summary>
    public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
        nameof(MinValue),
        typeof(float),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(float.MinValue));

    /// <summary>
    /// Dependency ID for the dependency ID for the MaxValue property.  This is the maximum value NumericValue can ever be.
    /// </summary>
    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
        nameof(MaxValue),
        typeof(float),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(float.MaxValue));

    public static readonly DependencyProperty RoundToSignificantDigitsProperty = DependencyProperty.Register(
        nameof(RoundToSignificantDigits),
        typeof(bool),
        typeof(FloatNumericTextBox),
        new FrameworkPropertyMetadata(true, OnRoundToSignificantDigitsChanged));

    /// <summary>
    /// Command used when the increment button is pressed.  This gets intercepted by the ICommandBindings in the constructor.
    /// </summary>
    public static readonly RoutedCommand IncrementUp = new("IncrementUp", typeof(FloatNumericTextBox));

    /// <summary>
    /// Command used when the decrement button is pressed.  This gets intercepted by the ICommandBindings in the constructor.
    /// </summary>
    public static readonly RoutedCommand IncrementDown = new("IncrementDown", typeof(FloatNumericTextBox));

    /// <summary>
    /// The default style key lets a theme style apply to this control, and the class-level paste
    /// handler filters pastes for every instance.
    /// </summary>
    static FloatNumericTextBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatNumericTextBox), new FrameworkPropertyMetadata(typeof(FloatNumericTextBox)));
        EventManager.RegisterClassHandler(typeof(FloatNumericTextBox), DataObject.PastingEvent, new DataObjectPastingEventHandler(OnPasting));
    }

    /// <summary>
    /// The command bindings make the IncrementUp and IncrementDown commands, raised from inside the
    /// template, act on this instance.
    /// </summary>
    public FloatNumericTextBox()
    {
        Loaded += OnLoaded;
        CommandBindings.Add(new CommandBinding(IncrementUp, IncrementUpExecuted, IncrementUpCanExecute));
        CommandBindings.Add(new CommandBinding(IncrementDown, IncrementDownExecuted, IncrementDownCanExecute));
    }

    /// <summary>
    /// Set by every text change and cleared after a commit or after the text is redisplayed from NumericValue.
    /// </summary>
    private bool isDirty;

    private bool isUpdatingText;

    public static readonly DependencyProperty UpdateOnTextChangedProperty = DependencyProperty.Register(
        "UpdateOnTextChanged",
        typeof(bool),
        typeof(FloatNumericTextBox),
        new UIPropertyMetadata(false, OnUpdateOnTextChangedChanged));

    public bool UpdateOnTextChanged
    {
        get => (bool)GetValue(UpdateOnTextChangedProperty); set => SetValue(UpdateOnTextChangedProperty, value);
    }

    protected virtual void OnUpdateOnTextChangedChanged(bool newValue, bool oldValue)
    {
    }

    private static void OnUpdateOnTextChangedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is FloatNumericTextBox control)
        {
            control.OnUpdateOnTextChangedChanged((bool)e.NewValue, (bool)e.OldValue);
        }
    }

    #region Public Properties

    public float MaxValue
    {
        get => (float)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value);
    }

    public float MinValue
    {
        get => (float)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value);
    }

    public bool RoundToSignificantDigits
    {
        get => (bool)GetValue(RoundToSignificantDigitsProperty); set => SetValue(RoundToSignificantDigitsProperty, value);
    }

    public int? DecimalPlaces
    {
        get => (int?)GetValue(DecimalPlacesProperty); set => SetValue(DecimalPlacesProperty, value);
    }

    public bool IsPercentage
    {
        get => (bool)GetValue(IsPercentageProperty);

        set => SetValue(IsPercentageProperty, value);
    }

    public float? EmptyValue
    {
        get => (float?)GetValue(EmptyValueProperty); set => SetValue(EmptyValueProperty, value);
    }

    public float? NumericValue
    {
        get => (float?)GetValue(NumericValueProperty);

        set => SetValue(NumericValueProperty, value);
    }

    public float Increment
    {
        get => (float)GetValue(IncrementProperty);

        set => SetValue(IncrementProperty, value);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Invalid pasted data is swapped for empty text, so the paste inserts nothing while the paste
    /// event still completes.
    /// </summary>
    private static void OnPasting(object sender, DataObjectPastingEventArgs e)
    {
        if (!IsDataValid(e.DataObject))
        {
            // Override the pasted data with empty string.
            DataObject data = new();
            data.SetText(string.Empty);
            e.DataObject = data;
            e.Handled = false;
        }
    }

    /// <summary>
    /// A valid drop replaces the whole text, then commits and reformats it. The event is always
    /// marked handled, so the base TextBox never inserts the dropped data itself.
    /// </summary>
    protected override void OnDrop(DragEventArgs e)
    {
        IDataObject data = e.Data;

        if (IsDataValid(e.Data))
        {
            string text = (string)data.GetData(DataFormats.Text);
            Text = text.Trim();
            UpdateNumericValueFromText();
            UpdateTextFromNumericValue();
        }

        e.Handled = true;
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        if (!IsDataValid(e.Data))
        {
            e.Handled = true;
            e.Effects = DragDropEffects.None;
        }

        base.OnDragEnter(e);
    }

    /// <summary>
    /// Leaving the control commits the text, then redisplays it in canonical form. The caret is
    /// hidden while the control is unfocused.
    /// </summary>
    protected override void OnLostFocus(RoutedEventArgs e)
    {
        UpdateNumericValueFromText();
        UpdateTextFromNumericValue();
        SelectionStart = 0;
        SelectionLength = 0;
        CaretBrush = Brushes.Transparent;
        base.OnLostFocus(e);
    }

    /// <summary>
    /// Select-all happens only for non-mouse focus, so a click can still place the caret where the
    /// user clicked.
    /// </summary>
    protected override void OnGotFocus(RoutedEventArgs e)
    {
        // If mouse isn't pressed, then select all the text
        if (Mouse.LeftButton != MouseButtonState.Pressed)
        {
            SelectAll();
        }

        CaretBrush = Brushes.Black;
        base.OnGotFocus(e);
    }

    /// <summary>
    /// Filters typed characters. Only digits, the culture's decimal separator and the negative sign
    /// get through, and only the first character of the input is inspected.
    /// </summary>
    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        if (string.IsNullOrEmpty(e.Text))
        {
            e.Handled = false;
            return;
        }

        char nextCharacter = e.Text.First();

        System.Globalization.NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
        string                                negativeSign = numberFormat.NegativeSign;
        int                                   negIndex     = Text.IndexOf(negativeSign, StringComparison.OrdinalIgnoreCase);

        if (char.IsDigit(nextCharacter))
        {
            if (negIndex >= 0 && negIndex >= SelectionStart && negIndex < SelectionStart + SelectionLength)
            {
                return; // don't allow input if negative sign is highlighted
            }

            // With the caret before a leading minus, a digit is placed after the sign. For
            // example, typing 3 at caret 0 in "-5" gives "-35" with the caret at 2.
            if (Text.StartsWith(negativeSign) && CaretIndex == 0)
            {
                Text = string.Concat(negativeSign, nextCharacter, Text.Substring(negativeSign.Length));
                CaretIndex = Math.Min(negativeSign.Length + 1, Text.Length);
                e.Handled = true;
                return;
            }

            e.Handled = false; // don't supress
        }
        else if (e.Text == numberFormat.NumberDecimalSeparator)
        {
            if (Text == null || !Text.Contains(numberFormat.NumberDecimalSeparator))
            {
                e.Handled = false;
                return;
            }

            // Find the decimal index and do the thing that Excel does
            int decIndex = Text.IndexOf(numberFormat.NumberDecimalSeparator, StringComparison.OrdinalIgnoreCase);

            if (decIndex >= 0 && decIndex >= SelectionStart && decIndex < SelectionStart + SelectionLength)
            {
                return; // don't allow input to move if decimal is highlighted
            }

            // Typing the separator while the caret sits on the existing one just moves the caret
            // past it.
            if (decIndex >= 0 && CaretIndex == decIndex)
            {
                CaretIndex = Math.Min(CaretIndex + numberFormat.NumberDecimalSeparator.Length, Text.Length);
            }

            e.Handled = true; // supress
        }
        else if (e.Text == negativeSign)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = negativeSign;
                SelectionLength = 0;
                CaretIndex = Math.Min(negativeSign.Length, Text.Length);
            }
            else if (Text.StartsWith(negativeSign))
            {
                int iCaret = CaretIndex;
                Text = Text.Substring(negativeSign.Length);
                SelectionLength = 0;
                CaretIndex = Math.Max(iCaret - negativeSign.Length, 0);
            }
            else
            {
                int iCaret = CaretIndex;
                Text = string.Concat(negativeSign, Text);
                SelectionLength = 0;
                CaretIndex = Math.Min(iCaret + negativeSign.Length, Text.Length);
            }

            e.Handled = true;
        }
        else
        {
            // Supress all other characters
            e.Handled = true;
        }
    }

    /// <summary>
    /// Enter commits and reformats without leaving the control, and the key is not passed on.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            UpdateNumericValueFromText();
            UpdateTextFromNumericValue();
            e.Handled = true;
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A value bound before load never raised the change callback, so the text is filled in here.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Event might not have been fired if the bound variable has already been set.  So, update the text
        UpdateTextFromNumericValue();
    }

    private void OnNumericValueChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateTextFromNumericValue();
    }

    private void OnDecimalPlacesChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateTextFromNumericValue();
    }

    /// <summary>
    /// Turning percentage mode off does not restore the previous DecimalPlaces or Increment.
    /// </summary>
    private void OnIsPercentageChanged(DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue) // If it was changed to be a percentage
        {
            // By default, make percentages integers and move in ticks of 1 %.
            DecimalPlaces = 0;
            Increment = 1.0f;
        }
    }

    private void OnEmptyValueChanged(DependencyPropertyChangedEventArgs e)
    {
    }

    private void OnRoundToSignificantDigitsChanged(DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Update the NumericValue property to whatever is currently displayed in the Text.  This has the side effect of overriding any
    /// non-zero value of NumericValue if the Text is empty, by setting NumericValue to EmptyValue.  This should only be called
    /// when leaving this control, pressing enter, switching away from the containing window, etc.
    /// </summary>
    private void UpdateNumericValueFromText()
    {
        // Only update if we've manually changed the Text property (rather than due to Focus changes, programmatic updates to NumericValue,
        // or any other reason)
        if (!isDirty)
        {
            return;
        }

        float? newValue = null;

        if (string.IsNullOrEmpty(Text))
        {
            newValue = EmptyValue;
        }
        else if (float.TryParse(Text, out float userInput))
        {
            // WORKAROUND - round the user input to the maxDecimalPlaces to account for floating point conversion errors.  The user won't see this...
            float fUserInput = float.Parse(GetValueAsString(userInput));

            // In percentage mode the limits are applied to the fraction after dividing.
            // For example, typing 50 is stored as 0.5 and checked against MinValue and MaxValue
            // as 0.5.
            if (IsPercentage)
            {
                newValue = EnsureMinMaxLimits(fUserInput / 100.0f); // Convert percentage back to 0.0 to 1.0 range
            }
            else
            {
                newValue = EnsureMinMaxLimits(fUserInput);
            }
        }
        else
        {
            newValue = EmptyValue; // Default back to EmptyValue if Text isn't a number
        }

        // Assigning an equal value would still trigger a reformat through the property callback,
        // so the assignment is skipped.
        if (newValue != NumericValue) // Avoid potential infinite loop because the UpdateTextFromNumericValue call causes another reformattting and another selection event
        {
            NumericValue = newValue;
        }

        // This is raised on every commit of dirty text, even when NumericValue ended up unchanged.
        ValueChanged?.Invoke(this, EventArgs.Empty);

        isDirty = false;
    }

    /// <summary>
    /// Updates the displayed text based on the NumericValue.  This should be called any time the value of NumericValue changes
    /// not directly from user input (i.e. uses increment buttons, the underlying variable changes, etc.)
    /// </summary>
    private void UpdateTextFromNumericValue()
    {
        // The caret position is saved before Text is replaced, because replacing the text resets
        // it.
        int caretIndex = CaretIndex;
        isUpdatingText = true;

        if (!NumericValue.HasValue || float.IsNaN(NumericValue.Value))
        {
            Text = string.Empty;
        }
        else
        {
            if (IsPercentage)
            {
                float percentage = NumericValue.Value * 100.0f;

                Text = GetValueAsString(percentage);
            }
            else
            {
                Text = GetValueAsString(NumericValue.Value);
            }
        }

        isUpdatingText = false;
        isDirty = false;

        // A plain zero that equals EmptyValue is selected entirely, so the next keystroke replaces
        // it instead of appending.
        if (Text == "0" && EmptyValue == 0.0f)
        {
            SelectAll();
            return;
        }

        // The new text may be shorter than the old one, so the caret is clamped into range.
        CaretIndex = Math.Min(Math.Max(caretIndex, 0), Text.Length);
    }

    /// <summary>
    /// Valid data is non-blank text that parses as a number in the current culture. Null data or
    /// non-text data is rejected.
    /// </summary>
    private static bool IsDataValid(IDataObject data)
    {
        bool bRet = false;

        if (data != null)
        {
            string text = data.GetData(DataFormats.Text) as string;

            if (!string.IsNullOrEmpty(text?.Trim()) && double.TryParse(text, out _))
            {
                bRet = true;
            }
        }

        return bRet;
    }

    #endregion

    #region Static methods

    private static void OnNumericValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((FloatNumericTextBox)d).OnNumericValueChanged(e);

    private static void OnEmptyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((FloatNumericTextBox)d).OnEmptyValueChanged(e);

    private static void OnIsPercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((FloatNumericTextBox)d).OnIsPercentageChanged(e);

    private static void OnDecimalPlacesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((FloatNumericTextBox)d).OnDecimalPlacesChanged(e);

    private static void OnRoundToSignificantDigitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((FloatNumericTextBox)d).OnRoundToSignificantDigitsChanged(e);

    /// <summary>
    /// Any text change except the control's own marks it dirty. With UpdateOnTextChanged set, the text is also
    /// committed on every keystroke instead of waiting for Enter or loss of focus.
    /// </summary>
    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);

        if (isUpdatingText) return;
        isDirty = true;

        if (UpdateOnTextChanged)
        {
            UpdateNumericValueFromText();
        }
    }

    #endregion

    #region Command handling (copied from NumericUpDown)

    private void IncrementUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    /// <summary>
    /// Adds Increment to the value. In percentage mode the step is divided by 100 first, so an
    /// Increment of 1 adds 0.01 to the fraction.
    /// </summary>
    private void IncrementUpExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        float inc = Increment;

        if (IsPercentage)
        {
            inc /= 100.0f;
        }

        // A null or NaN value is treated as zero, so the result is just the clamped step.
        if (!NumericValue.HasValue || float.IsNaN(NumericValue.Value))
        {
            NumericValue = EnsureMinMaxLimits(inc);
        }
        else
        {
            float newValue = NumericValue.Value + inc;

            if (IsPercentage)
            {
                NumericValue = EnsureMinMaxLimits(newValue);
            }
            else
            {
                // Rounding through the displayed string stops float drift. For example, repeated
                // steps of 0.1 land on 0.3 rather than 0.30000001.
                string guiValue = GetValueAsString(newValue);

                NumericValue = EnsureMinMaxLimits(float.Parse(guiValue));
            }
        }

        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    private void IncrementDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    /// <summary>
    /// Mirrors IncrementUpExecuted, subtracting the step instead.
    /// </summary>
    private void IncrementDownExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        float inc = Increment;

        if (IsPercentage)
        {
            inc /= 100.0f;
        }

        // A null or NaN value starts from zero, so the result is the negated step, clamped.
        if (!NumericValue.HasValue || float.IsNaN(NumericValue.Value))
        {
            NumericValue = EnsureMinMaxLimits(-inc);
        }
        else
        {
            float newValue = NumericValue.Value - inc;

            if (IsPercentage)
            {
                NumericValue = EnsureMinMaxLimits(newValue);
            }
            else
            {
                string guiValue = GetValueAsString(newValue);

                NumericValue = EnsureMinMaxLimits(float.Parse(guiValue));
            }
        }

        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Clamps the value into the MinValue to MaxValue range. NaN is passed through unchanged rather
    /// than clamped.
    /// </summary>
    private float EnsureMinMaxLimits(float val)
    {
        if (float.IsNaN(val))
        {
            return float.NaN;
        }

        return Math.Min(MaxValue, Math.Max(MinValue, val));
    }

    /// <summary>
    /// Chooses the numeric format string for display. When rounding to significant digits it drops
    /// trailing zeros up to the DecimalPlaces limit. For example, 1.5 with 2 places gives "F1", and
    /// 3 gives "F0".
    /// </summary>
    private static string GetStringFormat(float value, int? decimalPlaces, bool roundToSignificantDigits)
    {
        // NaN and infinity skip the trimming path, because their text has no digits to count.
        if (decimalPlaces.HasValue && roundToSignificantDigits && !(float.IsNaN(value) || float.IsInfinity(value)))
        {
            // Figure out how many characters are decimal places, and just round down if there are more
            // characters than decimal places
            string currentStrValue = value.ToString("F" + decimalPlaces.ToString());
            System.Globalization.NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
            // Trims zeros and the minus sign from both ends. Only the characters after the
            // separator are counted afterwards, so losing leading zeros does not matter. For
            // example, "-0.50" becomes ".5".
            currentStrValue = currentStrValue.Trim('0', numberFormat.NegativeSign.First());
            int decPlaces = currentStrValue.IndexOf(numberFormat.NumberDecimalSeparator, StringComparison.Ordinal);

            // An integer value formats with no separator, so no decimals are shown.
            if (decPlaces < 0)
            {
                return "F0";
            }

            // This is the number of characters after the separator once trailing zeros are gone.
            // For "3." it is 2 - 1 - 1 = 0, and for "1.25" it is 4 - 1 - 1 = 2.
            int actualDecPlaces = currentStrValue.Length - decPlaces - 1;

            return "F" + Math.Min(actualDecPlaces, decimalPlaces!.Value);
        }

        if (decimalPlaces <= 0)
        {
            return "F0";
        }

        return "F" + decimalPlaces;
    }

    /// <summary>
    /// A null DecimalPlaces falls back to the default float formatting, with no rounding applied.
    /// </summary>
    private string GetValueAsString(float numericValue)
    {
        if (!DecimalPlaces.HasValue)
        {
            return numericValue.ToString();
        }

        return numericValue.ToString(GetStringFormat(numericValue, DecimalPlaces, RoundToSignificantDigits));
    }

    #endregion
}
