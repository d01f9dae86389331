/*
 * Gives the dE tolerance of a Daimler parameter set two extra behaviours. Its fail and warning
 * limits are shared across all Daimler angle sets with the same parent, and its Target depends on
 * whether dL is symmetric. The public MaxFailed and MaxWarning setters write the value locally and
 * then push it to each sibling. They push through private setters that only touch the base, so the
 * value does not bounce back. DeltaEDaimlerScaleTolerance calls ChangeTargetFromSyncValue whenever
 * the component symmetry changes.
 */
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// dE an Daimler-Chrysler anpassen
    /// </summary>
    public class DeltaEDaimlerDeltaEScaleTolerance : InheritancePropertyScaleTolerance
    {
        public DeltaEDaimlerParameterSet ParameterSet { get; private set; }
        public DeltaEDaimlerDeltaEScaleTolerance([NotNull] DeltaEDaimlerParameterSet parent,PropertyIdentifier identifier, ScaleTolerance defaultValue):base(parent.PropertyCollection, identifier, defaultValue, true,true, true,true,false)
        {
            ParameterSet = parent;
        }

        /// <summary>
        /// Target reads as null only when dL's IsSymmetric is explicitly false; when it is null or
        /// true, the stored value is returned.
        /// </summary>
        public override float? Target
        {
            get
            {
                if (ParameterSet.DeltaL.IsSymmetric.HasValue)
                {
                    if (!ParameterSet.DeltaL.IsSymmetric.Value)
                    {
                        return null;
                    }
                }

                return base.Target;
            }
            set
            {
                base.Target = value;
            }
        }

        /// <summary>
        /// alle mit DeltaEDaimlerDeltaEScaleTolerance synchronisieren
        /// </summary>
        public override float? MaxFailed
        {
            get { return base.MaxFailed; }
            set
            {
                base.MaxFailed = value;
                // Siblings are the other DeltaEDaimlerParameterSet children of the same parent.
                // The cast holds because those sets always build DeltaE as this type.
                foreach (var sibling in ParameterSet.Parent.Children.OfType<DeltaEDaimlerParameterSet>().Where(p=> p != ParameterSet))
                {
                    ((DeltaEDaimlerDeltaEScaleTolerance)sibling.DeltaE).SetMaxFailed(value);
                }
            }
        }

        public override float? MaxWarning
        {
            get { return base.MaxWarning; }
            set
            {
                base.MaxWarning = value;
                foreach (var sibling in ParameterSet.Parent.Children.OfType<DeltaEDaimlerParameterSet>().Where(p => p != ParameterSet))
                {
                    ((DeltaEDaimlerDeltaEScaleTolerance)sibling.DeltaE).SetMaxWarning(value);
                }
            }
        }


        /// <summary>
        /// only called by the sibling
        /// </summary>
        private void SetMaxFailed(float? value)
        {
            base.MaxFailed = value;
        }

        private void SetMaxWarning(float? value)
        {
            base.MaxWarning = value;

        }

        internal void ChangeTargetFromSyncValue(bool? value)
        {
            // A null value counts as true, so only an explicit false clears the target.
            bool defaultTarget = value == null || value.Value;
            ScaleTolerance currentProperty = ParentCollection.FindCurrentProperty<ScaleTolerance>(this.Identifier);
            if (currentProperty != null && defaultTarget)
            {
                var container = ParentCollection.GetBeforeCurrentProperty<ScaleTolerance>(this.Identifier);
                // DefaultValue.Target is restored when there is no earlier property or when its
                // IsSymmetric differs from value. Example: for the 25 set a reset gives 1.5, while
                // value true with an earlier IsSymmetric of true keeps the current Target.
                if (container == null || container.IsSymmetric != value)
                {
                    currentProperty.Target = DefaultValue.Target;
                }
            }
            if (currentProperty!=null && !defaultTarget)
            {
                // als nicht ausgewählt behandeln
                currentProperty.Target = null;
            }

            // Raised in every case, even when no current property was found, so listeners re-read
            // Target, whose getter also depends on dL.
            RaisePropertyChanged(()=>Target);
            
        }
    }
}
