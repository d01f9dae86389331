/*
 * Fascade over a standard's value settings in the inheritance tree. It owns an
 * InheritancePropertyCollection that recognises and creates ValueSettings collections, and it adds
 * one child tolerance group for ToleranceGroup.None, which DefaultToleranceGroup looks up again.
 * Merging adds a new ValueSettings item to the standard before the base merge runs.
 */
using Lorvenex.Properties;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class ValueSettingsFascade : InheritanceFascadeBase, IValueSettingsFascade
    {
        public StandardFascade StandardFascade
        {
            get;
        }

        public InheritancePropertyCollection PropertyCollection
        {
            get;
        }

        public ValueSettingsFascade(StandardFascade root, InheritancePropertyCollection propertyCollection, InheritanceFascadeBase parent) : base(parent)
        {
            StandardFascade = root;
            // IsCollection and CreateCollection are handed to the property collection, so it
            // matches and builds ValueSettings instances.
            PropertyCollectionIdentifier identifier = new PropertyCollectionIdentifier(IsCollection, NumberRangeResources.ValueSettings_Description);
            // PropertyCollection
            PropertyCollection = new InheritancePropertyCollection(root, propertyCollection, identifier, this, CreateCollection);
            Add(new ValueToleranceGroupFascade(root, this, ToleranceGroup.None));
        }

        public ValueToleranceGroupFascade DefaultToleranceGroup
        {
            // Returns null when no child has ToleranceGroup.None.
            get { return Children.OfType<ValueToleranceGroupFascade>().FirstOrDefault(i => i.ToleranceGroup == ToleranceGroup.None); }
        }

        IValueToleranceGroupFascade IValueSettingsFascade.DefaultToleranceGroup
        {
            get { return DefaultToleranceGroup; }
        }

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // Alle Evaluation-Settings gehoeren zum UserPart-Standard
            standard.Items.Add(new ValueSettings());
            base.Merge(standard, type, options);
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            return collection is ValueSettings;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new ValueSettings();
        }
    }
}
