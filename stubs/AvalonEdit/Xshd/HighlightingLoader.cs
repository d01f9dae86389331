// Stand-in for AvalonEdit's .xshd loader (the package is not served here). It reads the XML syntax
// definition format of namespace http://icsharpcode.net/sharpdevelop/syntaxdefinition/2008:
//   <SyntaxDefinition name="...">
//     <Property name="..." value="..."/>
//     <Color name="..." foreground="..." background="..." fontWeight="..." fontStyle="..."/>
//     <RuleSet name="..." ignoreCase="true|false">           (the one without a name is the main one)
//       <Keywords color="..."><Word>...</Word>...</Keywords>
//       <Rule color="...">regular expression</Rule>
//       <Span color="..." begin="regex" end="regex" ruleSet="...">  (or <Begin>/<End> children, an inner <RuleSet>)
//       <Import ruleSet="..."/>
//   A color or ruleSet reference is "Name" in this definition or "Definition/Name" in a registered one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        private static readonly XNamespace ns = "http://icsharpcode.net/sharpdevelop/syntaxdefinition/2008";

        /// <summary>Reads a syntax definition; references to other definitions are looked up through <paramref name="resolver"/>.</summary>
        /// <exception cref="HighlightingDefinitionInvalidException">The XML is not a valid syntax definition.</exception>
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            XDocument document;
            try
            {
                document = XDocument.Load(reader, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                throw new HighlightingDefinitionInvalidException(e.Message, e);
            }
            return new XshdDefinition(document.Root, resolver);
        }

        private sealed class XshdDefinition : IHighlightingDefinition
        {
            private readonly IHighlightingDefinitionReferenceResolver resolver;
            private readonly Dictionary<string, HighlightingColor> colors = new Dictionary<string, HighlightingColor>();
            private readonly Dictionary<string, HighlightingRuleSet> ruleSets = new Dictionary<string, HighlightingRuleSet>();
            // References are resolved once every named color and rule set of the file is known.
            private readonly List<Action> pendingReferences = new List<Action>();

            public XshdDefinition(XElement root, IHighlightingDefinitionReferenceResolver resolver)
            {
                this.resolver = resolver;
                if (root == null || root.Name != ns + "SyntaxDefinition")
                    throw Invalid(root, $"The root element must be SyntaxDefinition in namespace {ns}.");
                Name = (string)root.Attribute("name");

                foreach (var element in root.Elements())
                {
                    if (element.Name == ns + "Property")
                        Properties[Required(element, "name")] = (string)element.Attribute("value");
                    else if (element.Name == ns + "Color")
                        AddColor(element);
                    else if (element.Name == ns + "RuleSet")
                    {
                        var ruleSet = ReadRuleSet(element);
                        if (ruleSet.Name == null)
                        {
                            if (MainRuleSet != null)
                                throw Invalid(element, "Only one RuleSet may be without a name.");
                            MainRuleSet = ruleSet;
                        }
                    }
                    else
                        throw Invalid(element, $"Unknown element {element.Name.LocalName}.");
                }
                if (MainRuleSet == null)
                    throw Invalid(root, "A RuleSet without a name (the main rule set) is missing.");
                pendingReferences.ForEach(resolve => resolve());
                pendingReferences.Clear();
            }

            public string Name { get; }

            public HighlightingRuleSet MainRuleSet { get; }

            public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();

            public IEnumerable<HighlightingColor> NamedHighlightingColors => colors.Values;

            public HighlightingColor GetNamedColor(string name) => name != null && colors.TryGetValue(name, out var color) ? color : null;

            public HighlightingRuleSet GetNamedRuleSet(string name) => string.IsNullOrEmpty(name) ? MainRuleSet : ruleSets.TryGetValue(name, out var ruleSet) ? ruleSet : null;

            private void AddColor(XElement element)
            {
                var color = ReadColor(element);
                color.Name = Required(element, "name");
                if (colors.ContainsKey(color.Name))
                    throw Invalid(element, $"Color '{color.Name}' is defined twice.");
                colors.Add(color.Name, color);
            }

            private static HighlightingColor ReadColor(XElement element)
            {
                try
                {
                    return new HighlightingColor
                    {
                        Foreground = ParseColor((string)element.Attribute("foreground")),
                        Background = ParseColor((string)element.Attribute("background")),
                        FontWeight = element.Attribute("fontWeight") is XAttribute weight ? (FontWeight?)new FontWeightConverter().ConvertFromInvariantString(weight.Value) : null,
                        FontStyle = element.Attribute("fontStyle") is XAttribute style ? (FontStyle?)new FontStyleConverter().ConvertFromInvariantString(style.Value) : null,
                    };
                }
                catch (Exception e) when (e is FormatException || e is NotSupportedException)
                {
                    throw Invalid(element, e.Message, e);
                }
            }

            private static Color? ParseColor(string value)
            {
                return value == null ? null : (Color)ColorConverter.ConvertFromString(value);
            }

            private HighlightingRuleSet ReadRuleSet(XElement element)
            {
                var ruleSet = new HighlightingRuleSet { Name = (string)element.Attribute("name") };
                if (ruleSet.Name != null)
                {
                    if (ruleSets.ContainsKey(ruleSet.Name))
                        throw Invalid(element, $"RuleSet '{ruleSet.Name}' is defined twice.");
                    ruleSets.Add(ruleSet.Name, ruleSet);
                }
                var options = RegexOptions.CultureInvariant | ((bool?)element.Attribute("ignoreCase") == true ? RegexOptions.IgnoreCase : RegexOptions.None);

                foreach (var child in element.Elements())
                {
                    if (child.Name == ns + "Keywords")
                    {
                        var words = child.Elements(ns + "Word").Select(w => w.Value.Trim()).Where(w => w.Length > 0).ToList();
                        if (words.Count == 0)
                            throw Invalid(child, "Keywords need at least one Word.");
                        var rule = new HighlightingRule { Regex = new Regex(@"\b(?>" + string.Join("|", words.OrderByDescending(w => w.Length).Select(Regex.Escape)) + @")\b", options) };
                        ResolveColor(child, c => rule.Color = c);
                        ruleSet.Rules.Add(rule);
                    }
                    else if (child.Name == ns + "Rule")
                    {
                        var rule = new HighlightingRule { Regex = ParseRegex(child, child.Value, options) };
                        ResolveColor(child, c => rule.Color = c);
                        ruleSet.Rules.Add(rule);
                    }
                    else if (child.Name == ns + "Span")
                    {
                        ruleSet.Spans.Add(ReadSpan(child, options));
                    }
                    else if (child.Name == ns + "Import")
                    {
                        var reference = Required(child, "ruleSet");
                        pendingReferences.Add(() =>
                        {
                            var imported = FindRuleSet(child, reference);
                            foreach (var span in imported.Spans)
                                ruleSet.Spans.Add(span);
                            foreach (var rule in imported.Rules)
                                ruleSet.Rules.Add(rule);
                        });
                    }
                    else
                        throw Invalid(child, $"Unknown element {child.Name.LocalName} in RuleSet.");
                }
                return ruleSet;
            }

            private HighlightingSpan ReadSpan(XElement element, RegexOptions options)
            {
                var begin = (string)element.Attribute("begin") ?? (string)element.Element(ns + "Begin");
                var end = (string)element.Attribute("end") ?? (string)element.Element(ns + "End");
                if (begin == null)
                    throw Invalid(element, "A Span needs a begin expression.");
                if ((bool?)element.Attribute("multiline") == true)
                    options |= RegexOptions.Multiline;
                var span = new HighlightingSpan
                {
                    StartExpression = ParseRegex(element, begin, options),
                    // Without an end the span runs to the end of the line.
                    EndExpression = ParseRegex(element, end ?? "$", options),
                };
                ResolveColor(element, c => span.SpanColor = c);

                var inner = element.Element(ns + "RuleSet");
                if (inner != null)
                    span.RuleSet = ReadRuleSet(inner);
                else if (element.Attribute("ruleSet") is XAttribute reference)
                    pendingReferences.Add(() => span.RuleSet = FindRuleSet(element, reference.Value));
                return span;
            }

            private void ResolveColor(XElement element, Action<HighlightingColor> assign)
            {
                var reference = (string)element.Attribute("color");
                if (reference == null)
                {
                    // A color given in place, by foreground/background/font attributes.
                    if (element.Attribute("foreground") != null || element.Attribute("background") != null || element.Attribute("fontWeight") != null || element.Attribute("fontStyle") != null)
                        assign(ReadColor(element));
                    return;
                }
                pendingReferences.Add(() =>
                {
                    var (definition, name) = Split(element, reference);
                    assign(definition.GetNamedColor(name) ?? throw Invalid(element, $"Color '{reference}' is not defined."));
                });
            }

            private HighlightingRuleSet FindRuleSet(XElement element, string reference)
            {
                var (definition, name) = Split(element, reference);
                return definition.GetNamedRuleSet(name) ?? throw Invalid(element, $"RuleSet '{reference}' is not defined.");
            }

            /// <summary>"Name" refers into this definition, "Definition/Name" into a registered one.</summary>
            private (IHighlightingDefinition Definition, string Name) Split(XElement element, string reference)
            {
                var slash = reference.LastIndexOf('/');
                if (slash < 0)
                    return (this, reference);
                var definitionName = reference.Substring(0, slash);
                var definition = resolver?.GetDefinition(definitionName) ?? throw Invalid(element, $"Highlighting definition '{definitionName}' is not registered.");
                return (definition, reference.Substring(slash + 1));
            }

            private static Regex ParseRegex(XElement element, string pattern, RegexOptions options)
            {
                try
                {
                    return new Regex(pattern, options);
                }
                catch (ArgumentException e)
                {
                    throw Invalid(element, $"Invalid regular expression '{pattern}': {e.Message}", e);
                }
            }

            private static string Required(XElement element, string attribute)
            {
                return (string)element.Attribute(attribute) ?? throw Invalid(element, $"Attribute '{attribute}' is missing.");
            }

            private static HighlightingDefinitionInvalidException Invalid(XElement element, string message, Exception inner = null)
            {
                var line = element is IXmlLineInfo info && info.HasLineInfo() ? $" (line {info.LineNumber})" : string.Empty;
                return new HighlightingDefinitionInvalidException(message + line, inner);
            }
        }
    }
}
