/*
 * A top-level document whose content lives in the items of a DataValueCollection, with two Guids,
 * a creation timestamp and a Version of its own; OrganizerParameter, below it, is a
 * DataValueCollection with no members of its own.
 */
using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// An organizer: the device family settings and parameters of a measuring job (a top-level
    /// document, version 1.x).
    /// </summary>
    public class Organizer : DataValueCollection, IVersioned
    {
        private Guid guid;
        private Guid changeGuid;
        private DateTimeOffset timestamp = DateTimeOffset.Now;
        private Version version = new Version(1, 1);

        /// <summary>
        /// Unlike MeasureSeries and Project, there is no Guid constructor, so both Guid and
        /// ChangeGuid stay Guid.Empty until set.
        /// </summary>
        public Organizer()
        {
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
    }

    public class OrganizerParameter : DataValueCollection
    {
        public OrganizerParameter()
        {
        }
    }
}
