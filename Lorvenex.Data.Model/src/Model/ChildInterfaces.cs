namespace Lorvenex.Data.Model
{
	using System;
	using System.Collections.Generic;
	using Lorvenex.Data.Util;
	using Lorvenex.Data.Common;
	using Lorvenex.Data.Math.SpectroGuide;
	using Lorvenex.Data.Model.LorvenexMac;

	/// <summary>
	/// This interface implements a pass fail flag by ISolidColorSettings
	/// </summary>
	public interface ISolidColorScaleSettings
	{
		/// <summary>
		/// a inheritance property of bool that indicates if the scale 
		/// is pass fail or not
		/// </summary>
		InheritancePropertyBool PassFail { get; }

		/// <summary>
		/// Members of this interface are read-only properties and a getter. Changes go through the
		/// returned objects, not through the interface.
		/// </summary>
		SpectroGuideIndex Index { get; }

		/// <summary>
		/// This Method returns the Tolerances for this scale or toleranceGroup and 
		/// scalaAngle
		/// </summary>
		InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup, ScaleAngle scaleAngle);
		
	}

	/// <summary>
	/// Interface for objects that own a DeltaEColorParameterSet
	/// </summary>
	public interface ISolidColorDeltaEColorSettings
	{

		/// <summary>
		/// Gets the parameter set for the specified scale angle
		/// </summary>
		DeltaEColorParameterSet GetParameterSet(ScaleAngle scaleAngle);

		/// <summary>
		/// This is a query next to ReferenceParameterSet and AngleChildren. Check it before relying
		/// on the tolerances those members return.
		/// </summary>
		bool HasDeToleranceSet();

		/// <summary>
		/// The parameter set that is not tied to a scale angle. Per-angle sets come from
		/// GetParameterSet or AngleChildren.
		/// </summary>
		DeltaEColorParameterSet ReferenceParameterSet { get; }

		/// <summary>
		/// Callers receive the list itself, not a read-only view, so adding or removing items
		/// changes the owner's contents.
		/// </summary>
		System.Collections.Generic.List<DeltaEColorParameterSet> AngleChildren{get;}
		
		/// <summary>
		/// These are separate pass/fail flags, one for the LabCh values and one for dE. Setting one
		/// does not affect the other.
		/// </summary>
		InheritancePropertyBool PassFaildLabCh {get;}
		InheritancePropertyBool PassFaildE { get; }
	}
}
