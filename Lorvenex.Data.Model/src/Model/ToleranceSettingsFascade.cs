/*
 * Acts as the parent of tolerance scale fascades and splits its children by activation.
 * ScaleSettings lists the active ones and AvailableScaleSettings lists the inactive ones.
 * ScaleTolerances flattens every tolerance property from the group children of the active scales,
 * and each getter rebuilds its list on access. When a scale is activated or deactivated, it calls
 * RefreshScaleSettingCollections so bound views re-read all three lists, and then the matching
 * hook, which is empty here. WaveScan scales read WithTolerances to decide whether their group
 * fascades get a Tolerance property.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class ToleranceSettingsFascade : InheritanceFascadeBase
    {
        public bool WithTolerances { get; private set; }

        public InheritanceFascadeRoot Root { get; private set; }
        public InheritancePropertyCollection PropertyCollection { get; private set; }
        public ToleranceSettingsFascade(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool withTolerances) : base(parent)
        {
            WithTolerances = withTolerances;
            PropertyCollection = propertyCollection;
            Root = root;
        }

        public IEnumerable<InheritancePropertyScaleTolerance> ScaleTolerances
        {
            get
            {
                // Unlike ToleranceValues on the group, this list includes tolerance properties
                // that have no value.
                return ScaleSettings.SelectMany(s => s.Children.OfType<ToleranceScaleGroupSettingsFascade>()
                     , (s, g) => new { s, g })
                     .SelectMany(a => a.g.Properties.OfType<InheritancePropertyScaleTolerance>(), (a, i) => i).ToList();
            }
        }

        public IEnumerable<ToleranceScaleSettingsFascade> ScaleSettings => GetScaleSettings();

        public IEnumerable<ToleranceScaleSettingsFascade> AvailableScaleSettings => GetAvailableScaleSettings();


        internal virtual void RefreshScaleSettingCollections()
        {
            RaisePropertyChanged("ScaleSettings");
            RaisePropertyChanged("ScaleTolerances");
            RaisePropertyChanged("AvailableScaleSettings");
        }

        internal virtual void OnScaleSettingsActivated(ToleranceScaleSettingsFascade scaleSettings)
        {

        }

        internal virtual void OnScaleSettingsDeactivated(ToleranceScaleSettingsFascade scaleSettings)
        {

        }

        protected virtual IEnumerable<ToleranceScaleSettingsFascade> GetScaleSettings()
        {
            return Children.OfType<ToleranceScaleSettingsFascade>().Where(s => s.IsActive).ToList();
        }

        protected virtual IEnumerable<ToleranceScaleSettingsFascade> GetAvailableScaleSettings()
        {
            return Children.OfType<ToleranceScaleSettingsFascade>().Where(s => s.IsActive==false).ToList();
        }


    }
}
