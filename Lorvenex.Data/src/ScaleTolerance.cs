/*
 * Holds the limits of one scale as eight nullable values, where null means the value is not set.
 * No constructor sets them, and each setter stores what it gets through SetProperty without
 * relating it to the others, so MinFailed 5 with MaxFailed 2 is accepted.
 */
namespace Lorvenex.Data
{
    /// <summary>
    /// The tolerance limits of one scale: failed and warning bounds around a target.
    /// </summary>
    public class ScaleTolerance : DataValueBase
    {
        private float? maxFailed;
        private float? maxWarning;
        private float? target;
        private float? minWarning;
        private float? minFailed;
        /// <summary>
        /// Stored on its own; nothing here derives MinWarning or MinFailed from the upper bounds
        /// when it is true.
        /// </summary>
        private bool? isSymmetric;
        /// <summary>
        /// Nullable, so null stays distinct from every ScaleToleranceMode member, including the
        /// enum's zero value.
        /// </summary>
        private ScaleToleranceMode? mode;
        private float? factor;

        public ScaleTolerance()
        {
        }

        public ScaleTolerance(int id)
            : base(id)
        {
        }

        public float? MaxFailed
        {
            get { return maxFailed; }
            // Assigning null clears a bound that was set before; the same holds for every setter
            // below.
            set { SetProperty(value, out maxFailed, nameof(MaxFailed)); }
        }

        public float? MaxWarning
        {
            get { return maxWarning; }
            set { SetProperty(value, out maxWarning, nameof(MaxWarning)); }
        }

        public float? Target
        {
            get { return target; }
            set { SetProperty(value, out target, nameof(Target)); }
        }

        public float? MinWarning
        {
            get { return minWarning; }
            set { SetProperty(value, out minWarning, nameof(MinWarning)); }
        }

        public float? MinFailed
        {
            get { return minFailed; }
            set { SetProperty(value, out minFailed, nameof(MinFailed)); }
        }

        public bool? IsSymmetric
        {
            get { return isSymmetric; }
            set { SetProperty(value, out isSymmetric, nameof(IsSymmetric)); }
        }

        public ScaleToleranceMode? Mode
        {
            get { return mode; }
            set { SetProperty(value, out mode, nameof(Mode)); }
        }

        public float? Factor
        {
            get { return factor; }
            set { SetProperty(value, out factor, nameof(Factor)); }
        }
    }
}
