/*
 * Wraps the ValueToleranceGroup that belongs to one tolerance group under a ValueSettingsFascade,
 * exposing its measure values and its trafo and master flags, and forwarding edits to that group.
 * Reads fetch the group with GetCurrentCollection(false) and fall back to empty, null or false
 * when it is missing. Most edits fetch it with GetCurrentCollection(true) and then raise
 * notifications on StandardFascade and on this object through RefreshProperties. A list of
 * MeasureValueFascade wrappers is built lazily and dropped by add, remove, clear and
 * DefineAsMaster. AddMeasureValue may first recalculate s-factors or delta-comb parameters on the
 * standard's tolerance settings, and Merge copies the group's values into a merged standard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorvenex.Data.Math;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Represents a tolerance for a given measure quantity (type).
    /// </summary>
    public class ValueToleranceGroupFascade : InheritanceFascadeBase, IValueToleranceGroupFascade
    {
        /// <summary>
        /// Returned by DataMeasureValues when no group exists, so callers get an empty sequence
        /// rather than null; the one list is shared by every instance and must not be modified.
        /// </summary>
        private static readonly List<MeasureValue> emptyValues = new List<MeasureValue>();

        /// <summary>
        /// Initializes a new instance of the ValueToleranceGroupFascade class.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="parent"></param>
        /// <param name="toleranceGroup"></param>
        public ValueToleranceGroupFascade(StandardFascade root, ValueSettingsFascade parent, ToleranceGroup toleranceGroup)
            : base(parent)
        {
            this.StandardFascade = root;
            this.ToleranceGroup = toleranceGroup;
            // IsCollection accepts only a ValueToleranceGroup whose GroupId equals
            // ToleranceGroup.Guid, so this identifier selects the group of this tolerance group
            // and no other.
            PropertyCollectionIdentifier identifier = new PropertyCollectionIdentifier(IsCollection, NumberRangeResources.ValueToleranceGroup_Description);
            // CreateCollection builds a ValueToleranceGroup keyed by the same Guid, so a group it
            // creates is one that IsCollection then matches; the parent's collection is passed
            // alongside.
            this.PropertyCollection = new InheritancePropertyCollection(root, parent.PropertyCollection, identifier, this, CreateCollection);
        }

        /// <summary>
        /// Gets StandardFascade.
        /// </summary>
        public StandardFascade StandardFascade { get; }

        /// <summary>
        /// Gets tolerance used for this instance.
        /// </summary>
        public ToleranceGroup ToleranceGroup { get; }

        /// <summary>
        /// Gets the property collection of this instance.
        /// </summary>
        public InheritancePropertyCollection PropertyCollection { get; }

        /// <summary>
        /// Gets the current ValueToleranceGroup.
        /// </summary>
        public ValueToleranceGroup Data => this.PropertyCollection.GetCurrentCollection<ValueToleranceGroup>(false);

        /// <summary>
        /// Gets the current MeasureValues of ValueToleranceGroup.
        /// </summary>
        public IEnumerable<MeasureValue> DataMeasureValues
        {
            get
            {
                // Data runs a lookup on every access, so it is read once into a local to test and
                // use the same object.
                var data = this.Data;
                if (data == null)
                {
                    return emptyValues;
                }
                return data.MeasureValues;
            }
        }

        /// <summary>
        /// Filled on the first read of MeasureValues and reset to null when values are added,
        /// removed or cleared, when a master is defined, and when no group exists.
        /// </summary>
        private List<MeasureValueFascade> measureValueCache;

        /// <summary>
        /// Gets MeasureValues attached to this instance.
        /// </summary>
        public IEnumerable<MeasureValueFascade> MeasureValues
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    // Clearing here keeps wrappers of a group that is gone from being returned
                    // later; note this getter yields null, while DataMeasureValues yields an empty
                    // list.
                    this.measureValueCache = null;
                    return null;
                }

                if (this.measureValueCache == null)
                {
                    // ToList fixes the wrappers, so callers get the same MeasureValueFascade
                    // instances until the cache is next reset.
                    this.measureValueCache = data.MeasureValues.Select(m => new MeasureValueFascade(m)).ToList();
                }

                return this.measureValueCache;
            }
        }

        /// <inheritdoc/>
        internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
        {
            // Base merging runs first; this group's own values are then appended to the merged
            // standard.
            base.Merge(standard, type, options);

            // Only the first ValueSettings item of the standard is used; with none, no values are
            // merged.
            ValueSettings valueSettings = standard.Items.OfType<ValueSettings>().FirstOrDefault();

            // Passing false avoids creating a group just to merge it.
            ValueToleranceGroup valueToleranceGroup = this.PropertyCollection.GetCurrentCollection(false) as ValueToleranceGroup;

            // A missing or empty group adds nothing, so the merged standard gets no empty
            // ValueToleranceGroup.
            if (valueToleranceGroup != null && valueSettings != null && valueToleranceGroup.MeasureValues.Any())
            {
                // Keying the new group by ToleranceGroup.Guid lets IsCollection find it again in
                // the merged standard.
                ValueToleranceGroup newValueToleranceGroup = new ValueToleranceGroup(this.ToleranceGroup.Guid);

                // Each measurement is copied through MeasureValueOperations.Copy, so the merged
                // group holds its own MeasureValue objects, not the instances in this group.
                newValueToleranceGroup.Items.AddRange(valueToleranceGroup.MeasureValues.Select(m => MeasureValueOperations.Copy(m, false)));

                valueSettings.Items.Add(newValueToleranceGroup);
            }
        }

        /// <summary>
        /// Adds collection of MeasureValue to the attached ValueToleranceGroup.
        /// </summary>
        /// <param name="values">collection of MeasureValue to be added.</param>
        public void AddMeasureValues(IEnumerable<MeasureValue> values)
        {
            // A null sequence throws before anything is added; a null element throws from
            // AddMeasureValue after the earlier elements are already stored.
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            foreach (var value in values)
            {
                // Each element takes the full single-add path, so s-factor checks and
                // notifications run once per element.
                this.AddMeasureValue(value);
            }
        }

        /// <summary>
        /// Adds MeasureValues to MeasureValueFascades.
        /// </summary>
        /// <param name="value"></param>
        public void AddMeasureValue(MeasureValue value)
        {
            // S-factor handling is enabled and the changed flag is discarded.
            this.AddMeasureValue(value, true, out bool dummy);
        }

        /// <summary>
        /// Adds MeasureValues to MeasureValueFascades.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sFactorsChanged"></param>
        public void AddMeasureValue(MeasureValue value, out bool sFactorsChanged)
        {
            this.AddMeasureValue(value, true, out sFactorsChanged);
        }

        /// <summary>
        /// Adds MeasureValues to MeasureValueFascades.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="calcSFactorsIfNeeded"></param>
        /// <param name="sFactorsChanged"></param>
        public void AddMeasureValue(MeasureValue value, bool calcSFactorsIfNeeded, out bool sFactorsChanged)
        {
            // The cache is reset before the null check, so it is invalidated even when this call
            // throws.
            this.measureValueCache = null;
            sFactorsChanged = false;

            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Passing true means a group is obtained even when none exists yet, so the value has
            // somewhere to go.
            ValueToleranceGroup valueToleranceGroup = this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup;
            if (calcSFactorsIfNeeded)
            {
                // dE1976 special case, csFactors may have changed
                if (this.StandardFascade?.ToleranceSettings?.SFactorsSettings != null)
                {
                    // Automatic recalculation happens only when AutoCalcSFactors is set and
                    // CanCalcSFactors is true.
                    if (this.StandardFascade.ToleranceSettings.SFactorsSettings.AutoCalcSFactors.Value && this.StandardFascade.ToleranceSettings.SFactorsSettings.CanCalcSFactors)
                    {
                        // With no s-factors present for the cursor's current standard, they count
                        // as changed and are computed from the new value.
                        sFactorsChanged = !this.StandardFascade.ToleranceSettings.SFactorsSettings.HasSFactors(this.StandardFascade.Cursor.CurrentStandard);
                        if (!sFactorsChanged)
                        {
                            // When s-factors exist, they are still recalculated if the measure
                            // value they were last computed from is no longer in this group.
                            var lastSfactorSource = this.StandardFascade.ToleranceSettings.SFactorsSettings.AutoCalcSFactorsSource.GetReferencedMeasureValue();
                            if (lastSfactorSource != null)
                            {
                                if (valueToleranceGroup.MeasureValues != null)
                                {
                                    if (!valueToleranceGroup.MeasureValues.Any(m => m.Guid == lastSfactorSource.Guid))
                                    {
                                        sFactorsChanged = true;
                                    }
                                }
                            }
                        }
                        if (sFactorsChanged)
                        {
                            this.StandardFascade.ToleranceSettings.SFactorsSettings.CalcSFactors(value);
                        }
                    }
                }
            }

            // Delta-comb parameters are recalculated only when s-factors were not; with
            // calcSFactorsIfNeeded false, neither step runs.
            if (calcSFactorsIfNeeded && !sFactorsChanged)
            {
                // we have to recalculate ldECMC when adding a new measure to a paintSeries and the sFactors are not recalulated
                if (this.StandardFascade?.ToleranceSettings != null && this.StandardFascade.ToleranceMethode != null)
                {
                    // Only the dEComb, dE94met and dEDIN2019 methods need this recalculation;
                    // other methods skip it.
                    if (this.StandardFascade.ToleranceMethode.Value == ToleranceMethodeEnum.dEComb ||
                        this.StandardFascade.ToleranceMethode.Value == ToleranceMethodeEnum.dE94met ||
                        this.StandardFascade.ToleranceMethode.Value == ToleranceMethodeEnum.dEDIN2019)
                    {
                        this.StandardFascade.ToleranceSettings.SFactorsSettings?.ReCalcDeltaCombParameters(value);
                    }
                }
            }

            // The fluorescence flag is set before the value is stored, so listeners notified below
            // already see it.
            this.RefreshFluorescent(value);
            valueToleranceGroup.AddMeasureValue(value);
            // Order matters to listeners: collection change, then the Data property change, then
            // this object's property and per-value notifications.
            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, nameof(this.Data));
            this.RefreshProperties();
        }

        /// <summary>
        /// Removes all MeasureValues attached to this instance from collection.
        /// </summary>
        public void ClearAllMeasureValues()
        {
            // Clearing invalidates the wrappers, and all three notification steps follow as for an
            // add.
            this.measureValueCache = null;
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).ClearMeasureValues();
            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, nameof(this.Data));
            this.RefreshProperties();
        }

        /// <summary>
        /// Removes MeasureValues attached to this instance from collection.
        /// </summary>
        /// <param name="value"></param>
        public void RemoveMeasureValue(MeasureValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The cache is reset because the wrapped list no longer matches the group after
            // removal.
            this.measureValueCache = null;
            ((this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup))
                .RemoveMeasureValueWithTrafoMode(value);
            this.StandardFascade.OnCollectionChanged(this, this.PropertyCollection);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, nameof(this.Data));
            this.RefreshProperties();
        }

        /// <summary>
        /// Returns the single or trafo source MeasureValue depending on mode.
        /// </summary>
        /// <returns></returns>
        public MeasureValue GetSingleOrTrafoSource()
        {
            // Null when no group exists; otherwise the group decides which value to return.
            var data = this.Data;
            if (data == null)
            {
                return null;
            }

            return data.GetSingleOrTrafoSource();
        }

        /// <summary>
        /// gets or sets IsTrafoMode.
        /// </summary>
        public bool IsTrafoMode
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    // Without a group there is no trafo mode to report.
                    return false;
                }

                return data.GetIsTrafoMode();
            }
            set
            {
                // The setter does nothing without a group, unlike ToggleTrafoMode, which obtains
                // one with true; it also raises no StandardFascade notification.
                var data = this.Data;
                if (data == null)
                {
                    return;
                }

                data.SetIsTrafoMode(value);
                this.RefreshProperties();
            }
        }

        /// <summary>
        /// Gets whether IstrafoMode is available.
        /// </summary>
        public bool CanTrafoMode
        {
            get
            {
                var data = this.Data;
                if (data == null)
                {
                    // Trafo mode is reported unavailable when no group exists.
                    return false;
                }

                return data.GetCanTrafoMode();

            }
        }

        /// <summary>
        /// Sets the property IsMaster true
        /// </summary>
        /// <param name="data"></param>
        public void DefineAsMaster(MeasureValue data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // Membership is unchanged, so only a property change named MeasureValue.IsMaster is
            // raised and no collection change.
            this.measureValueCache = null;
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsMaster(data);
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, $"{nameof(MeasureValue)}.{nameof(MeasureValue.IsMaster)}");
            this.RefreshProperties();
        }

        /// <summary>
        /// Negates the value of IsTrafoMode
        /// </summary>
        public void ToggleTrafoMode()
        {
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).ToggleTrafoMode();
            // Unlike DefineAsMaster, toggling does not reset the wrapper cache.
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, nameof(this.IsTrafoMode));
            this.RefreshProperties();
        }

        /// <summary>
        /// Sets the property IsTrafoSource true
        /// </summary>
        /// <param name="data"></param>
        public void DefineAsTrafoSource(MeasureValue data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            (this.PropertyCollection.GetCurrentCollection(true) as ValueToleranceGroup).DefineAsTrafoSource(data);
            // Only the StandardFascade notification is raised here; RefreshProperties is not
            // called, so this object raises no per-value events.
            this.StandardFascade.OnPropertyChanged(this, this.PropertyCollection, $"{nameof(MeasureValue)}.{nameof(MeasureValue.IsTrafoSource)}");
        }

        /// <summary>
        /// Updates necessary properties after MeasureValue has been changed
        /// </summary>
        /// <param name="value"></param>
        public void RefreshFluorescent(MeasureValue value)
        {
            // A null value is ignored here, while the add path has already thrown on null before
            // calling this.
            if (value == null) { return; }
            // Both IllObs and FluoroLimit must be set; otherwise IsFluorescent keeps its current
            // value.
            if (this.StandardFascade?.IllObs != null && this.StandardFascade.FluoroLimit != null)
            {
                var colorResult = BYKmacMath.Instance.GetColor(value, this.StandardFascade.IllObs.Value, this.StandardFascade.FluoroLimit.Value);
                // A null colour result also leaves IsFluorescent unchanged.
                if (colorResult != null)
                {
                    value.IsFluorescent = colorResult.IsFluorescent;
                }
            }
        }

        /// <summary>
        /// Explicitly raises data changed
        /// </summary>
        public void RaiseDataChanged()
        {
            // Does nothing when StandardFascade is null.
            this.StandardFascade?.OnPropertyChanged(this, this.PropertyCollection, nameof(this.Data));
        }

        /// <summary>
        /// Updates necessary properties after MeasureValue has been changed
        /// </summary>
        public void RefreshProperties()
        {
            // Every dependent property of this object is announced, since any edit can change
            // trafo availability, the wrappers and the data.
            this.RaisePropertyChanged(nameof(this.IsTrafoMode));
            this.RaisePropertyChanged(nameof(this.CanTrafoMode));
            this.RaisePropertyChanged(nameof(this.MeasureValues));
            this.RaisePropertyChanged(nameof(this.Data));
            // Every stored value raises IsTrafoSource and IsMaster, so bindings re-read the flags
            // of all values, not just the one edited.
            var data = this.Data?.MeasureValues;
            if (data != null)
            {
                foreach (var m in data)
                {
                    m.RaisePropertyChanged(nameof(m.IsTrafoSource));
                    m.RaisePropertyChanged(nameof(m.IsMaster));
                }
            }
        }

        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            var c = collection as ValueToleranceGroup;
            // A collection of another type, or a group with a different GroupId, yields false.
            return c != null && c.GroupId == this.ToleranceGroup.Guid;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            // The identifier argument is not used; every created group is keyed by this tolerance
            // group's Guid.
            return new ValueToleranceGroup(this.ToleranceGroup.Guid);
        }
    }
}
