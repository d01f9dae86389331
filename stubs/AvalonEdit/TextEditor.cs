// Stand-in for AvalonEdit's TextEditor and TextArea (the package is not served here): a control that
// shows and edits a TextDocument through a plain WPF TextBox. Syntax colouring is not drawn.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>The editing surface of a <see cref="TextEditor"/>: a multi-line, scrolling text box.</summary>
    public class TextArea : TextBox
    {
        /// <summary>
        /// TextArea here derives from TextBox and keeps its own copy of the text; in AvalonEdit,
        /// TextArea is a Control that draws the document itself.
        /// </summary>
        public TextArea()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.NoWrap;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            FontFamily = new FontFamily("Consolas");
        }
    }
}

namespace ICSharpCode.AvalonEdit
{
    /// <summary>Shows <see cref="Document"/> in its <see cref="TextArea"/>, and writes edits made there back to it.</summary>
    public class TextEditor : Control
    {
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register(nameof(Document), typeof(TextDocument), typeof(TextEditor), new FrameworkPropertyMetadata(null, OnDocumentChanged));

        private bool updatingTextArea;

        public TextEditor()
        {
            TextArea = new TextArea();
            AddVisualChild(TextArea);
            AddLogicalChild(TextArea);
            TextArea.TextChanged += OnTextAreaTextChanged;
            SetCurrentValue(DocumentProperty, new TextDocument());
        }

        /// <summary>Raised after the document's text changed.</summary>
        public event EventHandler TextChanged;

        public TextArea TextArea { get; }

        public TextDocument Document
        {
            get => (TextDocument)GetValue(DocumentProperty);
            set => SetValue(DocumentProperty, value);
        }

        public void ScrollToEnd()
        {
            TextArea.ScrollToEnd();
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            return TextArea;
        }

        protected override IEnumerator LogicalChildren => new[] { TextArea }.GetEnumerator();

        protected override Size MeasureOverride(Size constraint)
        {
            TextArea.Measure(constraint);
            return TextArea.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            TextArea.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TextEditor)d;
            if (e.OldValue is TextDocument oldDocument)
                oldDocument.Changed -= editor.OnDocumentTextChanged;
            if (e.NewValue is TextDocument newDocument)
                newDocument.Changed += editor.OnDocumentTextChanged;
            editor.ShowText(null);
        }

        private void OnDocumentTextChanged(object sender, DocumentChangeEventArgs e)
        {
            ShowText(e);
        }

        /// <summary>Puts the document's text into the text box: an addition at the end is appended, anything else replaces the whole text.</summary>
        private void ShowText(DocumentChangeEventArgs change)
        {
            if (!updatingTextArea)
            {
                updatingTextArea = true;
                try
                {
                    if (change != null && change.RemovalLength == 0 && change.Offset == TextArea.Text.Length)
                        TextArea.AppendText(change.InsertedText);
                    else
                        TextArea.Text = Document?.Text ?? string.Empty;
                }
                finally
                {
                    updatingTextArea = false;
                }
            }
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnTextAreaTextChanged(object sender, TextChangedEventArgs e)
        {
            if (updatingTextArea)
                return;
            updatingTextArea = true;
            try
            {
                if (Document == null)
                    Document = new TextDocument();
                // Each edit in the text box goes back as one replacement of the whole document, so
                // Changed reports offset 0 with the old length removed; in AvalonEdit each typed
                // edit reaches the document as its own small change.
                Document.Text = TextArea.Text;
            }
            finally
            {
                updatingTextArea = false;
            }
        }
    }
}
