using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// The tolerances of a scale for one tolerance group (see ToleranceGroup).
    /// </summary>
    public class ScaleToleranceGroup : DataValueCollection
    {
        private Guid groupId;

        public ScaleToleranceGroup()
        {
            groupId = ToleranceGroup.None.Guid;
        }

        public ScaleToleranceGroup(Guid groupId)
        {
            this.groupId = groupId;
        }

        public Guid GroupId
        {
            get { return groupId; }
            set { SetProperty(value, out groupId, nameof(GroupId)); }
        }
    }
}
