// Stand-in for AvalonEdit's SearchPanel (the package is not served here): instead of a search box,
// Ctrl+F searches for the selected text and F3 for the next occurrence, selecting each match.
using System;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Search
{
    public class SearchPanel
    {
        private static readonly RoutedCommand findNext = new RoutedCommand("FindNext", typeof(SearchPanel), new InputGestureCollection { new KeyGesture(Key.F3) });
        private readonly TextArea textArea;

        private SearchPanel(TextArea textArea)
        {
            this.textArea = textArea;
        }

        /// <summary>The text searched for; taken from the selection on Ctrl+F.</summary>
        public string SearchPattern { get; set; }

        /// <summary>Adds searching to the text area (Ctrl+F, F3).</summary>
        public static SearchPanel Install(TextArea textArea)
        {
            if (textArea == null)
                throw new ArgumentNullException(nameof(textArea));
            var panel = new SearchPanel(textArea);
            textArea.CommandBindings.Add(new CommandBinding(ApplicationCommands.Find, (s, e) =>
            {
                if (textArea.SelectionLength > 0)
                    panel.SearchPattern = textArea.SelectedText;
                panel.FindNext();
            }));
            textArea.CommandBindings.Add(new CommandBinding(findNext, (s, e) => panel.FindNext()));
            return panel;
        }

        /// <summary>Selects the next occurrence of <see cref="SearchPattern"/> after the selection, wrapping to the start; false if there is none.</summary>
        public bool FindNext()
        {
            if (string.IsNullOrEmpty(SearchPattern))
                return false;
            var text = textArea.Text;
            var start = Math.Min(textArea.SelectionLength > 0 ? textArea.SelectionStart + 1 : textArea.CaretIndex, text.Length);
            var index = text.IndexOf(SearchPattern, start, StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
                index = text.IndexOf(SearchPattern, 0, StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
                return false;
            textArea.Select(index, SearchPattern.Length);
            textArea.ScrollToLine(textArea.GetLineIndexFromCharacterIndex(index));
            return true;
        }
    }
}
