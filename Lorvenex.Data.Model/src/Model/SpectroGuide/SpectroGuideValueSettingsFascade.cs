/*
 * Facade over the SpectroGuide value settings collection in a standard's property tree. Its
 * property collection recognises and creates ValueSettings collections. It owns one child
 * tolerance group with ToleranceGroup.None, exposed as DefaultToleranceGroup. Merging first adds
 * an empty ValueSettings under the SpectroGuide family settings of the target standard; the child
 * group's merge later looks that up to store its measure values.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideValueSettingsFascade : InheritanceFascadeBase, IValueSettingsFascade
    {
        public SpectroGuideValueSettingsFascade(StandardFascade root, InheritancePropertyCollection propertyCollection, SpectroGuideSettings parent)
            : base(parent)
        {
            this.StandardFascade = root;
            this.SpectroGuideSettings = parent;

            var identifier = new PropertyCollectionIdentifier(this.IsCollection, Lorvenex.Properties.NumberRangeResources.ValueSettings_Description);
            this.PropertyCollection = new InheritancePropertyCollection(root, propertyCollection, identifier, this, this.CreateCollection);

            this.Add(new SpectroGuideValueToleranceGroupFascade(root, this, ToleranceGroup.None));
        }

        public SpectroGuideSettings SpectroGuideSettings { get; }

        public StandardFascade StandardFascade { get; }

        public InheritancePropertyCollection PropertyCollection { get; }

        public SpectroGuideValueToleranceGroupFascade DefaultToleranceGroup
        {
            // Null if no child with ToleranceGroup.None is present.
            get { return this.Children.OfType<SpectroGuideValueToleranceGroupFascade>().FirstOrDefault(i => i.ToleranceGroup == ToleranceGroup.None); }
        }

        IValueToleranceGroupFascade IValueSettingsFascade.DefaultToleranceGroup
        {
            get { return this.DefaultToleranceGroup; }
        }

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // If the standard has no settings for the SpectroGuide family, the null-conditional
            // skips the add.
            standard.Items.OfType<DeviceFamilySettings>()
                .FirstOrDefault(i => i.IsForFamily(DeviceFamily.SpectroGuideFamily.Id))
                ?.Items.Add(new ValueSettings());

            base.Merge(standard, type, options);
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            // Any ValueSettings instance counts as this facade's collection; the match is by type
            // only.
            return collection is ValueSettings;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new ValueSettings();
        }
    }
}
