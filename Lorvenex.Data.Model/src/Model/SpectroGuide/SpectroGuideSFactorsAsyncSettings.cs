/*
 * Extends the edit bracket of the base S-factor settings with more per-scale fields. Before the
 * base edit starts, it fills any unset DeltaE target with NaN and rewrites each scale's MinFailed
 * and IsSymmetric through their setters. After the base edit ends, it sets the target, IsSymmetric
 * and MinFailed back to null. The base constructor is called with auto-calculation defaulted to
 * off.
 */
using Lorvenex.Data.Model.LorvenexMac;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
	public class SpectroGuideSFactorsAsyncSettings : SpectroGuideSFactorsSettings
	{
		public SpectroGuideSFactorsAsyncSettings(StandardFascade standardFascade, SpectroGuideDeltaEColorSettings parent, InheritancePropertyCollection propertyCollection)
			: base(standardFascade, parent, propertyCollection, false)
		{
		}

		protected override void BeginEdit(bool value)
		{
			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => { c.DeltaE.Target = c.DeltaE.Target ?? float.NaN; });
			// -> immer machen fuer den Fall, dass der Benutzer einzelne SFactoren fett schreibt

			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => {
				GetScales(c).ForEach(p => {
					p.MinFailed = p.MinFailed;
					p.IsSymmetric = p.IsSymmetric;
				});
			});
			base.BeginEdit(value);
		}

		protected override void EndEdit(bool value)
		{
			// The base ends its edit first, so MaxFailed, Sigma and the percentage are settled
			// before these extra fields are nulled.
			base.EndEdit(value);

			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => {
				c.DeltaE.Target = null;
			});

			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c =>
			{
				GetScales(c).ForEach(p => p.IsSymmetric = null);
			});

			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => {
				GetScales(c).ForEach(p => {
					p.MinFailed = null;
				});
			});
		}
	}
}
