namespace Lorvenex.Data.Model
{
	using System;

	/// <summary>
	/// There is no explicit numbering. NotRelevant = 0 is the default for an unset field.
	/// </summary>
	public enum StandardFascadeType
	{
		/// <summary>
		/// Is not relevant for tracking. Only used in no tracking scenarios like templates.
		/// </summary>
		NotRelevant,
		/// <summary>
		/// Standard is used and standard is accepted. SFactor Calculation will be used
		/// </summary>
		Standard,

		/// <summary>
		/// The Standard watched is an group or palette. 
		/// </summary>
		Group,
		/// <summary>
		/// This member has no description. Its value, 3, comes from its position.
		/// </summary>
		IndividualStandard

	}

	/// <summary>
	/// None = 0 and SetInfoName = 1. Any new option needs the next free power of two so flags can
	/// be combined.
	/// </summary>
	[Flags]
	public enum StandardFascadeMergeOptions
	{
		None,
		SetInfoName = 1
	}
	
	/// <summary>
	/// The type that should be attached if the user either
	/// * btn syncronize standard is pressed but watching-settings are locked
	/// </summary>
	public enum StandardFascadeMergeType
	{
		/// <summary>
		/// The type is Standard, with attached DigitalValues that will 
		/// be used for SFactor calculation
		/// </summary>
		Merge = 1,

		/// <summary>
		/// The Object is attaches as a type of StandardIndividual with 
		/// attached DigitalValues that will 
		/// be individually assigned to an IllObs.
		/// </summary>
		Individualize = 2,
			
		/// <summary>
		/// The Object is attached as a Type of group. So it acts like a
		/// Palette
		/// </summary>
		Group = 3
	}
}
