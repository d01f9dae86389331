/*
 * Holds the settings of one measurement scale, named after a NumberRangeId, whose children are
 * tolerance group fascades. Activation puts the scale at the end of the active scales' display
 * order, and deactivation renumbers the rest. Each time, the ToleranceSettingsFascade parent is
 * told to refresh its lists. The edit state depends on whether the property collection has a
 * current collection, and edit changes are passed on to the group children. During a merge the
 * position is copied along with the regular properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class ToleranceScaleSettingsFascade : ActivatableScaleSettingsFascade
    {
        /// <summary>
        /// Selects which default limits GetDefaultTolerance returns. In the Longwave override, Data
        /// leaves the lower and warning limits as NaN, while UI fills in numbers.
        /// </summary>
        public enum DefaultToleranceType
        {
            Data = 1,
            UI = 2
        }

        public string ScaleName { get; }
        public string ShortShortName { get; }
        public string GroupName { get; }

        public IList<string> GroupNames { get; }

        public ToleranceScaleSettingsFascade(InheritanceFascadeRoot root, ToleranceSettingsFascade parent, NumberRange.NumberRangeId id) : base(root, parent, parent.PropertyCollection, new PropertyCollectionIdentifier(id), true)
        {
            ScaleName = id.Name;
            ShortShortName = id.ShortName;
            GroupName = id.GroupName;
            Caption = id.Caption;
            GroupNames = new List<string>(id.AdditionalGroupNames);
            // The main group name always sits at index 0, followed by the additional names in
            // their given order.
            GroupNames.Insert(0, id.GroupName);
        }

        public virtual ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return null;
        }

        public int? Position
        {
            get
            {
                // This is null when no current ScaleSettings collection exists. The setter calls
                // GetCurrentCollection with true and uses the result directly.
                return PropertyCollection.GetCurrentCollection<ScaleSettings>()?.Position;
            }

            set
            {
                PropertyCollection.GetCurrentCollection<ScaleSettings>(true).Position = value;
                RaisePropertyChanged();
            }
        }

        protected override void OnActivate()
        {
            var parent = Parent as ToleranceSettingsFascade;
            if (parent != null)
            {
                // append
                List<int> currentPositions = parent.Children.OfType<ToleranceScaleSettingsFascade>().Where(s => s.IsActive && s.Position.HasValue).Select(s => s.Position.Value).ToList();
                // Example: active scales at positions 1, 2 and 4 give a maximum of 4, so this
                // scale gets 5. With no positioned scales it gets 1. Gaps are not closed here.
                int newPosition = currentPositions.Any() ? currentPositions.Max() : 0;

                Position = newPosition + 1;
                parent.RefreshScaleSettingCollections();
                parent.OnScaleSettingsActivated(this);
            }
        }

        protected override void OnDeactivate()
        {
            var parent = Parent as ToleranceSettingsFascade;
            if (parent != null)
            {
                // Renumbers the active, positioned scales to 1..n in their current order, so 1, 3,
                // 4 become 1, 2, 3.
                var others = parent.Children.OfType<ToleranceScaleSettingsFascade>().Where(s => s.IsActive).Where(s => s.Position.HasValue).OrderBy(s => s.Position.Value);
                int i = 1;
                foreach (var other in others)
                {
                    other.Position = i++;
                }
                parent.RefreshScaleSettingCollections();
                parent.OnScaleSettingsDeactivated(this);
            }
        }

        public virtual bool IsEdit
        {
            get
            {
                return PropertyCollection.GetCurrentCollection() != null;
            }
            set
            {
                // Setting the current state again does nothing and raises no change notification.
                if (value == IsEdit)
                {
                    return;
                }

                if (value)
                {
                    BeginEdit(value);
                }
                else
                {
                    EndEdit(value);
                }

                RaisePropertyChanged();

            }
        }

        protected virtual void BeginEdit(bool value)
        {
            if (IsEdit)
            {// ok
                return;
            }

            Children.OfType<ToleranceScaleGroupSettingsFascade>().ForEach(s => s.BeginEdit());
        }

        protected virtual void EndEdit(bool value)
        {
            if (IsEdit == false)
            {// ok
                return;
            }

            // The current collection is cleared before the children are told, so IsEdit already
            // reads false during their EndEdit.
            PropertyCollection.ClearCurrent();

            Children.OfType<ToleranceScaleGroupSettingsFascade>().ForEach(s => s.EndEdit());
        }

        protected override void MergeProperties(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.MergeProperties(standard, type, options);

            // include position in merge
            var positionDummy = PropertyCollection.AncestorWithCurrentCollections.OfType<ScaleSettings>().FirstOrDefault(a => a.Position.HasValue);
            if (positionDummy != null)
            {
                var scaleSettings = PropertyCollection.GetMergeCollection(standard, options) as ScaleSettings;
                if (scaleSettings == null)
                {
                    throw new InvalidOperationException("Missing merge collection");
                }
                scaleSettings.Position = positionDummy.Position;
            }
        }
    }
}
