/*
 * A top-level document that keeps its content as items of a DataValueCollection. It adds a Guid, a
 * creation timestamp, an optional last-modified time, a Version and a MeasureState, each with a
 * SetProperty-backed setter; MeasureValues filters Items down to the MeasureValue entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// A series of measure values taken together (a top-level document, version 1.x).
    /// </summary>
    public class MeasureSeries : DataValueCollection, IVersioned
    {
        private Guid guid;
        /// <summary>
        /// Each instance starts with its construction time, in local time with offset.
        /// </summary>
        private DateTimeOffset timestamp = DateTimeOffset.Now;
        private DateTimeOffset? lastModified;
        /// <summary>
        /// new Version(1, 1) has no build or revision part, so it prints as 1.1.
        /// </summary>
        private Version version = new Version(1, 1);
        private MeasureState state;

        public MeasureSeries()
        {
        }

        public MeasureSeries(Guid guid)
        {
            this.guid = guid;
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, out guid, nameof(Guid)); }
        }

        public DateTimeOffset Timestamp
        {
            get { return timestamp; }
            set { SetProperty(value, out timestamp, nameof(Timestamp)); }
        }

        public DateTimeOffset? LastModified
        {
            get { return lastModified; }
            set { SetProperty(value, out lastModified, nameof(LastModified)); }
        }

        public Version Version
        {
            get { return version; }
            set { SetProperty(value, out version, nameof(Version)); }
        }

        public MeasureState State
        {
            get { return state; }
            set { SetProperty(value, out state, nameof(State)); }
        }

        /// <summary>
        /// Lazy: each enumeration filters Items anew, so it reflects items added after the property
        /// was read.
        /// </summary>
        public IEnumerable<MeasureValue> MeasureValues => Items.OfType<MeasureValue>();
    }
}
