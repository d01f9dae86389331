/*
 * A top-level document whose content lives in the items of a DataValueCollection. It carries a
 * Guid, a ChangeGuid, a creation timestamp, a Version of 1.0 by default and a device family Guid;
 * Settings returns the first Settings item, creating it on first read when it is missing.
 */
using System;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// A project of one device family (a top-level document, version 1.x).
    /// </summary>
    public class Project : DataValueCollection, IVersioned
    {
        private Guid guid;
        private Guid changeGuid;
        private DateTimeOffset timestamp = DateTimeOffset.Now;
        private Version version = new Version(1, 0);
        private Guid deviceFamilyId;

        public Project()
        {
        }

        public Project(Guid guid)
        {
            this.guid = guid;
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, out guid, nameof(Guid)); }
        }

        public Guid ChangeGuid
        {
            get { return changeGuid; }
            set { SetProperty(value, out changeGuid, nameof(ChangeGuid)); }
        }

        public DateTimeOffset Timestamp
        {
            get { return timestamp; }
            set { SetProperty(value, out timestamp, nameof(Timestamp)); }
        }

        public Version Version
        {
            get { return version; }
            set { SetProperty(value, out version, nameof(Version)); }
        }

        public Guid DeviceFamilyId
        {
            get { return deviceFamilyId; }
            set { SetProperty(value, out deviceFamilyId, nameof(DeviceFamilyId)); }
        }

        /// <summary>
        /// The project's settings item; reading it adds one when there is none.
        /// </summary>
        public Settings Settings
        {
            get
            {
                // OfType also matches subclasses of Settings, and when several are present the
                // earliest one in Items wins.
                var settings = Items.OfType<Settings>().FirstOrDefault();
                if (settings == null)
                {
                    settings = new Settings();
                    // The getter itself changes Items, so reading Settings on a project without
                    // one appends an item at the end and raises a collection change; later reads
                    // return that same instance.
                    Items.Add(settings);
                }
                return settings;
            }
        }
    }
}
