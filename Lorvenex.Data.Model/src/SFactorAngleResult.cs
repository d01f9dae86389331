namespace Lorvenex.Data
{
    /// <summary>
    /// Defines the s factor values of one angle.
    /// </summary>
    public class SFactorAngleResult
    {
        /// <summary>
        /// Gets the angle of the value set.
        /// </summary>
        public int Angle { get; private set; }

        /// <summary>
        /// Gets the measured L
        /// </summary>
        public float mL { get; private set; }

        /// <summary>
        /// Gets the L of the Pigments.
        /// </summary>
        public float pL { get; private set; }

        /// <summary>
        /// Gets the measured A
        /// </summary>
        public float ma { get; private set; }

        /// <summary>
        /// Gets the A of the Pigments.
        /// </summary>
        public float pa { get; private set; }

        /// <summary>
        /// Gets the measured B
        /// </summary>
        public float mb { get; private set; }

        /// <summary>
        /// Gets the B of the Pigments.
        /// </summary>
        public float pb { get; private set; }

        /// <summary>
        /// Gets the measured C
        /// </summary>
        public float mc { get; private set; }

        /// <summary>
        /// Gets the C of the Pigments.
        /// </summary>
        public float pc { get; private set; }

        /// <summary>
        /// Gets the measured h
        /// </summary>
        public float mh { get; private set; }

        /// <summary>
        /// Gets the h of the Pigments.
        /// </summary>
        public float ph { get; private set; }

        /// <summary>
        /// Gets the calculated sigma.
        /// </summary>
        public float sigma { get; private set; }

        /// <summary>
        /// Gets the calculated rotation angle.
        /// </summary>
        public float? rotationAngle { get; private set; }

        /// <summary>
        /// Gets the calculated coo.
        /// </summary>
        public float? coo { get; private set; }

        /// <summary>
        /// Gets the calculated loo.
        /// </summary>
        public float? loo { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SFactorAngleResult"/> class.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <param name="mL">The mL.</param>
        /// <param name="pL">The pL.</param>
        /// <param name="ma">The ma.</param>
        /// <param name="pa">The pa.</param>
        /// <param name="mb">The mb.</param>
        /// <param name="pb">The pb.</param>
        /// <param name="mc">The mc.</param>
        /// <param name="pc">The pc.</param>
        /// <param name="mh">The mh.</param>
        /// <param name="ph">The ph.</param>
        /// <param name="sigma">The sigma.</param>
        /// <param name="rotationAngle">The rotationAngle.</param>
        /// <param name="coo">The coo.</param>
        /// <param name="loo">The loo.</param>
        public SFactorAngleResult(int angle, float mL, float pL, float ma, float pa, float mb, float pb, float mc, float pc, float mh, float ph, float sigma, float rotationAngle, float coo, float loo)
        {
            // Measured values carry the prefix m and pigment values the prefix p, one pair per
            // colour component.
            this.Angle = angle;

            this.mL = mL;
            this.pL = pL;
            this.ma = ma;
            this.pa = pa;
            this.mb = mb;
            this.pb = pb;
            this.mc = mc;
            this.pc = pc;
            this.mh = mh;
            this.ph = ph;
            this.sigma = sigma;

            // The optional values arrive as plain floats. A value that NumberRange treats as its
            // float null marker leaves the property at null, so callers should test HasValue and
            // not compare with the marker.
            if (!NumberRange.IsFloatNull(rotationAngle))
            {
                this.rotationAngle = rotationAngle;
            }

            if (!NumberRange.IsFloatNull(coo))
            {
                this.coo = coo;
            }

            if (!NumberRange.IsFloatNull(loo))
            {
                this.loo = loo;
            }
        }
    }
}
