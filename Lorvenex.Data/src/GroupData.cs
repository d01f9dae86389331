namespace Lorvenex.Data
{
    /// <summary>
    /// Represents the measure series group
    /// </summary>
    public class GroupData : DataValueCollection
    {
        /// <summary>
        /// Data that sets the standard used for measure serieses
        /// in this group
        /// </summary>
        private Standard standard;

        /// <summary>
        /// Standard starts null until it is assigned.
        /// </summary>
        public GroupData()
        {
        }

        /// <summary>
        /// The standard used for this group
        /// </summary>
        public Standard Standard
        {
            // Unlike MeasureSeriesGroup, the standard is held in a field and not stored among the
            // collection items.
            get => standard;
            set => SetProperty(value, out standard);
        }

    }
}
