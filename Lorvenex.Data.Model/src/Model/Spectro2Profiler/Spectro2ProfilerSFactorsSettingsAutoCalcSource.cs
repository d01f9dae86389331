using System.Linq;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// Spectro2ProfilerSFactorsSettingsAutoCalcSource
    /// </summary>
    public class Spectro2ProfilerSFactorsSettingsAutoCalcSource 
        : SFactorsSettingsAutoCalcSource
    {
        public Spectro2ProfilerSFactorsSettingsAutoCalcSource(StandardFascade root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection) 
            : base(root, parent, propertyCollection)
        {
        }

        /// <summary>
        /// Copies the referenced measurement into the merged standard's family settings, so the
        /// Guid kept as the source can be found there.
        /// </summary>
        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.Merge(standard, type, options);
            var measure = GetReferencedMeasureValue(); // zugeordnetes Gerät was den S-Faktor berechnet hat?
            if (measure != null)
            { // Ergebnisse anlegen, dies ist eine Ausnahem, die andere normale Referenz liegt im Prestandard über Id
                var device = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(t => t.IsForFamily(DeviceFamily.SpectroProfilerFamily.Id));

                // Without family settings for this device family, nothing is copied.
                if (device == null)
                    return;

                device.Items.Add(MeasureValueOperations.Copy(measure, false));
            }
        }
    }
}
