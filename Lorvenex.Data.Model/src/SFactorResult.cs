namespace Lorvenex.Data
{
    /// <summary>
    /// Defines the s factor result values.
    /// </summary>
    public class SFactorResult
    {
        /// <summary>
        /// Gets the M15.
        /// </summary>
        public SFactorAngleResult M15 { get; }

        /// <summary>
        /// Gets the P15.
        /// </summary>
        public SFactorAngleResult P15 { get; }

        /// <summary>
        /// Gets the P25.
        /// </summary>
        public SFactorAngleResult P25 { get; }

        /// <summary>
        /// Gets the P45.
        /// </summary>
        public SFactorAngleResult P45 { get; }

        /// <summary>
        /// Gets the P75.
        /// </summary>
        public SFactorAngleResult P75 { get; }

        /// <summary>
        /// Gets the P110.
        /// </summary>
        public SFactorAngleResult P110 { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SFactorResult"/> class.
        /// </summary>
        /// <param name="m15">The M15.</param>
        /// <param name="p15">The P15.</param>
        /// <param name="p25">The P25.</param>
        /// <param name="p45">The P45.</param>
        /// <param name="p75">The P75.</param>
        /// <param name="p110">The P110.</param>
        public SFactorResult(
            SFactorAngleResult m15,
            SFactorAngleResult p15,
            SFactorAngleResult p25,
            SFactorAngleResult p45,
            SFactorAngleResult p75,
            SFactorAngleResult p110)
        {
            // The six angle results are stored unchecked, and any of them may be null.
            this.M15 = m15;
            this.P15 = p15;
            this.P25 = p25;
            this.P45 = p45;
            this.P75 = p75;
            this.P110 = p110;
        }
    }
}
