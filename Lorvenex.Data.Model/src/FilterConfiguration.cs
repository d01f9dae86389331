/*
 * Holds an analysis filter as a DataValueCollection plus a few plain fields. Guid, ChangeGuid,
 * Version and Timestamp live in fields set through SetProperty, and Database and RestrictedTo are
 * fields as well. The search text, skip flags and parameter names are entries in the collection.
 * Rows, columns and data are three AnalysisPropertyDescriptorConfigurationCollection children, and
 * the date settings are a DateFilterConfiguration child. Each child is found by type in Items, and
 * the rows, columns and data children also by id, and it is created on first access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class FilterConfiguration : DataValueCollection, IVersioned
    {
        private Version version;

        /// <summary>
        /// Chains to the two-argument constructor with Guid.Empty; FilterOperations.CreateFilter
        /// uses this with version 1.0.
        /// </summary>
        public FilterConfiguration(Version version)
            : this(version, Guid.Empty)
        {
        }

        private Guid guid = Guid.Empty;
        private Guid changeGuid = Guid.Empty;
        /// <summary>
        /// Captured as local time when the object is built, because field initialisers run before
        /// either constructor body.
        /// </summary>
        private DateTime timestamp = DateTime.Now;
        private string database;
        private Guid? restrictedTo;

        public FilterConfiguration(Version version, Guid guid)
        {
            Version = version;
            Guid = guid;
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, ref guid, () => Guid); }
        }


        public Guid ChangeGuid
        {
            get { return changeGuid; }
            set { SetProperty(value, ref changeGuid, () => ChangeGuid); }
        }

        public Version Version
        {
            get { return version; }
            set { SetProperty(value, ref version, () => Version); }
        }

        public DateTime Timestamp
        {
            get { return timestamp; }
            set { SetProperty(value, ref timestamp, () => Timestamp); }
        }


        /// <summary>
        /// The getter reads the entry through its Name, while the setter replaces it by Id with a
        /// new DataValueString carrying both. Each set therefore swaps in a new object.
        /// </summary>
        public string SearchString
        {
            get { return GetValueString(NumberRange.Id_AnalysisFilterSearchString.Name); }
            set
            {
                Replace(NumberRange.Id_AnalysisFilterSearchString.Id, new DataValueString(NumberRange.Id_AnalysisFilterSearchString.Id) { Name = NumberRange.Id_AnalysisFilterSearchString.Name, Value = value });
                RaisePropertyChanged(() => SearchString);
            }

        }

        /// <summary>
        /// Returns a new list on each call, so adding to it does not change the filter; use AddRows
        /// instead. Reading it also creates and adds an empty rows collection when none exists.
        /// </summary>
        public IList<AnalysisPropertyDescriptorConfiguration> Rows { get { return GetDescriptorConfigurations(NumberRange.Id_AnalysisFilterRows.Id); } }

        private IList<AnalysisPropertyDescriptorConfiguration> GetDescriptorConfigurations(int id)
        {
            return GetDescriptorConfigurationCollection(id).Items.OfType<AnalysisPropertyDescriptorConfiguration>().ToList();
        }

        public void AddRows(IEnumerable<AnalysisPropertyDescriptorConfiguration> items)
        {
            GetDescriptorConfigurationCollection(NumberRange.Id_AnalysisFilterRows.Id).Items.AddRange(items);
        }

        public void AddColumns(IEnumerable<AnalysisPropertyDescriptorConfiguration> items)
        {
            GetDescriptorConfigurationCollection(NumberRange.Id_AnalysisFilterColumns.Id).Items.AddRange(items);
        }

        public void AddData(IEnumerable<AnalysisPropertyDescriptorConfiguration> items)
        {
            GetDescriptorConfigurationCollection(NumberRange.Id_AnalysisFilterData.Id).Items.AddRange(items);
        }


        /// <summary>
        /// Finds the child collection with this id, or adds an empty one. SingleOrDefault throws
        /// InvalidOperationException if two children share the id.
        /// </summary>
        private AnalysisPropertyDescriptorConfigurationCollection GetDescriptorConfigurationCollection(int id)
        {
            var coll = Items.OfType<AnalysisPropertyDescriptorConfigurationCollection>().SingleOrDefault(c => c.Id == id);
            if (coll == null)
            {
                coll = new AnalysisPropertyDescriptorConfigurationCollection()
                {
                    Id = id
                };
                Items.Add(coll);
            }
            return coll;
        }

        public IList<AnalysisPropertyDescriptorConfiguration> Columns { get { return GetDescriptorConfigurations(NumberRange.Id_AnalysisFilterColumns.Id); } }

        public IList<AnalysisPropertyDescriptorConfiguration> Data { get { return GetDescriptorConfigurations(NumberRange.Id_AnalysisFilterData.Id); } }

        /// <summary>
        /// Kept in a field, not in the value collection, and RaisePropertyChanged is called on
        /// every set, even when the value is unchanged.
        /// </summary>
        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
                RaisePropertyChanged(() => Database);
            }
        }


        public Guid? RestrictedTo
        {
            get
            {
                return restrictedTo;
            }
            set
            {
                restrictedTo = value;
                RaisePropertyChanged(() => RestrictedTo);
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        public bool SkipEmptyRows
        {
            get
            {
                return GetValueBool(NumberRange.Id_AnalysisFilterSkipEmptyRows.Id) ?? default(bool);
            }
            set
            {
                SetValueBool(NumberRange.Id_AnalysisFilterSkipEmptyRows.Id, value);
                RaisePropertyChanged(() => SkipEmptyRows);
            }
        }

        public bool SkipEmptyColumns
        {
            get
            {
                return GetValueBool(NumberRange.Id_AnalysisFilterSkipEmptyColumns.Id) ?? default(bool);
            }
            set
            {
                SetValueBool(NumberRange.Id_AnalysisFilterSkipEmptyColumns.Id, value);
                RaisePropertyChanged(() => SkipEmptyColumns);
            }
        }


        /// <summary>
        /// These four properties use the raw entry ids 1, 3, 4 and 5 rather than NumberRange ids.
        /// </summary>
        public string Parameter1Name
        {
            get
            {
                return GetValueString(1);
            }
            set
            {
                SetValueString(1, value);
                RaisePropertyChanged(() => Parameter1Name);
            }
        }


        public string Parameter3Name
        {
            get
            {
                return GetValueString(3);
            }
            set
            {
                SetValueString(3, value);
                RaisePropertyChanged(() => Parameter3Name);
            }
        }

        public string Parameter4Name
        {
            get
            {
                return GetValueString(4);
            }
            set
            {
                SetValueString(4, value);
                RaisePropertyChanged(() => Parameter4Name);
            }
        }

        public string Parameter5Name
        {
            get
            {
                return GetValueString(5);
            }
            set
            {
                SetValueString(5, value);
                RaisePropertyChanged(() => Parameter5Name);
            }
        }

        /// <summary>
        /// Returns the single DateFilterConfiguration child, adding an empty one first if none
        /// exists. More than one such child makes SingleOrDefault throw.
        /// </summary>
        public DateFilterConfiguration DateFilterConfiguration
        {
            get
            {
                var item = Items.OfType<DateFilterConfiguration>().SingleOrDefault();
                if (item == null)
                {
                    item = new DateFilterConfiguration();
                    Items.Add(item);
                }
                return item;
            }
            set
            {
                // The getter runs first, so when no child exists one is created here and removed
                // again before the new value is added.
                Items.Remove(DateFilterConfiguration);
                Items.Add(value);
            }
        }
    }
}
