/*
 * Abstract base for delta E colour tolerance settings bound to a StandardFascade. Subclasses
 * supply the S-factor settings and the per-angle parameter lookup, while the pass/fail switches
 * and the AngleChildren list live here.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Model
{
    public abstract class DeltaEColorSettingsBase : InheritanceFascadeBase
    {
        protected DeltaEColorSettingsBase(StandardFascade standardFascade)
            : base(standardFascade)
        {
            this.StandardFascade = standardFascade;
            // Starts empty, and nothing in this class adds to it.
            AngleChildren = new List<Lorvenex.Data.Model.LorvenexMac.DeltaEColorParameterSet>();
        }
        public abstract SFactorsSettingsBase SFactorsSettingsBase { get; }

        public abstract LorvenexMac.DeltaEColorParameterSet GetParameterSet(Common.ScaleAngle angle);

        public InheritancePropertyBool PassFaildE { get; protected set; }

        public InheritancePropertyBool PassFaildLabCh { get; protected set; }

        public StandardFascade StandardFascade { get; }

        public List<LorvenexMac.DeltaEColorParameterSet> AngleChildren { get; }

        public virtual bool CanSetDeltaEForAsymmetric => false;

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();

            // Null-conditional because the setters are protected and either switch may never be
            // assigned. Their current values are cleared after the base group reset.
            PassFaildE?.ClearCurrent();
            PassFaildLabCh?.ClearCurrent();
        }
    }
}
