/*
 * Carries one check zone's id, position and tolerance group as fields written through SetProperty.
 * As a DataValueCollection, it can also hold further data values.
 */
using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// A check zone: its position and the tolerance group it is checked against.
    /// </summary>
    public class CheckZoneSettings : DataValueCollection
    {
        private Guid guid;
        private int position;
        private Guid toleranceGroupId;

        public CheckZoneSettings()
        {
        }

        /// <summary>
        /// Writes the field directly, so the Guid setter and its SetProperty call are not run for
        /// an id given at construction.
        /// </summary>
        public CheckZoneSettings(Guid guid)
        {
            this.guid = guid;
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, out guid, nameof(Guid)); }
        }

        public int Position
        {
            get { return position; }
            set { SetProperty(value, out position, nameof(Position)); }
        }

        public Guid ToleranceGroupId
        {
            get { return toleranceGroupId; }
            set { SetProperty(value, out toleranceGroupId, nameof(ToleranceGroupId)); }
        }
    }
}
