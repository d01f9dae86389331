/*
 * Represents one tolerance group under a scale settings fascade, with its own property collection
 * chained to the parent scale's collection. IsCollection accepts a stored collection as this
 * group's only when it is a ScaleToleranceGroup whose GroupId equals the group's Guid.
 * CreateCollection makes a new one with that Guid, so lookup and creation use the same key.
 * BeginEdit and EndEdit are empty hooks that the parent calls when its edit state changes.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model
{
    public class ToleranceScaleGroupSettingsFascade : InheritanceFascadeBase
    {
        public ToleranceGroup ToleranceGroup { get; private set; }
        public InheritancePropertyCollection PropertyCollection { get; protected set; }
        public ToleranceScaleGroupSettingsFascade(ToleranceScaleSettingsFascade parent, ToleranceGroup toleranceGroup) : base(parent)
        {
            Caption = toleranceGroup.GetLocalizedName();

            ToleranceGroup = toleranceGroup;
            PropertyCollection = AddCollection(new InheritancePropertyCollection(parent.Root, parent.PropertyCollection, new PropertyCollectionIdentifier(IsCollection, CreateCollection, NumberRangeResources.ScaleToleranceGroup_Description), this));
        }

        /// <summary>
        /// Tolerance properties without a value are left out.
        /// </summary>
        public IEnumerable<InheritancePropertyScaleTolerance> ToleranceValues => Properties.OfType<InheritancePropertyScaleTolerance>().Where(i => i.HasValue);

        internal virtual void BeginEdit()
        {
        }

        internal virtual void EndEdit()
        {
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            var scaleToleranceGroup = collection as ScaleToleranceGroup;
            if (scaleToleranceGroup == null)
            {
                return false;
            }

            return scaleToleranceGroup.GroupId == ToleranceGroup.Guid;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new ScaleToleranceGroup(ToleranceGroup.Guid);
        }

    }
}
