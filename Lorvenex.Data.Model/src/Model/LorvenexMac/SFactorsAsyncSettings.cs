/*
 * SFactorsSettings variant built with the flag false. Around an edit it fills nullable tolerance
 * fields and empties them again afterwards.
 */
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    internal class SFactorsAsyncSettings : SFactorsSettings
    {
        public SFactorsAsyncSettings(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, parent, propertyCollection, false)
        {
        }

        protected override void BeginEdit(bool value)
        {
            // A missing DeltaE target becomes NaN, and each scale's MinFailed and IsSymmetric are
            // reassigned to their own values before the base BeginEdit runs.
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.DeltaE.Target = c.DeltaE.Target ?? float.NaN);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p => { p.MinFailed = p.MinFailed; p.IsSymmetric = p.IsSymmetric; }));
            base.BeginEdit(value);
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            // After the base EndEdit the DeltaE target, DeltaL IsSymmetric and every scale's
            // MinFailed are set to null, whatever they held before the edit.
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.DeltaE.Target = null);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => c.DeltaL.IsSymmetric = null);
            ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => GetScales(c).ForEach(p => { p.MinFailed = null; }));
        }
    }
}
