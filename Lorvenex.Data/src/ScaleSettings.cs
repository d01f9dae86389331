namespace Lorvenex.Data
{
    /// <summary>
    /// The settings of one scale in a standard: whether it is shown, where, and its tolerances.
    /// </summary>
    public class ScaleSettings : DataValueCollection
    {
        private bool? isEnabled;
        private int? position;

        public ScaleSettings()
        {
        }

        public ScaleSettings(bool? isEnabled)
        {
            this.isEnabled = isEnabled;
        }

        public bool? IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(value, out isEnabled, nameof(IsEnabled)); }
        }

        public int? Position
        {
            get { return position; }
            set { SetProperty(value, out position, nameof(Position)); }
        }
    }
}
