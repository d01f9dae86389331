/*
 * Builds one angle's parameter set for the cmc scheme. Total dE works in Target mode with target
 * 1, fail limit 1 and warning limit 0.7. L has factor 2 and C and H have factor 1, with no a or b
 * tolerance, and Sigma is always SigmaLCH. For group standards the dE target is cleared on top of
 * the base clearing.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;
using Lorvenex.Data.Services;
using System;

#nullable enable

#pragma warning disable CA1063 // Implement IDisposable Correctly

namespace Lorvenex.Data.Model.LorvenexMac
{
	public class DeltaEcmcParameterSet : DeltaEColorParameterSet
	{
		public DeltaEcmcParameterSet(StandardFascade standardFascade, DeltaEcmcSettings parent, int angle)
			: base(standardFascade, parent, angle)
		{
			var deltaE = new ScaleTolerance
			{
				Mode = ScaleToleranceMode.Target,
				IsSymmetric = false,
				MaxFailed = 1f,
				MaxWarning = .7f,
				Target = 1f,
			};
			var deltaL = new ScaleTolerance
			{
				Mode = ScaleToleranceMode.Symmetrical,
				IsSymmetric = true,
				Factor = 2f,
			};
			var deltaC = new ScaleTolerance
			{
				Mode = ScaleToleranceMode.Symmetrical,
				IsSymmetric = true,
				Factor = 1f,
			};
			var deltaH = new ScaleTolerance
			{
				Mode = ScaleToleranceMode.Symmetrical,
				IsSymmetric = true,
				Factor = 1f,
			};

			// Total dE uses the sync type bound to this set, while L, C and H are plain properties
			// in PropertyCollection. DeltaA and DeltaB stay null, so GetColorDelta returns null
			// for a and b here.
			DeltaE = AddProp(new DeltaESyncDeltaEScaleTolerance(this,
			  new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE),
			  deltaE
		  ));

			DeltaL = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection,
			  new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL),
			  deltaL, true, true, true, true, false));

			DeltaC = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection,
				  new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC),
				  deltaC, true, true, true, true, false));

			DeltaH = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection,
				  new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH),
				  deltaH, true, true, true, true, false));

			Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection,
				new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma),
				NumberRange.SigmaLCH));
		}

		internal override void MakeStandardForGroup()
		{
			// The base clears Mode, IsSymmetric and the limits but not Target, so Target is
			// cleared here after the same current-collection check.
			base.MakeStandardForGroup();

			if (PropertyCollection.GetCurrentCollection(false) == null)
			{
				return;
			}

			if (DeltaE != null)
			{
				DeltaE.Target = null;
			}
		}
	}
}
