using System;

namespace Lorvenex.Instruments.Diagnostics
{
	/// <summary>
	/// A <see cref="IDefinitionDifference"/> represents a single difference found while 
	/// comparing two <see cref="Instrument"/> reresentations.
	/// </summary>
	public interface IDefinitionDifference
	{
		/// <summary>
		/// Description, Header and ShortDescription give the same difference at different lengths;
		/// SortId sets the display order.
		/// </summary>
		string Description { get; }
		string Header { get; }
		string ShortDescription { get; }
		DifferenceType Type { get; }
		string SortId { get; }
		/// <summary>
		/// The type that implements the differing item.
		/// </summary>
		System.Type ImplementingType { get; }
	}
}
