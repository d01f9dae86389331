/*
 * Provides the value-settings layer of the Spectro2 profiler standard and its tolerance groups of
 * measured values. A settings fascade owns a property collection for ValueSettings and creates one
 * child tolerance-group fascade for ToleranceGroup.None. Each tolerance-group fascade binds to the
 * ValueToleranceGroup whose GroupId matches its group's Guid. It edits that group's measure
 * values, master and trafo state, and optionally recalculates s-factors when a value is added.
 * Each edit raises change events on the shared StandardFascade and refreshes this fascade's
 * bindable properties. During Merge, the settings fascade adds a ValueSettings container to the
 * profiler family's settings, and each tolerance group copies its values into the first such
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// Settings fascade whose collection is any ValueSettings beneath the given parent collection.
    /// </summary>
    public class Spectro2ProfilerValueSettingsFascade : InheritanceFascadeBase, IValueSettingsFascade
    {
        public Spectro2ProfilerValueSettingsFascade(StandardFascade root, InheritancePropertyCollection propertyCollection, Spectro2ProfilerSettings parent) :
            base(parent)
        {
            StandardFascade = root;
            Spectro2ProfilerSettings = parent;
            
            var identifier = new PropertyCollectionIdentifier
                (
                IsCollection,
                NumberRangeResources.ValueSettings_Description);

            PropertyCollection = new InheritancePropertyCollection(root, propertyCollection, identifier, this, CreateCollection);

            // Only the ToleranceGroup.None child is created here, and DefaultToleranceGroup looks
            // it up by that value.
            Add(new Spectro2ProfilerValueToleranceGroupFascade(root, this, ToleranceGroup.None));
        }

        public Spectro2ProfilerSettings Spectro2ProfilerSettings
        {
            get;
        }

        public StandardFascade StandardFascade
        {
            get;
        }

        public InheritancePropertyCollection PropertyCollection
        {
            get;
        }

        public Spectro2ProfilerValueToleranceGroupFascade DefaultToleranceGroup
        {
            get { return Children.OfType<Spectro2ProfilerValueToleranceGroupFascade>().FirstOrDefault(i => i.ToleranceGroup == ToleranceGroup.None); }
        }

        IValueToleranceGroupFascade IValueSettingsFascade.DefaultToleranceGroup
        {
            get { return DefaultToleranceGroup; }
        }

        /// <summary>
        /// Finds the settings for the SpectroProfilerFamily in the target standard and adds an
        /// empty ValueSettings to it before the base merge. The tolerance-group Merge below looks
        /// up the first ValueSettings of that same family and adds its group there. If the family
        /// is absent, nothing is added.
        /// </summary>
        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            var spectro2Profiler = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(i => i.IsForFamily(DeviceFamily.SpectroProfilerFamily.Id));
            spectro2Profiler?.Items.Add(new ValueSettings());
            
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

    /// <summary>
    /// Tolerance-group fascade over one ValueToleranceGroup, selected by ToleranceGroup.Guid.
    /// </summary>
    public class Spectro2ProfilerValueToleranceGroupFascade : InheritanceFascadeBase, IValueToleranceGroupFascade
    {
        /// <summary>
        /// Shared empty list that DataMeasureValues returns when no group data exists.
        /// </summary>
        static readonly List<MeasureValue> emptyValues = new List<MeasureValue>();

        /// <summary>
        /// Lazily built wrappers for MeasureValues. The cache is reset to null by the add, remove,
        /// clear and define-as-master paths, and is rebuilt on the next read.
        /// </summary>
        List<MeasureValueFascade> measureValueCache;

        public Spectro2ProfilerValueToleranceGroupFascade(StandardFascade root, Spectro2ProfilerValueSettingsFascade parent, ToleranceGroup toleranceGroup) :
            base(parent)
        {
            StandardFascade = root;
            ToleranceGroup = toleranceGroup;
            Spectro2ProfilerValueSettings = parent;
            
            var identifier = new PropertyCollectionIdentifier
                (
                IsCollection,
                NumberRangeResources.ValueToleranceGroup_Description);

            PropertyCollection = new InheritancePropertyCollection(root, parent.PropertyCollection, identifier, this, CreateCollection);
        }

        public StandardFascade StandardFascade
        {
            get;
        }

        public ToleranceGroup ToleranceGroup
        {
            get;
        }

        public InheritancePropertyCollection PropertyCollection
        {
            get;
        }

        public Spectro2ProfilerValueSettingsFascade Spectro2ProfilerValueSettings
        {
            get;
        }

        public ValueToleranceGroup Data
        {
            // Passes false, so reading Data only looks up an existing group. It yields null when
            // none exists.
            get { return PropertyCollection.GetCurrentCollection<ValueToleranceGroup>(false); }
        }

        public IEnumerable<MeasureValue> DataMeasureValues
        {
            get
            {
                var collection = Data;

                return collection == null ? emptyValues : collection.MeasureValues;
            }
        }
        
        /// <summary>
        /// When Data is null, this returns null and drops the cache, unlike DataMeasureValues,
        /// which returns an empty list. Otherwise it reuses the cached wrappers or builds them once
        /// from the group's values.
        /// </summary>
        public IEnumerable<MeasureValueFascade> MeasureValues
        {
            get
            {
                var collection = Data;

                if (collection == null)
                {
                    measureValueCache = null;
                }
                else
                {
                    if (measureValueCache == null) measureValueCache = collection.MeasureValues.Select(m => new MeasureValueFascade(m)).ToList();
                }

                return measureValueCache;
            }
        }

        /// <summary>
        /// The group is copied only when a current group exists, the profiler family has a
        /// ValueSettings container, and the group holds at least one value. The copy carries this
        /// fascade's ToleranceGroup.Guid.
        /// </summary>
        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.Merge(standard, type, options);

            var spectro2Profiler = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(i => i.IsForFamily(DeviceFamily.SpectroProfilerFamily.Id));
            var spectro2ProfilerValues = spectro2Profiler?.Items.OfType<ValueSettings>().FirstOrDefault();

            var collection = PropertyCollection.GetCurrentCollection(false) as ValueToleranceGroup;
            if (collection != null && spectro2ProfilerValues != null && collection.MeasureValues.Any())
            {
                var group = new ValueToleranceGroup(ToleranceGroup.Guid);
                // Each value is copied with MeasureValueOperations.Copy, so the standard gets its
                // own instances rather than the ones being edited.
                group.Items.AddRange(collection.MeasureValues.Select(m => MeasureValueOperations.Copy(m, false)));

                spectro2ProfilerValues.Items.Add(group);
            }
        }

        public void AddMeasureValues(IEnumerable<MeasureValue> values)
        {
            if (values == null) throw new ArgumentNullException("values");
            foreach (var value in values) AddMeasureValue(value);
        }

        /// <summary>
        /// Both short overloads pass calcSFactorsIfNeeded as true.
        /// </summary>
        public void AddMeasureValue(MeasureValue value)
        {
            bool changed;
            AddMeasureValue(value, true, out changed);
        }

        public void AddMeasureValue(MeasureValue value, out bool sFactorsChanged)
        {
            AddMeasureValue(value, true, out sFactorsChanged);
        }

        /// <summary>
        /// The cache is cleared and the out flag set before the null check, so both happen even
        /// when the call throws. Passing true creates the group if it does not exist yet.
        /// </summary>
        public void AddMeasureValue(MeasureValue value, bool calcSFactorsIfNeeded, out bool sFactorsChanged)
        {
            measureValueCache = null;
            sFactorsChanged = false;

            if (value == null) throw new ArgumentNullException("value");
            var collection = (ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true);
            
            var sFactors = StandardFascade.Spectro2ProfilerSettings.ToleranceSettings?.SFactorsSettings;
            // S-factors are considered only when the caller allows it, settings exist,
            // auto-calculation is on, and the settings report they can calculate.
            if (calcSFactorsIfNeeded && sFactors != null && sFactors.AutoCalcSFactors.Value && sFactors.CanCalcSFactors)
            {
                // Recalculation is needed when the current standard has no s-factors yet.
                // Otherwise, for example, if the s-factor source value has Guid G and the group
                // holds values A and B, G is missing, so the s-factors are recalculated from the
                // new value. If G equals A, they are kept.
                sFactorsChanged = !sFactors.HasSFactors(StandardFascade.Cursor.CurrentStandard);
                if (!sFactorsChanged)
                {
                    var measureValue = sFactors.AutoCalcSFactorsSource.GetReferencedMeasureValue();
                    if (measureValue != null && collection.MeasureValues != null)
                    {
                        if (collection.MeasureValues.All(m => m.Guid != measureValue.Guid))
                        {
                            sFactorsChanged = true;
                        }
                    }
                }
                if (sFactorsChanged)
                {
                    sFactors.CalcSFactors(value);
                }
            }

            RefreshFluorescent(value);
            // The value is added after any s-factor calculation, so the All check above runs
            // against the values that were already in the group.
            collection.AddMeasureValue(value);

            // Notifies standard-level listeners of the collection change and of "Data", then
            // raises this fascade's own property changes.
            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "Data");

            RefreshProperties();
        }

        public void ClearAllMeasureValues()
        {
            measureValueCache = null;

            // Passing true creates the group when none exists, so clearing also leaves an empty
            // group behind.
            var collection = (ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true);
            collection.ClearMeasureValues();

            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "Data");

            RefreshProperties();
        }

        public void RemoveMeasureValue(MeasureValue value)
        {
            if (value == null) throw new ArgumentNullException("value");

            measureValueCache = null;

            var collection = (ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true);
            // Removal goes through the group's trafo-aware remove rather than a plain list
            // removal.
            collection.RemoveMeasureValueWithTrafoMode(value);

            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "Data");

            RefreshProperties();
        }

        public MeasureValue GetSingleOrTrafoSource()
        {
            var collection = Data;

            return collection == null ? null : collection.GetSingleOrTrafoSource();
        }

        public bool IsTrafoMode
        {
            get
            {
                var collection = Data;

                return collection != null && collection.GetIsTrafoMode();
            }
            // Unlike ToggleTrafoMode, the setter does not create a group: it does nothing while
            // Data is null.
            set
            {
                var collection = Data;		 						
                
                if (collection == null) return;

                collection.SetIsTrafoMode(value);

                RefreshProperties();
            }
        }

        public bool CanTrafoMode
        {
            get
            {
                var collection = Data;

                return collection != null && collection.GetCanTrafoMode();
            }
        }

        public void DefineAsMaster(MeasureValue data)
        {
            if (data == null) throw new ArgumentNullException("data");

            measureValueCache = null;

            // Creates the group if it is missing, then marks the given value as master and reports
            // it under "MeasureValue.IsMaster".
            var collection = PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup;
            collection.DefineAsMaster(data);

            StandardFascade.OnPropertyChanged(this, PropertyCollection, "MeasureValue.IsMaster");

            RefreshProperties();
        }

        public void ToggleTrafoMode()
        {
            // Creates the group if it is missing, then lets it flip its own trafo flag.
            var collection = PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup;
            collection.ToggleTrafoMode();

            StandardFascade.OnPropertyChanged(this, PropertyCollection, "IsTrafoMode");

            RefreshProperties();
        }

        public void DefineAsTrafoSource(MeasureValue data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // Creates the group if it is missing, then marks the given value as trafo source.
            // Listeners are notified through the standard fascade under
            // "MeasureValue.IsTrafoSource".
            var collection = PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup;
            collection.DefineAsTrafoSource(data);

            StandardFascade.OnPropertyChanged(this, PropertyCollection, "MeasureValue.IsTrafoSource");
        }

        public void RefreshFluorescent(MeasureValue value)
        {
        }

        public void RaiseDataChanged()
        {
            // Uses a null-conditional call, so nothing is raised when no StandardFascade is set.
            StandardFascade?.OnPropertyChanged(this, PropertyCollection, "Data");
        }

        /// <summary>
        /// Raises the four bindable names on this fascade, then IsTrafoSource and IsMaster on each
        /// raw MeasureValue in the group. Master or trafo changes can affect any value, so each one
        /// is refreshed.
        /// </summary>
        public void RefreshProperties()
        {
            RaisePropertyChanged("IsTrafoMode");
            RaisePropertyChanged("CanTrafoMode");
            RaisePropertyChanged("MeasureValues");
            RaisePropertyChanged("Data");

            var data = Data;
            var values = data?.MeasureValues;
            if (values != null)
            {
                foreach (var value in values)
                {
                    value.RaisePropertyChanged("IsTrafoSource");
                    value.RaisePropertyChanged("IsMaster");
                }
            }
        }

        /// <summary>
        /// Matches only the ValueToleranceGroup whose GroupId equals this fascade's group Guid.
        /// This lets several group fascades share one parent collection.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            var isCollection = collection as ValueToleranceGroup;
            return isCollection != null && isCollection.GroupId == ToleranceGroup.Guid;
        }

        /// <summary>
        /// A new group is created with the same Guid, so IsCollection recognises it afterwards.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new ValueToleranceGroup(ToleranceGroup.Guid);
        }
    }
}
