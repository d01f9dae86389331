/*
 * Facade over one ValueToleranceGroup of SpectroGuide measure values, found in the parent's
 * property collection by the tolerance group's Guid. Reads go through Data, which may be null, so
 * the data getters fall back to an empty list, null or false. Changes fetch the group with the
 * create flag set. Most changes clear the cached measure-value wrappers, notify the root
 * StandardFascade and raise this facade's own property changes through RefreshProperties. Merge
 * copies the stored values into a new group inside the ValueSettings that the parent settings
 * facade added to the target standard.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideValueToleranceGroupFascade : InheritanceFascadeBase, IValueToleranceGroupFascade
    {
        /// <summary>
        /// Shared empty list that DataMeasureValues returns instead of null when the group is
        /// absent.
        /// </summary>
        private static readonly List<MeasureValue> emptyValues = new List<MeasureValue>();

        /// <summary>
        /// Lazily built wrappers for MeasureValues; null means they are rebuilt on the next read.
        /// Add, clear, remove and DefineAsMaster reset it.
        /// </summary>
        private List<MeasureValueFascade> measureValueCache;

        public SpectroGuideValueToleranceGroupFascade(StandardFascade root, SpectroGuideValueSettingsFascade parent, ToleranceGroup toleranceGroup)
            : base(parent)
        {
            this.StandardFascade = root;
            this.ToleranceGroup = toleranceGroup;
            this.SpectroGuideValueSettings = parent;

            var identifier = new PropertyCollectionIdentifier(this.IsCollection, Lorvenex.Properties.NumberRangeResources.ValueToleranceGroup_Description);
            // IsCollection and CreateCollection let the collection find or create the group whose
            // id equals this tolerance group's Guid.
            this.PropertyCollection = new InheritancePropertyCollection(root, parent.PropertyCollection, identifier, this, this.CreateCollection);
        }

        public StandardFascade StandardFascade { get; }

        public ToleranceGroup ToleranceGroup { get; }

        public InheritancePropertyCollection PropertyCollection { get; }

        public SpectroGuideValueSettingsFascade SpectroGuideValueSettings { get; }

        public ValueToleranceGroup Data
        {
            // Passes false, whereas the change methods pass true. The callers here treat a null
            // result as no group.
            get { return this.PropertyCollection.GetCurrentCollection<ValueToleranceGroup>(false); }
        }

        public IEnumerable<MeasureValue> DataMeasureValues
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    return emptyValues;
                }

                return data.MeasureValues;
            }
        }

        public IEnumerable<MeasureValueFascade> MeasureValues
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    // With no group, the cache is dropped and null is returned, unlike
                    // DataMeasureValues, which returns an empty list.
                    this.measureValueCache = null;
                    return null;
                }

                // The list is built once and reused until a change method resets the cache.
                if (this.measureValueCache == null)
                {
                    this.measureValueCache = data.MeasureValues.Select(m => new MeasureValueFascade(m)).ToList();
                }

                return this.measureValueCache;
            }
        }

        public bool IsTrafoMode
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    return false;
                }

                return data.GetIsTrafoMode();
            }
            set
            {
                var data = this.Data;
                if (data == null)
                {
                    // Without a group the setter does nothing and does not fetch with the create
                    // flag.
                    return;
                }

                // RefreshProperties follows, so the four facade properties and each value's
                // IsTrafoSource and IsMaster are raised again.
                data.SetIsTrafoMode(value);
                this.RefreshProperties();
            }
        }

        public bool CanTrafoMode
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    return false;
                }

                return data.GetCanTrafoMode();
            }
        }

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.Merge(standard, type, options);

            // Null when the target standard has no SpectroGuide family settings or no
            // ValueSettings in them. The parent facade's Merge adds one before calling its base
            // Merge.
            var valueSettings = standard.Items.OfType<DeviceFamilySettings>()
                .FirstOrDefault(i => i.IsForFamily(DeviceFamily.SpectroGuideFamily.Id))
                ?.Items.OfType<ValueSettings>().FirstOrDefault();

            var data = this.PropertyCollection.GetCurrentCollection(false) as ValueToleranceGroup;
            // A group is written only when this facade has a group with at least one value and the
            // target ValueSettings exists; otherwise nothing is added.
            if (data != null && valueSettings != null && data.MeasureValues.Any())
            {
                // The new group carries this tolerance group's Guid, so IsCollection matches it
                // when the merged standard is read again.
                var group = new ValueToleranceGroup(this.ToleranceGroup.Guid);
                group.Items.AddRange(data.MeasureValues.Select(m => MeasureValueOperations.Copy(m, false)));
                valueSettings.Items.Add(group);
            }
        }

        /// <summary>
        /// Values are added one by one through the full AddMeasureValue path. If one throws, the
        /// values before it stay added.
        /// </summary>
        public void AddMeasureValues(IEnumerable<MeasureValue> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            foreach (var value in values)
            {
                this.AddMeasureValue(value);
            }
        }

        public void AddMeasureValue(MeasureValue value)
        {
            bool sFactorsChanged;
            // The s-factor result is discarded, and automatic s-factor calculation stays enabled.
            this.AddMeasureValue(value, true, out sFactorsChanged);
        }

        public void AddMeasureValue(MeasureValue value, out bool sFactorsChanged)
        {
            this.AddMeasureValue(value, true, out sFactorsChanged);
        }

        public void AddMeasureValue(MeasureValue value, bool calcSFactorsIfNeeded, out bool sFactorsChanged)
        {
            // The cache is reset before the null check, so even a call that throws leaves it
            // cleared.
            this.measureValueCache = null;
            sFactorsChanged = false;

            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Unlike Data, this passes true and uses the result without a null check.
            var data = (ValueToleranceGroup)this.PropertyCollection.GetCurrentCollection(true);
            var settings = this.StandardFascade.SpectroGuideSettings;

            // The value's device group must agree with the standard. For example, Is45To0Standard
            // true with a value from another device group, or false with a Spectro2GuideDir45To0
            // value, throws IncorrectSpectrumException before the value is added.
            var is45To0 = value.GetDeviceGroup() == DeviceGroup.Spectro2GuideDir45To0;
            if (settings.Is45To0Standard.Value != is45To0)
            {
                throw new IncorrectSpectrumException();
            }

            var sFactorsSettings = settings.ToleranceSettings?.SFactorsSettings;
            // S-factors are considered only when the caller allows it, s-factor settings exist,
            // automatic calculation is on and CanCalcSFactors is true.
            if (calcSFactorsIfNeeded && sFactorsSettings != null && sFactorsSettings.AutoCalcSFactors.Value && sFactorsSettings.CanCalcSFactors)
            {
                // Recalculation is needed when the current standard has no s-factors yet.
                sFactorsChanged = !sFactorsSettings.HasSFactors(this.StandardFascade.Cursor.CurrentStandard);
                if (!sFactorsChanged)
                {
                    var source = sFactorsSettings.AutoCalcSFactorsSource.GetReferencedMeasureValue();
                    // Otherwise recalculation is also needed when the configured source value is
                    // not in this group. For example, source Guid X with stored values A and B
                    // gives true. A null source or a null list keeps false.
                    if (source != null && data.MeasureValues != null && data.MeasureValues.All(m => m.Guid != source.Guid))
                    {
                        sFactorsChanged = true;
                    }
                }

                if (sFactorsChanged)
                {
                    // The factors are calculated from the incoming value before it is added to the
                    // group.
                    sFactorsSettings.CalcSFactors(value);
                }
            }

            this.RefreshFluorescent(value);
            data.AddMeasureValue(value);

            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "Data");
            this.RefreshProperties();
        }

        /// <summary>
        /// Empties the group fetched with the create flag set and sends the same three
        /// notifications as AddMeasureValue.
        /// </summary>
        public void ClearAllMeasureValues()
        {
            this.measureValueCache = null;
            ((ValueToleranceGroup)this.PropertyCollection.GetCurrentCollection(true)).ClearMeasureValues();

            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "Data");
            this.RefreshProperties();
        }

        /// <summary>
        /// Removal goes through RemoveMeasureValueWithTrafoMode on the group and is followed by the
        /// same notifications as adding.
        /// </summary>
        public void RemoveMeasureValue(MeasureValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            this.measureValueCache = null;
            ((ValueToleranceGroup)this.PropertyCollection.GetCurrentCollection(true)).RemoveMeasureValueWithTrafoMode(value);

            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "Data");
            this.RefreshProperties();
        }

        /// <summary>
        /// Returns null without a group; otherwise it returns whatever the group reports as its
        /// single or trafo source.
        /// </summary>
        public MeasureValue GetSingleOrTrafoSource()
        {
            var data = this.Data;
            if (data == null)
            {
                return null;
            }

            return data.GetSingleOrTrafoSource();
        }

        /// <summary>
        /// Marks the value as master in the group and reports the change under the name
        /// MeasureValue.IsMaster.
        /// </summary>
        public void DefineAsMaster(MeasureValue data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            this.measureValueCache = null;
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsMaster(data);

            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "MeasureValue.IsMaster");
            this.RefreshProperties();
        }

        /// <summary>
        /// Flips the group's trafo mode, reports IsTrafoMode to the root and refreshes; the wrapper
        /// cache is kept.
        /// </summary>
        public void ToggleTrafoMode()
        {
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).ToggleTrafoMode();

            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "IsTrafoMode");
            this.RefreshProperties();
        }

        public void DefineAsTrafoSource(MeasureValue data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsTrafoSource(data);

            // Only the root is notified here; RefreshProperties is not called.
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, "MeasureValue.IsTrafoSource");
        }

        public void RefreshFluorescent(MeasureValue value)
        {
        }

        public void RaiseDataChanged()
        {
            // The null-conditional skips notification when no root facade is set.
            this.StandardFascade?.OnPropertyChanged(this, this.PropertyCollection, "Data");
        }

        /// <summary>
        /// Raises the four facade properties, then IsTrafoSource and IsMaster on each stored value,
        /// so per-value flags update after master or trafo changes.
        /// </summary>
        public void RefreshProperties()
        {
            this.RaisePropertyChanged("IsTrafoMode");
            this.RaisePropertyChanged("CanTrafoMode");
            this.RaisePropertyChanged("MeasureValues");
            this.RaisePropertyChanged("Data");

            var measureValues = this.Data?.MeasureValues;
            if (measureValues != null)
            {
                foreach (var measureValue in measureValues)
                {
                    measureValue.RaisePropertyChanged("IsTrafoSource");
                    measureValue.RaisePropertyChanged("IsMaster");
                }
            }
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            var group = collection as ValueToleranceGroup;
            // A group matches only when it is a ValueToleranceGroup whose GroupId equals this
            // tolerance group's Guid, so groups for different tolerance groups stay separate.
            return group != null && group.GroupId == this.ToleranceGroup.Guid;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            // New groups get that Guid, so IsCollection recognises them afterwards.
            return new ValueToleranceGroup(this.ToleranceGroup.Guid);
        }
    }
}
