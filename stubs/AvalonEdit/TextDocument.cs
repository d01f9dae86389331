// Stand-in for AvalonEdit's TextDocument (the package is not served here): the text an editor shows,
// changed by offset, with a change event.
using System;
using System.Text;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>One change of a document: at <see cref="Offset"/>, <see cref="RemovalLength"/> characters were replaced by <see cref="InsertedText"/>.</summary>
    public class DocumentChangeEventArgs : EventArgs
    {
        public DocumentChangeEventArgs(int offset, int removalLength, string insertedText)
        {
            Offset = offset;
            RemovalLength = removalLength;
            InsertedText = insertedText;
        }

        public int Offset { get; }

        public int RemovalLength { get; }

        public string InsertedText { get; }
    }

    public class TextDocument
    {
        private readonly StringBuilder text = new StringBuilder();
        private string cachedText = string.Empty;

        /// <summary>Raised after each change, with what changed.</summary>
        public event EventHandler<DocumentChangeEventArgs> Changed;

        public string Text
        {
            get => cachedText ??= text.ToString();
            set => Replace(0, text.Length, value ?? string.Empty);
        }

        public int TextLength => text.Length;

        public void Insert(int offset, string text)
        {
            Replace(offset, 0, text);
        }

        /// <summary>Replaces <paramref name="length"/> characters at <paramref name="offset"/> by <paramref name="text"/>.</summary>
        public void Replace(int offset, int length, string text)
        {
            if (offset < 0 || offset > this.text.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, $"Offset must be between 0 and {this.text.Length}.");
            if (length < 0 || offset + length > this.text.Length)
                throw new ArgumentOutOfRangeException(nameof(length), length, $"Length must be between 0 and {this.text.Length - offset}.");
            text ??= string.Empty;
            this.text.Remove(offset, length);
            this.text.Insert(offset, text);
            cachedText = null;
            Changed?.Invoke(this, new DocumentChangeEventArgs(offset, length, text));
        }
    }
}
