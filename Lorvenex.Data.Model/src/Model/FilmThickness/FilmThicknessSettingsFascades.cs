/*
 * Facades over the film-thickness part of a standard: its layer settings, its value settings, and
 * the tolerance groups that hold measure values. Each facade owns an InheritancePropertyCollection
 * chained to its parent's collection and named by an IsCollection test and a CreateCollection
 * callback. Reads pass false to GetCurrentCollection and get null when no collection exists. Edits
 * pass true and then cast the result directly. Every edit goes through a facade, which tells the
 * StandardFascade what changed and raises its own property changes. Merge writes the facade
 * contents back into a Standard: value settings first make room in the film-thickness device
 * settings, and then each tolerance group adds a copy of itself.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Model.FilmThickness
{
    /// <summary>
    ///  Provides a facade for editing the layer settings
    /// </summary>
    public class FilmThicknessLayerSettingsFascade : InheritanceFascadeBase
    {
        /// <summary>
        /// Kept so that AddLayerSetting can pass the settings' Root to each new layer facade.
        /// </summary>
        private FilmThicknessSettings localParent;

        public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public FilmThicknessLayerSettingsFascade(FilmThicknessSettings parent) : base(parent)
        {
            this.localParent = parent;
            // Registered through AddCollection; IsCollection accepts any LayerSettings, and
            // CreateCollection makes an empty one when needed.
            PropertyCollection = AddCollection(new InheritancePropertyCollection(parent.Root, parent.PropertyCollection,
                new PropertyCollectionIdentifier(IsCollection, CreateCollection, "Layer settings"),
                this));

            // Passing false keeps an existing collection from being created just by opening the
            // facade; with no collection there are no layer children.
            var collection = PropertyCollection.GetCurrentCollection(false) as LayerSettings;
            // Builds one child facade for each LayerSetting item already present, in collection
            // order.
            if (collection != null)
                collection.Items.OfType<LayerSetting>().ToList().ForEach((l) => Add(new FilmThicknessLayerSettingFascade(parent.Root, this, l)));
        }

        protected override void MergeProperties(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            base.MergeProperties(standard, type, options);

            // After the base merge, the merge collection must be a LayerSettings; otherwise the
            // merge stops with InvalidOperationException.
            var c = PropertyCollection.GetMergeCollection(standard, options) as LayerSettings;

            if (c == null)
            {
                throw new System.InvalidOperationException("Missing merge collection");
            }
        }

        /// <summary>
        /// Gets the layer settings
        /// </summary>
        public IEnumerable<FilmThicknessLayerSettingFascade> LayerSettings => Children.OfType<FilmThicknessLayerSettingFascade>();

        /// <summary>
        /// Add a new layer setting
        /// </summary>
        public FilmThicknessLayerSettingFascade AddLayerSetting()
        {
            // make sure the collection exists
            PropertyCollection.GetCurrentCollection(true);

            // The new layer facade gets null as its setting, so it starts without an existing
            // LayerSetting item.
            var f = Add(new FilmThicknessLayerSettingFascade(this.localParent.Root, this, null));

            // Bound lists re-read LayerSettings, which is computed from Children on each access,
            // so this notification makes them show the new entry.
            RaisePropertyChanged(propertyName: "LayerSettings");

            return f;
        }

        /// <summary>
        /// Any LayerSettings matches, with no further test.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) => collection is LayerSettings;

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) => new LayerSettings();


    }

    /// <summary>
    /// Facade over the ValueSettings collection. Its PropertyCollection is the parent of every
    /// tolerance group facade, and the constructor adds only the default group,
    /// ToleranceGroup.None.
    /// </summary>
    public class FilmThicknessValueSettingsFascade : InheritanceFascadeBase, IValueSettingsFascade
    {
        public FilmThicknessValueSettingsFascade(StandardFascade root, InheritancePropertyCollection propertyCollection, FilmThicknessSettings parent) : base(parent)
        {
            
            StandardFascade = root;
            FilmThicknessSettings = parent;

            var collectionIdentifier = new PropertyCollectionIdentifier(IsCollection, Lorvenex.Properties.NumberRangeResources.ValueSettings_Description);

            // Unlike the layer facade, this collection gets its create callback through the
            // constructor instead of being registered with AddCollection.
            this.PropertyCollection = new InheritancePropertyCollection(root, propertyCollection, collectionIdentifier, this, CreateCollection);

            // add the default  group
            Add(new FilmThicknessValueToleranceGroupFascade(root, this, ToleranceGroup.None));
        }

        public FilmThicknessSettings FilmThicknessSettings { get; }

        public StandardFascade StandardFascade { get; }

        public InheritancePropertyCollection PropertyCollection { get; }

        /// <summary>
        /// The first child with ToleranceGroup.None, normally the one the constructor added; null
        /// if no such child is present.
        /// </summary>
        public FilmThicknessValueToleranceGroupFascade DefaultToleranceGroup => Children.OfType<FilmThicknessValueToleranceGroupFascade>().FirstOrDefault(i => i.ToleranceGroup == ToleranceGroup.None);
        IValueToleranceGroupFascade IValueSettingsFascade.DefaultToleranceGroup => DefaultToleranceGroup;

       

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {           
            // Before the base merge, an empty ValueSettings is added to the target's
            // film-thickness DeviceFamilySettings, if the target has one. The group facades later
            // put their groups into the first ValueSettings they find there, which is this new one
            // only when none existed before.
            standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(i => i.IsForFamily(DeviceFamily.FilmThicknessFamily.Id))?.Items.Add(new ValueSettings());
            base.Merge(standard, type, options);
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) => collection is ValueSettings;

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) => new ValueSettings();
    }

    /// <summary>
    /// Provides a facade for a tolerance group for the measuring object
    /// </summary>
    public class FilmThicknessValueToleranceGroupFascade : InheritanceFascadeBase, IValueToleranceGroupFascade
    {
        public FilmThicknessValueToleranceGroupFascade(StandardFascade root, FilmThicknessValueSettingsFascade parent, ToleranceGroup toleranceGroup) :
            base(parent)
        {
            StandardFascade = root;
            ToleranceGroup = toleranceGroup;
            FilmThicknessValueSettings = parent;

            var collectionIdentifier = new PropertyCollectionIdentifier(IsCollection, Lorvenex.Properties.NumberRangeResources.ValueToleranceGroup_Description);

            // Chained to the value settings' collection, so a group without its own collection
            // reads through its parent.
            PropertyCollection = new InheritancePropertyCollection(root, parent.PropertyCollection, collectionIdentifier, this, CreateCollection);
        }

        public StandardFascade StandardFascade { get; }

        public ToleranceGroup ToleranceGroup { get; }

        public InheritancePropertyCollection PropertyCollection { get; }

        public FilmThicknessValueSettingsFascade FilmThicknessValueSettings { get; }

        /// <summary>
        /// Gets the value tolerance group
        /// </summary>
        public ValueToleranceGroup Data => PropertyCollection.GetCurrentCollection<ValueToleranceGroup>(false);

        /// <summary>
        /// Gets all measure values in the group, including bad quality
        /// </summary>
        public IEnumerable<MeasureValue> DataMeasureValues
        {
            // Returns a shared empty list when there is no group, so callers can enumerate without
            // a null check.
            get
            {
                var d = Data;
                if (d == null)
                    return emptyValues;
                return d.MeasureValues;
            }
        }

        /// <summary>
        /// Gets the facades of the measure values
        /// </summary>
        public IEnumerable<MeasureValueFascade> MeasureValues
        {
            get
            {
                var d = Data;
                if (d == null)
                {
                    measureValueCache = null;
                    // Unlike DataMeasureValues, this returns null when there is no group, and it
                    // also drops the cache.
                    return null;
                }
                // The facade list is built once and reused. Each mutating method sets
                // measureValueCache to null, so the next read rebuilds it from the group.
                return measureValueCache ?? (measureValueCache = d.MeasureValues.Select(m => new MeasureValueFascade(m)).ToList());
            }
        }

        /// <summary>
        /// Shared by every instance and returned as is; nothing here adds to it.
        /// </summary>
        private static readonly List<MeasureValue> emptyValues = new List<MeasureValue>();
        private List<MeasureValueFascade> measureValueCache;
       

        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // merge first so we have the root available
            base.Merge(standard, type, options);

            // if we have an own collection (not root collection), then merge it in the device specific settings
            var generalSettings = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(i => i.IsForFamily(DeviceFamily.FilmThicknessFamily.Id));
            // Takes the first ValueSettings of the film-thickness device settings, the target the
            // value settings facade prepared.
            var valueSettings = generalSettings?.Items.OfType<ValueSettings>().FirstOrDefault();
            var c = PropertyCollection.GetCurrentCollection(false) as ValueToleranceGroup;
            // A group is written only when this facade has its own collection, the target has
            // ValueSettings and there is at least one value, so an empty group adds nothing.
            if (c != null && valueSettings != null && c.MeasureValues.Any())
            {
                // The copy keeps this group's Guid, so IsCollection matches it again when the
                // merged standard is read.
                var tol = new ValueToleranceGroup(this.ToleranceGroup.Guid);
                // Each value is copied through MeasureValueOperations.Copy rather than added by
                // reference, so the merged standard gets its own instances.
                tol.Items.AddRange(c.MeasureValues.Select(m => MeasureValueOperations.Copy(m, false)));
                valueSettings.Items.Add(tol);
            }
        }

        /// <summary>
        /// Adds the specified  set of items to this instance
        /// </summary>
        public void AddMeasureValues(IEnumerable<MeasureValue> values)
        {
            // The null check runs before the loop. Each value then goes through the single add, so
            // three values raise three rounds of notifications.
            _ = values ?? throw new System.ArgumentNullException(nameof(values));

            foreach (var v in values)
            {
                AddMeasureValue(v);
            }
        }

        /// <summary>
        /// Adds the specified value
        /// </summary>
        public void AddMeasureValue(MeasureValue value)
        {

            // The change flag is discarded because this overload gives callers no way to receive
            // it.
            AddMeasureValue(value, calcSFactorsIfNeeded: true, out var _);
        }

        /// <summary>
        /// Adds a the specified value
        /// </summary>
        public void AddMeasureValue(MeasureValue value, out bool sFactorsChanged)
        {
            AddMeasureValue(value, calcSFactorsIfNeeded: true, out sFactorsChanged);
        }

        /// <summary>
        /// Adds a the specified value
        /// </summary>
        public void AddMeasureValue(MeasureValue value, bool calcSFactorsIfNeeded, out bool sFactorsChanged)
        {
            // The cache is dropped and the flag set to false first. This method assigns no other
            // value to sFactorsChanged.
            measureValueCache = null;
            sFactorsChanged = false;

            _ = value ?? throw new System.ArgumentNullException(nameof(value));            
         
            ((ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true)).AddMeasureValue(value);          

            // StandardFascade is told about the collection change and then about Data;
            // RefreshProperties follows with this facade's own notifications.
            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, nameof(Data));
           
            RefreshProperties();
        }

        public void ClearAllMeasureValues()
        {
            // Passing true means the clear always runs on a collection, even when none existed
            // before.
            measureValueCache = null;
            ((ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true)).ClearMeasureValues();
            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, nameof(Data));
                    
            RefreshProperties();
        }


        /// <summary>
        /// Removes a the specified value
        /// </summary>
        public void RemoveMeasureValue(MeasureValue value)
        {
            // Removal goes through RemoveMeasureValueWithTrafoMode and then the same notifications
            // as adding.
            _ = value ?? throw new System.ArgumentNullException(nameof(value));
            measureValueCache = null;
            ((ValueToleranceGroup)PropertyCollection.GetCurrentCollection(true)).RemoveMeasureValueWithTrafoMode(value);
            StandardFascade.OnCollectionChanged(this, PropertyCollection);
            StandardFascade.OnPropertyChanged(this, PropertyCollection, nameof(Data));
            RefreshProperties();
        }

        /// <summary>
        /// Gets the single or trafo source.
        /// </summary>		
        public MeasureValue GetSingleOrTrafoSource()
        {
            var d = Data;
            // Null when there is no group.
            if (d == null)
                return null;
            return d.GetSingleOrTrafoSource();
        }

        /// <summary>
        /// Gets or sets the trafo mode of the data
        /// </summary>
        public bool IsTrafoMode {
            get
            {
                var d = Data;
                // Reports false when there is no group.
                if (d == null)
                    return false;
                return d.GetIsTrafoMode();
            }
            set
            {
                var d = Data;
                // With no group the setter does nothing; it does not create one.
                if (d == null)
                    return;
                d.SetIsTrafoMode(value);
                RefreshProperties();
            }
        }
             

        /// <summary>
        /// Gets the canTrafoMode 
        /// </summary>
        public bool CanTrafoMode
        {
            get
            {
                var d = Data;
                // Reports false when there is no group.
                if (d == null)
                    return false;
                return d.GetCanTrafoMode();
            }
        }



        /// <summary>
        /// Defines a specific data as master
        /// </summary>
        public void DefineAsMaster(MeasureValue data)
        {
            if (data == null)
                throw new System.ArgumentNullException(nameof(data));

            measureValueCache = null;
            (PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsMaster(data);
            // The property name is passed as the string "MeasureValue.IsMaster" and not as a
            // member of this facade.
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "MeasureValue.IsMaster");
           
            RefreshProperties();
        }

        // toggles the trafo mode
        public void ToggleTrafoMode()
        {
            (PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).ToggleTrafoMode();
            // The group is obtained with true, so toggling works even when no collection existed
            // yet.
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "IsTrafoMode");
           
            RefreshProperties();

        }

        /// <summary>
        /// Defines a specific data as trafo source
        /// </summary>
        public void DefineAsTrafoSource(MeasureValue data)
        {
            if (data == null)
                throw new System.ArgumentNullException(nameof(data));

            (PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsTrafoSource(data);
            // Notifies with the string "MeasureValue.IsTrafoSource".
            StandardFascade.OnPropertyChanged(this, PropertyCollection, "MeasureValue.IsTrafoSource");
        }

        public void RefreshFluorescent(MeasureValue value)
        {
        }

        /// <summary>
        /// The null-conditional call skips the notification when no StandardFascade is set.
        /// </summary>
        public void RaiseDataChanged()
        {
            this.StandardFascade?.OnPropertyChanged(this, this.PropertyCollection, nameof(Data));
        }

        /// <summary>
        /// Raises the facade's own properties and then IsTrafoSource and IsMaster on every value,
        /// so each value's flags are re-read after a change to any of them.
        /// </summary>
        public void RefreshProperties()
        {
            RaisePropertyChanged(propertyName: nameof(IsTrafoMode));
            RaisePropertyChanged(propertyName: nameof(CanTrafoMode));
            RaisePropertyChanged(propertyName: nameof(MeasureValues));
            RaisePropertyChanged(propertyName: nameof(Data));

            var group = Data;
            var values = group?.MeasureValues;
            if (values != null)
            {
                foreach (var value in values)
                {
                    value.RaisePropertyChanged(propertyName: nameof(MeasureValue.IsTrafoSource));
                    value.RaisePropertyChanged(propertyName: nameof(MeasureValue.IsMaster));
                }
            }
        }

        /// <summary>
        /// A ValueToleranceGroup matches only when its GroupId equals this group's Guid, so each
        /// group facade finds only its own group.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) => collection is ValueToleranceGroup valueToleranceGroup && valueToleranceGroup.GroupId == this.ToleranceGroup.Guid;

        /// <summary>
        /// New groups carry this facade's Guid, so IsCollection accepts them.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) => new ValueToleranceGroup(this.ToleranceGroup.Guid);
    }
}
