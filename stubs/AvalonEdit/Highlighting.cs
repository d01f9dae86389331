// Stand-in for AvalonEdit's highlighting registry (the package is not served here). Definitions read
// from .xshd files (see Xshd/HighlightingLoader.cs) are registered by name; the TextBox-based editor
// of this stand-in draws no colours, so a definition keeps nothing of its file.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>What the loader is given to find other definitions; nothing looks one up.</summary>
    public interface IHighlightingDefinitionReferenceResolver
    {
    }

    public interface IHighlightingDefinition
    {
    }

    /// <summary>Thrown when a highlighting definition is malformed.</summary>
    public class HighlightingDefinitionInvalidException : Exception
    {
        public HighlightingDefinitionInvalidException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    /// <summary>The registry of highlighting definitions, by name.</summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private readonly object syncRoot = new object();
        private readonly Dictionary<string, IHighlightingDefinition> byName = new Dictionary<string, IHighlightingDefinition>();

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        /// <summary>Registers (or replaces) the definition under <paramref name="name"/>; the callers give no file extensions.</summary>
        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (highlighting == null)
                throw new ArgumentNullException(nameof(highlighting));
            lock (syncRoot)
            {
                byName[name] = highlighting;
            }
        }
    }
}
