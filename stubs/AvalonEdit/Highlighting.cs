// Stand-in for AvalonEdit's highlighting registry and definition model (the package is not served
// here). Definitions are read from .xshd files (see Xshd/HighlightingLoader.cs) and registered by
// name; the TextBox-based editor of this stand-in does not draw their colours.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>Finds a definition by name, for references from one definition into another ("Name/RuleSet").</summary>
    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    public interface IHighlightingDefinition
    {
        string Name { get; }

        HighlightingRuleSet MainRuleSet { get; }

        HighlightingRuleSet GetNamedRuleSet(string name);

        HighlightingColor GetNamedColor(string name);

        IEnumerable<HighlightingColor> NamedHighlightingColors { get; }
    }

    /// <summary>Text colour and font of highlighted text; unset parts are null.</summary>
    public class HighlightingColor
    {
        public string Name { get; set; }

        public Color? Foreground { get; set; }

        public Color? Background { get; set; }

        public FontWeight? FontWeight { get; set; }

        public FontStyle? FontStyle { get; set; }
    }

    /// <summary>Text matching <see cref="Regex"/> gets <see cref="Color"/>.</summary>
    public class HighlightingRule
    {
        public Regex Regex { get; set; }

        public HighlightingColor Color { get; set; }
    }

    /// <summary>Text from a <see cref="StartExpression"/> match to an <see cref="EndExpression"/> match gets <see cref="SpanColor"/>, and inside it <see cref="RuleSet"/> applies.</summary>
    public class HighlightingSpan
    {
        public Regex StartExpression { get; set; }

        public Regex EndExpression { get; set; }

        public HighlightingColor SpanColor { get; set; }

        public HighlightingRuleSet RuleSet { get; set; }
    }

    public class HighlightingRuleSet
    {
        public string Name { get; set; }

        public IList<HighlightingSpan> Spans { get; } = new List<HighlightingSpan>();

        public IList<HighlightingRule> Rules { get; } = new List<HighlightingRule>();
    }

    /// <summary>Thrown when a highlighting definition is malformed.</summary>
    public class HighlightingDefinitionInvalidException : Exception
    {
        public HighlightingDefinitionInvalidException(string message) : base(message)
        {
        }

        public HighlightingDefinitionInvalidException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>The registry of highlighting definitions, by name and by file extension.</summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private readonly object syncRoot = new object();
        private readonly Dictionary<string, IHighlightingDefinition> byName = new Dictionary<string, IHighlightingDefinition>();
        private readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        /// <summary>Registers (or replaces) the definition under <paramref name="name"/> and for each of <paramref name="extensions"/> (may be null).</summary>
        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (highlighting == null)
                throw new ArgumentNullException(nameof(highlighting));
            lock (syncRoot)
            {
                byName[name] = highlighting;
                foreach (var extension in extensions ?? Array.Empty<string>())
                    byExtension[extension] = highlighting;
            }
        }

        /// <summary>The definition registered under that name, or null.</summary>
        public IHighlightingDefinition GetDefinition(string name)
        {
            lock (syncRoot)
            {
                return name != null && byName.TryGetValue(name, out var definition) ? definition : null;
            }
        }
    }
}
