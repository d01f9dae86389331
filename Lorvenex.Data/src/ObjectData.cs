/*
 * Defines data objects for standards and their settings. Each is built on DataValueCollection, so
 * most of its parts live as child items in Items rather than in fields. Typed views such as
 * Standards, Groups and MeasureValues filter Items with OfType. The single-child properties
 * (ValueSettings, Password, GroupData, StandardData) find, replace or create one child of a given
 * type or id. Scalar properties go through SetProperty. Explicit item changes call
 * RaisePropertyChanged by hand, but the on-demand creation in GetOrCreate does not. UserTypeValue
 * stands apart as a plain value holder that only its constructors fill in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data {
    /// <summary>
    /// A standard carries identity GUIDs, a version and a timestamp as fields. Its ValueSettings
    /// and Password are child items in Items, found again by type or by id.
    /// </summary>
    public class Standard : DataValueCollection, ITransferable, IVersioned {
        /// <summary>
        /// The upper bound ValidateName passes to the length check: a 30-character name is within
        /// the bound, a 31-character one is not.
        /// </summary>
        public const int MaxLengthStandardName = 30;
        /// <summary>
        /// The item id under which Password is stored as a DataValueString child.
        /// </summary>
        internal const Int32 IdStandardPassword = 10020;
        private Version version;
        private Guid guid = Guid.Empty;
        private Guid changeGuid = Guid.Empty;
        /// <summary>
        /// Starts as the local time, with its offset, at which the object was constructed, until
        /// Timestamp is set.
        /// </summary>
        private DateTimeOffset timestamp = DateTimeOffset.Now;

        /// <summary>
        /// A standard whose Guid equals this value skips the name check in ValidateName.
        /// </summary>
        private static readonly Guid GuidIndividualGroup =
            new Guid("7755988C-6D2E-4EA6-86D7-A8A57C35A196");

        public Standard(Version version) {
            this.version = version;
        }

        /// <summary>
        /// Goes through the Guid property rather than the field, so the assignment passes through
        /// SetProperty.
        /// </summary>
        public Standard(Version version, Guid guid) : this(version) {
            Guid = guid;
        }

        /// <summary>
        /// The chained constructor assigns Guid before Name. ValidateName reads Guid, so it sees
        /// the final Guid whenever it runs for this name.
        /// </summary>
        public Standard(Version version, Guid guid, string name) : this(version, guid) {
            Name = name;
        }

        public Guid Guid {
            get { return guid; }
            set { SetProperty(value, out guid, "Guid"); }
        }

        public Guid ChangeGuid {
            get { return changeGuid; }
            set { SetProperty(value, out changeGuid, "ChangeGuid"); }
        }

        public Version Version {
            get { return version; }
            set { SetProperty(value, out version, "Version"); }
        }

        public DateTimeOffset Timestamp {
            get { return timestamp; }
            set { SetProperty(value, out timestamp, "Timestamp"); }
        }

        /// <summary>
        /// Treated as a single child: the getter returns the first ValueSettings item in Items, or
        /// null if there is none.
        /// </summary>
        public ValueSettings ValueSettings {
            get {
                return Items.OfType<ValueSettings>().FirstOrDefault();
            }
            // Removes the first existing ValueSettings item, then adds the new one. Assigning null
            // therefore just clears it, and the change is announced even when nothing differed.
            set {
                var x = Items.OfType<ValueSettings>().FirstOrDefault();
                if (x != null)
                    Items.Remove(x);
                if (value != null)
                    Items.Add(value);
                RaisePropertyChanged("ValueSettings");
            }
        }

        /// <summary>
        /// Absent and empty are the same state: the getter returns null when no item with the
        /// password id exists.
        /// </summary>
        public string Password {
            get {
                var item = GetItem<DataValueString>(IdStandardPassword);
                return item == null ? null : item.Value;
            }
            // The old item is always cleared first, and a new one is added only for a non-empty
            // value. Setting "" leaves no item, so the getter then returns null rather than "".
            set {
                Remove(IdStandardPassword);
                if (string.IsNullOrEmpty(value) == false)
                    Items.Add(new DataValueString(IdStandardPassword, value));
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// Only the length is checked, and the special group Guid bypasses even that.
        /// </summary>
        protected override void ValidateName(string value) {
            if (Guid == GuidIndividualGroup)
                return;
            Validation.NameValidator.ValidateNameLengthOnlyWithException(value, MaxLengthStandardName);
        }

        /// <summary>
        /// Returns Name unchanged, which may be null.
        /// </summary>
        public override string ToString() {
            return Name;
        }
    }

    /// <summary>
    /// A container whose Standards view lists only the Standard children. Other item types in Items
    /// are ignored by that view.
    /// </summary>
    public class StandardData : DataValueCollection {
        public StandardData() {
        }

        /// <summary>
        /// Lazy: each enumeration reads Items again, so it reflects additions made after the
        /// property was read.
        /// </summary>
        public IEnumerable<Standard> Standards {
            get {
                return Items.OfType<Standard>();
            }
        }

        /// <summary>
        /// Rejects null but not duplicates; the same Standard can be added twice.
        /// </summary>
        public void AddStandard(Standard standard) {
            if (standard == null)
                throw new ArgumentNullException("standard");
            Items.Add(standard);
            RaisePropertyChanged("Standards");
        }

        /// <summary>
        /// Only the sequence itself is null-checked, not its elements. All of them are added in one
        /// AddRange call, followed by a single change notification.
        /// </summary>
        public void AddStandards(IEnumerable<Standard> standards) {
            if (standards == null)
                throw new ArgumentNullException("standards");
            Items.AddRange(standards);
            RaisePropertyChanged("Standards");
        }
    }

    /// <summary>
    /// A group that holds one GroupData and one StandardData child, created on first access, plus
    /// its own identity GUIDs and timestamp.
    /// </summary>
    public class StandardGroup : DataValueCollection, ITransferable {
        private Guid guid = Guid.Empty;
        private Guid changeGuid = Guid.Empty;
        private DateTimeOffset timestamp = DateTimeOffset.Now;
        public StandardGroup() {
        }

        /// <summary>
        /// Reading this can add a new empty GroupData to Items when none exists yet, so even a
        /// getter may change the collection.
        /// </summary>
        public GroupData GroupData {
            get {
                return GetOrCreate<GroupData>();
            }
        }

        public StandardData StandardData {
            get {
                return GetOrCreate<StandardData>();
            }
        }

        public Guid Guid {
            get { return guid; }
            set { SetProperty(value, out guid, "Guid"); }
        }

        public Guid ChangeGuid {
            get { return changeGuid; }
            set { SetProperty(value, out changeGuid, "ChangeGuid"); }
        }

        public DateTimeOffset Timestamp {
            get { return timestamp; }
            set { SetProperty(value, out timestamp, "Timestamp"); }
        }

        /// <summary>
        /// Returns the first child of type T. Only when there is none is a new T created and
        /// appended. This path raises no change notification.
        /// </summary>
        private T GetOrCreate<T>() where T : DataValueCollection, new() {
            var obj = Items.OfType<T>().FirstOrDefault();
            if (obj == null) {
                obj = new T();
                Items.Add(obj);
            }
            return obj;
        }
    }

    /// <summary>
    /// Adds only a version to DataValueCollection.
    /// </summary>
    public class StandardGroupCollection : DataValueCollection, IVersioned {
        private Version version;

        public StandardGroupCollection() {
        }

        public Version Version {
            get { return version; }
            set { SetProperty(value, out version, "Version"); }
        }
    }

    /// <summary>
    /// Every property has a private setter, so a value is fixed once constructed. Id and EnumValue
    /// stay null unless a constructor that takes them is used.
    /// </summary>
    public class UserTypeValue {
        public UserType UserType { get; private set; }
        public string Caption { get; private set; }
        public string Value { get; private set; }
        public int? Id { get; private set; }
        public int? EnumValue { get; private set; }

        public UserTypeValue(UserType usertype, int id, string caption, string value) {
            UserType = usertype;
            Id = id;
            Caption = caption;
            Value = value;
        }

        public UserTypeValue(UserType usertype, string caption, string value) {
            UserType = usertype;
            Caption = caption;
            Value = value;
        }

        /// <summary>
        /// Caption, Id and EnumValue stay null with this constructor.
        /// </summary>
        public UserTypeValue(UserType usertype, string value) {
            UserType = usertype;
            Value = value;
        }

        /// <summary>
        /// Reuses the four-argument constructor, then adds the enum value.
        /// </summary>
        public UserTypeValue(UserType parent, int id, string caption, string value, int enumValue)
            : this(parent, id, caption, value) {
            EnumValue = enumValue;
        }

        /// <summary>
        /// Null parts format as empty text. For example, Caption "Gain", Value "2" and no EnumValue
        /// gives "Gain (2|)".
        /// </summary>
        public override string ToString() {
            return string.Format("{0} ({1}|{2})", Caption, Value, EnumValue);
        }
    }

    /// <summary>
    /// Holds ValueToleranceGroup children. DefaultGroup is the first of them in Items order, or
    /// null when there are none.
    /// </summary>
    public class ValueSettings : DataValueCollection {
        public IEnumerable<ValueToleranceGroup> Groups {
            get {
                return Items.OfType<ValueToleranceGroup>();
            }
        }

        public ValueToleranceGroup DefaultGroup {
            get { return Groups.FirstOrDefault(); }
        }

        public ValueSettings() {
        }
    }

    /// <summary>
    /// A group of MeasureValue children keyed by GroupId. Without an argument, GroupId starts as
    /// ToleranceGroup.None.Guid.
    /// </summary>
    public class ValueToleranceGroup : DataValueCollection {
        private Guid groupId;
        public ValueToleranceGroup() {
            GroupId = ToleranceGroup.None.Guid;
        }

        public ValueToleranceGroup(Guid groupId) {
            this.GroupId = groupId;
        }

        public Guid GroupId {
            get { return groupId; }
            set { SetProperty(value, out groupId, "GroupId"); }
        }

        public IEnumerable<MeasureValue> MeasureValues {
            get { return Items.OfType<MeasureValue>(); }
        }

        public void AddMeasureValue(MeasureValue value) {
            Internal.Guard.ThrowArgumentNullException(value);
            Items.Add(value);
            RaisePropertyChanged("MeasureValues");
        }

        public void RemoveMeasureValue(MeasureValue value) {
            Internal.Guard.ThrowArgumentNullException(value);
            // The change is announced even if the value was not in Items.
            Items.Remove(value);
            RaisePropertyChanged("MeasureValues");
        }

        public void ClearMeasureValues() {
            // ToList takes a snapshot first. MeasureValues enumerates Items lazily, so removing
            // from Items inside that same enumeration would change the collection while it is
            // being read.
            MeasureValues.ToList().ForEach(m => Items.Remove(m));
            RaisePropertyChanged("MeasureValues");
        }
    }
}
