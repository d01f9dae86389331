/*
 * Setting a new appearance method stores it, announces the change on the root facade, switches off
 * every appearance scale setting, and then switches back on only the available scales whose type
 * fits the new method. The getter simply passes through to the base value.
 */
using System.Linq;
using Lorvenex.Data.Services;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// This Property is intended to control the Appearance-Method
    /// </summary>
    public class InheritancePropertySpectro2ProfilerAppearanceMethod : InheritancePropertyEnum
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InheritancePropertySpectro2ProfilerAppearanceMethod"/> class.
        /// </summary>
        /// <param name="parentCollection">The parent collection.</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">The default value.</param>
        public InheritancePropertySpectro2ProfilerAppearanceMethod(
            InheritancePropertyCollection parentCollection, 
            PropertyIdentifier identifier,
            UserTypeValue defaultValue)
            : base(parentCollection, identifier, AppearanceMethodEnum.Instance, defaultValue)
        {
        }

        public override UserTypeValue Value
        {
            get { return base.Value; }
            set
            {
                // Assigning the current value again returns here. No change event fires, and the
                // active scales are left as they are.
                if (Value == value)
                {
                    return;
                }

                // The root of the parent collection is cast to StandardFascade, so a root of any
                // other type makes this cast throw.
                var root = (StandardFascade)ParentCollection.Root;

                base.Value = value;
                root.OnPropertyChanged(StandardFascadeChangeGuids.Spectro2ProfilerAppearanceMethodChanged);

                // disable all former Scales
                root.Spectro2ProfilerSettings.AppearanceScaleSettings.ForEach(m => m.Deactivate());
                var appearanceMethod = (AppearanceMethod)value.EnumValue.Value;
                // ToList copies the available scales first, so the loop runs over a fixed snapshot
                // while Activate is called on each item.
                foreach (var scale in root.Spectro2ProfilerSettings.AvailableAppearanceScaleSettings.OfType<Spectro2ProfilerAppearanceScaleSettings>().ToList())
                {
                    if (!Spectro2ProfilerAppearanceScaleTypeHelper.IsAppearanceScaleAvailable(appearanceMethod, scale.ScaleType))
                    {
                        continue;
                    }

                    scale.Activate();
                }
            }
        }
    }
}
