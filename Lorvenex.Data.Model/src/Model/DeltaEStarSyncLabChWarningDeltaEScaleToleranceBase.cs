/*
 * Delta E tolerance whose MaxWarning and MaxFailed setters also recompute the L, a, b, C and H
 * warning limits, both on every sibling parameter set and on the matching settings of each
 * descendant standard. Unless direct warning input is on, each Lab/Ch warning is its failed limit
 * scaled by the delta E warning-to-failed ratio. IsDirectWarningInput converts between
 * factor-relative and absolute Lab/Ch limits, while InitializeWarningInput sets the flag without
 * converting anything.
 */
using System.Linq;

namespace Lorvenex.Data.Model
{
    public abstract class DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase : DeltaESyncDeltaEWithSymmetricScaleTolerance
    {
        private bool isDirectWarningInput;

        protected DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase(LorvenexMac.DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent, identifier, defaultValue)
        {
        }

        protected abstract DeltaEColorSettingsBase GetToleranceSettings(StandardFascade sf);

        public override float? MaxWarning
        {
            get
            {
                return base.MaxWarning;
            }
            set
            {
                base.MaxWarning = value;
                SetAllLabChWarnings();
            }
        }

        public override float? MaxFailed
        {
            get
            {
                return base.MaxFailed;
            }
            set
            {
                base.MaxFailed = value;
                SetAllLabChWarnings();
            }
        }

        private void SetAllLabChWarnings()
        {
            // With direct input the Lab/Ch warnings are entered by hand, so nothing is recomputed.
            if (IsDirectWarningInput)
            {
                return;
            }

            // The siblings include this parameter set itself. Each of its five tolerances gets
            // this delta E MaxFailed as its Factor, so its warning becomes tol.MaxFailed *
            // MaxWarning / MaxFailed. For example, a failed limit of 1 with a delta E warning of
            // 1.6 and a delta E failed of 2 gives 0.8.
            foreach (var p in this.ParameterSet.Parent.Children.OfType<LorvenexMac.DeltaEColorParameterSet>())
            {
                foreach (var c in new[] { p.DeltaL, p.DeltaA, p.DeltaB, p.DeltaC, p.DeltaH })
                {
                    c.Factor = this.MaxFailed;
                    this.SetLabChWarning(c);
                }
            }

            var sf = (StandardFascade)this.ParameterSet.Root;
            // A StandardFascade is built for each descendant standard under the current one so
            // that its own tolerance settings can be updated. Their factors are left as they are.
            foreach (var standard in sf.Cursor.Descendants)
            {
                var standardFascade = new StandardFascade(
                    StandardFascadeType.Standard,
                    new StandardFascadeCursor(
                        new StandardFascadeCursorPart(sf.Cursor.CurrentStandard),
                        new StandardFascadeCursorPart(standard, true)),
                    DeviceFamily.DefaultFamilies,
                    false);
                var toleranceSettings = this.GetToleranceSettings(standardFascade);
                // Descendants keep their warnings when their delta E* settings allow direct
                // warnings or when their S-factors are not in edit mode.
                if (toleranceSettings is LorvenexMac.DeltaEStarSettings deStarSettings &&
                    deStarSettings.CanUserSetWarningsDirectly.Value)
                {
                    continue;
                }

                if (!toleranceSettings.SFactorsSettingsBase.IsEdit)
                {
                    continue;
                }

                foreach (var child in toleranceSettings.AngleChildren)
                {
                    foreach (var c in new[] { child.DeltaL, child.DeltaA, child.DeltaB, child.DeltaC, child.DeltaH })
                    {
                        this.SetLabChWarning(c);
                    }
                }
            }
        }

        private void SetLabChWarning(InheritancePropertyScaleTolerance tol)
        {
            // A null Factor counts as 1. A null MaxFailed or MaxWarning makes the result null, as
            // lifted float arithmetic does.
            var f = tol.Factor ?? 1f;
            tol.MaxWarning =
                (tol.MaxFailed * this.MaxWarning) /
                f;

            // Only tolerances with IsSymmetric explicitly false also get a lower warning bound;
            // null counts as symmetric here.
            if (tol.IsSymmetric == false)
            {
                tol.MinWarning =
                    (tol.MinFailed * this.MaxWarning) /
                    f;
            }
        }

        /// <summary>
        /// Sets the flag without the rescaling that the property setter performs.
        /// </summary>
        internal void InitializeWarningInput(bool value)
        {
            this.isDirectWarningInput = value;
        }

        public bool IsDirectWarningInput
        {
            get
            {
                return this.isDirectWarningInput;
            }

            set
            {
                if (this.isDirectWarningInput == value)
                {
                    return;
                }

                this.isDirectWarningInput = value;
                // Switching on turns factor-relative limits into absolute ones. For example,
                // Factor 1.5 with MaxFailed 2 and MaxWarning 1.6 becomes 3 and 2.4. Factor is then
                // set to 1 so that later calculations don't scale them again.
                if (this.IsDirectWarningInput)
                {
                    foreach (var tol in new[]
                    {
                        this.ParameterSet.DeltaL,
                        this.ParameterSet.DeltaA,
                        this.ParameterSet.DeltaB,
                        this.ParameterSet.DeltaC,
                        this.ParameterSet.DeltaH
                    })
                    {
                        if (tol.Factor.HasValue)
                        {
                            tol.MaxFailed *= tol.Factor;
                            tol.MaxWarning *= tol.Factor;
                            if (tol.IsSymmetric == false)
                            {
                                tol.MinFailed *= tol.Factor;
                                tol.MinWarning *= tol.Factor;
                            }
                        }

                        tol.Factor = 1;
                    }
                }
                else
                {
                    foreach (var tol in new[]
                    {
                        this.ParameterSet.DeltaL,
                        this.ParameterSet.DeltaA,
                        this.ParameterSet.DeltaB,
                        this.ParameterSet.DeltaC,
                        this.ParameterSet.DeltaH
                    })
                    {
                        // Switching off divides the failed limits by this delta E MaxFailed, for
                        // example 3 / 1.5 = 2. It then clears Factor and recomputes the warning
                        // with a factor of 1.
                        var warning = MaxFailed;
                        tol.Factor = null;
                        tol.MaxFailed /= warning;
                        if (tol.IsSymmetric == false)
                        {
                            tol.MinFailed /= warning;
                        }

                        this.SetLabChWarning(tol);
                    }
                }
            }
        }
    }
}
