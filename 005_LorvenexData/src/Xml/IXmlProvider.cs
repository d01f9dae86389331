using System;

namespace Lorvenex.Data.Xml
{
	/// <summary>
	/// Flags may be combined, such as NoAttributeEscape | DisableScientificFormat = 0x3; None means
	/// no option is set.
	/// </summary>
	[Flags]
	public enum XmlOption
	{
		None = 0,
		NoAttributeEscape = 0x1,
		DisableScientificFormat = 0x2,
	}

	/// <summary>
	/// Plain choice of one level, not flags; values must not be combined.
	/// </summary>
	public enum FormatOption
	{
		Default = 0,
		Full = 1,
		FullDocumented = 2
	}

}
