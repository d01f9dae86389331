// Stand-in for AvalonEdit's .xshd loader (the package is not served here). It reads an XML syntax
// definition (<SyntaxDefinition name="..."> in namespace
// http://icsharpcode.net/sharpdevelop/syntaxdefinition/2008) and gives a definition for it; the
// stand-in's editor draws no colours, so the name, colours and rule sets are not kept.
using System;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        private static readonly XNamespace ns = "http://icsharpcode.net/sharpdevelop/syntaxdefinition/2008";

        /// <exception cref="HighlightingDefinitionInvalidException">The XML is not a syntax definition.</exception>
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            XDocument document;
            try
            {
                document = XDocument.Load(reader);
            }
            catch (XmlException e)
            {
                throw new HighlightingDefinitionInvalidException(e.Message, e);
            }
            if (document.Root?.Name != ns + "SyntaxDefinition")
                throw new HighlightingDefinitionInvalidException($"The root element must be SyntaxDefinition in namespace {ns}.");
            return new XshdDefinition();
        }

        private sealed class XshdDefinition : IHighlightingDefinition
        {
        }
    }
}
