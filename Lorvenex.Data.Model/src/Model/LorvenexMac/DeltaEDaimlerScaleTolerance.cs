/*
 * Ties each Daimler component tolerance (dL, da, db, dC, dH) together. A symmetry change on any
 * one of them is applied to all five components of every Daimler angle set under the same parent,
 * and then each set's dE re-evaluates its Target. The private SetIsSymmetric writes only the base,
 * so this fan-out does not recurse.
 */
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Für Daimler-Chrysler und Daimler Delta E
    /// </summary>
    public class DeltaEDaimlerScaleTolerance : InheritancePropertyScaleTolerance
    {
        public DeltaEDaimlerParameterSet ParameterSet { get; private set; }
        public DeltaEDaimlerScaleTolerance(DeltaEDaimlerParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent.PropertyCollection, identifier, defaultValue,true,true, true,true,false)
        {
            ParameterSet = parent;
        }

        /// <summary>
        /// alle mit DeltaEDaimlerScaleTolerance synchronisieren
        /// </summary>
        public override bool? IsSymmetric
        {
            get
            {
                return base.IsSymmetric;
            }
            set
            {
                // The loop includes this tolerance's own set, and that is how its own value gets
                // stored, since the public setter never writes the base directly.
                foreach (var sibling in ParameterSet.Parent.Children.OfType<DeltaEDaimlerParameterSet>())
                {
                    ((DeltaEDaimlerScaleTolerance) sibling.DeltaL).SetIsSymmetric(value);
                    ((DeltaEDaimlerScaleTolerance)sibling.DeltaA).SetIsSymmetric(value);
                    ((DeltaEDaimlerScaleTolerance)sibling.DeltaB).SetIsSymmetric(value);
                    ((DeltaEDaimlerScaleTolerance)sibling.DeltaC).SetIsSymmetric(value);
                    ((DeltaEDaimlerScaleTolerance)sibling.DeltaH).SetIsSymmetric(value);
                    ((DeltaEDaimlerDeltaEScaleTolerance)sibling.DeltaE).ChangeTargetFromSyncValue(value);
                }

            }
        }

        /// <summary>
        /// only called by the sibling
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Only a true value clears MinFailed to NaN and MinWarning to null; false or null
            // leaves the lower limits untouched.
            if (value != null && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
