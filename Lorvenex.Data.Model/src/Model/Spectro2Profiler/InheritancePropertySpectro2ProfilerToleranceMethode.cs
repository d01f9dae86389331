/*
 * Changing the tolerance method keeps the Lab, Lch, xyY and XYZ tolerance values across the
 * switch. They are read before the change, the settings are told before and after the new value is
 * stored, and the root raises its change event. Each saved value is then written into the matching
 * property that exists afterwards.
 */
namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class InheritancePropertySpectro2ProfilerToleranceMethode : InheritancePropertyEnum
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InheritancePropertySpectro2ProfilerToleranceMethode"/> class.
        /// </summary>
        /// <param name="parentCollection">The parent collection.</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">The default value.</param>
        public InheritancePropertySpectro2ProfilerToleranceMethode(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, UserTypeValue defaultValue)
            : base(parentCollection, identifier, SpectroGuideToleranceMethodeEnum.Instance, defaultValue)
        {
        }
        public override UserTypeValue Value
        {
            get { return base.Value; }
            set
            {
                // An unchanged value returns at once, so neither the settings callbacks nor the
                // restore run.
                if (this.Value == value)
                {
                    return;
                }

                var standardFacade = (StandardFascade)this.ParentCollection.Root;

                // backup colorspace-settings
                var backupLab = standardFacade.Spectro2ProfilerSettings.ToleranceSettings?.Lab?.Value;
                // Each backup is null when the tolerance settings or that colour-space property is
                // absent, and a null backup is never restored.
                var backupLch = standardFacade.Spectro2ProfilerSettings.ToleranceSettings?.Lch?.Value;
                var backupxyY = standardFacade.Spectro2ProfilerSettings.ToleranceSettings?.xyY?.Value;
                var backupXYZ = standardFacade.Spectro2ProfilerSettings.ToleranceSettings?.XYZ?.Value;

                // OnToleranceMethodeChanging runs while the old method is still stored and
                // OnToleranceMethodeChanged runs after it is replaced, so the settings see both
                // sides of the switch.
                standardFacade.Spectro2ProfilerSettings.OnToleranceMethodeChanging(value);
                base.Value = value;
                standardFacade.Spectro2ProfilerSettings.OnToleranceMethodeChanged(value);
                standardFacade.OnPropertyChanged(StandardFascadeChangeGuids.Spectro2ProfilerToleranceMethodChanged);

                // restore colorspace-settings
                var toleranceProps = standardFacade.Spectro2ProfilerSettings.ToleranceSettings;
                // A value is restored only where the property exists after the change and had a
                // value before. For example, a saved Lab value is dropped if Lab is null
                // afterwards.
                if (toleranceProps.Lab != null && backupLab != null)
                {
                    toleranceProps.Lab.Value = backupLab.Value;
                }

                if (toleranceProps.Lch != null && backupLch != null)
                {
                    toleranceProps.Lch.Value = backupLch.Value;
                }

                if (toleranceProps.xyY != null && backupxyY != null)
                {
                    toleranceProps.xyY.Value = backupxyY.Value;
                }

                if (toleranceProps.XYZ != null && backupXYZ != null)
                {
                    toleranceProps.XYZ.Value = backupXYZ.Value;
                }
            }
        }
    }
}
