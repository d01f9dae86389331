/*
 * Defines the option flags and the format modes used for XML output.
 */
using System;

namespace Lorvenex.Data.Xml
{
	[Flags]
	public enum XmlOption
	{
		None = 0,
		NoAttributeEscape = 0x1,
		DisableScientificFormat = 0x2,
		ISensScience = 0x4,
		ByMeasureValueSetting = 0x8,
		Invalid = 0x10,
		/// <summary>
		/// All combines the first four flags to 0xF. It leaves out Invalid (0x10), so testing
		/// (value &amp; All) ignores that bit.
		/// </summary>
		All = NoAttributeEscape | DisableScientificFormat | ISensScience | ByMeasureValueSetting,
	}

	public enum FormatOption
	{
		Default = 0,
		Full = 1,
		FullDocumented = 2,
		/// <summary>
		/// None is an alias of Default: both are 0, so a value of 0 compares equal to either name.
		/// </summary>
		None = Default,
		UseLocalIds = 3,
		KeepFormatting = 4,
		ProposedInformations = 5,
		NoFormat = 6,
		WhiteSpace = 7,
	}

}
