namespace Lorvenex.Data
{
    /// <summary>
    /// Defines the s factor result for the spectro guide measurement.
    /// </summary>
    public class SpectroGuideSFactorResult
    {
        /// <summary>
        /// Gets the Spin.
        /// </summary>
        public SFactorAngleResult Spin { get; }

        /// <summary>
        /// Gets the Spex.
        /// </summary>
        public SFactorAngleResult Spex { get; }

        /// <summary>
        /// Gets the Dir45To0.
        /// </summary>
        public SFactorAngleResult Dir45To0 { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectroGuideSFactorResult"/> class.
        /// </summary>
        /// <param name="spin">The spin result.</param>
        /// <param name="spex">The spex result.</param>
        /// <param name="dir45To0">The dir45to0 result.</param>
        public SpectroGuideSFactorResult(
            SFactorAngleResult spin,
            SFactorAngleResult spex,
            SFactorAngleResult dir45To0)
        {
            // Each result is stored as given, with no null check.
            this.Spin = spin;
            this.Spex = spex;
            this.Dir45To0 = dir45To0;
        }
    }
}
